/*
 * Lets the user pick one Lua file from a given list of paths by typing part of its name. The
 * constructor derives a bare file name for each path into LuaFiles, kept index-aligned with
 * LuaPaths, and then fills the list view. Each text change refilters the list. Enter, double-click
 * or OK store the chosen full path in FileName and set DialogResult to OK, and the caller reads
 * the path through SelectedFileName. Escape or Cancel leave FileName empty.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized ;

namespace LuaDebuggerNET
{
public class SmartOpenWindow : System.Windows.Forms.Form
{
	/// <summary>
	/// Parallel to LuaPaths: entry i is the name part of path i. It is used for filtering, while
	/// the full path is the value shown and returned.
	/// </summary>
	StringCollection	LuaFiles ;
	StringCollection	LuaPaths ;
	String				FileName ;

	private System.Windows.Forms.ListView		FileListView;
	private System.Windows.Forms.Button			OkButton;
	private System.Windows.Forms.Button			CancelButton;
	private System.Windows.Forms.TextBox		FilenameTextBox;
	private System.Windows.Forms.ColumnHeader	NameColumn;
	private System.Windows.Forms.ColumnHeader	PathHeader;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	public SmartOpenWindow(StringCollection paths )
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();

		LuaPaths = paths ;
		LuaFiles = new StringCollection();
		// Scans back from the last character to the nearest slash or backslash. For
		// "scripts/main.lua" (length 16), start stops at 7 and the substring is 8 characters,
		// "main.lua".
		for ( int path = 0 ; path < LuaPaths.Count ; ++path )
		{
			int length = LuaPaths[path].Length ;
			int start = length - 1 ;
			if ( start > 0 ) 
			{
				while ( LuaPaths[path][start] != '\\' && LuaPaths[path][start] != '/' ) 
				{
					if ( --start <= 0 ) 
					{
						break ;
					}
				}
			}
			String Node = LuaPaths[path].Substring( start + 1, length - start - 1 ) ;
			LuaFiles.Add( Node ) ;
		}
		// Needs InitializeComponent to have run first, since it reads the text box and fills the
		// list view.
		Update_File_List();
		FileName = "";
	}

	public String SelectedFileName 
	{
		get
		{
			return FileName ;
		}
	}
	public String SearchString 
	{
		get
		{
			return FilenameTextBox.Text ;
		}
		set
		{
			FilenameTextBox.Text = value ;
		}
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

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.FileListView = new System.Windows.Forms.ListView();
		this.NameColumn = new System.Windows.Forms.ColumnHeader();
		this.PathHeader = new System.Windows.Forms.ColumnHeader();
		this.OkButton = new System.Windows.Forms.Button();
		this.CancelButton = new System.Windows.Forms.Button();
		this.FilenameTextBox = new System.Windows.Forms.TextBox();
		this.SuspendLayout();
		// 
		// FileListView
		// 
		this.FileListView.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right);
		this.FileListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.NameColumn,
																					   this.PathHeader});
		this.FileListView.FullRowSelect = true;
		this.FileListView.GridLines = true;
		this.FileListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.FileListView.HideSelection = false;
		this.FileListView.Location = new System.Drawing.Point(0, 0);
		this.FileListView.MultiSelect = false;
		this.FileListView.Name = "FileListView";
		this.FileListView.Size = new System.Drawing.Size(656, 296);
		this.FileListView.TabIndex = 1;
		this.FileListView.UseCompatibleStateImageBehavior = false;
		this.FileListView.View = System.Windows.Forms.View.Details;
		this.FileListView.DoubleClick += new System.EventHandler(this.FileListView_DoubleClick);
		this.FileListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FileListView_KeyDown);
		// 
		// NameColumn
		// 
		this.NameColumn.Text = "Name";
		this.NameColumn.Width = 153;
		// 
		// PathHeader
		// 
		this.PathHeader.Text = "Path";
		this.PathHeader.Width = 496;
		// 
		// OkButton
		// 
		this.OkButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.OkButton.Location = new System.Drawing.Point(576, 304);
		this.OkButton.Name = "OkButton";
		this.OkButton.Size = new System.Drawing.Size(75, 23);
		this.OkButton.TabIndex = 2;
		this.OkButton.TabStop = false;
		this.OkButton.Text = "OK";
		this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
		// 
		// CancelButton
		// 
		this.CancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.CancelButton.Location = new System.Drawing.Point(576, 336);
		this.CancelButton.Name = "CancelButton";
		this.CancelButton.Size = new System.Drawing.Size(75, 23);
		this.CancelButton.TabIndex = 3;
		this.CancelButton.TabStop = false;
		this.CancelButton.Text = "Cancel";
		// 
		// FilenameTextBox
		// 
		this.FilenameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right);
		this.FilenameTextBox.Location = new System.Drawing.Point(8, 320);
		this.FilenameTextBox.Name = "FilenameTextBox";
		this.FilenameTextBox.Size = new System.Drawing.Size(552, 20);
		this.FilenameTextBox.TabIndex = 0;
		this.FilenameTextBox.TextChanged += new System.EventHandler(this.FilenameTextBox_TextChanged);
		this.FilenameTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FilenameTextBox_KeyDown);
		// 
		// SmartOpenWindow
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(656, 366);
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
																	  this.FilenameTextBox,
																	  this.CancelButton,
																	  this.OkButton,
																	  this.FileListView});
		this.KeyPreview = true;
		this.Name = "SmartOpenWindow";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Open Lua File";
		this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SmartOpenWindow_KeyDown);
		this.ResumeLayout(false);
		this.PerformLayout();

	}
	#endregion
	private void Update_File_List()
	{
		FileListView.BeginUpdate();
		FileListView.Items.Clear();
		String ss = FilenameTextBox.Text.ToLower();

		for ( int i = 0 ; i < LuaFiles.Count ; ++i ) 
		{
			// Case-insensitive substring match on the name only. An empty filter matches every
			// file because IndexOf of an empty string returns 0.
			if ( LuaFiles[i].ToLower().IndexOf( ss ) != -1 ) 
			{
				ListViewItem lvitem = new ListViewItem( LuaFiles[i] ) ;
				// The full path goes in column 1, which Return_Selected_Item reads back.
				lvitem.SubItems.Add( LuaPaths[i] ) ;
				FileListView.Items.Add( lvitem ) ;
			}
		}
		FileListView.EndUpdate();
	}

	/// <summary>
	/// With nothing selected, the top row is taken, so Enter alone opens the first match. An empty
	/// list does nothing and the dialog stays open.
	/// </summary>
	private void Return_Selected_Item()
	{		
		if ( FileListView.Items.Count != 0 ) 
		{
			if(FileListView.SelectedIndices.Count > 0)
			{
				FileName = FileListView.SelectedItems[0].SubItems[1].Text ;
			}
			else
			{
				FileName = FileListView.Items[0].SubItems[1].Text ;
			}
			// Setting DialogResult closes the form when it was shown with ShowDialog.
			DialogResult = DialogResult.OK ;
		}
	}

//***********************************************************************************
//  Events
//***********************************************************************************
	private void FilenameTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		switch ( e.KeyCode ) 
		{
			case Keys.Return :
				Return_Selected_Item() ;
				e.Handled = true ;
				break ;
			case Keys.Escape :
				DialogResult = DialogResult.Cancel ;
				e.Handled = true ;
				break ;
		}
	}

	private void FilenameTextBox_TextChanged(object sender, System.EventArgs e)
	{
		Update_File_List() ;
	}
	
	private void FileListView_DoubleClick(object sender, System.EventArgs e)
	{
		Return_Selected_Item() ;
	}

	private void FileListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		switch ( e.KeyCode ) 
		{
			case Keys.Return :
				Return_Selected_Item() ;
				e.Handled = true ;
				break ;
			case Keys.Escape :
				DialogResult = DialogResult.Cancel ;
				e.Handled = true ;
				break ;
		}
	}

	/// <summary>
	/// Because KeyPreview is on, this handler sees every key before the focused control. Navigation
	/// keys move focus to the list, and any other key returns focus to the text box so typing keeps
	/// refining the filter.
	/// </summary>
	private void SmartOpenWindow_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{		
		switch ( e.KeyCode ) 
		{
			default :
				FilenameTextBox.Focus(); 
				break ;
			
			case Keys.Up		: 
			case Keys.Down		:
			case Keys.Prior		: // page up
			case Keys.Next		:   // page down
				FileListView.Focus();
				break ;
		}
	}

	private void OkButton_Click(object sender, System.EventArgs e)
	{
		Return_Selected_Item();
	}
}
}
