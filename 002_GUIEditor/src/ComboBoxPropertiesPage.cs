/*
 * Edits a combo box's justification and mouse flags from a user control. Set_From_Combo_Box must
 * run before the user edits anything, because every change handler writes into the combo box that
 * it stores.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenvoTia.GUI;

namespace GUIEditor
{
	/// <summary>
	/// Property page for a combo box: the justification of its entry text and the mouse flags.
	/// Every edit writes straight through to the combo box last passed to Set_From_Combo_Box.
	/// </summary>
	public class ComboBoxPropertiesPage : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ComboBox JustificationCombo;
		private System.Windows.Forms.CheckBox MouseCollisionCheck;
		private System.Windows.Forms.CheckBox MouseEventSourceCheck;

		/// <summary>
		/// Null until Set_From_Combo_Box runs; the three handlers write to whatever it holds then.
		/// </summary>
		private ComboBoxClass GUIComboBox = null;

		public ComboBoxPropertiesPage()
		{
			InitializeComponent();

			// One item per enum value, so SelectedItem can be cast back to the enum.
			foreach (IText.JustifyType justification in Enum.GetValues(typeof(IText.JustifyType)))
			{
				JustificationCombo.Items.Add(justification);
			}
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.JustificationCombo = new System.Windows.Forms.ComboBox();
			this.MouseCollisionCheck = new System.Windows.Forms.CheckBox();
			this.MouseEventSourceCheck = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			this.JustificationCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.JustificationCombo.Location = new System.Drawing.Point(8, 24);
			this.JustificationCombo.Size = new System.Drawing.Size(176, 21);
			this.JustificationCombo.SelectedIndexChanged += new System.EventHandler(this.JustificationCombo_SelectedIndexChanged);
			this.MouseCollisionCheck.Location = new System.Drawing.Point(8, 56);
			this.MouseCollisionCheck.Size = new System.Drawing.Size(176, 16);
			this.MouseCollisionCheck.Text = "Mouse Collision";
			this.MouseCollisionCheck.CheckedChanged += new System.EventHandler(this.MouseCollisionCheck_CheckedChanged);
			this.MouseEventSourceCheck.Location = new System.Drawing.Point(8, 80);
			this.MouseEventSourceCheck.Size = new System.Drawing.Size(176, 16);
			this.MouseEventSourceCheck.Text = "Mouse Event Source";
			this.MouseEventSourceCheck.CheckedChanged += new System.EventHandler(this.MouseEventSourceCheck_CheckedChanged);
			this.Controls.Add(new Label() { Text = "Justification", Location = new System.Drawing.Point(8, 8), AutoSize = true });
			this.Controls.Add(this.JustificationCombo);
			this.Controls.Add(this.MouseCollisionCheck);
			this.Controls.Add(this.MouseEventSourceCheck);
			this.Name = "ComboBoxPropertiesPage";
			this.Size = new System.Drawing.Size(192, 104);
			this.ResumeLayout(false);
		}
		#endregion

		public void Set_From_Combo_Box(ComboBoxClass combo_box)
		{
			// Assign first, because setting the controls below raises their changed events, and
			// those handlers write straight into GUIComboBox.
			GUIComboBox = combo_box;

			// These assignments can fire the handlers, but each writes back the value just read,
			// so the combo box ends unchanged.
			JustificationCombo.SelectedItem = GUIComboBox.Justification;
			MouseCollisionCheck.Checked = GUIComboBox.MouseCollision;
			MouseEventSourceCheck.Checked = GUIComboBox.MouseEventSource;
		}

		private void JustificationCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The cast holds because the list contains only JustifyType values, and DropDownList
			// lets the user pick nothing else.
			GUIComboBox.Justification = (IText.JustifyType)JustificationCombo.SelectedItem;
		}

		private void MouseCollisionCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			GUIComboBox.MouseCollision = MouseCollisionCheck.Checked;
		}

		private void MouseEventSourceCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			GUIComboBox.MouseEventSource = MouseEventSourceCheck.Checked;
		}
	}
}
