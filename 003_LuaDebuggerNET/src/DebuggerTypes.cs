/// <summary>
/// What a source tab shows: a plain file, or a script instance in the game with its file.
/// </summary>
public class SourceViewTag
{
	public SourceFileClass SourceFile;
	public LuaScriptTrackerClass ScriptTracker;

	public SourceViewTag() { }
	public SourceViewTag(SourceFileClass source_file) { SourceFile = source_file; }
	public SourceViewTag(LuaScriptTrackerClass script_tracker) { ScriptTracker = script_tracker; SourceFile = script_tracker.SourceFile; }
}

/// <summary>
/// A node of the Files tree: a script (EntryType 0) or a file grouping scripts (EntryType 1).
/// </summary>
public class FileListTag
{
	public int EntryType;
	public SourceFileClass SourceFile;
	public LuaScriptTrackerClass ScriptTracker;

	public FileListTag(LuaScriptTrackerClass script_tracker) { EntryType = 0; ScriptTracker = script_tracker; }
	public FileListTag(SourceFileClass source_file) { EntryType = 1; SourceFile = source_file; }
}

public class CallStackEntry
{
	public string FileName;
	public int LineNumber;
	public string FunctionName;
	public int ScriptID;
	public int ThreadID;
}

/// <summary>
/// A watched variable; Type is the Lua type of its last value, -1 until one arrives.
/// </summary>
public class WatchVariable
{
	public string Name;
	public int Type = -1;

	public WatchVariable(string name) { Name = name; }
}

public class ParseErrorClass
{
	public SourceFileClass SourceFile;
	public int Line;
	public string Message;
}
