/*
 * Modal dialog with four numeric dials, stored at indices 0 to 3 in the order X tiles, Y tiles, X
 * spacing, Y spacing. The four properties read the dials back by the same indices once the dialog
 * closes.
 */
using System;
using System.Windows.Forms;

namespace GUIEditor {
  /// <summary>
  /// Asks how many copies to paste across and down, and the pixel spacing between them.
  /// </summary>
  public class PasteTilesDialog : System.Windows.Forms.Form {
    private System.Windows.Forms.NumericUpDown[] Dials = new System.Windows.Forms.NumericUpDown[4];

    public PasteTilesDialog() {
      string[] labels = { "X tiles", "Y tiles", "X spacing", "Y spacing" };
      // Each row sits 28 pixels below the one before it, and each label is 3 pixels lower than its
      // dial so the text lines up.
      for (int i = 0; i < 4; i++) {
        // Tile counts start at 1; spacings may be negative to overlap the copies.
        this.Dials[i] = new System.Windows.Forms.NumericUpDown();
        this.Dials[i].Location = new System.Drawing.Point(80, 12 + 28 * i);
        this.Dials[i].Size = new System.Drawing.Size(60, 20);
        // Indices 0 and 1 run from 1 to 1024 and start at 1; indices 2 and 3 run from -1024 to
        // 1024 and start at 0.
        this.Dials[i].Minimum = i < 2 ? 1 : -1024;
        this.Dials[i].Maximum = 1024;
        this.Dials[i].Value = i < 2 ? 1 : 0;
        this.Controls.Add(new Label() { Text = labels[i], Location = new System.Drawing.Point(12, 15 + 28 * i), AutoSize = true });
        this.Controls.Add(this.Dials[i]);
      }
      // The button DialogResults close the dialog, and AcceptButton and CancelButton map Enter and
      // Escape onto them.
      Button ok = new Button() { Text = "OK", Location = new System.Drawing.Point(12, 126), DialogResult = System.Windows.Forms.DialogResult.OK };
      Button cancel = new Button() { Text = "Cancel", Location = new System.Drawing.Point(93, 126), DialogResult = System.Windows.Forms.DialogResult.Cancel };
      this.Controls.Add(ok);
      this.Controls.Add(cancel);
      this.AcceptButton = ok;
      this.CancelButton = cancel;
      this.ClientSize = new System.Drawing.Size(180, 160);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Paste Tiles";
    }

    /// <summary>
    /// These indices must match the order of the labels array in the constructor.
    /// </summary>
    public int XTiles { get { return (int)this.Dials[0].Value; } }
    public int YTiles { get { return (int)this.Dials[1].Value; } }
    public int XSpacing { get { return (int)this.Dials[2].Value; } }
    public int YSpacing { get { return (int)this.Dials[3].Value; } }
  }
}
