// Stand-in for the engine's font library file (not here): Data/GUI/FontLibrary.bfd, one font a line,
// "Name|Typeface|PixelSize|Bold|Italic|Outline|DropShadow|ColorARGB|HighlightARGB". The engine's own
// Default_Font comes first and is not written. Compiled into ZenvoTia, since it builds FontClass wrappers.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using ZenvoTia.GUI;

internal static unsafe class FontLibrary
{
    internal static void Load(string path)
    {
        Clear();
        FontClass default_font = new FontClass();
        default_font.Name = "Default_Font";
        Add(default_font);
        path = path.Replace('\\', '/');
        if (!File.Exists(path)) return;
        foreach (string line in File.ReadAllLines(path))
        {
            string[] f = line.Split('|');
            if (f.Length < 9) continue;
            FontClass font = new FontClass();
            font.Name = f[0];
            font.TypefaceName = f[1];
            font.PixelSize = int.Parse(f[2]);
            font.Bold = f[3] == "1";
            font.Italic = f[4] == "1";
            font.Outline = f[5] == "1";
            font.DropShadow = (FontClass.DropShadowType)int.Parse(f[6]);
            font.Color = Color.FromArgb(int.Parse(f[7], NumberStyles.HexNumber));
            font.HighlightColor = Color.FromArgb(int.Parse(f[8], NumberStyles.HexNumber));
            Add(font);
        }
    }

    static void Add(FontClass font)
    {
        Native.AddRef(font.Get_Font());
        Native.FontLibrary.Add((IntPtr)font.Get_Font());
        font.Dispose();
    }

    internal static void Clear()
    {
        foreach (IntPtr font in Native.FontLibrary) Native.Release((void*)font);
        Native.FontLibrary.Clear();
    }

    internal static ArrayList Get_Fonts()
    {
        ArrayList fonts = new ArrayList();
        foreach (IntPtr font in Native.FontLibrary) fonts.Add(new FontClass((GUIFontClass*)font));
        return fonts;
    }

    internal static void Set_Fonts(ArrayList fonts, string path)
    {
        IntPtr default_font = Native.FontLibrary.Count > 0 ? Native.FontLibrary[0] : IntPtr.Zero;
        if (default_font != IntPtr.Zero) Native.AddRef((void*)default_font);
        Clear();
        if (default_font != IntPtr.Zero) Native.FontLibrary.Add(default_font);
        StringWriter file = new StringWriter();
        foreach (FontClass font in fonts)
        {
            if (font.Name == "Default_Font") continue;
            Native.AddRef(font.Get_Font());
            Native.FontLibrary.Add((IntPtr)font.Get_Font());
            file.WriteLine(string.Join("|", font.Name, font.TypefaceName, font.PixelSize, font.Bold ? 1 : 0, font.Italic ? 1 : 0, font.Outline ? 1 : 0,
                (int)font.DropShadow, font.Color.ToArgb().ToString("X8"), font.HighlightColor.ToArgb().ToString("X8")));
        }
        Directory.CreateDirectory(Path.GetDirectoryName(path.Replace('\\', '/')));
        File.WriteAllText(path.Replace('\\', '/'), file.ToString());
    }
}
