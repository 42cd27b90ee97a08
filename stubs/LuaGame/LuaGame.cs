// Stand-in for the running game: connects to the Lua debugger on 127.0.0.1 (port=N, default 1234), runs
// the .lua scripts named on its command line with MoonSharp, one instance and id each, calling each
// instance's global update() once a frame after its chunk has run, and answers the debugger in the
// format of Wire.cs: breakpoints (global or per script, by file relative to the scripts folder), break,
// steps, call stacks, variables, tables and console text, all read from the running scripts.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Debugging;

static class Game
{
	static Socket Link;
	static readonly BlockingCollection<string[]> Commands = new BlockingCollection<string[]>();
	static readonly List<Instance> Instances = new List<Instance>();
	static readonly HashSet<string> Breakpoints = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
	public static bool PauseRequested, StepIntoCode, Executing;
	public static int CurrentThread;

	static int Main(string[] args)
	{
		int port = 1234;
		List<string> files = new List<string>();
		foreach (string arg in args)
			if (arg.StartsWith("port=")) port = int.Parse(arg.Substring(5)); else files.Add(arg);
		TcpClient client = new TcpClient();
		for (int tries = 0; !client.Connected; ++tries)
		{
			try { client.Connect(IPAddress.Loopback, port); }
			catch (SocketException) { if (tries == 300) return 1; System.Threading.Thread.Sleep(100); }
		}
		Link = client.Client;
		new Thread(Read) { IsBackground = true }.Start();
		new Timer(delegate { Send("alive"); }, null, 1000, 1000);
		Send("hello", Dns.GetHostName());
		// The debugger sends its breakpoints, then "run".
		for (string[] c = Take(-1); c[0] != "run"; c = Take(-1)) Handle(c);
		string root = Directory.GetCurrentDirectory().Replace('\\', '/').TrimEnd('/') + "/";
		foreach (string file in files)
		{
			string name = Path.GetFullPath(file).Replace('\\', '/');
			Instance instance = new Instance(Instances.Count + 1, name.StartsWith(root) ? name.Substring(root.Length) : name);
			Instances.Add(instance);
			Send("script", instance.ID, instance.Name);
		}
		foreach (Instance instance in Instances) instance.Run(false);
		while (true)
		{
			foreach (Instance instance in Instances) instance.Run(true);
			for (DateTime frame_end = DateTime.Now.AddMilliseconds(50); DateTime.Now < frame_end; )
			{
				string[] c = Take((int)(frame_end - DateTime.Now).TotalMilliseconds);
				if (c != null) Handle(c);
			}
		}
	}

	static void Read()
	{
		StreamReader reader = new StreamReader(new NetworkStream(Link), Encoding.UTF8);
		try { for (string line; (line = reader.ReadLine()) != null; ) Commands.Add(Wire.Fields(line)); }
		catch (IOException) { }
		Commands.Add(new[] { "quit" });
	}

	public static string[] Take(int milliseconds)
	{
		string[] c;
		if (!Commands.TryTake(out c, Math.Max(milliseconds, -1))) return null;
		if (c[0] == "quit") Environment.Exit(0);
		return c;
	}

	public static void Send(params object[] fields)
	{
		lock (Link) Link.Send(Encoding.UTF8.GetBytes(Wire.Line(fields)));
	}

	static string Key(string script, string file, object line) { return script + "|" + file.Replace('\\', '/') + "|" + line; }

	public static bool Is_Breakpoint(int script, string file, int line)
	{
		return Breakpoints.Contains(Key("-1", file, line)) || Breakpoints.Contains(Key(script.ToString(), file, line));
	}

