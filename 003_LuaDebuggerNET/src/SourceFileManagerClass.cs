using Microsoft.Win32;

internal class SourceFileManagerClass
{
	private System.Windows.Forms.Form
		MainWindow;

	/// <summary>
	/// Keyed by the filename string exactly as given, with ordinal case-sensitive comparison. Two
	/// spellings of one path give two entries.
	/// </summary>
	private System.Collections.Hashtable
		SourceFiles;

	private string
			ExecutableDirectory;

	//////////////////////////////////////////////////////////////////////////////
	//
	// Con/Des-Structors
	

	// SourceFileManagerClass Constructor
	public SourceFileManagerClass( string executable_directory, System.Windows.Forms.Form main_window )	
	{
		ExecutableDirectory = executable_directory;
		MainWindow = main_window;
		SourceFiles = new System.Collections.Hashtable();
	}


	//////////////////////////////////////////////////////////////////////////////
	//
	// Public SourceFileManager Member Functions

	// Get a source file object
	public SourceFileClass Get_File( string filename )
	{
		SourceFileClass
			file = (SourceFileClass)SourceFiles[filename];

		if( file == null )
		{
			file = new SourceFileClass( ExecutableDirectory, filename, MainWindow );

			// A failed load is not cached, so the next Get_File for that name tries to load it
			// again.
			if( file.Load() )
			{
				SourceFiles.Add( filename, file );
			}
			else
			{
				return null;
			}
		}

		return file;
	}

	// Find a source file object
	public SourceFileClass Find_File( string filename )
	{
		return (SourceFileClass)SourceFiles[filename];
	}


	// Check to see if the given files have been modified outside the editor

	public System.Collections.ArrayList Check_For_Externally_Modified_Files()
	{
		System.Collections.ArrayList
			files = new System.Collections.ArrayList();

		System.Collections.IDictionaryEnumerator
			it;

		SourceFileClass
			file;

		it = SourceFiles.GetEnumerator();

		if( it.MoveNext() )
		{
			do{

				file = (SourceFileClass)it.Value;

				// Each check also refreshes that file's read-only flag.
				if( file.File_Modified_Outside_Editor() )
					files.Add( file );

			} while( it.MoveNext() );
		}

		return files;
	}


	// Check to see if any openned file has been modified. Used to check if a debug is about
	// to be started so we don't debug on an old version of the code.

	public bool Check_For_Modified_Files()
	{
		System.Collections.IDictionaryEnumerator
			it;

		it = SourceFiles.GetEnumerator();

		if( it.MoveNext() )
		{
			do{

				if( ((SourceFileClass)it.Value).Is_Modified )
				{
					return true;
				}

			} while( it.MoveNext() );
		}

		return false;
	}


	// Save all openned files
	public void Save_All()
	{
		System.Collections.IDictionaryEnumerator
			it;

		it = SourceFiles.GetEnumerator();

		if( it.MoveNext() )
		{
			do{

				SourceFileClass
					file = (SourceFileClass)it.Value;

				if( file.Is_Modified )
				{
					// A read-only file only shows a message and stays modified. The loop carries
					// on with the next file.
					file.Save( file.File_Name );
				}

			} while( it.MoveNext() );
		}
	}
}
