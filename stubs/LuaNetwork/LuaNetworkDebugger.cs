// Stand-in for the native Lua network debugger class that the debugger's native module (Module1)
// drives: it listens on 127.0.0.1, takes one game connection, sends the calls below to the game in
// the plain format of Wire.cs and hands what the game sends to Form1's callbacks, on the UI thread,
// from Check_For_Network_Messages; a connection is broken once the game has closed it. DebuggerHandle
// is null until Create_ and again after Delete_.
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using LuaDebuggerNET;

public struct LuaNetworkDebuggerClass { }
public struct LuaNetworkDebuggerCallbackClass { }
public struct NetworkCallbacksClass { }

internal static unsafe partial class Module1
{
	public static LuaNetworkDebuggerClass* DebuggerHandle;

	private class NetworkDebugger
	{
		public TcpListener Listener;
		public Socket Game;
		public int ConnectionID = -1, NextConnectionID;
		public bool Lost, BreakpointHit, Dispatching;
		public StringBuilder Received = new StringBuilder();
		public int* Callbacks;
		public sbyte* HostName;
	}

	private static NetworkDebugger Net;

	public static void Create_Lua_Network_Debugger_Class() { DebuggerHandle = (LuaNetworkDebuggerClass*)@new(1u); Net = new NetworkDebugger(); }
	public static void Delete_Lua_Network_Debugger_Class() { delete(DebuggerHandle); DebuggerHandle = null; if (Net.HostName != null) delete(Net.HostName); delete(Net.Callbacks); Net = null; }
	public static bool Initialize_Lua_Network_Debugger_Class(LuaNetworkDebuggerClass* debugger) { return true; }
	public static void Close_Lua_Network_Debugger_Class(LuaNetworkDebuggerClass* debugger) { Close_Connection(debugger, Net.ConnectionID); Stop_Listening(debugger); }

	// The callback object holds the form's GCHandle.
	public static NetworkCallbacksClass* Construct_Network_Callbacks(NetworkCallbacksClass* callbacks, int form_handle) { *(int*)callbacks = form_handle; return callbacks; }
	public static void Set_Callback_Interface(LuaNetworkDebuggerClass* debugger, LuaNetworkDebuggerCallbackClass* callbacks) { Net.Callbacks = (int*)callbacks; }

	public static void Listen_For_Connection(LuaNetworkDebuggerClass* debugger, int port)
	{
		Net.Listener = new TcpListener(IPAddress.Loopback, port);
		Net.Listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
		Net.Listener.Start();
	}

	public static void Stop_Listening(LuaNetworkDebuggerClass* debugger)
	{
		if (Net.Listener != null) Net.Listener.Stop();
		Net.Listener = null;
	}

	public static void Close_Connection(LuaNetworkDebuggerClass* debugger, int connection_id)
	{
		if (Net.Game == null || connection_id != Net.ConnectionID) return;
		Net.Game.Close();
		Net.Game = null;
		Net.ConnectionID = -1;
	}

