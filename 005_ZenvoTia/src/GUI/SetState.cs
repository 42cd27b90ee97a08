/*
 * Wraps a native set-state GUI action and exposes the name of the state it sets. The parameterless
 * constructor has the native side create such an action; the pointer constructor wraps an existing
 * one.
 */
using System;

namespace ZenvoTia.GUI
{
    public class SetState : ActionClass
    {
        #region Construction / Destruction

        public unsafe SetState(GUIActionClass* action)
            : base(action)
        {
        }

        public unsafe SetState()
            : base(PGManagedFunction.WW3D2_GUIActionClass_Create(PGManagedFunction.ActionType.SET_STATE))
        {
        }

        #endregion

        #region Type-Specific Variables

        public unsafe string StateName
        {
            get
            {
                // The name is stored as a wide string and read back through an ANSI conversion.
                return new string(PGMarshaler.UnicodeToAnsi(&Action->mSetState.mState));
            }
            set
            {
                // fixed pins the managed string while Set_Wide_C_String reads its characters.
                fixed (char* text = value) NativeFunctions.Set_Wide_C_String(&Action->mSetState.mState, text);
            }
        }

        #endregion

        #region Utility Functions

        protected unsafe SetStateAction* Get_Set_State_Ptr()
        {
            return ((SetStateAction*)Action);
        }

        #endregion
    }
}
