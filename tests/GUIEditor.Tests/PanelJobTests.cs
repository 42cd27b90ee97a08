/*
 * Tests the editor's side panels and dialogs: the font library, attaching new Lua scripts,
 * scriptable states and their actions, and the animation panel, bar and sheet. Each dialog is
 * answered by a callback that calls the dialog's handlers in the order a user would trigger them,
 * so that names are validated before OK is pressed. The results are read back from the files
 * written to the temporary folder, from the component model and from the panel's own lists. The
 * animation test also saves the scene so it can check that animated poses do not leak into the
 * saved base pose.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GUIEditor;
using Xunit;
using ZenvoTia.GUI;

public class PanelJobTests
{
    /// <summary>
    /// Returns the first control of type T found anywhere on the form, which is the panel shown for
    /// the current selection.
    /// </summary>
    static T Page<T>(Editor ed) where T : Control { return Editor.All(ed.Form).OfType<T>().First(); }

    [Fact]
    public void Font_library_adds_edits_and_deletes_fonts_and_saves_on_update_and_ok()
    {
        Editor.InTempDir();
        // The library starts empty, so after the dialog it holds only the fonts added here.
        File.WriteAllText("Data/GUI/FontLibrary.bfd", "");
        Editor ed = new Editor();
        // The default scene is closed before the font dialog is opened.
        ed.Click(ed.Form, "FileCloseItem_Click");
        Editor.Answer(d => {
            Editor.Call(d, "AddButton_Click", null, EventArgs.Empty);
            Editor.F<TextBox>(d, "EditName").Text = "Title";
            Editor.Call(d, "EditName_Validated", null, EventArgs.Empty);
            Editor.F<NumericUpDown>(d, "PixelSizeDial").Value = 24;
            Editor.F<CheckBox>(d, "BoldCheck").Checked = true;
            Editor.Call(d, "Render_Preview");
            Editor.Call(d, "UpdateButton_Click", null, EventArgs.Empty);
            // Update writes the library at once, before OK, and the new font comes first.
            Assert.StartsWith("Title|", File.ReadAllText("Data/GUI/FontLibrary.bfd"));
            Editor.Call(d, "AddButton_Click", null, EventArgs.Empty);
            // A second Add then OK leaves two lines in the file.
            Editor.Call(d, "Ok_Click", null, EventArgs.Empty);
        });
        ed.Click(ed.Form, "FileFontsItem_Click");
        string[] lines = File.ReadAllLines("Data/GUI/FontLibrary.bfd");
        Assert.Equal(2, lines.Length);
        // Fields are split on '|': field 2 holds the pixel size 24 and field 3 holds "1" for bold.
        Assert.Contains(lines, l => l.StartsWith("Title|") && l.Split('|')[2] == "24" && l.Split('|')[3] == "1");

        Editor.Answer(d => {
            ListBox list = Editor.F<ListBox>(d, "FontList");
            // The font is found by name rather than by assuming its position in the list.
            list.SelectedIndex = list.Items.Cast<FontClass>().ToList().FindIndex(f => f.Name == "Title");
            Editor.Call(d, "DeleteButton_Click", null, EventArgs.Empty);
            Editor.Call(d, "Ok_Click", null, EventArgs.Empty);
        });
        ed.Click(ed.Form, "FileFontsItem_Click");
        Assert.DoesNotContain(File.ReadAllLines("Data/GUI/FontLibrary.bfd"), l => l.StartsWith("Title|"));
    }

    [Fact]
    public void New_script_copies_the_lua_into_the_script_folder_attaches_it_and_unreferenced_ones_go()
    {
        string dir = Editor.InTempDir();
        // The Lua file sits outside the script folder, so attaching it must copy it in.
        File.WriteAllText("Menu.lua", "function Menu_Enter() end\n");
        Editor ed = new Editor();
        ScriptableClass s = (ScriptableClass)ed.Scriptable(0.1f, 0.1f);
        ScriptablePropertiesPage page = Page<ScriptablePropertiesPage>(ed);
        // The picker gets the Lua file and the next prompt is answered OK.
        Editor.Answer(Editor.Pick(Path.Combine(dir, "Menu.lua")), Editor.Press("OK"));
        ed.Click(page, "NewScriptButton_Click");
        Assert.True(File.Exists("Data/Scripts/GUI/Menu.lua"));
        Assert.Equal(new[] { "Menu" }, s.Get_Script_Names().Cast<string>());
        // The new script is attached as ScriptID 0 and listed under the tree's Scripts node.
        Assert.Equal(0, s.ScriptID);
        Assert.Equal("Menu", ed.Tree.Nodes[1].Nodes[0].Text);
        ComboBox scripts = Editor.F<ComboBox>(page, "ScriptCombo");
        // Choosing entry 0 in the combo detaches the script, setting ScriptID to -1.
        scripts.SelectedIndex = 0;
        Assert.Equal(-1, s.ScriptID);
        // Once no component refers to it, Remove Scripts drops it from the component's script
        // names.
        ed.Click(ed.Window, "EditRemoveScriptsItem_Click");
        Assert.Empty(s.Get_Script_Names());
    }

    [Fact]
    public void States_and_their_actions_are_added_edited_copied_and_removed()
    {
        Editor ed = new Editor();
        ScriptableClass s = (ScriptableClass)ed.Scriptable(0.1f, 0.1f);
        ComponentClass q = ed.Quad(0.5f, 0.5f);
        ed.Select(s);
        ScriptablePropertiesPage page = Page<ScriptablePropertiesPage>(ed);
        // Four action types are added below; the last one is removed again before OK.
        var types = new[] { typeof(SetState), typeof(SetHidden), typeof(RaiseEvent), typeof(PlayAnimation) };
        Editor.Answer(d => {
            Editor.F<TextBox>(d, "EditStateName").Text = "Idle";
            Editor.Call(d, "EditStateName_Validated", null, EventArgs.Empty);
            Editor.Call(d, "NewActionButton_Click", null, EventArgs.Empty);
            // The first action is a Lua call named Idle_Enter, added before an event or source is
            // chosen, so it is stored under "On Enter" with a null source.
            Editor.All(d).OfType<InvokeLuaProperties>().Single().Controls.OfType<TextBox>().Single().Text = "Idle_Enter";
            ListBox events = Editor.F<ListBox>(d, "EventTypeList");
            events.SelectedItem = EngineClass.Events[0];
            TreeView tree = Editor.F<TreeView>(d, "EventSourceTree");
            // Picking the first engine event and quad q as its source makes the following actions
            // belong to that event and source.
            tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == q.Name);
            foreach (Type type in types)
            {
                Editor.Call(d, "NewActionButton_Click", null, EventArgs.Empty);
                Editor.F<ComboBox>(d, "ActionTypeCombo").SelectedItem = type;
            }
            Editor.All(d).OfType<PlayAnimationProperties>().Single().Controls.OfType<TextBox>().ToList().ForEach(t => t.Text = "Fade");
            // Remove drops the PlayAnimation action just added, so only the first three types stay
            // attached to the event.
            Editor.Call(d, "RemoveActionButton_Click", null, EventArgs.Empty);
            Editor.Call(d, "OK_Click", null, EventArgs.Empty);
        });
        ed.Click(page, "NewStateButton_Click");
        StateClass idle = s.Get_State("Idle");
        Assert.Equal("Idle_Enter", ((InvokeLuaFunction)idle.Get_Actions("On Enter", null)[0]).FunctionName);
        Assert.Equal(types.Take(3), idle.Get_Actions(EngineClass.Events[0], q).Cast<object>().Select(a => a.GetType()));

        ListBox states = Editor.F<ListBox>(page, "StatesList");
        // Copying a state adds it under the name Idle_1.
        ed.Click(page, "CopyStateButton_Click");
        Assert.Equal(new[] { "Idle", "Idle_1" }, states.Items.Cast<string>().OrderBy(n => n));
        Editor.F<ComboBox>(page, "InitialStateCombo").SelectedItem = "Idle_1";
        // Picking the initial state sets the component's TargetState.
        Assert.Equal("Idle_1", s.TargetState);
        states.SelectedItem = "Idle_1";
        Editor.Answer(d => {
            Editor.F<TextBox>(d, "EditStateName").Text = "Busy";
            Editor.Call(d, "EditStateName_Validated", null, EventArgs.Empty);
            Editor.Call(d, "OK_Click", null, EventArgs.Empty);
        });
        ed.Click(page, "EditStateButton_Click");
        Assert.Equal(new[] { "Busy", "Idle" }, s.Get_States().Cast<StateClass>().Select(x => x.Name).OrderBy(n => n));
        states.SelectedItem = "Busy";
        Editor.Answer(d => {
            // An empty name with OK does not rename the state; Cancel then closes the dialog and
            // both names stay as they were.
            Editor.F<TextBox>(d, "EditStateName").Text = "";
            Editor.Call(d, "EditStateName_Validated", null, EventArgs.Empty);
            Editor.Call(d, "OK_Click", null, EventArgs.Empty);
            Editor.Call(d, "Cancel_Click", null, EventArgs.Empty);
        });
        ed.Click(page, "EditStateButton_Click");
        Assert.Equal(new[] { "Busy", "Idle" }, s.Get_States().Cast<StateClass>().Select(x => x.Name).OrderBy(n => n));
        states.SelectedItem = "Idle";
        // Removing Idle leaves Busy as the only entry in the list.
        ed.Click(page, "RemoveStateButton_Click");
        Assert.Equal(new[] { "Busy" }, states.Items.Cast<string>());
    }

    [Fact]
    public void Animation_panel_bar_and_sheet_key_play_and_remove()
    {
        Editor ed = new Editor();
        ComponentClass q = ed.Quad(0.1f, 0.1f);
        // The unanimated pose is kept to compare against whenever animation editing is off and in
        // the saved file.
        RectangleF base_pose = q.Bounds;
        AnimationPropertiesPanel panel = Page<AnimationPropertiesPanel>(ed);
        Editor.F<CheckBox>(panel, "EditAnimationCheck").Checked = true;
        ed.Click(panel, "AddAnimationButton_Click");
        // Adding an animation puts the window into animation mode and marks the scene unsaved.
        Assert.True(ed.Window.AnimationMode);
        Assert.False(ed.Window.Saved);

        AnimationBar bar = panel.AnimationBar;
        Editor.F<RadioButton>(panel, "ManualKeyButton").Checked = true;
        bar.AnimationApplication = "Bounds";
        bar.Length = 2;
        // A manual key at time 0 records the current Bounds in an animation 2 long.
        ed.Click(bar, "SetKeyButton_Click");
        bar.FrameTime = 1;
        Editor.F<RadioButton>(panel, "AutoKeyButton").Checked = true;
        // With auto key at time 1, moving by 0.2 records a second Bounds frame.
        ed.Window.Perform_Command(new MoveCommand(new ArrayList { q }, 0.2f, 0, true));
        Assert.Equal(2, q.ActiveAnimation.Get_Frames("Bounds").Length);
        bar.FrameTime = 0.5f;
        // Halfway, at time 0.5, x lies between the keyed 0.1 and 0.3, giving 0.2.
        Assert.Equal(0.2f, q.WorldBounds.X, 3);

        Editor.Call(bar, "PlaybackTimer_Tick", null, EventArgs.Empty);
        // One tick forward shows frame 16; after switching to backwards, two ticks show 14, one
        // frame per tick.
        Assert.Equal(16, (int)Editor.F<NumericUpDown>(bar, "FrameNumberDial").Value);
        ed.Click(bar, "PlayBackwardsItem_Click");
        Editor.Call(bar, "PlaybackTimer_Tick", null, EventArgs.Empty);
        Editor.Call(bar, "PlaybackTimer_Tick", null, EventArgs.Empty);
        Assert.Equal(14, (int)Editor.F<NumericUpDown>(bar, "FrameNumberDial").Value);
        ((QuadClass)q).Rotation = 45;
        Assert.Single(q.ActiveAnimation.Get_Frames("Rotation"));
        // Turning animation editing off restores the base bounds and a rotation of 0.
        Editor.F<CheckBox>(panel, "EditAnimationCheck").Checked = false;
        Editor.Near(base_pose, q.Bounds);
        Assert.Equal(0, ((QuadClass)q).Rotation);
        Editor.InTempDir();
        ed.Window.Filename = "Data/GUI/Menu.bui";
        Editor.Answer(Editor.Press("No"));
        ed.Click(ed.Form, "FileSaveItem_Click");
        SceneClass saved = new SceneClass();
        saved.Load("Data/GUI/Menu.bui");
        // The saved file holds the base pose, not an animated one.
        Editor.Near(base_pose, saved.Find_Component("Menu.Quad_1").Bounds);
        Assert.Equal(0, ((QuadClass)saved.Find_Component("Menu.Quad_1")).Rotation);
        bar.FrameTime = 0;
        ed.Window.Perform_Command(new MoveCommand(new ArrayList { q }, 0.05f, 0, true));
        Editor.F<CheckBox>(panel, "EditAnimationCheck").Checked = true;
        // Re-enabling editing shows base_pose even after the move made at time 0; after re-keying
        // time 0, the midpoint is still 0.2.
        Editor.Near(base_pose, q.Bounds);
        Editor.F<RadioButton>(panel, "ManualKeyButton").Checked = true;
        ed.Click(bar, "SetKeyButton_Click");
        bar.FrameTime = 0.5f;
        Assert.Equal(0.2f, q.WorldBounds.X, 3);
        Editor.F<CheckBox>(panel, "EditAnimationCheck").Checked = false;

        ed.Select(q);
        ed.Form.Create_Animation_Sheet();
        ed.Scene.Add_Animation("Animation_1");
        AnimationSheet sheet = Application.OpenForms.OfType<AnimationSheet>().Single();
        sheet.Populate_Animations_List();
        Editor.Call(sheet, "AnimationSheet_Activated", null, EventArgs.Empty);
        SimpleAnimationBar sheetBar = Editor.All(sheet).OfType<SimpleAnimationBar>().First();
        Assert.Equal("Bounds", sheetBar.AnimationApplication);
        Editor.F<NumericUpDown>(sheet, "CurrentFrameDial").Value = 60;
        // On the sheet, frame 60 shows x = 0.3, the position keyed at time 1.
        Assert.Equal(0.3f, q.WorldBounds.X, 3);
        sheet.Close();

        ed.Select(q);
        panel = Page<AnimationPropertiesPanel>(ed);
        TextBox rename = Editor.F<TextBox>(panel, "EditAnimName");
        // A right mouse-up on the animation list starts the rename; validating and then validated
        // apply the name typed in between.
        Editor.Call(panel, "AnimationList_MouseUp", null, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
        rename.Text = "Slide";
        Editor.Call(panel, "EditAnimName_Validating", null, new System.ComponentModel.CancelEventArgs());
        Editor.Call(panel, "EditAnimName_Validated", null, EventArgs.Empty);
        Assert.Equal("Slide", ((AnimationClass)q.Animations[0]).Name);
        Editor.F<ListBox>(panel, "AnimationList").SelectedIndex = 0;
        // Removing the only animation leaves the component's list empty.
        ed.Click(panel, "RemoveAnimationButton_Click");
        Assert.Empty(q.Animations);
    }
}
