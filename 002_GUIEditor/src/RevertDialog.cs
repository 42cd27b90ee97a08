/*
 * A fixed dialog that lists revision timestamps numbered from 1 and reports which one the user
 * picked. OK, Enter or a double-click closes it with DialogResult.OK; Cancel or Escape closes it
 * with Cancel. The caller then reads Selected, a zero-based index into the list it passed.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace GUIEditor {
  public class RevertDialog : System.Windows.Forms.Form {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ListBox RevisionListBox;
    private System.Windows.Forms.Button OK;
    private System.Windows.Forms.Button Cancel;

    protected override void Dispose( bool disposing ) {
      if( disposing )
      {
	if(components != null)
	  {
	    components.Dispose();
	  }
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent() {
      this.label1 = new System.Windows.Forms.Label();
      this.RevisionListBox = new System.Windows.Forms.ListBox();
      this.OK = new System.Windows.Forms.Button();
      this.Cancel = new System.Windows.Forms.Button();
      this.SuspendLayout();

      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(56, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Revisions:";

      this.RevisionListBox.FormattingEnabled = true;
      this.RevisionListBox.Location = new System.Drawing.Point(12, 25);
      this.RevisionListBox.Name = "RevisionListBox";
      this.RevisionListBox.Size = new System.Drawing.Size(415, 147);
      this.RevisionListBox.TabIndex = 1;

      this.OK.Location = new System.Drawing.Point(238, 178);
      this.OK.Name = "OK";
      this.OK.Size = new System.Drawing.Size(93, 23);
      this.OK.TabIndex = 2;
      this.OK.Text = "OK";
      this.OK.UseVisualStyleBackColor = true;
      this.OK.Click += new System.EventHandler(this.OK_Click);

      this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.Cancel.Location = new System.Drawing.Point(337, 178);
      this.Cancel.Name = "Cancel";
      this.Cancel.Size = new System.Drawing.Size(93, 23);
      this.Cancel.TabIndex = 3;
      this.Cancel.Text = "Cancel";
      this.Cancel.UseVisualStyleBackColor = true;
      this.Cancel.Click += new System.EventHandler(this.Cancel_Click);

      this.AcceptButton = this.OK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.Cancel;
      this.ClientSize = new System.Drawing.Size(439, 209);
      this.Controls.Add(this.Cancel);
      this.Controls.Add(this.OK);
      this.Controls.Add(this.RevisionListBox);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "RevertDialog";
      this.Text = "Revert To...";
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    public RevertDialog() {
      this.InitializeComponent();
    }

    public RevertDialog(ArrayList revisions) {
      this.InitializeComponent();

      this.RevisionListBox.DoubleClick +=
	new System.EventHandler(this.RevisionListBox_Double_Clicked);

      int revnumber = 1;
      // Every element must be a DateTime, since foreach casts each one.
      foreach (DateTime rev in revisions) {
	// The display numbers start at 1 while Selected is zero-based, so the third entry shows "3:
	// ..." and returns 2.
	this.RevisionListBox.Items.Add("" + revnumber + ": " + rev);
	revnumber += 1;
      }

      // Preselects the first revision so OK without a click returns 0; the list must have at least
      // one entry.
      this.RevisionListBox.SelectedIndex = 0;
    }

    /// <summary>
    /// Returns -1 when nothing is selected.
    /// </summary>
    public int Selected {
      get {
	return this.RevisionListBox.SelectedIndex;
      }
    }

    private void OK_Click(Object sender, System.EventArgs e) {
      this.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.Close();
    }

    private void Cancel_Click(Object sender, System.EventArgs e) {
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.Close();
    }

    private void RevisionListBox_Double_Clicked(Object sender, System.EventArgs e) {
      // A double-click accepts the clicked entry in the same way as the OK button.
      this.OK_Click(null, null);
    }
  }
}
