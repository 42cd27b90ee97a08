/*
 * Creates a slider bar under a given parent with given world bounds as an undoable command, then
 * makes it the only selected item.
 */
using System;
using System.Collections;
using System.Drawing;
using ZenvoTia;
using ZenvoTia.Core;
using ZenvoTia.Scene;
using ZenvoTia.GUI;
using ZenvoTia.Data;
using ZenvoTia.Animation;

namespace GUIEditor
{
	internal class CreateSliderBarCommand : IEditorCommand
	{
		private SliderBarClass		Bar;
		private ComponentClass		Parent;
		private RectangleF			Bounds;

		public CreateSliderBarCommand(
			RectangleF bounds,
			ComponentClass parent
			)
		{
			Bounds					= bounds;
			Parent					= parent;
		}

		public void Execute(SceneEditWindow document)
		{
			// The bar is built and named only on the first run, so a redo after Undo restores the
			// same object and name.
			if ( Bar == null ){
				Bar = new SliderBarClass();
				Bar.Name = document.Get_New_Component_Name(Bar, Parent);
			}

			Bar.Parent						= Parent;
			Bar.WorldBounds					= Bounds;

			Bar.Refit_Quads();

			ArrayList new_sel = new ArrayList();
			new_sel.Add(Bar);
			document.Selected = new_sel;
		}

		public void Undo(SceneEditWindow document)
		{
			document.Remove_Component(Bar);
			// Selection is cleared only when it holds the removed bar.
			if ( document.Selected != null && document.Selected.Contains(Bar) ){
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
