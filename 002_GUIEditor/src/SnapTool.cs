/*
 * Click tool that builds a SnapCommand. It uses the first selected component and the first
 * component under the click. A drag larger than 0.02 in either direction is not treated as a click
 * and yields nothing. A click on empty space, or made with nothing selected, also yields nothing.
 */
using System.Windows.Forms;
using System.Collections;
using ZenvoTia;
using ZenvoTia.Utility;
using ZenvoTia.PGAssetManager;
using ZenvoTia.PGRender;
using ZenvoTia.GUI;


namespace GUIEditor
{
	class SnapTool:DrawTool
	{
		public SnapTool(SceneEditWindow document):base(document)
		{
		}
		public override IEditorCommand End(float x, float y)
		{
			if(!IsDragging)
				return null;
			base.End(x, y);
			if(this.DraggedRectangle.Width>.02f ||
				this.DraggedRectangle.Height>.02f)
			{
				return null;
			}
			// The tiny click rectangle is turned into window coordinates before the scene is asked
			// which components it touches.
			ArrayList components=Document.Scene.Get_Intersecting_Components(Document.Scene_To_Window(this.DraggedRectangle), true);
			if(components==null || components.Count==0)
				return null;
			if(Document.Selected==null || Document.Selected.Count==0)
				return null;
			return new SnapCommand(Document.Selected[0] as ComponentClass, 
				components[0] as ComponentClass);
		}
		public override Cursor Get_Cursor(float x, float y)
		{
			// The cross cursor shows everywhere; unlike the draw tools, this tool has no
			// out-of-range cursor.
			return Cursors.Cross;
		}

	}
}
