/*
 * Wraps a native combo box for managed code. Each property reads or writes the native object
 * through Get_Combo_Box_Ptr. Changes that alter layout, such as bounds and justification, are
 * followed by GUIComboBoxClass.Update so the quads are refit. The parameterless constructor has
 * the component factory create a new combo box; the pointer constructor wraps one that already
 * exists.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace ZenvoTia.GUI
{
    public class ComboBoxClass : ComponentClass, IQuadCollection
    {
        #region Construction / Destruction

        public unsafe ComboBoxClass(GUIGenericComponentClass* component)
            : base(component)
        {
        }

        public ComboBoxClass()
            : base(GUIComponentFactory.GUIComponentCreationType.COMBO_BOX)
        {
        }

        #endregion

        #region GUIComponentClass Variables

        /// <summary>
        /// Only the setter is overridden; the getter comes from ComponentClass. The base stores the
        /// rectangle first, so Update refits the quads to the new size.
        /// </summary>
        public unsafe override RectangleF Bounds
        {
            set
            {
                base.Bounds = value;
                GUIComboBoxClass.Update(Get_Combo_Box_Ptr());
            }
        }

        public unsafe override RectangleF WorldBounds
        {
            set
            {
                base.WorldBounds = value;
                GUIComboBoxClass.Update(Get_Combo_Box_Ptr());
            }
        }

        #endregion

        #region ComboBox Variables

        /// <summary>
        /// Read-only. It reports the font of the edit box held inside the combo box (mEditBox), or
        /// an empty string when that edit box has no font.
        /// </summary>
        public unsafe string EditBoxEntryFont
        {
            get
            {

                if (GUIEditBoxClass.Get_Font(Get_Combo_Box_Ptr()->mEditBox) != null)
                {
                    sbyte* szfont = NativeFunctions.Get_C_String((StdString*)((byte*)GUIEditBoxClass.Get_Font(Get_Combo_Box_Ptr()->mEditBox) + 8));
                    return new string(szfont);
                }
                return "";
            }
        }

        /// <summary>
        /// Read and written as a raw int at a fixed byte offset of the native combo box. The setter
        /// calls no Update, while Refit_Quads does.
        /// </summary>
        public unsafe int RowHeight
        {
            get { return *(int*)((byte*)Get_Combo_Box_Ptr() + 1100); }
            set { *(int*)((byte*)Get_Combo_Box_Ptr() + 1100) = value; }
        }

        public unsafe bool ListBoxHidden
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (Get_Combo_Box_Ptr()->mListBoxHidden != 0);
            }
        }

        /// <summary>
        /// Converted between IText.JustifyType and GUIFontClass.JustifyType by number, so the two
        /// enums' values must line up. Update follows so the layout matches the new justification.
        /// </summary>
        virtual public unsafe IText.JustifyType Justification
        {
            get
            {
                return ((IText.JustifyType)GUIComboBoxClass.Get_Justification(Get_Combo_Box_Ptr()));
            }
            set
            {
                GUIComboBoxClass.Set_Justification(Get_Combo_Box_Ptr(), ((GUIFontClass.JustifyType)value));
                GUIComboBoxClass.Update(Get_Combo_Box_Ptr());
            }
        }

        #endregion

        #region Type-Specific Functions

        //Used to refit the quads of the combo box after it has been resized
        public unsafe void Refit_Quads()
        {
            GUIComboBoxClass.Update(Get_Combo_Box_Ptr());
        }

        #endregion

        //////////////////////////
        //      Utility         //
        //////////////////////////
        #region Utility Functions

        protected unsafe GUIComboBoxClass* Get_Combo_Box_Ptr()
        {
            // Assumes the wrapped component is a combo box; the pointer constructor accepts any
            // generic component.
            return ((GUIComboBoxClass*)Get_Component());
        }

        #endregion
    }
}
