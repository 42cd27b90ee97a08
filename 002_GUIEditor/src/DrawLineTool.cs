using System.Windows.Forms;

namespace GUIEditor
{
	/// <summary>
	/// Summary description for DrawLineTool.
	/// </summary>
	internal class DrawLineTool : DrawTool
	{
		public DrawLineTool ( SceneEditWindow document ) : base ( document )
		{
		}

		public override IEditorCommand End( float x, float y )
		{
			// Calls made when no drag has started produce no command.
			if ( IsDragging == false )
			{
				return null;
			}

			base.End (  x, y );

			// Drags both narrower and shorter than 0.02 scene units are dropped as accidental clicks.
			if ( ( DraggedRectangle.Width < 0.02f ) && ( DraggedRectangle.Height < 0.02f ) )
			{
				return null;
			}

			return new CreateLineCommand ( Document.Scene_To_Window ( DraggedRectangle ), Document.Scene );
		}

		public override Cursor Get_Cursor( float x, float y )
		{
			if ( IsDragging == true )
			{
				return Cursors.Cross;
			}

			// The scene covers the unit square from 0 to 1, and drawing may start only inside it.
			if ( ( x >= 0 ) && ( x <= 1 ) && ( y >= 0 ) && ( y <= 1 ) )
			{
				return Cursors.Cross;
			}

			return Cursors.No;
		}
	}
}
