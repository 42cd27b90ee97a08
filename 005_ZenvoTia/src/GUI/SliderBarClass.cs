/*
 * Wraps a native slider bar. Bounds changes are followed by GUISliderBarClass.Resize so the quads
 * refit. The parameterless constructor creates the component through the factory and then runs the
 * native Construct. The Horizontal setter flips the orientation and swaps the pixel width and
 * height, and writing WorldBounds then triggers Resize.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace ZenvoTia.GUI
{
    public class SliderBarClass : ComponentClass, IQuadCollection
    {
        #region Construction / Destruction

        public const int DefaultHeight = 16;

        public unsafe SliderBarClass(GUIGenericComponentClass* component)
            : base(component)
        {
        }

        public SliderBarClass()
            : base(GUIComponentFactory.GUIComponentCreationType.SLIDER_BAR)
        {
            // If the native Construct throws, the factory-made component is disposed before
            // rethrowing, because the caller never gets the object.
            try
            {
                unsafe
                {
                    GUISliderBarClass.Construct(((GUISliderBarClass*)Get_Component()));
                }
            }
            catch (Exception)
            {
                Dispose(true);
                throw;
            }
        }

        #endregion

        #region GUIComponentClass Variables

        /// <summary>
        /// Only the setter is overridden. Resize runs after the base stores the rectangle.
        /// </summary>
        public unsafe override RectangleF Bounds
        {
            set
            {
                base.Bounds = value;
                GUISliderBarClass.Resize(Get_Slider_Bar_Ptr());
            }
        }

        public unsafe override RectangleF WorldBounds
        {
            set
            {
                base.WorldBounds = value;
                GUISliderBarClass.Resize(Get_Slider_Bar_Ptr());
            }
        }

        #endregion

        #region Type-Specific Variables

        public unsafe int Steps
        {
            get
            {
                return Get_Slider_Bar_Ptr()->mFilledBars;
            }
            set
            {
                // Clamps to at least 1. For example, 0 or -5 store 1, while 7 stores 7.
                int temp = 1;
                if (value > 1)
                    temp = value;

                Get_Slider_Bar_Ptr()->mFilledBars = temp;
            }

        }

        public unsafe bool Horizontal
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (Get_Slider_Bar_Ptr()->mIsHorizontal != 0);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                bool old_horizontal = (((GUISliderBarClass*)Get_Component())->mIsHorizontal != 0);

                // Nothing happens when the orientation is unchanged, so setting the same value
                // never swaps the size.
                if (value != old_horizontal)
                {
                    Get_Slider_Bar_Ptr()->mIsHorizontal = (byte)(value ? 1 : 0);

                    //We want to rotate the slider bar, but we want it
                    //to remain the same size (IE width will still be height and vice versa)
                    RectangleF new_bounds = WorldBounds;
                    int temp_width, temp_height;

                    // Converts world size to pixels, rounded to nearest, then swaps the two. For
                    // example, a width of 0.25 on an 800-pixel scene is 200 px and a height of
                    // 0.02 on a 600-pixel scene is 12 px. The new width is then 12 / 800 = 0.015
                    // and the new height 200 / 600 ≈ 0.333.
                    temp_width = (int)(new_bounds.Width * Get_Scene().NativeWidth + 0.5f);
                    temp_height = (int)(new_bounds.Height * Get_Scene().NativeHeight + 0.5f);

                    new_bounds.Width = (float)temp_height / (float)Get_Scene().NativeWidth;
                    new_bounds.Height = (float)temp_width / (float)Get_Scene().NativeHeight;

                    // Going through the WorldBounds setter runs Resize for the rotated size.
                    WorldBounds = new_bounds;
                }
            }
        }

        #endregion

        #region Type-Specific Functions

        //Used to refit the quads of the slider bar after it has been resized
        public unsafe void Refit_Quads()
        {
            GUISliderBarClass.Resize(Get_Slider_Bar_Ptr());
        }

        #endregion

        //////////////////////////
        //      Utility         //
        //////////////////////////
        #region Utility Functions

        protected unsafe GUISliderBarClass* Get_Slider_Bar_Ptr()
        {
            // Assumes the wrapped component is a slider bar.
            return ((GUISliderBarClass*)Get_Component());
        }

        #endregion
    }
}
