/*
 * A small property panel for a scene reference, showing its scene filename and editing its tint,
 * opacity and rotation. Set_From_Scene_Reference binds the panel to one reference and loads the
 * controls from it. From then on, each dial and button handler writes straight to that reference.
 * The colour picker sets only the RGB part of the tint, and the opacity dial sets only its alpha.
 */
namespace GUIEditor
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using ZenvoTia;
	using ZenvoTia.GUI;

	/// <summary>
	/// This user control edits the properties of a scene reference: its tint, opacity and rotation,
	/// and lets it be sized to fit the referenced scene.
	/// </summary>
	public class SceneReferencePropertiesPage : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.NumericUpDown OpacityDial;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button BrowseColors;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button AutosizeButton;
		private System.Windows.Forms.Label SceneNameLabel;
		private System.Windows.Forms.ColorDialog TintPicker;
		private SceneReferenceClass SceneRef;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.NumericUpDown RotationDial;
		private System.Windows.Forms.Label label3;

		public SceneReferencePropertiesPage()
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();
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
			this.OpacityDial = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.BrowseColors = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.AutosizeButton = new System.Windows.Forms.Button();
			this.SceneNameLabel = new System.Windows.Forms.Label();
			this.TintPicker = new System.Windows.Forms.ColorDialog();
			this.RotationDial = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.OpacityDial)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RotationDial)).BeginInit();
			this.SuspendLayout();
			// 
			// OpacityDial
			// 
			this.OpacityDial.Location = new System.Drawing.Point(139, 88);
			this.OpacityDial.Maximum = new System.Decimal(new int[] {
																		255,
																		0,
																		0,
																		0});
			this.OpacityDial.Name = "OpacityDial";
			this.OpacityDial.Size = new System.Drawing.Size(48, 20);
			this.OpacityDial.TabIndex = 24;
			this.OpacityDial.Value = new System.Decimal(new int[] {
																	  255,
																	  0,
																	  0,
																	  0});
			this.OpacityDial.ValueChanged += new System.EventHandler(this.Opacity_Changed);
			this.OpacityDial.Leave += new System.EventHandler(this.Opacity_Changed);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(91, 88);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(43, 13);
			this.label2.TabIndex = 23;
			this.label2.Text = "Opacity";
			// 
			// BrowseColors
			// 
			this.BrowseColors.Location = new System.Drawing.Point(51, 88);
			this.BrowseColors.Name = "BrowseColors";
			this.BrowseColors.Size = new System.Drawing.Size(24, 24);
			this.BrowseColors.TabIndex = 22;
			this.BrowseColors.Click += new System.EventHandler(this.BrowseColors_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(11, 88);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(31, 13);
			this.label1.TabIndex = 21;
			this.label1.Text = "Color";
			// 
			// AutosizeButton
			// 
			this.AutosizeButton.Location = new System.Drawing.Point(11, 56);
			this.AutosizeButton.Name = "AutosizeButton";
			this.AutosizeButton.Size = new System.Drawing.Size(72, 24);
			this.AutosizeButton.TabIndex = 20;
			this.AutosizeButton.Text = "Autosize";
			this.AutosizeButton.Click += new System.EventHandler(this.AutosizeButton_Click);
			// 
			// SceneNameLabel
			// 
			this.SceneNameLabel.AutoSize = true;
			this.SceneNameLabel.Location = new System.Drawing.Point(8, 8);
			this.SceneNameLabel.Name = "SceneNameLabel";
			this.SceneNameLabel.Size = new System.Drawing.Size(38, 13);
			this.SceneNameLabel.TabIndex = 25;
			this.SceneNameLabel.Text = "Scene";
			// 
			// TintPicker
			// 
			this.TintPicker.AnyColor = true;
			this.TintPicker.FullOpen = true;
			// 
			// RotationDial
			// 
			this.RotationDial.Location = new System.Drawing.Point(139, 60);
			this.RotationDial.Maximum = new System.Decimal(new int[] {
																		 360,
																		 0,
																		 0,
																		 0});
			this.RotationDial.Name = "RotationDial";
			this.RotationDial.Size = new System.Drawing.Size(48, 20);
			this.RotationDial.TabIndex = 27;
			this.RotationDial.Value = new System.Decimal(new int[] {
																	   255,
																	   0,
																	   0,
																	   0});
			this.RotationDial.ValueChanged += new System.EventHandler(this.RotationDial_ValueChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(91, 60);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(47, 13);
			this.label3.TabIndex = 26;
			this.label3.Text = "Rotation";
			// 
			// SceneReferencePropertiesPage
			// 
			this.Controls.Add(this.RotationDial);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.SceneNameLabel);
			this.Controls.Add(this.OpacityDial);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.BrowseColors);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.AutosizeButton);
			this.Name = "SceneReferencePropertiesPage";
			this.Size = new System.Drawing.Size(192, 124);
			((System.ComponentModel.ISupportInitialize)(this.OpacityDial)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RotationDial)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public void Set_From_Scene_Reference (SceneReferenceClass scene_ref)
		{
			// The reference is stored before any dial is set, because setting a dial's Value
			// raises its change handler, and that handler writes back to SceneRef.
			this.SceneRef = scene_ref;
			this.SceneNameLabel.Text = "Scene: " + this.SceneRef.SceneFilename;
			this.OpacityDial.Value = this.SceneRef.Tint.A;
			this.BrowseColors.BackColor = this.SceneRef.Tint;
			this.TintPicker.Color = this.SceneRef.Tint;
			// The rotation dial allows 0 to 360, so a rotation outside that range makes the
			// NumericUpDown reject the value.
			this.RotationDial.Value = (decimal)this.SceneRef.Rotation;
		}

		private void AutosizeButton_Click (object sender, System.EventArgs e)
		{
			// Autosize changes the reference's bounds, so the editor's selection highlights are
			// redrawn to match.
			this.SceneRef.Autosize ();
			GUIEditorForm form = GUIEditorForm.EditorInstance;
			form.EditorWindow.Refresh_Selection_Highlights ();
		}

		private void BrowseColors_Click(object sender, System.EventArgs e)
		{
			if (this.TintPicker.ShowDialog () == DialogResult.OK)
			{
				// Keeps the current alpha and takes only the RGB from the picker, since opacity
				// belongs to the dial.
				Color tint = System.Drawing.Color.FromArgb (this.SceneRef.Tint.A, this.TintPicker.Color);
				this.SceneRef.Tint = tint;
				this.BrowseColors.BackColor = this.TintPicker.Color;
			}
		}

		private void Opacity_Changed(object sender, System.EventArgs e)
		{
			// Runs on value change and on leaving the dial, replacing only the alpha and keeping
			// the tint's RGB.
			this.SceneRef.Tint = System.Drawing.Color.FromArgb ((int)this.OpacityDial.Value, this.SceneRef.Tint);
		}

		private void RotationDial_ValueChanged(object sender, System.EventArgs e)
		{
			this.SceneRef.Rotation = (float)this.RotationDial.Value;
		}
	}
}
