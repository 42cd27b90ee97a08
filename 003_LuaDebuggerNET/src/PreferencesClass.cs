/*
 * Holds the debugger's preference flags and stores them as an XML file through XmlSerializer,
 * alongside the plain record used for one table-member row. Load falls back to defaults when the
 * file is missing or unreadable, and Save reports failures in a message box instead of throwing.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

public class LuaDebuggerPreferencesClass
{
    public bool TimeoutPollingEnabled;
    public bool OneWindowPerSourceFile;
    public bool StepIntoCode;
    public bool HideFutureBreakWarning;
    
    /// <summary>
    /// XmlSerializer needs this parameterless constructor. Its values are the defaults and remain
    /// for any field absent from the file.
    /// </summary>
    public LuaDebuggerPreferencesClass() 
    {
        TimeoutPollingEnabled = true;
        OneWindowPerSourceFile = true;
        StepIntoCode = false;
        HideFutureBreakWarning = false;
    }

    public static LuaDebuggerPreferencesClass Load(string filename)
    {
        StreamReader reader;
        
        if (!File.Exists(filename))
            return new LuaDebuggerPreferencesClass();

        try
        {
            reader = new StreamReader(filename);
            XmlSerializer serializer = 
                new XmlSerializer(typeof(LuaDebuggerPreferencesClass));
            LuaDebuggerPreferencesClass pref = (LuaDebuggerPreferencesClass) 
                serializer.Deserialize(reader);
            reader.Close();

            return pref;
        }
        catch (Exception) 
        {
            // Any read or parse error yields defaults, so a corrupt file only resets the settings.
            return new LuaDebuggerPreferencesClass();
        }
    }

    public void Save(string filename) 
    {
        StreamWriter writer;
        try
        {
            // Overwrites any existing file at filename.
            writer = new StreamWriter(filename);
            XmlSerializer serializer = 
                new XmlSerializer(typeof(LuaDebuggerPreferencesClass));
            serializer.Serialize(writer, this);
            writer.Close();
        }
        catch (Exception e)
        {
            MessageBox.Show(
                    String.Format("Was not able to save preferences file {0}: {1}",
                    filename,e.ToString()), "Error" );
        }
    }
}


public class GCLuaTableMemberClass
{
    /// <summary>
    /// KeyType and ValueType are numeric type codes turned into text by Module1.LuaTypeToString;
    /// KeyValue and ValueString are display text.
    /// </summary>
    public Int32 KeyType;
    public String KeyValue;
    public Int32 ValueType;
    public String ValueString;
}
