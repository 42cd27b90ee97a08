/*
 * Each public call runs one p4 subcommand on the file's full path, blocking until it ends. The
 * result is true only for exit code 0, and false for any other code or when the process cannot be
 * started.
 */
using System.Diagnostics;

namespace ZenvoTia
{
    /// <summary>
    /// Perforce access for every tool: runs the `p4` command line on one file and reports whether it
    /// exited cleanly.
    /// </summary>
    public class SourceControlClass
    {
        public SourceControlClass()
        {
        }

        public static bool Open_For_Edit(string filename) { return Run_P4("edit", filename); }
        public static bool Add_File(string filename) { return Run_P4("add", filename); }
        public static bool Revert(string filename) { return Run_P4("revert", filename); }

        static bool Run_P4(string command, string filename)
        {
            try
            {
                // The full path is quoted so that paths with spaces reach p4 as one argument.
                ProcessStartInfo info = new ProcessStartInfo("p4", command + " \"" + System.IO.Path.GetFullPath(filename) + "\"");
                info.UseShellExecute = false;
                info.CreateNoWindow = true;
                using (Process p4 = Process.Start(info))
                {
                    // No timeout: the call blocks for as long as p4 runs.
                    p4.WaitForExit();
                    return p4.ExitCode == 0;
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // Process.Start raises Win32Exception when p4 cannot be started, for example when
                // it is not on the PATH; other exceptions still propagate.
                return false;
            }
        }
    }
}
