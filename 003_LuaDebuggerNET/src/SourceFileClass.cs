using MainModule = Module1;
using System;

public partial class SourceFileClass
{
	// Private Member Variables

	private System.Windows.Forms.Form MainWindow;

	private string	ExecutableDirectory;
	private string	Filename;
	/// <summary>
	/// Null until Load succeeds. Accept_Edited_Text calls Equals on it, so it must not be called
	/// before a successful Load.
	/// </summary>
	private string	SourceText;						// The modified source text
	private string	UnmodifiedSourceText;			// The unmodified source text - used for 'Revert'
	private bool	ReadOnly;
	private bool	RefusedCheckOutProp;	// Set if this file is read only, and has been refused to check out, do not
											// ask again

	private System.Collections.ArrayList
					Breakpoints;

	/// <summary>
	/// Set on Load, Save and Reset_Modified_Outside_Editor. Any other write time counts as an
	/// outside edit.
	/// </summary>
	private System.DateTime				// Used to track if the file has been modified outside the editor
					LastWriteTime;

	private bool	Modified;


	/// <summary>
	/// Must be sorted ascending, because Get_Valid_Breakpoint_Line binary-searches it.
	/// </summary>
	private int[] ValidCodeLines;
	private int ValidCodeLineEntries;


	//////////////////////////////////////////////////////////////////////////////
	//
	// Con/Des-Structors
	

	// SourceFileClass Constructor
	public	SourceFileClass
		(	string executable_directory
		,	string filename
		,	System.Windows.Forms.Form main_window
		)
	{
		MainWindow = main_window;

		ExecutableDirectory = executable_directory;
		Filename = filename;
		SourceText = null;
		// Treated as read-only until Load asks the native side for the real status.
		ReadOnly = true;
		RefusedCheckOutProp = false;
		Modified = false;

		ValidCodeLines = null;
		ValidCodeLineEntries = 0;

		Breakpoints = new System.Collections.ArrayList();
	}


	//////////////////////////////////////////////////////////////////////////////
	//
	// Getters / Setters
	

	public bool Read_Only
	{
		get	{ return ReadOnly ; }
		set	{ ReadOnly = value ; }
	}
	
	public string Source_Text
	{
		get	{ return SourceText ; }
		set	{ SourceText = value ; }
	}

	public bool Is_Modified
	{
		get	{ return Modified ; }
		set	{ Modified = value ; }
	}

	public bool RefusedCheckOut
	{
		get	{ return RefusedCheckOutProp ; }
		set	{ RefusedCheckOutProp = value ; }
	}

	public string File_Name
	{
		get { return Filename ; }
	}

	public int Breakpoint_Count
	{
		get	{ return Breakpoints.Count ; }
	}

	[System.Runtime.CompilerServices.IndexerName("Breakpoint")]
	public BreakpointClass this[ int i ]
	{
		get { return (BreakpointClass)Breakpoints[i] ; }
	}


	//////////////////////////////////////////////////////////////////////////////
	//
	// Member Functions

	// Add a global breakpoint to this file
	public void Add_Global_Breakpoint( BreakpointClass bp )
	{
		Breakpoints.Add( bp );
	}

	// Remove a global breakpoint to this file
	public void Remove_Global_Breakpoint( BreakpointClass bp )
	{
		// Disconnect runs first, while the breakpoint still carries its connection and line.
		bp.Disconnect();
		Breakpoints.Remove( bp );
	}


	// Search the source for a valid breakpoint line given an invalid line
	public int Get_Valid_Breakpoint_Line( int line )
	{
		// No valid code lines are known, so the caller gets -1 rather than a line.
		if( ValidCodeLineEntries == 0 )
		{
			return -1;
		}

		// Search the list for the given line
		int
			first	= 0,
			last	= ValidCodeLineEntries - 1;

		// Do a binary search if we find the exact line
		int[]
			cl = ValidCodeLines;

		// If the line is larger than the last line, we assume the last line is the match
		// (tho this should have been caught before we got here)
		if( line >= cl[last] )								
		{
			return cl[last];
		}

		// If the line is less than (or equal) the first line, we return the first line
		if( line <= cl[0] )
		{
			return cl[0];
		}

		// Otherwise we are inbetween the first and last lines
		while( first <= last )								
		{														
			int t = ((last-first)/2)+first;
			
			if( cl[t] == line )								
			{													
				return line;								
			}												
			
			if( line < cl[t] )								
				last = t - 1;								
			else											
				first = t + 1;								
		}														

		return cl[first];
	}




	// Accept the text the user has edited the source file with
	public bool Accept_Edited_Text( string new_text )
	{
		// The first accepted change after a load or save stores the text it replaces. Revert
		// therefore restores the text from the last load or save.
		if( !SourceText.Equals( new_text ) )
		{
			if( !Modified )
				UnmodifiedSourceText = SourceText;
			Modified = true;
			SourceText = new_text;

			return true;
		}

		return false;
	}

