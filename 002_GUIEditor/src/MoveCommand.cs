/*
 * Moves a list of components by a fixed offset in world coordinates, as one undoable step. With
 * apply_to_children true, only each listed component's own bounds are written. With false, every
 * sub-component's world bounds are recorded first and written back after the parent moves, so only
 * the parent shifts on screen. Undo runs the same steps with the offset negated. The command
 * enters history and does not change scene structure.
 */
using System.Collections;
using System.Drawing;

using ZenvoTia.GUI;

namespace GUIEditor
{
	/// <summary>
	/// Summary description for MoveCommand.
	/// </summary>
	internal class MoveCommand : IEditorCommand
	{
		/// <summary>
		/// Components to move. Execute skips null entries.
		/// </summary>
		private ArrayList	MoveList;
		/// <summary>
		/// Added in Execute and subtracted in Undo, so a move of 0.1 on X is reversed by -0.1.
		/// </summary>
		private float			DeltaX;
		private float			DeltaY;

		bool					ApplyToChildren;

		public MoveCommand( ArrayList move_list, float x, float y, bool apply_to_children )
		{
			MoveList = move_list;
			DeltaX = x;
			DeltaY = y;
			ApplyToChildren = apply_to_children;
		}

		public void Execute( SceneEditWindow document )
		{
			foreach ( ComponentClass component in MoveList )
			{
				if ( component != null )
				{
					if ( ApplyToChildren == false )
					{
						ArrayList components = new ArrayList ();
						ArrayList initial_positions = new ArrayList ();

						// The restore loop below skips the component itself in case this
						// collection includes it.
						component.Collect_All_Sub_Components ( components );

						foreach ( ComponentClass comp in components )
						{
							// RectangleF is a struct, so each entry is a snapshot that the later
							// writes cannot alter.
							initial_positions.Add ( comp.WorldBounds );
						}

						// Translate the moving component first so that the reference
						// bounding box is updated.
						RectangleF bounds = component.WorldBounds;
						bounds.X += DeltaX;
						bounds.Y += DeltaY;
						component.WorldBounds = bounds;

						// Stepping by moving each subcomponent back to it's initial position
						// in world space.
						for ( int index = 0; index < components.Count; index++ )
						{
							ComponentClass comp = components[index] as ComponentClass;

							if ( comp != component )
							{
								comp.WorldBounds = (RectangleF)initial_positions[index];
							}
						}
					}
					else
					{
						RectangleF bounds = component.WorldBounds;
						bounds.X += DeltaX;
						bounds.Y += DeltaY;
						component.WorldBounds = bounds;
					}
				}
			}
		}

		/// <summary>
		/// Snapshots and restores sub-component positions again, so only the listed component moves
		/// back.
		/// </summary>
		public void Undo( SceneEditWindow document )
		{
			foreach ( ComponentClass component in MoveList )
			{
				if ( ApplyToChildren == false )
				{
					ArrayList components = new ArrayList ();
					ArrayList initial_positions = new ArrayList ();

					component.Collect_All_Sub_Components ( components );

					foreach ( ComponentClass comp in components )
					{
						initial_positions.Add ( comp.WorldBounds );
					}

					RectangleF bounds = component.WorldBounds;
					bounds.X -= DeltaX;
					bounds.Y -= DeltaY;
					component.WorldBounds = bounds;

					// Stepping by moving each subcomponent back to it's initial position
					// in world space.
					for ( int index = 0; index < components.Count; index++ )
					{
						ComponentClass comp = components[index] as ComponentClass;

						if ( comp != component )
						{
							comp.WorldBounds = (RectangleF)initial_positions[index];
						}
					}
				}
				else
				{
					RectangleF bounds = component.WorldBounds;
					bounds.X -= DeltaX;
					bounds.Y -= DeltaY;
					component.WorldBounds = bounds;
				}
			}
		}

		/// <summary>
		/// Moves are recorded for undo, unlike selects and zooms.
		/// </summary>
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
