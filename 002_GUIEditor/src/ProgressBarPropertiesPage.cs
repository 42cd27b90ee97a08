/*
 * Property page for a progress bar's fill, orientation and mouse flags. Each control writes its
 * value straight into Bar. Changing the orientation also asks the editor window to redraw its
 * selection highlights.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenvoTia.GUI;

namespace GUIEditor
{
	/// <summary>
	/// Property page for a progress bar; every control edit writes straight through to the bar
	/// last passed to Set_From_Progress_Bar.
	/// </summary>
	public class ProgressBarPropertiesPage : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown FillDial;
		private System.Windows.Forms.CheckBox HorizontalCheck;
		private System.Windows.Forms.CheckBox MouseCollisionCheck;
		private System.Windows.Forms.CheckBox MouseEventSourceCheck;

		/// <summary>
		/// Stays null until Set_From_Progress_Bar runs, so the change handlers must not fire before then.
		/// </summary>
		private ProgressBarClass Bar = null;

		public ProgressBarPropertiesPage()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary>
		/// Lays out the controls and wires each one to its change handler; the fill dial runs from
		/// 0 to 1 in steps of 0.01 and shows three decimals, for example 0.250.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.FillDial = new System.Windows.Forms.NumericUpDown();
			this.HorizontalCheck = new System.Windows.Forms.CheckBox();
			this.MouseCollisionCheck = new System.Windows.Forms.CheckBox();
			this.MouseEventSourceCheck = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.FillDial)).BeginInit();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(8, 10);
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.Text = "Filled";
			this.FillDial.DecimalPlaces = 3;
			this.FillDial.Increment = new decimal(1, 0, 0, false, 2);
			this.FillDial.Maximum = 1;
			this.FillDial.Location = new System.Drawing.Point(56, 8);
			this.FillDial.Size = new System.Drawing.Size(64, 20);
			this.FillDial.ValueChanged += new System.EventHandler(this.FillDial_ValueChanged);
			this.HorizontalCheck.Location = new System.Drawing.Point(8, 36);
			this.HorizontalCheck.Size = new System.Drawing.Size(176, 16);
			this.HorizontalCheck.Text = "Horizontal";
			this.HorizontalCheck.CheckedChanged += new System.EventHandler(this.HorizontalCheck_CheckedChanged);
			this.MouseCollisionCheck.Location = new System.Drawing.Point(8, 60);
			this.MouseCollisionCheck.Size = new System.Drawing.Size(176, 16);
			this.MouseCollisionCheck.Text = "Mouse Collision";
			this.MouseCollisionCheck.CheckedChanged += new System.EventHandler(this.MouseCollisionCheck_CheckedChanged);
			this.MouseEventSourceCheck.Location = new System.Drawing.Point(8, 84);
			this.MouseEventSourceCheck.Size = new System.Drawing.Size(176, 16);
			this.MouseEventSourceCheck.Text = "Mouse Event Source";
			this.MouseEventSourceCheck.CheckedChanged += new System.EventHandler(this.MouseEventSourceCheck_CheckedChanged);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.FillDial);
			this.Controls.Add(this.HorizontalCheck);
			this.Controls.Add(this.MouseCollisionCheck);
			this.Controls.Add(this.MouseEventSourceCheck);
			this.Name = "ProgressBarPropertiesPage";
			this.Size = new System.Drawing.Size(192, 108);
			((System.ComponentModel.ISupportInitialize)(this.FillDial)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Assigning control values here raises their change handlers, which write the same values
		/// back to the bar.
		/// </summary>
		public void Set_From_Progress_Bar(ProgressBarClass bar)
		{
			Bar = bar;
			// The dial's range is fixed at 0 to 1, so a Filled value outside that range makes this
			// assignment throw.
			this.FillDial.Value = (decimal)Bar.Filled;
			this.HorizontalCheck.Checked = Bar.Horizontal;
			this.MouseCollisionCheck.Checked = Bar.MouseCollision;
			this.MouseEventSourceCheck.Checked = Bar.MouseEventSource;
		}

		private void FillDial_ValueChanged(object sender, System.EventArgs e)
		{
			Bar.Filled = (float)this.FillDial.Value;
		}

		private void HorizontalCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			// Turning the bar swaps its width and height, so the highlights are redrawn.
			Bar.Horizontal = this.HorizontalCheck.Checked;
			// Goes through the editor's static instance, so the editor form must already exist
			// when this handler fires.
			GUIEditorForm.EditorInstance.EditorWindow.Refresh_Selection_Highlights();
		}

		private void MouseCollisionCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			Bar.MouseCollision = this.MouseCollisionCheck.Checked;
		}

		private void MouseEventSourceCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			Bar.MouseEventSource = this.MouseEventSourceCheck.Checked;
		}
	}
}
