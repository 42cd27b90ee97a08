/*
 * Creates a combo box under a given parent, at a given rectangle, as an undoable editor command.
 * The combo box is built and named once, and later runs reuse it, so redo after Undo restores the
 * same object. Each run reapplies parent, bounds and row height, refits the quads and selects it.
 * Undo removes it and clears a selection that contained it.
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
	class CreateComboBoxCommand:IEditorCommand
	{
		private ComboBoxClass ComboBox;
		private ComponentClass Parent;
		private RectangleF Bounds;

		public CreateComboBoxCommand(RectangleF bounds, ComponentClass parent)
		{
			Bounds=bounds;
			Parent=parent;
		}
		#region IEditorCommand Members

		public void Execute(SceneEditWindow document)
		{
			if(ComboBox==null)
			{
				ComboBox=new ComboBoxClass();
				ComboBox.Name=document.Get_New_Component_Name(ComboBox, Parent);
			}
			ComboBox.Parent=Parent;
			ComboBox.WorldBounds=Bounds;
			// Row height is assigned before Refit_Quads is called.
			ComboBox.RowHeight=16;

			ComboBox.Refit_Quads();

			ArrayList selection=new ArrayList();
			selection.Add(ComboBox);
			document.Selected=selection;
		}

		public void Undo(SceneEditWindow document)
		{
			document.Remove_Component(ComboBox);
			if(document.Selected!=null &&
				document.Selected.Contains(ComboBox))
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
