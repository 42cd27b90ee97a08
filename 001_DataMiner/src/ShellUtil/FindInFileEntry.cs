/*
 * Plain record of one find-in-file hit: the file name, the matching line's text and its line
 * number.
 */
namespace ShellUtil {
  internal class FindInFileEntry
  {
    public string FileName;
    public string LineText;
    public int LineNumber;

    public FindInFileEntry(string filename, string line, int line_number)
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
