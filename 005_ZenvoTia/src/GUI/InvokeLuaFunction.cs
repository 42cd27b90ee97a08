/*
 * Wraps a native GUI action of the Lua-invoking type and exposes the name of the function it
 * calls. The parameterless constructor has the native side create such an action; the pointer
 * constructor wraps an existing one.
 */
using System;

namespace ZenvoTia.GUI
{
    public class InvokeLuaFunction : ActionClass
    {
        #region Construction / Destruction

        public unsafe InvokeLuaFunction(GUIActionClass* action)
            : base(action)
        {
        }

        public unsafe InvokeLuaFunction()
            : base(PGManagedFunction.WW3D2_GUIActionClass_Create(PGManagedFunction.ActionType.INVOKE_LUA))
        {
        }

        #endregion

        #region Type-Specific Variables

        public unsafe string FunctionName
        {
            get
            {
                // The name is stored as a wide string and read back through an ANSI conversion.
                return new string(PGMarshaler.UnicodeToAnsi(&Action->mInvokeLuaFunc.mFunction));
            }
            set
            {
                // fixed pins the managed string so its characters stay in place while
                // Set_Wide_C_String reads them.
                fixed (char* text = value) NativeFunctions.Set_Wide_C_String(&Action->mInvokeLuaFunc.mFunction, text);
            }
        }

        #endregion

        #region Utility Functions

        protected unsafe InvokeLuaFunctionAction* Get_Invoke_Lua_Function_Ptr()
        {
            return ((InvokeLuaFunctionAction*)Action);
        }

        #endregion
    }
}
