/*
 * Zooms the document to a rectangle when executed. Like selection, zooming cannot be undone and
 * stays out of command history.
 */
using System.Drawing;

namespace GUIEditor
{
	/// <summary>
	/// Summary description for ZoomCommand.
	/// </summary>
	internal class ZoomCommand : IEditorCommand
	{
		private RectangleF Bounds;

		public ZoomCommand( RectangleF bounds )
		{
			Bounds = bounds;
		}

		public void Execute( SceneEditWindow document )
		{
			document.Zoom ( Bounds );
		}

		public void Undo( SceneEditWindow document )
		{
			// Cannot undo zoom.
		}

		public bool Add_To_Command_History()
		{
			return false;
		}

		public bool Affects_Structure()
		{
			return false;
		}
	}
}
