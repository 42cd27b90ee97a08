/*
 * Provides a fixed tool window of simulation controls: play, stop, pause and single-step buttons,
 * plus groups for restart rules, emitter removal, emitter hiding, motion simulation, dynamic
 * settings and sleep simulation. Every user edit goes to a private handler that only raises one
 * public event for its group, with the form as sender and null event args. The host then reads the
 * current values back through the public properties, which read straight from the controls. Each
 * setter that writes a control first detaches that control's handler, writes the value, then
 * reattaches it, so updates made from code raise no change event. Runtime, Playing and Paused feed
 * Update_Runtime_Display, which formats the runtime label.
 */
namespace ParticleEditor {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// Simulation control form
    /// </summary>
    public class SimulationWindow : Form {
        /// <summary>
        /// Plain three-float value used by the Target property. Because it is a struct, Target
        /// returns a copy, so changing a returned instance does not move the X, Y or Z up-downs;
        /// assign the whole struct back to Target to update them.
        /// </summary>
        public struct TargetVector {
            public float x;
            public float y;
            public float z;
        }
        
        /// <summary>
        /// The controls themselves hold almost all of the form's settings; the public properties
        /// below just convert to and from control values, so there are no separate backing fields
        /// to keep in sync.
        /// </summary>
        private System.Windows.Forms.Button PlayButton;
        /// <summary>
        /// Holds four images that the transport buttons select by ImageIndex: 0 for Play, 1 for
        /// Stop, 2 for Pause and 3 for Single Step.
        /// </summary>
        private System.Windows.Forms.ImageList ButtonImageList;
        private System.Windows.Forms.Button StopButton;
        private System.Windows.Forms.Button PauseButton;
        private System.Windows.Forms.Button SingleStepButton;
        private System.Windows.Forms.GroupBox RestartGroupBox;
        private System.Windows.Forms.CheckBox RestartIntervalCheckBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox RestartOnZeroParticlesCheckBox;
        private System.Windows.Forms.NumericUpDown RestartIntervalUpDown;
        private System.Windows.Forms.Label RuntimeLabel;
        private System.Windows.Forms.GroupBox RemoveEmitterGroupBox;
        private System.Windows.Forms.NumericUpDown RemoveEmitterTimeUpDown;
        private System.Windows.Forms.CheckBox RemoveEmitterCheckBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox MotionGroupBox;
        private System.Windows.Forms.CheckBox MotionActiveCheckBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown CyclesPerSecondUpDown;
        private System.Windows.Forms.NumericUpDown MotionSizeUpDown;
        private System.Windows.Forms.GroupBox HideEmitterGroupBox;
        private System.Windows.Forms.Button HidePulseButton;
        private System.Windows.Forms.CheckBox HideEmitterByDefaultCheckBox;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.GroupBox DynamicSettingsGroupBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TrackBar DynamicSettingsEnergyTrackBar;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TrackBar DynamicSettingsSizeTrackBar;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown DynamicSettingsBrightnessAlphaUpDown;
        private System.Windows.Forms.NumericUpDown DynamicSettingsBrightnessBlueUpDown;
        private System.Windows.Forms.NumericUpDown DynamicSettingsBrightnessGreenUpDown;
        private System.Windows.Forms.NumericUpDown DynamicSettingsBrightnessRedUpDown;
        private System.Windows.Forms.Button ResetDynamicSettingsButton;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TrackBar DynamicSettingsLODTrackBar;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown DynamicSettingsTargetZUpDown;
        private System.Windows.Forms.NumericUpDown DynamicSettingsTargetYUpDown;
        private System.Windows.Forms.NumericUpDown DynamicSettingsTargetXUpDown;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox MotionTypeComboBox;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label SteadyStateTimerLabel;
        private System.Windows.Forms.GroupBox SleepSimulationGroupBox;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label TimeToSteadyLabel;
        private System.Windows.Forms.Label AwakeStateLabel;
        private System.Windows.Forms.CheckBox SleepSimulationCheckBox;
        /// <summary>
        /// Container that owns ButtonImageList; Dispose_Managed disposes it together with the
        /// components it holds.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// The lenght of time the simulation has been running
        /// </summary>
        private int CurrentRuntime;
        
        /// <summary>
        /// Flag whether the simulation is currently playing
        /// </summary>
        private bool SimulationPlaying;
        
        /// <summary>
        /// Flag whether the simulation is currently paused
        /// </summary>
        private bool SimulationPaused;
        
        /// <summary>
        /// Flag whether the hide emitter pulse button is depressed
        /// </summary>
        private bool HideEmitterPulseButtonDown;
        
        /// <summary>
        /// Flag whether the particle engine is awake or asleep
        /// </summary>
        private bool IsAwake;
        
        /// <summary>
        /// Initializes a new instance of the SimulationWindow class.
        /// </summary>
        public SimulationWindow() {
            // Tracks whether construction finished. If InitializeComponent or InitFields throws,
            // the finally block disposes the partly built form before the exception leaves the
            // constructor.
            bool Initialized = false;
            try {
                this.InitializeComponent();
                this.InitFields();
                Initialized = true;
            }
            finally {
                if (!Initialized) {
                    // Calls the base Form disposal directly rather than going through this class's
                    // Dispose override.
                    base.Dispose(true);
                }
            }
        }
        
        /// <summary>
        /// Releases the designer components.
        /// </summary>
        private void Dispose_Managed() {
            // Copies the container to a local and checks it for null, so disposal does not throw
            // when InitializeComponent never got as far as creating the container.
            System.ComponentModel.IContainer container = this.components;
            if ((container != null)) {
                container.Dispose();
            }
        }
        
