using System;
using System.Windows.Forms;

namespace GUIEditor
{
	/// <summary>
	/// Subclass of TreeNode to represent the whole screens group.
	/// </summary>
	public class ScreenListTreeNode : TreeNode
	{
		#region Event Handlers

		/// <summary>
		/// Adds the screen through the command system, so the addition can be undone.
		/// </summary>
		private void CreateScreenItem_Click(object sender, EventArgs e)
		{
			GUIEditorForm editorForm = GUIEditorForm.EditorInstance;
			editorForm.EditorWindow.Perform_Command(new AddScreenCommand());
		}

		#endregion
	}
}
