/*
 * Turns one mouse drag into an edit of the scene. Begin checks the press point for a sizing handle
 * or a movable selection, and the inherited Update keeps DraggedRectangle spanning the anchor and
 * the pointer. Draw previews the result as ghosted components or a plain drag rectangle, and End
 * returns a SizeCommand, MoveCommand or SelectCommand. Size and move amounts are the converted
 * rectangle's width and height, negated on each axis where the pointer ended left of or above the
 * anchor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GUIEditor
{
	class SelectTool : DrawTool
	{
		public SelectTool(SceneEditWindow document)
			: base(document)
		{
		}

        /// <summary>
        /// Set in Begin only when no handle was hit, and cleared in End and Cancel so the next drag
        /// starts fresh.
        /// </summary>
        private bool IsMoveCommand;
		private SizeMode CurrentSizeMode;

		public override void Begin(float x, float y)
		{
			// The handle test comes first, so a press on a handle resizes even when it also lies
			// over a movable component.
			CurrentSizeMode = Document.Get_Size_Mode(x, y);

			if (CurrentSizeMode == SizeMode.None && Document.Get_Should_Move(x, y))
            {
                IsMoveCommand = true;
            }

			base.Begin(x, y);
		}

		public override IEditorCommand End(float x, float y)
		{
			if (!IsDragging)
			{
				IsMoveCommand = false;
				return null;
			}
			
			base.End(x, y);
			RectangleF newRect = Document.Scene_To_Window(DraggedRectangle);

			if (CurrentSizeMode != SizeMode.None)
			{
				// Example: anchor X 0.5 and release X 0.3 give DraggedRectangle.X 0.3, which is
				// less than 0.5, so the width is negative.
				float width = DraggedRectangle.X < AnchorPoint.X ? -newRect.Width : newRect.Width;
				float height = DraggedRectangle.Y < AnchorPoint.Y ? -newRect.Height : newRect.Height;
				SizeMode sizeMode = CurrentSizeMode;
				// Reset before returning so that a later drag with no handle is not treated as a
				// resize.
				CurrentSizeMode = SizeMode.None;
				return new SizeCommand(Document.Selected, sizeMode, width, height, !Document.ControlDown);
			}
            else if(IsMoveCommand)
            {
                float xMove = DraggedRectangle.X < AnchorPoint.X ? -newRect.Width : newRect.Width;
				float yMove = DraggedRectangle.Y < AnchorPoint.Y ? -newRect.Height : newRect.Height;
                IsMoveCommand = false;
                return new MoveCommand(Document.Selected, xMove, yMove, !Document.ControlDown);
            }

			return new SelectCommand(newRect, Document.ControlDown);
		}

        public override void Cancel()
        {
            base.Cancel();
            IsMoveCommand = false;
        }

		public override void Draw()
		{
			RectangleF newRect = Document.Scene_To_Window(DraggedRectangle);

			if (CurrentSizeMode != SizeMode.None)
			{
				float width = DraggedRectangle.X < AnchorPoint.X ? -newRect.Width : newRect.Width;
				float height = DraggedRectangle.Y < AnchorPoint.Y ? -newRect.Height : newRect.Height;
				Document.Ghost_Selected_Components(CurrentSizeMode, width, height);
			}
			else if(IsMoveCommand)
			{
                float xMove = DraggedRectangle.X < AnchorPoint.X ? -newRect.Width : newRect.Width;
				float yMove = DraggedRectangle.Y < AnchorPoint.Y ? -newRect.Height : newRect.Height;
				Document.Ghost_Selected_Components(xMove, yMove);
			}
            else
            {
                base.Draw();
            }
		}

		public override Cursor Get_Cursor(float x, float y)
		{
            // While dragging, the mode chosen at Begin is kept, so the cursor does not change as
            // the pointer crosses other handles.
            SizeMode dir = IsDragging ? CurrentSizeMode : Document.Get_Size_Mode(x, y);

			switch (dir)
			{
                case SizeMode.TopLeft:
                case SizeMode.BottomRight:
					return Cursors.SizeNWSE;
				case SizeMode.TopRight:
                case SizeMode.BottomLeft:
					return Cursors.SizeNESW;
                case SizeMode.TopMiddle:
                case SizeMode.BottomMiddle:
					return Cursors.SizeNS;
                case SizeMode.MiddleRight:
                case SizeMode.MiddleLeft:
					return Cursors.SizeWE;
                case SizeMode.None:
                    if(IsDragging)
                    {
                        if(IsMoveCommand)
                            return Cursors.SizeAll;
                        else
                            return Cursors.Arrow;
                    }
                    else if(Document.Get_Should_Move(x, y))
                    {
                        return Cursors.SizeAll;
                    }
                    else
					    return Cursors.Arrow;
				default:
					return base.Get_Cursor(x, y);
			}
		}

		/// <summary>
		/// Lets drags start outside the [0,1] window range, which base.Begin would otherwise
		/// ignore.
		/// </summary>
		protected override bool Allow_Out_Of_Bounds_Begin()
		{
			return true;
		}
	}
}
