// Stand-in for ScintillaNET's configuration classes and enums (Scintilla.Configuration,
// Scintilla.Enums): the editor settings file read in its plainest form, a font per language.
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace Scintilla.Configuration
{
	[XmlRoot("Scintilla")]
	public class Scintilla
	{
		[XmlElement("Language")] public Language[] Languages;
	}

	public class Language
	{
		[XmlAttribute("name")] public string Name;
		[XmlAttribute("font")] public string Font;
		[XmlAttribute("size")] public float Size;
	}

	public class ConfigurationUtility
	{
		private Assembly Owner;

		public ConfigurationUtility(Assembly owner) { Owner = owner; }

		// The file is looked for beside the program that owns this utility.
		public object LoadConfiguration(string filename)
		{
			using (StreamReader reader = new StreamReader(Path.Combine(Path.GetDirectoryName(new System.Uri(Owner.CodeBase).LocalPath), filename)))
				return new XmlSerializer(typeof(Scintilla)).Deserialize(reader);
		}
	}
}

namespace Scintilla.Enums
{
	public enum MarginType { Symbol = 0, Number = 1 }
	public enum MarkerSymbol { Circle = 0, Arrow = 2 }
}
