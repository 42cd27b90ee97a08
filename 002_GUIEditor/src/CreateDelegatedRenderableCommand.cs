/*
 * Undoable editor command that puts a new delegated renderable under a given parent with given
 * bounds and makes it the only selection. Undo removes it and clears the selection if the
 * selection held it.
 */
using System;
using System.Collections;
using System.Drawing;

using ZenvoTia.GUI;


namespace GUIEditor
{
	internal class CreateDelegatedRenderableCommand: IEditorCommand
	{
		DelegatedRenderableClass Renderable;
		ComponentClass Parent;


		RectangleF Bounds;

		public CreateDelegatedRenderableCommand(RectangleF bounds, ComponentClass parent)
		{
			Bounds = bounds;
			Parent = parent;
		}

		public void Execute(SceneEditWindow document)
		{
			// The renderable and its generated name are made only on the first Execute, so a redo
			// after Undo restores the same object.
			if(Renderable == null)
            {
				Renderable=new DelegatedRenderableClass();

				Renderable.Name = document.Get_New_Component_Name(Renderable, Parent);
            }

			Renderable.Parent=Parent;

			Renderable.WorldBounds=Bounds;

			ArrayList l=new ArrayList();

			l.Add(Renderable);

			document.Selected=l;
		}

		public void Undo(SceneEditWindow document)
		{
			document.Remove_Component(Renderable);

			if(document.Selected!=null && document.Selected.Contains(Renderable))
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
	}
}
