using System;

namespace ZenvoTia.GUI
{
    /// <summary>
    /// Wraps a native action that switches to a named state.
    /// </summary>
    public class SetState : ActionClass
    {
        #region Construction / Destruction

        public unsafe SetState(GUIActionClass* action)
            : base(action)
        {
        }

        #endregion

        #region Type-Specific Variables

        public unsafe string StateName
        {
            get
            {
                // The native wide state name is converted to ANSI before it is read.
                return new string(PGMarshaler.UnicodeToAnsi(&Action->mSetState.mState));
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
