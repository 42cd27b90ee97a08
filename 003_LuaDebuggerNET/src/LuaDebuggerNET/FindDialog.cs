/*
 * Implements a modal Find dialog that collects search text and options, closes with OK or Cancel,
 * and is then read by the caller through its read-only properties. Find Next and Find Prev both
 * close with OK and differ only in the direction they record. Enter in the text box accepts,
 * Escape cancels, and FindFlags packs the four check boxes into one integer bitmask.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace LuaDebuggerNET
{
	public class FindDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Search direction reported by FindNext, true meaning forward; it starts true on a new
		/// dialog and only the two find buttons change it.
		/// </summary>
		private bool
			FindNextProp;

		private System.Windows.Forms.Label FindLabel;
		private System.Windows.Forms.TextBox FindTextBox;
		private System.Windows.Forms.CheckBox MatchCaseCheckBox;
		private System.Windows.Forms.CheckBox MatchWholeWordCheckBox;
		private System.Windows.Forms.CheckBox MatchWordStartCheckBox;
		private System.Windows.Forms.CheckBox RegularExpressionCheckBox;
		private System.Windows.Forms.Button FindNextButton;
		private System.Windows.Forms.Button FindPreviousButton;
		private System.Windows.Forms.Button CancelButton;
		private System.Windows.Forms.Button HelpButton;

		private System.ComponentModel.Container components;

		public FindDialog()
			{
				FindNextProp = true;

				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
			}

		public string FindText
		{
			get	{ return FindTextBox.Text  ; }
			set	{ FindTextBox.Text = value ; }
		}

		public bool FindNext
		{
				get { return FindNextProp ; }
		}


		public bool MatchCase
		{
				get { return MatchCaseCheckBox.Checked ; }
		}

		public bool MatchWholeWord
		{
				get { return MatchWholeWordCheckBox.Checked ; }
		}

		public bool MatchWordStart
		{
				get { return MatchWordStartCheckBox.Checked ; }
		}

		public bool MatchRegularExpression
		{
				get { return RegularExpressionCheckBox.Checked ; }
		}

		/// <summary>
		/// Each option adds its own distinct bit, so the sum equals a bitwise OR; for example match
		/// case plus regular expression gives 0x4 + 0x200000 = 0x200004, and no options gives 0.
		/// </summary>
		public int FindFlags
		{
				get
				{
					int result = 0;
					if( MatchCase			 )	{ result += 0x00000004; }
					if( MatchWholeWord		 )	{ result += 0x00000002; }
					if( MatchWordStart		 )	{ result += 0x00100000; }
					if( MatchRegularExpression)	{ result += 0x00200000; }
					return result;
				}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
			{
				try{
					if (disposing)
					{
						if (components != null)
						{
							components.Dispose();
						}
					}
				} finally{
					base.Dispose(disposing);
				}
			}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
			{
				this.FindLabel = new System.Windows.Forms.Label();
				this.FindTextBox = new System.Windows.Forms.TextBox();
				this.MatchCaseCheckBox = new System.Windows.Forms.CheckBox();
				this.MatchWholeWordCheckBox = new System.Windows.Forms.CheckBox();
				this.MatchWordStartCheckBox = new System.Windows.Forms.CheckBox();
				this.RegularExpressionCheckBox = new System.Windows.Forms.CheckBox();
				this.FindNextButton = new System.Windows.Forms.Button();
				this.FindPreviousButton = new System.Windows.Forms.Button();
				this.CancelButton = new System.Windows.Forms.Button();
				this.HelpButton = new System.Windows.Forms.Button();
				this.SuspendLayout();
				// 
				// FindLabel
				// 
				this.FindLabel.Location = new System.Drawing.Point(8, 16);
				this.FindLabel.Name = "FindLabel";
				this.FindLabel.Size = new System.Drawing.Size(32, 16);
				this.FindLabel.TabIndex = 10;
				this.FindLabel.Text = "Find:";
				this.FindLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				// 
				// FindTextBox
				// 
				this.FindTextBox.Location = new System.Drawing.Point(48, 16);
				this.FindTextBox.Name = "FindTextBox";
				this.FindTextBox.Size = new System.Drawing.Size(360, 20);
				this.FindTextBox.TabIndex = 0;
				this.FindTextBox.Text = "";
				this.FindTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindTextBox_KeyDown);
				// 
				// MatchCaseCheckBox
				// 
				this.MatchCaseCheckBox.Location = new System.Drawing.Point(24, 40);
				this.MatchCaseCheckBox.Name = "MatchCaseCheckBox";
				this.MatchCaseCheckBox.Size = new System.Drawing.Size(128, 24);
				this.MatchCaseCheckBox.TabIndex = 2;
				this.MatchCaseCheckBox.Text = "Match case";
				// 
				// MatchWholeWordCheckBox
				// 
				this.MatchWholeWordCheckBox.Location = new System.Drawing.Point(24, 64);
				this.MatchWholeWordCheckBox.Name = "MatchWholeWordCheckBox";
				this.MatchWholeWordCheckBox.Size = new System.Drawing.Size(128, 24);
				this.MatchWholeWordCheckBox.TabIndex = 3;
				this.MatchWholeWordCheckBox.Text = "Match whole word";
				// 
				// MatchWordStartCheckBox
				// 
				this.MatchWordStartCheckBox.Location = new System.Drawing.Point(24, 88);
				this.MatchWordStartCheckBox.Name = "MatchWordStartCheckBox";
				this.MatchWordStartCheckBox.Size = new System.Drawing.Size(128, 24);
				this.MatchWordStartCheckBox.TabIndex = 4;
				this.MatchWordStartCheckBox.Text = "Match word start";
				// 
				// RegularExpressionCheckBox
				// 
				this.RegularExpressionCheckBox.Location = new System.Drawing.Point(24, 112);
				this.RegularExpressionCheckBox.Name = "RegularExpressionCheckBox";
				this.RegularExpressionCheckBox.Size = new System.Drawing.Size(128, 24);
				this.RegularExpressionCheckBox.TabIndex = 5;
				this.RegularExpressionCheckBox.Text = "Regular expression";
				this.RegularExpressionCheckBox.CheckedChanged += new System.EventHandler(this.RegularExpressionCheckBox_CheckedChanged);
				// 
				// FindNextButton
				// 
				this.FindNextButton.Location = new System.Drawing.Point(424, 16);
				this.FindNextButton.Name = "FindNextButton";
				this.FindNextButton.TabIndex = 1;
				this.FindNextButton.Text = "Find Next";
				this.FindNextButton.Click += new System.EventHandler(this.FindNextButton_Click);
				// 
				// FindPreviousButton
				// 
				this.FindPreviousButton.Location = new System.Drawing.Point(424, 48);
				this.FindPreviousButton.Name = "FindPreviousButton";
				this.FindPreviousButton.TabIndex = 7;
				this.FindPreviousButton.Text = "Find Prev";
				this.FindPreviousButton.Click += new System.EventHandler(this.FindPreviousButton_Click);
				// 
				// CancelButton
				// 
				this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				this.CancelButton.Location = new System.Drawing.Point(424, 80);
				this.CancelButton.Name = "CancelButton";
				this.CancelButton.TabIndex = 8;
				this.CancelButton.Text = "Cancel";
				// 
				// HelpButton
				// 
				this.HelpButton.Location = new System.Drawing.Point(424, 112);
				this.HelpButton.Name = "HelpButton";
				this.HelpButton.TabIndex = 11;
				this.HelpButton.Text = "Help";
				this.HelpButton.Click += new System.EventHandler(this.HelpButton_Click);
				// 
				// FindDialog
				// 
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(512, 150);
				this.Controls.Add(this.HelpButton);
				this.Controls.Add(this.CancelButton);
				this.Controls.Add(this.FindPreviousButton);
				this.Controls.Add(this.FindNextButton);
				this.Controls.Add(this.RegularExpressionCheckBox);
				this.Controls.Add(this.MatchWordStartCheckBox);
				this.Controls.Add(this.MatchWholeWordCheckBox);
				this.Controls.Add(this.MatchCaseCheckBox);
				this.Controls.Add(this.FindTextBox);
				this.Controls.Add(this.FindLabel);
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
				this.KeyPreview = true;
				this.Name = "FindDialog";
				this.Text = "Find";
				this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindDialog_KeyDown);
				this.ResumeLayout(false);

			}
		#endregion

		/// <summary>
		/// Find Prev is enabled exactly when the regular-expression box is unchecked, so toggling
		/// the box back and forth restores it.
		/// </summary>
		private void RegularExpressionCheckBox_CheckedChanged(object sender, System.EventArgs e)
			{
				// Can't do 'find previous' with regular expression find
				if( RegularExpressionCheckBox.Checked )
				{
					FindPreviousButton.Enabled = false;
				}
				else
				{
					FindPreviousButton.Enabled = true;
				}
			}
		private void HelpButton_Click(object sender, System.EventArgs e)
					{
						Process.Start( "http://wiki.example/bin/view/Main/LuaDebuggerFindWindow" );
					}

		private void FindNextButton_Click(object sender, System.EventArgs e)
			{
				FindNextProp = true;
				DialogResult = DialogResult.OK;
			}

		private void FindPreviousButton_Click(object sender, System.EventArgs e)
			{
				FindNextProp = false;
				DialogResult = DialogResult.OK;
			}

		/// <summary>
		/// Return accepts without touching FindNextProp, so the search runs in the last chosen
		/// direction, forward on a new dialog.
		/// </summary>
		private void FindTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
			{
				if( e.KeyCode == Keys.Return )
				{
					DialogResult = DialogResult.OK;
				}
			}

		/// <summary>
		/// Escape is seen here even while a child control has focus because the form has KeyPreview
		/// set.
		/// </summary>
		private void FindDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
			{
				if( e.KeyCode == Keys.Escape )
				{
					DialogResult = DialogResult.Cancel;
				}
			}
	}
}
