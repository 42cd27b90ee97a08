/*
 * Edits one ClockProgressClass through a panel of WinForms controls. Set_From_Clock binds the page
 * to a clock and copies its values into the controls. After that, each control's change handler
 * writes straight back to that same clock, so the page keeps no copy of its own. Set_From_Clock
 * must run before any control is touched, since every handler dereferences Clock. Texture edits
 * also autosize the clock and ask the editor's scene window to redraw its selection highlights.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenvoTia.GUI;
using ZenvoTia.PGMath;

namespace GUIEditor
{
	public class ClockPropertiesPage : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button AutosizeButton;
		private System.Windows.Forms.Button BrowseTextures;
		private System.Windows.Forms.TextBox TextureName;
		private System.Windows.Forms.Label TextureLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.OpenFileDialog TexturePicker;
		private System.Windows.Forms.NumericUpDown FillDial;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown OpacityDial;
		private System.Windows.Forms.Button BrowseColors;
		private System.Windows.Forms.ColorDialog TintPicker;
		private System.Windows.Forms.RadioButton ClockwiseRadio;
		private System.Windows.Forms.RadioButton AnticlockwiseRadio;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox RenderModeCombo;
		private System.Windows.Forms.CheckBox MouseEventSourceCheck;
		private System.Windows.Forms.CheckBox MouseCollisionCheck;

		/// <summary>
		/// The clock being edited. It is null until Set_From_Clock runs, and every handler below
		/// reads and writes it.
		/// </summary>
		private ClockProgressClass Clock = null;

		public ClockPropertiesPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// fill the render mode combo
			RenderModeCombo.BeginUpdate();
			// Every RenderModeType value is added as a boxed enum item, so Set_From_Clock can
			// select by value and the combo handler can cast SelectedItem straight back.
			Type t = typeof(ZenvoTia.PGRender.RenderModeType);
			Array a = Enum.GetValues(t);
			foreach(ZenvoTia.PGRender.RenderModeType rm in a)
			{
				RenderModeCombo.Items.Add(rm);
			}
			RenderModeCombo.EndUpdate();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutosizeButton = new System.Windows.Forms.Button();
			this.BrowseTextures = new System.Windows.Forms.Button();
			this.TextureName = new System.Windows.Forms.TextBox();
			this.TextureLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.BrowseColors = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.TexturePicker = new System.Windows.Forms.OpenFileDialog();
			this.FillDial = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.OpacityDial = new System.Windows.Forms.NumericUpDown();
			this.TintPicker = new System.Windows.Forms.ColorDialog();
			this.ClockwiseRadio = new System.Windows.Forms.RadioButton();
			this.AnticlockwiseRadio = new System.Windows.Forms.RadioButton();
			this.label4 = new System.Windows.Forms.Label();
			this.RenderModeCombo = new System.Windows.Forms.ComboBox();
			this.MouseEventSourceCheck = new System.Windows.Forms.CheckBox();
			this.MouseCollisionCheck = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.FillDial)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.OpacityDial)).BeginInit();
			this.SuspendLayout();
			// 
			// AutosizeButton
			// 
			this.AutosizeButton.Location = new System.Drawing.Point(104, 104);
			this.AutosizeButton.Name = "AutosizeButton";
			this.AutosizeButton.Size = new System.Drawing.Size(72, 24);
			this.AutosizeButton.TabIndex = 12;
			this.AutosizeButton.Text = "Autosize";
			this.AutosizeButton.Click += new System.EventHandler(this.AutosizeButton_Click);
			// 
			// BrowseTextures
			// 
			this.BrowseTextures.Location = new System.Drawing.Point(8, 104);
			this.BrowseTextures.Name = "BrowseTextures";
			this.BrowseTextures.Size = new System.Drawing.Size(72, 24);
			this.BrowseTextures.TabIndex = 11;
			this.BrowseTextures.Text = "Browse...";
			this.BrowseTextures.Click += new System.EventHandler(this.BrowseTextures_Click);
			// 
			// TextureName
			// 
			this.TextureName.Location = new System.Drawing.Point(8, 80);
			this.TextureName.Name = "TextureName";
			this.TextureName.Size = new System.Drawing.Size(168, 20);
			this.TextureName.TabIndex = 10;
			this.TextureName.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// TextureLabel
			// 
			this.TextureLabel.Location = new System.Drawing.Point(8, 64);
			this.TextureLabel.Name = "TextureLabel";
			this.TextureLabel.Size = new System.Drawing.Size(48, 16);
			this.TextureLabel.TabIndex = 9;
			this.TextureLabel.Text = "Texture";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(88, 144);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(43, 13);
			this.label2.TabIndex = 15;
			this.label2.Text = "Opacity";
			// 
			// BrowseColors
			// 
			this.BrowseColors.Location = new System.Drawing.Point(48, 144);
			this.BrowseColors.Name = "BrowseColors";
			this.BrowseColors.Size = new System.Drawing.Size(24, 24);
			this.BrowseColors.TabIndex = 14;
			this.BrowseColors.Click += new System.EventHandler(this.BrowseColors_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 144);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(31, 13);
			this.label1.TabIndex = 13;
			this.label1.Text = "Color";
			// 
			// TexturePicker
			// 
			this.TexturePicker.DefaultExt = "tga";
			this.TexturePicker.Filter = "TGA image files|*.tga";
			this.TexturePicker.InitialDirectory = "..\\Art\\Textures\\Interface";
			this.TexturePicker.RestoreDirectory = true;
			// 
			// FillDial
			// 
			this.FillDial.DecimalPlaces = 3;
			this.FillDial.Increment = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		196608});
			this.FillDial.Location = new System.Drawing.Point(8, 32);
			this.FillDial.Maximum = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			this.FillDial.Name = "FillDial";
			this.FillDial.Size = new System.Drawing.Size(56, 20);
			this.FillDial.TabIndex = 17;
			this.FillDial.ValueChanged += new System.EventHandler(this.FillDial_ValueChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(43, 13);
			this.label3.TabIndex = 18;
			this.label3.Text = "Initial fill";
			// 
			// OpacityDial
			// 
			this.OpacityDial.Location = new System.Drawing.Point(136, 144);
			this.OpacityDial.Maximum = new System.Decimal(new int[] {
																		255,
																		0,
																		0,
																		0});
			this.OpacityDial.Name = "OpacityDial";
			this.OpacityDial.Size = new System.Drawing.Size(48, 20);
			this.OpacityDial.TabIndex = 19;
			this.OpacityDial.Value = new System.Decimal(new int[] {
																	  255,
																	  0,
																	  0,
																	  0});
			this.OpacityDial.ValueChanged += new System.EventHandler(this.OpacityDial_ValueChanged);
			// 
			// TintPicker
			// 
			this.TintPicker.AnyColor = true;
			this.TintPicker.FullOpen = true;
			// 
			// ClockwiseRadio
			// 
			this.ClockwiseRadio.Location = new System.Drawing.Point(80, 16);
			this.ClockwiseRadio.Name = "ClockwiseRadio";
			this.ClockwiseRadio.Size = new System.Drawing.Size(104, 16);
			this.ClockwiseRadio.TabIndex = 20;
			this.ClockwiseRadio.Text = "Clockwise";
			this.ClockwiseRadio.CheckedChanged += new System.EventHandler(this.ClockwiseRadio_CheckedChanged);
			// 
			// AnticlockwiseRadio
			// 
			this.AnticlockwiseRadio.Location = new System.Drawing.Point(80, 40);
			this.AnticlockwiseRadio.Name = "AnticlockwiseRadio";
			this.AnticlockwiseRadio.Size = new System.Drawing.Size(104, 16);
			this.AnticlockwiseRadio.TabIndex = 21;
			this.AnticlockwiseRadio.Text = "Anticlockwise";
			this.AnticlockwiseRadio.CheckedChanged += new System.EventHandler(this.AnticlockwiseRadio_CheckedChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 176);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(71, 13);
			this.label4.TabIndex = 23;
			this.label4.Text = "Render mode";
			// 
			// RenderModeCombo
			// 
			this.RenderModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.RenderModeCombo.Location = new System.Drawing.Point(8, 192);
			this.RenderModeCombo.Name = "RenderModeCombo";
			this.RenderModeCombo.Size = new System.Drawing.Size(168, 21);
			this.RenderModeCombo.TabIndex = 22;
			this.RenderModeCombo.SelectedIndexChanged += new System.EventHandler(this.RenderModeCombo_SelectedIndexChanged);
			// 
			// MouseEventSourceCheck
			// 
			this.MouseEventSourceCheck.Location = new System.Drawing.Point(8, 248);
			this.MouseEventSourceCheck.Name = "MouseEventSourceCheck";
			this.MouseEventSourceCheck.Size = new System.Drawing.Size(168, 16);
			this.MouseEventSourceCheck.TabIndex = 25;
			this.MouseEventSourceCheck.Text = "Mouse event source";
			this.MouseEventSourceCheck.CheckedChanged += new System.EventHandler(this.MouseEventSourceCheck_CheckedChanged);
			// 
			// MouseCollisionCheck
			// 
			this.MouseCollisionCheck.Location = new System.Drawing.Point(8, 224);
			this.MouseCollisionCheck.Name = "MouseCollisionCheck";
			this.MouseCollisionCheck.Size = new System.Drawing.Size(168, 16);
			this.MouseCollisionCheck.TabIndex = 24;
			this.MouseCollisionCheck.Text = "Mouse collision";
			this.MouseCollisionCheck.CheckedChanged += new System.EventHandler(this.MouseCollisionCheck_CheckedChanged);
			// 
			// ClockPropertiesPage
			// 
			this.Controls.Add(this.MouseEventSourceCheck);
			this.Controls.Add(this.MouseCollisionCheck);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.RenderModeCombo);
			this.Controls.Add(this.AnticlockwiseRadio);
			this.Controls.Add(this.ClockwiseRadio);
			this.Controls.Add(this.OpacityDial);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.FillDial);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.BrowseColors);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.AutosizeButton);
			this.Controls.Add(this.BrowseTextures);
			this.Controls.Add(this.TextureName);
			this.Controls.Add(this.TextureLabel);
			this.Name = "ClockPropertiesPage";
			this.Size = new System.Drawing.Size(192, 272);
			((System.ComponentModel.ISupportInitialize)(this.FillDial)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.OpacityDial)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void Set_From_Clock(ClockProgressClass clock)
		{
			// This is assigned first because setting the controls below raises their change
			// handlers, and those handlers write into Clock.
			Clock = clock;

			// NumericUpDown throws for values outside its range, so Filled must lie between the
			// default Minimum of 0 and the Maximum of 1.
			this.FillDial.Value = (decimal)Clock.Filled;

			this.BrowseColors.BackColor = Clock.Tint;
			this.OpacityDial.Value = (decimal)Clock.Tint.A;

			this.TextureName.Text = Clock.Texture;
			this.TexturePicker.FileName = Clock.Texture;

			// Setting both radios keeps the pair consistent, and only the handler of whichever one
			// ends up checked writes Clockwise.
			this.ClockwiseRadio.Checked = Clock.Clockwise;
			this.AnticlockwiseRadio.Checked = !Clock.Clockwise;

			// The selection matches by boxed enum equality against the items added in the
			// constructor.
			this.RenderModeCombo.SelectedItem = Clock.RenderMode;

			this.MouseEventSourceCheck.Checked = this.Clock.MouseEventSource;
			this.MouseCollisionCheck.Checked = this.Clock.MouseCollision;
		}

		private void FillDial_ValueChanged(object sender, System.EventArgs e)
		{
			Clock.Filled = (float)(this.FillDial.Value);
		}

		private void TextureName_TextChanged(object sender, System.EventArgs e)
		{
			// The clock keeps the ".tga" suffix, so a typed name without an extension differs from
			// Clock.Texture and is stored with ".tga" appended, e.g. "ring" becomes "ring.tga".
			if(Clock.Texture != this.TextureName.Text)
			{
				Clock.Texture = System.IO.Path.HasExtension(this.TextureName.Text) ? this.TextureName.Text : this.TextureName.Text + ".tga";
				Clock.Autosize();

				GUIEditorForm form = GUIEditorForm.EditorInstance;
				form.EditorWindow.Refresh_Selection_Highlights();
			}

			// The picker's file name is kept in step so the dialog opens on the typed name.
			if(this.TexturePicker.FileName != this.TextureName.Text)
				this.TexturePicker.FileName = this.TextureName.Text;
		}

		private void BrowseTextures_Click(object sender, System.EventArgs e)
		{
			GUIEditorForm form = GUIEditorForm.EditorInstance;

			if(this.TexturePicker.ShowDialog() == DialogResult.OK)
			{
				if(!EngineClass.Verify_Texture(this.TexturePicker.FileName))
				{
					if(MessageBox.Show("Texture " + this.TexturePicker.FileName + " is not in the megatexture directory and is not sized to a power of 2.  This texture may not show up in game.  Are you sure you want to continue?",  "Soldalio GUI Editor", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
						return;
				}

				Clock.Texture = this.TexturePicker.FileName;
				Clock.Autosize();

				form.EditorWindow.Refresh_Selection_Highlights();

				// This raises TextChanged, but Clock.Texture and the picker name already equal the
				// text, so that handler changes nothing.
				this.TextureName.Text = Clock.Texture;
			}
		}

		private void BrowseColors_Click(object sender, System.EventArgs e)
		{
			if(this.TintPicker.ShowDialog() == DialogResult.OK)
			{
				// The colour dialog carries no alpha, so the clock's current alpha is kept and
				// opacity stays owned by OpacityDial.
				Color new_tint = Color.FromArgb( Clock.Tint.A, this.TintPicker.Color );
				Clock.Tint = new_tint;

				this.BrowseColors.BackColor = this.TintPicker.Color;
			}
		}

		private void OpacityDial_ValueChanged(object sender, System.EventArgs e)
		{
			// Only the alpha is replaced and RGB is kept: 128 on a white tint gives ARGB (128,
			// 255, 255, 255).
			Clock.Tint = Color.FromArgb( (int)OpacityDial.Value, Clock.Tint );
		}

		private void AutosizeButton_Click(object sender, System.EventArgs e)
		{
			Clock.Autosize();
		}

		private void ClockwiseRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both radio handlers fire when the choice flips. Only the newly checked one writes,
			// so each flip sets Clockwise once.
			if(this.ClockwiseRadio.Checked)
			{
				Clock.Clockwise = true;
			}
		}

		private void AnticlockwiseRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.AnticlockwiseRadio.Checked)
			{
				Clock.Clockwise = false;
			}

		}

		private void RenderModeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Clock.RenderMode = (ZenvoTia.PGRender.RenderModeType)this.RenderModeCombo.SelectedItem;
		}

		private void MouseCollisionCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			Clock.MouseCollision = this.MouseCollisionCheck.Checked;
		}

		private void MouseEventSourceCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			Clock.MouseEventSource = this.MouseEventSourceCheck.Checked;
		}
	}
}
