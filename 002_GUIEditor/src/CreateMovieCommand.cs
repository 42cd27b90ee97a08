/*
 * Creates a movie component under a parent at given bounds as an undoable command, sets its tint
 * and four corner colours to white, and makes it the only selected item.
 */
using System;
using System.Collections;
using System.Drawing;
using ZenvoTia.GUI;


namespace GUIEditor
{
	internal class CreateMovieCommand : IEditorCommand
	{
		private MovieClass					Movie;
		private ComponentClass				Parent;
		private RectangleF					Bounds;

		public CreateMovieCommand(RectangleF bounds, ComponentClass parent)
		{
			Bounds = bounds;
			Parent = parent;
		}

		#region IEditorCommand Members

		public void Execute(SceneEditWindow document)
		{
			// The movie is built and named only once; later Executes reattach that same instance,
			// while parent, bounds and colours are set again every time.
			if (Movie == null) {
				Movie = new MovieClass();	
				Movie.Name = document.Get_New_Component_Name(Movie, Parent);
			}

			Movie.Parent = Parent;
			Movie.WorldBounds = Bounds;

			Movie.Tint = Color.White;
			Movie.TopLeftColor = Color.White;
			Movie.TopRightColor = Color.White;
			Movie.BottomLeftColor = Color.White;
			Movie.BottomRightColor = Color.White;

			ArrayList sel = new ArrayList();
			sel.Add(Movie);
			document.Selected = sel;
		}

		public void Undo(SceneEditWindow document)
		{
			document.Remove_Component(Movie);

			// Only a selection that still contains the movie is cleared, so other selections are
			// left alone.
			if ( (document.Selected != null) && document.Selected.Contains(Movie) ) {
				document.Selected = null;
			}
		}

		public bool Add_To_Command_History()									{ return true; }
		public bool Affects_Structure()											{ return true; }

		#endregion
	}
}
