/*
 * Drag tool for drawing a slider bar. It works like the button tool: the width follows the drag,
 * and the height is fixed at the slider bar's default. A drag of enough width becomes a
 * CreateSliderBarCommand in window coordinates, with the scene as its parent.
 */
using System.Windows.Forms;

using ZenvoTia.GUI;

namespace GUIEditor
{
	class DrawSliderBarTool:DrawTool
	{
		public DrawSliderBarTool(SceneEditWindow document):base(document)
		{
		}

		public override IEditorCommand End(float x, float y)
		{
			if(!IsDragging)
				return null;
			base.End(x, y);
			// Drags under 0.02 in width are treated as accidental and create nothing; height is fixed by Update.
			if(this.DraggedRectangle.Width<.02f)
				return null;
			return new CreateSliderBarCommand(Document.Scene_To_Window(this.DraggedRectangle), Document.Scene);
		}
		//don't resize y
		public override void Update(float x, float y)
		{
			// Dividing the default pixel height by the window height turns it into the 0 to 1
			// range. The bar then extends up or down from the anchor, following the drag
			// direction.
			if(y<AnchorPoint.Y)
			{
				y=AnchorPoint.Y-SliderBarClass.DefaultHeight/(float)Document.ClientSize.Height;
			}
			else
			{
				y=AnchorPoint.Y+SliderBarClass.DefaultHeight/(float)Document.ClientSize.Height;
			}
			base.Update (x, y);
		}
		public override Cursor Get_Cursor(float x, float y)
		{
			// Once a drag has begun, the cross stays even outside the scene.
			if(IsDragging)
				return System.Windows.Forms.Cursors.Cross;
			if(x>=0 && x<=1 && y>=0 && y<=1)
			{
				return System.Windows.Forms.Cursors.Cross;
			}
			return System.Windows.Forms.Cursors.No;
		}
	}
}
