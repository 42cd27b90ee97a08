/*
 * Drives the particle editor's main form and its pickers in-process to check key editing,
 * settings, saving and the simulation window. The Ui helpers reach private fields and handlers by
 * reflection, fake held modifier keys in the X11 driver's key table, turn graph coordinates into
 * mouse events and answer modal dialogs from a timer, so a handler that opens a dialog can be
 * called synchronously. Emitter data is read through pointers into the emitter's group, particle
 * plug-ins and parameters, and several checks read raw fields at fixed byte offsets. Parallel runs
 * are turned off because the tests share keyboard state, the cursor and temporary files.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ParticleEditor;
using Xunit;
using ZedGraph;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static unsafe class Ui
{
    const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

    public static T F<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }
    /// <summary>
    /// GetMethod looks up by name alone, so a name with overloads makes it throw instead of
    /// choosing one.
    /// </summary>
    public static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }

    /// <summary>
    /// Walks from the form's emitter to particle 0 of its group, then to that particle's plug-in
    /// number plug_in and to the parameter at index in its list.
    /// </summary>
    public static ParameterClass* Parameter(Form1 form, int plug_in, int index)
    {
        alPGParticle* particle = alPGParticleGroup.Get_Particle(alPGParticleEmitter.GetGroup(form.EmitterFile.Emitter), 0);
        return ParameterListClass.Get(Module1.GetPluginParameters(alPGParticle.Get_PlugIn(particle, plug_in)), index);
    }

    /// <summary>
    /// Showing the form and pumping the queue once creates its controls before a test touches them.
    /// </summary>
    public static Form1 Start()
    {
        Form1 form = new Form1();
        form.Show();
        Application.DoEvents();
        return form;
    }

    // Holds modifier keys as the X11 driver records them from key events
    public static void Hold(Keys keys)
    {
        // GetType returns null where this driver type is absent, and the chained call then throws,
        // so these helpers need the X11 backend.
        object keyboard = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        byte[] state = F<byte[]>(keyboard, "key_state_table");
        // Each of the three entries gets the pressed bit when its matching modifier is in keys and
        // is cleared otherwise, so Hold(Keys.None) releases all three.
        state[16] = (byte)((keys & Keys.Shift) != 0 ? 0x80 : 0);
        state[17] = (byte)((keys & Keys.Control) != 0 ? 0x80 : 0);
        state[18] = (byte)((keys & Keys.Alt) != 0 ? 0x80 : 0);
    }

    // Answers the next modal window (dialog or message box) once it is shown
    public static void Answer(Func<Form, DialogResult> answer)
    {
        // A WinForms timer only ticks while a message loop runs. The nested loop of ShowDialog
        // pumps it, so the answer arrives while the handler that opened the dialog is still
        // blocked.
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += delegate {
            Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
            if (modal == null) return;
            // The timer is stopped before answering, so each call handles one modal window. A test
            // that expects a second dialog calls Answer again.
            timer.Stop();
            // Setting DialogResult on a modal form closes it, and ShowDialog returns that value.
            modal.DialogResult = answer(modal);
        };
        timer.Start();
    }

    public static MouseEventArgs At(ZedGraphControl graph, double x, double y)
    {
        // GeneralTransform maps a point in axis units to pane pixels. These are rounded to the
        // integer position that MouseEventArgs takes.
        PointF p = graph.GraphPane.GeneralTransform(x, y, CoordType.AxisXYScale);
        return new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(p.X), (int)Math.Round(p.Y), 0);
    }

    // Mouse down (with the keys held), and for a drag the moves and the release, through the window's handlers
    public static void Mouse(PlugInGraphWindow window, string kind, ZedGraphControl graph, Keys keys, double x, double y, params double[] to)
    {
        // Modifiers are held only during mouse-down, where the tests use them to add, edit or
        // remove keys. They are released before any move, so a drag carries no modifiers.
        Hold(keys);
        Call(window, kind + "_MouseDownEvent", graph, At(graph, x, y));
        Hold(Keys.None);
        // With no target point this is a click. Otherwise to[0] and to[1] give the point where the
        // mouse moves and is released.
        if (to.Length == 0) return;
        Call(window, kind + "_MouseMoveEvent", graph, At(graph, to[0], to[1]));
        Call(window, kind + "_MouseUpEvent", graph, At(graph, to[0], to[1]));
    }

    /// <summary>
    /// Single throws unless there is exactly one graph besides the main graph, so this suits a form
    /// showing one strip parameter.
    /// </summary>
    public static ZedGraphControl Strip(Form1 form) { return form.GraphWindow.Controls.OfType<ZedGraphControl>().Single(g => g != form.GraphWindow.MainGraph); }
    public static float[] Times(ParameterClass* p) { return Enumerable.Range(0, ParameterClass.Key_Count(p)).Select(i => ParameterClass.Get_Key(p, i)->Time).ToArray(); }

    public static string Tga(int size)
    {
        // Every call writes the same file name, so each call replaces the previous image.
        string file = Path.Combine(Path.GetTempPath(), "pe_uv.tga");
        // An 18-byte TGA header followed by three bytes per pixel, for example 18 + 12288 bytes
        // when size is 64.
        byte[] tga = new byte[18 + size * size * 3];
        // In the TGA header, image type 2 is uncompressed true colour, bytes 12 and 14 are the low
        // bytes of width and height, and byte 16 is 24 bits per pixel. The size must therefore
        // stay below 256.
        tga[2] = 2; tga[12] = (byte)size; tga[14] = (byte)size; tga[16] = 24;
        // Bottom-left origin: the file's first rows, the image's bottom half, are blue; the top half red
        for (int i = 0; i < size * size; i++) tga[18 + i * 3 + (i < size * size / 2 ? 0 : 2)] = 255;
        File.WriteAllBytes(file, tga);
        return file;
    }
}

public unsafe class JobTests
{
    [Fact]
    public void A_Read_Only_Emitter_Asks_To_Be_Opened_For_Edit_Before_A_Change()
    {
        string file = Path.Combine(Path.GetTempPath(), "pe_read_only.alo");
        // A file left read-only by an earlier run would block Save_File_As, so the attribute is
        // cleared first.
        if (File.Exists(file)) File.SetAttributes(file, FileAttributes.Normal);
        using (Form1 form = Ui.Start())
        {
            Assert.True(form.Save_File_As(file));
            File.SetAttributes(file, FileAttributes.ReadOnly);
            Assert.True(form.Open_File(file));
            Assert.EndsWith("(Read Only)", form.Text);
            // A raw float at a fixed offset in the emitter's group. It is edited by the fourth
            // up-down box of the first settings panel and starts at 1.
            float* start = (float*)((byte*)alPGParticleEmitter.GetGroup(form.EmitterFile.Emitter) + 820);
            Func<NumericUpDown> box = () => form.SettingsFlow.Controls[0].Controls.OfType<NumericUpDown>().ElementAt(3);

            // Refusing to open the file for edit must undo the change: the emitter keeps 1, the
            // box shows 1 again and the file stays read-only.
            Ui.Answer(f => DialogResult.No);
            box().Value = 2;
            Application.DoEvents();
            Assert.Equal(1f, *start);
            Assert.Equal(1m, box().Value);
            Assert.True(form.EmitterFile.ReadOnly);

            // Accepting clears the read-only attribute on disk and lets the edit through. The file
            // can then be saved, which clears the modified flag.
            Ui.Answer(f => DialogResult.Yes);
            box().Value = 2;
            Assert.Equal(2f, *start);
            Assert.False(form.EmitterFile.ReadOnly);
            Assert.Equal(FileAttributes.Normal, File.GetAttributes(file) & (FileAttributes.ReadOnly | FileAttributes.Normal));
            Assert.True(form.Save_File());
            Assert.False(form.EmitterFile.Modified);
        }
        File.Delete(file);
    }

    [Fact]
    public void Scalar_Keys_Are_Added_Dragged_And_Removed_In_The_Graph()
    {
        using (Form1 form = Ui.Start())
        {
            // Parameter 0 of plug-in 1 starts with two keys, at times 0 and 1, as the final
            // assertion shows.
            ParameterClass* speed = Ui.Parameter(form, 1, 0);
            form.Show_Parameter(speed);
            ZedGraphControl graph = form.GraphWindow.MainGraph;
            // Cleared so the assertion below shows that adding a key alone marks the file
            // modified.
            form.EmitterFile.Modified = false;

            // A Ctrl-click at time 0.5 and value 10 adds a key, which becomes index 1 between the
            // two existing keys.
            Ui.Mouse(form.GraphWindow, "KeyFrameGraph", graph, Keys.Control, 0.5, 10);
            Assert.Equal(3, ParameterClass.Key_Count(speed));
            Assert.Equal(0.5f, ParameterClass.Get_Key(speed, 1)->Time, 2);
            Assert.Equal(10, ParameterClass.Get_Key(speed, 1)->Value.x, 0);
            Assert.True(form.EmitterFile.Modified);

            // Space pressed and let go before the first move leaves the key where the mouse is
            Ui.Hold(Keys.None);
            Ui.Call(form.GraphWindow, "KeyFrameGraph_MouseDownEvent", graph, Ui.At(graph, 0.5, 10));
            Ui.Call(form.GraphWindow, "KeyFrameGraph_KeyDownEvent", graph, new KeyEventArgs(Keys.Space));
            Ui.Call(form.GraphWindow, "KeyFrameGraph_KeyUpEvent", graph, new KeyEventArgs(Keys.Space));
            Ui.Call(form.GraphWindow, "KeyFrameGraph_MouseMoveEvent", graph, Ui.At(graph, 0.5, 10));
            Ui.Call(form.GraphWindow, "KeyFrameGraph_MouseUpEvent", graph, Ui.At(graph, 0.5, 10));
            Assert.Equal(10, ParameterClass.Get_Key(speed, 1)->Value.x, 0);

            // This time Space stays down through the move, and the key's time follows the mouse to
            // 0.7 while its curve stays selected.
            Ui.Call(form.GraphWindow, "KeyFrameGraph_MouseDownEvent", graph, Ui.At(graph, 0.5, 10));
            Ui.Call(form.GraphWindow, "KeyFrameGraph_KeyDownEvent", graph, new KeyEventArgs(Keys.Space));
            Ui.Call(form.GraphWindow, "KeyFrameGraph_MouseMoveEvent", graph, Ui.At(graph, 0.7, 20));
            Ui.Call(form.GraphWindow, "KeyFrameGraph_MouseUpEvent", graph, Ui.At(graph, 0.7, 20));
            Assert.Equal(0.7f, ParameterClass.Get_Key(speed, 1)->Time, 1);
            Assert.Equal(0f, ParameterClass.Get_Key(speed, 1)->Value.x);
            Assert.Same(graph.GraphPane.CurveList[0], form.GraphWindow.SelectedCurve);

            // Ctrl+Shift on a key's own time removes it, leaving only the two end keys.
            Ui.Mouse(form.GraphWindow, "KeyFrameGraph", graph, Keys.Control | Keys.Shift, ParameterClass.Get_Key(speed, 1)->Time, 0);
            Assert.Equal(new[] { 0f, 1f }, Ui.Times(speed));
        }
    }

    [Fact]
    public void RGBA_Keys_Are_Added_With_The_Interpolated_Colour_Edited_Moved_And_Removed()
    {
        using (Form1 form = Ui.Start())
        {
            ParameterClass* color = Ui.Parameter(form, 3, 0);
            form.Show_Parameter(color);
            ZedGraphControl strip = Ui.Strip(form);
            float alpha = -1;
            // The picker opens on the colour interpolated at the click, and its alpha is recorded
            // as 0.75 a quarter of the way along. Zeroing green and blue leaves a red key.
            Ui.Answer(f => { RGBAColorPicker p = (RGBAColorPicker)f; alpha = p.A; p.G = 0; p.B = 0; return DialogResult.OK; });
            Ui.Mouse(form.GraphWindow, "RGBAGraphControl", strip, Keys.Control, 0.25, 0);
            Assert.Equal(0.75f, alpha, 2);
            Vector4 key = ParameterClass.Get_Key(color, 1)->Value;
            Assert.Equal(new[] { 1f, 0f, 0f }, new[] { key.x, key.y, key.z });
            Assert.True(form.EmitterFile.Modified);

            float red = -1;
            Ui.Answer(f => { RGBAColorPicker p = (RGBAColorPicker)f; red = p.R; p.A = 1; return DialogResult.OK; });
            // Alt-click on an existing key reopens the picker on that key's colour, here the red
            // of 1 set above, and writes back the new alpha of 1.
            Ui.Mouse(form.GraphWindow, "RGBAGraphControl", strip, Keys.Alt, 0.25, 0);
            Assert.Equal(1f, red);
            Assert.Equal(1f, ParameterClass.Get_Key(color, 1)->Value.w);

            // With no modifier and a target point, the key is dragged from 0.25 to 0.6 and keeps
            // its colour.
            Ui.Mouse(form.GraphWindow, "RGBAGraphControl", strip, Keys.None, 0.25, 0, 0.6, 0);
            Assert.Equal(0.6f, ParameterClass.Get_Key(color, 1)->Time, 1);
            Assert.Equal(1f, ParameterClass.Get_Key(color, 1)->Value.x);

            Ui.Mouse(form.GraphWindow, "RGBAGraphControl", strip, Keys.Control | Keys.Shift, ParameterClass.Get_Key(color, 1)->Time, 0);
            Assert.Equal(new[] { 0f, 1f }, Ui.Times(color));
        }
    }

    [Fact]
    public void UV_Keys_Take_A_Cell_Of_The_Strip_Texture_In_The_Picker()
    {
        using (Form1 form = Ui.Start())
        {
            ParameterClass* uv = Ui.Parameter(form, 3, 2);
            form.Show_Parameter(uv);
            ZedGraphControl strip = Ui.Strip(form);
            // The strip's linked control carries the texture file and image that the UV picker
            // opens.
            ControlTagClass tag = (ControlTagClass)((ControlTagClass)strip.Tag).LinkedControl.Tag;
            // With no texture picked the picker loads the placeholder shipped beside the exe
            using (TextureUVPickerDialog d = new TextureUVPickerDialog(AppDomain.CurrentDomain.BaseDirectory, null, new PEUtilClass()))
                Assert.Equal(16, Ui.F<Image>(d, "CurrentImage").Width);
            // A 64-pixel image replaces the 16-pixel placeholder so that cells can be checked
            // against known sizes.
            tag.TextureFile = Ui.Tga(64);
            tag.Texture = new PEUtilClass().Load_Texture(tag.TextureFile);
            Assert.Equal(64, tag.Texture.Width);

            // A new key starts at u and v 0 with du and dv 1, which is the whole texture.
            Ui.Mouse(form.GraphWindow, "UVDUVGraphControl", strip, Keys.Control, 0.5, 0);
            Assert.Equal(new Vector4 { z = 1, w = 1 }, ParameterClass.Get_Key(uv, 1)->Value);

            string name = null;
            Ui.Answer(f => {
                Panel texture = Ui.F<Panel>(f, "TexturePanel");
                name = Ui.F<System.Windows.Forms.Label>(f, "TextureNameTextBox").Text;
                // The click handler reads the cursor, so the cursor is placed over the panel
                // first. With cells an eighth wide, 5/16 across falls in the cell starting at
                // 0.25, and 3/16 down in the one starting at 0.125, as asserted below.
                Cursor.Position = texture.PointToScreen(new Point(texture.Width * 5 / 16, texture.Height * 3 / 16));
                Ui.Call(f, "TexturePanel_Click", texture, EventArgs.Empty);
                return DialogResult.OK;
            });
            Ui.Mouse(form.GraphWindow, "UVDUVGraphControl", strip, Keys.Alt, 0.5, 0);
            Assert.Equal("pe_uv.tga", name);
            Assert.Equal(new Vector4 { x = 0.25f, y = 0.125f, z = 0.125f, w = 0.125f }, ParameterClass.Get_Key(uv, 1)->Value);
            // The pixel checks confirm the bottom-left origin of the TGA: row 8 from the top is
            // red and the last row is blue.
            Assert.Equal(Color.Red.ToArgb(), tag.Texture.GetPixel(16, 8).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), tag.Texture.GetPixel(16, 63).ToArgb());
        }
    }

    [Fact]
    public void The_Vector_Picker_Sets_The_Shape_Direction()
    {
        using (Form1 form = Ui.Start())
        {
            // The Direction button sits on the first parameter control of the first plug-in panel.
            Button direction = ((PlugInParameterPanel)form.PlugInFlow.Controls[0]).ParameterControls[0].Controls.OfType<Button>().Single(b => b.Text.StartsWith("Direction"));
            string[] texts = null;
            int[] sliders = null;
            Ui.Answer(f => {
                // Direction 90 with altitude 0 is expected to give a vector along y. The text
                // boxes show it to three decimal places, with X just off zero.
                Ui.F<NumericUpDown>(f, "DirectionUpDown").Value = 90;
                Ui.F<NumericUpDown>(f, "AltitudeUpDown").Value = 0;
                texts = new[] { "XTextBox", "YTextBox", "ZTextBox" }.Select(t => Ui.F<TextBox>(f, t).Text).ToArray();
                sliders = new[] { "DirectionSlider", "AltitudeSlider" }.Select(t => Ui.F<TrackBar>(f, t).Value).ToArray();
                return DialogResult.OK;
            });
            direction.PerformClick();
            Assert.Equal(new[] { "-0.009", "1.000", "0.000" }, texts);
            // For the 90 typed, the direction slider reads between 270 and 271, while the altitude
            // slider reads 90 for an altitude of 0.
            Assert.InRange(sliders[0], 270, 271);
            Assert.Equal(90, sliders[1]);
            Vector3 v;
            // The stored direction is read back from shape parameter 1 of plug-in 0, the parameter
            // that the button edits.
            Module1.GetShapeDirection((ShapeParameterClass*)Ui.Parameter(form, 0, 1), &v);
            Assert.Equal(1f, v.y, 3);
            Assert.Equal(0f, v.z, 3);
            Assert.True(form.EmitterFile.Modified);
        }
    }

    [Fact]
    public void Group_Light_Field_And_Shape_Settings_Change_The_Emitter_And_Are_Saved()
    {
        string file = Path.Combine(Path.GetTempPath(), "pe_settings.alo");
        using (Form1 form = Ui.Start())
        {
            // Edits the fifth up-down of the first settings panel, the only combo box of the
            // second panel, and the shape combo of the first plug-in's first parameter control.
            form.SettingsFlow.Controls[0].Controls.OfType<NumericUpDown>().ElementAt(4).Value = 3.5m;
            form.SettingsFlow.Controls[1].Controls.OfType<ComboBox>().Single().SelectedIndex = 2;
            ((PlugInParameterPanel)form.PlugInFlow.Controls[0]).ParameterControls[0].Controls.OfType<ComboBox>().Single().SelectedIndex = 3;
            Assert.True(form.EmitterFile.Modified);
            Assert.True(form.Save_File_As(file));
            // New_File clears the editor, so the checks after reopening pass only if the values
            // were read from the saved file.
            form.New_File();
            Assert.True(form.Open_File(file));
            // The values are read back at raw offsets in the group and in the light-field source,
            // and shape index 3 reads back as a sphere.
            Assert.Equal(3.5f, *(float*)((byte*)alPGParticleEmitter.GetGroup(form.EmitterFile.Emitter) + 824));
            Assert.Equal(2, *(int*)((byte*)form.EmitterFile.LightFieldSource + 204));
            Assert.Equal(ShapeParameterClass.ShapeType.Sphere, Module1.GetShapeType((ShapeParameterClass*)Ui.Parameter(form, 0, 1)));
            Assert.Equal(3.5m, form.SettingsFlow.Controls[0].Controls.OfType<NumericUpDown>().ElementAt(4).Value);
        }
        File.Delete(file);
    }

    [Fact]
    public void The_Simulation_Window_Drives_The_Stand_In_Simulation()
    {
        using (Form1 form = Ui.Start())
        {
            SimulationWindow sim = form.SimWindow;
            alPGParticleEmitter* emitter = form.EmitterFile.Emitter;
            // Steps are run directly, so the test does not wait on the simulation timer.
            Action<int> steps = n => { for (int i = 0; i < n; i++) form.Simulation_Step(); };
            System.Windows.Forms.Label runtime = Ui.F<System.Windows.Forms.Label>(sim, "RuntimeLabel");

            Ui.F<Button>(sim, "PlayButton").PerformClick();
            steps(4);
            // Each step adds 50 to Runtime, and the label shows 200 as 00:00:20. One single step
            // while paused brings it to 250, shown as 00:00:25 with the paused mark.
            Assert.Equal(200, sim.Runtime);
            Assert.Equal("Runtime: 00:00:20", runtime.Text);
            Ui.F<Button>(sim, "PauseButton").PerformClick();
            Ui.F<Button>(sim, "SingleStepButton").PerformClick();
            Assert.Equal("Runtime: 00:00:25 (Paused)", runtime.Text);

            Ui.F<CheckBox>(sim, "RestartIntervalCheckBox").Checked = true;
            // Turning on the restart interval resets Runtime to 0. Without restarts, 30 steps of
            // 50 would reach 1500, so the range shows that the emitter restarted.
            Ui.F<NumericUpDown>(sim, "RestartIntervalUpDown").Value = 1;
            Assert.Equal(0, sim.Runtime);
            steps(30);
            Assert.InRange(sim.Runtime, 400, 600);
            Ui.F<CheckBox>(sim, "RestartIntervalCheckBox").Checked = false;

            Ui.F<CheckBox>(sim, "RemoveEmitterCheckBox").Checked = true;
            // With removal set at 1, 30 steps remove the emitter, and restart on zero particles
            // brings it back within one step.
            Ui.F<NumericUpDown>(sim, "RemoveEmitterTimeUpDown").Value = 1;
            steps(30);
            Assert.True(alPGParticleEmitter.Is_Removed(emitter));
            Ui.F<CheckBox>(sim, "RestartOnZeroParticlesCheckBox").Checked = true;
            steps(1);
            Assert.False(alPGParticleEmitter.Is_Removed(emitter));
            Ui.F<CheckBox>(sim, "RemoveEmitterCheckBox").Checked = false;

            // Hiding by default takes effect at once, and the pulse button shows the emitter only
            // while it is held down.
            Ui.F<CheckBox>(sim, "HideEmitterByDefaultCheckBox").Checked = true;
            Assert.True(alPGParticleEmitter.Is_Hidden(emitter));
            Ui.Call(sim, "Hide_Emitter_Pulse_Button_Down", null, null);
            Assert.False(alPGParticleEmitter.Is_Hidden(emitter));
            Ui.Call(sim, "Hide_Emitter_Pulse_Button_Up", null, null);
            Assert.True(alPGParticleEmitter.Is_Hidden(emitter));

            Ui.F<CheckBox>(sim, "MotionActiveCheckBox").Checked = true;
            steps(3);
            Assert.NotEqual(0f, alPGParticleEmitter.Get_Position(emitter).x);

            // The energy slider maps 50 to 0.5 in a raw emitter field, and reset puts that field
            // back to 1.
            Ui.F<TrackBar>(sim, "DynamicSettingsEnergyTrackBar").Value = 50;
            Assert.Equal(0.5f, *(float*)((byte*)emitter + 32));
            Ui.F<Button>(sim, "ResetDynamicSettingsButton").PerformClick();
            Assert.Equal(1f, *(float*)((byte*)emitter + 32));

            Ui.F<CheckBox>(sim, "SleepSimulationCheckBox").Checked = true;
            Assert.True(alPGParticleEmitter.Is_Sleep_Simulation(emitter));
            steps(25);
            Assert.Equal("Sleep", Ui.F<System.Windows.Forms.Label>(sim, "AwakeStateLabel").Text);

            // Stop shows Stopped and rewinds the emitter's time to 0.
            Ui.F<Button>(sim, "StopButton").PerformClick();
            Assert.Equal("Stopped", runtime.Text);
            Assert.Equal(0f, alPGParticleEmitter.Get_Time(emitter));
        }
    }
}

public unsafe class RuleTests
{
    [Fact]
    public void Added_Strips_Are_Stacked_Below_Each_Other()
    {
        using (Form1 form = Ui.Start())
        {
            // Each strip gets its keys, as Show_Parameter gives them
            new ParameterKeyData(form.EmitterFile, Ui.Parameter(form, 3, 0), form.GraphWindow.Add_RGBA_Graph("a").GraphPane, Color.Blue);
            new ParameterKeyData(form.EmitterFile, Ui.Parameter(form, 3, 2), form.GraphWindow.Add_UVDUV_Graph("b").GraphPane, Color.Blue);
            new ParameterKeyData(form.EmitterFile, Ui.Parameter(form, 3, 0), form.GraphWindow.Add_RGBA_Graph("c").GraphPane, Color.Blue);
            Application.DoEvents();
            // Seven controls at left 60 are expected, and each must start at or below the bottom
            // of the one before it.
            Control[] stacked = Ui.F<System.Collections.ArrayList>(form.GraphWindow, "AddedControls").Cast<Control>().Where(c => c.Left == 60).ToArray();
            Assert.Equal(7, stacked.Length);
            for (int i = 1; i < stacked.Length; i++)
                Assert.True(stacked[i].Top >= stacked[i - 1].Bottom, stacked[i - 1].Name + " overlaps the next strip");
        }
    }

    [Fact]
    public void Keys_Are_Written_In_X_Order_And_Drags_Keep_X_In_0_To_1()
    {
        using (Form1 form = Ui.Start())
        {
            ParameterClass* gravity = Ui.Parameter(form, 1, 1);
            form.Show_Parameter(gravity);
            ZedGraphControl graph = form.GraphWindow.MainGraph;
            ParameterKeyData keys = (ParameterKeyData)graph.GraphPane.CurveList[0].Tag;
            // Points appended out of order must be sorted before Update_Parameter writes them,
            // giving times 0, 0.2, 0.9 and 1.
            keys.GraphPoints.Add(0.9, 5);
            keys.GraphPoints.Add(0.2, 3);
            keys.Sort_Points();
            keys.Update_Parameter();
            Assert.Equal(new[] { 0f, 0.2f, 0.9f, 1f }, Ui.Times(gravity));

            // Drags past either end are clamped: 0.9 dragged to 1.5 ends at 1, and 0.2 dragged to
            // -0.5 ends at 0. Times are rounded to three places before comparing.
            Ui.Mouse(form.GraphWindow, "KeyFrameGraph", graph, Keys.None, 0.9, 5, 1.5, 5);
            Ui.Mouse(form.GraphWindow, "KeyFrameGraph", graph, Keys.None, 0.2, 3, -0.5, 3);
            Assert.Equal(new[] { 0f, 0f, 1f, 1f }, Ui.Times(gravity).Select(t => (float)Math.Round(t, 3)));
        }
    }

    [Fact]
    public void RGBA_Interpolation_Runs_From_The_First_Colour_To_The_Second()
    {
        RGBAWrapperClass c = new RGBAWrapperClass();
        // At t 0.25 each channel moves a quarter of the way. For example, blue is 0.2 + 0.25 ×
        // (0.6 − 0.2) = 0.3, and alpha is 1 − 0.25 = 0.75.
        c.Lerp(new RGBAWrapperClass(0, 1, 0.2f, 1), new RGBAWrapperClass(1, 0, 0.6f, 0), 0.25f);
        Assert.Equal(new[] { 0.25, 0.75, 0.3, 0.75 }, new[] { c.r, c.g, c.b, c.a }.Select(v => Math.Round(v, 4)));
    }

    [Fact]
    public void RGB_And_HSV_Controls_Follow_Each_Other()
    {
        using (RGBAColorPicker p = new RGBAColorPicker())
        {
            TrackBar hue = Ui.F<TrackBar>(p, "HueSlider");
            // Black must give value 0, and cyan gives hue 180 with full saturation and value.
            p.R = 0; p.G = 0; p.B = 0;
            Assert.Equal(0f, Ui.F<float>(p, "Value"));
            p.R = 0; p.G = 1; p.B = 1;
            Assert.Equal(180, hue.Value);
            Assert.Equal(new[] { 1f, 1f }, new[] { Ui.F<float>(p, "Saturation"), Ui.F<float>(p, "Value") });
            hue.Value = 240;
            Assert.Equal(new[] { 0f, 1f, 0f }, new[] { p.R, p.G, p.B });
            p.R = 0.5f; p.G = 0.5f; p.B = 0.5f;
            Assert.Equal(300, hue.Value);
            Assert.Equal(0f, Ui.F<float>(p, "Saturation"));
        }
    }

    [Fact]
    public void A_Click_On_The_Texture_Picks_A_Grid_Cell_Or_With_No_Grid_The_Whole_Texture()
    {
        using (TextureUVPickerDialog d = new TextureUVPickerDialog(".", Ui.Tga(64), new PEUtilClass()))
        {
            d.Show();
            Application.DoEvents();
            Panel t = Ui.F<Panel>(d, "TexturePanel");
            ComboBox grid = Ui.F<ComboBox>(d, "GridSizeComboBox");
            Action<int, int> click = (x, y) => { Cursor.Position = t.PointToScreen(new Point(x, y)); Ui.Call(d, "TexturePanel_Click", t, EventArgs.Empty); };
            // The grid list starts at index 3, giving cells an eighth of the texture, so the
            // bottom-right pixel lands in the cell at 0.875 on both axes.
            Assert.Equal(3, grid.SelectedIndex);
            // In slotted mode, the added slot also takes the picked cell.
            d.Slotted = true;
            Ui.F<Button>(d, "AddSlotButton").PerformClick();
            click(t.Width - 1, t.Height - 1);
            Assert.Equal(new[] { 0.875f, 0.875f, 0.125f, 0.125f }, new[] { d.U, d.V, d.DU, d.DV });
            TextureUVPickerDialog.TexCoord slot = (TextureUVPickerDialog.TexCoord)d.Slots[0];
            Assert.Equal(new[] { 0.875f, 0.875f, 0.125f, 0.125f }, new[] { slot.u, slot.v, slot.du, slot.dv });
            // With grid index 0, a click anywhere picks the whole texture.
            grid.SelectedIndex = 0;
            click(t.Width / 2, t.Height / 2);
            Assert.Equal(new[] { 0f, 0f, 1f, 1f }, new[] { d.U, d.V, d.DU, d.DV });
        }
    }

    delegate Point Projection(Vector3* v);

    /// <summary>
    /// Project takes a Vector3 pointer, which MethodInfo.Invoke cannot pass as written. The private
    /// method is therefore bound to a delegate of the same signature and called with the address of
    /// the local copy.
    /// </summary>
    static Point Project(VectorPicker picker, Vector3 v)
    {
        MethodInfo project = typeof(VectorPicker).GetMethod("Project", BindingFlags.NonPublic | BindingFlags.Instance);
        return ((Projection)Delegate.CreateDelegate(typeof(Projection), picker, project))(&v);
    }

    [Fact]
    public void The_Vector_Is_Projected_With_Z_Up_And_Y_At_Half_Scale()
    {
        using (VectorPicker p = new VectorPicker())
        {
            Panel panel = Ui.F<Panel>(p, "VectorPanel");
            float cx = panel.Width / 2f, cy = panel.Height / 2f;
            // z = -1 lands 100 pixels below the centre because z points up, x = 1 lands 100 to the
            // right, and y = 1 lands 50 up, half the scale of the other axes.
            Assert.Equal(new Point((int)cx, (int)(cy + 100)), Project(p, new Vector3 { z = -1 }));
            Assert.Equal(new Point((int)(cx + 100), (int)cy), Project(p, new Vector3 { x = 1 }));
            Assert.Equal(new Point((int)cx, (int)(cy - 50)), Project(p, new Vector3 { y = 1 }));
            Vector3 v = new Vector3 { y = -2 }, w;
            // A vector of length 2 is read back as the unit vector, rounded to four places.
            p.set_Vector(&v);
            p.get_Vector(&w);
            Assert.Equal(new[] { 0.0, -1.0, 0.0 }, new[] { w.x, w.y, w.z }.Select(c => Math.Round(c, 4)));
        }
    }
}
