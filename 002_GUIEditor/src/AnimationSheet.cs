/*
 * Shows the active animation of every sub-component in the owner form's scene as stacked
 * timelines, with one bar for each checked filter application that has key frames.
 * Populate_Animations_List fills the combo from the scene's animations. Picking an animation,
 * toggling a filter or activating the window rebuilds the timelines through
 * Update_Animation_Sheet. The frame dial and the bars keep each other in step and set the scene's
 * time at 30 frames per second. Every handler first checks that Owner is a GUIEditorForm with an
 * open editor window, and does nothing otherwise.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace GUIEditor
{
	/// <summary>
	/// Summary description for Animation_Sheet.
	/// </summary>
	public class AnimationSheet : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu AnimationPanelMenu;
		private System.Windows.Forms.MenuItem AnimFiltersItem;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ComboBox AnimationCombo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel TimelinesPanel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label LengthLabel;
		private System.Windows.Forms.NumericUpDown CurrentFrameDial;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Animation selected in the combo. Update_Animation_Sheet stretches its Length to the
		/// longest component timeline, and Add_Panel gives that length to every bar.
		/// </summary>
		private ZenvoTia.GUI.AnimationClass SceneAnimation;
		/// <summary>
		/// Bars built by Add_Panel, emptied on each rebuild; CurrentFrameDial_ValueChanged pushes
		/// the dial's frame to each of them.
		/// </summary>
		private ArrayList AnimationBars;

		public AnimationSheet()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Setup our menu items.
			foreach (string app in ZenvoTia.GUI.EngineClass.AnimationApplications)
			{
				// Every application gets a filter item that starts checked, so all of its frames
				// show until the user unchecks it.
				MenuItem m = new MenuItem(app);
				m.Checked = true;
				m.Click += new System.EventHandler(this.AnimationFilter_Click);
				AnimFiltersItem.MenuItems.Add(m);
			}

			AnimationBars = new ArrayList();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AnimationPanelMenu = new System.Windows.Forms.MainMenu();
			this.AnimFiltersItem = new System.Windows.Forms.MenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.LengthLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.CurrentFrameDial = new System.Windows.Forms.NumericUpDown();
			this.AnimationCombo = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.TimelinesPanel = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.CurrentFrameDial)).BeginInit();
			this.SuspendLayout();
			// 
			// AnimationPanelMenu
			// 
			this.AnimationPanelMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								this.AnimFiltersItem});
			// 
			// AnimFiltersItem
			// 
			this.AnimFiltersItem.Index = 0;
			this.AnimFiltersItem.Text = "Filters";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.LengthLabel);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.CurrentFrameDial);
			this.panel1.Controls.Add(this.AnimationCombo);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(848, 40);
			this.panel1.TabIndex = 2;
			// 
			// LengthLabel
			// 
			this.LengthLabel.AutoSize = true;
			this.LengthLabel.Location = new System.Drawing.Point(464, 8);
			this.LengthLabel.Name = "LengthLabel";
			this.LengthLabel.Size = new System.Drawing.Size(17, 16);
			this.LengthLabel.TabIndex = 6;
			this.LengthLabel.Text = "30";
			// 
			// label2
			// 
			this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(440, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(16, 32);
			this.label2.TabIndex = 5;
			this.label2.Text = "/";
			// 
			// CurrentFrameDial
			// 
			this.CurrentFrameDial.Location = new System.Drawing.Point(368, 8);
			this.CurrentFrameDial.Name = "CurrentFrameDial";
			this.CurrentFrameDial.Size = new System.Drawing.Size(72, 20);
			this.CurrentFrameDial.TabIndex = 4;
			this.CurrentFrameDial.ValueChanged += new System.EventHandler(this.CurrentFrameDial_ValueChanged);
			// 
			// AnimationCombo
			// 
			this.AnimationCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.AnimationCombo.Location = new System.Drawing.Point(72, 10);
			this.AnimationCombo.Name = "AnimationCombo";
			this.AnimationCombo.Size = new System.Drawing.Size(264, 21);
			this.AnimationCombo.TabIndex = 3;
			this.AnimationCombo.SelectedIndexChanged += new System.EventHandler(this.AnimationCombo_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(55, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Animation";
			// 
			// splitter1
			// 
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter1.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Enabled = false;
			this.splitter1.Location = new System.Drawing.Point(0, 40);
			this.splitter1.MinSize = 40;
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(848, 4);
			this.splitter1.TabIndex = 3;
			this.splitter1.TabStop = false;
			// 
			// TimelinesPanel
			// 
			this.TimelinesPanel.AutoScroll = true;
			this.TimelinesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TimelinesPanel.Location = new System.Drawing.Point(0, 44);
			this.TimelinesPanel.Name = "TimelinesPanel";
			this.TimelinesPanel.Size = new System.Drawing.Size(848, 634);
			this.TimelinesPanel.TabIndex = 4;
			// 
			// AnimationSheet
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(848, 678);
			this.Controls.Add(this.TimelinesPanel);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel1);
			this.Menu = this.AnimationPanelMenu;
			this.Name = "AnimationSheet";
			this.ShowInTaskbar = false;
			this.Text = "Animation Sheet";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.AnimationSheet_Closing);
			this.Activated += new System.EventHandler(this.AnimationSheet_Activated);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.CurrentFrameDial)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public void Populate_Animations_List()
		{
			GUIEditorForm form = this.Owner as GUIEditorForm;
			if (form == null) return; //< Invalid form handle.
			if (form.EditorWindow == null) return; //< Haven't loaded anything to edit.

			ZenvoTia.GUI.SceneClass s = form.EditorWindow.Scene;
			// Read before rebinding, because rebinding can raise SelectedIndexChanged, whose
			// handler changes the scene's active animation.
			string aname = s.ActiveAnimationName;

			// Populate the combo boxes with the scene's animations.
			this.AnimationCombo.BeginUpdate();
			// Both bindings are cleared before s.Animations is bound, so the combo is rebound from
			// the scene's current list.
			this.AnimationCombo.ValueMember = null;
			this.AnimationCombo.DataSource = null;
			this.AnimationCombo.DataSource = s.Animations;

			if (this.AnimationCombo.Items.Count > 0)
			{
				// ValueMember is set only when items exist; SelectedValue then picks the animation
				// whose Name equals the saved name.
				this.AnimationCombo.ValueMember = "Name";

				if (aname != null)
					this.AnimationCombo.SelectedValue = aname;
			}

			this.AnimationCombo.EndUpdate();
		}

		private void AnimationCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.Update_Animation_Sheet();
		}

		/// <summary>
		/// Builds one panel for a component: a bar for each checked application that Get_Frames
		/// returns frames for, a LinkLabel naming the component, and a splitter below the panel.
		/// </summary>
		private void Add_Panel(ZenvoTia.GUI.AnimationClass animation, ZenvoTia.GUI.ComponentClass gui_object)
		{
			Panel p = new Panel();
			this.TimelinesPanel.Controls.Add(p);
			p.Dock = DockStyle.Top;
			p.ClientSize = new Size(this.TimelinesPanel.ClientSize.Width, p.ClientSize.Height);
			// BringToFront on each new panel and splitter places it after the earlier ones in
			// docking order, so components stack in the order they are added.
			p.BringToFront();

			int height = 0;

			foreach (MenuItem item in this.AnimFiltersItem.MenuItems)
			{
				if (item.Checked)
				{
					ZenvoTia.GUI.KeyFrameClass[] frames = animation.Get_Frames(item.Text);
					if (frames != null)
					{
						SimpleAnimationBar bar = new SimpleAnimationBar();
						p.Controls.Add(bar);
						bar.Dock = DockStyle.Top;
						// Every bar uses the stretched scene length, so all timelines share one
						// scale.
						bar.AnimationLength = this.SceneAnimation.Length;
						bar.Animation = animation;
						bar.AnimationApplication = item.Text;
						height += bar.Height;
						this.AnimationBars.Add(bar);
						// A drag on any bar reaches AnimationBar_FrameChanged, which moves the
						// dial.
						bar.FrameChanged += new System.EventHandler(this.AnimationBar_FrameChanged);
					}
				}
			}

			LinkLabel l = new LinkLabel();
			l.Text = gui_object.FullName;
			l.AutoSize = true;
			// The component travels in Tag so ComponentLabel_Click can select it.
			l.Tag = gui_object;
			l.Dock = DockStyle.Top;
			p.Controls.Add(l);
			height += l.Height;
			l.Click += new System.EventHandler(this.ComponentLabel_Click);

			// Panel height is the sum of its bars and label heights, so it has no blank space.
			p.ClientSize = new Size(p.ClientSize.Width, height);

			Splitter s = new Splitter();
			this.TimelinesPanel.Controls.Add(s);
			s.Dock = DockStyle.Top;
			s.Height = 4;
			s.BorderStyle = BorderStyle.FixedSingle;
			s.BringToFront();
			s.MinSize = l.Height;

		}

		private void AnimationFilter_Click(object sender, System.EventArgs e)
		{
			MenuItem item = sender as MenuItem;
			if (item != null)
			{
				// The checkmark is the filter state that Add_Panel reads, so it is flipped before
				// the rebuild.
				item.Checked = !item.Checked;
				this.Update_Animation_Sheet();
			}
		}

		private void Update_Animation_Sheet()
		{
			GUIEditorForm form = this.Owner as GUIEditorForm;
			if (form == null) return; //< Invalid form handle.
			if (form.EditorWindow == null) return; //< Haven't loaded anything to edit.

			ZenvoTia.GUI.SceneClass s = form.EditorWindow.Scene;
			this.SceneAnimation = this.AnimationCombo.SelectedItem as ZenvoTia.GUI.AnimationClass;
			// Called even with null, so clearing the selection also clears the scene's active
			// animation before the early return.
			s.Set_Active_Animation(this.SceneAnimation, true);
			if (this.SceneAnimation == null) return; //< No animation selected.

			// Determine the maximum timeline length.
			int frames = (int)(this.SceneAnimation.Length * 30 + 0.5f);
			// Every sub-component counts toward the length, even those whose animation is empty
			// and gets no panel.
			ArrayList components = new ArrayList();
			s.Collect_All_Sub_Components(components);

			foreach (ZenvoTia.GUI.ComponentClass c in components)
			{
				ZenvoTia.GUI.AnimationClass a = c.ActiveAnimation;
				if (a != null)
				{
					// Seconds round to the nearest frame, for example 1.25 s gives 1.25*30+0.5 =
					// 38 frames.
					frames = Math.Max(frames, (int)(a.Length * 30 + 0.5f));
				}
			}

			// Length is written back as whole frames, so 38 frames becomes 38/30, about 1.267 s.
			this.SceneAnimation.Length = (float)frames / 30;

			this.LengthLabel.Text = frames.ToString();
			// Value is clamped to the new frame count before Maximum is set, so the dial stays
			// within 0 to frames.
			this.CurrentFrameDial.Value = (decimal)Math.Min((int)this.CurrentFrameDial.Value, frames);
			this.CurrentFrameDial.Maximum = frames;

			// The old bars are dropped here because their controls are disposed just below.
			this.AnimationBars.Clear();

			this.TimelinesPanel.SuspendLayout();
			// A copy is iterated because disposing a control removes it from
			// TimelinesPanel.Controls.
			foreach (Control oc in new ArrayList(this.TimelinesPanel.Controls))
			{
				oc.Dispose();
			}
			this.TimelinesPanel.Controls.Clear();

			foreach (ZenvoTia.GUI.ComponentClass c in components)
			{
				ZenvoTia.GUI.AnimationClass a = c.ActiveAnimation;
				if (a != null && !a.IsEmpty)
				{
					this.Add_Panel(a, c);
				}
			}
			
			this.TimelinesPanel.ResumeLayout();
			this.TimelinesPanel.AutoScroll = true;
			form.Invalidate_Scene_Tree();
		}

		/// <summary>
		/// Sends the dial's frame to every bar, then sets the scene time in seconds, for example
		/// frame 45 gives 1.5 s.
		/// </summary>
		private void CurrentFrameDial_ValueChanged(object sender, System.EventArgs e)
		{
			foreach (SimpleAnimationBar bar in this.AnimationBars)
			{
				bar.Frame = (int)this.CurrentFrameDial.Value;
			}

			GUIEditorForm form = this.Owner as GUIEditorForm;
			if (form == null) return; //< Invalid form handle.
			if (form.EditorWindow == null) return; //< Haven't loaded anything to edit.

			ZenvoTia.GUI.SceneClass s = form.EditorWindow.Scene;
			s.Set_Animation_Frame((float)this.CurrentFrameDial.Value / 30, true);
		}

		private void AnimationBar_FrameChanged(object sender, System.EventArgs e)
		{
			SimpleAnimationBar bar = sender as SimpleAnimationBar;
			// The dial is set only when it differs; its ValueChanged handler then updates all the
			// bars and the scene.
			if (bar != null && bar.Frame != this.CurrentFrameDial.Value)
			{
				this.CurrentFrameDial.Value = bar.Frame;
			}

			GUIEditorForm form = this.Owner as GUIEditorForm;
			if (form == null) return; //< Invalid form handle.
			if (form.EditorWindow == null) return; //< Haven't loaded anything to edit.

			// Refreshes the properties tab so it shows values at the new frame.
			form.Update_Properties_Tab();
		}

		private void ComponentLabel_Click(object sender, System.EventArgs e)
		{
			LinkLabel l = sender as LinkLabel;
			if (l != null)
			{
				GUIEditorForm form = this.Owner as GUIEditorForm;
				if (form == null) return; //< Invalid form handle.
				if (form.EditorWindow == null) return; //< Haven't loaded anything to edit.

				ArrayList comps = new ArrayList();
				comps.Add(l.Tag);
				// Replaces the editor selection with a one-item list holding the clicked
				// component.
				form.EditorWindow.Selected = comps;
			}
		}

		private void AnimationSheet_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			GUIEditorForm form = this.Owner as GUIEditorForm;
			if (form == null) return; //< Invalid form handle.
			if (form.EditorWindow == null) return; //< Haven't loaded anything to edit.

			// Closing the sheet clears the scene's active animation.
			form.EditorWindow.Scene.Set_Active_Animation(null, true);
		}

		private void AnimationSheet_Activated(object sender, System.EventArgs e)
		{
			// Rebuilds on every activation so changes made in other windows show up.
			this.Update_Animation_Sheet();
		}
	}
}
