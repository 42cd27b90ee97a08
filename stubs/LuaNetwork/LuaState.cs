// Stand-in for the native Lua library and std buffer helpers linked into the debugger's native module
// (Module1): a Lua state whose stack holds error strings, and a chunk loader over MoonSharp that gives
// a parse error as Lua's "name:line: message" or the lines that hold code, nested functions included.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Debugging;
using System.Text.RegularExpressions;

public struct lua_State { }

internal static unsafe partial class Module1
{
	private static readonly Dictionary<System.IntPtr, List<System.IntPtr>> LuaStacks = new Dictionary<System.IntPtr, List<System.IntPtr>>();

	public static lua_State* luaL_newstate()
	{
		lua_State* L = (lua_State*)@new(1u);
		LuaStacks[(System.IntPtr)L] = new List<System.IntPtr>();
		return L;
	}

	public static void lua_close(lua_State* L)
	{
		foreach (System.IntPtr text in LuaStacks[(System.IntPtr)L]) Marshal.FreeHGlobal(text);
		LuaStacks.Remove((System.IntPtr)L);
		delete(L);
	}

	public static int lua_gettop(lua_State* L) { return LuaStacks[(System.IntPtr)L].Count; }

	public static sbyte* lua_tolstring(lua_State* L, int index, uint* len) { return (sbyte*)LuaStacks[(System.IntPtr)L][index - 1]; }

	// Compiles the chunk; returns its code lines in ascending order, or null after pushing the error.
	public static int[] luaL_loadbuffer(lua_State* L, string code, string name)
	{
		Script script = new Script(CoreModules.None);
		SourceLines lines = new SourceLines();
		script.AttachDebugger(lines);
		try
		{
			script.LoadString(code, null, name);
			return lines.Lines;
		}
		catch (SyntaxErrorException e)
		{
			Match where = Regex.Match(e.DecoratedMessage ?? "", @"\((\d+),");
			LuaStacks[(System.IntPtr)L].Add(Marshal.StringToHGlobalAnsi(name + ":" + (where.Success ? where.Groups[1].Value : "0") + ": " + e.Message));
			return null;
		}
	}

	private class SourceLines : IDebugger
	{
		public int[] Lines;

		public void SetSourceCode(SourceCode source)
		{
			var refs = (List<SourceRef>)typeof(SourceCode).GetProperty("Refs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(source);
			Lines = refs.Where(r => !r.CannotBreakpoint && !r.IsClrLocation).Select(r => r.FromLine).Distinct().OrderBy(l => l).ToArray();
		}

		public DebuggerCaps GetDebuggerCaps() { return DebuggerCaps.CanDebugSourceCode; }
		public void SetDebugService(DebugService debugService) { }
		public void SetByteCode(string[] byteCode) { }
		public bool IsPauseRequested() { return false; }
		public bool SignalRuntimeException(ScriptRuntimeException ex) { return false; }
		public DebuggerAction GetAction(int ip, SourceRef sourceref) { return null; }
		public void SignalExecutionEnded() { }
		public void Update(WatchType watchType, IEnumerable<WatchItem> items, int stackFrameIndex) { }
		public List<DynamicExpression> GetWatchItems() { return new List<DynamicExpression>(); }
		public void RefreshBreakpoints(IEnumerable<SourceRef> refs) { }
	}

	public static void CopyNativeBufferH(std.NativeBufferH* dest, std.NativeBufferH* src) { *dest = *src; }
	public static void DestroyNativeBufferH(std.NativeBufferH* dest) { }
	public static void CopyNativeBufferE(std.NativeBufferE* dest, std.NativeBufferE* src) { *dest = *src; }
	public static void CopyNativeBufferN(std.NativeBufferN* dest, std.NativeBufferN* src) { *dest = *src; }
}
