/*
 * Quad drawing tool that turns a finished drag of at least 0.02 by 0.02 into a quad creation
 * command.
 */
using System.Windows.Forms;

using ZenvoTia;
using ZenvoTia.GUI;


namespace GUIEditor
{
	internal class DrawQuadTool: DrawTool
	{
		public DrawQuadTool(SceneEditWindow document):base(document)
		{}

		public override IEditorCommand End(float x, float y)
		{
			if(!IsDragging)
			{
				return null;
			}

			base.End(x, y);

			if(DraggedRectangle.Width<0.02f || DraggedRectangle.Height<0.02f)
			{
				return null;
			}

			return new CreateQuadCommand(Document.Scene_To_Window(DraggedRectangle), Document.Scene);
		}

		public override System.Windows.Forms.Cursor Get_Cursor(float x, float y)
		{
			if (IsDragging)
			{
				return System.Windows.Forms.Cursors.Cross;
			}

			// When not dragging, the cross shows only inside the 0..1 square, so x = 1.2 gives the
			// No cursor. During a drag the cross stays even outside that square.
			if(x>=0 && x<=1 && y>=0 && y<=1)
			{
				return System.Windows.Forms.Cursors.Cross;
			}

			return System.Windows.Forms.Cursors.No;
		}
	}
}
