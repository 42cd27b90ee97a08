/*
 * Property page for an edit box. A nested TextPropertiesPage handles the text block, and this page
 * handles the margins and three flags. Each handler writes straight into EditBox, so
 * Set_From_Edit_Box must run before any control changes. Margins are converted between fractions
 * of the scene's native size and pixel values in the dials.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenvoTia.GUI;

namespace GUIEditor
{
	/// <summary>
	/// Property page for an edit box: its text block (text, font, justification), margins,
	/// multiline and mouse flags. Every edit writes straight through to the edit box last passed
	/// to Set_From_Edit_Box.
	/// </summary>
	public class EditBoxPropertiesPage : System.Windows.Forms.UserControl
	{
		private TextPropertiesPage TextProperties;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.NumericUpDown XMargin;
		private System.Windows.Forms.NumericUpDown YMargin;
		private System.Windows.Forms.CheckBox MultilineCheck;
		private System.Windows.Forms.CheckBox MouseCollisionCheck;
		private System.Windows.Forms.CheckBox MouseEventSourceCheck;

		/// <summary>
		/// Null until Set_From_Edit_Box assigns it; every change handler dereferences it.
		/// </summary>
		private EditBoxClass EditBox = null;

		public EditBoxPropertiesPage()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary>
		/// Lays out the controls and wires each margin dial to its handler on both ValueChanged and
		/// Leave; the dials keep NumericUpDown's default range of 0 to 100 unless loading raises
		/// the maximum.
		/// </summary>
		private void InitializeComponent()
		{
			this.TextProperties = new GUIEditor.TextPropertiesPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.XMargin = new System.Windows.Forms.NumericUpDown();
			this.YMargin = new System.Windows.Forms.NumericUpDown();
			this.MultilineCheck = new System.Windows.Forms.CheckBox();
			this.MouseCollisionCheck = new System.Windows.Forms.CheckBox();
			this.MouseEventSourceCheck = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.XMargin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.YMargin)).BeginInit();
			this.SuspendLayout();
			this.TextProperties.Location = new System.Drawing.Point(0, 0);
			this.TextProperties.Size = new System.Drawing.Size(184, 184);
			this.groupBox1.Controls.Add(new Label() { Text = "X", Location = new System.Drawing.Point(8, 24), AutoSize = true });
			this.groupBox1.Controls.Add(this.XMargin);
			this.groupBox1.Controls.Add(new Label() { Text = "Y", Location = new System.Drawing.Point(88, 24), AutoSize = true });
			this.groupBox1.Controls.Add(this.YMargin);
			this.groupBox1.Location = new System.Drawing.Point(8, 184);
			this.groupBox1.Size = new System.Drawing.Size(176, 56);
			this.groupBox1.Text = "Margins";
			this.XMargin.Location = new System.Drawing.Point(32, 24);
			this.XMargin.Size = new System.Drawing.Size(40, 20);
			this.XMargin.ValueChanged += new System.EventHandler(this.XMargin_ValueChanged);
			this.XMargin.Leave += new System.EventHandler(this.XMargin_ValueChanged);
			this.YMargin.Location = new System.Drawing.Point(112, 24);
			this.YMargin.Size = new System.Drawing.Size(40, 20);
			this.YMargin.ValueChanged += new System.EventHandler(this.YMargin_ValueChanged);
			this.YMargin.Leave += new System.EventHandler(this.YMargin_ValueChanged);
			this.MultilineCheck.Location = new System.Drawing.Point(8, 248);
			this.MultilineCheck.Size = new System.Drawing.Size(176, 16);
			this.MultilineCheck.Text = "Multiline";
			this.MultilineCheck.CheckedChanged += new System.EventHandler(this.MultilineCheck_CheckedChanged);
			this.MouseCollisionCheck.Location = new System.Drawing.Point(8, 272);
			this.MouseCollisionCheck.Size = new System.Drawing.Size(176, 16);
			this.MouseCollisionCheck.Text = "Mouse Collision";
			this.MouseCollisionCheck.CheckedChanged += new System.EventHandler(this.MouseCollisionCheck_CheckedChanged);
			this.MouseEventSourceCheck.Location = new System.Drawing.Point(8, 296);
			this.MouseEventSourceCheck.Size = new System.Drawing.Size(176, 16);
			this.MouseEventSourceCheck.Text = "Mouse Event Source";
			this.MouseEventSourceCheck.CheckedChanged += new System.EventHandler(this.MouseEventSourceCheck_CheckedChanged);
			this.Controls.Add(this.TextProperties);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.MultilineCheck);
			this.Controls.Add(this.MouseCollisionCheck);
			this.Controls.Add(this.MouseEventSourceCheck);
			this.Name = "EditBoxPropertiesPage";
			this.Size = new System.Drawing.Size(192, 320);
			((System.ComponentModel.ISupportInitialize)(this.XMargin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.YMargin)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public void Set_From_Edit_Box(EditBoxClass edit_box)
		{
			// Assign first, because setting the controls below raises their changed events, and
			// those handlers write straight into EditBox.
			EditBox = edit_box;

			TextProperties.Set_From_Text(EditBox);

			// Margins are stored as fractions of the scene's native size and shown in pixels, as
			// on the button page.
			decimal marginX = (decimal)(EditBox.TextMarginX * EditBox.Get_Scene().NativeWidth);
			decimal marginY = (decimal)(EditBox.TextMarginY * EditBox.Get_Scene().NativeHeight);
			// The maximum is only ever raised, so a stored margin larger than the current maximum
			// still fits; setting Value above Maximum would throw. For example, 0.05 at a native
			// width of 1024 gives 51.2.
			XMargin.Maximum = Math.Max(XMargin.Maximum, marginX);
			YMargin.Maximum = Math.Max(YMargin.Maximum, marginY);
			XMargin.Value = marginX;
			YMargin.Value = marginY;

			// Setting each check fires its handler, which writes the same value back.
			MultilineCheck.Checked = EditBox.Multiline;
			MouseCollisionCheck.Checked = EditBox.MouseCollision;
			MouseEventSourceCheck.Checked = EditBox.MouseEventSource;
		}

		private void XMargin_ValueChanged(object sender, EventArgs e)
		{
			// This reverses the load conversion: 51.2 pixels at a native width of 1024 gives 0.05
			// again.
			EditBox.TextMarginX = (float)XMargin.Value / EditBox.Get_Scene().NativeWidth;
		}

		private void YMargin_ValueChanged(object sender, EventArgs e)
		{
			EditBox.TextMarginY = (float)YMargin.Value / EditBox.Get_Scene().NativeHeight;
		}

		private void MultilineCheck_CheckedChanged(object sender, EventArgs e)
		{
			EditBox.Multiline = MultilineCheck.Checked;
		}

		private void MouseCollisionCheck_CheckedChanged(object sender, EventArgs e)
		{
			EditBox.MouseCollision = MouseCollisionCheck.Checked;
		}

		private void MouseEventSourceCheck_CheckedChanged(object sender, EventArgs e)
		{
			EditBox.MouseEventSource = MouseEventSourceCheck.Checked;
		}
	}
}
