using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

public unsafe partial class EmitterFileClass
{
    public string Name { get; set; }

    /// <summary>
    /// Opens a saved emitter. The file's read-only attribute decides ReadOnly.
    /// </summary>
    public EmitterFileClass(string filename) : this()
    {
        try {
            Name = alPGParticleEmitter.Load(EmitterVar, LightFieldSourceVar, filename);
        } catch {
            Clean_Up();
            throw;
        }
        FilenameVar = filename;
        FileReadOnlyVar = (File.GetAttributes(filename) & FileAttributes.ReadOnly) != 0;
        ModifiedVar = false;
        NewFileVar = false;
    }

    /// <summary>
    /// Writes the emitter to filename, which becomes its file. Returns false if it cannot be
    /// written.
    /// </summary>
    [return: MarshalAsAttribute(UnmanagedType.U1)]
    public bool Save_As(string filename)
    {
        try {
            alPGParticleEmitter.Save(EmitterVar, LightFieldSourceVar, Name, filename);
        } catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) {
            MessageBox.Show(e.Message, "Save failed");
            return false;
        }
        FilenameVar = filename;
        FileReadOnlyVar = false;
        ModifiedVar = false;
        NewFileVar = false;
        return true;
    }
}

public unsafe partial class PlugInWrapperClass
{
    /// <summary>
    /// The plug-in is not owned, so it is only let go.
    /// </summary>
    protected virtual void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
    {
        PlugInVar = null;
    }
}

internal partial class Module1
{
    internal static string Name_Only(string filename, bool keep_extension)
    {
        string name = filename.Substring(filename.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
        return keep_extension ? name : Path.GetFileNameWithoutExtension(name);
    }

    internal static bool P4_Edit(string filename)
    {
        return ZenvoTia.SourceControlClass.Open_For_Edit(filename);
    }
}
