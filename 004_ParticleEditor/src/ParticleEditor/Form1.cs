/*
 * Runs the particle editor's main window. It holds one EmitterFileClass at a time, builds editing
 * controls for the first particle's plug-ins and for the group and light field source, and drives
 * the simulation window with a 50 ms timer. Every control edit goes through Change, which first
 * asks the file to become modifiable, then applies the edit to the native data and marks the file
 * modified; when that is refused, the controls are rebuilt from the emitter. Switching files goes
 * through Set_Emitter_File, which disposes the old file, rebuilds the controls and pushes the
 * simulation window's current settings onto the new emitter. New, Open and closing all pass
 * through Save_Prompt first, so a cancelled or failed save stops them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZedGraph;

namespace ParticleEditor
{
    /// <summary>
    /// Main window: the emitter file, its plug-ins with their parameters, and the group and
    /// light-field-source settings. The graph and simulation windows belong to it.
    /// </summary>
    public unsafe class Form1 : Form
    {
        /// <summary>
        /// The file whose native emitter and light field source all controls and simulation calls
        /// read and write; it is replaced only through Set_Emitter_File.
        /// </summary>
        internal EmitterFileClass EmitterFile;
        internal PlugInGraphWindow GraphWindow;
        internal SimulationWindow SimWindow;
        internal FlowLayoutPanel PlugInFlow, SettingsFlow;
        private PEUtilClass PEUtil = new PEUtilClass();
        private Timer SimulationTimer = new Timer();
        /// <summary>
        /// Simulated time advanced per step; it also sets the timer interval, 0.05 * 1000 = 50 ms,
        /// so playback runs at about real time.
        /// </summary>
        private const float StepSeconds = 0.05f;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }

        public Form1()
        {
            Text = "Particle Editor";
            ClientSize = new Size(560, 720);
            StartPosition = FormStartPosition.Manual;
            Location = new Point(0, 0);

            PlugInFlow = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 270, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            SettingsFlow = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            Controls.Add(SettingsFlow);
            Controls.Add(PlugInFlow);

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add(new ToolStripMenuItem("&New", null, delegate { New_File(); }, Keys.Control | Keys.N));
            file.DropDownItems.Add(new ToolStripMenuItem("&Open...", null, Open_Clicked, Keys.Control | Keys.O));
            file.DropDownItems.Add(new ToolStripMenuItem("&Save", null, delegate { Save_File(); }, Keys.Control | Keys.S));
            file.DropDownItems.Add(new ToolStripMenuItem("Save &As...", null, delegate { Save_File_As(); }));
            file.DropDownItems.Add(new ToolStripMenuItem("E&xit", null, delegate { Close(); }));
            menu.Items.Add(file);
            Controls.Add(menu);
            MainMenuStrip = menu;

            GraphWindow = new PlugInGraphWindow(this, Application.StartupPath, PEUtil);
            SimWindow = new SimulationWindow();
            // Play only starts the timer; Tick skips steps while Paused, so Pause toggles without
            // stopping the timer, and Single Step forces Paused on and then runs exactly one step
            // by hand.
            SimWindow.PlayButtonClicked += delegate { SimWindow.Playing = true; SimWindow.Paused = false; SimulationTimer.Start(); };
            // Stop halts the timer before restarting, so no tick can step the emitter between the
            // restart and Playing being cleared.
            SimWindow.StopButtonClicked += delegate { SimulationTimer.Stop(); Restart_Simulation(); SimWindow.Playing = false; };
            SimWindow.PauseButtonClicked += delegate { SimWindow.Paused = !SimWindow.Paused; };
            SimWindow.SingleStepButtonClicked += delegate { SimWindow.Paused = true; SimWindow.Playing = true; Simulation_Step(); };
            SimWindow.RestartParametersChanged += delegate { Restart_Simulation(); };
            SimWindow.RemoveEmitterParametersChanged += delegate { Restart_Simulation(); };
            SimWindow.HideEmitterParametersChanged += Hide_Emitter_Changed;
            SimWindow.HideEmitterPulse += Hide_Emitter_Changed;
            // A change to the motion settings puts the emitter back at the origin; while motion is
            // active, the next step moves it onto the new path.
            SimWindow.MotionSimulationParametersChanged += delegate { alPGParticleEmitter.Set_Position(EmitterFile.Emitter, new Vector3()); };
            SimWindow.DynamicSettingsChanged += delegate { Dynamic_Settings_Changed(); };
            SimWindow.SleepSimulationSettingsChanged += delegate { alPGParticleEmitter.Set_Sleep_Simulation(EmitterFile.Emitter, SimWindow.SleepSimulationActive); };
            SimulationTimer.Interval = (int)(StepSeconds * 1000);
            SimulationTimer.Tick += delegate { if (!SimWindow.Paused) Simulation_Step(); };

            // The window always starts with a new, unsaved emitter, so EmitterFile is never null
            // once the constructor has run.
            Set_Emitter_File(new EmitterFileClass());

            // Placed in Load because Right, Top, Left and Bottom hold the final bounds only then:
            // the graph window opens to the right and the simulation window below, both owned by
            // this form.
            Load += delegate {
                GraphWindow.Location = new Point(Right, Top);
                GraphWindow.Show(this);
                SimWindow.StartPosition = FormStartPosition.Manual;
                SimWindow.Location = new Point(Left, Bottom);
                SimWindow.Show(this);
            };
            // Closing is cancelled whenever Save_Prompt returns false, that is on Cancel or on a
            // save that fails or whose Save As dialog is dismissed.
            FormClosing += delegate (object sender, FormClosingEventArgs e) { e.Cancel = !Save_Prompt(); };
        }

        /// <summary>
        /// Called by the graph window and the settings when the emitter has been changed.
        /// </summary>
        public void Parameters_Modified()
        {
            EmitterFile.Modified = true;
            Update_Title();
        }

        private void Update_Title()
        {
            // For example, a modified read-only file shows as "Particle Editor - fire.alo * (Read
            // Only)"; Name_Only keeps the extension and drops any directory.
            Text = "Particle Editor - " + Module1.Name_Only(EmitterFile.Filename, true) + (EmitterFile.Modified ? " *" : "") + (EmitterFile.ReadOnly ? " (Read Only)" : "");
        }

        internal void Set_Emitter_File(EmitterFileClass emitter_file)
        {
            // The old file is disposed only after the new one has been built by the caller, so a
            // constructor that throws leaves the current file in place.
            if (EmitterFile != null) EmitterFile.Dispose();
            EmitterFile = emitter_file;
            // After the controls are rebuilt, the simulation window's dynamic, hide and sleep
            // settings are pushed onto the new emitter, since they belong to the window and not to
            // the file.
            Build_Controls();
            Restart_Simulation();
            Dynamic_Settings_Changed();
            Hide_Emitter_Changed(null, null);
            alPGParticleEmitter.Set_Sleep_Simulation(EmitterFile.Emitter, SimWindow.SleepSimulationActive);
        }

        // Asks to save a modified emitter; false means the user cancelled
        private bool Save_Prompt()
        {
            if (!EmitterFile.Modified) return true;
            DialogResult answer = MessageBox.Show(this, "Save changes to " + Module1.Name_Only(EmitterFile.Filename, true) + "?", "Particle Editor", MessageBoxButtons.YesNoCancel);
            if (answer == DialogResult.Cancel) return false;
            // Yes returns the result of Save_File, so a failed save or a cancelled Save As dialog
            // keeps the caller from discarding the changes.
            return answer == DialogResult.No || Save_File();
        }

        internal void New_File()
        {
            if (Save_Prompt()) Set_Emitter_File(new EmitterFileClass());
        }

        private void Open_Clicked(object sender, EventArgs e)
        {
            if (!Save_Prompt()) return;
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Particle emitters (*.alo)|*.alo|All files (*.*)|*.*";
            if (dialog.ShowDialog(this) == DialogResult.OK) Open_File(dialog.FileName);
        }

        internal bool Open_File(string filename)
        {
            // Only I/O, access and data format errors are reported here and give false; any other
            // exception from loading propagates to the caller.
            try {
                Set_Emitter_File(new EmitterFileClass(filename));
                return true;
            } catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is InvalidDataException) {
                MessageBox.Show(this, e.Message, "Open failed");
                return false;
            }
        }

        internal bool Save_File()
        {
            // A file that has never been saved has no real path yet, so it goes through the Save
            // As dialog instead.
            if (EmitterFile.NewFile) return Save_File_As();
            bool saved = EmitterFile.Save();
            Update_Title();
            return saved;
        }

        private bool Save_File_As()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Particle emitters (*.alo)|*.alo";
            // The dialog starts on the current name, so saving under the same path is a single
            // confirmation.
            dialog.FileName = EmitterFile.Filename;
            return dialog.ShowDialog(this) == DialogResult.OK && Save_File_As(dialog.FileName);
        }

        internal bool Save_File_As(string filename)
        {
            bool saved = EmitterFile.Save_As(filename);
            Update_Title();
            return saved;
        }

        // Applies a change to the emitter once the file may be changed; else the controls are put back
        private void Change(Action apply)
        {
            // When the file cannot be made modifiable, the edit is dropped and the controls are
            // rebuilt from the unchanged emitter, which resets the control the user just moved.
            // BeginInvoke defers the rebuild until the raising event handler has returned, because
            // Build_Controls clears and replaces that very control.
            if (!EmitterFile.Make_Modifiable()) {
                BeginInvoke((MethodInvoker)Build_Controls);
                return;
            }
            apply();
            Parameters_Modified();
        }

        private void Build_Controls()
        {
            // Clears the graph window's selection too, because a rebuilt panel no longer shows the
            // parameter that was being graphed.
            GraphWindow.Clear_Main_Control();
            GraphWindow.Clear_Additional_Controls();
            GraphWindow.SelectedCurve = null;
            PlugInFlow.Controls.Clear();
            SettingsFlow.Controls.Clear();

            alPGParticleGroup* group = alPGParticleEmitter.GetGroup(EmitterFile.Emitter);
            // Only the group's first particle is shown; each of its plug-ins gets one panel, in
            // plug-in order.
            alPGParticle* particle = alPGParticleGroup.Get_Particle(group, 0);
            for (int i = 0; i < alPGParticle.PlugIn_Count(particle); i++)
                PlugInFlow.Controls.Add(Create_PlugIn_Panel(particle, i));

            // Initial values are read straight from the group's memory at fixed byte offsets,
            // while every write goes through a Module1 setter; the offset used for End Time here
            // is the same one Simulation_Step reads.
            byte* g = (byte*)group;
            int y = 20;
            GroupBox box = new GroupBox { Text = "Particle Group", Width = 260 };
            Add_Vector(box, ref y, "Position", *(Vector3*)(g + 808), v => Module1.SetParticleGroupPosition(group, &v));
            Add_Number(box, ref y, "Start Time", *(float*)(g + 820), v => Module1.SetParticleGroupStartTime(group, v));
            Add_Number(box, ref y, "End Time", *(float*)(g + 824), v => Module1.SetParticleGroupEndTime(group, v));
            Add_Number(box, ref y, "Intensity", *(float*)(g + 836), v => Module1.SetParticleGroupIntensity(group, v));
            // Count is an integer field, so its returned box shows no decimals and its value is
            // cast to uint when written.
            Add_Number(box, ref y, "Count", *(int*)(g + 844), v => Module1.SetParticleGroupCount(group, (uint)v)).DecimalPlaces = 0;
            Add_Check(box, ref y, "Enabled", *(bool*)(g + 840), v => Module1.SetParticleGroupEnabled(group, v));
            // y has grown by each row's height from a start of 20 below the caption, and 6 more
            // leaves a bottom margin.
            box.Height = y + 6;
            SettingsFlow.Controls.Add(box);

            alLightFieldSource* light = EmitterFile.LightFieldSource;
            byte* l = (byte*)light;
            y = 20;
            box = new GroupBox { Text = "Light Field Source", Width = 260 };
            Add_Choice(box, ref y, "Type", typeof(alLightFieldSource.SourceType), *(int*)(l + 204), v => Module1.SetLightSourceType(light, (alLightFieldSource.SourceType)v));
            Add_Vector(box, ref y, "Diffuse", *(Vector3*)(l + 208), v => Module1.SetLightSourceDiffuse(light, &v));
            Add_Number(box, ref y, "Width", *(float*)(l + 224), v => Module1.SetLightSourceWidth(light, v));
            Add_Number(box, ref y, "Length", *(float*)(l + 228), v => Module1.SetLightSourceLength(light, v));
            Add_Number(box, ref y, "Height", *(float*)(l + 232), v => Module1.SetLightSourceHeight(light, v));
            Add_Number(box, ref y, "Scale", *(float*)(l + 236), v => Module1.SetLightSourceScale(light, v));
            Add_Number(box, ref y, "Time Scale", *(float*)(l + 240), v => Module1.SetLightSourceTimeScale(light, v));
            Add_Check(box, ref y, "On", *(bool*)(l + 244), v => Module1.SetLightSourceOn(light, v));
            box.Height = y + 6;
            SettingsFlow.Controls.Add(box);
            Update_Title();
        }

        private PlugInParameterPanel Create_PlugIn_Panel(alPGParticle* particle, int index)
        {
            alPGPPlugin* plug_in = alPGParticle.Get_PlugIn(particle, index);
            PlugInParameterPanel panel = new PlugInParameterPanel();
            panel.PluginName = alPGPPlugin.Get_Name(plug_in);
            // Plug-ins from index 4 upward are modifier panels, so the modifier list position is
            // index - 4; for example, panel 5 removes modifier 1.
            panel.ModifierPanel = index >= 4;
            panel.Tag = new PlugInWrapperClass(plug_in);
            panel.Width = 250;
            panel.DeleteClicked += delegate {
                Change(() => alPGParticle.Remove_Modifier(particle, index - 4));
                // The rebuild is queued unconditionally, so it also runs when Change refuses the
                // edit; either way the panels end up matching the emitter.
                BeginInvoke((MethodInvoker)Build_Controls);
            };

            ParameterListClass* list = Module1.GetPluginParameters(plug_in);
            Panel controls = new Panel { AutoSize = true };
            int y = 0;
            for (int i = 0; i < ParameterListClass.Count(list); i++)
            {
                ParameterClass* p = ParameterListClass.Get(list, i);
                string name = ParameterClass.Get_Name(p);
                if (p->Kind == ParameterKind.Shape) Add_Shape_Controls(controls, ref y, (ShapeParameterClass*)p);
                else if (p->Kind == ParameterKind.String)
                {
                    std.String* text = Module1.GetStringValue((StringParameterClass*)p);
                    controls.Controls.Add(new System.Windows.Forms.Label { Text = name, Location = new Point(0, y + 3), Width = 90 });
                    TextBox box = new TextBox { Text = new string(Module1.GetStringText(text)), Location = new Point(94, y), Width = 140 };
                    // Compares against the current native text on leaving the box, so tabbing
                    // through without typing does not mark the file modified.
                    box.Leave += delegate { if (box.Text != new string(Module1.GetStringText(text))) Change(() => alPGPPlugin.Set_Text(text, box.Text)); };
                    controls.Controls.Add(box);
                    y += 26;
                }
                else
                {
                    // Any other kind of parameter gets a button labelled with its name and kind,
                    // which opens its keys in the graph window.
                    Button show = new Button { Text = name + " (" + p->Kind + ")", Location = new Point(0, y), Width = 234 };
                    show.Click += delegate { Show_Parameter(p); };
                    controls.Controls.Add(show);
                    y += 28;
                }
            }
            panel.ParameterControls.Add(controls);
            panel.Size_To_Control_Panel();
            return panel;
        }

        private void Add_Shape_Controls(Control parent, ref int y, ShapeParameterClass* shape)
        {
            Vector3 v;
            // The shape getters write into the scratch vector v and return its address; each
            // Add_Vector call copies the value, so reusing v is fine.
            Add_Choice(parent, ref y, "Shape", typeof(ShapeParameterClass.ShapeType), (int)Module1.GetShapeType(shape), t => Module1.SetShapeType(shape, (ShapeParameterClass.ShapeType)t));
            Add_Vector(parent, ref y, "Point", *Module1.GetShapePoint(shape, &v), p => Module1.SetShapePoint(shape, &p));
            Add_Vector(parent, ref y, "Second Point", *Module1.GetShapeSecondPoint(shape, &v), p => Module1.SetShapeSecondPoint(shape, &p));
            Add_Number(parent, ref y, "Min", Module1.GetShapeMin(shape), f => Module1.SetShapeMin(shape, f));
            Add_Number(parent, ref y, "Max", Module1.GetShapeMax(shape), f => Module1.SetShapeMax(shape, f));
            Add_Number(parent, ref y, "Inner Radius", Module1.GetShapeInnerRadius(shape), f => Module1.SetShapeInnerRadius(shape, f));
            Add_Number(parent, ref y, "Outer Radius", Module1.GetShapeOuterRadius(shape), f => Module1.SetShapeOuterRadius(shape, f));
            Module1.GetShapeDirection(shape, &v);
            Button direction = new Button { Text = string.Format("Direction ({0:0.00}, {1:0.00}, {2:0.00})...", v.x, v.y, v.z), Location = new Point(0, y), Width = 234 };
            direction.Click += delegate {
                Vector3 d;
                VectorPicker picker = new VectorPicker();
                picker.set_Vector(Module1.GetShapeDirection(shape, &d));
                if (picker.ShowDialog(this) == DialogResult.OK)
                    Change(() => { Vector3 n; Module1.SetShapeDirection(shape, picker.get_Vector(&n)); BeginInvoke((MethodInvoker)Build_Controls); });
            };
            parent.Controls.Add(direction);
            y += 28;
        }

        /// <summary>
        /// Shows the keys of a keyed parameter in the graph window: scalar keys as the curve of the
        /// main graph, colour and texture keys as a strip.
        /// </summary>
        internal void Show_Parameter(ParameterClass* parameter)
        {
            GraphWindow.Clear_Main_Control();
            GraphWindow.Clear_Additional_Controls();
            GraphWindow.SelectedCurve = null;
            ZedGraphControl graph = GraphWindow.MainGraph;
            // RGBA and UV parameters get an extra graph of their own, while every other kind falls
            // through to the main graph.
            if (parameter->Kind == ParameterKind.RGBA) graph = GraphWindow.Add_RGBA_Graph(ParameterClass.Get_Name(parameter));
            if (parameter->Kind == ParameterKind.UV) graph = GraphWindow.Add_UVDUV_Graph(ParameterClass.Get_Name(parameter));
            // The ParameterKeyData is built against the chosen pane and is not kept by this
            // method.
            new ParameterKeyData(EmitterFile, parameter, graph.GraphPane, Color.Blue);
            // A scalar parameter selects the main pane's first curve, so that pane must hold at
            // least one curve by this point.
            if (parameter->Kind == ParameterKind.Scalar) GraphWindow.Select_Curve(graph.GraphPane.CurveList[0]);
            graph.AxisChange();
            GraphWindow.Refresh();
        }

        private NumericUpDown Add_Number(Control parent, ref int y, string name, float value, Action<float> set)
        {
            parent.Controls.Add(new System.Windows.Forms.Label { Text = name, Location = new Point(6, y + 3), Width = 88 });
            NumericUpDown box = New_Number(value, 94, y);
            // The handler is attached after Value has been set, so building the control does not
            // trigger Change or mark the file modified.
            box.ValueChanged += delegate { Change(() => set((float)box.Value)); };
            parent.Controls.Add(box);
            y += 26;
            return box;
        }

        private void Add_Vector(Control parent, ref int y, string name, Vector3 value, Action<Vector3> set)
        {
            parent.Controls.Add(new System.Windows.Forms.Label { Text = name, Location = new Point(6, y + 3), Width = 88 });
            NumericUpDown[] boxes = { New_Number(value.x, 94, y), New_Number(value.y, 142, y), New_Number(value.z, 190, y) };
            foreach (NumericUpDown box in boxes)
            {
                box.Width = 46;
                // Each box's handler reads all three boxes, so editing one component still sends
                // the whole vector; for example, changing y to 2 sends (x, 2, z).
                box.ValueChanged += delegate { Change(() => set(new Vector3 { x = (float)boxes[0].Value, y = (float)boxes[1].Value, z = (float)boxes[2].Value })); };
                parent.Controls.Add(box);
            }
            y += 26;
        }

        private NumericUpDown New_Number(float value, int x, int y)
        {
            // Minimum and Maximum are set before Value in the initializer because NumericUpDown
            // throws on a Value outside its range; values beyond ±100000 still throw here.
            return new NumericUpDown { Location = new Point(x, y), Width = 80, DecimalPlaces = 2, Increment = 0.1M, Minimum = -100000, Maximum = 100000, Value = (decimal)value };
        }

        private void Add_Check(Control parent, ref int y, string name, bool value, Action<bool> set)
        {
            CheckBox box = new CheckBox { Text = name, Location = new Point(6, y), Checked = value };
            box.CheckedChanged += delegate { Change(() => set(box.Checked)); };
            parent.Controls.Add(box);
            y += 26;
        }

        private void Add_Choice(Control parent, ref int y, string name, Type choices, int value, Action<int> set)
        {
            parent.Controls.Add(new System.Windows.Forms.Label { Text = name, Location = new Point(6, y + 3), Width = 88 });
            ComboBox box = new ComboBox { Location = new Point(94, y), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };
            box.Items.AddRange(Enum.GetNames(choices));
            // The stored value is used directly as the list index, so enum values must run 0, 1,
            // 2... in declaration order for this to match Enum.GetNames.
            box.SelectedIndex = value;
            box.SelectedIndexChanged += delegate { Change(() => set(box.SelectedIndex)); };
            parent.Controls.Add(box);
            y += 26;
        }

        private void Restart_Simulation()
        {
            alPGParticleEmitter.Restart(EmitterFile.Emitter);
            // Runtime is shown in milliseconds and is reset together with the emitter.
            SimWindow.Runtime = 0;
        }

        // One step of the stand-in simulation and the simulation window's rules
        internal void Simulation_Step()
        {
            alPGParticleEmitter* emitter = EmitterFile.Emitter;
            alPGParticleEmitter.Update(emitter, StepSeconds);
            float time = alPGParticleEmitter.Get_Time(emitter);
            // Time is read after the update. With an interval of 2 s and 50 ms steps, the step
            // that reaches 2.0 restarts, so the window never shows more than the interval.
            if (SimWindow.RestartOnInterval && time >= SimWindow.RestartInterval)
                Restart_Simulation();
            if (SimWindow.RemoveEmitter && time >= SimWindow.RemoveEmitterTime)
                alPGParticleEmitter.Remove(emitter);
            // The stand-in keeps no particles, so a removed emitter has none left
            if (SimWindow.RestartOnZeroParticles && alPGParticleEmitter.Is_Removed(emitter))
                Restart_Simulation();
            if (SimWindow.MotionActive)
            {
                // For example, 0.5 cycles per second at time 0.5 s gives angle π/2, so the point
                // is (0, 1) before scaling by MotionSize; z is always 0.
                double angle = 2 * Math.PI * SimWindow.CyclesPerSecond * alPGParticleEmitter.Get_Time(emitter);
                float x = (float)Math.Cos(angle), y = (float)Math.Sin(angle);
                // Square motion runs along the square around the circle
                if (SimWindow.MotionType == 1) { float m = Math.Max(Math.Abs(x), Math.Abs(y)); x /= m; y /= m; }
                alPGParticleEmitter.Set_Position(emitter, new Vector3 { x = x * SimWindow.MotionSize, y = y * SimWindow.MotionSize });
            }
            if (SimWindow.SleepSimulationActive)
            {
                float steady = alPGParticleEmitter.Get_Steady_Time(emitter);
                float end = *(float*)((byte*)alPGParticleEmitter.GetGroup(emitter) + 824);
                SimWindow.SteadyStateTimer = steady;
                // For example, with End Time 5 and a steady timer of 3, 2 seconds remain and the
                // emitter counts as awake; once steady reaches 5, the remainder is clamped to 0.
                SimWindow.TimeToSteadyState = Math.Max(0, end - steady);
                SimWindow.AwakeState = steady < end;
            }
            // Runtime is reported in whole milliseconds, so a time of 1.25 s shows as 1250.
            SimWindow.Runtime = (int)(alPGParticleEmitter.Get_Time(emitter) * 1000);
        }

        private void Hide_Emitter_Changed(object sender, EventArgs e)
        {
            // Hidden is the default setting flipped by the pulse: hidden by default plus an active
            // pulse shows the emitter, and shown by default plus a pulse hides it.
            alPGParticleEmitter.Set_Hidden(EmitterFile.Emitter, SimWindow.HideEmitterByDefault != SimWindow.HideEmitterPulsed);
        }

        private void Dynamic_Settings_Changed()
        {
            Color b = SimWindow.Brightness;
            SimulationWindow.TargetVector t = SimWindow.Target;
            // Colour channels are scaled from 0..255 to 0..1, so an R of 128 becomes about 0.502;
            // the target components are copied one by one into a Vector3.
            alPGParticleEmitter.Set_Dynamic(EmitterFile.Emitter, SimWindow.Energy, SimWindow.Size, SimWindow.DynamicLOD,
                new Vector4 { x = b.R / 255f, y = b.G / 255f, z = b.B / 255f, w = b.A / 255f }, new Vector3 { x = t.x, y = t.y, z = t.z });
        }
    }
}
