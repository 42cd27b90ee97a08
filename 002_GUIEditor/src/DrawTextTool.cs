/*
 * A drawing tool that turns a rectangle dragged on the scene into a CreateTextCommand in window
 * coordinates; the cursor is a cross while dragging or inside the unit square.
 */
using ZenvoTia.GUI;

namespace GUIEditor
{
	internal class DrawTextTool : DrawTool
	{
		public DrawTextTool (SceneEditWindow document)
			:base(document)
		{
		}

		#region DrawTool Members

		public override IEditorCommand End(float x, float y) 
		{
			if (! IsDragging)
				return null;
				
			base.End (x, y);

			// Drags under 0.02 wide or high create nothing.
			if (DraggedRectangle.Width < 0.02f || DraggedRectangle.Height < 0.02f)
				return null;

			return new CreateTextCommand(Document.Scene_To_Window(DraggedRectangle), Document.Scene); 
		}

		public override System.Windows.Forms.Cursor Get_Cursor(float x, float y)
		{
			if (IsDragging)
				return System.Windows.Forms.Cursors.Cross;
			else
			{
				if (x <= 1.0f && x >= 0.0f && y <= 1.0f && y >= 0.0f)
					return System.Windows.Forms.Cursors.Cross;
				else
					return System.Windows.Forms.Cursors.No;
			}
		}

		#endregion
	}
}
