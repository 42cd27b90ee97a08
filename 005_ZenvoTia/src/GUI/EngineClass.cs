using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;

namespace ZenvoTia.GUI
{
    public class EngineClass
    {
        static String[] EventNames = NativeFunctions.Get_Event_Names();

        /// <summary>
        /// Returns the static array of the engine's event names itself; callers share and may
        /// modify it.
        /// </summary>
        static public String[] Events
        {
            get { return EventNames; }
        }

        static String[] AnimationApplicationNames = NativeFunctions.Get_Animation_Application_Names();

        static public String[] AnimationApplications
        {
            get { return AnimationApplicationNames; }
        }

        const string FontLibraryFile = "Data\\GUI\\FontLibrary.bfd";

        /// <summary>
        /// Loads the font library.
        /// </summary>
        static public void Initialize()
        {
            FontLibrary.Load(FontLibraryFile);
        }

        static public void Shutdown()
        {
            FontLibrary.Clear();
        }

        static public void On_Resize(int width, int height)
        {
        }

        /// <summary>
        /// The library's fonts; setting them replaces the library and saves it.
        /// </summary>
        static public ArrayList Fonts
        {
            get { return FontLibrary.Get_Fonts(); }
            set { FontLibrary.Set_Fonts(value, FontLibraryFile); }
        }

        static public ArrayList AvailableTypefaces
        {
            get
            {
                ArrayList names = new ArrayList();
                using (InstalledFontCollection fonts = new InstalledFontCollection())
                {
                    foreach (FontFamily family in fonts.Families)
                    {
                        names.Add(family.Name);
                    }
                }
                return names;
            }
        }

        static public bool Is_Event(string name)
        {
            return Array.IndexOf(EventNames, name) >= 0;
        }

        /// <summary>
        /// A texture the game can use: in the texture folder and a power of two on each side.
        /// </summary>
        static public bool Verify_Texture(string path)
        {
            return NativeFunctions.Verify_Texture(path);
        }

        static public bool UseGamepadFiles
        {
            get { return NativeFunctions.UseGamepadFiles; }
            set { NativeFunctions.UseGamepadFiles = value; }
        }

        static public void Zoom(RectangleF bounds)
        {
            Renderer.Zoom = bounds;
        }

        static public void Clear_Zoom()
        {
            Renderer.Zoom = new RectangleF(0, 0, 1, 1);
        }

        static public void Reload_Textures()
        {
        }
    }
}
