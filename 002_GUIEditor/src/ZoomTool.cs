using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZenvoTia.GUI;

namespace GUIEditor
{
	internal class ZoomTool : DrawTool
	{
		public ZoomTool(SceneEditWindow document) : base (document)
		{

		}

        public override IEditorCommand End(float x, float y)
		{
            if(!IsDragging) return null;

            base.End(x, y);
            // A zero-area drag would give a degenerate zoom target, so no command is produced.
            if(DraggedRectangle.Width <= 0 || DraggedRectangle.Height <= 0) return null;

            return new ZoomCommand(Document.Scene_To_Window(DraggedRectangle));
		}

        /// <summary>
        /// Forces the dragged rectangle to the window's aspect ratio: in an 800x600 window the
        /// ratio is 1.333, so a horizontal drag of 0.4 gives a height of 0.3.
        /// </summary>
        public override void Update(float x, float y)
        {
	        int sw, sh;             // Size of window
		    float ScreenRatio;      // Ratio of x to y

		    // Get the window size
		    sw = Document.ClientSize.Width;
		    sh = Document.ClientSize.Height;

		    ScreenRatio = (float) sw / (float) sh;

		    // Calculate the new lower corner
		    // Keep the rectangle in the window's aspect ratio
            float size = Math.Abs(x - AnchorPoint.X) / ScreenRatio;
		    if(y < AnchorPoint.Y)
		    {
			    y = AnchorPoint.Y - (float)size;
		    }
		    else
		    {
                y = AnchorPoint.Y + size;
		    }

            base.Update(x, y);
        }

        /// <summary>
        /// Gets the appropriate cursor to represent this tool type
        /// at position (x[0, 1], y[0, 1]).
        /// </summary>
        public override System.Windows.Forms.Cursor Get_Cursor(float x, float y)
        {
            // While zoomed, the tool shows a plain arrow rather than a crosshair.
            if(Document.Zoomed)
            {
                return Cursors.Arrow;
            }
            else if(IsDragging)
            {
                return Cursors.Cross;
            }
            else if(x >= 0 && x <= 1 && y >= 0 && y <= 1)
            {
                return Cursors.Cross;
            }
            else
            {
                return Cursors.No;
            }
	    }
	}
}
