/*
 * Wraps a native frame drawn from border textures and keeps its quads fitted. The bounds setters
 * call GUIFrameClass.Update after the base stores the new rectangle. Autosize measures the border
 * textures through their full paths and sets WorldBounds, which in turn runs that Update.
 * TextureSets lists the texture set names found on disk, with "Custom" first.
 */
using System;
using System.Drawing;

namespace ZenvoTia.GUI
{
    public class FrameClass : ComponentClass, IQuadCollection
    {
        #region Construction / Destruction

        public unsafe FrameClass(GUIGenericComponentClass* component)
            : base(component)
        {
        }

        public FrameClass()
            : base(GUIComponentFactory.GUIComponentCreationType.FRAME)
        {
            // If the native Construct throws, the factory-made component is disposed before
            // rethrowing, because the caller never gets the object.
            try
            {
                unsafe
                {
                    GUIFrameClass.Construct(((GUIFrameClass*)Get_Component()));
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
        /// Only the setter is overridden. Update runs after the base stores the rectangle, so the
        /// border quads stretch to it.
        /// </summary>
        public unsafe override RectangleF Bounds
        {
            set
            {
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

        /// <summary>
        /// "Custom" (the frame's own textures), then each set whose SetName_Top_Left texture is in
        /// the interface texture folder.
        /// </summary>
        public static System.Collections.ArrayList TextureSets
        {
            get
            {
                System.Collections.ArrayList sets = new System.Collections.ArrayList();
                sets.Add("Custom");
                // The folder path is relative, so it resolves against the process's current
                // directory. If the folder is missing, the list holds just "Custom".
                if (System.IO.Directory.Exists("../Art/Textures/Interface"))
                {
                    foreach (string file in System.IO.Directory.GetFiles("../Art/Textures/Interface", "*_Top_Left.*"))
                    {
                        string name = System.IO.Path.GetFileNameWithoutExtension(file);
                        // Strips the suffix. For example, "Gold_Top_Left.tga" gives
                        // "Gold_Top_Left" without its extension, and then "Gold".
                        sets.Add(name.Substring(0, name.Length - "_Top_Left".Length));
                    }
                }
                return sets;
            }
        }

        /// <summary>
        /// Sizes the frame to its border textures: the top row's widths and the left column's
        /// heights.
        /// </summary>
        public void Autosize()
        {
            // Width is the sum of the three top-row textures and height the sum of the three
            // left-column textures, both in pixels. For example, widths 16, 64 and 16 give 96;
            // with a NativeWidth of 1024, the world width becomes 96 / 1024 = 0.09375.
            SceneClass scene = Get_Scene();
            int width = 0, height = 0;
            foreach (string part in new string[] { "Top_Left", "Top_Middle", "Top_Right" })
            {
                width += NativeFunctions.Get_Texture_Size(Get_Texture_Full_Path(part)).Width;
            }
            foreach (string part in new string[] { "Top_Left", "Middle_Left", "Bottom_Left" })
            {
                height += NativeFunctions.Get_Texture_Size(Get_Texture_Full_Path(part)).Height;
            }
            // If either total is zero or there is no scene, the bounds stay as they were.
            // Otherwise only width and height change, and the position is kept.
            if (width > 0 && height > 0 && scene != null)
            {
                RectangleF bounds = WorldBounds;
                bounds.Width = width / (float)scene.NativeWidth;
                bounds.Height = height / (float)scene.NativeHeight;
                // Going through the WorldBounds setter runs Update, so the quads are refit to the
                // new size.
                WorldBounds = bounds;
            }
        }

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
            // Assumes the wrapped component is a frame.
            return ((GUIFrameClass*)Get_Component());
        }

        #endregion
    }
}
