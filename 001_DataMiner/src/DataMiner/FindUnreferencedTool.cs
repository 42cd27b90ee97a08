/*
 * A fixed-size dialog that collects settings for a search run over each element. The caller sets
 * For_Each_Text to fill a read-only box, shows the form, and reads Find_Type and
 * Find_Attribute_Name once OK or Cancel closes it through their DialogResult values. Of the Look
 * In checkboxes, only the XML one is enabled, and no property exposes their state.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DataMiner
{
	public enum FindTypeEnum
	{
		Find_Text,
		Find_Attribute
	}

	public class FindUnreferencedTool : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label ForEachLabel;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button CancelButton;
		private System.Windows.Forms.TextBox ForEachTextBox;
		private System.Windows.Forms.Label FindLabel;
		private System.Windows.Forms.GroupBox FindGroupBox;
		private System.Windows.Forms.RadioButton FindTextRadioButton;
		private System.Windows.Forms.RadioButton FindAttributeRadioButton;
		private System.Windows.Forms.TextBox AttributeNameTextBox;
		private System.Windows.Forms.Label AttributeNameLabel;
		private System.Windows.Forms.GroupBox CPlusPlusLuaXmlGroupBox;
		private System.Windows.Forms.Label LookInLabel;
		private System.Windows.Forms.CheckBox XMLCheckBox;
		private System.Windows.Forms.CheckBox CodeFileCheckBox;
		private System.Windows.Forms.CheckBox LuaFilesCheckBox;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FindUnreferencedTool()
		{
			//
			// Required for Windows Form Designer support_
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is disposed only on an explicit Dispose, not during finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public string For_Each_Text
		{
			set
			{
				// Write-only, because the box is read-only and only the caller fills it.
				ForEachTextBox.Text = value;
			}
		}

		public FindTypeEnum Find_Type
		{
			// The attribute radio button starts checked, so Find_Attribute is the default until
			// the user picks text.
			get { return (FindTextRadioButton.Checked) ? FindTypeEnum.Find_Text : FindTypeEnum.Find_Attribute; }
		}
  
		public string Find_Attribute_Name
		{
			// Returns the typed text unchecked; it defaults to "Name".
			get { return AttributeNameTextBox.Text; }
		}
   
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.OKButton = new System.Windows.Forms.Button();
			this.CancelButton = new System.Windows.Forms.Button();
			this.ForEachLabel = new System.Windows.Forms.Label();
			this.ForEachTextBox = new System.Windows.Forms.TextBox();
			this.FindLabel = new System.Windows.Forms.Label();
			this.FindTextRadioButton = new System.Windows.Forms.RadioButton();
			this.FindAttributeRadioButton = new System.Windows.Forms.RadioButton();
			this.FindGroupBox = new System.Windows.Forms.GroupBox();
			this.AttributeNameLabel = new System.Windows.Forms.Label();
			this.AttributeNameTextBox = new System.Windows.Forms.TextBox();
			this.CPlusPlusLuaXmlGroupBox = new System.Windows.Forms.GroupBox();
			this.LuaFilesCheckBox = new System.Windows.Forms.CheckBox();
			this.CodeFileCheckBox = new System.Windows.Forms.CheckBox();
			this.XMLCheckBox = new System.Windows.Forms.CheckBox();
			this.LookInLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.FindGroupBox.SuspendLayout();
			this.CPlusPlusLuaXmlGroupBox.SuspendLayout();
			this.SuspendLayout();
			//
			// OKButton
			//
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(188, 328);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 0;
			this.OKButton.Text = "OK";
			//
			// CancelButton
			//
			this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton.Location = new System.Drawing.Point(332, 328);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.TabIndex = 1;
			this.CancelButton.Text = "Cancel";
			//
			// ForEachLabel
			//
			this.ForEachLabel.Location = new System.Drawing.Point(8, 24);
			this.ForEachLabel.Name = "ForEachLabel";
			this.ForEachLabel.Size = new System.Drawing.Size(104, 24);
			this.ForEachLabel.TabIndex = 2;
			this.ForEachLabel.Text = "For Each Element:";
			this.ForEachLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// ForEachTextBox
			//
			this.ForEachTextBox.Location = new System.Drawing.Point(120, 24);
			this.ForEachTextBox.Name = "ForEachTextBox";
			this.ForEachTextBox.ReadOnly = true;
			this.ForEachTextBox.Size = new System.Drawing.Size(440, 20);
			this.ForEachTextBox.TabIndex = 3;
			this.ForEachTextBox.Text = "";
			//
			// FindLabel
			//
			this.FindLabel.Location = new System.Drawing.Point(16, 72);
			this.FindLabel.Name = "FindLabel";
			this.FindLabel.Size = new System.Drawing.Size(96, 32);
			this.FindLabel.TabIndex = 4;
			this.FindLabel.Text = "For Each Element Find:";
			this.FindLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// FindTextRadioButton
			//
			this.FindTextRadioButton.Location = new System.Drawing.Point(136, 80);
			this.FindTextRadioButton.Name = "FindTextRadioButton";
			this.FindTextRadioButton.Size = new System.Drawing.Size(144, 16);
			this.FindTextRadioButton.TabIndex = 5;
			this.FindTextRadioButton.Text = "The text in the element";
			//
			// FindAttributeRadioButton
			//
			this.FindAttributeRadioButton.Checked = true;
			this.FindAttributeRadioButton.Location = new System.Drawing.Point(136, 104);
			this.FindAttributeRadioButton.Name = "FindAttributeRadioButton";
			this.FindAttributeRadioButton.Size = new System.Drawing.Size(216, 16);
			this.FindAttributeRadioButton.TabIndex = 6;
			this.FindAttributeRadioButton.TabStop = true;
			this.FindAttributeRadioButton.Text = "An attribute in the element";
			//
			// FindGroupBox
			//
			this.FindGroupBox.Controls.Add(this.AttributeNameLabel);
			this.FindGroupBox.Controls.Add(this.AttributeNameTextBox);
			this.FindGroupBox.Location = new System.Drawing.Point(120, 64);
			this.FindGroupBox.Name = "FindGroupBox";
			this.FindGroupBox.Size = new System.Drawing.Size(440, 104);
			this.FindGroupBox.TabIndex = 7;
			this.FindGroupBox.TabStop = false;
			//
			// AttributeNameLabel
			//
			this.AttributeNameLabel.Location = new System.Drawing.Point(32, 64);
			this.AttributeNameLabel.Name = "AttributeNameLabel";
			this.AttributeNameLabel.Size = new System.Drawing.Size(88, 23);
			this.AttributeNameLabel.TabIndex = 1;
			this.AttributeNameLabel.Text = "Attribute Name:";
			this.AttributeNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// AttributeNameTextBox
			//
			this.AttributeNameTextBox.Location = new System.Drawing.Point(128, 64);
			this.AttributeNameTextBox.Name = "AttributeNameTextBox";
			this.AttributeNameTextBox.Size = new System.Drawing.Size(216, 20);
			this.AttributeNameTextBox.TabIndex = 0;
			this.AttributeNameTextBox.Text = "Name";
			//
			// CPlusPlusLuaXmlGroupBox
			//
			this.CPlusPlusLuaXmlGroupBox.Controls.Add(this.LuaFilesCheckBox);
			this.CPlusPlusLuaXmlGroupBox.Controls.Add(this.CodeFileCheckBox);
			this.CPlusPlusLuaXmlGroupBox.Controls.Add(this.XMLCheckBox);
			this.CPlusPlusLuaXmlGroupBox.Location = new System.Drawing.Point(120, 184);
			this.CPlusPlusLuaXmlGroupBox.Name = "CPlusPlusLuaXmlGroupBox";
			this.CPlusPlusLuaXmlGroupBox.Size = new System.Drawing.Size(440, 104);
			this.CPlusPlusLuaXmlGroupBox.TabIndex = 8;
			this.CPlusPlusLuaXmlGroupBox.TabStop = false;
			//
			// LuaFilesCheckBox
			//
			this.LuaFilesCheckBox.Enabled = false;
			this.LuaFilesCheckBox.Location = new System.Drawing.Point(16, 72);
			this.LuaFilesCheckBox.Name = "LuaFilesCheckBox";
			this.LuaFilesCheckBox.Size = new System.Drawing.Size(104, 16);
			this.LuaFilesCheckBox.TabIndex = 2;
			this.LuaFilesCheckBox.Text = "Lua Files (*.lua)";
			//
			// CodeFileCheckBox
			//
			this.CodeFileCheckBox.Enabled = false;
			this.CodeFileCheckBox.Location = new System.Drawing.Point(16, 48);
			this.CodeFileCheckBox.Name = "CodeFileCheckBox";
			this.CodeFileCheckBox.Size = new System.Drawing.Size(176, 16);
			this.CodeFileCheckBox.TabIndex = 1;
			this.CodeFileCheckBox.Text = "Code Files (*.cpp *.h)";
			//
			// XMLCheckBox
			//
			this.XMLCheckBox.Checked = true;
			this.XMLCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.XMLCheckBox.Location = new System.Drawing.Point(16, 24);
			this.XMLCheckBox.Name = "XMLCheckBox";
			this.XMLCheckBox.Size = new System.Drawing.Size(176, 16);
			this.XMLCheckBox.TabIndex = 0;
			this.XMLCheckBox.Text = "Loaded XML Files";
			//
			// LookInLabel
			//
			this.LookInLabel.Location = new System.Drawing.Point(64, 200);
			this.LookInLabel.Name = "LookInLabel";
			this.LookInLabel.Size = new System.Drawing.Size(48, 16);
			this.LookInLabel.TabIndex = 9;
			this.LookInLabel.Text = "Look In:";
			this.LookInLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(128, 296);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(344, 23);
			this.label1.TabIndex = 10;
			this.label1.Text = "Note: The search will probably take a few minutes!";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// FindUnreferencedTool
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(594, 360);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.LookInLabel);
			this.Controls.Add(this.CPlusPlusLuaXmlGroupBox);
			this.Controls.Add(this.FindAttributeRadioButton);
			this.Controls.Add(this.FindTextRadioButton);
			this.Controls.Add(this.FindLabel);
			this.Controls.Add(this.ForEachTextBox);
			this.Controls.Add(this.ForEachLabel);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.FindGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FindUnreferencedTool";
			this.Text = "Find Unreferenced Data";
			this.FindGroupBox.ResumeLayout(false);
			this.CPlusPlusLuaXmlGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
