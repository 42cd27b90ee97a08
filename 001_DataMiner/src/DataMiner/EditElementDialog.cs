/*
 * Modal form that edits one XmlNodeClass in place: its name, its attribute list and, when the node
 * qualifies, its text. The caller sets Edit_Node before showing the form, and that setter fills
 * the controls. Each attribute handler changes the node directly and then rebuilds the list from
 * it, so list row i always matches attribute i. Attribute edits take effect at once, and Cancel
 * does nothing to revert them; OK only writes the name and text and then sets DialogResult.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ShellUtil;

namespace DataMiner {
	/// <summary>
	/// Summary description for EditElementDialog.
	/// </summary>
	public class EditElementDialog : System.Windows.Forms.Form {
		private XmlNodeClass   EditNode;
		private System.Windows.Forms.Label ElementLabel;
		private System.Windows.Forms.Label AttributeLabel;
		private System.Windows.Forms.ListBox AttributeListbox;
		private System.Windows.Forms.Button AddButton;
		private System.Windows.Forms.Button UpdateButton;
		private System.Windows.Forms.Button DeleteButton;
		private System.Windows.Forms.Label NameLabel;
		private System.Windows.Forms.TextBox AttributeNameTextbox;
		private System.Windows.Forms.Label ValueLabel;
		private System.Windows.Forms.TextBox AttributeValueTextbox;
		private System.Windows.Forms.TextBox ElementTextTextbox;
		private System.Windows.Forms.Label ElementTextLabel;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button CancelButton;
		private System.Windows.Forms.TextBox ElementNameTextbox;
		private System.Windows.Forms.Label WarningLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public EditElementDialog()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

		}


		public string Warning_Label {
			set {
				WarningLabel.Text = value;
			}
		}

		/// <summary>
		/// This must be set before the form is shown, because every handler dereferences EditNode.
		/// When Solo_Text_Node rejects the node, the text box is made read-only and stays empty, so
		/// OK leaves the node's text children untouched.
		/// </summary>
		public XmlNodeClass Edit_Node {
			set {
				EditNode = value;
				ElementNameTextbox.Text = value.Name;
				if (DataMinerClass.Solo_Text_Node(EditNode))
					ElementTextTextbox.Text = EditNode.Element_Text;
				else ElementTextTextbox.ReadOnly = true;
				Update_Attribute_Listbox();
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
			this.ElementLabel = new System.Windows.Forms.Label();
			this.ElementNameTextbox = new System.Windows.Forms.TextBox();
			this.AttributeLabel = new System.Windows.Forms.Label();
			this.AttributeListbox = new System.Windows.Forms.ListBox();
			this.AddButton = new System.Windows.Forms.Button();
			this.UpdateButton = new System.Windows.Forms.Button();
			this.DeleteButton = new System.Windows.Forms.Button();
			this.NameLabel = new System.Windows.Forms.Label();
			this.AttributeNameTextbox = new System.Windows.Forms.TextBox();
			this.ValueLabel = new System.Windows.Forms.Label();
			this.AttributeValueTextbox = new System.Windows.Forms.TextBox();
			this.ElementTextTextbox = new System.Windows.Forms.TextBox();
			this.ElementTextLabel = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.CancelButton = new System.Windows.Forms.Button();
			this.WarningLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// ElementLabel
			// 
			this.ElementLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ElementLabel.Location = new System.Drawing.Point(24, 40);
			this.ElementLabel.Name = "ElementLabel";
			this.ElementLabel.Size = new System.Drawing.Size(56, 16);
			this.ElementLabel.TabIndex = 0;
			this.ElementLabel.Text = "Element";
			this.ElementLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ElementNameTextbox
			// 
			this.ElementNameTextbox.Location = new System.Drawing.Point(88, 40);
			this.ElementNameTextbox.Name = "ElementNameTextbox";
			this.ElementNameTextbox.Size = new System.Drawing.Size(232, 20);
			this.ElementNameTextbox.TabIndex = 1;
			this.ElementNameTextbox.Text = "";
			// 
			// AttributeLabel
			// 
			this.AttributeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AttributeLabel.Location = new System.Drawing.Point(24, 80);
			this.AttributeLabel.Name = "AttributeLabel";
			this.AttributeLabel.Size = new System.Drawing.Size(56, 16);
			this.AttributeLabel.TabIndex = 2;
			this.AttributeLabel.Text = "Attributes";
			this.AttributeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AttributeListbox
			// 
			this.AttributeListbox.Location = new System.Drawing.Point(112, 112);
			this.AttributeListbox.Name = "AttributeListbox";
			this.AttributeListbox.Size = new System.Drawing.Size(384, 95);
			this.AttributeListbox.TabIndex = 10;
			this.AttributeListbox.SelectedIndexChanged += new System.EventHandler(this.AttributeListbox_SelectedIndexChanged);
			// 
			// AddButton
			// 
			this.AddButton.Location = new System.Drawing.Point(24, 120);
			this.AddButton.Name = "AddButton";
			this.AddButton.TabIndex = 7;
			this.AddButton.Text = "Add";
			this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
			// 
			// UpdateButton
			// 
			this.UpdateButton.Location = new System.Drawing.Point(24, 152);
			this.UpdateButton.Name = "UpdateButton";
			this.UpdateButton.TabIndex = 8;
			this.UpdateButton.Text = "Update";
			this.UpdateButton.Click += new System.EventHandler(this.UpdateButton_Click);
			// 
			// DeleteButton
			// 
			this.DeleteButton.Location = new System.Drawing.Point(24, 184);
			this.DeleteButton.Name = "DeleteButton";
			this.DeleteButton.TabIndex = 9;
			this.DeleteButton.Text = "Delete";
			this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
			// 
			// NameLabel
			// 
			this.NameLabel.Location = new System.Drawing.Point(112, 80);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(56, 16);
			this.NameLabel.TabIndex = 3;
			this.NameLabel.Text = "Attribute:";
			this.NameLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// AttributeNameTextbox
			// 
			this.AttributeNameTextbox.Location = new System.Drawing.Point(168, 80);
			this.AttributeNameTextbox.Name = "AttributeNameTextbox";
			this.AttributeNameTextbox.Size = new System.Drawing.Size(120, 20);
			this.AttributeNameTextbox.TabIndex = 4;
			this.AttributeNameTextbox.Text = "Name";
			// 
			// ValueLabel
			// 
			this.ValueLabel.Location = new System.Drawing.Point(312, 80);
			this.ValueLabel.Name = "ValueLabel";
			this.ValueLabel.Size = new System.Drawing.Size(40, 16);
			this.ValueLabel.TabIndex = 5;
			this.ValueLabel.Text = "Value:";
			this.ValueLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// AttributeValueTextbox
			// 
			this.AttributeValueTextbox.Location = new System.Drawing.Point(352, 80);
			this.AttributeValueTextbox.Name = "AttributeValueTextbox";
			this.AttributeValueTextbox.Size = new System.Drawing.Size(144, 20);
			this.AttributeValueTextbox.TabIndex = 6;
			this.AttributeValueTextbox.Text = "";
			this.AttributeValueTextbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AttributeValueTextbox_KeyDown);
			// 
			// ElementTextTextbox
			// 
			this.ElementTextTextbox.AcceptsReturn = true;
			this.ElementTextTextbox.Location = new System.Drawing.Point(24, 256);
			this.ElementTextTextbox.Multiline = true;
			this.ElementTextTextbox.Name = "ElementTextTextbox";
			this.ElementTextTextbox.Size = new System.Drawing.Size(472, 72);
			this.ElementTextTextbox.TabIndex = 12;
			this.ElementTextTextbox.Text = "";
			// 
			// ElementTextLabel
			// 
			this.ElementTextLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ElementTextLabel.Location = new System.Drawing.Point(24, 232);
			this.ElementTextLabel.Name = "ElementTextLabel";
			this.ElementTextLabel.Size = new System.Drawing.Size(80, 16);
			this.ElementTextLabel.TabIndex = 11;
			this.ElementTextLabel.Text = "Element Text";
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(155, 344);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 13;
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// CancelButton
			// 
			this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton.Location = new System.Drawing.Point(299, 344);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.TabIndex = 14;
			this.CancelButton.Text = "Cancel";
			// 
			// WarningLabel
			// 
			this.WarningLabel.Location = new System.Drawing.Point(32, 16);
			this.WarningLabel.Name = "WarningLabel";
			this.WarningLabel.Size = new System.Drawing.Size(464, 16);
			this.WarningLabel.TabIndex = 15;
			// 
			// EditElementDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(528, 382);
			this.Controls.Add(this.WarningLabel);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.ElementTextLabel);
			this.Controls.Add(this.ElementTextTextbox);
			this.Controls.Add(this.AttributeValueTextbox);
			this.Controls.Add(this.ValueLabel);
			this.Controls.Add(this.AttributeNameTextbox);
			this.Controls.Add(this.NameLabel);
			this.Controls.Add(this.DeleteButton);
			this.Controls.Add(this.UpdateButton);
			this.Controls.Add(this.AddButton);
			this.Controls.Add(this.AttributeListbox);
			this.Controls.Add(this.AttributeLabel);
			this.Controls.Add(this.ElementNameTextbox);
			this.Controls.Add(this.ElementLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "EditElementDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "EditElementDialog";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Only the name is checked, so an empty value is allowed; name and value are stored
		/// untrimmed here, unlike the Enter-key path.
		/// </summary>
		private void AddButton_Click(object sender, System.EventArgs e) {
			if (AttributeNameTextbox.Text.Trim().Length == 0)
				MessageBox.Show("You have to put an attribute name and value in the 'Name' and 'Value' boxes.", "Error");
			else {
				XmlAttributeClass a = new XmlAttributeClass();
				a.Name = AttributeNameTextbox.Text;
				a.Value = AttributeValueTextbox.Text;
				EditNode.Add_Attribute(a);
				Update_Attribute_Listbox();
			}
		}

		/// <summary>
		/// Writes both boxes into the selected attribute by index; rebuilding the list then clears
		/// the selection.
		/// </summary>
		private void UpdateButton_Click(object sender, System.EventArgs e) {
			int a = AttributeListbox.SelectedIndex;
			if (a >= 0) {
				EditNode.get_Attribute(a).Name = AttributeNameTextbox.Text;
				EditNode.get_Attribute(a).Value = AttributeValueTextbox.Text;
				Update_Attribute_Listbox();
			}
		}

		/// <summary>
		/// After removal it reselects the same row, or clamps to the new last row. For example,
		/// with 3 attributes and row 2 deleted, the count becomes 2 and row 1 is selected. That
		/// selection fires SelectedIndexChanged, which reloads the name and value boxes.
		/// </summary>
		private void DeleteButton_Click(object sender, System.EventArgs e) {
			int a = AttributeListbox.SelectedIndex;
			if (a >= 0) {
				EditNode.Remove_Attribute(a);
				Update_Attribute_Listbox();
				if (EditNode.Attribute_Count > 0) {
					if (a >= EditNode.Attribute_Count)
						a = EditNode.Attribute_Count - 1;
					AttributeListbox.SelectedIndex = a;
				}
			}
		}

		/// <summary>
		/// Clears the list and lists each attribute as name = "value" in node order; quotes inside
		/// a value appear as they are.
		/// </summary>
		private void Update_Attribute_Listbox() {
			int i;

			AttributeListbox.Items.Clear();
			for (i = 0; i < EditNode.Attribute_Count; i++) {
				AttributeListbox.Items.Add(String.Format("{0} = \"{1}\"", EditNode.get_Attribute(i).Name, EditNode.get_Attribute(i).Value));
			}
		}

		/// <summary>
		/// A blank name keeps the dialog open. Non-blank text replaces only the first Text child:
		/// the loop stops at the first one, and a equals Node_Count when there is none, so nothing
		/// is removed. Blank text leaves existing text children unchanged.
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e) {
			if (ElementNameTextbox.Text.Trim().Length == 0)
				MessageBox.Show("You must type a name for the element!", "Error...");
			else {
				EditNode.Name = ElementNameTextbox.Text;
				if (ElementTextTextbox.Text.Trim().Length > 0) {
					int a;
					for (a = 0; a < EditNode.Node_Count; a++) {
						if (EditNode.get_Node(a).Node_Type == XmlNodeClassTypeEnum.Text)
							break;
					}
					if (a < EditNode.Node_Count)
						EditNode.Remove(EditNode.get_Node(a));
					XmlNodeClass f = new XmlNodeClass(XmlNodeClassTypeEnum.Text, EditNode.Database, EditNode, EditNode.Depth);
					f.Text = ElementTextTextbox.Text;
					EditNode.Add_Node(f);
				}
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Enter works as add-or-update. An attribute found by the untrimmed name gets the new
		/// value; otherwise a new attribute is added with trimmed name and value. The empty-name
		/// check only guards the add branch.
		/// </summary>
		private void AttributeValueTextbox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {

			XmlAttributeClass a;
			if (e.KeyCode == System.Windows.Forms.Keys.Enter) {
				XmlAttributeClass c = EditNode.get_Attribute(AttributeNameTextbox.Text);
				if (c != null)
					c.Value = AttributeValueTextbox.Text;
				else {
					if (AttributeNameTextbox.Text.Trim().Length == 0) {
						MessageBox.Show("You have to put an attribute name and value in the 'Name' and 'Value' boxes.", "Error");
						return;
					}
					a = new XmlAttributeClass();
					a.Name = AttributeNameTextbox.Text.Trim();
					a.Value = AttributeValueTextbox.Text.Trim();
					EditNode.Add_Attribute(a);
				}
				Update_Attribute_Listbox();
			}
		}

		/// <summary>
		/// Copies the selected attribute into the boxes so Update and Enter act on it; the index is
		/// -1 after the list is cleared.
		/// </summary>
		private void AttributeListbox_SelectedIndexChanged(object sender, System.EventArgs e) {
			int a;

			a = AttributeListbox.SelectedIndex;
			if (a != -1) {
				XmlAttributeClass b = EditNode.get_Attribute(a);
				AttributeNameTextbox.Text = b.Name;
				AttributeValueTextbox.Text = b.Value;
			}
		}
	}
}
