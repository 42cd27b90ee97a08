/*
 * An undoable editor command that places a new model with the given bounds under a parent and
 * selects it. Execute creates and names the model only on its first run, so a redo after Undo
 * reuses the same object and name.
 */
using System;
using System.Drawing;
using ZenvoTia.GUI;

namespace GUIEditor
{
	internal class CreateModelCommand : IEditorCommand
	{
		/// <summary>
		/// Null until the first Execute.
		/// </summary>
		ModelClass Model;
		ComponentClass Parent;
		RectangleF Bounds;

		public CreateModelCommand(RectangleF bounds, ComponentClass parent)
		{
            Bounds = bounds;
            Parent = parent;
		}

		public void Execute(SceneEditWindow document)
        {
            if(Model == null)
            {
                Model = new ModelClass();
                Model.Name = document.Get_New_Component_Name(Model, Parent);
            }

            // Parent, bounds and white tint are set on every run, so a redo restores them.
            Model.Parent = Parent;
			Model.WorldBounds = Bounds;
            Model.Tint = Color.White;

			// select the new component
			System.Collections.ArrayList sel = new System.Collections.ArrayList();
			// Replaces the whole selection with just the new model.
			sel.Add(Model);
			document.Selected = sel;
        }

		public void Undo(SceneEditWindow document)
        {
			// The selection is cleared only when it holds the removed model.
			document.Remove_Component(Model);

            // deselect the component
            if(document.Selected != null && document.Selected.Contains(Model))
            {
                document.Selected = null;
            }
        }

		public bool Add_To_Command_History()
		{
			return true;
		}

		public bool Affects_Structure()
		{
			return true;
		}
	}
}
