/*
 * Modal dialog that collects a search string and four match options for a find-in-files search.
 * Callers may prefill FindText, show the dialog, and after an OK result read FindText and the
 * Match properties. Find and Cancel close it through their preset DialogResult values, and Return
 * or Escape in the text box does the same. Help opens an explanation page in an external handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace LuaDebuggerNET
{
	public class FindInFilesDialog : System.Windows.Forms.Form
	{
		private void FindTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Setting DialogResult on a form shown with ShowDialog closes it, so Return acts like
			// Find and Escape like Cancel without leaving the text box.
			if (e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				this.DialogResult = DialogResult.OK;
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				this.DialogResult = DialogResult.Cancel;
			}
		}

		private System.Windows.Forms.Button HelpButton;
		private System.Windows.Forms.Button CancelButton;
		private System.Windows.Forms.Button FindButton;
		private System.Windows.Forms.CheckBox RegularExpressionCheckBox;
		private System.Windows.Forms.CheckBox MatchWordStartCheckBox;
		private System.Windows.Forms.CheckBox MatchWholeWordCheckBox;
		private System.Windows.Forms.CheckBox MatchCaseCheckBox;
		private System.Windows.Forms.TextBox FindTextBox;
		private System.Windows.Forms.Label FindLabel;
		private System.Windows.Forms.Label RegExpNote;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FindInFilesDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// The setter lets a caller prefill the box, for example with the previous search. The
		/// getter returns whatever is typed, which may be empty.
		/// </summary>
		public string FindText
		{
			set 
			{
				this.FindTextBox.Text = value;
			}
			get
			{
				return this.FindTextBox.Text;
			}
		}

		/// <summary>
		/// Options are read live from the check boxes, so read them after the dialog closes and
		/// before it is disposed.
		/// </summary>
		public bool MatchCase
		{
			get 
			{
				return this.MatchCaseCheckBox.Checked;
			}
		}

		public bool MatchWholeWord
		{
			get 
			{
				return this.MatchWholeWordCheckBox.Checked;
			}
		}

		public bool MatchWordStart
		{
			get 
			{
				return this.MatchWordStartCheckBox.Checked;
			}
		}

		public bool MatchRegularExpression
		{
			get 
			{
				return this.RegularExpressionCheckBox.Checked;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.HelpButton = new System.Windows.Forms.Button();
			this.CancelButton = new System.Windows.Forms.Button();
			this.FindButton = new System.Windows.Forms.Button();
			this.RegularExpressionCheckBox = new System.Windows.Forms.CheckBox();
			this.MatchWordStartCheckBox = new System.Windows.Forms.CheckBox();
			this.MatchWholeWordCheckBox = new System.Windows.Forms.CheckBox();
			this.MatchCaseCheckBox = new System.Windows.Forms.CheckBox();
			this.FindTextBox = new System.Windows.Forms.TextBox();
			this.FindLabel = new System.Windows.Forms.Label();
			this.RegExpNote = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// HelpButton
			// 
			this.HelpButton.Location = new System.Drawing.Point(424, 80);
			this.HelpButton.Name = "HelpButton";
			this.HelpButton.TabIndex = 21;
			this.HelpButton.Text = "Help";
			this.HelpButton.Click += new System.EventHandler(this.HelpButton_Click);
			// 
			// CancelButton
			// 
			this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton.Location = new System.Drawing.Point(424, 48);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.TabIndex = 19;
			this.CancelButton.Text = "Cancel";
			// 
			// FindButton
			// 
			this.FindButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.FindButton.Location = new System.Drawing.Point(424, 16);
			this.FindButton.Name = "FindButton";
			this.FindButton.TabIndex = 13;
			this.FindButton.Text = "Find";
			// 
			// RegularExpressionCheckBox
			// 
			this.RegularExpressionCheckBox.Location = new System.Drawing.Point(24, 112);
			this.RegularExpressionCheckBox.Name = "RegularExpressionCheckBox";
			this.RegularExpressionCheckBox.Size = new System.Drawing.Size(128, 24);
			this.RegularExpressionCheckBox.TabIndex = 17;
			this.RegularExpressionCheckBox.Text = "Regular expression*";
			// 
			// MatchWordStartCheckBox
			// 
			this.MatchWordStartCheckBox.Location = new System.Drawing.Point(24, 88);
			this.MatchWordStartCheckBox.Name = "MatchWordStartCheckBox";
			this.MatchWordStartCheckBox.Size = new System.Drawing.Size(128, 24);
			this.MatchWordStartCheckBox.TabIndex = 16;
			this.MatchWordStartCheckBox.Text = "Match word start";
			// 
			// MatchWholeWordCheckBox
			// 
			this.MatchWholeWordCheckBox.Location = new System.Drawing.Point(24, 64);
			this.MatchWholeWordCheckBox.Name = "MatchWholeWordCheckBox";
			this.MatchWholeWordCheckBox.Size = new System.Drawing.Size(128, 24);
			this.MatchWholeWordCheckBox.TabIndex = 15;
			this.MatchWholeWordCheckBox.Text = "Match whole word";
			// 
			// MatchCaseCheckBox
			// 
			this.MatchCaseCheckBox.Location = new System.Drawing.Point(24, 40);
			this.MatchCaseCheckBox.Name = "MatchCaseCheckBox";
			this.MatchCaseCheckBox.Size = new System.Drawing.Size(128, 24);
			this.MatchCaseCheckBox.TabIndex = 14;
			this.MatchCaseCheckBox.Text = "Match case";
			// 
			// FindTextBox
			// 
			this.FindTextBox.Location = new System.Drawing.Point(48, 16);
			this.FindTextBox.Name = "FindTextBox";
			this.FindTextBox.Size = new System.Drawing.Size(360, 20);
			this.FindTextBox.TabIndex = 12;
			this.FindTextBox.Text = "";
			this.FindTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindTextBox_KeyDown);
			// 
			// FindLabel
			// 
			this.FindLabel.Location = new System.Drawing.Point(8, 16);
			this.FindLabel.Name = "FindLabel";
			this.FindLabel.Size = new System.Drawing.Size(32, 16);
			this.FindLabel.TabIndex = 20;
			this.FindLabel.Text = "Find:";
			this.FindLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// RegExpNote
			// 
			this.RegExpNote.Location = new System.Drawing.Point(160, 96);
			this.RegExpNote.Name = "RegExpNote";
			this.RegExpNote.Size = new System.Drawing.Size(216, 40);
			this.RegExpNote.TabIndex = 22;
			this.RegExpNote.Text = "*Note: Regular Expression rules differ from the normal find/replace rules. Click " +
				"Help for explanation.";
			// 
			// FindInFilesDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(520, 150);
			this.Controls.Add(this.RegExpNote);
			this.Controls.Add(this.HelpButton);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.FindButton);
			this.Controls.Add(this.RegularExpressionCheckBox);
			this.Controls.Add(this.MatchWordStartCheckBox);
			this.Controls.Add(this.MatchWholeWordCheckBox);
			this.Controls.Add(this.MatchCaseCheckBox);
			this.Controls.Add(this.FindTextBox);
			this.Controls.Add(this.FindLabel);
			this.Name = "FindInFilesDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Find In Files...";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindInFilesDialog_KeyDown);
			this.ResumeLayout(false);

		}
		#endregion

		private void FindInFilesDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				this.DialogResult = DialogResult.Cancel;
			}
		}

		private void HelpButton_Click(object sender, System.EventArgs e)
		{
			// Process.Start hands the address to the shell's default handler and does not wait for
			// it.
			System.Diagnostics.Process.Start("http://wiki.example/bin/view/Main/LuaDebuggerFindInFilesWindow");
		}
	}
}
