/*
 * Form for editing one element's text. The caller sets Element_Name, shown read-only, and
 * Edit_Text, then shows the form and reads Edit_Text back after OK. Both buttons carry their own
 * DialogResult, so no click handlers are needed.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace DataMiner {
	/// <summary>
	/// Summary description for EditTextDialog.
	/// </summary>
	public class EditTextDialog : System.Windows.Forms.Form {
		private System.Windows.Forms.Label NewTextLabel;
		private System.Windows.Forms.TextBox NewTextTextbox;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button CancelButton;
		private System.Windows.Forms.Label ElementLabel;
		private System.Windows.Forms.TextBox ElementTextbox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public EditTextDialog()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

		}

		/// <summary>
		/// Write-only; it only labels which element is being edited.
		/// </summary>
		public string Element_Name {
			set {
 				ElementTextbox.Text = value;
			}
		}

		/// <summary>
		/// The box is multiline with AcceptsReturn, so Enter adds a line break instead of closing
		/// the form.
		/// </summary>
		public string Edit_Text {
			get {
				return NewTextTextbox.Text;
			}

			set {
				NewTextTextbox.Text = value;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.NewTextLabel = new System.Windows.Forms.Label();
			this.NewTextTextbox = new System.Windows.Forms.TextBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.CancelButton = new System.Windows.Forms.Button();
			this.ElementLabel = new System.Windows.Forms.Label();
			this.ElementTextbox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// NewTextLabel
			// 
			this.NewTextLabel.Location = new System.Drawing.Point(40, 80);
			this.NewTextLabel.Name = "NewTextLabel";
			this.NewTextLabel.Size = new System.Drawing.Size(32, 16);
			this.NewTextLabel.TabIndex = 2;
			this.NewTextLabel.Text = "Text:";
			this.NewTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// NewTextTextbox
			// 
			this.NewTextTextbox.AcceptsReturn = true;
			this.NewTextTextbox.Location = new System.Drawing.Point(80, 64);
			this.NewTextTextbox.Multiline = true;
			this.NewTextTextbox.Name = "NewTextTextbox";
			this.NewTextTextbox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.NewTextTextbox.Size = new System.Drawing.Size(384, 56);
			this.NewTextTextbox.TabIndex = 3;
			this.NewTextTextbox.Text = "";
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(140, 136);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 4;
			this.OKButton.Text = "OK";
			// 
			// CancelButton
			// 
			this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton.Location = new System.Drawing.Point(284, 136);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.TabIndex = 5;
			this.CancelButton.Text = "Cancel";
			// 
			// ElementLabel
			// 
			this.ElementLabel.Location = new System.Drawing.Point(16, 24);
			this.ElementLabel.Name = "ElementLabel";
			this.ElementLabel.Size = new System.Drawing.Size(56, 16);
			this.ElementLabel.TabIndex = 6;
			this.ElementLabel.Text = "Element:";
			this.ElementLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ElementTextbox
			// 
			this.ElementTextbox.Location = new System.Drawing.Point(80, 24);
			this.ElementTextbox.Name = "ElementTextbox";
			this.ElementTextbox.ReadOnly = true;
			this.ElementTextbox.Size = new System.Drawing.Size(384, 20);
			this.ElementTextbox.TabIndex = 7;
			this.ElementTextbox.Text = "";
			// 
			// EditTextDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(498, 176);
			this.Controls.Add(this.ElementTextbox);
			this.Controls.Add(this.ElementLabel);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.NewTextTextbox);
			this.Controls.Add(this.NewTextLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "EditTextDialog";
			this.Text = "Edit Element Text";
			this.ResumeLayout(false);
		}
	}
}
