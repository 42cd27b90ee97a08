// Stand-in for the native Lua network debugger class that the debugger's native module (Module1)
// drives. Plain bodies for now: nothing listens and no game connects (issue 9 carries the calls to the
// game over TCP). DebuggerHandle is null until Create_ and again after Delete_.
public struct LuaNetworkDebuggerClass { }
public struct LuaNetworkDebuggerCallbackClass { }
public struct NetworkCallbacksClass { }

internal static unsafe partial class Module1
{
	public static LuaNetworkDebuggerClass* DebuggerHandle;

	public static void Create_Lua_Network_Debugger_Class() { DebuggerHandle = (LuaNetworkDebuggerClass*)@new(1u); }
	public static void Delete_Lua_Network_Debugger_Class() { delete(DebuggerHandle); DebuggerHandle = null; }
	public static bool Initialize_Lua_Network_Debugger_Class(LuaNetworkDebuggerClass* debugger) { return true; }
	public static void Close_Lua_Network_Debugger_Class(LuaNetworkDebuggerClass* debugger) { }
	public static NetworkCallbacksClass* Construct_Network_Callbacks(NetworkCallbacksClass* callbacks, int form_handle) { return callbacks; }
	public static void Set_Callback_Interface(LuaNetworkDebuggerClass* debugger, LuaNetworkDebuggerCallbackClass* callbacks) { }
	public static void Listen_For_Connection(LuaNetworkDebuggerClass* debugger, int port) { }
	public static void Stop_Listening(LuaNetworkDebuggerClass* debugger) { }
	public static void Check_For_Network_Messages(LuaNetworkDebuggerClass* debugger) { }
	public static void Close_Connection(LuaNetworkDebuggerClass* debugger, int connection_id) { }
	public static sbyte* Get_Connected_Host_Name(LuaNetworkDebuggerClass* debugger, int connection_id) { return null; }
	public static void Flush_Local_Buffer(LuaNetworkDebuggerClass* debugger, int connection_id) { }
	public static void Set_Tracker(LuaNetworkDebuggerClass* debugger, int connection_id, int script_id) { }
	public static void Attach_Tracker(LuaNetworkDebuggerClass* debugger, int connection_id, int script_id) { }
	public static void Set_Step_Into_Code(LuaNetworkDebuggerClass* debugger, int connection_id, bool step_into_code) { }
	public static void Get_Script_Variables(LuaNetworkDebuggerClass* debugger, int connection_id, int script_id, int stack_level) { }
	public static void Go(LuaNetworkDebuggerClass* debugger, int connection_id) { }
	public static void Break(LuaNetworkDebuggerClass* debugger, int connection_id) { }
	public static void Step_Into(LuaNetworkDebuggerClass* debugger, int connection_id) { }
	public static void Step_Over(LuaNetworkDebuggerClass* debugger, int connection_id) { }
	public static void Step_Out(LuaNetworkDebuggerClass* debugger, int connection_id) { }
	public static void Issue_Command(LuaNetworkDebuggerClass* debugger, int connection_id, int script_id, sbyte* command) { }
	public static void Set_Current_Thread(LuaNetworkDebuggerClass* debugger, int connection_id, int thread_id) { }
	public static void luadNET_AddBreakpoint(LuaNetworkDebuggerClass* debugger, int connection_id, int script_id, int thread_id, sbyte* file_name, int line, int flags) { }
	public static void luadNET_RemoveBreakpoint(LuaNetworkDebuggerClass* debugger, int connection_id, int script_id, int thread_id, sbyte* file_name, int line) { }
	public static bool luadNET_IsBroken(LuaNetworkDebuggerClass* debugger, int connection_id) { return false; }
	public static bool luadNET_HasBreakpointBeenHit(LuaNetworkDebuggerClass* debugger, int connection_id) { return false; }
}
