/*
 * Creates a button under a given parent, at a given rectangle, as an undoable editor command.
 * Execute builds and names the button only on its first run and reuses that same object on later
 * runs, so a redo after Undo brings back the same button and name. Undo removes it from the
 * document and drops the selection if the selection held it.
 */
using System;
using System.Collections;
using System.Drawing;
using ZenvoTia;
using ZenvoTia.Utility;
using ZenvoTia.PGAssetManager;
using ZenvoTia.PGRender;
using ZenvoTia.GUI;


namespace GUIEditor
{
	class CreateButtonCommand:IEditorCommand
	{
		private ButtonClass Button;
		private ComponentClass Parent;
		private RectangleF Bounds;

		public CreateButtonCommand(RectangleF bounds, ComponentClass parent)
		{
			Bounds=bounds;
			Parent=parent;
		}
		#region IEditorCommand Members

		public void Execute(SceneEditWindow document)
		{
			if(Button==null)
			{
				Button=new ButtonClass();
				Button.Name=document.Get_New_Component_Name(Button, Parent);
			}
			// Parent and bounds are reapplied on every run, so a redo puts the button back where
			// it was first drawn.
			Button.Parent=Parent;
			Button.WorldBounds=Bounds;

			Button.Refit_Quads();

			ArrayList selection=new ArrayList();
			selection.Add(Button);
			// Replacing the selection with a one-item list leaves the new button as the only
			// selected component.
			document.Selected=selection;
		}

		public void Undo(SceneEditWindow document)
		{
			document.Remove_Component(Button);
			if(document.Selected!=null &&
				document.Selected.Contains(Button))
			{
				document.Selected=null;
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
		#endregion
	}
}
