/*
 * Runs a rectangle selection on the document, passing AddSelect through, and skips it while the
 * document is in animation mode. Selections stay out of command history, and Undo does nothing.
 */
using System.Drawing;

namespace GUIEditor
{
	/// <summary>
	/// Summary description for SelectCommand.
	/// </summary>
	internal class SelectCommand : IEditorCommand
	{
		private RectangleF Bounds;
		bool	AddSelect;

		public SelectCommand( RectangleF bounds, bool add_select )
		{
			Bounds = bounds;
			AddSelect = add_select;
		}

		public void Execute( SceneEditWindow document )
		{
			if ( document.AnimationMode == false )
			{
				document.Select_Components ( Bounds, AddSelect );
			}
		}

		public void Undo( SceneEditWindow document )
		{
			// Cannot undo selects.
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
