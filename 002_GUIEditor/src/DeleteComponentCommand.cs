/*
 * Deletes a set of GUI components as an undoable command. It records each component's parent when
 * the command is built, so Undo can reattach them. Execute does nothing in animation mode;
 * otherwise it asks before removing any component that has animations. Undo restores every
 * recorded parent, rebuilds the editor's scene tree and selects the whole list again.
 */
using System.Collections;
using System.Windows.Forms;
using ZenvoTia.GUI;
using ZenvoTia.PGRender;

namespace GUIEditor
{
	class DeleteComponentCommand:IEditorCommand
	{
		/// <summary>
		/// Parents[i] is the parent of GUIComponents[i]; both lists are filled in the same loop, so
		/// they stay index-aligned.
		/// </summary>
		private ArrayList Parents;
		private ArrayList GUIComponents;

		public DeleteComponentCommand(ArrayList gui_components)
		{
			Parents=new ArrayList();
			GUIComponents=new ArrayList();
			// The caller's list is copied, so later changes to that list do not change what this
			// command removes or restores.
			foreach(ComponentClass component in gui_components)
			{
				GUIComponents.Add(component);
				Parents.Add(component.Parent);
			}
		}
		#region IEditorCommand Members

		public void Execute(SceneEditWindow document)
		{
			if(!document.AnimationMode)
			{
				foreach(ComponentClass component in GUIComponents)
				{
					bool doit=true;
					// Components without animations are removed with no prompt; for the others,
					// only a Yes answer removes them.
					if(component.Animations.Count>0)
					{
						doit=MessageBox.Show(component.Name+" has animations.  Are you sure you want to delete it?", "Soldalio GUI Editor",MessageBoxButtons.YesNo)==DialogResult.Yes;
					}
					if(doit)
					{
						document.Remove_Component(component);
					}
				}
				document.Selected=null;
			}
		}

		public void Undo(SceneEditWindow document)
		{
			for(int i=0; i<GUIComponents.Count; i++)
			{
				ComponentClass component=GUIComponents[i] as ComponentClass;
				component.Parent=Parents[i] as ComponentClass;
			}
			GUIEditorForm gui=document.MdiParent as GUIEditorForm;
			if(gui!=null)
			{
				gui.Invalidate_Scene_Tree();
			}
			document.Selected=GUIComponents;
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
