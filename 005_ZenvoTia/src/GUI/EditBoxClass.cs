/*
 * Wraps a native edit box and exposes its text, font, margins, justification and multiline flag
 * through IText and its own properties. Each setter that changes how text is laid out first writes
 * the native field or calls the native setter, then calls Set_Text_Info, so the shown text is
 * rebuilt from the new value. The parameterless constructor creates the component through the
 * factory and then runs the native Construct. The pointer constructor wraps an edit box that
 * already exists and does not run Construct.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace ZenvoTia.GUI
{
    public class EditBoxClass : ComponentClass, IText, IQuadCollection
    {
        #region Construction / Destruction

        public const int DefaultHeight = 24;

        public unsafe EditBoxClass(GUIGenericComponentClass* component)
            : base(component)
        {
        }

        public EditBoxClass()
            : base(GUIComponentFactory.GUIComponentCreationType.EDIT_BOX)
        {
            // If the native Construct throws, the component the factory already created is
            // disposed before the exception is rethrown. The caller never receives this object, so
            // it could not dispose it.
            try
            {
                unsafe
                {
                    GUIEditBoxClass.Construct(((GUIEditBoxClass*)Get_Component()));
                }
            }
            catch (Exception)
            {
                Dispose(true);
                throw;
            }
        }

        #endregion

        #region IText Variables

        /// <summary>
        /// Reads the same native text as Text. With no native text object, both return an empty
        /// string.
        /// </summary>
        virtual public unsafe string TextID
        {
            get
            {
                if (Get_Edit_Box_Ptr()->mText != null)
                {
                    return new string(Get_Edit_Box_Ptr()->mText->getCharStar());
                }
                return "";
            }
        }

        virtual public unsafe string Text
        {
            get
            {
                if (Get_Edit_Box_Ptr()->mText != null)
                {
                    return new string(Get_Edit_Box_Ptr()->mText->getCharStar());
                }
                return "";
            }
            set
            {
                // Native.Ansi turns the managed string into the narrow form that std_Set_Name
                // writes into the existing native text.
                PGManagedFunction.std_Set_Name(&Get_Edit_Box_Ptr()->mText->Text, Native.Ansi(value));
            }
        }

        virtual public unsafe string Font
        {
            get
            {
                // With no font assigned, the font name reads as an empty string.
                if (GUIEditBoxClass.Get_Font(Get_Edit_Box_Ptr()) != null)
                {
                    // The font's library name sits 8 bytes into the font object, as a text block
                    // reads it; the setter looks fonts up by that name.
                    sbyte* szfont = NativeFunctions.Get_C_String((StdString*)((byte*)GUIEditBoxClass.Get_Font(Get_Edit_Box_Ptr()) + 8));
                    return new string(szfont);
                }
                return "";
            }
            set
            {
                // Fonts are looked up by library name. An unknown name leaves the current font and
                // text layout untouched and raises no error.
                GUIFontClass* font = NativeFunctions.Find_Font(Native.Ansi(value));
                if (font != null)
                {
                    Get_Edit_Box_Ptr()->mFont = font;
                    GUIEditBoxClass.Set_Text_Info(Get_Edit_Box_Ptr());
                }
            }
        }

        /// <summary>
        /// The margin is a float stored on the native box, and each write rebuilds the text layout
        /// through Set_Text_Info. TextMarginY below works the same way for the vertical margin.
        /// </summary>
        public unsafe float TextMarginX
        {
            get
            {
                return Get_Edit_Box_Ptr()->mTextMarginX;
            }
            set
            {
                Get_Edit_Box_Ptr()->mTextMarginX = value;
                GUIEditBoxClass.Set_Text_Info(Get_Edit_Box_Ptr());
            }
        }

        public unsafe float TextMarginY
        {
            get
            {
                return Get_Edit_Box_Ptr()->mTextMarginY;
            }
            set
            {
                Get_Edit_Box_Ptr()->mTextMarginY = value;
                GUIEditBoxClass.Set_Text_Info(Get_Edit_Box_Ptr());
            }
        }

        virtual public unsafe IText.JustifyType Justification
        {
            get
            {
                // Converted by number, so Left 0, Center 1 and Right 2 map straight onto the
                // native justification values.
                return ((IText.JustifyType)GUIEditBoxClass.Get_Justification(Get_Edit_Box_Ptr()));
            }
            set
            {
                GUIEditBoxClass.Set_Justification(Get_Edit_Box_Ptr(), ((GUIFontClass.JustifyType)value));
                GUIEditBoxClass.Set_Text_Info(Get_Edit_Box_Ptr());
            }
        }

        /// <summary>
        /// Always true. An edit box counts as text-bearing even when its text is empty.
        /// </summary>
        virtual public bool HasText
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return true;
            }
        }

        #endregion

        #region EditBox Variables

        public unsafe bool Multiline
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return GUIEditBoxClass.Is_Multiline(Get_Edit_Box_Ptr());
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // The layout is rebuilt right after the flag changes, so line breaking follows the
                // new mode.
                GUIEditBoxClass.Set_Multiline(Get_Edit_Box_Ptr(), value);
                GUIEditBoxClass.Set_Text_Info(Get_Edit_Box_Ptr());
            }
        }
        #endregion


        //////////////////////////
        //      Utility         //
        //////////////////////////
        #region Utility Functions

        protected unsafe GUIEditBoxClass* Get_Edit_Box_Ptr()
        {
            // Assumes the wrapped component is an edit box.
            return (GUIEditBoxClass*)Get_Component();
        }

        #endregion
    }
}
