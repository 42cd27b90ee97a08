/*
 * Defines an editor action that executes and undoes itself against a SceneEditWindow.
 */
namespace GUIEditor
{
	interface IEditorCommand
	{
		void Execute(SceneEditWindow document);
		void Undo(SceneEditWindow document);
		bool Add_To_Command_History();
		bool Affects_Structure();
	}
}
