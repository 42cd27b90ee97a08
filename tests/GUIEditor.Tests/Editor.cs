using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GUIEditor;
using Xunit;
using ZenvoTia;
using ZenvoTia.GUI;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A running editor form with a new 800x600 scene, and ways to drive it.</summary>
class Editor
{
    const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
    static Editor() { InitDLLClass.Initialize(); }

    public readonly GUIEditorForm Form = new GUIEditorForm();
    public SceneEditWindow Window { get { return Form.EditorWindow; } }
    public SceneClass Scene { get { return Window.Scene; } }
    public MultiSelectTreeView Tree { get { return F<MultiSelectTreeView>(Form, "SceneTree"); } }

    public Editor()
    {
        Form.Show();
        Call(Form, "Create_New_GUI_Scene", "Menu", 800, 600);
        Application.DoEvents();
    }

    public static T F<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }
    public static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }
    public void Click(object o, string item) { Call(o, item, null, EventArgs.Empty); }
    public void Key(Keys key) { Call(Window, "SceneEditWindow_KeyDown", Window, new KeyEventArgs(key)); }

    /// <summary>Picks a tool on the Tools tab, as its button does.</summary>
    public DrawTool Tool(string button)
    {
        F<RadioButton>(Form, "SelectToolButton").Checked = button == "SelectToolButton";
        F<RadioButton>(Form, button).Checked = true;
        return Window.Tool;
    }

    /// <summary>A drag of the current tool between two points in scene fractions, as the mouse handlers do.</summary>
    public void Drag(float x1, float y1, float x2, float y2)
    {
        RectangleF w = Scene.WorldBounds;
        Func<float, float> X = x => (x - w.X) / w.Width, Y = y => (y - w.Y) / w.Height;
        Window.Tool.Begin(X(x1), Y(y1));
        Window.Tool.Update(X(x2), Y(y2));
        Window.Perform_Command(Window.Tool.End(X(x2), Y(y2)));
    }

    public ComponentClass Draw(string button, RectangleF r)
    {
        Tool(button);
        Drag(r.Left, r.Top, r.Right, r.Bottom);
        return (ComponentClass)Window.Selected[0];
    }

    public ComponentClass Quad(float x, float y, float w = 0.1f, float h = 0.1f) { return Draw("QuadToolButton", new RectangleF(x, y, w, h)); }
    public ComponentClass Scriptable(float x, float y) { return Draw("ScriptableToolButton", new RectangleF(x, y, 0.2f, 0.2f)); }
    public void Select(params ComponentClass[] c) { Window.Selected = new ArrayList(c); }
    public TreeNode Node(ComponentClass c) { return Form.Find_Node(c, Tree.Nodes); }

    public static void Near(RectangleF expected, RectangleF actual)
    {
        Assert.True(Math.Abs(expected.X - actual.X) < 1e-4 && Math.Abs(expected.Y - actual.Y) < 1e-4 &&
            Math.Abs(expected.Width - actual.Width) < 1e-4 && Math.Abs(expected.Height - actual.Height) < 1e-4, expected + " != " + actual);
    }

    /// <summary>Answers the next modal dialogs, one after another, as each is shown.</summary>
    public static void Answer(params Action<Form>[] answers)
    {
        int next = 0;
        Timer timer = new Timer { Interval = 50 };
        Form last = null;
        timer.Tick += delegate {
            Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && f != last);
            if (modal == null) return;
            last = modal;
            if (++next == answers.Length) timer.Stop();
            answers[next - 1](modal);
        };
        timer.Start();
    }

    public static System.Collections.Generic.IEnumerable<Control> All(Control c) { return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x))); }
    /// <summary>Presses a dialog's button (message boxes included) by its text.</summary>
    public static Action<Form> Press(string text) { return d => All(d).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick(); }
    /// <summary>Types a path into a file dialog and accepts it.</summary>
    public static Action<Form> Pick(string path)
    {
        return d => { All(d).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            All(d).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open").PerformClick(); };
    }

    /// <summary>Runs in a new empty working folder (Data/GUI, GUIBACKUP and the settings file are relative to it).</summary>
    public static string InTempDir()
    {
        string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "guied_" + Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(dir, "Data/GUI"));
        Environment.CurrentDirectory = dir;
        return dir;
    }
}
