/*
 * Turns a finished drag into a combo box creation command, reusing the drag handling of the edit
 * box tool it derives from.
 */
using System.Windows.Forms;

using ZenvoTia;
using ZenvoTia.GUI;


namespace GUIEditor
{
	internal class DrawComboBoxTool : DrawEditBoxTool
	{
		public DrawComboBoxTool(SceneEditWindow document) : base(document)
		{}

		public override IEditorCommand End(float x, float y)
		{
			if(!IsDragging)
			{
				return null;
			}

			base.End(x, y);

			// A drag under 0.02 in width or height creates nothing.
			if(DraggedRectangle.Width<0.02f || DraggedRectangle.Height<0.02f)
			{
				return null;
			}

			return new CreateComboBoxCommand(Document.Scene_To_Window(DraggedRectangle), Document.Scene);
		}
	}
}