	// Accepts the game and handles every whole message it has sent; true when any arrived.
	public static bool Check_For_Network_Messages(LuaNetworkDebuggerClass* debugger)
	{
		if (Net.Dispatching) return false;
		if (Net.Game == null && Net.Listener != null && Net.Listener.Pending())
		{
			Net.Game = Net.Listener.AcceptSocket();
			Net.ConnectionID = Net.NextConnectionID++;
		}
		if (Net.Game == null) return false;
		if (Net.Game.Available == 0)
		{
			Net.Lost |= Net.Game.Poll(0, SelectMode.SelectRead);
			return false;
		}
		byte[] buffer = new byte[Net.Game.Available];
		Net.Game.Receive(buffer);
		Net.Received.Append(Encoding.UTF8.GetString(buffer));
		string text = Net.Received.ToString();
		int end = text.LastIndexOf('\n');
		Net.Received.Remove(0, end + 1);
		Form1 form = (Form1)GCHandle.FromIntPtr((System.IntPtr)(*Net.Callbacks)).Target;
		Net.Dispatching = true;
		try
		{
			foreach (string line in text.Substring(0, end + 1).Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
				if (Net.Game != null) Dispatch(form, Wire.Fields(line));
		}
		finally { Net.Dispatching = false; }
		return end != -1;
	}

	private static void Dispatch(Form1 form, string[] m)
	{
		int id = m.Length > 1 && m[0] != "hello" ? int.Parse(m[1]) : 0;
		sbyte* text = m.Length > 2 ? Encode_ASCII(m[m.Length - 1]) : null;
		switch (m[0])
		{
			case "hello":
				if (Net.HostName != null) delete(Net.HostName);
				Net.HostName = Encode_ASCII(m[1]);
				form.On_Connected_Response(Net.ConnectionID);
				break;
			case "script": form.Add_Script_Entry(id, text); break;
			case "end": form.Remove_Script_Entry(id); break;
			case "attached": form.Set_Script_Attached(id, m[2] == "1"); break;
			case "sub":
				int index = form.Get_Lua_Script_Tracker_Index(id);
				if (index != -1) form.Add_Subordinate_Script(index, text);
				break;
			case "print": form.Print_Output_To_Debugger(text, id); break;
			case "var": form.Dump_Var_Response(id, m[2], int.Parse(m[3]), m[4]); break;
			case "result": form.Execute_Text_Response(id, m[2]); break;
			case "table":
				ArrayList members = new ArrayList();
				for (int i = 2; i + 3 < m.Length; i += 4)
					members.Add(new GCLuaTableMemberClass { KeyType = int.Parse(m[i]), KeyValue = m[i + 1], ValueType = int.Parse(m[i + 2]), ValueString = m[i + 3] });
				form.Dump_Table_Response(Net.ConnectionID, id, members);
				break;
			case "break":
				// break script thread hit file frames... "|" threads as name and id pairs
				Net.BreakpointHit = m[3] == "1";
				int bar = System.Array.IndexOf(m, "|");
				ArrayList stack = new ArrayList(), threads = new ArrayList();
				for (int i = 5; i < bar; ++i) stack.Add(m[i]);
				for (int i = bar + 1; i + 1 < m.Length; i += 2) threads.Add(new ThreadEntryClass { Name = m[i], ThreadID = int.Parse(m[i + 1]) });
				form.Script_Suspended_Response(Net.ConnectionID, id, int.Parse(m[2]), m[4], stack, threads);
				break;
		}
		if (text != null) delete(text);
	}

	private static void Send(int connection_id, params object[] fields)
	{
		if (Net == null || Net.Game == null || connection_id != Net.ConnectionID) return;
		Net.Game.Send(Encoding.UTF8.GetBytes(Wire.Line(fields)));
	}

	private static void Resume(int connection_id, string command)
	{
		Net.BreakpointHit = false;
		Send(connection_id, command);
	}

	public static sbyte* Get_Connected_Host_Name(LuaNetworkDebuggerClass* debugger, int connection_id) { return Net != null && connection_id == Net.ConnectionID ? Net.HostName : null; }
	public static void Flush_Local_Buffer(LuaNetworkDebuggerClass* debugger, int connection_id) { Send(connection_id, "run"); }
	public static void Set_Tracker(LuaNetworkDebuggerClass* debugger, int connection_id, int script_id) { Send(connection_id, "track", script_id); }
	public static void Attach_Tracker(LuaNetworkDebuggerClass* debugger, int connection_id, int script_id) { Send(connection_id, "attach", script_id); }
	public static void Set_Step_Into_Code(LuaNetworkDebuggerClass* debugger, int connection_id, bool step_into_code) { Send(connection_id, "stepcode", step_into_code ? 1 : 0); }
	public static void Get_Script_Variables(LuaNetworkDebuggerClass* debugger, int connection_id, int script_id, int stack_level) { Send(connection_id, "vars", script_id, stack_level); }
	public static void Dump_Var(LuaNetworkDebuggerClass* debugger, int connection_id, int script_id, int stack_level, string name) { Send(connection_id, "var", script_id, stack_level, name); }

	public static void Dump_Table(LuaNetworkDebuggerClass* debugger, int connection_id, int script_id, int table_id, string variable, ArrayList descenders)
	{
		ArrayList fields = new ArrayList { "table", script_id, table_id, variable };
		foreach (TableDescederClass descender in descenders) fields.Add(descender.KeyName);
		Send(connection_id, fields.ToArray());
	}

	public static void Go(LuaNetworkDebuggerClass* debugger, int connection_id) { Resume(connection_id, "go"); }
	public static void Break(LuaNetworkDebuggerClass* debugger, int connection_id) { Send(connection_id, "break"); }
	public static void Step_Into(LuaNetworkDebuggerClass* debugger, int connection_id) { Resume(connection_id, "into"); }
	public static void Step_Over(LuaNetworkDebuggerClass* debugger, int connection_id) { Resume(connection_id, "over"); }
	public static void Step_Out(LuaNetworkDebuggerClass* debugger, int connection_id) { Resume(connection_id, "out"); }
	public static void Issue_Command(LuaNetworkDebuggerClass* debugger, int connection_id, int script_id, sbyte* command) { Send(connection_id, "exec", script_id, new string(command)); }
	public static void Set_Current_Thread(LuaNetworkDebuggerClass* debugger, int connection_id, int thread_id) { Send(connection_id, "thread", thread_id); }
	public static void luadNET_AddBreakpoint(LuaNetworkDebuggerClass* debugger, int connection_id, int script_id, int thread_id, sbyte* file_name, int line, int flags) { Send(connection_id, "bp+", script_id, new string(file_name), line); }
	public static void luadNET_RemoveBreakpoint(LuaNetworkDebuggerClass* debugger, int connection_id, int script_id, int thread_id, sbyte* file_name, int line) { Send(connection_id, "bp-", script_id, new string(file_name), line); }
	public static bool luadNET_IsBroken(LuaNetworkDebuggerClass* debugger, int connection_id) { return connection_id != Net.ConnectionID || Net.Lost; }
	public static bool luadNET_HasBreakpointBeenHit(LuaNetworkDebuggerClass* debugger, int connection_id) { return connection_id == Net.ConnectionID && Net.BreakpointHit; }
}
