/*
 * Lines up a group of components with one edge or centre line of the first item in the list, as an
 * undoable editor command. Execute saves each item's world bounds in list order before moving it,
 * and Undo puts those saved rectangles back by index. Undo therefore needs a prior Execute and an
 * unchanged list. Left, Center and Right change only X, Top, Middle and Bottom change only Y, and
 * sizes never change.
 */
using System;
using System.Collections;
using System.Drawing;
using ZenvoTia.GUI;


namespace GUIEditor
{
	internal class AlignCommand : IEditorCommand
	{
		public enum AlignMode
		{
			Left,
			Center,
			Right,
			Top,
			Middle,
			Bottom
		};

		private ArrayList			AlignList;
		/// <summary>
		/// Bounds from before the last Execute, at the same indices as AlignList; a new list is
		/// built on each Execute.
		/// </summary>
		private ArrayList			OldBounds;
		private AlignMode			Mode;

		public AlignCommand(ArrayList align_list, AlignMode mode)
		{
			AlignList = align_list;
			Mode = mode;
		}

		#region IEditorCommand Members

		public void Execute(SceneEditWindow document)
		{
			// With fewer than two items there is nothing to align against, so nothing is saved or
			// moved.
			if ((AlignList == null) || (AlignList.Count < 2)) {
				return;
			}

			// use first selected item as reference point
			ComponentClass reference_obj = (AlignList[0] as ComponentClass);
			OldBounds = new ArrayList();

			float target;
			RectangleF oldBounds_ref;
			switch (Mode)
			{
				case AlignMode.Left:
					target = reference_obj.WorldBounds.Left;
					foreach (ComponentClass ctrl in AlignList) {
						// WorldBounds gives back a copy of the RectangleF struct, so the untouched
						// rectangle is saved first and the edited copy must be assigned back for
						// the move to take effect.
						oldBounds_ref = ctrl.WorldBounds;
						OldBounds.Add(oldBounds_ref);
						oldBounds_ref.X = target;
						ctrl.WorldBounds = oldBounds_ref;
					}
					break;
				case AlignMode.Center:
					// Example: a reference with Left 10 and Width 40 gives a target of 30, and an
					// item 20 wide then gets X = 20.
					target = reference_obj.WorldBounds.Left + reference_obj.WorldBounds.Width/2.0f;
					foreach (ComponentClass ctrl in AlignList) {
						oldBounds_ref = ctrl.WorldBounds;
						OldBounds.Add(oldBounds_ref);
						oldBounds_ref.X = target - oldBounds_ref.Width/2.0f;
						ctrl.WorldBounds = oldBounds_ref;
					}
					break;
				case AlignMode.Right:
					target = reference_obj.WorldBounds.Right;
					foreach (ComponentClass ctrl in AlignList) {
						oldBounds_ref = ctrl.WorldBounds;
						OldBounds.Add(oldBounds_ref);
						// Example: a reference Right of 100 and an item 30 wide give X = 70, so
						// the item's right edge meets 100.
						oldBounds_ref.X = target-oldBounds_ref.Width;
						ctrl.WorldBounds = oldBounds_ref;
					}
					break;
				case AlignMode.Top:
					target = reference_obj.WorldBounds.Top;
					foreach (ComponentClass ctrl in AlignList) {
						oldBounds_ref = ctrl.WorldBounds;
						OldBounds.Add(oldBounds_ref);
						oldBounds_ref.Y = target;
						ctrl.WorldBounds = oldBounds_ref;
					}
					break;
				case AlignMode.Middle:
					target = reference_obj.WorldBounds.Top + reference_obj.WorldBounds.Height/2.0f;
					foreach (ComponentClass ctrl in AlignList) {
						oldBounds_ref = ctrl.WorldBounds;
						OldBounds.Add(oldBounds_ref);
						oldBounds_ref.Y = target - oldBounds_ref.Height/2.0f;
						ctrl.WorldBounds = oldBounds_ref;
					}
					break;
				case AlignMode.Bottom:
					target = reference_obj.WorldBounds.Bottom;
					foreach (ComponentClass ctrl in AlignList) {
						oldBounds_ref = ctrl.WorldBounds;
						OldBounds.Add(oldBounds_ref);
						oldBounds_ref.Y = target-oldBounds_ref.Height;
						ctrl.WorldBounds = oldBounds_ref;
					}
					break;
			}
		}

		public void Undo(SceneEditWindow document)
		{
			if ((AlignList == null) || (AlignList.Count < 2)) {
				return;
			}

			for (int i = 0; i < AlignList.Count; i++) {
				ComponentClass ctrl = (AlignList[i] as ComponentClass);
				ctrl.WorldBounds = (RectangleF)OldBounds[i];
			}
		}

		public bool Add_To_Command_History()									{ return true; }
		public bool Affects_Structure()											{ return false; }

		#endregion
	}
}
