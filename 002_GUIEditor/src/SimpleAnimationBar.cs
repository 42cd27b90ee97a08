/*
 * A timeline row for one animated property. A slider holds the current frame at 30 frames per
 * second, and a small blue button sits over it for each key frame of that property. The buttons
 * are rebuilt from the animation on every paint. Dragging a button previews its position during
 * DragOver and moves the key frame on drop. A context menu on each button removes the frame or
 * changes its interpolation. FrameChanged tells listeners when the slider moves or the key frames
 * change.
 */
namespace GUIEditor
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using ZenvoTia;
	using ZenvoTia.GUI;

	/// <summary>
	/// This user control is a simple thumb for one of the animation sliders.  It has a label for the
	/// animation property it alters and a slider for the animation as a whole.
	/// </summary>
	public class SimpleAnimationBar : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label PropertyNameLabel;
		private System.Windows.Forms.TrackBar FrameSlider;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ContextMenu FrameButtonMenu;
		private System.Windows.Forms.MenuItem RemoveFrameItem;
		private System.Windows.Forms.MenuItem TransitionItem;

		AnimationClass AnimationInternal = null;
		/// <summary>
		/// Holds the buttons currently added to Controls, each tagged with its KeyFrameClass, so
		/// that the next rebuild can remove and dispose them.
		/// </summary>
		ArrayList FrameButtons;

		public SimpleAnimationBar()
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();

			this.FrameButtons = new ArrayList ();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.PropertyNameLabel = new System.Windows.Forms.Label();
			this.FrameSlider = new System.Windows.Forms.TrackBar();
			this.FrameButtonMenu = new System.Windows.Forms.ContextMenu();
			this.RemoveFrameItem = new System.Windows.Forms.MenuItem();
			this.TransitionItem = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.FrameSlider)).BeginInit();
			this.SuspendLayout();
			// 
			// PropertyNameLabel
			// 
			this.PropertyNameLabel.AutoSize = true;
			this.PropertyNameLabel.Location = new System.Drawing.Point(16, 8);
			this.PropertyNameLabel.Name = "PropertyNameLabel";
			this.PropertyNameLabel.Size = new System.Drawing.Size(47, 16);
			this.PropertyNameLabel.TabIndex = 0;
			this.PropertyNameLabel.Text = "Property";
			// 
			// FrameSlider
			// 
			this.FrameSlider.AllowDrop = true;
			this.FrameSlider.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.FrameSlider.Location = new System.Drawing.Point(112, 0);
			this.FrameSlider.Name = "FrameSlider";
			this.FrameSlider.Size = new System.Drawing.Size(128, 45);
			this.FrameSlider.TabIndex = 1;
			this.FrameSlider.TickStyle = System.Windows.Forms.TickStyle.None;
			this.FrameSlider.DragDrop += new System.Windows.Forms.DragEventHandler(this.FrameSlider_DragDrop);
			this.FrameSlider.ValueChanged += new System.EventHandler(this.FrameSlider_ValueChanged);
			this.FrameSlider.DragOver += new System.Windows.Forms.DragEventHandler(this.FrameSlider_DragOver);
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
			// SimpleAnimationBar
			// 
			this.Controls.Add(this.FrameSlider);
			this.Controls.Add(this.PropertyNameLabel);
			this.Name = "SimpleAnimationBar";
			this.Size = new System.Drawing.Size(240, 24);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.SimpleAnimationBar_Paint);
			((System.ComponentModel.ISupportInitialize)(this.FrameSlider)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public event EventHandler FrameChanged;

		/// <summary>
		/// Every paint rebuilds the key-frame buttons, so Animation must be set before the control
		/// first paints.
		/// </summary>
		void SimpleAnimationBar_Paint (object sender, PaintEventArgs e)
		{
			this.Refresh_Key_Frame_Display ();
		}

		public AnimationClass Animation
		{
			get
			{
				return this.AnimationInternal;
			}
			set
			{
				this.AnimationInternal = value;
				// Refresh repaints the control, which rebuilds the buttons for the new animation.
				this.Refresh ();
			}
		}

		/// <summary>
		/// The label text is also the key passed to Get_Frames, Move_Frame and Remove_Frame, so it
		/// chooses which property's frames are shown.
		/// </summary>
		public string AnimationApplication
		{
			get
			{
				return this.PropertyNameLabel.Text;
			}
			set
			{
				this.PropertyNameLabel.Text = value;
			}
		}

		public float AnimationLength
		{
			get
			{
				return ((float)this.FrameSlider.Maximum)/30.0f;
			}
			set
			{
				// Slider steps are frames at 30 per second, rounded to the nearest frame; for
				// example, 2.5 s gives 75.5, which becomes Maximum 75, and reads back as 2.5 s.
				this.FrameSlider.Maximum = (int)((value*30.0f)+0.5f);
			}
		}

		public int Frame
		{
			get
			{
				return this.FrameSlider.Value;
			}
			set
			{
				this.FrameSlider.Value = value;
			}
		}

		public void Refresh_Key_Frame_Display ()
		{
			foreach (System.Windows.Forms.Button button in this.FrameButtons)
			{
				this.Controls.Remove (button);
				button.Dispose ();
			}
			this.FrameButtons.Clear ();

			KeyFrameClass[] key_frames = this.AnimationInternal.Get_Frames (this.AnimationApplication);
			// A null array means the property has no key frames, so the row is left with no
			// buttons.
			if (key_frames == null)
			{
				return;
			}

			try
			{
			foreach (KeyFrameClass key_frame in key_frames)
			{
				System.Windows.Forms.Button button = new Button ();
				button.Text = "";
				button.Size = new System.Drawing.Size (8, 8);
				button.Location = Get_Location_From_Time (key_frame.Time);
				button.Tag = key_frame;
				button.MouseDown += new System.Windows.Forms.MouseEventHandler (this.FrameButton_MouseDown);
				button.MouseMove += new System.Windows.Forms.MouseEventHandler (this.FrameButton_MouseMove);
				button.AllowDrop = true;
				button.BackColor = System.Drawing.Color.Blue;
				// The buttons reuse the slider's drag handlers, so a drop that lands on another
				// key-frame button still counts.
				button.DragOver += new DragEventHandler (this.FrameSlider_DragOver);
				button.DragDrop += new DragEventHandler (this.FrameSlider_DragDrop);
				button.ContextMenu = this.FrameButtonMenu;
				button.ForeColor = System.Drawing.Color.Red;
				this.Controls.Add (button);
				button.BringToFront ();

				this.FrameButtons.Add (button);
			}
			}
			catch (System.InvalidOperationException)
			{
				return;
			}
		}

		/// <summary>
		/// Maps a time onto the slider's track, inset 9 px, across width minus 26 px. For example,
		/// width 128 gives a range of 102; at time 1.5 of 3 s, the offset is 9+51=60, so X is
		/// 112+60=172, and Y is 45/2-15=7.
		/// </summary>
		private System.Drawing.Point Get_Location_From_Time (float time)
		{
			System.Drawing.Size button_size = this.FrameSlider.Size;
			int range = button_size.Width-26;
			int offset = 9+(int)(time/this.AnimationLength*range);
			int vertical = (this.FrameSlider.Size.Height/2)-15;
			System.Drawing.Point base_location = this.FrameSlider.Location;
			return new System.Drawing.Point (base_location.X+offset, this.FrameSlider.Location.Y+vertical);
		}

		/// <summary>
		/// Inverts Get_Location_From_Time and rounds to a whole frame; for example, X 172 gives
		/// (172-9-112)*3/102=1.5 s, which is 45.5, rounded to frame 45, or 1.5 s.
		/// </summary>
		private float Get_Time_From_Location (System.Drawing.Point p)
		{
			int range = this.FrameSlider.Size.Width-26;
			float time = (p.X-9-this.FrameSlider.Location.X)*this.AnimationLength/range;
			int int_time = (int)(time*30.0f+0.5f);
			return int_time/30.0f;	// Guarantee a multiple of a frame
		}

		#region SimpleAnimationBar event handlers

		private void FrameSlider_ValueChanged (object sender, System.EventArgs e)
		{
			if (this.FrameChanged != null)
				this.FrameChanged.Invoke (this, new EventArgs ());
		}

		private void FrameButton_MouseDown (object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				System.Windows.Forms.Button button = sender as System.Windows.Forms.Button;
				KeyFrameClass key_frame = button.Tag as KeyFrameClass;
				// A left click moves the slider to the frame nearest the key frame's time.
				this.Frame = (int)(key_frame.Time*30.0f+0.5f);
			}
		}

		private void FrameButton_MouseMove (object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				// Required because of a .NET quirk.  It won't generate DragDrop events
				// unless this event was sent from a Control.  Since the sender of the event
				// was a button, we'd better convert it.
				System.Windows.Forms.Button button = sender as System.Windows.Forms.Button;
				// DoDragDrop returns only after the drag ends, and the drop may have moved the
				// frame. So the buttons are rebuilt, which disposes this one, and focus goes to
				// the new button with the same key frame.
				this.DoDragDrop (button, System.Windows.Forms.DragDropEffects.Move);

				this.Refresh_Key_Frame_Display ();

				KeyFrameClass key_frame = button.Tag as KeyFrameClass;
				this.Frame = (int)(key_frame.Time*30.0f+0.5f);
				foreach (System.Windows.Forms.Button search_button in this.FrameButtons)
				{
					if ((object)key_frame == search_button.Tag)
					{
						search_button.Focus ();
					}
				}
			}
		}

		private void FrameSlider_DragDrop (object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Set default
			e.Effect = System.Windows.Forms.DragDropEffects.None;

			// Test for valid data
			if (e.Data.GetDataPresent (typeof (System.Windows.Forms.Button)))
			{
				System.Windows.Forms.Button button = e.Data.GetData (typeof (System.Windows.Forms.Button)) as System.Windows.Forms.Button;
				KeyFrameClass key_frame = button.Tag as KeyFrameClass;
				float original_time = key_frame.Time;

				System.Drawing.Point drop_point = this.PointToClient (new System.Drawing.Point (e.X, e.Y));
				// The time comes from the mouse position converted to this control's coordinates,
				// not from the button's edge.
				float new_time = this.Get_Time_From_Location (drop_point);

				// Test for valid range
				if ((new_time >= 0.0f) && (new_time <= this.AnimationLength))
				{
					e.Effect = System.Windows.Forms.DragDropEffects.Move;
					this.Animation.Move_Frame (this.AnimationApplication, original_time, new_time);

					if (this.FrameChanged != null)
						this.FrameChanged.Invoke (this, new EventArgs ());
				}
			}
		}

		private void FrameSlider_DragOver (object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Set default
			e.Effect = System.Windows.Forms.DragDropEffects.None;

			// Test for valid data
			if (e.Data.GetDataPresent (typeof (System.Windows.Forms.Button)))
			{
				System.Windows.Forms.Button button = e.Data.GetData (typeof (System.Windows.Forms.Button)) as System.Windows.Forms.Button;

				System.Drawing.Point drop_point = this.PointToClient (new System.Drawing.Point (e.X, e.Y));
				float new_time = this.Get_Time_From_Location (drop_point);

				// Test for valid range
				if ((new_time >= 0.0f) && (new_time <= this.AnimationLength))
				{
					e.Effect = System.Windows.Forms.DragDropEffects.Move;
					// This only moves the button as a preview; the key frame itself changes on
					// drop, and the rebuild after the drag resets the positions.
					button.Location = this.Get_Location_From_Time (new_time);
				}
			}
		}

		private void FrameButtonMenu_Popup (object sender, System.EventArgs e)
		{
			// SourceControl is the key-frame button that the menu was opened on.
			Button button = this.FrameButtonMenu.SourceControl as Button;
			KeyFrameClass key_frame = button.Tag as KeyFrameClass;
			this.TransitionItem.MenuItems.Clear ();
			// Builds one radio item per supported interpolation and checks the key frame's current
			// one.
			foreach (KeyFrameClass.InterpolationType interpolation in key_frame.SupportedInterpolations)
			{
				System.Windows.Forms.MenuItem item = new MenuItem (interpolation.ToString ());
				item.RadioCheck = true;
				item.Click += new EventHandler (TransitionSubItem_Click);
				this.TransitionItem.MenuItems.Add (item);
				item.Checked = key_frame.Interpolation == interpolation;
			}
		}

		private void TransitionSubItem_Click (object sender, System.EventArgs e)
		{
			Button button = this.FrameButtonMenu.SourceControl as Button;
			KeyFrameClass key_frame = button.Tag as KeyFrameClass;
			// The item text was produced by the enum's ToString, so parsing it gives back the
			// chosen interpolation.
			key_frame.Interpolation = (KeyFrameClass.InterpolationType) Enum.Parse (typeof (KeyFrameClass.InterpolationType), (sender as System.Windows.Forms.MenuItem).Text);
		}

		private void RemoveFrameItem_Click (object sender, System.EventArgs e)
		{
			KeyFrameClass key_frame = this.FrameButtonMenu.SourceControl.Tag as KeyFrameClass;
			// A source control without a key frame in its Tag leaves everything unchanged.
			if (key_frame == null)
			{
				return;
			}

			// The frame is removed by its time, and then the buttons are rebuilt and listeners are
			// told.
			this.Animation.Remove_Frame (this.AnimationApplication, key_frame.Time);
			this.Refresh_Key_Frame_Display ();
			if (this.FrameChanged != null)
				this.FrameChanged (this, new EventArgs ());
		}

		#endregion
	}
}
