/*
 * A drawing tool for progress bars. While dragging, the height is fixed to the default
 * progress-bar height and only the width follows the mouse. On release it returns a command that
 * creates the bar in the document's scene, or null when the drag is too narrow. Coordinates are
 * fractions of the document's client area.
 */
using System.Windows.Forms;

using ZenvoTia.GUI;

namespace GUIEditor
{
	internal class DrawProgressBarTool : DrawTool
	{
		public DrawProgressBarTool(SceneEditWindow document) : base(document)
        {
        }

        public override IEditorCommand End(float x, float y)
        {
            if(!IsDragging) return null;

            base.End(x, y);
            // 0.02 is two percent of the client width; on a 500-pixel-wide area that is 10 pixels.
            if(DraggedRectangle.Width < 0.02f) return null;

            return new CreateProgressBarCommand(Document.Scene_To_Window(DraggedRectangle), Document.Scene);
        }

	    /// <summary>
	    /// Moves y to DefaultHeight pixels above or below the anchor, on whichever side the mouse
	    /// is, converting pixels to a fraction of the client height. For example, with a
	    /// 400-pixel-high area a 20-pixel height gives an offset of 0.05.
	    /// </summary>
	    public override void Update(float x, float y)
        {
            // enforce height
            if(y < AnchorPoint.Y)
            {
                y = AnchorPoint.Y - (float)ProgressBarClass.DefaultHeight / Document.ClientSize.Height;
            }
            else
            {
                y = AnchorPoint.Y + (float)ProgressBarClass.DefaultHeight / Document.ClientSize.Height;
            }

            base.Update(x, y);
        }
        
        /// <summary>
        /// Gets the appropriate cursor to represent this tool type
        /// at position (x[0, 1], y[0, 1]).
        /// </summary>
        public override System.Windows.Forms.Cursor Get_Cursor(float x, float y)
        {
            // While dragging, the cursor stays a cross even outside the area; otherwise it shows
            // No outside the unit square.
            if(IsDragging)
            {
                return System.Windows.Forms.Cursors.Cross;
            }
            else if(x >= 0 && x <= 1 && y >= 0 && y <= 1)
            {
                return System.Windows.Forms.Cursors.Cross;
            }
            else
            {
                return System.Windows.Forms.Cursors.No;
            }
	    }
	}
}
