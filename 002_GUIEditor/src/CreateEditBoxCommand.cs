/*
 * Creates an edit box under a given parent at given bounds as an undoable command, and makes it
 * the only selected item.
 */
using System;
using System.Collections;
using System.Drawing;
using ZenvoTia.GUI;


namespace GUIEditor
{
	internal class CreateEditBoxCommand : IEditorCommand
	{
		private EditBoxClass			EditBox;
		private ComponentClass			Parent;
		private RectangleF				Bounds;

		public CreateEditBoxCommand(RectangleF bounds, ComponentClass parent)
		{
			Bounds = bounds;
			Parent = parent;
		}

		#region IEditorCommand Members

		public void Execute(SceneEditWindow document)
		{
			// The box is built and named only on the first Execute, so a redo after Undo brings
			// back the same object with the same name.
			if (EditBox == null) {
				EditBox = new EditBoxClass();	
				EditBox.Name = document.Get_New_Component_Name(EditBox, Parent);
			}

			EditBox.Parent = Parent;
			EditBox.WorldBounds = Bounds;
			EditBox.Tint = Color.White;

			ArrayList sel = new ArrayList();
			sel.Add(EditBox);
			document.Selected = sel;
		}

		public void Undo(SceneEditWindow document)
		{
			document.Remove_Component(EditBox);

			// The selection is cleared only if it still holds the removed box.
			if ( (document.Selected != null) && document.Selected.Contains(EditBox) ) {
				document.Selected = null;
			}
		}

		public bool Add_To_Command_History()									{ return true; }
		public bool Affects_Structure()											{ return true; }

		#endregion
	}
}
