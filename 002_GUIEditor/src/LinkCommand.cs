/*
 * An undoable command that moves a component under a new parent. Execute records the old parent
 * before linking so Undo can restore it, and resets the main form's tool after each link.
 */
using ZenvoTia.GUI;

namespace GUIEditor
{
	internal class LinkCommand : IEditorCommand
	{
        private ComponentClass Child;
        private ComponentClass Parent;
        private ComponentClass OldParent;

		public LinkCommand(ComponentClass child, ComponentClass parent)
		{
            Child = child;
            Parent = parent;
        }

		public void Execute(SceneEditWindow document)
        {
            // Read on every Execute, so a redo after an undo records the right parent again.
            OldParent = Child.Parent;
            Child.Parent = Parent;

			// reset the document's tool
			GUIEditorForm form = document.MdiParent as GUIEditorForm;
			form.Reset_Tool();
        }

		public void Undo(SceneEditWindow document)
        {
            Child.Parent = OldParent;
        }

		/// <summary>
		/// Releases the references to the three components.
		/// </summary>
		public void Dispose()
		{
			Child = null;
			Parent = null;
            OldParent = null;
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
