/*
 * Holds undoable editor commands that create, paste, resize and re-parent scene components, plus
 * mouse tools that turn a drag or click into one of those commands. A tool's End returns a command
 * or null, and SceneEditWindow.Perform_Command then runs Execute and records the command for Undo
 * and Redo. Tools work in scene coordinates from 0 to 1 and pass the dragged rectangle through
 * Scene_To_Window before building a command. The create commands build their component on the
 * first Execute and keep it, so a redo puts back the same object.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ZenvoTia.GUI;

namespace GUIEditor
{
	/// <summary>
	/// Creates a list box under a given parent and selects it, with undo removing it again.
	/// </summary>
	internal class CreateListBoxCommand : IEditorCommand
	{
		/// <summary>
		/// Null until the first Execute, then kept so that redo reattaches the same list box with
		/// the name it was given the first time.
		/// </summary>
		private ListBoxClass ListBox;
		private ComponentClass Parent;
		/// <summary>
		/// Assigned to WorldBounds unchanged, so the caller supplies bounds already mapped by
		/// Scene_To_Window.
		/// </summary>
		private RectangleF Bounds;

		public CreateListBoxCommand( RectangleF bounds, ComponentClass parent )
		{
			Bounds = bounds;
			Parent = parent;
		}

		public void Execute( SceneEditWindow document )
		{
			// Only the first Execute creates and names the component, so running Execute again
			// after Undo reuses it without asking for a new name.
			if (ListBox == null)
			{
				ListBox = new ListBoxClass();
				ListBox.Name = document.Get_New_Component_Name(ListBox, Parent);
			}

			// Parent and geometry are set again on every Execute, including a redo after Undo
			// removed the component, and Refit_Quads runs last so the quads match the new bounds.
			ListBox.Parent   = Parent;
			ListBox.WorldBounds = Bounds;
			ListBox.RowHeight = 16;
			ListBox.Refit_Quads();

			// The Selected setter syncs the previous selection to the animation state, refreshes
			// the highlights and raises SelectionChanged.
			ArrayList selection = new ArrayList();
			selection.Add(ListBox);
			document.Selected   = selection;
		}

		public void Undo( SceneEditWindow document )
		{
			document.Remove_Component(ListBox);

			// The selection is cleared only while it still contains the removed component, so a
			// different selection made since is kept.
			if ((document.Selected != null) && document.Selected.Contains(ListBox))
				document.Selected = null;
		}

		public bool Add_To_Command_History()
		{
			return true;
		}

		/// <summary>
		/// True makes Perform_Command, Undo and Redo ask the main form to rebuild the scene tree.
		/// </summary>
		public bool Affects_Structure()
		{
			return true;
		}
	}

	/// <summary>
	/// Uses the same create-once, reuse-on-redo pattern as the list box command, but sets a white
	/// tint instead of a row height.
	/// </summary>
	internal class CreateFrameCommand : IEditorCommand
	{
		private FrameClass Frame;
		private ComponentClass Parent;
		private RectangleF Bounds;

		public CreateFrameCommand( RectangleF bounds, ComponentClass parent )
		{
			Bounds = bounds;
			Parent = parent;
		}

		public void Execute( SceneEditWindow document )
		{
			if (Frame == null)
			{
				Frame = new FrameClass();
				Frame.Name = document.Get_New_Component_Name(Frame, Parent);
			}

			Frame.Parent   = Parent;
			Frame.WorldBounds = Bounds;
			Frame.Tint        = Color.White;
			Frame.Refit_Quads();

			ArrayList selection = new ArrayList();
			selection.Add(Frame);
			document.Selected = selection;
		}

		public void Undo( SceneEditWindow document )
		{
			document.Remove_Component(Frame);

			if ((document.Selected != null) && document.Selected.Contains(Frame))
				document.Selected = null;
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

	/// <summary>
	/// Drag tool that makes a movie component under the scene root.
	/// </summary>
	internal class DrawMovieTool : DrawTool
	{
		public DrawMovieTool( SceneEditWindow document ) : base(document)
		{
		}

		public override IEditorCommand End( float x, float y )
		{
			if (!IsDragging)
				return null;

			base.End (x, y);

			//Don't let the user create basically a point because it gets hard to then select at a larger scale.
			if ((DraggedRectangle.Width < 0.02f) || (DraggedRectangle.Height < 0.02f))
				return null;

			// Scene_To_Window maps the drag into world bounds: with scene WorldBounds X 0.1 and
			// width 0.8, a drag starting at X 0.25 becomes 0.1 + 0.25 * 0.8 = 0.3.
			return new CreateMovieCommand(Document.Scene_To_Window(DraggedRectangle), Document.Scene);
		}

		public override Cursor Get_Cursor( float x, float y )
		{
			if (IsDragging)
				return Cursors.Cross;

			// When no drag is in progress, the cross is shown only inside the scene's 0..1 square
			// and Cursors.No outside it.
			if ((x >= 0) && (x <= 1) && (y >= 0) && (y <= 1))
				return Cursors.Cross;

			return Cursors.No;
		}
	}

	/// <summary>
	/// Behaves like the movie tool, differing only in the command it returns.
	/// </summary>
	internal class DrawModelTool : DrawTool
	{
		public DrawModelTool( SceneEditWindow document ) : base(document)
		{
		}

		public override IEditorCommand End( float x, float y )
		{
			if (!IsDragging)
				return null;

			base.End (x, y);

			//Don't let the user create basically a point because it gets hard to then select at a larger scale.
			if ((DraggedRectangle.Width < 0.02f) || (DraggedRectangle.Height < 0.02f))
				return null;

			return new CreateModelCommand(Document.Scene_To_Window(DraggedRectangle), Document.Scene);
		}

		public override Cursor Get_Cursor( float x, float y )
		{
			if (IsDragging)
				return Cursors.Cross;

			if ((x >= 0) && (x <= 1) && (y >= 0) && (y <= 1))
				return Cursors.Cross;

			return Cursors.No;
		}
	}

	/// <summary>
	/// Behaves like the movie tool, differing only in the command it returns.
	/// </summary>
	internal class DrawDelegatedRenderableTool : DrawTool
	{
		public DrawDelegatedRenderableTool( SceneEditWindow document ) : base(document)
		{
		}

		public override IEditorCommand End( float x, float y )
		{
			if (!IsDragging)
				return null;

			base.End (x, y);

			//Don't let the user create basically a point because it gets hard to then select at a larger scale.
			if ((DraggedRectangle.Width < 0.02f) || (DraggedRectangle.Height < 0.02f))
				return null;

			return new CreateDelegatedRenderableCommand(Document.Scene_To_Window(DraggedRectangle), Document.Scene);
		}

		public override Cursor Get_Cursor( float x, float y )
		{
			if (IsDragging)
				return Cursors.Cross;

			if ((x >= 0) && (x <= 1) && (y >= 0) && (y <= 1))
				return Cursors.Cross;

			return Cursors.No;
		}
	}

	/// <summary>
	/// The constructors clone the source components and position the clones, so Execute and redo
	/// attach the same clones while the sources are only read.
	/// </summary>
	internal class PasteCommand : IEditorCommand
	{
		private ArrayList			PastedComponents;
		private ComponentClass		Parent;

		public PasteCommand( ArrayList source_components, ComponentClass parent, PointF offset )
		{
			// Tracks the group's top-left corner; each clone is shifted by minus min and then plus
			// offset, so the group keeps its layout and its corner lands on offset. Example:
			// sources at X 0.3 and 0.5 with offset X 0.02 land at 0.02 and 0.22.
			PointF min = new PointF(float.MaxValue, float.MaxValue);

			foreach (ComponentClass component in source_components)
			{
				min.X = Math.Min(min.X, component.Bounds.Left);
				min.Y = Math.Min(min.Y, component.Bounds.Top);
			}

			PastedComponents = new ArrayList();

			foreach (ComponentClass source in source_components)
			{
				// Reads Bounds, but the window's Copy sets each library clone's Bounds to the
				// original's WorldBounds, and the shifted result is written to WorldBounds.
				ComponentClass pasted = source.Clone() as ComponentClass;
				RectangleF bounds = pasted.Bounds;
				bounds.X -= min.X;
				bounds.Y -= min.Y;

				bounds.X += offset.X;
				bounds.Y += offset.Y;

				pasted.WorldBounds = bounds;
				PastedComponents.Add(pasted);
			}

			Parent = parent;
		}

		//overloaded paste command to make multiple copies
		public PasteCommand( ArrayList	source_components, ComponentClass parent, PointF offset, int x_tiles, int y_tiles, int x_spacing, int y_spacing )
		{
			//get bounding box of selected stuff:
			PointF min = new PointF(float.MaxValue, float.MaxValue);
			// Max is needed here because the tile pitch depends on the full extent of the group.
			PointF max = new PointF(float.MinValue, float.MinValue);

			foreach (ComponentClass component in source_components)
			{

				min.X = Math.Min(min.X, component.Bounds.Left);		//move to origin
				min.Y = Math.Min(min.Y, component.Bounds.Top);		//move to origin
				max.X = Math.Max(max.X, component.Bounds.Right);	
				max.Y = Math.Max(max.Y, component.Bounds.Bottom);
			}

			// The pitch is the group's extent plus the pixel spacing scaled by the scene's native
			// size. Example: extent 0.1, x_spacing 16, NativeWidth 640 gives 0.1 + 0.025 = 0.125
			// per column.
			SizeF block_size = new SizeF(max.X - min.X, max.Y - min.Y);
			block_size.Width += (float)x_spacing / (float)parent.Get_Scene().NativeWidth;
			block_size.Height += (float)y_spacing / (float)parent.Get_Scene().NativeHeight;

			PastedComponents = new ArrayList();

			PointF init_offset = offset;
			// Fills one column at a time: rows step down by the block height, then offset.Y
			// returns to its start and X moves one column right. A count of zero pastes nothing.
			for (int x = 0; x < x_tiles; x++)
			{
				for (int y = 0; y < y_tiles; y++)
				{
					foreach (ComponentClass source in source_components)
					{
						ComponentClass pasted = source.Clone() as ComponentClass;
						RectangleF bounds = pasted.Bounds;
						bounds.X -= min.X;
						bounds.Y -= min.Y;

						bounds.X += offset.X;
						bounds.Y += offset.Y;

						pasted.WorldBounds = bounds;
						PastedComponents.Add(pasted);


					}
					offset.Y += block_size.Height;
				}
					
				offset.Y = init_offset.Y;
				offset.X += block_size.Width;
			}

			Parent = parent;
		}

		/// <summary>
		/// Each Execute asks the scene for a unique name derived from the clone's current name,
		/// then attaches the clone and syncs it to the animation state.
		/// </summary>
		public void Execute( SceneEditWindow document )
		{
			ArrayList pasted = new ArrayList();

			foreach (ComponentClass component in PastedComponents)
			{
				component.Name = document.Scene.Get_New_Component_Name(component.Name, Parent);
				component.Parent = Parent;
				component.Sync_To_Animation_State();
				pasted.Add(component);
			}

			document.Selected = pasted;
		}

		public void Undo( SceneEditWindow document )
		{
			// The selection is dropped as soon as it contains any removed clone.
			foreach (ComponentClass component in PastedComponents)
			{
				document.Remove_Component(component);

				if ((document.Selected != null) && document.Selected.Contains(component))
					document.Selected = null;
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

	/// <summary>
	/// With World set, the new bounds go through Scene_To_Window into WorldBounds; otherwise they
	/// are applied to local Bounds as given.
	/// </summary>
	internal class ChangeBoundsCommand : IEditorCommand
	{
		private ComponentClass	Target;
		private RectangleF		Bounds;
		private RectangleF		OldBounds;
		private bool			World;

		public ChangeBoundsCommand( ComponentClass target, RectangleF new_bounds, bool world )
		{
			Target = target;
			Bounds = new_bounds;
			World = world;
		}

		public void Execute( SceneEditWindow document )
		{
			if (World)
			{
				// OldBounds is captured at each Execute, so a redo records the state current at
				// that moment and Undo restores it without conversion.
				OldBounds = Target.WorldBounds;
				Target.WorldBounds = document.Scene_To_Window(Bounds);
			}
			else
			{
				OldBounds = Target.Bounds;
				Target.Bounds = Bounds;
			}
		}

		public void Undo( SceneEditWindow document )
		{
			if (World)
				Target.WorldBounds = OldBounds;
			else
				Target.Bounds = OldBounds;
		}

		public bool Add_To_Command_History()
		{
			return true;
		}

		/// <summary>
		/// False because only geometry changes, so the scene tree is not rebuilt.
		/// </summary>
		public bool Affects_Structure()
		{
			return false;
		}
	}

	/// <summary>
	/// Click tool that makes the first selected component a child of the first component under the
	/// click.
	/// </summary>
	internal class LinkTool : DrawTool
	{
		public LinkTool( SceneEditWindow document ) : base(document)
		{
		}

		public override IEditorCommand End( float x, float y )
		{
			if (!IsDragging)
				return null;

			base.End(x, y);

			// The reverse of the draw tools' test: a drag larger than 0.02 in either direction is
			// ignored, so only a click links.
			if ((DraggedRectangle.Width > 0.02f) || (DraggedRectangle.Height > 0.02f))
				return null;

			ArrayList hits = Document.Scene.Get_Intersecting_Components(Document.Scene_To_Window(DraggedRectangle), true);

			if ((hits == null) || (hits.Count == 0))
				return null;

			if ((Document.Selected == null) || (Document.Selected.Count == 0))
				return null;

			ComponentClass source = Document.Selected[0] as ComponentClass;
			ComponentClass parent = hits[0] as ComponentClass;

			// A hit that cannot hold children produces no command.
			if (!parent.SupportsChildren)
				return null;

			try
			{	
				// Validate_Name throws ArgumentException when the name cannot be used under the
				// new parent; the message is shown and no command is made.
				GUIEditorForm.Validate_Name(source.Name, parent);
			}
			catch (ArgumentException ae)
			{	
				MessageBox.Show(ae.Message, "Soldalio GUI Editor");
				return null;
			}

			return new LinkCommand(source, parent);
		}

		public override Cursor Get_Cursor( float x, float y )
		{
			return Cursors.Cross;
		}
	}

	/// <summary>
	/// Drag tool that makes a frame under the scene root, with the same size check and cursors as
	/// the movie tool.
	/// </summary>
	internal class DrawFrameTool : DrawTool
	{
		public DrawFrameTool( SceneEditWindow document ) : base(document)
		{
		}

		public override IEditorCommand End( float x, float y )
		{
			if (!IsDragging)
				return null;

			base.End (x, y);

			//Don't let the user create basically a point because it gets hard to then select at a larger scale.
			if ((DraggedRectangle.Width < 0.02f) || (DraggedRectangle.Height < 0.02f))
				return null;

			return new CreateFrameCommand(Document.Scene_To_Window(DraggedRectangle), Document.Scene);
		}

		public override Cursor Get_Cursor( float x, float y )
		{
			if (IsDragging)
				return Cursors.Cross;

			if ((x >= 0) && (x <= 1) && (y >= 0) && (y <= 1))
				return Cursors.Cross;

			return Cursors.No;
		}
	}

	internal class DrawEditBoxTool : DrawTool
	{
		public DrawEditBoxTool( SceneEditWindow document ) : base(document)
		{
		}

		public override IEditorCommand End( float x, float y )
		{
			if (!IsDragging)
				return null;

			base.End (x, y);

			//Don't let the user create basically a point because it gets hard to then select at a larger scale.
			if ((DraggedRectangle.Width < 0.02f) || (DraggedRectangle.Height < 0.02f))
				return null;

			return new CreateEditBoxCommand(Document.Scene_To_Window(DraggedRectangle), Document.Scene);
		}

		/// <summary>
		/// The drag height is fixed: Y is replaced by one DefaultHeight in pixels above or below
		/// the anchor, as a fraction of client height. Example: DefaultHeight 20 with client height
		/// 400 gives 0.05.
		/// </summary>
		public override void Update( float x, float y )
		{	
			if (y < AnchorPoint.Y)
				y = AnchorPoint.Y - ((float)EditBoxClass.DefaultHeight / (float)Document.ClientSize.Height);
			else
				y = AnchorPoint.Y + ((float)EditBoxClass.DefaultHeight / (float)Document.ClientSize.Height);

			base.Update (x, y);
		}

		public override Cursor Get_Cursor( float x, float y )
		{
			if (IsDragging)
				return Cursors.Cross;

			if ((x >= 0) && (x <= 1) && (y >= 0) && (y <= 1))
				return Cursors.Cross;

			return Cursors.No;
		}
	}
}
