// Stand-in for the wire format between the native Lua network debugger and the game: one message a
// line, its fields split by tabs, with backslash escapes for tab, newline, return and backslash.
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

internal static class Wire
{
	public static string Line(params object[] fields)
	{
		return string.Join("\t", fields.Select(f => Regex.Replace(System.Convert.ToString(f, CultureInfo.InvariantCulture), "[\\\\\t\n\r]", m => m.Value == "\t" ? "\\t" : m.Value == "\n" ? "\\n" : m.Value == "\r" ? "\\r" : "\\\\"))) + "\n";
	}

	public static string[] Fields(string line)
	{
		return line.Split('\t').Select(f => Regex.Replace(f, @"\\(.)", m => m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "r" ? "\r" : m.Groups[1].Value)).ToArray();
	}
}
