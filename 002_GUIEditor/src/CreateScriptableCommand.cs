/*
 * An editor command that adds a scriptable component with given world bounds under a parent and
 * makes it the only selection. Undo removes it and clears the selection if the selection held it.
 */
using System;
using System.Drawing;
using System.Collections;

using ZenvoTia.GUI;
using ZenvoTia.PGMath;

namespace GUIEditor
{
	class CreateScriptableCommand : IEditorCommand
	{
		private ScriptableClass Scriptable = null;

		private ComponentClass Parent;
		private RectangleF Bounds;

		public CreateScriptableCommand(RectangleF bounds, ComponentClass parent)
		{
			Bounds = bounds;
			Parent = parent;
		}

		public void Execute(SceneEditWindow document)
		{
			// The component is created only on the first run, so a later Execute after Undo reuses
			// the same object and name.
			if(this.Scriptable == null)
			{
				this.Scriptable = new ScriptableClass();
				this.Scriptable.Name = document.Get_New_Component_Name(this.Scriptable, Parent);
			}
			
			//Set the parent of the scriptable
			Scriptable.Parent = Parent;

			//Resize and reposition scriptable
			Scriptable.WorldBounds = Bounds;

			//Set the color to white
			Scriptable.Tint = Color.White;

			
			ArrayList selection = new ArrayList();
			selection.Add(this.Scriptable);
			document.Selected = selection;

		}

		public void Undo(SceneEditWindow document)
		{
			// remove the scriptable control
			document.Remove_Component(this.Scriptable);

			// remove from the document's selection
			if(document.Selected != null && document.Selected.Contains(this.Scriptable))
				document.Selected = null;

			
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
