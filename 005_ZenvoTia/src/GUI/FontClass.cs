/*
 * Wraps a native font held by one reference and reads its fields at fixed offsets: name at 8,
 * typeface at 36, pixel size at 64, bold and italic bytes at 68 and 69, outline at 70 and drop
 * shadow at 72. The typeface, size, bold and italic setters write the field and then call
 * Update_Font. Colours are written straight into the native fields with no such call, and outline
 * and drop shadow go through their own Set_ calls. Plain is derived from outline and drop shadow
 * together, and CompareTo orders fonts by name.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenvoTia.GUI
{
    public class FontClass : IDisposable, IComparable
    {
        protected unsafe GUIFontClass* Font = null;

        /// <summary>
        /// Takes a reference on the native font; released through Release_Ref on dispose.
        /// </summary>
        public unsafe FontClass(GUIFontClass* font)
        {
            Font = font;
            // The reference taken here is given back once, by Dispose.
            Module1.Add_Ref((RefCountClass*)Font);
        }


        /// <summary>
        /// A new font of the default size, named Font_1, Font_2, ...
        /// </summary>
        public unsafe FontClass() : this(NativeFunctions.Create_Font())
        {
            // NextFontID is shared by all fonts and incremented before use, so the first default
            // font is Font_1 and the next Font_2; it never goes down, so numbers are not reused.
            Name = "Font_" + (++NextFontID).ToString();
        }

        protected static int NextFontID = 0;

        /// <summary>
        /// DropShadow casts between this enum and the native one by number, so these values must
        /// line up with the native ones.
        /// </summary>
        public enum DropShadowType
        {
            Thick = 2,
            Thin = 1,
            None = 0
        }

        public unsafe String Name
        {
            get { return new string(Module1.Get_C_String((StdString*)((byte*)Font + 8))); }
            set { PGManagedFunction.std_Set_Name((StdString*)((byte*)Font + 8), Native.Ansi(value)); }
        }

        public unsafe String TypefaceName
        {
            get { return new string(Module1.Get_C_String((StdString*)((byte*)Font + 36))); }
            set
            {
                PGManagedFunction.std_Set_Name((StdString*)((byte*)Font + 36), Native.Ansi(value));
                Module1.Update_Font(Font);
            }
        }

        public unsafe System.Drawing.Color Color
        {
            get { return System.Drawing.Color.FromArgb((int)NativeFunctions.Get_Color_ARGB(&Font->mColor)); }
            // Each 0–255 channel is scaled to 0–1: 255 becomes 1.0 and 128 about 0.502. The getter
            // converts back through Get_Color_ARGB and Color.FromArgb.
            set { Font->mColor = new RGBAClass { R = value.R / 255.0f, G = value.G / 255.0f, B = value.B / 255.0f, A = value.A / 255.0f }; }
        }

        public unsafe System.Drawing.Color HighlightColor
        {
            get { return System.Drawing.Color.FromArgb((int)NativeFunctions.Get_Color_ARGB(&Font->mHighlightColor)); }
            set { Font->mHighlightColor = new RGBAClass { R = value.R / 255.0f, G = value.G / 255.0f, B = value.B / 255.0f, A = value.A / 255.0f }; }
        }

        public unsafe bool Outline
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Outline flag at offset 70; the setter goes through Set_Outline rather than writing the
                // byte directly.
                return *((byte*)Font + 70) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.Set_Outline(Font, value);
            }
        }

        public unsafe int PixelSize
        {
            get
            {
                return *(int*)((byte*)Font + 64);
            }
            set
            {
                *(int*)((byte*)Font + 64) = value;
                // The size is stored before Update_Font runs, so the update sees it.
                Module1.Update_Font(Font);
            }
        }

        public unsafe bool Bold
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return *((byte*)Font + 68) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                *(bool*)((byte*)Font + 68) = value;
                Module1.Update_Font(Font);
            }
        }

        public unsafe bool Italic
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return *((byte*)Font + 69) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                *(bool*)((byte*)Font + 69) = value;
                Module1.Update_Font(Font);
            }
        }

        public unsafe DropShadowType DropShadow
        {
            get
            {
                return (DropShadowType)(*(int*)((byte*)Font + 72));
            }
            set
            {
                // The managed value is cast to the native enum by its number.
                Module1.Set_Drop_Shadow(Font, (GUIFontClass.DropShadowType)value);
            }
        }

        public unsafe bool Plain
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                int result;
                byte* font = (byte*)Font;
                // Plain only when the outline byte is zero and the drop-shadow int is zero (None);
                // outline off with a Thin shadow (1) is not plain.
                if ((*(font + 70) == 0) && (*(int*)(font + 72) == 0))
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
                return result != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Setting false changes nothing; true clears both outline and drop shadow through
                // their Set_ calls.
                if (value == true)
                {
                    Module1.Set_Outline(Font, false);
                    Module1.Set_Drop_Shadow(Font, GUIFontClass.DropShadowType.DST_NONE);
                }
            }
        }

        public unsafe GUIFontClass* Get_Font()
        {
            return Font;
        }

        public virtual unsafe int CompareTo(object other)
        {
            FontClass font = other as FontClass;
            if (font == null)
            {
                // Null or any non-font argument throws instead of being ordered.
                throw new ArgumentException("object is not a PGManagerLayer.GUI.FontClass");
            }

            String name_string = new string(Module1.Get_C_String((StdString*)((byte*)font.Font + 8)));
            String this_string = new string(Module1.Get_C_String((StdString*)((byte*)Font + 8)));
            // A culture-sensitive comparison of the two names; a negative result sorts this font
            // first.
            return this_string.CompareTo(name_string);
        }

        private unsafe void ReleaseFont()
        {
            GUIFontClass* gUIFontClass = Font;
            if (gUIFontClass != null)
            {
                Module1.Release_Ref((RefCountClass*)gUIFontClass);
                Font = null;
            }
        }

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool t)
        {
            if (t)
            {
                // Same single release as ReleaseFont, so a repeated Dispose does nothing.
                GUIFontClass* gUIFontClass = Font;
                if (gUIFontClass != null)
                {
                    Module1.Release_Ref((RefCountClass*)gUIFontClass);
                    Font = null;
                }
            }
            else
            {
                ReleaseFont();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
