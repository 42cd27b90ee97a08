using System;

public partial class SourceFileClass
{
	/// <summary>
	/// Parses SourceText with Lua. The script's old parse errors are cleared first; on a parse error
	/// it is reported and no line is valid for a breakpoint until the next good parse, otherwise the
	/// valid lines are every line holding code, in nested functions too.
	/// </summary>
	unsafe public bool Load_Debug_Lines()
	{
		((LuaDebuggerNET.Form1)MainWindow).Clear_Errors_For_Script( this );

		lua_State* L = Module1.luaL_newstate();
		int[] lines = Module1.luaL_loadbuffer( L, SourceText, System.IO.Path.GetFileName( Filename ) );

		if( lines == null )
		{
			Report_Lua_Parse_Error( L );
			ValidCodeLines = null;
			ValidCodeLineEntries = 0;
		}
		else
		{
			ValidCodeLines = lines;
			ValidCodeLineEntries = lines.Length;
		}

		Module1.lua_close( L );
		return lines != null;
	}
}
