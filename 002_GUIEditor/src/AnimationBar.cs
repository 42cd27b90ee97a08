/*
 * A WinForms strip for editing keyframe animation at a fixed rate of 30 frames per second. A
 * slider and two numeric dials hold the current frame and the frame count, and FrameTime and
 * Length turn them into seconds. Refresh_Key_Frame_Display rebuilds one small button per keyframe
 * of the selected property, keeping the keyframe in the button's Tag, so keys can be dragged to a
 * new time or edited from a context menu. A timer steps the frame dial while playing and wraps at
 * the ends. FrameChanged and KeyRequested report changes to the host.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZenvoTia;
using ZenvoTia.GUI;

namespace GUIEditor
{
	public class AnimationBar : UserControl
	{
		private TrackBar FrameSlider;
		private ComboBox AnimatedPropertyCombo;
		private ContextMenu FrameButtonMenu;
		private MenuItem RemoveFrameItem;
		private NumericUpDown FrameNumberDial;
		private Button PlayButton;
		private Timer PlaybackTimer;
		private ImageList PlayButtonImages;
		private Label label1;
		private NumericUpDown MaxFrameNumberDial;
		private Button SetKeyButton;
		private MenuItem TransitionItem;
		private ContextMenu PlayDirectionMenu;
		private MenuItem PlayBackwardsItem;
		private ToolTip AnimBarToolTip;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Animation being edited; disposed together with this control.
		/// </summary>
		private AnimationClass AnimationInternal;
		/// <summary>
		/// Buttons now shown for keyframes, each holding its KeyFrameClass in Tag;
		/// Refresh_Key_Frame_Display throws them away and rebuilds them each time.
		/// </summary>
		private ArrayList FrameButtons;
		/// <summary>
		/// Frame-number labels above the slider, rebuilt by Refresh_Frame_Number_Labels.
		/// </summary>
		private ArrayList FrameLabels;

		#region C'tor/D'tor

		public AnimationBar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Both lists must exist before the combo box gets its data source, because a selection
			// change runs Refresh_Key_Frame_Display, which iterates FrameButtons.
			FrameButtons = new ArrayList();
			FrameLabels = new ArrayList();

			// Fill combo box..
			AnimatedPropertyCombo.DataSource = EngineClass.AnimationApplications;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

				if (FrameButtons != null)
				{
					foreach (Button b in FrameButtons)
					{
						// Objects held in keyframe button tags are disposed if they implement
						// IDisposable.
						IDisposable disposableInFrameButton = b.Tag as IDisposable;
						if (disposableInFrameButton != null)
						{
							disposableInFrameButton.Dispose();
						}
					}
				}

				if (AnimationInternal != null)
				{
					AnimationInternal.Dispose();
					AnimationInternal = null;
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Designer generated

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AnimationBar));
			this.FrameSlider = new System.Windows.Forms.TrackBar();
			this.AnimatedPropertyCombo = new System.Windows.Forms.ComboBox();
			this.FrameButtonMenu = new System.Windows.Forms.ContextMenu();
			this.RemoveFrameItem = new System.Windows.Forms.MenuItem();
			this.TransitionItem = new System.Windows.Forms.MenuItem();
			this.FrameNumberDial = new System.Windows.Forms.NumericUpDown();
			this.PlayButton = new System.Windows.Forms.Button();
			this.PlayDirectionMenu = new System.Windows.Forms.ContextMenu();
			this.PlayBackwardsItem = new System.Windows.Forms.MenuItem();
			this.PlayButtonImages = new System.Windows.Forms.ImageList(this.components);
			this.PlaybackTimer = new System.Windows.Forms.Timer(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.MaxFrameNumberDial = new System.Windows.Forms.NumericUpDown();
			this.SetKeyButton = new System.Windows.Forms.Button();
			this.AnimBarToolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.FrameSlider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.FrameNumberDial)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaxFrameNumberDial)).BeginInit();
			this.SuspendLayout();
			// 
			// FrameSlider
			// 
			this.FrameSlider.AllowDrop = true;
			this.FrameSlider.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.FrameSlider.BackColor = System.Drawing.SystemColors.Control;
			this.FrameSlider.Location = new System.Drawing.Point(240, 8);
			this.FrameSlider.Maximum = 30;
			this.FrameSlider.Name = "FrameSlider";
			this.FrameSlider.Size = new System.Drawing.Size(160, 45);
			this.FrameSlider.TabIndex = 0;
			this.FrameSlider.TickFrequency = 10;
			this.FrameSlider.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.FrameSlider.Value = 30;
			this.FrameSlider.DragDrop += new System.Windows.Forms.DragEventHandler(this.FrameSlider_DragDrop);
			this.FrameSlider.ValueChanged += new System.EventHandler(this.FrameSlider_ValueChanged);
			this.FrameSlider.DragOver += new System.Windows.Forms.DragEventHandler(this.FrameSlider_DragOver);
			// 
			// AnimatedPropertyCombo
			// 
			this.AnimatedPropertyCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.AnimatedPropertyCombo.Location = new System.Drawing.Point(8, 8);
			this.AnimatedPropertyCombo.Name = "AnimatedPropertyCombo";
			this.AnimatedPropertyCombo.Size = new System.Drawing.Size(160, 21);
			this.AnimatedPropertyCombo.TabIndex = 1;
			this.AnimatedPropertyCombo.SelectedIndexChanged += new System.EventHandler(this.AnimatedPropertyCombo_SelectedIndexChanged);
			// 
			// FrameButtonMenu
			// 
			this.FrameButtonMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.RemoveFrameItem,
																							 this.TransitionItem});
			this.FrameButtonMenu.Popup += new System.EventHandler(this.FrameButtonMenu_Popup);
			// 
			// RemoveFrameItem
			// 
			this.RemoveFrameItem.Index = 0;
			this.RemoveFrameItem.Text = "Remove";
			this.RemoveFrameItem.Click += new System.EventHandler(this.RemoveFrameItem_Click);
			// 
			// TransitionItem
			// 
			this.TransitionItem.Index = 1;
			this.TransitionItem.Text = "Transition";
			// 
			// FrameNumberDial
			// 
			this.FrameNumberDial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.FrameNumberDial.Location = new System.Drawing.Point(432, 8);
			this.FrameNumberDial.Name = "FrameNumberDial";
			this.FrameNumberDial.Size = new System.Drawing.Size(56, 20);
			this.FrameNumberDial.TabIndex = 2;
			this.FrameNumberDial.ValueChanged += new System.EventHandler(this.FrameNumberDial_ValueChanged);
			this.FrameNumberDial.Leave += new System.EventHandler(this.FrameNumberDial_Leave);
			// 
			// PlayButton
			// 
			this.PlayButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.PlayButton.ContextMenu = this.PlayDirectionMenu;
			this.PlayButton.ImageIndex = 0;
			this.PlayButton.ImageList = this.PlayButtonImages;
			this.PlayButton.Location = new System.Drawing.Point(400, 8);
			this.PlayButton.Name = "PlayButton";
			this.PlayButton.Size = new System.Drawing.Size(28, 28);
			this.PlayButton.TabIndex = 3;
			this.PlayButton.Click += new System.EventHandler(this.PlayButton_Click);
			// 
			// PlayDirectionMenu
			// 
			this.PlayDirectionMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.PlayBackwardsItem});
			// 
			// PlayBackwardsItem
			// 
			this.PlayBackwardsItem.Index = 0;
			this.PlayBackwardsItem.Text = "Play backwards";
			this.PlayBackwardsItem.Click += new System.EventHandler(this.PlayBackwardsItem_Click);
			// 
			// PlayButtonImages
			// 
			this.PlayButtonImages.ImageSize = new System.Drawing.Size(16, 16);
			this.PlayButtonImages.Images.AddStrip(new System.Drawing.Bitmap(32, 16));
			this.PlayButtonImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// PlaybackTimer
			// 
			this.PlaybackTimer.Interval = 33;
			this.PlaybackTimer.Tick += new System.EventHandler(this.PlaybackTimer_Tick);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(488, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(16, 32);
			this.label1.TabIndex = 4;
			this.label1.Text = "/";
			// 
			// MaxFrameNumberDial
			// 
			this.MaxFrameNumberDial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.MaxFrameNumberDial.Location = new System.Drawing.Point(504, 8);
			this.MaxFrameNumberDial.Maximum = new System.Decimal(new int[] {
																			   1000000,
																			   0,
																			   0,
																			   0});
			this.MaxFrameNumberDial.Name = "MaxFrameNumberDial";
			this.MaxFrameNumberDial.Size = new System.Drawing.Size(56, 20);
			this.MaxFrameNumberDial.TabIndex = 5;
			this.MaxFrameNumberDial.Value = new System.Decimal(new int[] {
																			 1,
																			 0,
																			 0,
																			 0});
			this.MaxFrameNumberDial.ValueChanged += new System.EventHandler(this.MaxFrameNumberDial_ValueChanged);
			this.MaxFrameNumberDial.Leave += new System.EventHandler(this.MaxFrameNumberDial_ValueChanged);
			// 
			// SetKeyButton
			// 
			this.SetKeyButton.Location = new System.Drawing.Point(176, 8);
			this.SetKeyButton.Name = "SetKeyButton";
			this.SetKeyButton.Size = new System.Drawing.Size(64, 24);
			this.SetKeyButton.TabIndex = 6;
			this.SetKeyButton.Text = "Set key";
			this.SetKeyButton.Click += new System.EventHandler(this.SetKeyButton_Click);
			// 
			// AnimBarToolTip
			// 
			this.AnimBarToolTip.AutoPopDelay = 10000;
			this.AnimBarToolTip.InitialDelay = 500;
			this.AnimBarToolTip.ReshowDelay = 100;
			// 
			// AnimationBar
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.SetKeyButton);
			this.Controls.Add(this.MaxFrameNumberDial);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.PlayButton);
			this.Controls.Add(this.FrameNumberDial);
			this.Controls.Add(this.AnimatedPropertyCombo);
			this.Controls.Add(this.FrameSlider);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Name = "AnimationBar";
			this.Size = new System.Drawing.Size(568, 48);
			this.EnabledChanged += new System.EventHandler(this.AnimationBar_EnabledChanged);
			this.Resize += new System.EventHandler(this.AnimationBar_Resize);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.AnimationBar_Paint);
			((System.ComponentModel.ISupportInitialize)(this.FrameSlider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.FrameNumberDial)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaxFrameNumberDial)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		#region Events

		/// <summary>
		/// Raised when the slider value changes, after a keyframe is dropped or removed, and when
		/// playback stops.
		/// </summary>
		public event EventHandler FrameChanged;

		/// <summary>
		/// Raised by the Set key button; this control adds no keyframe itself.
		/// </summary>
		public event EventHandler KeyRequested;

		#endregion

		#region Event handlers

		private void AnimationBar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Refresh_Key_Frame_Display();
		}

		private void FrameSlider_ValueChanged(object sender, EventArgs e)
		{
			// Setting the dial runs FrameNumberDial_ValueChanged, which writes the same value back
			// to the slider, so the round trip ends without firing again.
			FrameNumberDial.Value = (decimal)FrameSlider.Value;
			AnimBarToolTip.SetToolTip(FrameSlider, FrameSlider.Value.ToString());

			if (FrameChanged != null) FrameChanged(this, new EventArgs());
		}

		#endregion

		#region Properties

		public AnimationClass Animation
		{
			get { return AnimationInternal; }
			set
			{
				AnimationInternal = value;
				// Refresh repaints, and the Paint handler rebuilds the keyframe buttons for the
				// new animation.
				Refresh();
			}
		}

		/// <summary>
		/// Current position in seconds, at 30 frames per second; setting 1.5 gives frame 45, and
		/// the added 0.5 rounds to the nearest frame.
		/// </summary>
		public float FrameTime
		{
			get { return ((float)FrameSlider.Value)/30.0f; }
			set
			{
				FrameSlider.Value = (int)((value * 30.0f) + 0.5f);
				FrameNumberDial.Value = (decimal)FrameSlider.Value;
			}
		}

		public float Length
		{
			get { return ((float)MaxFrameNumberDial.Value)/30.0f; }
			// Never less than one frame: 0.01 s gives (int)(0.3 + 0.5) = 0, which becomes 1.
			set { MaxFrameNumberDial.Value = Math.Max((int)((value * 30.0f) + 0.5f), 1); }
		}

		public string AnimationApplication
		{
			// Name of the animated property whose keyframes are shown; null if the selected item
			// is not a string.
			get { return AnimatedPropertyCombo.SelectedItem as string; }
			set { AnimatedPropertyCombo.SelectedItem = value; }
		}

		public bool Playing
		{
			get { return PlaybackTimer.Enabled; }
		}

		public ArrayList SupportedAnimations
		{
			set { AnimatedPropertyCombo.DataSource = value; }
		}

		/// <summary>
		/// Returns whether the play direction is forwards or backwards.
		/// </summary>
		public float PlayDirection
		{
			get { return PlayBackwardsItem.Checked ? -1.0f : 1.0f; }
		}

		public Color SliderColor
		{
			get { return FrameSlider.BackColor; }
			set { FrameSlider.BackColor = value; }
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Converts a point in time to a location along the slider bar.
		/// </summary>
		/// <param name="time">Time in seconds</param>
		private Point Get_Location_From_Time(float time)
		{
			// Example: a slider 160 px wide leaves 134 px, so half of Length lands 9 + 67 = 76 px
			// from the slider's left edge.
			int sliderEffectiveWidth = FrameSlider.Size.Width - 26;
			int offsetAlongBar = 9 + (int)((time / Length) * sliderEffectiveWidth);
			int barYPosition = (FrameSlider.Size.Height / 2) - 6;
			return new Point(FrameSlider.Location.X + offsetAlongBar, FrameSlider.Location.Y + barYPosition);
		}

		/// <summary>
		/// Converts a point along the slider bar to a point in time.
		/// </summary>
		/// <returns>Time in seconds</returns>
		private float Get_Time_From_Location(Point p)
		{
			int sliderEffectiveWidth = FrameSlider.Size.Width - 26;
			// Inverse of Get_Location_From_Time: with Length 1 s and a 134 px span, 67 px past the
			// offset gives 0.5 s, which is then snapped to frame 15.
			float unroundedTime = ((p.X - 9 - FrameSlider.Location.X) * Length) / sliderEffectiveWidth;

			// Round the time value to the nearest frame
			int exactFrames = (int)(unroundedTime * 30.0f + 0.5f);

			return (float)exactFrames / 30.0f;
		}		
		#endregion
		
		#region Public methods

		public void Refresh_Key_Frame_Display()
		{
			SuspendLayout();

			// All buttons are discarded and recreated on each call, so references to old buttons
			// are disposed afterwards.
			foreach (Button b in FrameButtons)
			{
				Controls.Remove(b);
				b.Dispose();
			}
			FrameButtons.Clear();

			if (Animation == null)
			{
				PlaybackTimer.Enabled = false;
				PlayButton.ImageIndex = 0;

				ResumeLayout();
				return;
			}

			// The frame count can grow to fit the animation but is never reduced here. For
			// example, Length 2 s raises a dial showing 45 to 60. The value is set before the
			// minimum so it never falls below it. Changing the value runs
			// MaxFrameNumberDial_ValueChanged, which rebuilds the labels and buttons too.
			MaxFrameNumberDial.Value = Math.Max((int)((Animation.Length * 30.0f) + 0.5f), (int)MaxFrameNumberDial.Value);
			MaxFrameNumberDial.Minimum = Math.Max((int)((Animation.Length * 30.0f) + 0.5f), 1);
			FrameSlider.Maximum = (int)(MaxFrameNumberDial.Value);
			FrameNumberDial.Maximum = FrameSlider.Maximum;

			// Keyframes of the selected property; null means none to show.
			KeyFrameClass[] frames = AnimationInternal.Get_Frames(AnimationApplication);

			if (frames == null)
			{
				ResumeLayout();
				return;
			}

			try
			{
				System.Collections.IEnumerator Dragger = frames.GetEnumerator();

				while (Dragger.MoveNext())
				{
					KeyFrameClass f = Dragger.Current as KeyFrameClass;
					Button b = new Button();
					b.Text = "";
					b.Size = new Size(8, 8);
					b.Location = Get_Location_From_Time(f.Time);
					b.Tag = f;
					b.MouseDown += new MouseEventHandler(FrameButton_MouseDown);
					b.MouseMove += new MouseEventHandler(FrameButton_MouseMove);
					b.AllowDrop = true;
					b.BackColor = Color.Blue;
					// Buttons share the slider's drag handlers so a key can be dropped on top of
					// another key's button.
					b.DragOver += new DragEventHandler(FrameSlider_DragOver);
					b.DragDrop += new DragEventHandler(FrameSlider_DragDrop);
					b.ContextMenu = FrameButtonMenu;
					b.ForeColor = Color.Red;
					this.Controls.Add(b);
					// Keeps the button above the slider so it can be clicked.
					b.BringToFront();
					FrameButtons.Add(b);
				}
			}
			catch (InvalidOperationException)
			{
			}

			// An InvalidOperationException ends the loop early and keeps the buttons made so far.
			ResumeLayout();
		}
		#endregion

		#region User interaction

		private void AnimatedPropertyCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			Refresh_Key_Frame_Display();
		}

		private void FrameButton_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				Button b = sender as Button;

				KeyFrameClass f = b.Tag as KeyFrameClass;

				// Left press jumps the current time to this keyframe.
				FrameTime = f.Time;
			}
		}

		private void FrameButton_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				Button b = sender as Button;
				// DoDragDrop runs until the drop ends. The rebuild that follows disposes b, but
				// its Tag still gives the keyframe, which is matched by reference to focus its new
				// button.
				DoDragDrop(b, DragDropEffects.Move);

				Refresh_Key_Frame_Display();

				KeyFrameClass f = b.Tag as KeyFrameClass;

				FrameTime = f.Time;

				foreach (Button button in FrameButtons)
				{
					if (f == button.Tag)
					{
						button.Focus();
					}
				}
			}
		}

		private void FrameSlider_DragDrop(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.None;

			if (e.Data.GetDataPresent(typeof(Button)))
			{
				Button b = e.Data.GetData(typeof(Button)) as Button;
				KeyFrameClass f = b.Tag as KeyFrameClass;

				float originalTime = f.Time;
				
				// Drop coordinates arrive in screen space and are turned into this control's
				// client space before conversion to time.
				Point newFramePosition = PointToClient(new Point(e.X, e.Y));
				
				float newTime = Get_Time_From_Location(newFramePosition);

				// Times outside 0 to Length are rejected and the effect stays None; a valid drop
				// moves the frame from its old time to the new one.
				if ((newTime >= 0.0f) && (newTime <= Length))
				{
					e.Effect = DragDropEffects.Move;
					Animation.Move_Frame(AnimationApplication, originalTime, newTime);
					if (FrameChanged != null) FrameChanged(this, new EventArgs());
				}
			}
		}

		private void FrameSlider_DragOver(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.None;

			if (e.Data.GetDataPresent(typeof(Button)))
			{
				Button b = e.Data.GetData(typeof(Button)) as Button;

				Point newFramePosition = PointToClient(new Point(e.X, e.Y));
				
				float newTime = Get_Time_From_Location(newFramePosition);

				// During the drag only the button moves, snapped to a whole frame; the animation
				// is unchanged until the drop.
				if ((newTime >= 0.0f) && (newTime <= Length))
				{
					e.Effect = DragDropEffects.Move;
					b.Location = Get_Location_From_Time(newTime);
				}
			}
		}

		private void RemoveFrameItem_Click(object sender, EventArgs e)
		{			
			// SourceControl is the keyframe button whose context menu was opened.
			KeyFrameClass f = FrameButtonMenu.SourceControl.Tag as KeyFrameClass;
			if (f == null)
				return;

			Animation.Remove_Frame(AnimatedPropertyCombo.SelectedItem as string, f.Time);
			Refresh_Key_Frame_Display();
			if (FrameChanged != null) FrameChanged(this, new EventArgs());
		}

		private void PlayButton_Click(object sender, EventArgs e)
		{
			// Image 0 shows when stopped and image 1 while playing. Stopping fires FrameChanged,
			// while each tick during play reaches FrameChanged through the dial and slider.
			if (PlaybackTimer.Enabled)
			{
				PlaybackTimer.Enabled = false;
				PlayButton.ImageIndex = 0;
				if (FrameChanged != null) FrameChanged(this, new EventArgs());
			}
			else
			{
				PlaybackTimer.Enabled = true;
				PlayButton.ImageIndex = 1;
			}
		}

		private void PlaybackTimer_Tick(object sender, EventArgs e)
		{
			// Increment
			decimal value = FrameNumberDial.Value + (decimal)PlayDirection;

			// Go round in loops
			while (value > FrameNumberDial.Maximum)
			{ value -= (FrameNumberDial.Maximum - FrameNumberDial.Minimum); }
			// Wraps by subtracting or adding the span. With a range of 0 to 60, 61 becomes 1, and
			// stepping back from 0 gives 59.
			while (value < FrameNumberDial.Minimum)
			{ value += (FrameNumberDial.Maximum - FrameNumberDial.Minimum); }

			FrameNumberDial.Value = value;
		}

		private void FrameNumberDial_ValueChanged(object sender, EventArgs e)
		{
			// Passing through FrameTime updates the slider, whose handler then raises
			// FrameChanged.
			FrameTime = ((float)FrameNumberDial.Value) / 30.0f;
		}

		private void FrameNumberDial_Leave(object sender, EventArgs e)
		{
			FrameTime = ((float)FrameNumberDial.Value) / 30.0f;
		}

		private void AnimationBar_EnabledChanged(object sender, EventArgs e)
		{
			// Stop playback when the control is disabled
			if (PlaybackTimer.Enabled && !Enabled)
			{
				PlaybackTimer.Enabled = false;
				PlayButton.ImageIndex = 0;
			}
		}

		/// <summary>
		/// Also attached to the dial's Leave event.
		/// </summary>
		private void MaxFrameNumberDial_ValueChanged(object sender, EventArgs e)
		{			
			// Can't let the current frame number be out of bounds
			FrameNumberDial.Value = Math.Min(FrameNumberDial.Value, MaxFrameNumberDial.Value);
			// The current frame is clamped before the maximum drops, so the slider value stays
			// inside the new range.
			FrameSlider.Value = (int)FrameNumberDial.Value;

			FrameSlider.Maximum = (int)MaxFrameNumberDial.Value;
			FrameNumberDial.Maximum = FrameSlider.Maximum;

			// Adjust animation's length
			if (AnimationInternal != null)
			{
				// Length is recomputed from the dial, so the animation's length follows the frame
				// count.
				AnimationInternal.Length = Length;
			}

			Refresh_Frame_Number_Labels();
			Refresh_Key_Frame_Display();
		}

		private void SetKeyButton_Click(object sender, EventArgs e)
		{
			if (KeyRequested != null) KeyRequested(this, new EventArgs());
		}

		/// <summary>
		/// The submenu is rebuilt on each popup with one radio item per supported interpolation,
		/// and the current one is checked.
		/// </summary>
		private void FrameButtonMenu_Popup(object sender, EventArgs e)
		{
			// Update the transition menu
			Button b = FrameButtonMenu.SourceControl as Button;
			KeyFrameClass f = b.Tag as KeyFrameClass;

			TransitionItem.MenuItems.Clear();
			foreach (KeyFrameClass.InterpolationType interpName in f.SupportedInterpolations)
			{
				MenuItem item = new MenuItem(interpName.ToString());
				item.RadioCheck = true;
				item.Click += new EventHandler(TransitionSubItem_Click);
				TransitionItem.MenuItems.Add(item);
				item.Checked = (f.Interpolation == interpName);
			}
		}

		private void TransitionSubItem_Click(object sender, EventArgs e)
		{
			Button b = FrameButtonMenu.SourceControl as Button;
			KeyFrameClass f = b.Tag as KeyFrameClass;

			// Menu text is the enum name written in FrameButtonMenu_Popup, so Enum.Parse gets back
			// the same value.
			f.Interpolation = (KeyFrameClass.InterpolationType) Enum.Parse(
				typeof(KeyFrameClass.InterpolationType),
				(sender as MenuItem).Text);
		}

		private void PlayBackwardsItem_Click(object sender, EventArgs e)
		{
			PlayBackwardsItem.Checked = !PlayBackwardsItem.Checked;
		}

		#endregion

		private void Refresh_Frame_Number_Labels()
		{
			SuspendLayout();

			foreach (Label l in FrameLabels)
			{
				Font labelFont = l.Font;
				Controls.Remove(l);
				l.Dispose();
				// Each label got its own Font below, so it is disposed with the label.
				labelFont.Dispose();
			}
			FrameLabels.Clear();

			if (AnimationInternal == null)
			{
				FrameSlider.TickFrequency = FrameSlider.TickFrequency;
				ResumeLayout();
				return;
			}

			// Aim for about ten frame labels
			decimal frames = MaxFrameNumberDial.Value;
			// Spacing is about a tenth of the frames, rounded down to a multiple of 5 and kept
			// between 1 and 30. 120 frames gives 10, 30 frames gives 1, and 1000 frames gives 30.
			int spacing = (int)(frames / 10.0m);

			// Round down to a multiple of 5
			spacing /= 5;
			spacing *= 5;
			spacing = Math.Max(spacing, 1);
			spacing = Math.Min(spacing, 30);

			FrameSlider.TickFrequency = spacing;

			int i = 0;
			// Labels run from frame 0 through the maximum inclusive, along the top edge.
			while (i <= MaxFrameNumberDial.Value)
			{
				float time = ((float)i)/30.0f;
				Point p = Get_Location_From_Time(time);
				p.Y = 0;

				Label l = new Label();
				l.AutoSize = true;
				l.Font = new Font(l.Font.FontFamily, 7.0f);
				l.BackColor = Color.Transparent;
				l.Text = i.ToString();
				l.Location = p;
				Controls.Add(l);
				l.BringToFront();
				FrameLabels.Add(l);

				i += spacing;
			}

			ResumeLayout();
		}

		private void AnimationBar_Resize(object sender, EventArgs e)
		{
			// Label positions depend on the slider width, so they are placed again after each
			// resize.
			Refresh_Frame_Number_Labels();
		}
	}
}
