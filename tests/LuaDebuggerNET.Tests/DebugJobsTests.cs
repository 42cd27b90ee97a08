/*
 * Runs the Lua debugger's Form1 against a live game process and checks what it shows. The
 * reflection helpers Call, Handler, Get and Set reach Form1's non-public methods, event handlers
 * and fields. Connect calls Do_Connect, then Start_Game launches the game and waits until it has
 * connected and reported every script. Later steps toggle breakpoints, step, add watches, browse
 * tables and type into the console. Each step is followed by Until, so the form's timer can trade
 * messages with the game before the state or controls are checked.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using LuaDebuggerNET;
using Xunit;

// Form1 works in the process's current directory, so the test classes take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the debugger and the game stand-in (LuaGame.exe, on a free loopback port) in the debugger's
// own folder, as the README does (here the test host's, whose folder Form1 names files relative to), with a
// fresh folder of scripts in it, and drives Form1's own handlers while its service timer runs until the game answers.
public class DebugJobsTests : IDisposable
{
	const string MainLua = "count = 0\nt = { name = \"box\", inner = { size = 3 } }\n\nlocal function twice(x)\n\tlocal y = x * 2\n\treturn y\nend\n\nfunction update()\n\tlocal step = 5\n\tcount = count + twice(step)\n\tprint(\"tick \" .. count)\nend\n";
	/// <summary>
	/// Values the tests expect to find in Form1's State field.
	/// </summary>
	const int DISCONNECTED = 0, CONNECTING = 1, CONNECTED = 2, BREAK = 3;

	static readonly string Home = Path.GetDirectoryName(Application.ExecutablePath);
	/// <summary>
	/// A unique subfolder of Home, so the game, whose working folder is Home, can be given paths
	/// such as "luadbg_&lt;id&gt;/main.lua".
	/// </summary>
	readonly string Dir = Path.Combine(Home, "luadbg_" + Guid.NewGuid().ToString("N"));
	readonly string OldDir = Directory.GetCurrentDirectory();
	readonly Form1 Main;
	Process Game;

	public DebugJobsTests()
	{
		Directory.CreateDirectory(Dir);
		File.WriteAllText(Path.Combine(Dir, "main.lua"), MainLua);
		// The current directory must be Home before Form1 is constructed.
		Directory.SetCurrentDirectory(Home);
		Main = new Form1();
		// Binding port 0 makes the system pick a free loopback port. Its number is stored in
		// Form1's NetworkPort and the listener is stopped so the debugger can take the port;
		// Start_Game passes the same number to the game.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Set("NetworkPort", ((IPEndPoint)probe.LocalEndpoint).Port);
		probe.Stop();
		Main.Show();
	}

	public void Dispose()
	{
		// Disconnecting first gives the game the chance to exit by itself; it is killed only if it
		// is still running after five seconds. The directory is restored before the scripts folder
		// is deleted.
		Call("Do_Disconnect");
		if (Game != null && !Game.WaitForExit(5000)) Game.Kill();
		Main.Dispose();
		Directory.SetCurrentDirectory(OldDir);
		Directory.Delete(Dir, true);
	}

	object Call(string name, params object[] args)
	{
		// Matches by name and argument count only, not by types, so null arguments such as
		// Handler's sender can be passed. The first overload with that count wins.
		return typeof(Form1).GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(Main, args);
	}

	/// <summary>
	/// Calls an event handler with a null sender and EventArgs.Empty, unless other event arguments
	/// are given.
	/// </summary>
	void Handler(string name, EventArgs e = null) { Call(name, null, e ?? EventArgs.Empty); }
	T Get<T>(string name) { return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Main); }
	void Set(string name, object value) { typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Main, value); }
	int State { get { return Get<int>("State"); } }
	int BreakLine { get { return Get<int>("BreakLine"); } }
	/// <summary>
	/// The selected source tab's first control is taken to be its Scintilla editor.
	/// </summary>
	Scintilla.ScintillaControl View { get { return (Scintilla.ScintillaControl)Get<TabControl>("SourceTabControl").SelectedTab.Controls[0]; } }
	ListView Watches { get { return Get<ListView>("VariablesListView"); } }

	// Runs the service timer until the condition holds, for at most 20 seconds.
	void Until(Func<bool> condition)
	{
		// The condition is tested before each pump, so a condition that is already true returns at
		// once. Otherwise events are processed every 10 ms, and the test fails with "timed out"
		// once 20 seconds pass.
		for (DateTime end = DateTime.Now.AddSeconds(20); !condition(); System.Threading.Thread.Sleep(10))
		{
			Assert.True(DateTime.Now < end, "timed out");
			Application.DoEvents();
		}
	}

	void Connect(params string[] scripts)
	{
		// Do_Connect must come first: it puts Form1 in CONNECTING, and only then is the game
		// launched.
		Call("Do_Connect");
		Start_Game(scripts);
	}

	void Start_Game(params string[] scripts)
	{
		string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LuaGame.exe");
		string args = "port=" + Get<int>("NetworkPort") + " " + string.Join(" ", scripts.Select(s => Path.GetFileName(Dir) + "/" + s));
		// Under Mono, the game runs through the mono command with the executable's path as its
		// first argument.
		bool mono = Type.GetType("Mono.Runtime") != null;
		Game = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? exe + " " + args : args) { WorkingDirectory = Home, UseShellExecute = false });
		// Greater-or-equal also accepts BREAK, since a breakpoint set beforehand may stop the game
		// before this check runs. The script count must match the scripts passed, duplicates
		// included.
		Until(() => State >= CONNECTED && Get<ArrayList>("LuaScriptList").Count == scripts.Length);
	}

	void Toggle(int line, bool global)
	{
		View.GotoLine(line - 1);
		Call("Toggle_Breakpoint", global);
	}

	void Open_Tracker(int script_id)
	{
		TreeView tree = Get<TreeView>("ScriptListTreeView");
		// Searches the top-level nodes and their direct children for the node whose tracker has
		// the script id, then double-clicks it to open its source.
		tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>()))
			.First(n => ((FileListTag)n.Tag).ScriptTracker != null && ((FileListTag)n.Tag).ScriptTracker.ScriptID == script_id);
		Handler("ScriptListTreeView_DoubleClick");
	}

	void Add_Watch(string name)
	{
		// The last row is the entry for new watches, shown as "- gcnew -". Calling the handler
		// directly does not commit the label, so the text is set by hand afterwards.
		int row = Watches.Items.Count - 1;
		Handler("VariablesListView_AfterLabelEdit", new LabelEditEventArgs(row, name));
		Watches.Items[row].Text = name;
	}

	/// <summary>
	/// Joins a row's cells with spaces, giving for example "step number 5" for name, type and
	/// value.
	/// </summary>
	string Watch_Row(int row) { return string.Join(" ", Watches.Items[row].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)); }
	CallStackEntry Top { get { ArrayList stack = Get<ArrayList>("CallStack"); return (CallStackEntry)stack[stack.Count - 1]; } }

	[Fact]
	public void ConnectShowsTheHostAndDisconnects()
	{
		Call("Do_Connect");
		// A status window is shown until the game answers, and it is gone once connected.
		Assert.Equal(CONNECTING, State);
		Assert.NotNull(Get<StatusWindow>("CurrentStatusWindow"));
		Start_Game("main.lua");
		Assert.Equal("Connected to " + Dns.GetHostName(), Get<StatusBar>("DebugStatusBar").Text);
		Assert.Null(Get<StatusWindow>("CurrentStatusWindow"));
		Call("Do_Disconnect");
		Assert.Equal(DISCONNECTED, State);
		// Disconnecting clears the native debugger handle and lets the game exit within ten
		// seconds.
		unsafe { Assert.True(Module1.DebuggerHandle == null); }
		Assert.True(Game.WaitForExit(10000));
	}

	[Fact]
	public void FilesTabListsTheScriptsAndOpeningOneAttachesIt()
	{
		// Running the same script twice gives two trackers. The second is listed as "main.lua (2)"
		// and has script id 2, but it sits at index 1 of LuaScriptList.
		Connect("main.lua", "main.lua");
		TreeView tree = Get<TreeView>("ScriptListTreeView");
		Assert.Contains("main.lua (2)", tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text));
		Open_Tracker(2);
		LuaScriptTrackerClass tracker = (LuaScriptTrackerClass)Get<ArrayList>("LuaScriptList")[1];
		// Attaching completes through the message exchange, so the test waits for it.
		Until(() => tracker.Attached);
		Assert.Same(tracker, ((SourceViewTag)Get<TabControl>("SourceTabControl").SelectedTab.Tag).ScriptTracker);
		Assert.StartsWith("count = 0", View.Text);
	}

	[Fact]
	public void BreakpointsStopTheGameWithItsStackFramesAndThreads()
	{
		Call("Open_New_Source_View", Path.Combine(Dir, "main.lua"));
		// A global breakpoint on twice's return, set before connecting, must still reach the game.
		Toggle(6, true);
		Add_Watch("step");
		Connect("main.lua");
		Until(() => State == BREAK);
		Assert.Equal(6, BreakLine);
		Assert.Equal(5, View.LineFromPosition(View.CurrentPos));
		// The call stack list shows the innermost frame first. Reversed and with [C] frames
		// removed, update comes before twice.
		Assert.Equal(new[] { "main::update()", "main::twice()" }, Get<ListView>("CallStackListView").Items.Cast<ListViewItem>().Select(i => i.Text).Reverse().Skip(0).Where(t => !t.StartsWith("[C]")).ToArray());
		Assert.Equal(Path.GetFileName(Dir) + "/main.lua", Top.FileName);
		Assert.StartsWith("main", Get<ListView>("ThreadListView").Items[0].Text);
		// step is update's local, so from twice's frame it shows no type or value.
		Until(() => Watch_Row(0) == "step nil nil");

		// the caller's frame shows its own local
		ListView stack = Get<ListView>("CallStackListView");
		stack.Items[1].Selected = true;
		Handler("CallStackListView_DoubleClick");
		Until(() => Watch_Row(0) == "step number 5");
		Assert.Equal(11, View.LineFromPosition(View.CurrentPos) + 1);

		Get<TabControl>("RightTabControl").SelectedTab = Get<TabPage>("ThreadTabPage");
		Get<ListView>("ThreadListView").Items[0].Selected = true;
		Handler("ThreadListView_DoubleClick");
		// Waits until the first call stack row shows image index 1, then checks that thread 0 is
		// current.
		Until(() => Get<ListView>("CallStackListView").Items[0].ImageIndex == 1);
		Assert.Equal(0, Get<ThreadEntryClass>("CurrentThread").ThreadID);

		// a breakpoint set while connected, local to this script
		Toggle(12, false);
		Call("Go");
		Until(() => State == BREAK);
		Assert.Equal(12, BreakLine);
		Assert.Equal("update", Top.FunctionName);
	}

	[Fact]
	public void GoBreakAndTheStepsMoveThroughTheScript()
	{
		Connect("main.lua");
		Handler("BreakMenuItem_Click");
		Until(() => State == BREAK);
		Open_Tracker(1);
		Toggle(11, true);
		Call("Go");
		Until(() => State == BREAK && BreakLine == 11);
		Call("Step_Over");
		Until(() => State == BREAK);
		Assert.Equal(12, BreakLine);
		Call("Go");
		Until(() => State == BREAK);
		Call("Step_Into");
		Until(() => State == BREAK);
		Assert.Equal(4, BreakLine);
		Call("Step_Out");
		Until(() => State == BREAK);

		Get<ToolBarButton>("StepIntoCodeToolBarButton").Pushed = true;
		Call("Go");
		Until(() => State == BREAK);
		Call("Step_Into");
		Until(() => State == BREAK);
		Assert.Equal(4, BreakLine);
		Assert.Equal("twice", Top.FunctionName);
		Call("Step_Out");
		Until(() => State == BREAK);
		Assert.Equal(11, BreakLine);
		Assert.Equal("update", Top.FunctionName);
	}

	[Fact]
	public void WatchesTakeTheirValuesFromTheGameAndTheHoverTipShowsOne()
	{
		Call("Open_New_Source_View", Path.Combine(Dir, "main.lua"));
		Toggle(6, true);
		Connect("main.lua");
		Until(() => State == BREAK);
		// At twice's return, x is 5, y is 10 and count is still 0, because the first update adds
		// to count only after twice returns.
		Add_Watch("x");
		// Dropping the text "count" onto the list adds it as the second watch.
		Handler("VariablesListView_DragDrop", new DragEventArgs(new DataObject(DataFormats.StringFormat, "count"), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
		Until(() => Watch_Row(0) == "x number 5" && Watch_Row(1) == "count number 0");

		Add_Watch("t.inner.size");
		// Renaming row 0 from x to y queries it again, giving 10.
		Handler("VariablesListView_AfterLabelEdit", new LabelEditEventArgs(0, "y"));
		Watches.Items[0].Text = "y";
		Until(() => Watch_Row(0) == "y number 10" && Watch_Row(2) == "t.inner.size number 3");

		Get<TabControl>("OutputTabControl").SelectedTab = Get<TabPage>("VariablesTab");
		Watches.Items[1].Selected = true;
		// Delete removes the selected count row, leaving the new-watch row last.
		Handler("VariablesListView_KeyDown", new KeyEventArgs(Keys.Delete));
		Assert.Equal(new[] { "y", "t.inner.size", "- gcnew -" }, Watches.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());

		// The editor's text box child maps the character index just past "return y" (the match
		// plus its eight characters) to client pixels. Moving the real mouse cursor a little
		// inside that spot should raise a visible tip label with y's value.
		TextBoxBase text = View.Controls.OfType<TextBoxBase>().First();
		Point at = text.GetPositionFromCharIndex(View.Text.IndexOf("return y") + 8);
		Cursor.Position = text.PointToScreen(new Point(at.X + 2, at.Y + 4));
		Until(() => View.Controls.OfType<Label>().Any(l => l.Visible && l.Text == "y = 10"));
	}

	[Fact]
	public void TheTableBrowserOpensATableAndItsNestedTables()
	{
		Call("Open_New_Source_View", Path.Combine(Dir, "main.lua"));
		Toggle(6, true);
		Connect("main.lua");
		Until(() => State == BREAK);
		Add_Watch("t");
		// A table watch shows "table" both as its type and as its value.
		Until(() => Watch_Row(0).StartsWith("t table table"));
		// Opens a TableBrowser for watch row 0 and appends it to TableBrowserList. Its columns are
		// key type, key, value type and value, so for t it lists name and inner.
		Call("Browse_Variable_Index", 0);
		TableBrowser browser = (TableBrowser)Get<ArrayList>("TableBrowserList")[0];
		ListView rows = browser.Controls.OfType<ListView>().First();
		Until(() => rows.Items.Count == 2);
		ListViewItem inner = rows.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "inner");
		Assert.Equal("table", inner.SubItems[2].Text);
		Assert.Contains(rows.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "name" && i.SubItems[3].Text == "box");

		// Browsing the inner row opens a second browser that lists its single key, size.
		typeof(TableBrowser).GetMethod("Browse_Member_Index", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(browser, new object[] { inner.Index });
		ListView nested = ((TableBrowser)Get<ArrayList>("TableBrowserList")[1]).Controls.OfType<ListView>().First();
		Until(() => nested.Items.Count == 1);
		Assert.Equal("string size number 3", string.Join(" ", nested.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)));
	}

	[Fact]
	public void TheConsoleRunsTextInTheGameAndPrintOutputReachesDebugOutput()
	{
		Connect("main.lua");
		// "tick 20" shows that the second update's print reached debug output.
		Until(() => Get<TextBox>("DebugOutputTextBox").Text.Contains("tick 20\r\n"));
		Open_Tracker(1);
		TextBox console = Get<TextBox>("LuaConsoleTextBox");
		console.AppendText("print('hi') return t.name .. 1");
		Handler("LuaConsoleTextBox_KeyDown", new KeyEventArgs(Keys.Enter));
		// The print output and the returned value are both echoed before the next "> " prompt, and
		// "box" .. 1 gives "box1".
		Until(() => console.Text.EndsWith("\r\nhi\r\nbox1\r\n> "));
		// Up recalls the last line typed.
		Handler("LuaConsoleTextBox_KeyDown", new KeyEventArgs(Keys.Up));
		Assert.EndsWith("> print('hi') return t.name .. 1", console.Text);
	}

	[Fact]
	public void TheCallStackSplitsIntoFileLineAndAFunctionNameThatMayHoldColons()
	{
		ArrayList threads = new ArrayList { new ThreadEntryClass { Name = "worker", ThreadID = 4 }, new ThreadEntryClass { Name = "main", ThreadID = 0 } };
		string file = Path.GetFileName(Dir) + "/main.lua";
		Main.Script_Suspended_Response(-1, 7, -1, file, new ArrayList { file + ":11:1:9:update", file + ":5:2:3:obj:method" }, threads);
		Assert.Equal(BREAK, State);
		Assert.Equal(5, BreakLine);
		Assert.Equal("obj:method", Top.FunctionName);
		Assert.Equal(new[] { "main::obj:method()", "main::update()" }, Get<ListView>("CallStackListView").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
		// The current thread becomes the one named main, even though it is listed second.
		Assert.Equal("main", Get<ThreadEntryClass>("CurrentThread").Name);
	}

	[Fact]
	public void ALocalBreakpointStopsOnlyItsOwnScriptInstance()
	{
		// Two instances of main.lua run, and the local breakpoint is set in instance 2's view.
		Connect("main.lua", "main.lua");
		Handler("BreakMenuItem_Click");
		Until(() => State == BREAK);
		Open_Tracker(2);
		Toggle(12, false);
		Call("Go");
		Until(() => State == BREAK);
		Assert.Equal(12, BreakLine);
		// The stop comes from instance 2, not instance 1.
		Assert.Equal(2, Top.ScriptID);
	}

	[Fact]
	public void StatesFollowConnectBreakGoAndDisconnectKeepingOnlyGlobalBreakpoints()
	{
		Call("Do_Connect");
		// While connecting, both the connect and disconnect menu items are disabled.
		Assert.False(Get<MenuItem>("ConnectMenuItem").Enabled || Get<MenuItem>("DisconnectMenuItem").Enabled);
		Start_Game("main.lua");
		Assert.True(Get<MenuItem>("BreakMenuItem").Enabled && !Get<MenuItem>("GoMenuItem").Enabled);
		// Stepping while the game runs is ignored and leaves the state CONNECTED.
		Call("Step_Over");
		Assert.Equal(CONNECTED, State);
		Handler("BreakMenuItem_Click");
		Until(() => State == BREAK);
		Assert.True(Get<MenuItem>("GoMenuItem").Enabled && Get<MenuItem>("StepOverMenuItem").Enabled && !Get<MenuItem>("BreakMenuItem").Enabled);
		Open_Tracker(1);
		Toggle(11, true);
		Toggle(12, false);
		Call("Go");
		// Go switches to CONNECTED at once, before the next stop.
		Assert.Equal(CONNECTED, State);
		Until(() => State == BREAK);
		Call("Do_Disconnect");
		Assert.Equal(DISCONNECTED, State);
		Assert.True(Get<MenuItem>("ConnectMenuItem").Enabled);
		Assert.Equal(11, ((BreakpointClass)Assert.Single(Get<ArrayList>("BreakpointViewEntries"))).Line);
	}
}
