using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("LuaDebuggerNET.Tests")]

/// <summary>
/// The Lua debugger's module functions (also reached as MainModule): file search, Lua type names,
/// native strings, the file-state and Perforce helpers (which hand on to
/// ZenvoTia.SourceControlClass). The network debugger and Lua state parts are in stubs/LuaNetwork.
/// </summary>
internal static unsafe partial class Module1
{
	public static void Find_All_Files(string directory, string pattern, StringCollection files)
	{
		foreach (string file in Directory.GetFiles(directory, pattern, SearchOption.AllDirectories))
			files.Add(Path.GetFullPath(file));
	}

	// Adds a FindInFileEntry with its 1-based line for every line of the file that matches.
	public static void Find_In_Files(string filename, string find_text, bool match_case, bool whole_word, bool word_start, bool regular_expression, ArrayList entries)
	{
		string pattern = regular_expression ? find_text : Regex.Escape(find_text);
		if (whole_word || word_start) pattern = @"(?<![\w])(?:" + pattern + ")";
		if (whole_word) pattern += @"(?![\w])";
		Regex regex = new Regex(pattern, match_case ? RegexOptions.None : RegexOptions.IgnoreCase);
		string[] lines = File.ReadAllLines(filename);
		for (int i = 0; i < lines.Length; ++i)
			if (regex.IsMatch(lines[i]))
				entries.Add(new ShellUtil.FindInFileEntry(filename, lines[i], i + 1));
	}

	private static readonly string[] LuaTypeNames = { "no value", "nil", "boolean", "userdata", "number", "string", "table", "function", "userdata", "thread" };

	public static string LuaTypeToString(int type)
	{
		return (type >= -1 && type < LuaTypeNames.Length - 1) ? LuaTypeNames[type + 1] : "unknown";
	}

	public static void* @new(uint size) { return (void*)Marshal.AllocHGlobal((int)size); }
	public static void delete(void* p) { Marshal.FreeHGlobal((IntPtr)p); }
	public static sbyte* Encode_ASCII(string text) { return (sbyte*)Marshal.StringToHGlobalAnsi(text); }

	public static bool luadNET_IsLocalReadOnly(string filename)
	{
		return (File.GetAttributes(filename) & FileAttributes.ReadOnly) != 0;
	}

	public static void Source_Control_Edit_File(string filename)
	{
		ZenvoTia.SourceControlClass.Open_For_Edit(filename);
	}

	// True when the edit did not take, that is the file is still read-only.
	public static bool Source_Control_Check_For_Success(string filename)
	{
		return luadNET_IsLocalReadOnly(filename);
	}
}
