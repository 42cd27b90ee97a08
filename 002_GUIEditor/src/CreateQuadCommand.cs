using System;
using System.Collections;
using System.Drawing;
using ZenvoTia.GUI;


namespace GUIEditor
{
	/// <summary>
	/// Editor command that adds a textured quad under Parent and selects it; Undo removes it.
	/// </summary>
	internal class CreateQuadCommand : IEditorCommand
	{
		private QuadClass					Quad;
		private ComponentClass				Parent;
		private RectangleF					Bounds;

		public CreateQuadCommand(RectangleF bounds, ComponentClass parent)
		{
			Bounds = bounds;
			Parent = parent;
		}

		#region IEditorCommand Members

		public void Execute(SceneEditWindow document)
		{
			// Created and named once; a redo reuses the same quad object and name.
			if (Quad == null) {
				Quad = new QuadClass();
				Quad.Name = document.Get_New_Component_Name(Quad, Parent);
			}

			Quad.Parent = Parent;
			Quad.WorldBounds = Bounds;
			Quad.Tint = Color.White;
			Quad.TopLeftColor = Color.White;
			Quad.TopRightColor = Color.White;
			Quad.BottomLeftColor = Color.White;
			Quad.BottomRightColor = Color.White;

			ArrayList sel = new ArrayList();
			sel.Add(Quad);
			document.Selected = sel;
		}

		public void Undo(SceneEditWindow document)
		{
			document.Remove_Component(Quad);

			if ( (document.Selected != null) && document.Selected.Contains(Quad) ) {
				document.Selected = null;
			}
		}

		public bool Add_To_Command_History()									{ return true; }
		public bool Affects_Structure()											{ return true; }

		#endregion
	}
}
