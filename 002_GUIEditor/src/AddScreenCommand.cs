using System.Collections;
using ZenvoTia.GUI;

namespace GUIEditor
{
	/// <summary>
	/// Adds an empty screen, a scene reference, under the scene and selects it; Undo removes it.
	/// </summary>
	internal class AddScreenCommand : IEditorCommand
	{
		private SceneReferenceClass Screen;

		public void Execute(SceneEditWindow document)
		{
			// Created and named once; a redo reuses the same object and name.
			if (Screen == null) {
				Screen = new SceneReferenceClass();
				Screen.Name = document.Get_New_Component_Name(Screen, document.Scene);
			}
			Screen.Parent = document.Scene;

			ArrayList sel = new ArrayList();
			sel.Add(Screen);
			document.Selected = sel;
		}

		public void Undo(SceneEditWindow document)
		{
			document.Remove_Component(Screen);

			if ( (document.Selected != null) && document.Selected.Contains(Screen) ) {
				document.Selected = null;
			}
		}

		public bool Add_To_Command_History()									{ return true; }
		public bool Affects_Structure()											{ return true; }
	}
}
