/*
 * Moves one component flush against a side of another and restores its earlier world bounds on
 * undo. Execute records the original bounds, picks the side where the rectangles are furthest
 * apart and aligns the moved component to it.
 */
using System;
using ZenvoTia;
using ZenvoTia.GUI;
using System.Drawing;
using System.Windows.Forms;

namespace GUIEditor
{
    class SnapCommand : IEditorCommand
    {
        ComponentClass SnapComponent;
        ComponentClass Target;

        RectangleF OriginalWorldBounds;

        public SnapCommand(ComponentClass snap_component, ComponentClass target)
        {
            SnapComponent = snap_component;
            Target = target;
        }

        public void Execute(SceneEditWindow document)
        {
            OriginalWorldBounds = SnapComponent.WorldBounds;
            RectangleF target_bounds = Target.WorldBounds;

            // Each value is the gap on one side, positive when the moved rectangle lies wholly
            // beyond the target on that side (pleft: left of it).
            float pleft = target_bounds.Left - OriginalWorldBounds.Right;
            float pright = OriginalWorldBounds.Left - target_bounds.Right;
            float ptop = target_bounds.Top - OriginalWorldBounds.Bottom;
            float pbottom = OriginalWorldBounds.Top - target_bounds.Bottom;

            // The largest gap picks the side; e.g. moved at X 0..10 and target at X 30..50 gives
            // pleft 20, so X becomes 20 and its right edge meets the target's left.
            float passive_axis = Math.Max(pleft, pright);
            passive_axis = Math.Max(passive_axis, ptop);
            passive_axis = Math.Max(passive_axis, pbottom);

            RectangleF snap_bounds = OriginalWorldBounds;

            // Ties resolve in this order, and the other coordinate is copied from the target's top
            // or left so the edges line up.
            if (passive_axis == pleft)
            {
                snap_bounds.X += pleft;
                snap_bounds.Y = target_bounds.Top;
            }
            else if (passive_axis == pright)
            {
                snap_bounds.X -= pright;
                snap_bounds.Y = target_bounds.Top;
            }
            else if (passive_axis == ptop)
            {
                snap_bounds.Y += ptop;
                snap_bounds.X = target_bounds.Left;
            }
            else if (passive_axis == pbottom)
            {
                snap_bounds.Y -= pbottom;
                snap_bounds.X = target_bounds.Left;
            }

            

            SnapComponent.WorldBounds = snap_bounds;

        }

        public void Undo(SceneEditWindow document)
        {
            // OriginalWorldBounds is set only by Execute, so Undo must follow it.
            SnapComponent.WorldBounds = OriginalWorldBounds;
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
