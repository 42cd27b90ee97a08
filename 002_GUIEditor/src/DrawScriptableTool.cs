/*
 * A drag tool that, when a drag ends, creates a scriptable object over the dragged rectangle
 * through CreateScriptableCommand, and shows a cross cursor inside the 0–1 scene area.
 */
namespace GUIEditor
{
	using System.Windows.Forms;

	class DrawScriptableTool : DrawTool
	{
		public DrawScriptableTool(SceneEditWindow document)
			: base(document)
		{
		}

		public override IEditorCommand End(float x, float y)
		{
			if (!IsDragging)
				return null;

			base.End(x, y);

			// Drags under 0.02 scene units in either direction create nothing.
			if (DraggedRectangle.Width < 0.02f ||
				DraggedRectangle.Height < 0.02f)
				return null;

			return new CreateScriptableCommand(
				Document.Scene_To_Window(DraggedRectangle),
				Document.Scene);
		}

		public override Cursor Get_Cursor(float x, float y)
		{
			if (IsDragging)
				return Cursors.Cross;
			else if (x >= 0 && x <= 1 && y >= 0 && y <= 1)
				return Cursors.Cross;
			else
				return Cursors.No;
		}
	}
}
