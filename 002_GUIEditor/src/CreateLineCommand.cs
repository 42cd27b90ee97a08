/*
 * Adds a line component under a given parent as an undoable editor command. Execute sets the
 * line's bounds, white tint and width 1, then makes it the only selected item. Undo removes the
 * line and clears the whole selection if the selection held it.
 */
namespace GUIEditor
{
	using System;
	using System.Drawing;
	using System.Collections;
	using ZenvoTia;

	/// <summary>
	/// This command object inserts a new line component into the specified document.
	/// </summary>
	internal class CreateLineCommand : IEditorCommand
	{
		private ZenvoTia.GUI.LineClass Line;
		private ZenvoTia.GUI.ComponentClass Parent;
		private RectangleF Bounds;

		public CreateLineCommand (RectangleF bounds, ZenvoTia.GUI.ComponentClass parent)
		{
			this.Bounds = bounds;
			this.Parent = parent;

		}

		public void Execute (SceneEditWindow document)
		{
			// The line is built and named only on the first Execute, so a redo after Undo restores
			// the same object with the same name.
			if (this.Line == null)
			{
				this.Line = new ZenvoTia.GUI.LineClass ();
				this.Line.Name = document.Get_New_Component_Name (this.Line, Parent);
			}
			this.Line.Parent = this.Parent;
			this.Line.WorldBounds = this.Bounds;
			this.Line.Tint = Color.White;
			this.Line.Width = 1.0f;

			// Select it upon creation
			ArrayList selected = new ArrayList ();
			selected.Add (this.Line);
			document.Selected = selected;
		}

		public void Undo (SceneEditWindow document)
		{
			document.Remove_Component (this.Line);
			if ((document.Selected != null) && (document.Selected.Contains (this.Line)))
			{
				document.Selected = null;
			}
		}

		public bool Add_To_Command_History ()
		{
			return true;
		}

		public bool Affects_Structure ()
		{
			return true;
		}
	}
}
