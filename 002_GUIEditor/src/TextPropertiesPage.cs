/*
 * Edits an IText block's text ID, justification and font. Set_From_Text binds the font list to the
 * engine's fonts by Name and loads the block's values into the controls. Until it runs, TextBlock
 * is null and the handlers leave the block alone. Justification and font are enabled only while
 * the block has text, and each change is written straight to the block. A font change also raises
 * FontChanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenvoTia;
using ZenvoTia.GUI;

namespace GUIEditor
{
	public class TextPropertiesPage : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox EditTextID;
		private System.Windows.Forms.Label TextIDLabel;
		private System.Windows.Forms.RadioButton LeftJustifyButton;
		private System.Windows.Forms.RadioButton CenterJustifyButton;
		private System.Windows.Forms.RadioButton RightJustifyButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox FontCombo;
		private System.Windows.Forms.GroupBox JustifyGroup;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Block being edited. It is null until Set_From_Text.
		/// </summary>
		private IText					TextBlock;

		public TextPropertiesPage()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			// Truely destroy all of the fonts even though the font list
			// retains a reference to them.
			foreach ( IDisposable dt_font in FontCombo.Items )
			{
				dt_font.Dispose ();
			}

			if ( disposing && (components != null) )
			{
				components.Dispose();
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
			this.EditTextID = new System.Windows.Forms.TextBox();
			this.TextIDLabel = new System.Windows.Forms.Label();
			this.JustifyGroup = new System.Windows.Forms.GroupBox();
			this.RightJustifyButton = new System.Windows.Forms.RadioButton();
			this.CenterJustifyButton = new System.Windows.Forms.RadioButton();
			this.LeftJustifyButton = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.FontCombo = new System.Windows.Forms.ComboBox();
			this.JustifyGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// EditTextID
			// 
			this.EditTextID.Location = new System.Drawing.Point(8, 24);
			this.EditTextID.Name = "EditTextID";
			this.EditTextID.Size = new System.Drawing.Size(168, 20);
			this.EditTextID.TabIndex = 9;
			this.EditTextID.Text = "";
			this.EditTextID.TextChanged += new System.EventHandler(this.EditTextID_TextChanged);
			// 
			// TextIDLabel
			// 
			this.TextIDLabel.AutoSize = true;
			this.TextIDLabel.Location = new System.Drawing.Point(8, 8);
			this.TextIDLabel.Name = "TextIDLabel";
			this.TextIDLabel.Size = new System.Drawing.Size(41, 16);
			this.TextIDLabel.TabIndex = 7;
			this.TextIDLabel.Text = "Text ID";
			// 
			// JustifyGroup
			// 
			this.JustifyGroup.Controls.Add(this.RightJustifyButton);
			this.JustifyGroup.Controls.Add(this.CenterJustifyButton);
			this.JustifyGroup.Controls.Add(this.LeftJustifyButton);
			this.JustifyGroup.Location = new System.Drawing.Point(8, 104);
			this.JustifyGroup.Name = "JustifyGroup";
			this.JustifyGroup.Size = new System.Drawing.Size(176, 72);
			this.JustifyGroup.TabIndex = 10;
			this.JustifyGroup.TabStop = false;
			this.JustifyGroup.Text = "Justification";
			// 
			// RightJustifyButton
			// 
			this.RightJustifyButton.Location = new System.Drawing.Point(16, 48);
			this.RightJustifyButton.Name = "RightJustifyButton";
			this.RightJustifyButton.Size = new System.Drawing.Size(152, 16);
			this.RightJustifyButton.TabIndex = 2;
			this.RightJustifyButton.Text = "Right";
			this.RightJustifyButton.CheckedChanged += new System.EventHandler(this.RightJustifyButton_CheckedChanged);
			// 
			// CenterJustifyButton
			// 
			this.CenterJustifyButton.Location = new System.Drawing.Point(16, 32);
			this.CenterJustifyButton.Name = "CenterJustifyButton";
			this.CenterJustifyButton.Size = new System.Drawing.Size(152, 16);
			this.CenterJustifyButton.TabIndex = 1;
			this.CenterJustifyButton.Text = "Center";
			this.CenterJustifyButton.CheckedChanged += new System.EventHandler(this.CenterJustifyButton_CheckedChanged);
			// 
			// LeftJustifyButton
			// 
			this.LeftJustifyButton.Location = new System.Drawing.Point(16, 16);
			this.LeftJustifyButton.Name = "LeftJustifyButton";
			this.LeftJustifyButton.Size = new System.Drawing.Size(152, 16);
			this.LeftJustifyButton.TabIndex = 0;
			this.LeftJustifyButton.Text = "Left";
			this.LeftJustifyButton.CheckedChanged += new System.EventHandler(this.LeftJustifyButton_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(27, 16);
			this.label1.TabIndex = 11;
			this.label1.Text = "Font";
			// 
			// FontCombo
			// 
			this.FontCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FontCombo.Location = new System.Drawing.Point(8, 72);
			this.FontCombo.Name = "FontCombo";
			this.FontCombo.Size = new System.Drawing.Size(168, 21);
			this.FontCombo.TabIndex = 12;
			this.FontCombo.SelectedIndexChanged += new System.EventHandler(this.FontCombo_SelectedIndexChanged);
			// 
			// TextPropertiesPage
			// 
			this.Controls.Add(this.FontCombo);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.JustifyGroup);
			this.Controls.Add(this.EditTextID);
			this.Controls.Add(this.TextIDLabel);
			this.Name = "TextPropertiesPage";
			this.Size = new System.Drawing.Size(192, 184);
			this.JustifyGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The getter returns the selected font's Name through ValueMember, or null when nothing is
		/// selected. The setter selects the item whose displayed text matches.
		/// </summary>
		public string TextPropertyFont
		{
			get
			{
				return ( FontCombo.SelectedValue as string );
			}
			set
			{
				FontCombo.Text = value;
			}
		}

		#region	Event Handling
		[ Category ( "Property Changed" ) ]
		public event EventHandler FontChanged;
		#endregion

		public void	Set_From_Text ( IText text )
		{
			TextBlock = text;

			// ValueMember set to Name lets SelectedValue below pick the font by name and lets the
			// handler read names back.
			FontCombo.DataSource = EngineClass.Fonts;
			FontCombo.ValueMember = "Name";

			EditTextID.Text = TextBlock.TextID;

			switch ( TextBlock.Justification )
			{
				case IText.JustifyType.Left:
				{
					LeftJustifyButton.Checked = true;
					break;
				}
				case IText.JustifyType.Center:
				{
					CenterJustifyButton.Checked = true;
					break;
				}
				case IText.JustifyType.Right:
				{
					RightJustifyButton.Checked = true;
					break;
				}
			}

			// Set after the radio buttons. If this changes the selection, the handler writes the
			// font back and raises FontChanged.
			FontCombo.SelectedValue = TextBlock.Font;

			JustifyGroup.Enabled = TextBlock.HasText;
			FontCombo.Enabled = TextBlock.HasText;
		}

		/// <summary>
		/// Every keystroke writes the ID to the block's Text. When text is present, the checked
		/// button's justification is applied again so the block matches what is shown.
		/// </summary>
		private void EditTextID_TextChanged(object sender, System.EventArgs e)
		{
			if ( TextBlock != null )
			{
				TextBlock.Text = EditTextID.Text;

				// Enable/disable the editor controls depending on the presence of
				// text in the text block.
				if ( TextBlock.HasText )
				{
					JustifyGroup.Enabled = true;
					FontCombo.Enabled = true;

					if ( LeftJustifyButton.Checked )
					{
						TextBlock.Justification = IText.JustifyType.Left;
					}
					else
					if ( CenterJustifyButton.Checked )
					{
						TextBlock.Justification = IText.JustifyType.Center;
					}
					else
					if ( RightJustifyButton.Checked )
					{
						TextBlock.Justification = IText.JustifyType.Right;
					}
				}
				else
				{
					JustifyGroup.Enabled = false;
					FontCombo.Enabled = false;
				}
			}
		}

		private void LeftJustifyButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( LeftJustifyButton.Checked && TextBlock != null )
			{
				TextBlock.Justification = IText.JustifyType.Left;
			}
		}

		private void CenterJustifyButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( CenterJustifyButton.Checked && TextBlock != null )
			{
				TextBlock.Justification = IText.JustifyType.Center;
			}
		}

		private void RightJustifyButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( RightJustifyButton.Checked && TextBlock != null )
			{
				TextBlock.Justification = IText.JustifyType.Right;
			}
		}

		/// <summary>
		/// Acts only when the selected value is a string. FontChanged is raised even when no block
		/// is set.
		/// </summary>
		private void FontCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ( FontCombo.SelectedValue is string )
			{
				if ( TextBlock != null )
				{
					TextBlock.Font = FontCombo.SelectedValue as string;
				}

				// Fire the changed event for undo.
				if ( FontChanged != null )
				{
					FontChanged ( this, new EventArgs () );
				}
			}
		}
	}
}
