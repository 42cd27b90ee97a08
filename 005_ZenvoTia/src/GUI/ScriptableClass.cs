using System;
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

        /// <summary>
        /// Default constructor builds a new native component of scriptable type.
        /// </summary>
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
                // Reads through the scriptable layout, so Component must point to a
                // GUIScriptableClass.
                return *(int*)((byte*)Get_Scriptable_Ptr() + 248);
            }
        }

        public unsafe String TargetState
        {
            get
            {
                // Pointer at offset 300 may be null, meaning no target state; the name then is
                // read at offset 8 of that object.
                if ((byte*)*(uint*)((byte*)Get_Scriptable_Ptr() + 300) == null)
                    return null;

                return new string(Module1.aeu((StdString*)((byte*)*(uint*)((byte*)Get_Scriptable_Ptr() + 300) + 8)));
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Add_State(StateClass state)
        {
            return Module1.aml((GUIScriptableClass*)Component, state.Get_State());
        }

        protected unsafe GUIScriptableClass* Get_Scriptable_Ptr()
        {
            return (GUIScriptableClass*)Component;
        }
    }
}
