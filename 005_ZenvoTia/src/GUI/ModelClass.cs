/*
 * Wraps a native 3D model component, either an existing one or a new MODEL_3D from the factory. It
 * reads and writes the model's name, held as a native string at offset 1020 of the model data.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenvoTia.GUI
{
    public unsafe partial class ModelClass
    {
        public ModelClass(GUIGenericComponentClass* component) : base(component)
        {
        }

        public ModelClass() : base(GUIComponentFactory.GUIComponentCreationType.MODEL_3D)
        {
        }

        public string ModelName
        {
            get { return new string(NativeFunctions.Get_C_String((StdString*)((byte*)Get_Model_Ptr() + 1020))); }
            set
            {
                // The name is copied to ANSI memory for the native setter and freed once the
                // setter returns.
                IntPtr ptr = Marshal.StringToHGlobalAnsi(value);
                PGManagedFunction.std_Set_Name((StdString*)((byte*)Get_Model_Ptr() + 1020), (sbyte*)ptr.ToPointer());
                Marshal.FreeHGlobal(ptr);
            }
        }
    }
}
