using MainModule = Module1;
using System;

/// <summary>
/// A breakpoint is either global (no tracker, reference ID -1) or owned by a script tracker, whose
/// ScriptID is sent as the reference ID. A ConnectionID of -1 means no debug connection, so nothing
/// is sent to the native debugger.
/// </summary>
public class BreakpointClass {
	public bool GlobalBreakpoint;		// Is this a global breakpoint (true) or a tracker breakpoint (false)
	public SourceFileClass SourceFile;	// The source file this breakpoint is associated
	public LuaScriptTrackerClass
				ScriptTracker;			// The Tracker that owns this breakpoint

	public int Line;					// The line number of the breakpoint in the target file
	public int	ModifiedLine;			// The line number of the breakpoint in the target file
										// after local modifications (not including line insertions/deletions belows us)
	public int	ConnectionID;			// The ID of the connection this breakpoint is connected

	// Global Breakpoint Constructor
	public BreakpointClass(	SourceFileClass source_file,
							int line, int connection_id )
	{
		GlobalBreakpoint = true;

		SourceFile = source_file;
		ScriptTracker = null;

		Line = line;
		ModifiedLine = line;

		ConnectionID = connection_id;

		// Without a connection the breakpoint is only recorded locally. Resend can push it later.
		if( connection_id != -1 )
		{
			unsafe
			{
				{
					sbyte* name;

					// The native call needs an ANSI copy of the file name in unmanaged memory. It
					// is freed straight after the call, so the native side must not keep the
					// pointer.
					System.IntPtr tmp_name = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( SourceFile.File_Name );
					name = (sbyte*)tmp_name.ToPointer();
					MainModule.luadNET_AddBreakpoint( MainModule.DebuggerHandle, ConnectionID, -1, -1, name, line, 0 );

					// We must free the memory holding this string now as we are passing native pointers to it around
					System.IntPtr tmp = new System.IntPtr( name );
					System.Runtime.InteropServices.Marshal.FreeHGlobal( tmp );
				}
			}
		}
	}

	// Tracker Breakpoint Constructor
	public BreakpointClass(	LuaScriptTrackerClass script_tracker,
							int line, int connection_id )
	{
		GlobalBreakpoint = false;
		
		SourceFile = script_tracker.SourceFile;
		ScriptTracker = script_tracker;

		Line = line;
		ModifiedLine = line;

		ConnectionID = connection_id;

		if( connection_id != -1 )
		{
			unsafe
			{
				{
					sbyte* name;

					System.IntPtr tmp_name = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( SourceFile.File_Name );
					name = (sbyte*)tmp_name.ToPointer();
					MainModule.luadNET_AddBreakpoint( MainModule.DebuggerHandle, ConnectionID, script_tracker.ScriptID, -1, name, line, 0 );

					// We must free the memory holding this string now as we are passing native pointers to it around
					System.IntPtr tmp = new System.IntPtr( name );
					System.Runtime.InteropServices.Marshal.FreeHGlobal( tmp );
				}
			}
		}
	}


	// Re-Send this Breakpoint to a new connection
	public void Resend( int connection_id )
	{
		int referenceId;

		ConnectionID = connection_id;

		unsafe
		{
			{
				sbyte* name;

				System.IntPtr tmp_name = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( SourceFile.File_Name );
				name = (sbyte*)tmp_name.ToPointer();

				// Global breakpoints have no ScriptTracker, so -1 is used instead of reading it.
				if( GlobalBreakpoint )	{ referenceId = -1; }
				else					{ referenceId = ScriptTracker.ScriptID; }

				// Resend does not check for -1, so the caller must pass a live connection.
				MainModule.luadNET_AddBreakpoint( MainModule.DebuggerHandle, ConnectionID, referenceId, -1, name, Line, 0 );
				
				// We must free the memory holding this string now as we are passing native pointers to it around
				System.IntPtr tmp = new System.IntPtr( name );
				System.Runtime.InteropServices.Marshal.FreeHGlobal( tmp );
			}
		}
	}

	// Change the line number of the breakpoint
	public void Change_Line( int connection_id, int new_line )
	{
		// The remove goes to the stored connection and the add goes to the connection passed in.
		if( ConnectionID != -1 || connection_id != -1 )
		{
			unsafe
			{
				{
					sbyte* name;

					System.IntPtr tmp_name = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( SourceFile.File_Name );
					name = (sbyte*)tmp_name.ToPointer();

					int referenceId;
					if( GlobalBreakpoint )	{ referenceId = -1; }
					else					{ referenceId = ScriptTracker.ScriptID; }
					
					// Remove before add, and use the old Line for the remove. Line is only
					// overwritten after the native calls, so that order must be kept.
					if( ConnectionID != -1 )
						MainModule.luadNET_RemoveBreakpoint( MainModule.DebuggerHandle, ConnectionID, referenceId, -1, name, Line );

					if( GlobalBreakpoint )	{ referenceId = -1; }
					else					{ referenceId = ScriptTracker.ScriptID; }

					if( connection_id != -1 )
						MainModule.luadNET_AddBreakpoint( MainModule.DebuggerHandle, connection_id, referenceId, -1, name, new_line, 0 );

					// We must free the memory holding this string now as we are passing native pointers to it around
					System.IntPtr tmp = new System.IntPtr( name );
					System.Runtime.InteropServices.Marshal.FreeHGlobal( tmp );
				}
			}
		}

		// Always update the breakpoint line number
		ConnectionID = connection_id;
		Line = new_line;
		ModifiedLine = new_line;
	}


	// Cut the connection with the debugger. Called just before removed this breakpoint
	public unsafe void Disconnect()
	{
		// The native breakpoint is removed only while the connection is live, not broken and has
		// not hit a breakpoint. In every other case the caller's local removal is all that
		// happens.
		if( MainModule.DebuggerHandle != null )
		{
			if( ConnectionID != -1 && !MainModule.luadNET_IsBroken( MainModule.DebuggerHandle, ConnectionID ) && !MainModule.luadNET_HasBreakpointBeenHit( MainModule.DebuggerHandle, ConnectionID ) )
			{
				unsafe
				{
					{
						sbyte* name;

						System.IntPtr tmp_name = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( SourceFile.File_Name );
						name = (sbyte*)tmp_name.ToPointer();

						if( !GlobalBreakpoint )
						{
							MainModule.luadNET_RemoveBreakpoint( MainModule.DebuggerHandle, ConnectionID, ScriptTracker.ScriptID, -1, name, Line );
						}
						else
						{
							MainModule.luadNET_RemoveBreakpoint( MainModule.DebuggerHandle, ConnectionID, -1, -1, name, Line );
						}
					
						// We must free the memory holding this string now as we are passing native pointers to it around
						System.IntPtr tmp = new System.IntPtr( name ); System.Runtime.InteropServices.Marshal.FreeHGlobal( tmp );
					}
				}
			}
		}
	}
}
