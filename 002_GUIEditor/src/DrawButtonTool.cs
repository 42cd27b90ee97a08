/*
 * Drag tool for drawing a button in the scene. The width follows the mouse, while the height is
 * held at the button's default height. End turns a finished drag into a CreateButtonCommand. That
 * command is given the rectangle in window coordinates and the scene as its parent.
 */
using System.Windows.Forms;

using ZenvoTia.GUI;

namespace GUIEditor
{
	class DrawButtonTool:DrawTool
{
		public DrawButtonTool(SceneEditWindow document):base(document)
		{
		}

		public override IEditorCommand End(float x, float y)
		{
			if(!IsDragging)
				return null;
			base.End(x, y);
			// A drag narrower than 0.02 yields no command, so a plain click creates nothing.
			if(this.DraggedRectangle.Width<.02f)
				return null;
			return new CreateButtonCommand(Document.Scene_To_Window(this.DraggedRectangle), Document.Scene);
		}
		//don't resize y
		public override void Update(float x, float y)
		{
			if(y<AnchorPoint.Y)
			{
				// Converts the default pixel height to a normalised offset, e.g. 32 px over 640 px
				// gives 0.05, keeping the drag direction.
				y=AnchorPoint.Y-ButtonClass.DefaultHeight/(float)Document.ClientSize.Height;
			}
			else
			{
				y=AnchorPoint.Y+ButtonClass.DefaultHeight/(float)Document.ClientSize.Height;
			}
			base.Update (x, y);
		}
		public override Cursor Get_Cursor(float x, float y)
		{
			if(IsDragging)
				return System.Windows.Forms.Cursors.Cross;
			// Inside the 0 to 1 scene range the cross cursor shows that drawing can start; outside
			// it the cursor shows that it cannot.
			if(x>=0 && x<=1 && y>=0 && y<=1)
			{
				return System.Windows.Forms.Cursors.Cross;
			}
			return System.Windows.Forms.Cursors.No;
		}
	}
}