	// Handles one command from the debugger; gives the action that resumes a stopped script.
	public static DebuggerAction Handle(string[] c)
	{
		Instance script = c.Length > 1 ? Instances.Find(i => i.ID.ToString() == c[1]) : null;
		switch (c[0])
		{
			case "bp+": Breakpoints.Add(Key(c[1], c[2], c[3])); Instances.ForEach(i => i.Apply_Breakpoints()); break;
			case "bp-": Breakpoints.Remove(Key(c[1], c[2], c[3])); Instances.ForEach(i => i.Apply_Breakpoints()); break;
			case "attach": Send("attached", c[1], 1); break;
			case "stepcode": StepIntoCode = c[1] == "1"; break;
			case "break": PauseRequested = true; break;
			case "thread": CurrentThread = int.Parse(c[1]); if (Instance.Paused != null) Instance.Paused.Suspended(); break;
			case "go": return Action(DebuggerAction.ActionType.Run);
			case "into": return Action(DebuggerAction.ActionType.StepIn); // a Lua function is entered whatever StepIntoCode (the game code's, none here)
			case "over": return Action(DebuggerAction.ActionType.StepOver);
			case "out": return Action(DebuggerAction.ActionType.StepOut);
			case "vars":
				if (script == Instance.Paused && script != null)
					foreach (WatchItem local in script.Locals) Send("var", c[1], local.Name, Lua_Type(local.Value), Text(local.Value));
				break;
			case "var":
				if (script == null) break;
				DynValue value = script.Find(c[3]);
				Send("var", c[1], c[3], Lua_Type(value), Text(value));
				break;
			case "table":
				if (script == null) break;
				DynValue table = script.Find(c[3]);
				for (int i = 4; i < c.Length && table.Type == DataType.Table; ++i)
					table = table.Table.Pairs.Where(p => Text(p.Key) == c[i]).Select(p => p.Value).FirstOrDefault() ?? DynValue.Nil;
				List<object> rows = new List<object> { "table", c[2] };
				if (table.Type == DataType.Table)
					foreach (TablePair pair in table.Table.Pairs) rows.AddRange(new object[] { Lua_Type(pair.Key), Text(pair.Key), Lua_Type(pair.Value), Text(pair.Value) });
				Send(rows.ToArray());
				break;
			case "exec":
				if (script != null) Send("result", c[1], "\r\n" + script.Execute(c[2].TrimEnd('\r')) + "\r\n> ");
				break;
		}
		return null;
	}

	static DebuggerAction Action(DebuggerAction.ActionType type)
	{
		return Instance.Paused == null ? null : new DebuggerAction { Action = type };
	}

	static readonly int[] LuaTypes = { 0, 0, 1, 3, 4, 6, 5, 0, 7, 8, 6, 0, 0, 0 };

	public static int Lua_Type(DynValue value) { return value == null ? 0 : LuaTypes[(int)value.Type]; }
	public static string Text(DynValue value) { return value == null ? "nil" : value.ToPrintString(); }
}

// One running script: its MoonSharp state and the debugger hooks that stop it.
class Instance : IDebugger
{
	public static Instance Paused;
	public readonly int ID;
	public readonly string Name;
	public List<WatchItem> Locals = new List<WatchItem>(), Closure = new List<WatchItem>();
	readonly Script Lua = new Script();
	readonly List<SourceCode> Sources = new List<SourceCode>();
	List<WatchItem> Frames = new List<WatchItem>();
	int LocalsFrame, Level, StepLine, StepDepth;
	string[] Pending;
	DebuggerAction Step;
	bool Failed, Hit;

	public Instance(int id, string name)
	{
		ID = id;
		Name = name;
		Lua.Options.DebugPrint = text => Game.Send("print", Game.Executing ? 1 : 0, Game.Executing ? text : text + "\r\n");
		Lua.AttachDebugger(this);
	}

	public void Run(bool update)
	{
		if (Failed) return;
		try
		{
			if (!update) Lua.DoFile(Name, null, Name);
			else if (Lua.Globals.Get("update").Type == DataType.Function) Lua.Call(Lua.Globals.Get("update"));
		}
		catch (InterpreterException e)
		{
			Failed = true;
			Game.Send("print", 0, (e.DecoratedMessage ?? e.Message) + "\r\n");
			Game.Send("end", ID);
		}
	}

	public string Execute(string text)
	{
		Game.Executing = true;
		try
		{
			DynValue result;
			try { result = Lua.DoString("return " + text); }
			catch (SyntaxErrorException) { result = Lua.DoString(text); }
			return result.Type == DataType.Void ? "" : Game.Text(result);
		}
		catch (InterpreterException e) { return e.DecoratedMessage ?? e.Message; }
		finally { Game.Executing = false; }
	}

	// A name is a local of the stack level asked for, an upvalue there or a global, then .field steps.
	public DynValue Find(string name)
	{
		string[] path = name.Split('.');
		WatchItem local = this == Paused ? Locals.Concat(Closure).LastOrDefault(w => w.Name == path[0]) : null;
		DynValue value = local != null ? local.Value : Lua.Globals.Get(path[0]);
		for (int i = 1; i < path.Length && value.Type == DataType.Table; ++i)
		{
			double index;
			value = double.TryParse(path[i], out index) ? value.Table.Get(index) : value.Table.Get(path[i]);
		}
		return value;
	}

