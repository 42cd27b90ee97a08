/*
 * Adds a text component with placeholder text under a given parent as an undoable editor command.
 * Execute sets its bounds, white tint and text, then makes it the only selected item. Undo removes
 * it and clears the whole selection if the selection held it.
 */
namespace GUIEditor
{
	using System;
	using System.Drawing;
	using System.Collections;
	using ZenvoTia;

	/// <summary>
	/// This command object inserts a new text component into the specified document.
	/// </summary>
	internal class CreateTextCommand : IEditorCommand
	{
		private ZenvoTia.GUI.TextClass Text;
		private ZenvoTia.GUI.ComponentClass Parent;
		private RectangleF Bounds;

		public CreateTextCommand (RectangleF bounds, ZenvoTia.GUI.ComponentClass parent)
		{
			this.Bounds = bounds;
			this.Parent = parent;
		}

		public void Execute (SceneEditWindow document)
		{
			// The component is built and named only on the first Execute, so a redo after Undo
			// puts back the same object with the same name.
			if (this.Text == null)
			{
				this.Text = new ZenvoTia.GUI.TextClass ();
				this.Text.Name = document.Get_New_Component_Name (this.Text, Parent);
			}
			this.Text.Parent = this.Parent;
			this.Text.WorldBounds = this.Bounds;
			this.Text.Tint = Color.White;
			this.Text.Text = "(your text here)";

			// Select it upon creation
			ArrayList selected = new ArrayList ();
			selected.Add (this.Text);
			document.Selected = selected;
		}

		public void Undo (SceneEditWindow document)
		{
			document.Remove_Component (this.Text);
			if ((document.Selected != null) && (document.Selected.Contains (this.Text)))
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
