/*
 * Edits a LineClass's tint, opacity, width and orientation, and writes each change straight onto
 * the line object. Set_From_Line stores the line first and then loads the controls, which raises
 * their change handlers and writes the same values back. Opacity lives in the tint's alpha
 * channel, while the color button changes only the red, green and blue.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ZenvoTia.GUI;

namespace GUIEditor
{
	public class LinePropertiesPage : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox EditOpacity;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button BrowseColorButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ColorDialog TintPicker;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton NWSEButton;
		private System.Windows.Forms.RadioButton SWNEButton;
		private System.Windows.Forms.NumericUpDown EditWidth;
		private System.Windows.Forms.ErrorProvider OpacityError;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The line being edited; every handler dereferences it, so Set_From_Line must run before
		/// the controls are used.
		/// </summary>
		LineClass		Line;

		public LinePropertiesPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing )
		{
			if (disposing)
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
			this.EditOpacity = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.BrowseColorButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.TintPicker = new System.Windows.Forms.ColorDialog();
			this.EditWidth = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.SWNEButton = new System.Windows.Forms.RadioButton();
			this.NWSEButton = new System.Windows.Forms.RadioButton();
			this.OpacityError = new System.Windows.Forms.ErrorProvider();
			((System.ComponentModel.ISupportInitialize)(this.EditWidth)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// EditOpacity
			// 
			this.EditOpacity.Location = new System.Drawing.Point(88, 48);
			this.EditOpacity.MaxLength = 3;
			this.EditOpacity.Name = "EditOpacity";
			this.EditOpacity.Size = new System.Drawing.Size(40, 20);
			this.EditOpacity.TabIndex = 7;
			this.EditOpacity.Text = "";
			this.EditOpacity.TextChanged += new System.EventHandler(this.EditOpacity_TextChanged);
			this.EditOpacity.Validating += new System.ComponentModel.CancelEventHandler(this.EditOpacity_Validating);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "Opacity";
			// 
			// BrowseColorButton
			// 
			this.BrowseColorButton.Location = new System.Drawing.Point(88, 16);
			this.BrowseColorButton.Name = "BrowseColorButton";
			this.BrowseColorButton.Size = new System.Drawing.Size(24, 24);
			this.BrowseColorButton.TabIndex = 5;
			this.BrowseColorButton.Click += new System.EventHandler(this.BrowseColorButton_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "Color";
			// 
			// TintPicker
			// 
			this.TintPicker.AnyColor = true;
			this.TintPicker.FullOpen = true;
			// 
			// EditWidth
			// 
			this.EditWidth.DecimalPlaces = 1;
			this.EditWidth.Increment = new System.Decimal(new int[] {
																	 2,
																	 0,
																	 0,
																	 65536});
			this.EditWidth.Location = new System.Drawing.Point(88, 80);
			this.EditWidth.Maximum = new System.Decimal(new int[] {
																	  8,
																	  0,
																	  0,
																	  0});
			this.EditWidth.Minimum = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			this.EditWidth.Name = "EditWidth";
			this.EditWidth.Size = new System.Drawing.Size(56, 20);
			this.EditWidth.TabIndex = 8;
			this.EditWidth.Value = new System.Decimal(new int[] {
																	1,
																	0,
																	0,
																	0});
			this.EditWidth.ValueChanged += new System.EventHandler(this.EditWidth_ValueChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.TabIndex = 9;
			this.label3.Text = "Width";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.SWNEButton);
			this.groupBox2.Controls.Add(this.NWSEButton);
			this.groupBox2.Location = new System.Drawing.Point(8, 112);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(176, 56);
			this.groupBox2.TabIndex = 11;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Orientation";
			// 
			// SWNEButton
			// 
			this.SWNEButton.Location = new System.Drawing.Point(16, 32);
			this.SWNEButton.Name = "SWNEButton";
			this.SWNEButton.Size = new System.Drawing.Size(152, 16);
			this.SWNEButton.TabIndex = 1;
			this.SWNEButton.Text = "SW-NE";
			this.SWNEButton.CheckedChanged += new System.EventHandler(this.SWNEButton_CheckedChanged);
			// 
			// NWSEButton
			// 
			this.NWSEButton.Location = new System.Drawing.Point(16, 16);
			this.NWSEButton.Name = "NWSEButton";
			this.NWSEButton.Size = new System.Drawing.Size(152, 16);
			this.NWSEButton.TabIndex = 0;
			this.NWSEButton.Text = "NW-SE";
			this.NWSEButton.CheckedChanged += new System.EventHandler(this.NWSEButton_CheckedChanged);
			// 
			// OpacityError
			// 
			this.OpacityError.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.OpacityError.ContainerControl = this;
			// 
			// LinePropertiesPage
			// 
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.EditWidth);
			this.Controls.Add(this.EditOpacity);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.BrowseColorButton);
			this.Controls.Add(this.label1);
			this.Name = "LinePropertiesPage";
			this.Size = new System.Drawing.Size(192, 176);
			((System.ComponentModel.ISupportInitialize)(this.EditWidth)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public void Set_From_Line(ZenvoTia.GUI.LineClass line)
		{
			Line = line;

			// refresh data
			BrowseColorButton.BackColor = Line.Tint;
			// Raises EditOpacity_TextChanged, which parses this text and rewrites Tint with the
			// same alpha.
			EditOpacity.Text = Line.Tint.A.ToString( );

			if ( Line.Orientation == LineClass.OrientationType.NW_SE ) {
				NWSEButton.Checked = true;
			} else {
				// Any orientation other than NW_SE selects the SW-NE button.
				SWNEButton.Checked = true;
			}

			// InitializeComponent limits EditWidth to 1 through 8, so a width outside that range
			// makes this assignment throw.
			EditWidth.Value = (decimal)Line.Width;
		}

		private void EditWidth_ValueChanged(object sender, System.EventArgs e)
		{
			Line.Width = (float)EditWidth.Value;
		}

		/// <summary>
		/// Checking one radio button unchecks the other, so both handlers run, and only the newly
		/// checked one writes Orientation.
		/// </summary>
		private void NWSEButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( NWSEButton.Checked ) {
				Line.Orientation = LineClass.OrientationType.NW_SE;
			}
		}

		private void SWNEButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( SWNEButton.Checked ) {
				Line.Orientation = LineClass.OrientationType.SW_NE;
			}
		}

		private void EditOpacity_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try {
				// byte.Parse fails on empty text, non-digits or values over 255; for example "300"
				// fails, while "128" gives alpha 128.
				byte opacity = byte.Parse( EditOpacity.Text );
				OpacityError.SetError( EditOpacity, "" );

				// FromArgb(alpha, color) keeps the tint's red, green and blue and replaces only
				// the alpha.
				System.Drawing.Color color = System.Drawing.Color.FromArgb( opacity, Line.Tint );
				Line.Tint = color;

			} catch {
				OpacityError.SetError( EditOpacity, "You must supply a value in the range 0-255 for the opacity." );
			}
		}

		private void EditOpacity_TextChanged(object sender, System.EventArgs e)
		{
			try {
				byte opacity = byte.Parse( EditOpacity.Text );
				OpacityError.SetError(EditOpacity, "" );

				System.Drawing.Color color = System.Drawing.Color.FromArgb( opacity, Line.Tint );
				Line.Tint = color;

			} catch {
				OpacityError.SetError( EditOpacity, "You must supply a value in the range 0-255 for the opacity." );
				// Selecting all the text lets the next keystroke replace the bad entry.
				EditOpacity.Select( 0, EditOpacity.Text.Length );
			}
		}

		private void BrowseColorButton_Click(object sender, System.EventArgs e)
		{
			if ( TintPicker.ShowDialog( ) == System.Windows.Forms.DialogResult.OK ) {
				System.Drawing.Color prev = Line.Tint;

				// Keeps the line's current alpha and takes only the RGB of the picked color, so
				// opacity survives a color change.
				System.Drawing.Color color = System.Drawing.Color.FromArgb( prev.A, TintPicker.Color );
				Line.Tint = color;

				// The button shows the picked color as returned by the dialog.
				BrowseColorButton.BackColor = TintPicker.Color;
			}
		}
	}
}
