using System;
using System.Collections;
using System.Drawing;
using ZenvoTia.GUI;


namespace GUIEditor
{
	/// <summary>
	/// Editor command that adds a clock progress under Parent and selects it; Undo removes it.
	/// </summary>
	internal class CreateClockCommand : IEditorCommand
	{
		private ClockProgressClass		Clock;
		private ComponentClass				Parent;
		private RectangleF					Bounds;

		public CreateClockCommand(RectangleF bounds, ComponentClass parent)
		{
			Bounds = bounds;
			Parent = parent;
		}

		#region IEditorCommand Members

		public void Execute(SceneEditWindow document)
		{
			// Created and named once; a redo reuses the same clock object and name.
			if (Clock == null) {
				Clock = new ClockProgressClass();
				Clock.Name = document.Get_New_Component_Name(Clock, Parent);
			}

			Clock.Parent = Parent;
			Clock.WorldBounds = Bounds;
			Clock.Tint = Color.White;

			ArrayList sel = new ArrayList();
			sel.Add(Clock);
			document.Selected = sel;
		}

		public void Undo(SceneEditWindow document)
		{
			document.Remove_Component(Clock);

			if ( (document.Selected != null) && document.Selected.Contains(Clock) ) {
				document.Selected = null;
			}
		}

		public bool Add_To_Command_History()									{ return true; }
		public bool Affects_Structure()											{ return true; }

		#endregion
	}
}
