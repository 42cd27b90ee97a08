using System;

public class LuaScriptTrackerClass
{
		// Variables
	public string
			FileName;


	// Code we have loaded
	public SourceFileClass
			SourceFile;		
		
	public int
			ScriptID;

	public bool
			Attached;


	// Code we will load when we break
	public bool
			IsSubordinate;

	public System.Collections.ArrayList
			Subordinates;


	// Breakpoints on this tracker
	public System.Collections.ArrayList
			Breakpoints;

		// public Functions
	public LuaScriptTrackerClass()
	{
		FileName = null;
		SourceFile = null;
		// -1 is the value used for a script with no ID.
		ScriptID = -1;
		Attached = false;

		IsSubordinate = false;
		Subordinates = null;

		Breakpoints = new System.Collections.ArrayList();
	}

	public void Add_Subordinate( string file_name )
	{
		// Created on first use. Until then it stays null, not empty.
		if( Subordinates == null )
			Subordinates = new System.Collections.ArrayList();

		int
			i = 0;

		if( Subordinates.Count != 0 )
		{
			do{

				LuaScriptTrackerClass
					existing = (LuaScriptTrackerClass)Subordinates[i];

				// Matching is by exact, case-sensitive file name, so a name seen again adds no
				// second tracker.
				if( existing.FileName.Equals( file_name ) )
				{
					return;				// We've got the script already
				}

				i++;
			} while( i < Subordinates.Count );
		}

		// Add this as a subordinate to be requested when we break
		LuaScriptTrackerClass
			t = new LuaScriptTrackerClass();

		t.FileName = file_name;
		// The subordinate shares its parent's ScriptID and is marked attached. Its SourceFile
		// stays null.
		t.ScriptID = ScriptID;
		t.Attached = true;
		t.IsSubordinate = true;

		Subordinates.Add( t );
	}

	// Get the breakpoint on a given line, null if no breakpoint
	public BreakpointClass Get_Breakpoint( int line )
	{
		int
			i = 0;

		if( Breakpoints.Count > 0 )
		{
			BreakpointClass
				bp;

			do{
				bp = (BreakpointClass)Breakpoints[i];

				if( bp.Line == line )
				{
					return bp;
				}

				i++;
			} while( i < Breakpoints.Count );
		}

		return null;
	}

	public void Add_Breakpoint( BreakpointClass bp )
	{
		Breakpoints.Add( bp );
	}

	public void Remove_Breakpoint( BreakpointClass bp )
	{
		// Disconnect runs before the breakpoint is dropped from the list.
		bp.Disconnect();
		Breakpoints.Remove( bp );
	}
}
