/*
 * Extends the component wrapper with script data kept in the native scriptable object: a script ID
 * at offset 248, a target-state pointer at offset 300 and a native list of states. States are
 * found by case-insensitive name over a freshly built list of StateClass wrappers. Removing a
 * state also clears the target when the target points at it. Scripts belong to the scene reached
 * through the pointer at offset 76.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;


namespace ZenvoTia.GUI
{
    public class ScriptableClass : ComponentClass
    {
        public unsafe ScriptableClass(GUIGenericComponentClass* component)
            : base(component)
        {
        }

        public ScriptableClass(GUIComponentFactory.GUIComponentCreationType component_type)
            : base(component_type)
        {
        }

        public ScriptableClass()
            : base(GUIComponentFactory.GUIComponentCreationType.CCT_Scriptable)
        {
        }

        public override bool SupportsChildren
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return true; }
        }

        public unsafe int ScriptID
        {
            get
            {
                return *(int*)((byte*)Get_Scriptable_Ptr() + 248);
            }
            set
            {
                *(int*)((byte*)Get_Scriptable_Ptr() + 248) = value;
            }
        }

        public unsafe String TargetState
        {
            get
            {
                if ((byte*)*(uint*)((byte*)Get_Scriptable_Ptr() + 300) == null)
                    return null;

                // The state's name is read at offset 8 of the state object; a zero pointer gives
                // null.
                return new string(Module1.Get_C_String((StdString*)((byte*)*(uint*)((byte*)Get_Scriptable_Ptr() + 300) + 8)));
            }
            // A name that is none of this component's states clears the target.
            set
            {
                // Lookup goes through Get_State, so it ignores case: "idle" finds a state named
                // "Idle".
                StateClass state = value == null ? null : Get_State(value);
                *(uint*)((byte*)Get_Scriptable_Ptr() + 300) = state == null ? 0 : (uint)state.Get_State();
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Add_State(StateClass state)
        {
            return Module1.Add_State((GUIScriptableClass*)Component, state.Get_State());
        }

        public unsafe ArrayList Get_States()
        {
            ArrayList states = new ArrayList();
            // New wrappers are built on every call, in the native list's order.
            foreach (IntPtr state in Native.List(Component, Native.States))
            {
                states.Add(new StateClass((GUIStateClass*)state));
            }
            return states;
        }

        public StateClass Get_State(string name)
        {
            foreach (StateClass state in Get_States())
            {
                // The first case-insensitive match wins; no match gives null.
                if (string.Compare(state.Name, name, true) == 0)
                {
                    return state;
                }
            }
            return null;
        }

        public unsafe void Remove_State(StateClass state)
        {
            // A null state, or one not in the list, changes nothing; only a successful removal
            // goes on to clear the target and release.
            if (state != null && Native.List(Component, Native.States).Remove((IntPtr)state.Get_State()))
            {
                if (*(uint*)((byte*)Component + 300) == (uint)state.Get_State())
                {
                    *(uint*)((byte*)Component + 300) = 0;
                }
                // One reference on the removed state is released once the list no longer holds it.
                Module1.Release_Ref((RefCountClass*)state.Get_State());
            }
        }

        public void Remove_State(string name)
        {
            Remove_State(Get_State(name));
        }

        /// <summary>
        /// Uses the scene's script of that name, adding it to the scene's list if it is new.
        /// </summary>
        public unsafe void Attach_New_Script(string name)
        {
            // The value returned for the scene script becomes this component's ScriptID.
            ScriptID = NativeFunctions.Add_Scene_Script((GUISceneClass*)*(uint*)((byte*)Component + 76), Native.Ansi(name));
        }

        public unsafe ArrayList Get_Script_Names()
        {
            return new ArrayList(NativeFunctions.Get_Scene_Scripts((GUISceneClass*)*(uint*)((byte*)Component + 76)));
        }

        protected unsafe GUIScriptableClass* Get_Scriptable_Ptr()
        {
            return (GUIScriptableClass*)Component;
        }
    }
}
