/*
 * Small form that shows and returns one 'for each' search path through the Path property. OK, or
 * Enter in the text box, closes it with OK; Cancel or Escape closes it with Cancel. The caller
 * sets Path, calls ShowDialog, and reads Path back on OK.
 */
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

namespace DataMiner
{
  /// <summary>
  /// Summary description for EditSearchPathDialog.
  /// </summary>
  public class EditSearchPathDialog : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Label EditForEachLabel;
    private System.Windows.Forms.TextBox EditForEachPathTextBox;
    private System.Windows.Forms.Button OKButton;
    private System.Windows.Forms.Button CancelButton;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components;

    public EditSearchPathDialog()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

    }

		/// <summary>
		/// Reads and writes the text box directly, with no trimming or validation.
		/// </summary>
		public string Path {
			get {
				return EditForEachPathTextBox.Text;
			}
			set {
				EditForEachPathTextBox.Text = value;
			}
		}

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing) {
        if (components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.EditForEachLabel = new System.Windows.Forms.Label();
      this.EditForEachPathTextBox = new System.Windows.Forms.TextBox();
      this.OKButton = new System.Windows.Forms.Button();
      this.CancelButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // EditForEachLabel
      // 
      this.EditForEachLabel.Location = new System.Drawing.Point(16, 16);
      this.EditForEachLabel.Name = "EditForEachLabel";
      this.EditForEachLabel.Size = new System.Drawing.Size(340, 15);
      this.EditForEachLabel.TabIndex = 0;
      this.EditForEachLabel.Text = "Edit the 'for each' search path (* matches any single path entry)";
      // 
      // EditForEachPathTextBox
      // 
      this.EditForEachPathTextBox.Location = new System.Drawing.Point(17, 38);
      this.EditForEachPathTextBox.Name = "EditForEachPathTextBox";
      this.EditForEachPathTextBox.Size = new System.Drawing.Size(430, 20);
      this.EditForEachPathTextBox.TabIndex = 1;
      this.EditForEachPathTextBox.Text = "";
      this.EditForEachPathTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditForEachPathTextBox_KeyDown);
      // 
      // OKButton
      // 
      this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.OKButton.Location = new System.Drawing.Point(476, 11);
      this.OKButton.Name = "OKButton";
      this.OKButton.TabIndex = 2;
      this.OKButton.Text = "OK";
      // 
      // CancelButton
      // 
      this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelButton.Location = new System.Drawing.Point(476, 42);
      this.CancelButton.Name = "CancelButton";
      this.CancelButton.TabIndex = 3;
      this.CancelButton.Text = "Cancel";
      // 
      // EditSearchPathDialog
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(564, 77);
      this.Controls.Add(this.CancelButton);
      this.Controls.Add(this.OKButton);
      this.Controls.Add(this.EditForEachPathTextBox);
      this.Controls.Add(this.EditForEachLabel);
      this.Name = "EditSearchPathDialog";
      this.Text = "Edit 'For Each' search path";
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditSearchPathDialog_KeyDown);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Setting DialogResult on a modal form closes it, so Enter acts like the OK button.
    /// </summary>
    private void EditForEachPathTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Enter) {
				DialogResult = DialogResult.OK;
			}
    }

    private void EditSearchPathDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Escape) {
				DialogResult = DialogResult.Cancel;
			}
    }
  }
}
