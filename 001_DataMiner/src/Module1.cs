using System;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The DataMiner's module functions: its start, the file-state and Perforce helpers (which hand on
/// to ZenvoTia.SourceControlClass) and the millisecond clock its callers wait on.
/// </summary>
internal static class Module1
{
	[STAThread]
	static void Main()
	{
		Application.EnableVisualStyles();
		Application.Run(new DataMiner.Form1());
	}

	public static bool Is_File_Read_Only(string filename)
	{
		return (File.GetAttributes(filename) & FileAttributes.ReadOnly) != 0;
	}

	public static bool TCL_FileCheckOut(string filename)
	{
		return ZenvoTia.SourceControlClass.Open_For_Edit(filename);
	}

	public static bool TCL_RevertFile(string filename)
	{
		return ZenvoTia.SourceControlClass.Revert(filename);
	}

	public static int clock()
	{
		return Environment.TickCount;
	}
}
