/*
 * Collects find and replace text plus search options and forwards each button press to the parent
 * form, which does the actual searching and editing. The check boxes are read through properties:
 * FindFlags packs them into one integer, and SearchUp applies the rule that regular-expression
 * searches never go upward. Find Next, Replace and Replace All pass the current text, flags and
 * direction to the parent. Closing the window by any route tells the parent through the Closing
 * handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LuaDebuggerNET
{
public class ReplaceWindow : System.Windows.Forms.Form
{
	
	/// <summary>
	/// Must be a Form1, because every handler casts it to call back; any other form type makes the
	/// cast throw InvalidCastException.
	/// </summary>
	private System.Windows.Forms.Form ParentWindow ;

	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.Windows.Forms.Button HelpButton;
	private System.Windows.Forms.Button CloseButton;
	private System.Windows.Forms.Button FindNextButton;
	private System.Windows.Forms.CheckBox RegularExpressionCheckBox;
	private System.Windows.Forms.CheckBox MatchWordStartCheckBox;
	private System.Windows.Forms.CheckBox MatchWholeWordCheckBox;
	private System.Windows.Forms.CheckBox MatchCaseCheckBox;
	private System.Windows.Forms.TextBox FindTextBox;
	private System.Windows.Forms.Label FindLabel;
	private System.Windows.Forms.TextBox ReplaceTextBox;
	private System.Windows.Forms.Label ReplaceLabel;
	private System.Windows.Forms.Button ReplaceButton;
	private System.Windows.Forms.Button ReplaceAllButton;
	private System.Windows.Forms.CheckBox SearchUpCheckBox;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	public ReplaceWindow( System.Windows.Forms.Form parent_window )
	{		

		ParentWindow = parent_window ;
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
	}

	public String FindText
	{
		get 
		{
			return FindTextBox.Text ;
		}
		set
		{
			FindTextBox.Text = value ;
		}
	}

	public String ReplaceText
	{
		get 
		{
			return ReplaceTextBox.Text ;
		}
		set
		{
			ReplaceTextBox.Text = value ;
		}
	}

	public bool MatchCase
	{
		get 
		{
			return MatchCaseCheckBox.Checked ;
		}
	}

	public bool MatchWholeWord
	{
		get 
		{
			return MatchWholeWordCheckBox.Checked ;
		}
	}

	public bool MatchWordStart
	{
		get 
		{
			return MatchWordStartCheckBox.Checked ;
		}
	}

	public bool MatchRegularExpression
	{
		get 
		{
			return RegularExpressionCheckBox.Checked ;
		}
	}

	/// <summary>
	/// Reports false whenever Regular expression is checked, even if Search up is still ticked, to
	/// match the check box being disabled in that mode.
	/// </summary>
	public bool SearchUp
	{
		get 
		{
			if( RegularExpressionCheckBox.Checked )
				return false ;
			else
				return SearchUpCheckBox.Checked ;
		}
	}

	/// <summary>
	/// Adds one distinct power of two per checked option, so the sum equals a bitwise OR. For
	/// example, Match case plus Regular expression gives 4 + 2097152 = 2097156, and no options
	/// gives 0.
	/// </summary>
	public int FindFlags
	{
		get
		{
			int return_value = 0;
			if (MatchCase == true) 
				return_value = 4;
			if (MatchWholeWord == true) 
				return_value = return_value+2;
			if (MatchWordStart == true) 
				return_value = return_value+1048576;
			if (MatchRegularExpression == true) 
				return_value = return_value+2097152;
			return return_value;
		}
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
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

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.HelpButton = new System.Windows.Forms.Button();
		this.CloseButton = new System.Windows.Forms.Button();
		this.FindNextButton = new System.Windows.Forms.Button();
		this.RegularExpressionCheckBox = new System.Windows.Forms.CheckBox();
		this.MatchWordStartCheckBox = new System.Windows.Forms.CheckBox();
		this.MatchWholeWordCheckBox = new System.Windows.Forms.CheckBox();
		this.MatchCaseCheckBox = new System.Windows.Forms.CheckBox();
		this.FindTextBox = new System.Windows.Forms.TextBox();
		this.FindLabel = new System.Windows.Forms.Label();
		this.ReplaceTextBox = new System.Windows.Forms.TextBox();
		this.ReplaceLabel = new System.Windows.Forms.Label();
		this.ReplaceButton = new System.Windows.Forms.Button();
		this.SearchUpCheckBox = new System.Windows.Forms.CheckBox();
		this.ReplaceAllButton = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// HelpButton
		// 
		this.HelpButton.Location = new System.Drawing.Point(440, 144);
		this.HelpButton.Name = "HelpButton";
		this.HelpButton.TabIndex = 10;
		this.HelpButton.Text = "Help";
		this.HelpButton.Click += new System.EventHandler(this.HelpButton_Click);
		// 
		// CloseButton
		// 
		this.CloseButton.Location = new System.Drawing.Point(440, 112);
		this.CloseButton.Name = "CloseButton";
		this.CloseButton.TabIndex = 10;
		this.CloseButton.Text = "Close";
		this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
		// 
		// FindNextButton
		// 
		this.FindNextButton.Location = new System.Drawing.Point(440, 16);
		this.FindNextButton.Name = "FindNextButton";
		this.FindNextButton.TabIndex = 7;
		this.FindNextButton.Text = "Find Next";
		this.FindNextButton.Click += new System.EventHandler(this.FindNextButton_Click);
		// 
		// RegularExpressionCheckBox
		// 
		this.RegularExpressionCheckBox.Location = new System.Drawing.Point(67, 136);
		this.RegularExpressionCheckBox.Name = "RegularExpressionCheckBox";
		this.RegularExpressionCheckBox.Size = new System.Drawing.Size(128, 24);
		this.RegularExpressionCheckBox.TabIndex = 5;
		this.RegularExpressionCheckBox.Text = "Regular expression";
		this.RegularExpressionCheckBox.CheckedChanged += new System.EventHandler(this.RegularExpressionCheckBox_CheckedChanged);
		// 
		// MatchWordStartCheckBox
		// 
		this.MatchWordStartCheckBox.Location = new System.Drawing.Point(67, 112);
		this.MatchWordStartCheckBox.Name = "MatchWordStartCheckBox";
		this.MatchWordStartCheckBox.Size = new System.Drawing.Size(128, 24);
		this.MatchWordStartCheckBox.TabIndex = 4;
		this.MatchWordStartCheckBox.Text = "Match word start";
		// 
		// MatchWholeWordCheckBox
		// 
		this.MatchWholeWordCheckBox.Location = new System.Drawing.Point(67, 88);
		this.MatchWholeWordCheckBox.Name = "MatchWholeWordCheckBox";
		this.MatchWholeWordCheckBox.Size = new System.Drawing.Size(128, 24);
		this.MatchWholeWordCheckBox.TabIndex = 3;
		this.MatchWholeWordCheckBox.Text = "Match whole word";
		// 
		// MatchCaseCheckBox
		// 
		this.MatchCaseCheckBox.Location = new System.Drawing.Point(67, 64);
		this.MatchCaseCheckBox.Name = "MatchCaseCheckBox";
		this.MatchCaseCheckBox.Size = new System.Drawing.Size(128, 24);
		this.MatchCaseCheckBox.TabIndex = 2;
		this.MatchCaseCheckBox.Text = "Match case";
		// 
		// FindTextBox
		// 
		this.FindTextBox.Location = new System.Drawing.Point(64, 16);
		this.FindTextBox.Name = "FindTextBox";
		this.FindTextBox.Size = new System.Drawing.Size(360, 20);
		this.FindTextBox.TabIndex = 0;
		this.FindTextBox.Text = "";
		// 
		// FindLabel
		// 
		this.FindLabel.Location = new System.Drawing.Point(24, 16);
		this.FindLabel.Name = "FindLabel";
		this.FindLabel.Size = new System.Drawing.Size(32, 16);
		this.FindLabel.TabIndex = 20;
		this.FindLabel.Text = "Find:";
		this.FindLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// ReplaceTextBox
		// 
		this.ReplaceTextBox.Location = new System.Drawing.Point(64, 40);
		this.ReplaceTextBox.Name = "ReplaceTextBox";
		this.ReplaceTextBox.Size = new System.Drawing.Size(360, 20);
		this.ReplaceTextBox.TabIndex = 1;
		this.ReplaceTextBox.Text = "";
		// 
		// ReplaceLabel
		// 
		this.ReplaceLabel.Location = new System.Drawing.Point(0, 40);
		this.ReplaceLabel.Name = "ReplaceLabel";
		this.ReplaceLabel.Size = new System.Drawing.Size(56, 16);
		this.ReplaceLabel.TabIndex = 23;
		this.ReplaceLabel.Text = "Replace:";
		this.ReplaceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// ReplaceButton
		// 
		this.ReplaceButton.Location = new System.Drawing.Point(440, 48);
		this.ReplaceButton.Name = "ReplaceButton";
		this.ReplaceButton.TabIndex = 8;
		this.ReplaceButton.Text = "Replace";
		this.ReplaceButton.Click += new System.EventHandler(this.ReplaceButton_Click);
		// 
		// SearchUpCheckBox
		// 
		this.SearchUpCheckBox.Location = new System.Drawing.Point(67, 160);
		this.SearchUpCheckBox.Name = "SearchUpCheckBox";
		this.SearchUpCheckBox.TabIndex = 6;
		this.SearchUpCheckBox.Text = "Search up";
		// 
		// ReplaceAllButton
		// 
		this.ReplaceAllButton.Location = new System.Drawing.Point(440, 80);
		this.ReplaceAllButton.Name = "ReplaceAllButton";
		this.ReplaceAllButton.TabIndex = 9;
		this.ReplaceAllButton.Text = "Replace All";
		this.ReplaceAllButton.Click += new System.EventHandler(this.ReplaceAllButton_Click);
		// 
		// ReplaceWindow
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(528, 192);
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
		this.ReplaceAllButton,
		this.SearchUpCheckBox,
		this.ReplaceButton,
		this.ReplaceTextBox,
		this.FindTextBox,
		this.ReplaceLabel,
		this.HelpButton,
		this.CloseButton,
		this.FindNextButton,
		this.RegularExpressionCheckBox,
		this.MatchWordStartCheckBox,
		this.MatchWholeWordCheckBox,
		this.MatchCaseCheckBox,
		this.FindLabel});
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		this.KeyPreview = true;
		this.Name = "ReplaceWindow";
		this.Text = "Replace";
		this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ReplaceWindow_KeyDown);
		this.Closing += new System.ComponentModel.CancelEventHandler(this.ReplaceWindow_Closing);
		this.ResumeLayout(false);

	}
	#endregion

	private void ReplaceWindow_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		// KeyPreview is on, so Escape reaches this handler and closes the window even while a text
		// box or button has focus.
		if ( e.KeyCode == Keys.Escape ) 
		{
			Close() ;		
			e.Handled = true ;
		}
	}

	/// <summary>
	/// Runs on each close request, whether it comes from Escape, the Close button or the title bar,
	/// so the parent learns the window is going away.
	/// </summary>
	private void ReplaceWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
	{
		((Form1)ParentWindow).Replace_Window_Closed() ;
	}

	private void FindNextButton_Click(object sender, System.EventArgs e)
	{
		((Form1) ParentWindow).Replace_Window_Find_Next(FindText, FindFlags, SearchUp) ;
	}

	private void ReplaceButton_Click(object sender, System.EventArgs e)
	{
		((Form1) ParentWindow).Replace_Window_Replace(FindText, ReplaceText, FindFlags, SearchUp) ;		
	}

	/// <summary>
	/// Keeps the Search up box unusable while regex mode is on, which mirrors the SearchUp property
	/// ignoring it.
	/// </summary>
	private void RegularExpressionCheckBox_CheckedChanged(object sender, System.EventArgs e)
	{
		if(RegularExpressionCheckBox.Checked )
			SearchUpCheckBox.Enabled = false ;
		else 
			SearchUpCheckBox.Enabled = true ;
	}

	private void CloseButton_Click(object sender, System.EventArgs e)
	{
		Close() ;
	}

	/// <summary>
	/// Replace All takes no direction; only the text and flags are passed.
	/// </summary>
	private void ReplaceAllButton_Click(object sender, System.EventArgs e)
	{
		((Form1) ParentWindow).Replace_Window_Replace_All(FindText, ReplaceText, FindFlags) ;
	}

	private void HelpButton_Click(object sender, System.EventArgs e)
	{
		System.Diagnostics.Process.Start( "http://wiki.example/bin/view/Main/LuaDebuggerFindWindow") ;
	}
}
}
