/*
 * Wraps a native raise-event GUI action and exposes the event name it raises and the component it
 * names as source. The parameterless constructor has the native side create such an action; the
 * pointer constructor wraps an existing one.
 */
using System;

namespace ZenvoTia.GUI
{
    public class RaiseEvent : ActionClass
    {
        #region Construction / Destruction

        public unsafe RaiseEvent(GUIActionClass* action)
            : base(action)
        {
        }

        public unsafe RaiseEvent()
            : base(PGManagedFunction.WW3D2_GUIActionClass_Create(PGManagedFunction.ActionType.RAISE_EVENT))
        {
        }
        #endregion

        #region Type-Specific Variables
        public unsafe string EventName
        {
            get
            {
                // The name is stored as a wide string and read back through an ANSI conversion.
                return new string(PGMarshaler.UnicodeToAnsi(&Action->mRaiseEvent.mEventName));
            }
            set
            {
                fixed (char* text = value) NativeFunctions.Set_Wide_C_String(&Action->mRaiseEvent.mEventName, text);
            }
        }

        public unsafe ComponentClass Source
        {
            set
            {
                // Write-only. It passes the wrapped native component to the native side as the
                // event source, tied to this action's mTargetID.
                GUIActionClass.Set_Raise_Event_Source(Action->mRaiseEvent.mTargetID, value.Get_Component());
            }
        }
        #endregion

        #region Utility Functions

        protected unsafe RaiseEventAction* Get_Raise_Event_Ptr()
        {
            return ((RaiseEventAction*)Action);
        }

        #endregion

    }
}
