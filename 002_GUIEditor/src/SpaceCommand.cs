/*
 * Spreads components evenly along one axis as an undoable editor command, keeping the first and
 * last in place and making the gaps between neighbours equal. The constructor sorts the list by
 * left or top edge, snapshots each component's bounds and sums the extents. Execute lays
 * components out from those snapshots, and Undo writes them back by index.
 */
using System;
using System.Collections;

using System.Drawing;
using ZenvoTia;
using ZenvoTia.Core;
using ZenvoTia.Scene;
using ZenvoTia.GUI;
using ZenvoTia.Data;
using ZenvoTia.Animation;

namespace GUIEditor
{
	internal class SpaceCommand : IEditorCommand
	{
		public enum SpaceMode {
			Horizontal,
			Vertical,
		};

		/// <summary>
		/// Orders components by left edge; null entries sort first and any other non-component
		/// entry throws ArgumentException.
		/// </summary>
		class LeftBoundSorter : IComparer {
			int IComparer.Compare(
				object x, 
				object y
				)
			{
				if ( x == null ){
					if ( y != null ){
						return -1;
					}
					return 0;
				}
				if ( y == null ){
					return 1;
				}

				ComponentClass a = x as ComponentClass;
				ComponentClass b = y as ComponentClass;

				if ( a != null && b != null ){
					float diff = a.WorldBounds.Left - b.WorldBounds.Left;
					if ( diff < 0.0f ){
						return -1;
					}
					else if ( diff > 0.0f ){
						return 1;
					}
					return 0;
				}
			
				throw (new ArgumentException());
			}
		};

		/// <summary>
		/// Same ordering rules as LeftBoundSorter, using the top edge.
		/// </summary>
		class TopBoundSorter : IComparer {
			int IComparer.Compare(
				object x, 
				object y
				)
			{
				if ( x == null ){
					if ( y != null ){
						return -1;
					}
					return 0;
				}
				if ( y == null ){
					return 1;
				}

				ComponentClass a = x as ComponentClass;
				ComponentClass b = y as ComponentClass;

				if ( a != null && b != null ){
					float diff = a.WorldBounds.Top - b.WorldBounds.Top;
					if ( diff < 0.0f ){
						return -1;
					}
					else if ( diff > 0.0f ){
						return 1;
					}
					return 0;
				}
			
				throw (new ArgumentException());
			}
		};

		private ArrayList				SpaceList;
		/// <summary>
		/// Bounds captured before spacing, at the same index as the sorted SpaceList entry.
		/// </summary>
		private ArrayList				OldBounds;
		/// <summary>
		/// Sum of the widths or heights of every component except the last, the room the items take
		/// before the final start position.
		/// </summary>
		private float					TotalExtent;
		private SpaceMode				Mode;

		public SpaceCommand(
			ArrayList space_list,
			SpaceMode mode
			)
		{
			Mode = mode;

			SpaceList = space_list;
			OldBounds = new ArrayList();
			TotalExtent = 0.0f;

			switch ( Mode ){
			case SpaceMode.Horizontal:	
				// Sorts the caller's list in place, so the caller sees the same order that
				// OldBounds follows.
				SpaceList.Sort(new LeftBoundSorter());
				foreach ( ComponentClass component in space_list ){
					RectangleF bounds = component.WorldBounds;
					OldBounds.Add(bounds);
					TotalExtent += bounds.Width;
				}
				// The last component's extent lies beyond the end position, so it is excluded; the
				// list must be non-empty, since its last entry is read.
				TotalExtent -= ((RectangleF)OldBounds[OldBounds.Count - 1]).Width;
				break;

			case SpaceMode.Vertical:
				SpaceList.Sort(new TopBoundSorter());
				foreach ( ComponentClass component in space_list ){
					RectangleF bounds = component.WorldBounds;
					OldBounds.Add(bounds);
					TotalExtent += bounds.Height;
				}
				TotalExtent -= ((RectangleF)OldBounds[OldBounds.Count - 1]).Height;
				break;
			};
		}

		public void Execute(SceneEditWindow document)
		{
			// With fewer than three components there is no inner gap to even out, so nothing
			// moves.
			if ( SpaceList == null || SpaceList.Count < 3 ){
				return;
			}

			switch ( Mode ){
			case SpaceMode.Horizontal:
				{
					float start = ((RectangleF)OldBounds[0]).Left;
					float end = ((RectangleF)OldBounds[OldBounds.Count - 1]).Left;
					// Example: lefts 0, 30, 100 and widths 10, 20, 10 give TotalExtent 30 and gap
					// (100 - 0 - 30) / 2 = 35, placing items at 0, 45, 100. If the items already
					// overlap, the gap clamps to zero and they pack edge to edge from start.
					float dist_between = Math.Max((end - start) - TotalExtent,0.0f) / (SpaceList.Count - 1);

					float new_left = start;
					for ( int i = 0; i < SpaceList.Count; i++ ){
						ComponentClass component = SpaceList[i] as ComponentClass;
						RectangleF bounds = (RectangleF)OldBounds[i];
						bounds.X = new_left;
						new_left += bounds.Width + dist_between;
						component.WorldBounds = bounds;
					}
				}
				break;

			case SpaceMode.Vertical:
				{
				    float start = ((RectangleF)OldBounds[0]).Top;
					float end = ((RectangleF)OldBounds[OldBounds.Count - 1]).Top;
					float dist_between = Math.Max((end - start) - TotalExtent,0.0f) / (SpaceList.Count - 1);

					float new_top = start;
					for ( int i = 0; i < SpaceList.Count; i++ ){
						ComponentClass component = SpaceList[i] as ComponentClass;
						RectangleF bounds = (RectangleF)OldBounds[i];
						bounds.Y = new_top;
						new_top += bounds.Height + dist_between;
						component.WorldBounds = bounds;
					}
					break;
				}
			};
		}

		public void Undo(SceneEditWindow document)
		{
			if ( SpaceList == null || SpaceList.Count < 3 ){
				return;
			}

			for ( int i = 0; i < SpaceList.Count; i++ ){
				ComponentClass component = SpaceList[i] as ComponentClass;
				component.WorldBounds = (RectangleF)OldBounds[i];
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
