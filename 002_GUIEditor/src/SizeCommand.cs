using System.Collections;
using System.Drawing;

using ZenvoTia.GUI;

namespace GUIEditor
{
	/// <summary>
	/// Resizes the selected components by dragging one of their handles. The list is read again
	/// by Undo, so it must not be changed after the command is built.
	/// </summary>
	internal class SizeCommand : IEditorCommand
	{
		private ArrayList	SizeList;
		private SizeMode	Mode;
		private float		DeltaX;
		private float		DeltaY;
		private bool		ApplyToChildren;

		public SizeCommand( ArrayList size_list, SizeMode mode, float x, float y, bool apply_to_children )
		{
			SizeList = size_list;
			Mode = mode;
			DeltaX = x;
			DeltaY = y;
			ApplyToChildren = apply_to_children;
		}

		/// <summary>
		/// The edges the handle carries move by the deltas and the opposite edges stay put. For
		/// example, MiddleLeft with x = -0.1 moves the left edge 0.1 left and widens by 0.1.
		/// </summary>
		public static RectangleF Get_Modified_Bounds( RectangleF bounds, SizeMode mode, float x, float y )
		{
			if ( mode == SizeMode.TopLeft || mode == SizeMode.MiddleLeft || mode == SizeMode.BottomLeft )
			{
				bounds.X += x;
				bounds.Width -= x;
			}
			if ( mode == SizeMode.TopRight || mode == SizeMode.MiddleRight || mode == SizeMode.BottomRight )
			{
				bounds.Width += x;
			}
			if ( mode == SizeMode.TopLeft || mode == SizeMode.TopMiddle || mode == SizeMode.TopRight )
			{
				bounds.Y += y;
				bounds.Height -= y;
			}
			if ( mode == SizeMode.BottomLeft || mode == SizeMode.BottomMiddle || mode == SizeMode.BottomRight )
			{
				bounds.Height += y;
			}
			return bounds;
		}

		public void Execute( SceneEditWindow document )
		{
			Resize( DeltaX, DeltaY );
		}

		/// <summary>
		/// The edge changes are additive, so resizing by the negated deltas restores the bounds.
		/// </summary>
		public void Undo( SceneEditWindow document )
		{
			Resize( -DeltaX, -DeltaY );
		}

		/// <summary>
		/// When children are not meant to follow, every sub-component is pinned to its world
		/// position from before the resize, as MoveCommand does.
		/// </summary>
		private void Resize( float x, float y )
		{
			foreach ( ComponentClass component in SizeList )
			{
				ArrayList components = new ArrayList ();
				ArrayList initial_positions = new ArrayList ();

				if ( ApplyToChildren == false )
				{
					component.Collect_All_Sub_Components ( components );
					foreach ( ComponentClass comp in components )
					{
						initial_positions.Add ( comp.WorldBounds );
					}
				}

				component.WorldBounds = Get_Modified_Bounds( component.WorldBounds, Mode, x, y );

				for ( int index = 0; index < components.Count; index++ )
				{
					ComponentClass comp = components[index] as ComponentClass;
					if ( comp != component )
					{
						comp.WorldBounds = (RectangleF)initial_positions[index];
					}
				}
			}
		}

		public bool Add_To_Command_History()
		{
			return true;
		}

		public bool Affects_Structure()
		{
			return false;
		}
	}
}
