using System;

namespace ZenvoTia.GUI
{
    /// <summary>
    /// Wraps a native action that calls a named script function.
    /// </summary>
    public class InvokeLuaFunction : ActionClass
    {
        #region Construction / Destruction

        public unsafe InvokeLuaFunction(GUIActionClass* action)
            : base(action)
        {
        }

        #endregion

        #region Type-Specific Variables

        public unsafe string FunctionName
        {
            get
            {
                // The native wide function name is converted to ANSI before a managed string is
                // built from it.
                return new string(PGMarshaler.UnicodeToAnsi(&Action->mInvokeLuaFunc.mFunction));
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