        /// <summary>
        /// Creates every control, sets ranges and defaults, and wires each control event to its
        /// handler, with layout suspended and ISupportInitialize BeginInit/EndInit around the
        /// numeric controls. Reading the decimal(int[]) constructors: the fourth element holds sign
        /// and scale, so 65536 means one decimal place and -2147483648 means negative. The defaults
        /// are therefore: restart and remove times 10 in 0..120; motion size 75; cycles per second
        /// 0.5; brightness 1.0 stepping by 0.1 in 0..1; targets within -1000..1000; trackbars 100
        /// in 0..100. ControlBox is off and StartPosition is Manual, so the host sets Location and
        /// closes the window from code.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimulationWindow));
            this.PlayButton = new System.Windows.Forms.Button();
            this.ButtonImageList = new System.Windows.Forms.ImageList(this.components);
            this.StopButton = new System.Windows.Forms.Button();
            this.PauseButton = new System.Windows.Forms.Button();
            this.SingleStepButton = new System.Windows.Forms.Button();
            this.RestartGroupBox = new System.Windows.Forms.GroupBox();
            this.RestartIntervalUpDown = new System.Windows.Forms.NumericUpDown();
            this.RestartIntervalCheckBox = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.RestartOnZeroParticlesCheckBox = new System.Windows.Forms.CheckBox();
            this.RuntimeLabel = new System.Windows.Forms.Label();
            this.RemoveEmitterGroupBox = new System.Windows.Forms.GroupBox();
            this.RemoveEmitterTimeUpDown = new System.Windows.Forms.NumericUpDown();
            this.RemoveEmitterCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.MotionGroupBox = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.MotionTypeComboBox = new System.Windows.Forms.ComboBox();
            this.CyclesPerSecondUpDown = new System.Windows.Forms.NumericUpDown();
            this.MotionSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.MotionActiveCheckBox = new System.Windows.Forms.CheckBox();
            this.HideEmitterGroupBox = new System.Windows.Forms.GroupBox();
            this.HidePulseButton = new System.Windows.Forms.Button();
            this.HideEmitterByDefaultCheckBox = new System.Windows.Forms.CheckBox();
            this.DynamicSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.DynamicSettingsTargetZUpDown = new System.Windows.Forms.NumericUpDown();
            this.DynamicSettingsTargetYUpDown = new System.Windows.Forms.NumericUpDown();
            this.DynamicSettingsTargetXUpDown = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.ResetDynamicSettingsButton = new System.Windows.Forms.Button();
            this.DynamicSettingsBrightnessAlphaUpDown = new System.Windows.Forms.NumericUpDown();
            this.DynamicSettingsBrightnessBlueUpDown = new System.Windows.Forms.NumericUpDown();
            this.DynamicSettingsBrightnessGreenUpDown = new System.Windows.Forms.NumericUpDown();
            this.DynamicSettingsBrightnessRedUpDown = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.DynamicSettingsLODTrackBar = new System.Windows.Forms.TrackBar();
            this.DynamicSettingsSizeTrackBar = new System.Windows.Forms.TrackBar();
            this.DynamicSettingsEnergyTrackBar = new System.Windows.Forms.TrackBar();
            this.SleepSimulationGroupBox = new System.Windows.Forms.GroupBox();
            this.SleepSimulationCheckBox = new System.Windows.Forms.CheckBox();
            this.AwakeStateLabel = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.TimeToSteadyLabel = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.SteadyStateTimerLabel = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.RestartGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RestartIntervalUpDown)).BeginInit();
            this.RemoveEmitterGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RemoveEmitterTimeUpDown)).BeginInit();
            this.MotionGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CyclesPerSecondUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MotionSizeUpDown)).BeginInit();
            this.HideEmitterGroupBox.SuspendLayout();
            this.DynamicSettingsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsTargetZUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsTargetYUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsTargetXUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsBrightnessAlphaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsBrightnessBlueUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsBrightnessGreenUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsBrightnessRedUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsLODTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsSizeTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsEnergyTrackBar)).BeginInit();
            this.SleepSimulationGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // PlayButton
            // 
            this.PlayButton.ImageIndex = 0;
            this.PlayButton.ImageList = this.ButtonImageList;
            this.PlayButton.Location = new System.Drawing.Point(25, 12);
            this.PlayButton.Name = "PlayButton";
            this.PlayButton.Size = new System.Drawing.Size(36, 36);
            this.PlayButton.TabIndex = 0;
            this.PlayButton.UseVisualStyleBackColor = true;
            this.PlayButton.Click += new System.EventHandler(this.Play_Button_Clicked);
            // 
            // ButtonImageList
            // 
            this.ButtonImageList.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) });
            this.ButtonImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ButtonImageList.Images.SetKeyName(0, "");
            this.ButtonImageList.Images.SetKeyName(1, "");
            this.ButtonImageList.Images.SetKeyName(2, "");
            this.ButtonImageList.Images.SetKeyName(3, "");
            // 
            // StopButton
            // 
            this.StopButton.ImageIndex = 1;
            this.StopButton.ImageList = this.ButtonImageList;
            this.StopButton.Location = new System.Drawing.Point(67, 12);
            this.StopButton.Name = "StopButton";
            this.StopButton.Size = new System.Drawing.Size(36, 36);
            this.StopButton.TabIndex = 1;
            this.StopButton.UseVisualStyleBackColor = true;
            this.StopButton.Click += new System.EventHandler(this.Stop_Button_Clicked);
            // 
            // PauseButton
            // 
            this.PauseButton.ImageIndex = 2;
            this.PauseButton.ImageList = this.ButtonImageList;
            this.PauseButton.Location = new System.Drawing.Point(109, 12);
            this.PauseButton.Name = "PauseButton";
            this.PauseButton.Size = new System.Drawing.Size(36, 36);
            this.PauseButton.TabIndex = 2;
            this.PauseButton.UseVisualStyleBackColor = true;
            this.PauseButton.Click += new System.EventHandler(this.Pause_Button_Clicked);
            // 
            // SingleStepButton
            // 
            this.SingleStepButton.ImageIndex = 3;
            this.SingleStepButton.ImageList = this.ButtonImageList;
            this.SingleStepButton.Location = new System.Drawing.Point(151, 12);
            this.SingleStepButton.Name = "SingleStepButton";
            this.SingleStepButton.Size = new System.Drawing.Size(36, 36);
            this.SingleStepButton.TabIndex = 3;
            this.SingleStepButton.UseVisualStyleBackColor = true;
            this.SingleStepButton.Click += new System.EventHandler(this.Single_Step_Button_Clicked);
            // 
            // RestartGroupBox
            // 
            this.RestartGroupBox.Controls.Add(this.RestartIntervalUpDown);
            this.RestartGroupBox.Controls.Add(this.RestartIntervalCheckBox);
            this.RestartGroupBox.Controls.Add(this.label2);
            this.RestartGroupBox.Controls.Add(this.RestartOnZeroParticlesCheckBox);
            this.RestartGroupBox.Location = new System.Drawing.Point(11, 54);
            this.RestartGroupBox.Name = "RestartGroupBox";
            this.RestartGroupBox.Size = new System.Drawing.Size(191, 68);
            this.RestartGroupBox.TabIndex = 4;
            this.RestartGroupBox.TabStop = false;
            this.RestartGroupBox.Text = "Restart";
            // 
            // RestartIntervalUpDown
            // 
            this.RestartIntervalUpDown.Location = new System.Drawing.Point(53, 41);
            this.RestartIntervalUpDown.Maximum = new decimal(new int[] {
                        120,
                        0,
                        0,
                        0});
            this.RestartIntervalUpDown.Name = "RestartIntervalUpDown";
            this.RestartIntervalUpDown.Size = new System.Drawing.Size(46, 20);
            this.RestartIntervalUpDown.TabIndex = 7;
            this.RestartIntervalUpDown.Value = new decimal(new int[] {
                        10,
                        0,
                        0,
                        0});
            this.RestartIntervalUpDown.ValueChanged += new System.EventHandler(this.Restart_Interval_Changed);
            // 
            // RestartIntervalCheckBox
            // 
            this.RestartIntervalCheckBox.AutoSize = true;
            this.RestartIntervalCheckBox.Location = new System.Drawing.Point(6, 42);
            this.RestartIntervalCheckBox.Name = "RestartIntervalCheckBox";
            this.RestartIntervalCheckBox.Size = new System.Drawing.Size(48, 17);
            this.RestartIntervalCheckBox.TabIndex = 6;
            this.RestartIntervalCheckBox.Text = "After";
            this.RestartIntervalCheckBox.UseVisualStyleBackColor = true;
            this.RestartIntervalCheckBox.CheckedChanged += new System.EventHandler(this.Restart_Interval_Check_Box_Clicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(101, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "seconds";
            // 
            // RestartOnZeroParticlesCheckBox
            // 
            this.RestartOnZeroParticlesCheckBox.AutoSize = true;
            this.RestartOnZeroParticlesCheckBox.Location = new System.Drawing.Point(6, 19);
            this.RestartOnZeroParticlesCheckBox.Name = "RestartOnZeroParticlesCheckBox";
            this.RestartOnZeroParticlesCheckBox.Size = new System.Drawing.Size(142, 17);
            this.RestartOnZeroParticlesCheckBox.TabIndex = 5;
            this.RestartOnZeroParticlesCheckBox.Text = "When Particle Count = 0";
            this.RestartOnZeroParticlesCheckBox.UseVisualStyleBackColor = true;
            this.RestartOnZeroParticlesCheckBox.CheckedChanged += new System.EventHandler(this.Restart_On_Zero_Particles_Check_Box_Clicked);
            // 
            // RuntimeLabel
            // 
            this.RuntimeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.RuntimeLabel.Location = new System.Drawing.Point(11, 774);
            this.RuntimeLabel.Name = "RuntimeLabel";
            this.RuntimeLabel.Size = new System.Drawing.Size(191, 19);
            this.RuntimeLabel.TabIndex = 6;
            this.RuntimeLabel.Text = "Stopped";
            this.RuntimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RemoveEmitterGroupBox
            // 
            this.RemoveEmitterGroupBox.Controls.Add(this.RemoveEmitterTimeUpDown);
            this.RemoveEmitterGroupBox.Controls.Add(this.RemoveEmitterCheckBox);
            this.RemoveEmitterGroupBox.Controls.Add(this.label1);
            this.RemoveEmitterGroupBox.Location = new System.Drawing.Point(11, 128);
            this.RemoveEmitterGroupBox.Name = "RemoveEmitterGroupBox";
            this.RemoveEmitterGroupBox.Size = new System.Drawing.Size(189, 47);
            this.RemoveEmitterGroupBox.TabIndex = 7;
            this.RemoveEmitterGroupBox.TabStop = false;
            this.RemoveEmitterGroupBox.Text = "Remove Emitter";
            // 
            // RemoveEmitterTimeUpDown
            // 
            this.RemoveEmitterTimeUpDown.Location = new System.Drawing.Point(53, 18);
            this.RemoveEmitterTimeUpDown.Maximum = new decimal(new int[] {
                        120,
                        0,
                        0,
                        0});
            this.RemoveEmitterTimeUpDown.Name = "RemoveEmitterTimeUpDown";
            this.RemoveEmitterTimeUpDown.Size = new System.Drawing.Size(46, 20);
            this.RemoveEmitterTimeUpDown.TabIndex = 9;
            this.RemoveEmitterTimeUpDown.Value = new decimal(new int[] {
                        10,
                        0,
                        0,
                        0});
            this.RemoveEmitterTimeUpDown.ValueChanged += new System.EventHandler(this.Remove_Emitter_Time_Changed);
            // 
            // RemoveEmitterCheckBox
            // 
            this.RemoveEmitterCheckBox.AutoSize = true;
            this.RemoveEmitterCheckBox.Location = new System.Drawing.Point(6, 19);
            this.RemoveEmitterCheckBox.Name = "RemoveEmitterCheckBox";
            this.RemoveEmitterCheckBox.Size = new System.Drawing.Size(48, 17);
            this.RemoveEmitterCheckBox.TabIndex = 8;
            this.RemoveEmitterCheckBox.Text = "After";
            this.RemoveEmitterCheckBox.UseVisualStyleBackColor = true;
            this.RemoveEmitterCheckBox.CheckedChanged += new System.EventHandler(this.Remove_Emitter_Check_Box_Clicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(101, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "seconds";
            // 
            // MotionGroupBox
            // 
            this.MotionGroupBox.Controls.Add(this.label10);
            this.MotionGroupBox.Controls.Add(this.MotionTypeComboBox);
            this.MotionGroupBox.Controls.Add(this.CyclesPerSecondUpDown);
            this.MotionGroupBox.Controls.Add(this.MotionSizeUpDown);
            this.MotionGroupBox.Controls.Add(this.label3);
            this.MotionGroupBox.Controls.Add(this.label4);
            this.MotionGroupBox.Controls.Add(this.MotionActiveCheckBox);
            this.MotionGroupBox.Location = new System.Drawing.Point(11, 261);
            this.MotionGroupBox.Name = "MotionGroupBox";
            this.MotionGroupBox.Size = new System.Drawing.Size(191, 117);
            this.MotionGroupBox.TabIndex = 8;
            this.MotionGroupBox.TabStop = false;
            this.MotionGroupBox.Text = "Motion Simulation";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 22);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(34, 13);
            this.label10.TabIndex = 16;
            this.label10.Text = "Type:";
            // 
            // MotionTypeComboBox
            // 
            this.MotionTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MotionTypeComboBox.FormattingEnabled = true;
            this.MotionTypeComboBox.Items.AddRange(new object[] {
                        "Circular",
                        "Square"});
            this.MotionTypeComboBox.Location = new System.Drawing.Point(43, 19);
            this.MotionTypeComboBox.Name = "MotionTypeComboBox";
            this.MotionTypeComboBox.Size = new System.Drawing.Size(141, 21);
            this.MotionTypeComboBox.TabIndex = 15;
            this.MotionTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.Motion_Type_Combo_Box_Selected_Index_Changed);
            // 
            // CyclesPerSecondUpDown
            // 
            this.CyclesPerSecondUpDown.DecimalPlaces = 2;
            this.CyclesPerSecondUpDown.Location = new System.Drawing.Point(131, 68);
            this.CyclesPerSecondUpDown.Maximum = new decimal(new int[] {
                        120,
                        0,
                        0,
                        0});
            this.CyclesPerSecondUpDown.Name = "CyclesPerSecondUpDown";
            this.CyclesPerSecondUpDown.Size = new System.Drawing.Size(53, 20);
            this.CyclesPerSecondUpDown.TabIndex = 13;
            this.CyclesPerSecondUpDown.Value = new decimal(new int[] {
                        5,
                        0,
                        0,
                        65536});
            this.CyclesPerSecondUpDown.ValueChanged += new System.EventHandler(this.Cycles_Per_Second_Changed);
            // 
            // MotionSizeUpDown
            // 
            this.MotionSizeUpDown.DecimalPlaces = 2;
            this.MotionSizeUpDown.Location = new System.Drawing.Point(131, 47);
            this.MotionSizeUpDown.Maximum = new decimal(new int[] {
                        120,
                        0,
                        0,
                        0});
            this.MotionSizeUpDown.Name = "MotionSizeUpDown";
            this.MotionSizeUpDown.Size = new System.Drawing.Size(53, 20);
            this.MotionSizeUpDown.TabIndex = 12;
            this.MotionSizeUpDown.Value = new decimal(new int[] {
                        75,
                        0,
                        0,
                        0});
            this.MotionSizeUpDown.ValueChanged += new System.EventHandler(this.Motion_Size_Changed);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Motion Size:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 70);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Cycles Per Sec:";
            // 
            // MotionActiveCheckBox
            // 
            this.MotionActiveCheckBox.AutoSize = true;
            this.MotionActiveCheckBox.Location = new System.Drawing.Point(6, 94);
            this.MotionActiveCheckBox.Name = "MotionActiveCheckBox";
            this.MotionActiveCheckBox.Size = new System.Drawing.Size(91, 17);
            this.MotionActiveCheckBox.TabIndex = 14;
            this.MotionActiveCheckBox.Text = "Motion Active";
            this.MotionActiveCheckBox.UseVisualStyleBackColor = true;
            this.MotionActiveCheckBox.CheckedChanged += new System.EventHandler(this.Motion_Active_Check_Box_Clicked);
            // 
            // HideEmitterGroupBox
            // 
            this.HideEmitterGroupBox.Controls.Add(this.HidePulseButton);
            this.HideEmitterGroupBox.Controls.Add(this.HideEmitterByDefaultCheckBox);
            this.HideEmitterGroupBox.Location = new System.Drawing.Point(11, 181);
            this.HideEmitterGroupBox.Name = "HideEmitterGroupBox";
            this.HideEmitterGroupBox.Size = new System.Drawing.Size(190, 74);
            this.HideEmitterGroupBox.TabIndex = 9;
            this.HideEmitterGroupBox.TabStop = false;
            this.HideEmitterGroupBox.Text = "Hide Emitter";
            // 
            // HidePulseButton
            // 
            this.HidePulseButton.Location = new System.Drawing.Point(6, 42);
            this.HidePulseButton.Name = "HidePulseButton";
            this.HidePulseButton.Size = new System.Drawing.Size(178, 23);
            this.HidePulseButton.TabIndex = 11;
            this.HidePulseButton.Text = "Pulse";
            this.HidePulseButton.UseVisualStyleBackColor = true;
            this.HidePulseButton.MouseLeave += new System.EventHandler(this.Hide_Emitter_Pulse_Button_Mouse_Leave);
            this.HidePulseButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Hide_Emitter_Pulse_Button_Down);
            this.HidePulseButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Hide_Emitter_Pulse_Button_Up);
            // 
            // HideEmitterByDefaultCheckBox
            // 
            this.HideEmitterByDefaultCheckBox.AutoSize = true;
            this.HideEmitterByDefaultCheckBox.Location = new System.Drawing.Point(6, 19);
            this.HideEmitterByDefaultCheckBox.Name = "HideEmitterByDefaultCheckBox";
            this.HideEmitterByDefaultCheckBox.Size = new System.Drawing.Size(112, 17);
            this.HideEmitterByDefaultCheckBox.TabIndex = 10;
            this.HideEmitterByDefaultCheckBox.Text = "Hidden By Default";
            this.HideEmitterByDefaultCheckBox.UseVisualStyleBackColor = true;
            this.HideEmitterByDefaultCheckBox.CheckedChanged += new System.EventHandler(this.Hide_Emitter_By_Default_Check_Box_Clicked);
            // 
            // DynamicSettingsGroupBox
            // 
            this.DynamicSettingsGroupBox.Controls.Add(this.DynamicSettingsTargetZUpDown);
            this.DynamicSettingsGroupBox.Controls.Add(this.DynamicSettingsTargetYUpDown);
            this.DynamicSettingsGroupBox.Controls.Add(this.DynamicSettingsTargetXUpDown);
            this.DynamicSettingsGroupBox.Controls.Add(this.label9);
            this.DynamicSettingsGroupBox.Controls.Add(this.label8);
            this.DynamicSettingsGroupBox.Controls.Add(this.ResetDynamicSettingsButton);
            this.DynamicSettingsGroupBox.Controls.Add(this.DynamicSettingsBrightnessAlphaUpDown);
            this.DynamicSettingsGroupBox.Controls.Add(this.DynamicSettingsBrightnessBlueUpDown);
            this.DynamicSettingsGroupBox.Controls.Add(this.DynamicSettingsBrightnessGreenUpDown);
            this.DynamicSettingsGroupBox.Controls.Add(this.DynamicSettingsBrightnessRedUpDown);
            this.DynamicSettingsGroupBox.Controls.Add(this.label7);
            this.DynamicSettingsGroupBox.Controls.Add(this.label6);
            this.DynamicSettingsGroupBox.Controls.Add(this.label5);
            this.DynamicSettingsGroupBox.Controls.Add(this.DynamicSettingsLODTrackBar);
            this.DynamicSettingsGroupBox.Controls.Add(this.DynamicSettingsSizeTrackBar);
            this.DynamicSettingsGroupBox.Controls.Add(this.DynamicSettingsEnergyTrackBar);
            this.DynamicSettingsGroupBox.Location = new System.Drawing.Point(12, 384);
            this.DynamicSettingsGroupBox.Name = "DynamicSettingsGroupBox";
            this.DynamicSettingsGroupBox.Size = new System.Drawing.Size(191, 262);
            this.DynamicSettingsGroupBox.TabIndex = 10;
            this.DynamicSettingsGroupBox.TabStop = false;
            this.DynamicSettingsGroupBox.Text = "Dynamic Settings";
            // 
            // DynamicSettingsTargetZUpDown
            // 
            this.DynamicSettingsTargetZUpDown.DecimalPlaces = 1;
            this.DynamicSettingsTargetZUpDown.Location = new System.Drawing.Point(129, 202);
            this.DynamicSettingsTargetZUpDown.Maximum = new decimal(new int[] {
                        1000,
                        0,
                        0,
                        0});
            this.DynamicSettingsTargetZUpDown.Minimum = new decimal(new int[] {
                        1000,
                        0,
                        0,
                        -2147483648});
            this.DynamicSettingsTargetZUpDown.Name = "DynamicSettingsTargetZUpDown";
            this.DynamicSettingsTargetZUpDown.Size = new System.Drawing.Size(57, 20);
            this.DynamicSettingsTargetZUpDown.TabIndex = 23;
            this.DynamicSettingsTargetZUpDown.ValueChanged += new System.EventHandler(this.Dynamic_Settings_Z_Changed);
            // 
            // DynamicSettingsTargetYUpDown
            // 
            this.DynamicSettingsTargetYUpDown.DecimalPlaces = 1;
            this.DynamicSettingsTargetYUpDown.Location = new System.Drawing.Point(67, 202);
            this.DynamicSettingsTargetYUpDown.Maximum = new decimal(new int[] {
                        1000,
                        0,
                        0,
                        0});
            this.DynamicSettingsTargetYUpDown.Minimum = new decimal(new int[] {
                        1000,
                        0,
                        0,
                        -2147483648});
            this.DynamicSettingsTargetYUpDown.Name = "DynamicSettingsTargetYUpDown";
            this.DynamicSettingsTargetYUpDown.Size = new System.Drawing.Size(57, 20);
            this.DynamicSettingsTargetYUpDown.TabIndex = 22;
            this.DynamicSettingsTargetYUpDown.ValueChanged += new System.EventHandler(this.Dynamic_Settings_Y_Changed);
            // 
            // DynamicSettingsTargetXUpDown
            // 
            this.DynamicSettingsTargetXUpDown.DecimalPlaces = 1;
            this.DynamicSettingsTargetXUpDown.Location = new System.Drawing.Point(6, 202);
            this.DynamicSettingsTargetXUpDown.Maximum = new decimal(new int[] {
                        1000,
                        0,
                        0,
                        0});
            this.DynamicSettingsTargetXUpDown.Minimum = new decimal(new int[] {
                        1000,
                        0,
                        0,
                        -2147483648});
            this.DynamicSettingsTargetXUpDown.Name = "DynamicSettingsTargetXUpDown";
            this.DynamicSettingsTargetXUpDown.Size = new System.Drawing.Size(57, 20);
            this.DynamicSettingsTargetXUpDown.TabIndex = 21;
            this.DynamicSettingsTargetXUpDown.ValueChanged += new System.EventHandler(this.Dynamic_Settings_X_Changed);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 185);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(71, 13);
            this.label9.TabIndex = 20;
            this.label9.Text = "Target (XYZ):";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 95);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(76, 13);
            this.label8.TabIndex = 19;
            this.label8.Text = "Dynamic LOD:";
            // 
            // ResetDynamicSettingsButton
            // 
            this.ResetDynamicSettingsButton.Location = new System.Drawing.Point(6, 231);
            this.ResetDynamicSettingsButton.Name = "ResetDynamicSettingsButton";
            this.ResetDynamicSettingsButton.Size = new System.Drawing.Size(179, 23);
            this.ResetDynamicSettingsButton.TabIndex = 12;
            this.ResetDynamicSettingsButton.Text = "Reset Dynamic Settings";
            this.ResetDynamicSettingsButton.UseVisualStyleBackColor = true;
            this.ResetDynamicSettingsButton.Click += new System.EventHandler(this.Reset_Dynamic_Settings_Clicked);
            // 
            // DynamicSettingsBrightnessAlphaUpDown
            // 
            this.DynamicSettingsBrightnessAlphaUpDown.DecimalPlaces = 2;
            this.DynamicSettingsBrightnessAlphaUpDown.Increment = new decimal(new int[] {
                        1,
                        0,
                        0,
                        65536});
            this.DynamicSettingsBrightnessAlphaUpDown.Location = new System.Drawing.Point(144, 158);
            this.DynamicSettingsBrightnessAlphaUpDown.Maximum = new decimal(new int[] {
                        1,
                        0,
                        0,
                        0});
            this.DynamicSettingsBrightnessAlphaUpDown.Name = "DynamicSettingsBrightnessAlphaUpDown";
            this.DynamicSettingsBrightnessAlphaUpDown.Size = new System.Drawing.Size(41, 20);
            this.DynamicSettingsBrightnessAlphaUpDown.TabIndex = 17;
            this.DynamicSettingsBrightnessAlphaUpDown.Value = new decimal(new int[] {
                        10,
                        0,
                        0,
                        65536});
            this.DynamicSettingsBrightnessAlphaUpDown.ValueChanged += new System.EventHandler(this.Dynamic_Settings_Alpha_Changed);
            // 
            // DynamicSettingsBrightnessBlueUpDown
            // 
            this.DynamicSettingsBrightnessBlueUpDown.DecimalPlaces = 2;
            this.DynamicSettingsBrightnessBlueUpDown.Increment = new decimal(new int[] {
                        1,
                        0,
                        0,
                        65536});
            this.DynamicSettingsBrightnessBlueUpDown.Location = new System.Drawing.Point(98, 158);
            this.DynamicSettingsBrightnessBlueUpDown.Maximum = new decimal(new int[] {
                        1,
                        0,
                        0,
                        0});
            this.DynamicSettingsBrightnessBlueUpDown.Name = "DynamicSettingsBrightnessBlueUpDown";
            this.DynamicSettingsBrightnessBlueUpDown.Size = new System.Drawing.Size(41, 20);
            this.DynamicSettingsBrightnessBlueUpDown.TabIndex = 16;
            this.DynamicSettingsBrightnessBlueUpDown.Value = new decimal(new int[] {
                        10,
                        0,
                        0,
                        65536});
            this.DynamicSettingsBrightnessBlueUpDown.ValueChanged += new System.EventHandler(this.Dynamic_Settings_Blue_Changed);
            // 
            // DynamicSettingsBrightnessGreenUpDown
            // 
            this.DynamicSettingsBrightnessGreenUpDown.DecimalPlaces = 2;
            this.DynamicSettingsBrightnessGreenUpDown.Increment = new decimal(new int[] {
                        1,
                        0,
                        0,
                        65536});
            this.DynamicSettingsBrightnessGreenUpDown.Location = new System.Drawing.Point(52, 158);
            this.DynamicSettingsBrightnessGreenUpDown.Maximum = new decimal(new int[] {
                        1,
                        0,
                        0,
                        0});
            this.DynamicSettingsBrightnessGreenUpDown.Name = "DynamicSettingsBrightnessGreenUpDown";
            this.DynamicSettingsBrightnessGreenUpDown.Size = new System.Drawing.Size(41, 20);
            this.DynamicSettingsBrightnessGreenUpDown.TabIndex = 15;
            this.DynamicSettingsBrightnessGreenUpDown.Value = new decimal(new int[] {
                        10,
                        0,
                        0,
                        65536});
            this.DynamicSettingsBrightnessGreenUpDown.ValueChanged += new System.EventHandler(this.Dynamic_Settings_Green_Changed);
            // 
            // DynamicSettingsBrightnessRedUpDown
            // 
            this.DynamicSettingsBrightnessRedUpDown.DecimalPlaces = 2;
            this.DynamicSettingsBrightnessRedUpDown.Increment = new decimal(new int[] {
                        1,
                        0,
                        0,
                        65536});
            this.DynamicSettingsBrightnessRedUpDown.Location = new System.Drawing.Point(6, 158);
            this.DynamicSettingsBrightnessRedUpDown.Maximum = new decimal(new int[] {
                        1,
                        0,
                        0,
                        0});
            this.DynamicSettingsBrightnessRedUpDown.Name = "DynamicSettingsBrightnessRedUpDown";
            this.DynamicSettingsBrightnessRedUpDown.Size = new System.Drawing.Size(41, 20);
            this.DynamicSettingsBrightnessRedUpDown.TabIndex = 14;
            this.DynamicSettingsBrightnessRedUpDown.Value = new decimal(new int[] {
                        10,
                        0,
                        0,
                        65536});
            this.DynamicSettingsBrightnessRedUpDown.ValueChanged += new System.EventHandler(this.Dynamic_Settings_Red_Changed);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 141);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(98, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Brightness (RGBA):";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 56);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(30, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "Size:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(43, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Energy:";
            // 
            // DynamicSettingsLODTrackBar
            // 
            this.DynamicSettingsLODTrackBar.Location = new System.Drawing.Point(6, 110);
            this.DynamicSettingsLODTrackBar.Maximum = 100;
            this.DynamicSettingsLODTrackBar.Name = "DynamicSettingsLODTrackBar";
            this.DynamicSettingsLODTrackBar.Size = new System.Drawing.Size(183, 45);
            this.DynamicSettingsLODTrackBar.TabIndex = 18;
            this.DynamicSettingsLODTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.DynamicSettingsLODTrackBar.Value = 100;
            this.DynamicSettingsLODTrackBar.ValueChanged += new System.EventHandler(this.Dynamic_Settings_LOD_Changed);
            // 
            // DynamicSettingsSizeTrackBar
            // 
            this.DynamicSettingsSizeTrackBar.Location = new System.Drawing.Point(6, 71);
            this.DynamicSettingsSizeTrackBar.Maximum = 100;
            this.DynamicSettingsSizeTrackBar.Name = "DynamicSettingsSizeTrackBar";
            this.DynamicSettingsSizeTrackBar.Size = new System.Drawing.Size(183, 45);
            this.DynamicSettingsSizeTrackBar.TabIndex = 4;
            this.DynamicSettingsSizeTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.DynamicSettingsSizeTrackBar.Value = 100;
            this.DynamicSettingsSizeTrackBar.ValueChanged += new System.EventHandler(this.Dynamic_Settings_Size_Changed);
            // 
            // DynamicSettingsEnergyTrackBar
            // 
            this.DynamicSettingsEnergyTrackBar.Location = new System.Drawing.Point(6, 32);
            this.DynamicSettingsEnergyTrackBar.Maximum = 100;
            this.DynamicSettingsEnergyTrackBar.Name = "DynamicSettingsEnergyTrackBar";
            this.DynamicSettingsEnergyTrackBar.Size = new System.Drawing.Size(183, 45);
            this.DynamicSettingsEnergyTrackBar.TabIndex = 0;
            this.DynamicSettingsEnergyTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.DynamicSettingsEnergyTrackBar.Value = 100;
            this.DynamicSettingsEnergyTrackBar.ValueChanged += new System.EventHandler(this.Dynamic_Settings_Energy_Changed);
            // 
            // SleepSimulationGroupBox
            // 
            this.SleepSimulationGroupBox.Controls.Add(this.SleepSimulationCheckBox);
            this.SleepSimulationGroupBox.Controls.Add(this.AwakeStateLabel);
            this.SleepSimulationGroupBox.Controls.Add(this.label14);
            this.SleepSimulationGroupBox.Controls.Add(this.TimeToSteadyLabel);
            this.SleepSimulationGroupBox.Controls.Add(this.label12);
            this.SleepSimulationGroupBox.Controls.Add(this.SteadyStateTimerLabel);
            this.SleepSimulationGroupBox.Controls.Add(this.label11);
            this.SleepSimulationGroupBox.Location = new System.Drawing.Point(12, 652);
            this.SleepSimulationGroupBox.Name = "SleepSimulationGroupBox";
            this.SleepSimulationGroupBox.Size = new System.Drawing.Size(190, 112);
            this.SleepSimulationGroupBox.TabIndex = 11;
            this.SleepSimulationGroupBox.TabStop = false;
            this.SleepSimulationGroupBox.Text = "Sleep Simulation";
            // 
            // SleepSimulationCheckBox
            // 
            this.SleepSimulationCheckBox.AutoSize = true;
            this.SleepSimulationCheckBox.Location = new System.Drawing.Point(9, 89);
            this.SleepSimulationCheckBox.Name = "SleepSimulationCheckBox";
            this.SleepSimulationCheckBox.Size = new System.Drawing.Size(140, 17);
            this.SleepSimulationCheckBox.TabIndex = 13;
            this.SleepSimulationCheckBox.Text = "Enable Sleep Simulation";
            this.SleepSimulationCheckBox.UseVisualStyleBackColor = true;
            this.SleepSimulationCheckBox.CheckedChanged += new System.EventHandler(this.Sleep_Simulation_Check_Box_Clicked);
            // 
            // AwakeStateLabel
            // 
            this.AwakeStateLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.AwakeStateLabel.Location = new System.Drawing.Point(103, 60);
            this.AwakeStateLabel.Name = "AwakeStateLabel";
            this.AwakeStateLabel.Size = new System.Drawing.Size(82, 19);
            this.AwakeStateLabel.TabIndex = 12;
            this.AwakeStateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(35, 63);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(71, 13);
            this.label14.TabIndex = 11;
            this.label14.Text = "Awake State:";
            // 
            // TimeToSteadyLabel
            // 
            this.TimeToSteadyLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TimeToSteadyLabel.Location = new System.Drawing.Point(103, 36);
            this.TimeToSteadyLabel.Name = "TimeToSteadyLabel";
            this.TimeToSteadyLabel.Size = new System.Drawing.Size(82, 19);
            this.TimeToSteadyLabel.TabIndex = 10;
            this.TimeToSteadyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(21, 39);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(85, 13);
            this.label12.TabIndex = 9;
            this.label12.Text = "Time To Steady:";
            // 
            // SteadyStateTimerLabel
            // 
            this.SteadyStateTimerLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SteadyStateTimerLabel.Location = new System.Drawing.Point(103, 13);
            this.SteadyStateTimerLabel.Name = "SteadyStateTimerLabel";
            this.SteadyStateTimerLabel.Size = new System.Drawing.Size(82, 19);
            this.SteadyStateTimerLabel.TabIndex = 8;
            this.SteadyStateTimerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 16);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 13);
            this.label11.TabIndex = 7;
            this.label11.Text = "Steady State Timer:";
            // 
            // SimulationWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(217, 805);
            this.ControlBox = false;
            this.Controls.Add(this.SleepSimulationGroupBox);
            this.Controls.Add(this.RuntimeLabel);
            this.Controls.Add(this.DynamicSettingsGroupBox);
            this.Controls.Add(this.HideEmitterGroupBox);
            this.Controls.Add(this.MotionGroupBox);
            this.Controls.Add(this.RemoveEmitterGroupBox);
            this.Controls.Add(this.RestartGroupBox);
            this.Controls.Add(this.SingleStepButton);
            this.Controls.Add(this.PauseButton);
            this.Controls.Add(this.StopButton);
            this.Controls.Add(this.PlayButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(223, 829);
            this.Name = "SimulationWindow";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Simulation";
            this.RestartGroupBox.ResumeLayout(false);
            this.RestartGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RestartIntervalUpDown)).EndInit();
            this.RemoveEmitterGroupBox.ResumeLayout(false);
            this.RemoveEmitterGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RemoveEmitterTimeUpDown)).EndInit();
            this.MotionGroupBox.ResumeLayout(false);
            this.MotionGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CyclesPerSecondUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MotionSizeUpDown)).EndInit();
            this.HideEmitterGroupBox.ResumeLayout(false);
            this.HideEmitterGroupBox.PerformLayout();
            this.DynamicSettingsGroupBox.ResumeLayout(false);
            this.DynamicSettingsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsTargetZUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsTargetYUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsTargetXUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsBrightnessAlphaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsBrightnessBlueUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsBrightnessGreenUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsBrightnessRedUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsLODTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsSizeTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DynamicSettingsEnergyTrackBar)).EndInit();
            this.SleepSimulationGroupBox.ResumeLayout(false);
            this.SleepSimulationGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Initializes the fields.
        /// </summary>
        private void InitFields() {
            // Runs while SimulationPlaying is still false, so the Runtime setter does not refresh
            // the label, and it keeps the "Stopped" text set in the designer.
            this.Runtime = 0;
            SimulationPlaying = false;
            SimulationPaused = false;
            HideEmitterPulseButtonDown = false;
            // AwakeStateLabel starts with no text. The AwakeState setter writes only when the
            // value differs from IsAwake, so with this start value the first AwakeState = true
            // leaves the label blank, and the first false writes "Sleep".
            IsAwake = true;
        }
        
        /// <summary>
        /// The lenght of time the simulation has been running
        /// </summary>
        public int Runtime {
            // Holds milliseconds, as Update_Runtime_Display reads it, dividing by 60000 for
            // minutes and by 1000 for seconds.
            get {
                return CurrentRuntime;
            }
            // Stores the value every time but refreshes the label only while playing; when
            // stopped, the label keeps "Stopped".
            set {
                this.CurrentRuntime = value;
                if (SimulationPlaying) {
                    Update_Runtime_Display();
                }
            }
        }
        
        /// <summary>
        /// Flag whether the simulation is currently playing
        /// </summary>
        public bool Playing {
            get {
                return SimulationPlaying;
            }
            // Always refreshes the label: setting false shows "Stopped", and setting true shows
            // the stored runtime at once, including the paused suffix if Paused is set.
            set {
                SimulationPlaying = value;
                Update_Runtime_Display();
            }
        }
        
        /// <summary>
        /// Flag whether the simulation is currently paused
        /// </summary>
        public bool Paused {
            get {
                return SimulationPaused;
            }
            // Refreshes only while playing, so setting a pause flag while stopped does not replace
            // "Stopped" with a runtime.
            set {
                SimulationPaused = value;
                if (SimulationPlaying) {
                    Update_Runtime_Display();
                }
            }
        }
        
        /// <summary>
        /// Flag whether or not to restart the simulation when the
        /// particle count reaches 0
        /// </summary>
        public bool RestartOnZeroParticles {
            get {
                return RestartOnZeroParticlesCheckBox.Checked;
            }
            set {
                // Detaching with a new delegate for the same instance and method removes the
                // designer's subscription, so this assignment raises no RestartParametersChanged.
                // The same detach, assign and reattach pattern repeats in every setter below.
                RestartOnZeroParticlesCheckBox.CheckedChanged -= new System.EventHandler(Restart_On_Zero_Particles_Check_Box_Clicked);
                RestartOnZeroParticlesCheckBox.Checked = value;
                RestartOnZeroParticlesCheckBox.CheckedChanged += new System.EventHandler(Restart_On_Zero_Particles_Check_Box_Clicked);
            }
        }
        
        /// <summary>
        /// Flag whether or not to restart the simulation after a certain
        /// time interval has elapsed
        /// </summary>
        public bool RestartOnInterval {
            get {
                return RestartIntervalCheckBox.Checked;
            }
            set {
                RestartIntervalCheckBox.CheckedChanged -= new System.EventHandler(Restart_Interval_Check_Box_Clicked);
                RestartIntervalCheckBox.Checked = value;
                RestartIntervalCheckBox.CheckedChanged += new System.EventHandler(Restart_Interval_Check_Box_Clicked);
            }
        }
        
        /// <summary>
        /// The lenght of time to wait before restarting the simulation
        /// </summary>
        public int RestartInterval {
            get {
                // The up-down has no decimal places, so the value is whole; Convert.ToInt32 would
                // round any fraction to the nearest even integer.
                return System.Convert.ToInt32(RestartIntervalUpDown.Value);
            }
            set {
                RestartIntervalUpDown.ValueChanged -= new System.EventHandler(Restart_Interval_Changed);
                // NumericUpDown.Value throws ArgumentOutOfRangeException outside 0..120; the
                // reattach line below is then not reached.
                decimal IntervalDecimalValue = ((decimal)(value));
                RestartIntervalUpDown.Value = IntervalDecimalValue;
                RestartIntervalUpDown.ValueChanged += new System.EventHandler(Restart_Interval_Changed);
            }
        }
        
        /// <summary>
        /// Flag whether or not to remove the emitter after a certain
        /// time interval has elapsed
        /// </summary>
        public bool RemoveEmitter {
            get {
                return RemoveEmitterCheckBox.Checked;
            }
            set {
                RemoveEmitterCheckBox.CheckedChanged -= new System.EventHandler(Remove_Emitter_Check_Box_Clicked);
                RemoveEmitterCheckBox.Checked = value;
                RemoveEmitterCheckBox.CheckedChanged += new System.EventHandler(Remove_Emitter_Check_Box_Clicked);
            }
        }
        
        /// <summary>
        /// The lenght of time to wait before removing the emitter
        /// </summary>
        public int RemoveEmitterTime {
            get {
                // Returns whole seconds, in the 0..120 range set in InitializeComponent.
                return System.Convert.ToInt32(RemoveEmitterTimeUpDown.Value);
            }
            set {
                RemoveEmitterTimeUpDown.ValueChanged -= new System.EventHandler(Remove_Emitter_Time_Changed);
                decimal RemoveTimeDecimalValue = ((decimal)(value));
                // Values outside 0..120 throw ArgumentOutOfRangeException from
                // NumericUpDown.Value.
                RemoveEmitterTimeUpDown.Value = RemoveTimeDecimalValue;
                RemoveEmitterTimeUpDown.ValueChanged += new System.EventHandler(Remove_Emitter_Time_Changed);
            }
        }
        
        /// <summary>
        /// Flag whether to hide the emitter by default
        /// </summary>
        public bool HideEmitterByDefault {
            get {
                return HideEmitterByDefaultCheckBox.Checked;
            }
            set {
                HideEmitterByDefaultCheckBox.CheckedChanged -= new System.EventHandler(Hide_Emitter_By_Default_Check_Box_Clicked);
                HideEmitterByDefaultCheckBox.Checked = value;
                HideEmitterByDefaultCheckBox.CheckedChanged += new System.EventHandler(Hide_Emitter_By_Default_Check_Box_Clicked);
            }
        }
        
        /// <summary>
        /// Flag whether the hide emitter pulse button is depressed
        /// </summary>
        public bool HideEmitterPulsed {
            // Reflects the last pulse value set, which the mouse handlers change on press, release
            // or leave.
            get {
                return HideEmitterPulseButtonDown;
            }
            set {
                // Unlike the other setters, this one always raises HideEmitterPulse, even when the
                // value is unchanged, so every press and every release reaches subscribers, who
                // read HideEmitterPulsed to tell which.
                HideEmitterPulseButtonDown = value;
                raise_HideEmitterPulse(this, null);
            }
        }
        
        /// <summary>
        /// Flag whether or not to use the motion simulation routine
        /// </summary>
        public bool MotionActive {
            get {
                return MotionActiveCheckBox.Checked;
            }
            set {
                MotionActiveCheckBox.CheckedChanged -= new System.EventHandler(Motion_Active_Check_Box_Clicked);
                MotionActiveCheckBox.Checked = value;
                MotionActiveCheckBox.CheckedChanged += new System.EventHandler(Motion_Active_Check_Box_Clicked);
            }
        }
        
        /// <summary>
        /// The type of motion to use
        /// </summary>
        public int MotionType {
            get {
                // Returns -1 until something is selected, because the designer adds the two items
                // "Circular" and "Square" but sets no initial SelectedIndex.
                return MotionTypeComboBox.SelectedIndex;
            }
            set {
                MotionTypeComboBox.SelectedIndexChanged -= new System.EventHandler(Motion_Type_Combo_Box_Selected_Index_Changed);
                // Accepts -1 to clear the selection or 0..1 for the two items; other values throw
                // ArgumentOutOfRangeException from the combo box.
                MotionTypeComboBox.SelectedIndex = value;
                MotionTypeComboBox.SelectedIndexChanged += new System.EventHandler(Motion_Type_Combo_Box_Selected_Index_Changed);
            }
        }
        
        /// <summary>
        /// The distance the 'emitter particle' travels during 1 cycle
        /// </summary>
        public float MotionSize {
            get {
                // Converts through double to float, so the two-decimal value 0.75 comes back as
                // the nearest float.
                return ((float)(System.Convert.ToDouble(MotionSizeUpDown.Value)));
            }
            set {
                MotionSizeUpDown.ValueChanged -= new System.EventHandler(Motion_Size_Changed);
                // The control range is 0..120 with two displayed decimals; Convert.ToDecimal on a
                // float keeps at most seven significant digits.
                decimal SizeDecimalValue = System.Convert.ToDecimal(value);
                MotionSizeUpDown.Value = SizeDecimalValue;
                MotionSizeUpDown.ValueChanged += new System.EventHandler(Motion_Size_Changed);
            }
        }
        
        /// <summary>
        /// The number of cycles the 'emitter particle' will complete in 1 second
        /// </summary>
        public float CyclesPerSecond {
            get {
                // Default value is 0.5 cycles per second, from the decimal with scale 1 in
                // InitializeComponent.
                return ((float)(System.Convert.ToDouble(CyclesPerSecondUpDown.Value)));
            }
            set {
                CyclesPerSecondUpDown.ValueChanged -= new System.EventHandler(Cycles_Per_Second_Changed);
                decimal RateDecimalValue = System.Convert.ToDecimal(value);
                CyclesPerSecondUpDown.Value = RateDecimalValue;
                CyclesPerSecondUpDown.ValueChanged += new System.EventHandler(Cycles_Per_Second_Changed);
            }
        }
        
        /// <summary>
        /// Gets or sets the percentage of the default energy variation to use
        /// </summary>
        public float Energy {
            get {
                // Maps trackbar 0..100 to 0..1, for example 75 to 0.75.
                return ((float)(((float)(DynamicSettingsEnergyTrackBar.Value)) / 100d));
            }
            set {
                DynamicSettingsEnergyTrackBar.ValueChanged -= new System.EventHandler(Dynamic_Settings_Energy_Changed);
                // Multiplies by 100 and truncates. A float of 0.29 is stored slightly below 0.29,
                // so the product is about 28.99999 and the trackbar gets 28. Values above 1.0 give
                // more than 100, and TrackBar.Value throws ArgumentOutOfRangeException.
                DynamicSettingsEnergyTrackBar.Value = ((int)((value * 100d)));
                DynamicSettingsEnergyTrackBar.ValueChanged += new System.EventHandler(Dynamic_Settings_Energy_Changed);
            }
        }
        
        /// <summary>
        /// Gets or sets the percentage of the default size variation to use
        /// </summary>
        public new float Size {
            // Declared with new, so it hides Form.Size only when the caller uses a
            // SimulationWindow reference; through a Form or Control reference, Size is still the
            // window size.
            get {
                return ((float)(((float)(DynamicSettingsSizeTrackBar.Value)) / 100d));
            }
            set {
                DynamicSettingsSizeTrackBar.ValueChanged -= new System.EventHandler(Dynamic_Settings_Size_Changed);
                // Same mapping as Energy: value times 100, truncated into 0..100.
                DynamicSettingsSizeTrackBar.Value = ((int)((value * 100d)));
                DynamicSettingsSizeTrackBar.ValueChanged += new System.EventHandler(Dynamic_Settings_Size_Changed);
            }
        }
        
        /// <summary>
        /// Gets or sets the percentage of the dynamic LOD variation to use
        /// </summary>
        public float DynamicLOD {
            get {
                // Same 0..1 scale as Energy and Size, defaulting to 1.0 from trackbar value 100.
                return ((float)(((float)(DynamicSettingsLODTrackBar.Value)) / 100d));
            }
            set {
                DynamicSettingsLODTrackBar.ValueChanged -= new System.EventHandler(Dynamic_Settings_LOD_Changed);
                DynamicSettingsLODTrackBar.Value = ((int)((value * 100d)));
                DynamicSettingsLODTrackBar.ValueChanged += new System.EventHandler(Dynamic_Settings_LOD_Changed);
            }
        }
        
        /// <summary>
        /// Gets or sets the percentage of the default brightness variation
        /// to use
        /// </summary>
        public Color Brightness {
            get {
                decimal r = DynamicSettingsBrightnessRedUpDown.Value;
                decimal g = DynamicSettingsBrightnessGreenUpDown.Value;
                decimal b = DynamicSettingsBrightnessBlueUpDown.Value;
                decimal a = DynamicSettingsBrightnessAlphaUpDown.Value;
                // Color.FromArgb takes alpha first, then red, green and blue. Each 0..1 value
                // times 255 is truncated, so 1.0 gives 255 and 0.5 gives 127, since 127.5 loses
                // its fraction.
                return Color.FromArgb(((int)((((float)(System.Convert.ToDouble(a))) * 255d))), ((int)((((float)(System.Convert.ToDouble(r))) * 255d))), ((int)((((float)(System.Convert.ToDouble(g))) * 255d))), ((int)((((float)(System.Convert.ToDouble(b))) * 255d))));
            }
            set {
                // All four handlers are detached before any channel changes, so subscribers never
                // see a brightness with some channels new and some old, and no event is raised at
                // all.
                DynamicSettingsBrightnessRedUpDown.ValueChanged -= new System.EventHandler(Dynamic_Settings_Red_Changed);
                DynamicSettingsBrightnessGreenUpDown.ValueChanged -= new System.EventHandler(Dynamic_Settings_Green_Changed);
                DynamicSettingsBrightnessBlueUpDown.ValueChanged -= new System.EventHandler(Dynamic_Settings_Blue_Changed);
                DynamicSettingsBrightnessAlphaUpDown.ValueChanged -= new System.EventHandler(Dynamic_Settings_Alpha_Changed);
                // Each byte divided by 255 gives 0..1, for example 255 to 1.0 and 0 to 0, which
                // fits the 0..1 range of the up-downs.
                decimal RDecimalValue = System.Convert.ToDecimal(((float)(value.R / 255d)));
                DynamicSettingsBrightnessRedUpDown.Value = RDecimalValue;
                decimal GDecimalValue = System.Convert.ToDecimal(((float)(value.G / 255d)));
                DynamicSettingsBrightnessGreenUpDown.Value = GDecimalValue;
                decimal BDecimalValue = System.Convert.ToDecimal(((float)(value.B / 255d)));
                DynamicSettingsBrightnessBlueUpDown.Value = BDecimalValue;
                decimal ADecimalValue = System.Convert.ToDecimal(((float)(value.A / 255d)));
                DynamicSettingsBrightnessAlphaUpDown.Value = ADecimalValue;
                DynamicSettingsBrightnessRedUpDown.ValueChanged += new System.EventHandler(Dynamic_Settings_Red_Changed);
                DynamicSettingsBrightnessGreenUpDown.ValueChanged += new System.EventHandler(Dynamic_Settings_Green_Changed);
                DynamicSettingsBrightnessBlueUpDown.ValueChanged += new System.EventHandler(Dynamic_Settings_Blue_Changed);
                DynamicSettingsBrightnessAlphaUpDown.ValueChanged += new System.EventHandler(Dynamic_Settings_Alpha_Changed);
            }
        }
        
        /// <summary>
        /// Gets or sets the target the particle will travel away from
        /// </summary>
        public SimulationWindow.TargetVector Target {
            get {
                // Builds a new struct on each read from the three up-downs, each within
                // -1000..1000 with one decimal place.
                SimulationWindow.TargetVector TargetPoint = new SimulationWindow.TargetVector();
                decimal x = DynamicSettingsTargetXUpDown.Value;
                TargetPoint.x = ((float)(System.Convert.ToDouble(x)));
                decimal y = DynamicSettingsTargetYUpDown.Value;
                TargetPoint.y = ((float)(System.Convert.ToDouble(y)));
                decimal z = DynamicSettingsTargetZUpDown.Value;
                TargetPoint.z = ((float)(System.Convert.ToDouble(z)));
                return TargetPoint;
            }
            set {
                // Detaches all three handlers first, so setting the target raises no
                // DynamicSettingsChanged. A coordinate outside -1000..1000 throws from
                // NumericUpDown.Value.
                DynamicSettingsTargetXUpDown.ValueChanged -= new System.EventHandler(Dynamic_Settings_X_Changed);
                DynamicSettingsTargetYUpDown.ValueChanged -= new System.EventHandler(Dynamic_Settings_Y_Changed);
                DynamicSettingsTargetZUpDown.ValueChanged -= new System.EventHandler(Dynamic_Settings_Z_Changed);
                decimal XDecimalValue = System.Convert.ToDecimal(value.x);
                DynamicSettingsTargetXUpDown.Value = XDecimalValue;
                decimal YDecimalValue = System.Convert.ToDecimal(value.y);
                DynamicSettingsTargetYUpDown.Value = YDecimalValue;
                decimal ZDecimalValue = System.Convert.ToDecimal(value.z);
                DynamicSettingsTargetZUpDown.Value = ZDecimalValue;
                DynamicSettingsTargetXUpDown.ValueChanged += new System.EventHandler(Dynamic_Settings_X_Changed);
                DynamicSettingsTargetYUpDown.ValueChanged += new System.EventHandler(Dynamic_Settings_Y_Changed);
                DynamicSettingsTargetZUpDown.ValueChanged += new System.EventHandler(Dynamic_Settings_Z_Changed);
            }
        }
        
        /// <summary>
        /// Flag whether or not to use the sleep/wake simulation routine
        /// </summary>
        public bool SleepSimulationActive {
            get {
                // Only the checkbox is read here; the readouts below are written by the host from
                // engine values.
                return SleepSimulationCheckBox.Checked;
            }
            set {
                SleepSimulationCheckBox.CheckedChanged -= new System.EventHandler(Sleep_Simulation_Check_Box_Clicked);
                SleepSimulationCheckBox.Checked = value;
                SleepSimulationCheckBox.CheckedChanged += new System.EventHandler(Sleep_Simulation_Check_Box_Clicked);
            }
        }
        
        /// <summary>
        /// The current 'Steady State Timer' reading from the particle engine
        /// </summary>
        public float SteadyStateTimer {
            set {
                // Write-only readout; Convert.ToString formats the float using the current
                // culture.
                SteadyStateTimerLabel.Text = System.Convert.ToString(value);
            }
        }
        
        /// <summary>
        /// The current 'Time To Steady' reading from the particle engine
        /// </summary>
        public float TimeToSteadyState {
            set {
                // Write-only readout shown beside "Time To Steady", formatted like
                // SteadyStateTimer.
                TimeToSteadyLabel.Text = System.Convert.ToString(value);
            }
        }
        
        /// <summary>
        /// The current 'Awake' state of the particle engine
        /// </summary>
        public bool AwakeState {
            set {
                // Writes the label only on a change of state, which avoids resetting the text on
                // every update; IsAwake is then always stored.
                if (value != IsAwake) {
                    string TextWord;
                    if (value) {
                        TextWord = "Awake";
                    }
                    else {
                        TextWord = "Sleep";
                    }
                    AwakeStateLabel.Text = TextWord;
                }
                IsAwake = value;
            }
        }
        
        /// <summary>
        /// Occurs after the 'Play' button has been clicked
        /// </summary>
        public event System.EventHandler PlayButtonClicked;
        /// <summary>
        /// Occurs after the 'Stop' button has been clicked
        /// </summary>
        public event System.EventHandler StopButtonClicked;
        /// <summary>
        /// Occurs after the 'Pause' button has been clicked
        /// </summary>
        public event System.EventHandler PauseButtonClicked;
        /// <summary>
        /// Occurs after the 'Single Step' button has been clicked
        /// </summary>
        public event System.EventHandler SingleStepButtonClicked;
        /// <summary>
        /// Occurs after a parameter on the Restart Parameters area has been
        /// changed
        /// </summary>
        public event System.EventHandler RestartParametersChanged;
        /// <summary>
        /// Occurs after a parameter on the Remove Emitter Parameters area has
        /// been changed
        /// </summary>
        public event System.EventHandler RemoveEmitterParametersChanged;
        /// <summary>
        /// Occurs after a parameter on the Hide Emitter Parameters area has
        /// been changed
        /// </summary>
        public event System.EventHandler HideEmitterParametersChanged;
        /// <summary>
        /// Occurs when the 'Hide Emitter Pulse' button is pressed or released
        /// </summary>
        public event System.EventHandler HideEmitterPulse;
        /// <summary>
        /// Occurs after a parameter on the Motion Simulation Parameters area
        /// has been changed
        /// </summary>
        public event System.EventHandler MotionSimulationParametersChanged;
        /// <summary>
        /// Occurs after a parameter on the dynamic settings area has been
        /// changed
        /// </summary>
        public event System.EventHandler DynamicSettingsChanged;
        /// <summary>
        /// Occurs after a parameter on the sleep simulation settings area has been
        /// changed
        /// </summary>
        public event System.EventHandler SleepSimulationSettingsChanged;
        
        /// <summary>
        /// Each raise_ method copies the delegate to a local before testing it, so a handler that
        /// unsubscribes between the null test and the call cannot leave a null to invoke. With no
        /// subscribers, nothing happens.
        /// </summary>
        protected void raise_PlayButtonClicked(object sender, System.EventArgs e) {
            System.EventHandler handler = this.PlayButtonClicked;
            if ((handler != null)) {
                handler(sender, e);
            }
        }
        
        protected void raise_StopButtonClicked(object sender, System.EventArgs e) {
            System.EventHandler handler = this.StopButtonClicked;
            if ((handler != null)) {
                handler(sender, e);
            }
        }
        
        protected void raise_PauseButtonClicked(object sender, System.EventArgs e) {
            System.EventHandler handler = this.PauseButtonClicked;
            if ((handler != null)) {
                handler(sender, e);
            }
        }
        
        protected void raise_SingleStepButtonClicked(object sender, System.EventArgs e) {
            System.EventHandler handler = this.SingleStepButtonClicked;
            if ((handler != null)) {
                handler(sender, e);
            }
        }
        
        protected void raise_RestartParametersChanged(object sender, System.EventArgs e) {
            System.EventHandler handler = this.RestartParametersChanged;
            if ((handler != null)) {
                handler(sender, e);
            }
        }
        
        protected void raise_RemoveEmitterParametersChanged(object sender, System.EventArgs e) {
            System.EventHandler handler = this.RemoveEmitterParametersChanged;
            if ((handler != null)) {
                handler(sender, e);
            }
        }
        
        protected void raise_HideEmitterParametersChanged(object sender, System.EventArgs e) {
            System.EventHandler handler = this.HideEmitterParametersChanged;
            if ((handler != null)) {
                handler(sender, e);
            }
        }
        
        /// <summary>
        /// Raised on both press and release of the pulse button, through the HideEmitterPulsed
        /// setter.
        /// </summary>
        protected void raise_HideEmitterPulse(object sender, System.EventArgs e) {
            System.EventHandler handler = this.HideEmitterPulse;
            if ((handler != null)) {
                handler(sender, e);
            }
        }
        
        protected void raise_MotionSimulationParametersChanged(object sender, System.EventArgs e) {
            System.EventHandler handler = this.MotionSimulationParametersChanged;
            if ((handler != null)) {
                handler(sender, e);
            }
        }
        
        /// <summary>
        /// Shared by all ten dynamic-setting controls and by the reset button, so subscribers must
        /// read back every dynamic property rather than one value.
        /// </summary>
        protected void raise_DynamicSettingsChanged(object sender, System.EventArgs e) {
            System.EventHandler handler = this.DynamicSettingsChanged;
            if ((handler != null)) {
                handler(sender, e);
            }
        }
        
        protected void raise_SleepSimulationSettingsChanged(object sender, System.EventArgs e) {
            System.EventHandler handler = this.SleepSimulationSettingsChanged;
            if ((handler != null)) {
                handler(sender, e);
            }
        }
        
        /// <summary>
        /// Updates the Runtime label on the form as needed
        /// </summary>
        private void Update_Runtime_Display() {
            // Worked example: 83456 ms gives Minute 83456/60000 = 1, Second (83456 - 60000)/1000 =
            // 23, Hundredths (83456 - 83000)/10 = 45, shown as "Runtime: 01:23:45". Integer
            // division drops the leftover millisecond digit.
            if (SimulationPlaying) {
                int Minute;
                int Time = CurrentRuntime;
                Minute = Time / 60000;
                int Second;
                Second = (Time - (Minute * 60000)) / 1000;
                int Hundredths;
                Hundredths = (Time - (((Minute * 60) + Second) * 1000)) / 10;
                string TimeString;
                if ((SimulationPaused == false)) {
                    // The "##00" format pads minutes to at least two digits but does not cap them,
                    // so 125 minutes prints as "125".
                    TimeString = string.Format(@"Runtime: {0}:{1}:{2}", Minute.ToString("##00"), Second.ToString("00"), Hundredths.ToString("00"));
                }
                else {
                    // Same layout with " (Paused)" appended while SimulationPaused is set.
                    TimeString = string.Format(@"Runtime: {0}:{1}:{2} (Paused)", Minute.ToString("##00"), Second.ToString("00"), Hundredths.ToString("00"));
                }
                RuntimeLabel.Text = TimeString;
            }
            else {
                // Shown whenever SimulationPlaying is false, whatever the stored runtime.
                RuntimeLabel.Text = "Stopped";
            }
        }
        
        /// <summary>
        /// Controls what happens when the 'Play' button is clicked
        /// </summary>
        private void Play_Button_Clicked(object sender, System.EventArgs e) {
            // Passes the form rather than the button as sender, and null rather than
            // EventArgs.Empty, so subscribers must not dereference e; the same holds for every
            // handler below.
            raise_PlayButtonClicked(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Stop' button is clicked
        /// </summary>
        private void Stop_Button_Clicked(object sender, System.EventArgs e) {
            // Raises StopButtonClicked only; Playing and Runtime change only when the host sets
            // them.
            raise_StopButtonClicked(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Pause' button is clicked
        /// </summary>
        private void Pause_Button_Clicked(object sender, System.EventArgs e) {
            // Raises PauseButtonClicked only; the Paused flag and the "(Paused)" suffix change
            // when the host sets Paused.
            raise_PauseButtonClicked(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Single Step' button is clicked
        /// </summary>
        private void Single_Step_Button_Clicked(object sender, System.EventArgs e) {
            // Raises SingleStepButtonClicked; this form keeps no step state of its own.
            raise_SingleStepButtonClicked(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Restart Interval' Check box is clicked
        /// </summary>
        private void Restart_Interval_Check_Box_Clicked(object sender, System.EventArgs e) {
            // All three restart controls raise the same event, so subscribers read
            // RestartOnZeroParticles, RestartOnInterval and RestartInterval to learn the new
            // state.
            raise_RestartParametersChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Restart On Zero Particles' Check box is clicked
        /// </summary>
        private void Restart_On_Zero_Particles_Check_Box_Clicked(object sender, System.EventArgs e) {
            // Fires on CheckedChanged, so it also fires when the box is unchecked.
            raise_RestartParametersChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Restart Interval' is changed
        /// </summary>
        private void Restart_Interval_Changed(object sender, System.EventArgs e) {
            // Fires for each value step of the up-down, so holding an arrow raises a series of
            // events.
            raise_RestartParametersChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Remove Emitter' Check box is clicked
        /// </summary>
        private void Remove_Emitter_Check_Box_Clicked(object sender, System.EventArgs e) {
            // Shares RemoveEmitterParametersChanged with the time up-down; subscribers read
            // RemoveEmitter and RemoveEmitterTime.
            raise_RemoveEmitterParametersChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Remove Emitter Time' is changed
        /// </summary>
        private void Remove_Emitter_Time_Changed(object sender, System.EventArgs e) {
            // Raised for each change of the 0..120 second value.
            raise_RemoveEmitterParametersChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Hide Emitter By Default'
        /// Check box is clicked
        /// </summary>
        private void Hide_Emitter_By_Default_Check_Box_Clicked(object sender, System.EventArgs e) {
            // Only the checkbox raises HideEmitterParametersChanged; the pulse button raises
            // HideEmitterPulse instead.
            raise_HideEmitterParametersChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the hide emitter pulse button is pushed
        /// </summary>
        private void Hide_Emitter_Pulse_Button_Down(object sender, System.Windows.Forms.MouseEventArgs e) {
            // Raises HideEmitterPulse through the property setter; the mouse button is not
            // checked, so any button starts a pulse.
            HideEmitterPulsed = true;
        }
        
        /// <summary>
        /// Controls what happens when the hide emitter pulse button is released
        /// </summary>
        private void Hide_Emitter_Pulse_Button_Up(object sender, System.Windows.Forms.MouseEventArgs e) {
            // Ends the pulse and raises HideEmitterPulse again, with HideEmitterPulsed now false.
            HideEmitterPulsed = false;
        }
        
        /// <summary>
        /// Controls what happens when the mouse leaves the hide emitter pulse button
        /// </summary>
        private void Hide_Emitter_Pulse_Button_Mouse_Leave(object sender, System.EventArgs e) {
            // Releases a held pulse when the pointer leaves the button; the guard avoids an extra
            // release event when the button was not pressed.
            if (HideEmitterPulsed) {
                HideEmitterPulsed = false;
            }
        }
        
        /// <summary>
        /// Controls what happens when the 'Motion Active' Check box is clicked
        /// </summary>
        private void Motion_Active_Check_Box_Clicked(object sender, System.EventArgs e) {
            // The four motion controls share MotionSimulationParametersChanged; subscribers read
            // MotionActive, MotionType, MotionSize and CyclesPerSecond.
            raise_MotionSimulationParametersChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Motion Type' is changed
        /// </summary>
        private void Motion_Type_Combo_Box_Selected_Index_Changed(object sender, System.EventArgs e) {
            // Also fires when the selection changes from -1 to an item for the first time.
            raise_MotionSimulationParametersChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Motion Size' is changed
        /// </summary>
        private void Motion_Size_Changed(object sender, System.EventArgs e) {
            // Raised for each step of the 0..120 size value.
            raise_MotionSimulationParametersChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Cycles Per Second' is changed
        /// </summary>
        private void Cycles_Per_Second_Changed(object sender, System.EventArgs e) {
            // Raised for each step of the 0..120 rate value.
            raise_MotionSimulationParametersChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Dynamic Settings Energy' is changed
        /// </summary>
        private void Dynamic_Settings_Energy_Changed(object sender, System.EventArgs e) {
            // Trackbar ValueChanged fires during dragging, so subscribers may receive many events
            // for one drag.
            raise_DynamicSettingsChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Dynamic Settings Size' is changed
        /// </summary>
        private void Dynamic_Settings_Size_Changed(object sender, System.EventArgs e) {
            // Fires during dragging, like the energy trackbar.
            raise_DynamicSettingsChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Dynamic Settings Level Of Detail'
        /// is changed
        /// </summary>
        private void Dynamic_Settings_LOD_Changed(object sender, System.EventArgs e) {
            // Fires during dragging, like the energy trackbar.
            raise_DynamicSettingsChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Dynamic Settings Red Brightness'
        /// is changed
        /// </summary>
        private void Dynamic_Settings_Red_Changed(object sender, System.EventArgs e) {
            // Each brightness channel raises the event alone, so a subscriber reading Brightness
            // sees the other three channels unchanged.
            raise_DynamicSettingsChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Dynamic Settings Green Brightness'
        /// is changed
        /// </summary>
        private void Dynamic_Settings_Green_Changed(object sender, System.EventArgs e) {
            // Same per-channel behaviour as the red channel.
            raise_DynamicSettingsChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Dynamic Settings Blue Brightness'
        /// is changed
        /// </summary>
        private void Dynamic_Settings_Blue_Changed(object sender, System.EventArgs e) {
            // Same per-channel behaviour as the red channel.
            raise_DynamicSettingsChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Dynamic Settings Alpha Brightness'
        /// is changed
        /// </summary>
        private void Dynamic_Settings_Alpha_Changed(object sender, System.EventArgs e) {
            // Alpha maps to the first argument of Color.FromArgb in the Brightness getter.
            raise_DynamicSettingsChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Dynamic Settings Target X'
        /// is changed
        /// </summary>
        private void Dynamic_Settings_X_Changed(object sender, System.EventArgs e) {
            // Each target axis raises the event alone; subscribers read the whole Target struct.
            raise_DynamicSettingsChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Dynamic Settings Target Y'
        /// is changed
        /// </summary>
        private void Dynamic_Settings_Y_Changed(object sender, System.EventArgs e) {
            // Same per-axis behaviour as X.
            raise_DynamicSettingsChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Dynamic Settings Target Z'
        /// is changed
        /// </summary>
        private void Dynamic_Settings_Z_Changed(object sender, System.EventArgs e) {
            // Same per-axis behaviour as X.
            raise_DynamicSettingsChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Reset Dynamic Settings' Button is clicked
        /// </summary>
        private void Reset_Dynamic_Settings_Clicked(object sender, System.EventArgs e) {
            // Reset Fields
            DynamicSettingsEnergyTrackBar.ValueChanged -= new System.EventHandler(Dynamic_Settings_Energy_Changed);
            // All ten dynamic-setting handlers are detached before the fields are reset, so the
            // ten assignments below raise no events; one DynamicSettingsChanged follows once every
            // value is in place.
            DynamicSettingsSizeTrackBar.ValueChanged -= new System.EventHandler(Dynamic_Settings_Size_Changed);
            DynamicSettingsBrightnessRedUpDown.ValueChanged -= new System.EventHandler(Dynamic_Settings_Red_Changed);
            DynamicSettingsBrightnessGreenUpDown.ValueChanged -= new System.EventHandler(Dynamic_Settings_Green_Changed);
            DynamicSettingsBrightnessBlueUpDown.ValueChanged -= new System.EventHandler(Dynamic_Settings_Blue_Changed);
            DynamicSettingsBrightnessAlphaUpDown.ValueChanged -= new System.EventHandler(Dynamic_Settings_Alpha_Changed);
            DynamicSettingsLODTrackBar.ValueChanged -= new System.EventHandler(Dynamic_Settings_LOD_Changed);
            DynamicSettingsTargetXUpDown.ValueChanged -= new System.EventHandler(Dynamic_Settings_X_Changed);
            DynamicSettingsTargetYUpDown.ValueChanged -= new System.EventHandler(Dynamic_Settings_Y_Changed);
            DynamicSettingsTargetZUpDown.ValueChanged -= new System.EventHandler(Dynamic_Settings_Z_Changed);
            // Restores the designer defaults: trackbars at 100, which reads back as 1.0;
            // brightness channels at 1, which reads back as white with full alpha; and target at
            // 0, 0, 0.
            DynamicSettingsEnergyTrackBar.Value = 100;
            DynamicSettingsSizeTrackBar.Value = 100;
            DynamicSettingsLODTrackBar.Value = 100;
            decimal Red = System.Convert.ToDecimal(1);
            DynamicSettingsBrightnessRedUpDown.Value = Red;
            decimal Green = System.Convert.ToDecimal(1);
            DynamicSettingsBrightnessGreenUpDown.Value = Green;
            decimal Blue = System.Convert.ToDecimal(1);
            DynamicSettingsBrightnessBlueUpDown.Value = Blue;
            decimal Alpha = System.Convert.ToDecimal(1);
            DynamicSettingsBrightnessAlphaUpDown.Value = Alpha;
            decimal TargetX = System.Convert.ToDecimal(0);
            DynamicSettingsTargetXUpDown.Value = TargetX;
            decimal TargetY = System.Convert.ToDecimal(0);
            DynamicSettingsTargetYUpDown.Value = TargetY;
            decimal TargetZ = System.Convert.ToDecimal(0);
            DynamicSettingsTargetZUpDown.Value = TargetZ;
            // Reattaches the handlers in the same pairing as the detach list, so each control
            // again raises its own handler.
            DynamicSettingsEnergyTrackBar.ValueChanged += new System.EventHandler(Dynamic_Settings_Energy_Changed);
            DynamicSettingsSizeTrackBar.ValueChanged += new System.EventHandler(Dynamic_Settings_Size_Changed);
            DynamicSettingsLODTrackBar.ValueChanged += new System.EventHandler(Dynamic_Settings_LOD_Changed);
            DynamicSettingsBrightnessRedUpDown.ValueChanged += new System.EventHandler(Dynamic_Settings_Red_Changed);
            DynamicSettingsBrightnessGreenUpDown.ValueChanged += new System.EventHandler(Dynamic_Settings_Green_Changed);
            DynamicSettingsBrightnessBlueUpDown.ValueChanged += new System.EventHandler(Dynamic_Settings_Blue_Changed);
            DynamicSettingsBrightnessAlphaUpDown.ValueChanged += new System.EventHandler(Dynamic_Settings_Alpha_Changed);
            DynamicSettingsTargetXUpDown.ValueChanged += new System.EventHandler(Dynamic_Settings_X_Changed);
            DynamicSettingsTargetYUpDown.ValueChanged += new System.EventHandler(Dynamic_Settings_Y_Changed);
            DynamicSettingsTargetZUpDown.ValueChanged += new System.EventHandler(Dynamic_Settings_Z_Changed);
            // Raised once after the reset even when every value was already at its default.
            raise_DynamicSettingsChanged(this, null);
        }
        
        /// <summary>
        /// Controls what happens when the 'Enable Sleep Simulation' Check box is clicked
        /// </summary>
        private void Sleep_Simulation_Check_Box_Clicked(object sender, System.EventArgs e) {
            // Fires on both check and uncheck; subscribers read SleepSimulationActive.
            raise_SleepSimulationSettingsChanged(this, null);
        }
        
        /// <summary>
        /// With disposing true, the designer container is released first, and the finally block
        /// makes sure base disposal still runs if that throws. With disposing false, as from a
        /// finalizer, only base disposal runs and no managed objects are touched.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                try {
                    this.Dispose_Managed();
                }
                finally {
                    base.Dispose(true);
                }
            }
            else {
                base.Dispose(false);
            }
        }
    }
}