	public void Apply_Breakpoints()
	{
		foreach (SourceCode source in Sources)
			foreach (SourceRef at in (List<SourceRef>)typeof(SourceCode).GetProperty("Refs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(source))
				at.Breakpoint = !at.CannotBreakpoint && Game.Is_Breakpoint(ID, source.Name, at.FromLine);
	}

	public void SetSourceCode(SourceCode source)
	{
		Sources.Add(source);
		Apply_Breakpoints();
		if (source.Name != Name && Sources.Count > 1) Game.Send("sub", ID, source.Name);
	}

	public DebuggerCaps GetDebuggerCaps() { return DebuggerCaps.CanDebugSourceCode | DebuggerCaps.HasLineBasedBreakpoints; }
	public bool IsPauseRequested() { return Game.PauseRequested && !Game.Executing; }

	public DebuggerAction GetAction(int ip, SourceRef at)
	{
		if (Game.Executing) return new DebuggerAction { Action = DebuggerAction.ActionType.Run };
		// A step that is still on its line and stack depth goes on.
		if (Step != null && at != null && at.FromLine == StepLine && Frames.Count == StepDepth && !Game.PauseRequested && Step.Action != DebuggerAction.ActionType.StepOut)
			return new DebuggerAction { Action = Step.Action };
		if (Pending == null && Step == null && !Game.PauseRequested && (at == null || !at.Breakpoint))
			return new DebuggerAction { Action = DebuggerAction.ActionType.Run };
		if (Pending == null)
		{
			Hit = at != null && at.Breakpoint && Step == null && !Game.PauseRequested;
			Game.PauseRequested = false;
			Paused = this;
			Level = Frames.Count - 1;
			Suspended();
		}
		while (true)
		{
			string[] c = Pending ?? Game.Take(-1);
			Pending = null;
			if ((c[0] == "vars" || c[0] == "var") && c[1] == ID.ToString()) Level = int.Parse(c[2]);
			int frame = Frames.Count - 1 - Level;
			if ((c[0] == "vars" || c[0] == "var" || c[0] == "table") && frame != LocalsFrame && frame >= 0 && frame < Frames.Count)
			{
				Pending = c;
				return new DebuggerAction { Action = DebuggerAction.ActionType.ViewFrame, StackFrame = frame };
			}
			Step = Game.Handle(c);
			if (Step != null)
			{
				Paused = null;
				StepLine = at == null ? -1 : at.FromLine;
				StepDepth = Frames.Count;
				if (Step.Action == DebuggerAction.ActionType.Run) Step = null;
				return Step ?? new DebuggerAction { Action = DebuggerAction.ActionType.Run };
			}
		}
	}

	// Sends the stop: script, thread, breakpoint hit, file, frames outermost first as
	// "file:line:column:end column:function", then "|" and the threads.
	public void Suspended()
	{
		List<object> message = new List<object> { "break", ID, Game.CurrentThread, Hit ? 1 : 0, Name };
		foreach (WatchItem frame in Enumerable.Reverse(Frames))
		{
			SourceRef at = frame.Location;
			string file = at == null || at.IsClrLocation ? "[C]" : Lua.GetSourceCode(at.SourceIdx).Name;
			message.Add(string.Format("{0}:{1}:{2}:{3}:{4}", file, at == null ? 0 : at.FromLine, at == null ? 0 : at.FromChar, at == null ? 0 : at.ToChar, (frame.Name ?? "?").Replace(" (local)", "")));
		}
		message.AddRange(new object[] { "|", "main", 0 });
		Game.Send(message.ToArray());
	}

	public void Update(WatchType type, IEnumerable<WatchItem> items, int frame)
	{
		if (type == WatchType.CallStack) Frames = items.ToList();
		if (type == WatchType.Locals) { Locals = items.ToList(); LocalsFrame = frame; }
		if (type == WatchType.Closure) Closure = items.ToList();
	}

	public void SetDebugService(DebugService service) { }
	public void SetByteCode(string[] byteCode) { }
	public bool SignalRuntimeException(ScriptRuntimeException ex) { return false; }
	public void SignalExecutionEnded() { }
	public List<DynamicExpression> GetWatchItems() { return new List<DynamicExpression>(); }
	public void RefreshBreakpoints(IEnumerable<SourceRef> refs) { }
}
