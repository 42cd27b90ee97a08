/*
 * Modal dialog that collects a name, a native width and a native height for a new scene. The
 * caller reads RequestedName, RequestedWidth and RequestedHeight after the dialog closes. Nothing
 * is checked here beyond the dials' own ranges.
 */
using System;
using System.Windows.Forms;

namespace GUIEditor {
  /// <summary>
  /// Asks for the name and native size of a new scene.
  /// </summary>
  public class NewSceneDialog : System.Windows.Forms.Form {
    private System.Windows.Forms.TextBox NameEdit;
    private System.Windows.Forms.NumericUpDown WidthDial;
    private System.Windows.Forms.NumericUpDown HeightDial;

    public NewSceneDialog() {
      this.NameEdit = new System.Windows.Forms.TextBox();
      this.WidthDial = new System.Windows.Forms.NumericUpDown();
      this.HeightDial = new System.Windows.Forms.NumericUpDown();
      Button ok = new Button();
      Button cancel = new Button();

      this.NameEdit.Location = new System.Drawing.Point(60, 12);
      this.NameEdit.Size = new System.Drawing.Size(170, 20);
      // The name box starts filled in, so pressing OK at once still gives a name; an empty name is
      // not refused here.
      this.NameEdit.Text = "NewScene";
      // Same range and default as the scene properties page.
      this.WidthDial.Location = new System.Drawing.Point(60, 40);
      this.WidthDial.Size = new System.Drawing.Size(60, 20);
      // Width runs from 1 to 1024 and height from 1 to 768, and each starts at its maximum, so the
      // default scene is 1024 by 768.
      this.WidthDial.Minimum = 1;
      this.WidthDial.Maximum = 1024;
      this.WidthDial.Value = 1024;
      this.HeightDial.Location = new System.Drawing.Point(170, 40);
      this.HeightDial.Size = new System.Drawing.Size(60, 20);
      this.HeightDial.Minimum = 1;
      this.HeightDial.Maximum = 768;
      this.HeightDial.Value = 768;

      ok.Location = new System.Drawing.Point(74, 72);
      ok.Text = "OK";
      // A button with a DialogResult closes the dialog with that result when clicked, so no click
      // handlers are needed.
      ok.DialogResult = System.Windows.Forms.DialogResult.OK;
      cancel.Location = new System.Drawing.Point(155, 72);
      cancel.Text = "Cancel";
      cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

      this.Controls.AddRange(new Control[] {
        new Label() { Text = "Name", Location = new System.Drawing.Point(12, 15), AutoSize = true },
        this.NameEdit,
        new Label() { Text = "Width", Location = new System.Drawing.Point(12, 43), AutoSize = true },
        this.WidthDial,
        new Label() { Text = "Height", Location = new System.Drawing.Point(126, 43), AutoSize = true },
        this.HeightDial, ok, cancel });
      // Enter acts as OK and Escape as Cancel.
      this.AcceptButton = ok;
      this.CancelButton = cancel;
      this.ClientSize = new System.Drawing.Size(242, 106);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      // Centering on the parent applies when the dialog is shown with an owner.
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "New Scene";
    }

    public string RequestedName {
      get {
        return this.NameEdit.Text;
      }
    }

    public int RequestedWidth {
      get {
        // Read only after the dialog closes; the value already lies between 1 and 1024.
        return (int)this.WidthDial.Value;
      }
    }

    public int RequestedHeight {
      get {
        return (int)this.HeightDial.Value;
      }
    }
  }
}
