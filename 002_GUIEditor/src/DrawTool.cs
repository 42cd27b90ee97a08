using System;
using System.Drawing;
using System.Windows.Forms;

namespace GUIEditor
{
    abstract class DrawTool
    {
        private bool Dragging;
        protected PointF AnchorPoint;
        protected RectangleF DraggedRectangle;
        protected SceneEditWindow Document;

        public DrawTool(SceneEditWindow document)
        {
            Document = document;
        }

        /// <summary>
        /// Begin a drag operation
        /// </summary>
        /// <param name="x">x coordinate in [0, 1] range of window space; origin is upper left</param>
        /// <param name="y">y coordinate in [0, 1] range of window space; origin is upper left</param>
        public virtual void Begin(float x, float y)
        {
			// A press outside the window range is ignored unless the tool allows it. In that case
			// IsDragging stays false, and End returns without producing a command.
			if (Allow_Out_Of_Bounds_Begin() ||
				(x >= 0.0f && x <= 1.0f && y >= 0.0f && y <= 1.0f))
			{
				Dragging = true;
				AnchorPoint = new PointF(x, y);
				// The rectangle starts empty at the origin rather than at the anchor, so it is
				// correct only after the first Update.
				DraggedRectangle = new RectangleF();
			}
        }

        /// <summary>
        /// Update/set the other point of the rectangle
        /// </summary>
        /// <param name="x">x coordinate in [0, 1] range of window space; origin is upper left</param>
        /// <param name="y">y coordinate in [0, 1] range of window space; origin is upper left</param>
        public virtual void Update(float x, float y)
        {
            if (IsDragging)
            {
                // The rectangle is kept normalised, with a non-negative size and its corner at the
                // minimum, so the drag direction is lost here. Tools recover it by comparing X or
                // Y with AnchorPoint; for example, an anchor at 0.6 with the pointer at 0.2 gives
                // X = 0.2, which is less than 0.6, so the drag went left.
                DraggedRectangle.Width = Math.Abs(x - AnchorPoint.X);
                DraggedRectangle.Height = Math.Abs(y - AnchorPoint.Y);
                DraggedRectangle.X = Math.Min(x, AnchorPoint.X);
                DraggedRectangle.Y = Math.Min(y, AnchorPoint.Y);
            }
        }

        /// <summary>
        /// End the drag operation
        /// </summary>
        /// <param name="x">x coordinate in [0, 1] range of window space; origin is upper left</param>
        /// <param name="y">y coordinate in [0, 1] range of window space; origin is upper left</param>
        public virtual IEditorCommand End(float x, float y)
        {
            // The final point is applied before Dragging is cleared, because Update ignores points
            // once the drag has stopped.
            Update(x, y);
            Dragging = false;
            return null;
        }

        public virtual void Cancel()
        {
            Dragging = false;
        }

        /// <summary>
        /// True if the mouse is pressed down
        /// </summary>
        public bool IsDragging
        {
            get { return Dragging; }
        }

        /// <summary>
        /// Window space rectangle that's being dragged
        /// </summary>
        public RectangleF DragRect
        {
            get { return DraggedRectangle; }
        }


        /// <summary>
        /// Allow tools to draw some kind of feedback.  By default draws a regular drag rectangle
        /// </summary>
        public virtual void Draw()
        {
            if (IsDragging)
                Document.Draw_Drag_Rectangle(DraggedRectangle);
        }


        /// <summary>
        /// Get the desired cursor type with the current tool at the specified point.
        /// </summary>
        public virtual Cursor Get_Cursor(float x, float y)
        {
            return Cursors.Default;
        }

		protected virtual bool Allow_Out_Of_Bounds_Begin()
		{
			return false;
		}
    }
}
