using System.Windows.Forms;

namespace GUIEditor
{
	internal class DrawClockTool : DrawTool
	{
		public DrawClockTool( SceneEditWindow document ) : base(document)
		{
		}

		public override IEditorCommand End( float x, float y )
		{
			if (!IsDragging)
				return null;

			base.End (x, y);

			//Don't let the user create basically a point because it gets hard to then select at a larger scale.
			if ((DraggedRectangle.Width < 0.02f) || (DraggedRectangle.Height < 0.02f))
				return null;

			return new CreateClockCommand(Document.Scene_To_Window(DraggedRectangle), Document.Scene);
		}

		public override Cursor Get_Cursor( float x, float y )
		{
			if (IsDragging)
				return Cursors.Cross;

			if ((x >= 0) && (x <= 1) && (y >= 0) && (y <= 1))
				return Cursors.Cross;

			return Cursors.No;
		}
	}
}
