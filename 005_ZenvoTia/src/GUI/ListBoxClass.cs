/*
 * Wraps a native list box. Its bounds setters, font setters and Refit_Quads all end in
 * GUIListBoxClass.Update, so the quads follow each change. Entry and header fonts are chosen by
 * library name through Set_Font, which moves a reference count from the old font to the new one.
 * RowHeight and the header style are read from and written to the native object directly.
 */
using System;
using System.Drawing;

namespace ZenvoTia.GUI
{
    public class ListBoxClass : ComponentClass, IQuadCollection
    {
        public unsafe ListBoxClass(GUIGenericComponentClass* component)
            : base(component)
        {
        }

        public ListBoxClass()
            : base(GUIComponentFactory.GUIComponentCreationType.LIST_BOX)
        {
        }

        #region GUIComponentClass Variables

        /// <summary>
        /// Only the setter is overridden. Update runs after the base stores the rectangle.
        /// </summary>
        public unsafe override RectangleF Bounds
        {
            set
            {
                base.Bounds = value;
                GUIListBoxClass.Update(Get_List_Box_Ptr());
            }
        }

        public unsafe override RectangleF WorldBounds
        {
            set
            {
                base.WorldBounds = value;
                GUIListBoxClass.Update(Get_List_Box_Ptr());
            }
        }

        #endregion

        #region ListBox Variables

        public unsafe string ListEntryFont
        {
            get
            {
                if (Get_List_Box_Ptr()->mListEntryFont != null)
                {
                    // Reads the font's library name 8 bytes into the font object, the same layout
                    // the edit box uses. An empty string means no font is set.
                    sbyte* szfont = NativeFunctions.Get_C_String((StdString*)((byte*)Get_List_Box_Ptr()->mListEntryFont + 8));
                    return new string(szfont);
                }
                return "";
            }
            set { Set_Font(&Get_List_Box_Ptr()->mListEntryFont, value); }
        }

        public unsafe int RowHeight
        {
            // A raw int at a fixed byte offset of the native list box. The setter calls no Update.
            get { return *(int*)((byte*)Get_List_Box_Ptr() + 1108); }
            set { *(int*)((byte*)Get_List_Box_Ptr() + 1108) = value; }
        }

        /// <summary>
        /// The textured parts of a list box, the names its textures are set under.
        /// </summary>
        public static string[] ComponentNames
        {
            // Returned straight from the native side.
            get { return NativeFunctions.Get_List_Box_Component_Names(); }
        }

        /// <summary>
        /// Only a font of the library is taken; an unknown name leaves the current font.
        /// </summary>
        private unsafe void Set_Font(GUIFontClass** slot, string name)
        {
            // An unknown name changes nothing. A found font gains a reference before the slot's
            // old font loses one. If the slot already holds that same font, its count therefore
            // never drops in between.
            GUIFontClass* font = NativeFunctions.Find_Font(Native.Ansi(name));
            if (font != null)
            {
                Module1.Add_Ref((RefCountClass*)font);
                Module1.Release_Ref((RefCountClass*)*slot);
                *slot = font;
                GUIListBoxClass.Update(Get_List_Box_Ptr());
            }
        }

        public unsafe HeaderStyleType HeaderStyle
        {
            get
            {
                // The header style is cast by number between this enum and the native column
                // header style.
                return (ListBoxClass.HeaderStyleType)GUIListBoxClass.Get_Column_Header_Style(Get_List_Box_Ptr());
            }
            set
            {
                GUIListBoxClass.Set_Column_Header_Style(Get_List_Box_Ptr(), ((GUIListBoxClass.ColumnClass.HeaderStyleType)value));
            }
        }

        public unsafe string HeaderFont
        {
            get
            {
                if (Get_List_Box_Ptr()->mColHeaderFont != null)
                {
                    sbyte* szfont = NativeFunctions.Get_C_String((StdString*)((byte*)Get_List_Box_Ptr()->mColHeaderFont + 8));
                    return new string(szfont);
                }
                return "";
            }
            set { Set_Font(&Get_List_Box_Ptr()->mColHeaderFont, value); }
        }
        #endregion

        #region Type-Specific Functions

        //Used to refit the quads of the list box after it has been resized
        public unsafe void Refit_Quads()
        {
            GUIListBoxClass.Update(Get_List_Box_Ptr());
        }

        #endregion

        //////////////////////////
        //      Utility         //
        //////////////////////////
        #region Utility Functions

        protected unsafe GUIListBoxClass* Get_List_Box_Ptr()
        {
            // Assumes the wrapped component is a list box.
            return ((GUIListBoxClass*)Get_Component());
        }

        #endregion

        /// <summary>
        /// The numbers must match the native header style values, because the HeaderStyle property
        /// casts by number.
        /// </summary>
        public enum HeaderStyleType
        {
            Button = 2,
            None = 0,
            Text = 1
        }
    }
}
