/*
 * Creates a progress bar under a parent at given bounds as an undoable command and makes it the
 * only selected item; Undo removes it again.
 */
using System;
using System.Collections;
using System.Drawing;
using ZenvoTia.GUI;


namespace GUIEditor
{
	internal class CreateProgressBarCommand : IEditorCommand
	{
		private ProgressBarClass			Bar;
		private ComponentClass				Parent;
		private RectangleF					Bounds;

		public CreateProgressBarCommand(RectangleF bounds, ComponentClass parent)
		{
			Bounds = bounds;
			Parent = parent;
		}

		#region IEditorCommand Members

		public void Execute(SceneEditWindow document)
		{
			if (Bar == null) {
				Bar = new ProgressBarClass();	
				Bar.Name = document.Get_New_Component_Name(Bar, Parent);
				// The bar starts half filled, but this is set only at creation, so a redo keeps
				// whatever value the bar had.
				Bar.Filled = 0.5f;
			}

			Bar.Parent = Parent;
			Bar.WorldBounds = Bounds;
			// Refit_Quads runs after the bounds are assigned, on every Execute.
			Bar.Refit_Quads();

			ArrayList sel = new ArrayList();
			sel.Add(Bar);
			document.Selected = sel;
		}

		public void Undo(SceneEditWindow document)
		{
			document.Remove_Component(Bar);

			// The selection is cleared only if it still holds this bar.
			if ( (document.Selected != null) && document.Selected.Contains(Bar) ) {
				document.Selected = null;
			}
		}

		public bool Add_To_Command_History()									{ return true; }
		public bool Affects_Structure()											{ return true; }

		#endregion
	}
}
