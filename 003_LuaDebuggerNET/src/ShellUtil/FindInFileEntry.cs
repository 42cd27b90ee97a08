namespace ShellUtil
{
	// FindInFileEntry
	//
	// Utility class for the Find In File functionality.

	internal class FindInFileEntry
	{
		/// <summary>
		/// Holds one search hit: the file, the line's text and its line number.
		/// </summary>
		public string
			FileName;

		public string
			LineText;

		public int
			LineNumber;

		public FindInFileEntry( string filename, string line, int line_number )
		{
			FileName = filename;
			LineText = line;
			LineNumber = line_number;
		}

		public FindInFileEntry()
		{
		}

	}
}