	// Revert the edited file to the unmodified version
	public void Revert_Text()
	{
		if( Modified )
		{
			SourceText = UnmodifiedSourceText;
			UnmodifiedSourceText = null;
			Modified = false;
		}
	}

	// Has this source file been modified outside the editor?
	public bool File_Modified_Outside_Editor()
	{
		// Filename is resolved against the executable directory. This changes the current
		// directory for the whole process.
		System.IO.Directory.SetCurrentDirectory( ExecutableDirectory );
		DateTime current_time = System.IO.File.GetLastWriteTime( Filename );

		// Side effect: each check also refreshes the read-only flag.
		ReadOnly = MainModule.luadNET_IsLocalReadOnly( Filename );

		return current_time != LastWriteTime;
	}


	// Find a global breakpoint on a line. Returns null if no breakpoint
	public BreakpointClass Get_Global_Breakpoint( int line )
	{
		int
			i = 0;

		if( Breakpoints.Count > 0 )
		{
			BreakpointClass
				bp;

			do{
				bp = (BreakpointClass)Breakpoints[i];

				// Matches on Line, not ModifiedLine, and returns the first match.
				if( bp.Line == line )
				{
					return bp;
				}

				i++;
			} while( i < Breakpoints.Count );
		}

		return null;
	}

	public void Save( string filename )
	{
		System.IO.StreamWriter
			writer;

		try{

			System.IO.Directory.SetCurrentDirectory( ExecutableDirectory );

			// A file cached as read-only is asked again before refusing, because it may have
			// become writable since it was loaded.
			if( ReadOnly && string.Compare( filename, Filename, true ) == 0 )
			{
				ReadOnly = MainModule.luadNET_IsLocalReadOnly( Filename );
				
				if( ReadOnly )
				{
					System.Windows.Forms.MessageBox.Show( "This file is 'Read Only', Open for Edit from Perforce or save a copy to another filename." );
					return;
				}
			}

			// On any exception a message is shown and Modified stays set, so the file still counts
			// as unsaved.
			writer = new System.IO.StreamWriter( filename );
			writer.Write( SourceText );
			writer.Close();

			Modified = false;
			LastWriteTime = System.IO.File.GetLastWriteTime( filename );
		}
		catch( Exception e )
		{
			System.Windows.Forms.MessageBox.Show( string.Format( "Couldn't write Lua file \"{0}\". Error {1}", filename, e.ToString() ), "Error..." );
		}
	}

	// Load the source file in from the local file system
	public bool Load()
	{
		System.IO.StreamReader
			stream;

		try{

			string		// The entire file text
				text;

			System.IO.Directory.SetCurrentDirectory( ExecutableDirectory );

			stream = new System.IO.StreamReader( Filename );

			text = stream.ReadToEnd();
			SourceText = text;

			stream.Close();

			ReadOnly = MainModule.luadNET_IsLocalReadOnly( Filename );
			LastWriteTime = System.IO.File.GetLastWriteTime( Filename );
			Modified = false;
		}
		catch( Exception e )
		{
			System.Windows.Forms.MessageBox.Show( string.Format( "Couldn't open Lua file \"{0}\". Error {1}", Filename, e.ToString() ), "Error..." );
			return false;
		}

		// Parse errors do not fail the load. The file stays open and true is still returned. False
		// is returned only when the file could not be read.
		if( !Load_Debug_Lines() )
		{
			System.Windows.Forms.MessageBox.Show( string.Format( "There are parse errors in file {0}. Check Parse Errors window. Breakpoints cannot be modified until errors are fixed.", Filename ), "Error..." );
		}

		return true;	// We have successfully loaded
	}

	public void Reset_Modified_Outside_Editor()
	{
		System.IO.Directory.SetCurrentDirectory( ExecutableDirectory );
		DateTime current_time = System.IO.File.GetLastWriteTime( Filename );
		LastWriteTime = current_time;
	}

	//////////////////////////////////////////////////////////////////////////////
	//
	// Private SourceFile Member Functions

	// Called when we load a file and parse its lua errors
	unsafe private void Report_Lua_Parse_Error( lua_State* L )
	{
		ParseErrorClass
			error;

		int
			i,
			count;

		LuaDebuggerNET.Form1
			mw = (LuaDebuggerNET.Form1)MainWindow;

		char[] numb_len = ":".ToCharArray();

		sbyte*
			lua_error;

		count = MainModule.lua_gettop( L );

		for( i=1; i<=count; i++ )
		{
			// Grab this instance off the stack
			lua_error = MainModule.lua_tolstring( L, i, null );

			if( lua_error != null )
			{
				// Split into at most three parts so colons inside the message stay in it. For
				// "a.lua:12:bad token" the parts are "a.lua", "12" and "bad token". The second
				// part must be a number.
				string[]
					entries = (new string( lua_error )).Split( numb_len, 3 );

				error = new ParseErrorClass();

				error.SourceFile = this;
				error.Line       = Convert.ToInt32( entries[1] );
				error.Message    = entries[2];

				mw.Report_Parse_Error( error );
			}
		}
	}
}
