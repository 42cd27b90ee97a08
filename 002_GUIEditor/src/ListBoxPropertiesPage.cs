/*
 * A Windows Forms page that edits one list box object's row height, header style, header and entry
 * fonts, and per-component textures. Set_From_List_Box must run before any handler, because it
 * stores the list box and loads the controls from it. After that, each control's change handler
 * writes the edit straight back to that same object.
 */
using GUIEditor;
using System;
using ZenvoTia.GUI;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GUIEditor
{
	public class ListBoxPropertiesPage : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox TexturedComponentCombo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox EditTexture;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button BrowseTextureButton;
		private System.Windows.Forms.NumericUpDown RowHeightDial;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox HeaderFontCombo;
		private System.Windows.Forms.ComboBox ListEntryFontCombo;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// Lists only .tga files and starts in a folder relative to the working directory;
		/// RestoreDirectory puts the working directory back after the dialog closes.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog TexturePicker;
		private System.Windows.Forms.ComboBox HeaderStyleCombo;
		private System.Windows.Forms.Label label6;
		private System.ComponentModel.Container components;

		/// <summary>
		/// The list box being edited; set only by Set_From_List_Box and read or written by every
		/// handler.
		/// </summary>
		private ZenvoTia.GUI.ListBoxClass GUIListBox;

		public ListBoxPropertiesPage()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.BrowseTextureButton = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.EditTexture = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.TexturedComponentCombo = new System.Windows.Forms.ComboBox();
			this.RowHeightDial = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.HeaderFontCombo = new System.Windows.Forms.ComboBox();
			this.ListEntryFontCombo = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.TexturePicker = new System.Windows.Forms.OpenFileDialog();
			this.HeaderStyleCombo = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.RowHeightDial)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.BrowseTextureButton);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.EditTexture);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.TexturedComponentCombo);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(176, 136);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Texturing";
			// 
			// BrowseTextureButton
			// 
			this.BrowseTextureButton.Location = new System.Drawing.Point(96, 104);
			this.BrowseTextureButton.Name = "BrowseTextureButton";
			this.BrowseTextureButton.Size = new System.Drawing.Size(72, 24);
			this.BrowseTextureButton.TabIndex = 4;
			this.BrowseTextureButton.Text = "Browse...";
			this.BrowseTextureButton.Click += new System.EventHandler(this.BrowseTextureButton_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(43, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Texture";
			// 
			// EditTexture
			// 
			this.EditTexture.Location = new System.Drawing.Point(8, 80);
			this.EditTexture.Name = "EditTexture";
			this.EditTexture.Size = new System.Drawing.Size(160, 20);
			this.EditTexture.TabIndex = 2;
			this.EditTexture.TextChanged += new System.EventHandler(this.EditTexture_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(61, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Component";
			// 
			// TexturedComponentCombo
			// 
			this.TexturedComponentCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.TexturedComponentCombo.Location = new System.Drawing.Point(8, 32);
			this.TexturedComponentCombo.Name = "TexturedComponentCombo";
			this.TexturedComponentCombo.Size = new System.Drawing.Size(160, 21);
			this.TexturedComponentCombo.TabIndex = 0;
			this.TexturedComponentCombo.SelectedIndexChanged += new System.EventHandler(this.TexturedComponentCombo_SelectedIndexChanged);
			// 
			// RowHeightDial
			// 
			this.RowHeightDial.Location = new System.Drawing.Point(8, 168);
			this.RowHeightDial.Name = "RowHeightDial";
			this.RowHeightDial.Size = new System.Drawing.Size(72, 20);
			this.RowHeightDial.TabIndex = 1;
			this.RowHeightDial.ValueChanged += new System.EventHandler(this.RowHeightDial_ValueChanged);
			this.RowHeightDial.Leave += new System.EventHandler(this.RowHeightDial_Leave);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 152);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(61, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "Row height";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 248);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(63, 13);
			this.label4.TabIndex = 3;
			this.label4.Text = "Header font";
			// 
			// HeaderFontCombo
			// 
			this.HeaderFontCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.HeaderFontCombo.Location = new System.Drawing.Point(8, 264);
			this.HeaderFontCombo.Name = "HeaderFontCombo";
			this.HeaderFontCombo.Size = new System.Drawing.Size(176, 21);
			this.HeaderFontCombo.TabIndex = 4;
			this.HeaderFontCombo.SelectedIndexChanged += new System.EventHandler(this.HeaderFontCombo_SelectedIndexChanged);
			// 
			// ListEntryFontCombo
			// 
			this.ListEntryFontCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ListEntryFontCombo.Location = new System.Drawing.Point(8, 312);
			this.ListEntryFontCombo.Name = "ListEntryFontCombo";
			this.ListEntryFontCombo.Size = new System.Drawing.Size(176, 21);
			this.ListEntryFontCombo.TabIndex = 6;
			this.ListEntryFontCombo.SelectedIndexChanged += new System.EventHandler(this.ListEntryFontCombo_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(8, 296);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(70, 13);
			this.label5.TabIndex = 5;
			this.label5.Text = "List entry font";
			// 
			// TexturePicker
			// 
			this.TexturePicker.DefaultExt = "tga";
			this.TexturePicker.Filter = "TGA Image Files|*.tga";
			this.TexturePicker.InitialDirectory = "..\\Art\\Textures\\Interface";
			this.TexturePicker.RestoreDirectory = true;
			// 
			// HeaderStyleCombo
			// 
			this.HeaderStyleCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.HeaderStyleCombo.Location = new System.Drawing.Point(8, 216);
			this.HeaderStyleCombo.Name = "HeaderStyleCombo";
			this.HeaderStyleCombo.Size = new System.Drawing.Size(176, 21);
			this.HeaderStyleCombo.TabIndex = 8;
			this.HeaderStyleCombo.SelectedIndexChanged += new System.EventHandler(this.HeaderStyleCombo_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(8, 200);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(66, 13);
			this.label6.TabIndex = 7;
			this.label6.Text = "Header style";
			// 
			// ListBoxPropertiesPage
			// 
			this.Controls.Add(this.HeaderStyleCombo);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.ListEntryFontCombo);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.HeaderFontCombo);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.RowHeightDial);
			this.Controls.Add(this.groupBox1);
			this.Name = "ListBoxPropertiesPage";
			this.Size = new System.Drawing.Size(192, 344);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.RowHeightDial)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Update the ListBox properties page from a new ListBox
		/// </summary>
		/// <param name="list_box">The newly selected ListBox</param>
		public void Set_From_List_Box(ZenvoTia.GUI.ListBoxClass list_box)
		{
			GUIListBox = list_box;

			// set up the basic ListBox properties
			RowHeightDial.Value = GUIListBox.RowHeight;

			// set up the header style combo box's values
			HeaderStyleCombo.DataSource = System.Enum.GetValues(typeof(ZenvoTia.GUI.ListBoxClass.HeaderStyleType));
			// The data source holds boxed enum values, so the current style selects its matching
			// entry by equality.
			HeaderStyleCombo.SelectedItem = GUIListBox.HeaderStyle;

			// set up the header font combo box
			HeaderFontCombo.DataSource = ZenvoTia.GUI.EngineClass.Fonts;
			ListEntryFontCombo.DataSource = ZenvoTia.GUI.EngineClass.Fonts;
			// With ValueMember set to "Name", SelectedValue is each font's Name string, which is
			// what the stored font fields and the selection below use.
			HeaderFontCombo.ValueMember = "Name";
			ListEntryFontCombo.ValueMember = "Name";
			HeaderFontCombo.SelectedValue = GUIListBox.HeaderFont;
			ListEntryFontCombo.SelectedValue = GUIListBox.ListEntryFont;

			// setup the component texture combo box
			TexturedComponentCombo.DataSource = ZenvoTia.GUI.ListBoxClass.ComponentNames;
		}

		/// <summary>
		/// Called when the ListBox's row height has changed
		/// </summary>
		private void RowHeightDial_ValueChanged(object sender, System.EventArgs e)
		{
			// update the ListBox's row height
			GUIListBox.RowHeight = (int) RowHeightDial.Value;
		}

		/// <summary>
		/// Called when the ListBox's row height leaves focus
		/// </summary>
		private void RowHeightDial_Leave(object sender, System.EventArgs e)
		{
			// update the ListBox's row height
			GUIListBox.RowHeight = (int) RowHeightDial.Value;
		}
		
		/// <summary>
		/// Called when the texture component combo box has a change in selection
		/// </summary>
		private void TexturedComponentCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Filling the text box raises TextChanged, and EditTexture_TextChanged then finds the
			// text equal and skips writing it back.
			EditTexture.Text = GUIListBox.Get_Texture(TexturedComponentCombo.SelectedItem as string);
		}

		private void EditTexture_TextChanged(object sender, System.EventArgs e)
		{
			string component_name = TexturedComponentCombo.SelectedItem as string;
			// Writing only on a difference keeps texture text loaded from the list box, by
			// component choice or Browse, from being set a second time.
			if(GUIListBox.Get_Texture(component_name) != EditTexture.Text)
				GUIListBox.Set_Texture(component_name, EditTexture.Text);
		}

		private void BrowseTextureButton_Click(object sender, System.EventArgs e)
		{
			string component_name = TexturedComponentCombo.SelectedItem as string;
			// The dialog opens on the component's current texture. On OK, the text box is filled
			// from Get_Texture rather than the dialog path, so the TextChanged check finds them
			// equal.
			TexturePicker.FileName = GUIListBox.Get_Texture_Full_Path(component_name);
			if(TexturePicker.ShowDialog() == DialogResult.OK)
			{
				GUIListBox.Set_Texture(component_name, TexturePicker.FileName);
				EditTexture.Text = GUIListBox.Get_Texture(component_name);
			}
		}

		private void HeaderFontCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The type check skips events raised while DataSource is assigned before ValueMember,
			// when SelectedValue is still the font object rather than its name.
			if(HeaderFontCombo.SelectedValue is string)
				GUIListBox.HeaderFont = (string) HeaderFontCombo.SelectedValue;
		}

		private void ListEntryFontCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ListEntryFontCombo.SelectedValue is string)
				GUIListBox.ListEntryFont = (string) ListEntryFontCombo.SelectedValue;
		}

		private void HeaderStyleCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With no ValueMember, SelectedValue is the item itself, so the check passes only
			// while an enum value is selected.
			if (HeaderStyleCombo.SelectedValue is ZenvoTia.GUI.ListBoxClass.HeaderStyleType)
				GUIListBox.HeaderStyle = (ZenvoTia.GUI.ListBoxClass.HeaderStyleType)HeaderStyleCombo.SelectedItem;
		}
	}
}
