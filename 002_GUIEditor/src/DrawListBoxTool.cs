using System.Windows.Forms;

using ZenvoTia.GUI;

namespace GUIEditor
{
	/// <summary>
	/// Tool for inserting list boxes into scene
	/// </summary>
	internal class DrawListBoxTool : DrawTool
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DrawListBoxTool(SceneEditWindow document) : base(document)
		{
		}

		/// <summary>
		/// Mouse button has stopped being pressed and draggin has finished
		/// </summary>
		public override IEditorCommand End(float x,float y)
		{
			// If we are not currently dragging get out
			if (!IsDragging)
			{
				// A release with no drag in progress creates nothing.
				return null;
			}
			
			// End our dragging
			base.End(x,y);

			// If final dragged size is too small do nothing as this may
			// have been result of a click
			if (DraggedRectangle.Width < 0.02f ||
				DraggedRectangle.Height < 0.02f)
			{
				// Returning null means no command is issued.
				return null;
			}

			// Create a command to insert this new control
			return new CreateListBoxCommand(Document.Scene_To_Window(DraggedRectangle),
											Document.Scene);
		}

		/// <summary>
		/// Get current cursor to use based on mouse position and whether mouse button is pressed
		/// </summary>
		/// <param name="x">X mouse position</param>
		/// <param name="y">Y mouse position</param>
		/// <returns></returns>
		public override Cursor Get_Cursor(float x,float y)
		{
			// We always want the cross cursor when button is down
			if (IsDragging)
			{
				return Cursors.Cross;
			}
			
			// Only show cross cursor when not pressed if mouse inside client area
			if (x >= 0.0f &&
				x <= 1.0f &&
				y >= 0.0f &&
				y <= 1.0f)
			{
				return Cursors.Cross;
			}
			
			return Cursors.No;
		}
	}
}
