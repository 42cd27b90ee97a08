/*
 * Checks Form1's editing features: opening, editing, saving and closing source views, reloading
 * after outside changes, auto-indent, find and replace, find in files, parsing, breakpoint lines
 * and preferences. Each test calls Form1's own handlers through reflection. The current directory
 * is set to a fresh temporary folder holding good.lua and sub/helper.lua, so relative paths such
 * as the preferences file resolve there.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LuaDebuggerNET;
using Xunit;

// Each test starts the debugger in a fresh folder of small scripts and drives Form1's own handlers.
public class EditorJobsTests : IDisposable
{
	const string Good = "-- good\nlocal count = 0\n\nfunction add(a, b)\n\tlocal function twice(x)\n\t\treturn x * 2\n\tend\n\tcount = count + 1\n\treturn twice(a) + b\nend\n\nprint(add(1, 2))\n";
	const string Bad = "local x = 1\nfunction broken(\n\treturn x\nend\n";

	readonly string Dir = Path.Combine(Path.GetTempPath(), "luad_" + Guid.NewGuid().ToString("N"));
	readonly string OldDir = Directory.GetCurrentDirectory();
	readonly Form1 Main;

	public EditorJobsTests()
	{
		Directory.CreateDirectory(Path.Combine(Dir, "sub"));
		File.WriteAllText(Path.Combine(Dir, "good.lua"), Good);
		File.WriteAllText(Path.Combine(Dir, "sub", "helper.lua"), "function helper()\n\treturn \"Help\"\nend\n-- unhelpful\n");
		// The directory is set before Form1 is constructed.
		Directory.SetCurrentDirectory(Dir);
		Main = new Form1();
		Main.Show();
	}

	public void Dispose()
	{
		Main.Dispose();
		Directory.SetCurrentDirectory(OldDir);
		Directory.Delete(Dir, true);
	}

	object Call(string name, params object[] args)
	{
		// Methods are matched by the runtime types of the arguments, so every argument must be
		// non-null and its type must match the method's parameters.
		Type[] types = Array.ConvertAll(args, a => a.GetType());
		return typeof(Form1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, types, null).Invoke(Main, args);
	}

	T Get<T>(string name)
	{
		return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Main);
	}

	void Set(string name, object value) { typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Main, value); }

	Scintilla.ScintillaControl View { get { return (Scintilla.ScintillaControl)Get<TabControl>("SourceTabControl").SelectedTab.Controls[0]; } }
	SourceFileClass File_Of_View { get { return ((SourceViewTag)Get<TabControl>("SourceTabControl").SelectedTab.Tag).SourceFile; } }

	void Open(string name) { Call("Open_New_Source_View", Path.Combine(Dir, name)); }

	void Caret_To_Line(int line) { View.GotoLine(line - 1); }

	[Fact]
	public void OpenEditUndoSaveAndClose()
	{
		Open("good.lua");
		Assert.Equal(Good, View.Text);
		// Undo and redo of the inserted line run in the editor control itself.
		View.GotoPos(0);
		View.ReplaceSel("-- new\n");
		View.Undo();
		Assert.Equal(Good, View.Text);
		View.Redo();
		// Saving writes the view's text to disk and clears the modified flag.
		Call("Do_Save");
		Assert.Equal("-- new\n" + Good, File.ReadAllText(Path.Combine(Dir, "good.lua")));
		Assert.False(File_Of_View.Is_Modified);
		File_Of_View.Accept_Edited_Text("-- one\n" + Good);
		File_Of_View.Accept_Edited_Text("-- two\n" + Good);
		// Reverting after two accepted edits goes back to the saved text, not to the first edit.
		File_Of_View.Revert_Text();
		Assert.Equal("-- new\n" + Good, File_Of_View.Source_Text);
		Call("Do_Close_All");
		Assert.Equal(0, Get<TabControl>("SourceTabControl").TabCount);
	}

	[Fact]
	public void ActivationReloadsAFileChangedOnDisk()
	{
		Open("good.lua");
		string file = Path.Combine(Dir, "good.lua");
		File.WriteAllText(file, "-- changed\n");
		// Moving the write time a minute ahead makes it differ from the time seen when the file
		// was opened.
		File.SetLastWriteTime(file, DateTime.Now.AddMinutes(1));
		// Form1_Activated asks through a modal YesToAllDialog, which would block. This timer ticks
		// inside that dialog's loop, answers Yes and stops itself.
		Timer answer = new Timer { Interval = 100 };
		answer.Tick += delegate { foreach (Form f in Application.OpenForms) if (f is YesToAllDialog) { answer.Stop(); f.DialogResult = DialogResult.Yes; return; } };
		answer.Start();
		Call("Form1_Activated", Main, EventArgs.Empty);
		Assert.Equal("-- changed\n", View.Text);
	}

	[Fact]
	public void AutoIndentCopiesThePreviousLinesTabs()
	{
		Open("good.lua");
		View.GotoPos(View.PositionFromLine(6) - 1);
		View.ReplaceSel("\n");
		// 13 is the carriage return character. The handler copies the previous line's indentation,
		// which the test reads as two tabs of three columns each.
		Call("SourceScintillaControl_CharAdded", View, 13);
		Assert.Equal(2, View.GetLineIndentation(6) / 3);
	}

	[Fact]
	public void FindNextPrevAndReplaceAllHonourTheFlags()
	{
		Open("good.lua");
		View.GotoPos(0);
		Set("FindText", "COUNT");
		Set("FindFlags", 0);
		Call("Find_Next", 0);
		Assert.Equal(1, View.LineFromPosition(View.CurrentPos));
		Call("Find_Next", 0);
		Assert.Equal(7, View.LineFromPosition(View.CurrentPos));
		Call("Find_Prev", 0);
		Assert.Equal(1, View.LineFromPosition(View.CurrentPos));

		// match case + whole word: "count" but not "counter"; regex + word start anchors on words
		Main.Replace_Window_Replace_All("count", "total", 0x4 | 0x2);
		Assert.Contains("local total = 0", View.Text);
		Assert.Contains("total = total + 1", View.Text);
		// tw\w+ at a word start matches both uses of twice: the nested declaration and its call.
		Main.Replace_Window_Replace_All(@"tw\w+", "double", 0x00200000 | 0x00100000);
		Assert.Contains("return double(a) + b", View.Text);
		Assert.True(File_Of_View.Is_Modified);
	}

	[Fact]
	public void FindInFilesResultOpensAtItsLine()
	{
		ArrayList entries = new ArrayList();
		Module1.Find_In_Files(Path.Combine(Dir, "sub", "helper.lua"), "help", false, false, false, false, entries);
		Get<TabControl>("OutputTabControl").SelectedTab = Get<TabPage>("FindTabPage");
		ListView list = Get<ListView>("FindListView");
		ListViewItem item = new ListViewItem("helper.lua") { Tag = entries[1] };
		list.Items.Add(item);
		item.Selected = true;
		Call("Open_Find_List_Selected_Item");
		Assert.EndsWith("helper.lua", File_Of_View.File_Name);
		Assert.Equal(1, View.LineFromPosition(View.CurrentPos));
	}

	[Fact]
	public void FindInFilesOptions()
	{
		string file = Path.Combine(Dir, "sub", "helper.lua");
		Func<string, bool, bool, bool, bool, int[]> lines = (text, match_case, whole, start, regex) =>
		{
			ArrayList entries = new ArrayList();
			Module1.Find_In_Files(file, text, match_case, whole, start, regex, entries);
			return Array.ConvertAll(entries.ToArray(), e => ((ShellUtil.FindInFileEntry)e).LineNumber);
		};
		Assert.Equal(new[] { 1, 2, 4 }, lines("help", false, false, false, false));
		Assert.Equal(new[] { 1, 4 }, lines("help", true, false, false, false));
		Assert.Equal(new[] { 2 }, lines("help", false, true, false, false));
		Assert.Equal(new[] { 1, 2 }, lines("help", false, false, true, false));
		Assert.Equal(new[] { 4 }, lines("^-- un", false, false, false, true));
	}

	[Fact]
	public void ParseListsTheErrorAndDoubleClickGoesToIt()
	{
		Open("good.lua");
		Call("Do_Parse");
		ListView errors = Get<ListView>("ParseErrorsListView");
		Assert.Empty(errors.Items);

		// The view and the file model are both given the broken text before parsing.
		View.Text = Bad;
		File_Of_View.Source_Text = Bad;
		Call("Do_Parse");
		Assert.Single(errors.Items);
		Assert.Equal(3, ((ParseErrorClass)errors.Items[0].Tag).Line);
		// While the source fails to parse, no valid breakpoint line is found, so the result is -1.
		Assert.Equal(-1, File_Of_View.Get_Valid_Breakpoint_Line(2));

		View.GotoPos(0);
		errors.Items[0].Selected = true;
		Call("ParseErrorsListView_DoubleClick", errors, EventArgs.Empty);
		Assert.Equal(2, View.LineFromPosition(View.CurrentPos));

		View.Text = Good;
		File_Of_View.Source_Text = Good;
		Call("Do_Parse");
		Assert.Empty(errors.Items);
	}

	[Fact]
	public void ValidBreakpointLinesCoverNestedFunctions()
	{
		Open("good.lua");
		SourceFileClass file = File_Of_View;
		Assert.Equal(2, file.Get_Valid_Breakpoint_Line(1));
		Assert.Equal(4, file.Get_Valid_Breakpoint_Line(3));
		Assert.Equal(6, file.Get_Valid_Breakpoint_Line(6));
		Assert.Equal(12, file.Get_Valid_Breakpoint_Line(11));
		Assert.Equal(12, file.Get_Valid_Breakpoint_Line(40));
	}

	[Fact]
	public void BreakpointsToggleListMoveWithEditsAndDelete()
	{
		Open("good.lua");
		Caret_To_Line(3);
		Call("Toggle_Breakpoint", true);
		ArrayList entries = Get<ArrayList>("BreakpointViewEntries");
		BreakpointClass bp = (BreakpointClass)Assert.Single(entries);
		Assert.Equal(4, bp.Line);
		Assert.Equal("good - Line: 4", Get<ListView>("BreakpointsListView").Items[0].Text);

		Caret_To_Line(8);
		Call("Toggle_Breakpoint", true);
		Assert.Equal(2, entries.Count);

		// two lines typed above both move them
		View.GotoPos(0);
		// Parsing after two lines are inserted at the top shifts the breakpoints from 4 and 8 to 6
		// and 10.
		View.ReplaceSel("\n\n");
		Call("Do_Parse");
		Assert.Equal(new[] { 6, 10 }, new[] { bp.Line, ((BreakpointClass)entries[1]).Line });

		Caret_To_Line(6);
		Call("Toggle_Breakpoint", true);
		Assert.Single(entries);
		Call("DeleteAllBreakpointsMenuItem_Click", Main, EventArgs.Empty);
		Assert.Empty(entries);
		// Delete all clears both the list and the file's own breakpoint count.
		Assert.Equal(0, File_Of_View.Breakpoint_Count);
	}

	[Fact]
	public void PreferencesAndTabSwitching()
	{
		// After the click, the preferences file in the current folder reads false.
		Call("OneWindowPerSourceFileMI_Click", Main, EventArgs.Empty);
		Assert.False(LuaDebuggerPreferencesClass.Load("LuaDebuggerNETPrefs.xml").OneWindowPerSourceFile);

		Open("good.lua");
		Open("sub/helper.lua");
		TabControl tabs = Get<TabControl>("SourceTabControl");
		Assert.Equal(1, tabs.SelectedIndex);
		// Ctrl+Tab moves the selection from the second tab to the first.
		Call("Form1_KeyDown", Main, new KeyEventArgs(Keys.Tab | Keys.Control));
		Assert.Equal(0, tabs.SelectedIndex);
		Assert.EndsWith("good.lua", File_Of_View.File_Name);
	}
}
