/*
 * Wraps a native set-hidden GUI action. It exposes the hidden state to apply and the target child
 * by name, and it reads and writes Action->mSetHidden directly. The parameterless constructor has
 * the native side create such an action; the pointer constructor wraps an existing one.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenvoTia.GUI
{
    public class SetHidden : ActionClass
    {
        #region Construction / Destruction

        public unsafe SetHidden(GUIActionClass* action)
            : base(action)
        {
        }

        public unsafe SetHidden()
            : base(PGManagedFunction.WW3D2_GUIActionClass_Create(PGManagedFunction.ActionType.SET_HIDDEN))
        {
        }

        #endregion

        #region Type-Specific Variables

        public unsafe bool Hidden
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (Action->mSetHidden.mState != 0);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Stored as a byte: true writes 1, false writes 0, and any non-zero byte reads as
                // true.
                Action->mSetHidden.mState = (byte)(value ? 1 : 0);
            }
        }

        public unsafe ComponentClass ChildTarget
        {
            get
            {
                // Returns null when no native target child is set; otherwise it returns the
                // component's managed wrapper. Only the name has a setter.
                if (Action->mSetHidden.mTargetChild != null)
                {
                    return GUIComponentClass.Convert_To_Managed_Object(Action->mSetHidden.mTargetChild);
                }
                return null;
            }
        }

        public unsafe string ChildTargetName
        {
            get
            {
                return new string(PGMarshaler.UnicodeToAnsi(&Action->mSetHidden.mTargetChildName));
            }
            set
            {
                // fixed pins the managed string while Set_Wide_C_String reads its characters.
                fixed (char* text = value) NativeFunctions.Set_Wide_C_String(&Action->mSetHidden.mTargetChildName, text);
            }
        }

        #endregion

        #region Utility Functions

        protected unsafe SetHiddenAction* Get_Set_Hidden_Ptr()
        {
            return ((SetHiddenAction*)Action);
        }

        #endregion
    }
}
