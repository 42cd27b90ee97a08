using System;
using System.Drawing;

namespace ZenvoTia.GUI
{
    /// <summary>
    /// Managed wrapper over a native frame; any change to its bounds must be followed by a native
    /// update so the quads fit the new size.
    /// </summary>
    public class FrameClass : ComponentClass, IQuadCollection
    {
        #region Construction / Destruction

        public unsafe FrameClass(GUIGenericComponentClass* component)
            : base(component)
        {
        }

        /// <summary>
        /// Creates a new native frame through the factory, then runs the frame-specific native
        /// construction on it.
        /// </summary>
        public FrameClass()
            : base(GUIComponentFactory.GUIComponentCreationType.FRAME)
        {
            try
            {
                unsafe
                {
                    GUIFrameClass.Construct(((GUIFrameClass*)Get_Component()));
                }
            }
            catch (Exception)
            {
                // If native construction throws, the half-built component is released before the
                // exception is passed on, so no native object is left behind.
                Dispose(true);
                throw;
            }
        }

        #endregion

        #region GUIComponentClass Variables

        public unsafe override RectangleF Bounds
        {
            set
            {
                // The base setter must run first so the native update refits the quads against the
                // new bounds, not the old ones.
                base.Bounds = value;
                GUIFrameClass.Update(Get_Frame_Ptr());
            }
        }

        public unsafe override RectangleF WorldBounds
        {
            set
            {
                base.WorldBounds = value;
                GUIFrameClass.Update(Get_Frame_Ptr());
            }
        }

        #endregion

        #region Type-Specific Functions

        //Used to refit the quads of the frame after it has been resized
        public unsafe void Refit_Quads()
        {
            GUIFrameClass.Update(Get_Frame_Ptr());
        }

        #endregion


        //////////////////////////
        //      Utility         //
        //////////////////////////
        #region Utility Functions

        protected unsafe GUIFrameClass* Get_Frame_Ptr()
        {
            return ((GUIFrameClass*)Get_Component());
        }

        #endregion
    }
}
