/*
 * Runs a GUI scene editor as an MDI main window that holds at most one SceneEditWindow at a time
 * in ActiveScene. Around it sit a tabbed side panel (tool buttons, a component library, a checkbox
 * tree that mirrors the scene, a properties page) and a timeline panel along the bottom. Tool
 * buttons install a tool object on the scene. Tree selection goes to the scene through
 * Add_Selected and Remove_Selected, and the scene's SelectionChanged event comes back through
 * Child_SelectionChanged to rebuild the properties page and resync the tree. New, open and revert
 * each build a fresh scene window with the same event wiring, and Child_Closed resets all
 * scene-dependent UI. Recently opened paths are kept in a five-line settings file next to the
 * working directory.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;

using ZenvoTia;
using ZenvoTia.PGRender;
using ZenvoTia.GUI;

namespace GUIEditor
{
	/// <summary>
	/// Main editor window, started by Main. It owns the single active scene window and every side
	/// panel that reflects it.
	/// </summary>
	public class GUIEditorForm : System.Windows.Forms.Form
	{
		#region User Interface
		#region variables
		/// <summary>
		/// Holds the recent-file list. The array length set in the constructor caps how many paths
		/// are read at startup and kept by Record_Opened_File.
		/// </summary>
		[Serializable()]
		class EditorConfig
		{
			public EditorConfig()
			{
				// Five slots. Slots not filled from the settings file stay null, and
				// Build_Recent_Files_Menu skips null and empty entries.
				MostRecentlyOpened = new string[5];
			}
			public string[] MostRecentlyOpened;
		}

		private System.Windows.Forms.MainMenu MainMenu;
		private System.Windows.Forms.TabControl ControlTabs;
		private System.Windows.Forms.TabPage ToolsPage;
		private System.Windows.Forms.TabPage LibraryPage;
		private System.Windows.Forms.TabPage TreePage;
		private System.Windows.Forms.TabPage PropertiesPage;
		private System.Windows.Forms.Panel TimelinePanel;
		private MultiSelectTreeView SceneTree;
		private System.Windows.Forms.ListView LibraryList;
		private System.Windows.Forms.RadioButton SelectToolButton;
		private System.Windows.Forms.MenuItem FileMenu;
		private System.Windows.Forms.MenuItem FileNewItem;
		private System.Windows.Forms.MenuItem FileOpenItem;
		private System.Windows.Forms.MenuItem FileSaveItem;
		private System.Windows.Forms.MenuItem FileSaveAsItem;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.RadioButton QuadToolButton;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.OpenFileDialog OpenSceneDialog;
		private System.Windows.Forms.MenuItem FileCloseItem;
		private System.Windows.Forms.RadioButton ScriptableToolButton;
		private System.Windows.Forms.RadioButton TextToolButton;
		private System.Windows.Forms.RadioButton SnapToolButton;
		private System.Windows.Forms.RadioButton LinkToolButton;
		private System.Windows.Forms.RadioButton LineToolButton;
		private System.Windows.Forms.RadioButton ButtonToolButton;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem FileFontsItem;
		private System.Windows.Forms.ImageList LibraryImages;
		private System.Windows.Forms.MenuItem FileImportItem;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.RadioButton MovieToolButton;
		private System.Windows.Forms.RadioButton ModelToolButton;
		private System.Windows.Forms.RadioButton ClockToolButton;
		private System.Windows.Forms.RadioButton DelegatedRenderableToolButton;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem RecentFilesItem;
		private System.Windows.Forms.RadioButton ProgressBarToolButton;
		private System.Windows.Forms.RadioButton FrameToolButton;
		private System.Windows.Forms.RadioButton EditBoxToolButton;
		private System.Windows.Forms.RadioButton SliderBarToolButton;
		private System.Windows.Forms.RadioButton ListBoxToolButton;
		private System.Windows.Forms.RadioButton ComboBoxToolButton;
		private System.Windows.Forms.ToolTip ToolPanelToolTips;
		private System.Windows.Forms.ContextMenu SceneTreeMenu;
		private System.Windows.Forms.MenuItem TreeRenameItem;
		private System.Windows.Forms.MenuItem TreeHideAll;
		private System.Windows.Forms.MenuItem TreeShowAllItem;
		private System.Windows.Forms.MenuItem LanguageItem;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem RevertToItem;
		private System.Windows.Forms.MenuItem RevertLastItem;
		private System.Windows.Forms.MenuItem ClearRevisionsItem;
		private System.Windows.Forms.RadioButton ZoomToolButton;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The one open scene, or null when none is open. Nearly every handler checks it for null
		/// first, and Child_Closed sets it back to null.
		/// </summary>
		private SceneEditWindow ActiveScene = null;
		/// <summary>
		/// Component shown on the properties page. Update_Properties_Tab compares it by reference
		/// with the new target and only rebuilds the page when it changes.
		/// </summary>
		private ComponentClass PropertiesTarget = null;
		/// <summary>
		/// Recreated on every properties rebuild. Its AnimationBar is placed in TimelinePanel, and
		/// Clear_Properties_Page disposes it and sets it to null.
		/// </summary>
		private AnimationPropertiesPanel AnimationPanel = null;

		/// <summary>
		/// Set by the constructor, so the most recently constructed form is the one EditorInstance
		/// returns.
		/// </summary>
		private static GUIEditorForm EditorInstanceInternal = null;

		/// <summary>
		/// Set only by Revert_Scene_To so that Child_Closed skips the save prompt for that one
		/// close. Child_Closed resets it afterwards.
		/// </summary>
		private bool HardClose = false;
		private bool ValidDropPoint = false;
		private EditorConfig Config = null;
		#endregion

		#region constructor/destructor
		/// <summary>
		/// InitializeComponent must run first, because the recent-files and language menus filled
		/// in below are created there.
		/// </summary>
		public GUIEditorForm()
		{
			InitializeComponent();

			EditorInstanceInternal = this;

			try
			{
				// A fresh config exists before the read, so a missing file just leaves all five
				// slots null. Only FileNotFoundException is caught here, and other I/O errors
				// propagate out of the constructor.
				Config = new EditorConfig();
				// Relative path, so the file is looked up in the current working directory, the
				// same place Record_Opened_File writes it.
				string[] lines = File.ReadAllLines("GUIEditorSettings.buc");
				// Copies at most as many lines as there are slots. For example, a three-line file
				// fills slots 0 to 2 and leaves 3 and 4 null, and a seven-line file has its last
				// two lines ignored.
				for (int i = 0; i < lines.Length && i < Config.MostRecentlyOpened.Length; ++i)
				{
					Config.MostRecentlyOpened[i] = lines[i];
				}
			}
			catch (FileNotFoundException)
			{
				Config = new EditorConfig();
			}
			Build_Recent_Files_Menu();

			// Populate the language menu
			foreach (string lang in LocalizationClass.Languages)
			{
				// Each language becomes a radio-style item. All of them share
				// LanguageSubItem_Clicked, which tells them apart by Text.
				MenuItem item = new MenuItem(lang);
				item.RadioCheck = true;
				item.Click += new EventHandler(LanguageSubItem_Clicked);
				LanguageItem.MenuItems.Add(item);
				// Pre-checks the item that matches the default language set right after this loop,
				// so menu and state agree at startup.
				if (lang == "ENGLISH")
				{
					item.Checked = true;
				}
			}
			// Set english by default
			LocalizationClass.CurrentLanguage = "ENGLISH";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The current language is cleared only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				LocalizationClass.CurrentLanguage = null;
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		

		/// <summary>
		/// Builds every control and wires its handlers. The order of items added to FileMenu
		/// matters beyond layout, because Sync_Merged_File_Menu copies Enabled state by index into
		/// the scene's merged copy of this menu.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GUIEditorForm));
			this.MainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.FileMenu = new System.Windows.Forms.MenuItem();
			this.FileNewItem = new System.Windows.Forms.MenuItem();
			this.FileOpenItem = new System.Windows.Forms.MenuItem();
			this.FileCloseItem = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.FileImportItem = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.FileSaveItem = new System.Windows.Forms.MenuItem();
			this.FileSaveAsItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.FileFontsItem = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.RevertToItem = new System.Windows.Forms.MenuItem();
			this.RevertLastItem = new System.Windows.Forms.MenuItem();
			this.ClearRevisionsItem = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.RecentFilesItem = new System.Windows.Forms.MenuItem();
			this.LanguageItem = new System.Windows.Forms.MenuItem();
			this.ControlTabs = new System.Windows.Forms.TabControl();
			this.ToolsPage = new System.Windows.Forms.TabPage();
			this.ZoomToolButton = new System.Windows.Forms.RadioButton();
			this.ComboBoxToolButton = new System.Windows.Forms.RadioButton();
			this.ListBoxToolButton = new System.Windows.Forms.RadioButton();
			this.SliderBarToolButton = new System.Windows.Forms.RadioButton();
			this.EditBoxToolButton = new System.Windows.Forms.RadioButton();
			this.FrameToolButton = new System.Windows.Forms.RadioButton();
			this.ProgressBarToolButton = new System.Windows.Forms.RadioButton();
			this.DelegatedRenderableToolButton = new System.Windows.Forms.RadioButton();
			this.ClockToolButton = new System.Windows.Forms.RadioButton();
			this.ModelToolButton = new System.Windows.Forms.RadioButton();
			this.MovieToolButton = new System.Windows.Forms.RadioButton();
			this.ButtonToolButton = new System.Windows.Forms.RadioButton();
			this.LineToolButton = new System.Windows.Forms.RadioButton();
			this.LinkToolButton = new System.Windows.Forms.RadioButton();
			this.SnapToolButton = new System.Windows.Forms.RadioButton();
			this.TextToolButton = new System.Windows.Forms.RadioButton();
			this.ScriptableToolButton = new System.Windows.Forms.RadioButton();
			this.QuadToolButton = new System.Windows.Forms.RadioButton();
			this.SelectToolButton = new System.Windows.Forms.RadioButton();
			this.LibraryPage = new System.Windows.Forms.TabPage();
			this.LibraryList = new System.Windows.Forms.ListView();
			this.LibraryImages = new System.Windows.Forms.ImageList(this.components);
			this.TreePage = new System.Windows.Forms.TabPage();
			this.SceneTree = new MultiSelectTreeView(this.components);
			this.PropertiesPage = new System.Windows.Forms.TabPage();
			this.TimelinePanel = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.OpenSceneDialog = new System.Windows.Forms.OpenFileDialog();
			this.ToolPanelToolTips = new System.Windows.Forms.ToolTip(this.components);
			this.SceneTreeMenu = new System.Windows.Forms.ContextMenu();
			this.TreeRenameItem = new System.Windows.Forms.MenuItem();
			this.TreeHideAll = new System.Windows.Forms.MenuItem();
			this.TreeShowAllItem = new System.Windows.Forms.MenuItem();
			this.ControlTabs.SuspendLayout();
			this.ToolsPage.SuspendLayout();
			this.LibraryPage.SuspendLayout();
			this.TreePage.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainMenu
			// 
			this.MainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.FileMenu,
																					 this.LanguageItem});
			// 
			// FileMenu
			// 
			this.FileMenu.Index = 0;
			this.FileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.FileNewItem,
																					 this.FileOpenItem,
																					 this.FileCloseItem,
																					 this.menuItem1,
																					 this.FileImportItem,
																					 this.menuItem6,
																					 this.FileSaveItem,
																					 this.FileSaveAsItem,
																					 this.menuItem2,
																					 this.FileFontsItem,
																					 this.menuItem4,
																					 this.RevertToItem,
																					 this.RevertLastItem,
																					 this.ClearRevisionsItem,
																					 this.menuItem3,
																					 this.RecentFilesItem});
			this.FileMenu.Text = "File";
			// 
			// FileNewItem
			// 
			this.FileNewItem.Index = 0;
			this.FileNewItem.Text = "New";
			this.FileNewItem.Click += new System.EventHandler(this.FileNewItem_Click);
			// 
			// FileOpenItem
			// 
			this.FileOpenItem.Index = 1;
			this.FileOpenItem.Text = "Open...";
			this.FileOpenItem.Click += new System.EventHandler(this.FileOpenItem_Click);
			// 
			// FileCloseItem
			// 
			this.FileCloseItem.Index = 2;
			this.FileCloseItem.Text = "Close";
			this.FileCloseItem.Click += new System.EventHandler(this.FileCloseItem_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 3;
			this.menuItem1.Text = "-";
			// 
			// FileImportItem
			// 
			this.FileImportItem.Index = 4;
			this.FileImportItem.Text = "Import...";
			this.FileImportItem.Click += new System.EventHandler(this.FileImportItem_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 5;
			this.menuItem6.Text = "-";
			// 
			// FileSaveItem
			// 
			this.FileSaveItem.Index = 6;
			this.FileSaveItem.Text = "Save";
			this.FileSaveItem.Click += new System.EventHandler(this.FileSaveItem_Click);
			// 
			// FileSaveAsItem
			// 
			this.FileSaveAsItem.Index = 7;
			this.FileSaveAsItem.Text = "Save As...";
			this.FileSaveAsItem.Click += new System.EventHandler(this.FileSaveAsItem_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 8;
			this.menuItem2.Text = "-";
			// 
			// FileFontsItem
			// 
			this.FileFontsItem.Index = 9;
			this.FileFontsItem.Text = "Fonts...";
			this.FileFontsItem.Click += new System.EventHandler(this.FileFontsItem_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 10;
			this.menuItem4.Text = "-";
			// 
			// RevertToItem
			// 
			this.RevertToItem.Enabled = false;
			this.RevertToItem.Index = 11;
			this.RevertToItem.Text = "Revert To...";
			this.RevertToItem.Click += new System.EventHandler(this.RevertToItem_Click);
			// 
			// RevertLastItem
			// 
			this.RevertLastItem.Enabled = false;
			this.RevertLastItem.Index = 12;
			this.RevertLastItem.Text = "Revert Last";
			this.RevertLastItem.Click += new System.EventHandler(this.RevertLastItem_Click);
			// 
			// ClearRevisionsItem
			// 
			this.ClearRevisionsItem.Enabled = false;
			this.ClearRevisionsItem.Index = 13;
			this.ClearRevisionsItem.Text = "Clear Revisions";
			this.ClearRevisionsItem.Click += new System.EventHandler(this.ClearRevisionsItem_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 14;
			this.menuItem3.Text = "-";
			// 
			// RecentFilesItem
			// 
			this.RecentFilesItem.Index = 15;
			this.RecentFilesItem.Text = "Recent Files";
			// 
			// LanguageItem
			// 
			this.LanguageItem.Index = 1;
			this.LanguageItem.Text = "Language";
			// 
			// ControlTabs
			// 
			this.ControlTabs.AllowDrop = true;
			this.ControlTabs.Controls.Add(this.ToolsPage);
			this.ControlTabs.Controls.Add(this.LibraryPage);
			this.ControlTabs.Controls.Add(this.TreePage);
			this.ControlTabs.Controls.Add(this.PropertiesPage);
			this.ControlTabs.Dock = System.Windows.Forms.DockStyle.Left;
			this.ControlTabs.Location = new System.Drawing.Point(0, 0);
			this.ControlTabs.Name = "ControlTabs";
			this.ControlTabs.SelectedIndex = 0;
			this.ControlTabs.Size = new System.Drawing.Size(208, 420);
			this.ControlTabs.TabIndex = 0;
			this.ControlTabs.DragOver += new System.Windows.Forms.DragEventHandler(this.ControlTabs_DragOver);
			this.ControlTabs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ControlTabs_MouseDown);
			this.ControlTabs.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlTabs_DragDrop);
			this.ControlTabs.SelectedIndexChanged += new System.EventHandler(this.ControlTabs_SelectedIndexChanged);
			// 
			// ToolsPage
			// 
			this.ToolsPage.AutoScroll = true;
			this.ToolsPage.Controls.Add(this.ZoomToolButton);
			this.ToolsPage.Controls.Add(this.ComboBoxToolButton);
			this.ToolsPage.Controls.Add(this.ListBoxToolButton);
			this.ToolsPage.Controls.Add(this.SliderBarToolButton);
			this.ToolsPage.Controls.Add(this.EditBoxToolButton);
			this.ToolsPage.Controls.Add(this.FrameToolButton);
			this.ToolsPage.Controls.Add(this.ProgressBarToolButton);
			this.ToolsPage.Controls.Add(this.DelegatedRenderableToolButton);
			this.ToolsPage.Controls.Add(this.ClockToolButton);
			this.ToolsPage.Controls.Add(this.ModelToolButton);
			this.ToolsPage.Controls.Add(this.MovieToolButton);
			this.ToolsPage.Controls.Add(this.ButtonToolButton);
			this.ToolsPage.Controls.Add(this.LineToolButton);
			this.ToolsPage.Controls.Add(this.LinkToolButton);
			this.ToolsPage.Controls.Add(this.SnapToolButton);
			this.ToolsPage.Controls.Add(this.TextToolButton);
			this.ToolsPage.Controls.Add(this.ScriptableToolButton);
			this.ToolsPage.Controls.Add(this.QuadToolButton);
			this.ToolsPage.Controls.Add(this.SelectToolButton);
			this.ToolsPage.Location = new System.Drawing.Point(4, 22);
			this.ToolsPage.Name = "ToolsPage";
			this.ToolsPage.Size = new System.Drawing.Size(200, 394);
			this.ToolsPage.TabIndex = 0;
			this.ToolsPage.Text = "Tools";
			this.ToolsPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TabPage_MouseDown);
			// 
			// ZoomToolButton
			// 
			this.ZoomToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.ZoomToolButton.Location = new System.Drawing.Point(8, 528);
			this.ZoomToolButton.Name = "ZoomToolButton";
			this.ZoomToolButton.Size = new System.Drawing.Size(184, 24);
			this.ZoomToolButton.TabIndex = 18;
			this.ZoomToolButton.Text = "Zoom Tool";
			this.ZoomToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.ZoomToolButton, "Make the currently selected object a child of the target object.");
			this.ZoomToolButton.CheckedChanged += new System.EventHandler(this.ZoomToolButton_CheckedChanged);
			// 
			// ComboBoxToolButton
			// 
			this.ComboBoxToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.ComboBoxToolButton.Location = new System.Drawing.Point(8, 240);
			this.ComboBoxToolButton.Name = "ComboBoxToolButton";
			this.ComboBoxToolButton.Size = new System.Drawing.Size(184, 24);
			this.ComboBoxToolButton.TabIndex = 17;
			this.ComboBoxToolButton.Text = "Combo Box Tool";
			this.ComboBoxToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.ComboBoxToolButton, "Draw a dropdown-style combo box");
			this.ComboBoxToolButton.CheckedChanged += new System.EventHandler(this.ComboBoxToolButton_CheckedChanged);
			// 
			// ListBoxToolButton
			// 
			this.ListBoxToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.ListBoxToolButton.Location = new System.Drawing.Point(8, 216);
			this.ListBoxToolButton.Name = "ListBoxToolButton";
			this.ListBoxToolButton.Size = new System.Drawing.Size(184, 24);
			this.ListBoxToolButton.TabIndex = 16;
			this.ListBoxToolButton.Text = "List Box Tool";
			this.ListBoxToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.ListBoxToolButton, "Draw a list box");
			this.ListBoxToolButton.CheckedChanged += new System.EventHandler(this.ListBoxToolButton_CheckedChanged);
			// 
			// SliderBarToolButton
			// 
			this.SliderBarToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.SliderBarToolButton.Location = new System.Drawing.Point(8, 192);
			this.SliderBarToolButton.Name = "SliderBarToolButton";
			this.SliderBarToolButton.Size = new System.Drawing.Size(184, 24);
			this.SliderBarToolButton.TabIndex = 15;
			this.SliderBarToolButton.Text = "Slider Bar Tool";
			this.SliderBarToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.SliderBarToolButton, "Draw a slider bar");
			this.SliderBarToolButton.CheckedChanged += new System.EventHandler(this.SliderBarToolButton_CheckedChanged);
			// 
			// EditBoxToolButton
			// 
			this.EditBoxToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.EditBoxToolButton.Location = new System.Drawing.Point(8, 168);
			this.EditBoxToolButton.Name = "EditBoxToolButton";
			this.EditBoxToolButton.Size = new System.Drawing.Size(184, 24);
			this.EditBoxToolButton.TabIndex = 14;
			this.EditBoxToolButton.Text = "Edit Box Tool";
			this.EditBoxToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.EditBoxToolButton, "Draw a text input box");
			this.EditBoxToolButton.CheckedChanged += new System.EventHandler(this.EditBoxToolButton_CheckedChanged);
			// 
			// FrameToolButton
			// 
			this.FrameToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.FrameToolButton.Location = new System.Drawing.Point(8, 144);
			this.FrameToolButton.Name = "FrameToolButton";
			this.FrameToolButton.Size = new System.Drawing.Size(184, 24);
			this.FrameToolButton.TabIndex = 13;
			this.FrameToolButton.Text = "Frame Tool";
			this.FrameToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.FrameToolButton, "Draw a tiled frame");
			this.FrameToolButton.CheckedChanged += new System.EventHandler(this.FrameToolButton_CheckedChanged);
			// 
			// ProgressBarToolButton
			// 
			this.ProgressBarToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.ProgressBarToolButton.Location = new System.Drawing.Point(8, 120);
			this.ProgressBarToolButton.Name = "ProgressBarToolButton";
			this.ProgressBarToolButton.Size = new System.Drawing.Size(184, 24);
			this.ProgressBarToolButton.TabIndex = 12;
			this.ProgressBarToolButton.Text = "Progress Bar Tool";
			this.ProgressBarToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.ProgressBarToolButton, "Draw a vertical or horizontal bar-style progress indicator");
			this.ProgressBarToolButton.CheckedChanged += new System.EventHandler(this.ProgressBarToolButton_CheckedChanged);
			// 
			// DelegatedRenderableToolButton
			// 
			this.DelegatedRenderableToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.DelegatedRenderableToolButton.Location = new System.Drawing.Point(8, 408);
			this.DelegatedRenderableToolButton.Name = "DelegatedRenderableToolButton";
			this.DelegatedRenderableToolButton.Size = new System.Drawing.Size(184, 24);
			this.DelegatedRenderableToolButton.TabIndex = 11;
			this.DelegatedRenderableToolButton.Text = "Game Quad Tool";
			this.DelegatedRenderableToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.DelegatedRenderableToolButton, "Draw a quad that can be manipulated by the UI system but is drawn by the game.  P" +
				"rogrammer use only.");
			this.DelegatedRenderableToolButton.CheckedChanged += new System.EventHandler(this.DelegatedRenderableToolButton_CheckedChanged);
			// 
			// ClockToolButton
			// 
			this.ClockToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.ClockToolButton.Location = new System.Drawing.Point(8, 96);
			this.ClockToolButton.Name = "ClockToolButton";
			this.ClockToolButton.Size = new System.Drawing.Size(184, 24);
			this.ClockToolButton.TabIndex = 10;
			this.ClockToolButton.Text = "Clock Tool";
			this.ClockToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.ClockToolButton, "Draw a clock-face-style progress indicator");
			this.ClockToolButton.CheckedChanged += new System.EventHandler(this.ClockToolButton_CheckedChanged);
			// 
			// ModelToolButton
			// 
			this.ModelToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.ModelToolButton.Location = new System.Drawing.Point(8, 384);
			this.ModelToolButton.Name = "ModelToolButton";
			this.ModelToolButton.Size = new System.Drawing.Size(184, 24);
			this.ModelToolButton.TabIndex = 9;
			this.ModelToolButton.Text = "Model Tool";
			this.ModelToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.ModelToolButton, "Draw a viewport that can display an animated alo model");
			this.ModelToolButton.CheckedChanged += new System.EventHandler(this.ModelToolButton_CheckedChanged);
			// 
			// MovieToolButton
			// 
			this.MovieToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.MovieToolButton.Location = new System.Drawing.Point(8, 360);
			this.MovieToolButton.Name = "MovieToolButton";
			this.MovieToolButton.Size = new System.Drawing.Size(184, 24);
			this.MovieToolButton.TabIndex = 8;
			this.MovieToolButton.Text = "Movie Tool";
			this.MovieToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.MovieToolButton, "Draw a quad that can display a Bink movie");
			this.MovieToolButton.CheckedChanged += new System.EventHandler(this.MovieToolButton_CheckedChanged);
			// 
			// ButtonToolButton
			// 
			this.ButtonToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.ButtonToolButton.Location = new System.Drawing.Point(8, 72);
			this.ButtonToolButton.Name = "ButtonToolButton";
			this.ButtonToolButton.Size = new System.Drawing.Size(184, 24);
			this.ButtonToolButton.TabIndex = 7;
			this.ButtonToolButton.Text = "Button Tool";
			this.ButtonToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.ButtonToolButton, "Draw a button (please don\'t)");
			this.ButtonToolButton.CheckedChanged += new System.EventHandler(this.ButtonToolButton_CheckedChanged);
			// 
			// LineToolButton
			// 
			this.LineToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.LineToolButton.Location = new System.Drawing.Point(8, 336);
			this.LineToolButton.Name = "LineToolButton";
			this.LineToolButton.Size = new System.Drawing.Size(184, 24);
			this.LineToolButton.TabIndex = 6;
			this.LineToolButton.Text = "Line Tool";
			this.LineToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.LineToolButton, "Draw a line that isn\'t very good");
			this.LineToolButton.CheckedChanged += new System.EventHandler(this.LineToolButton_CheckedChanged);
			// 
			// LinkToolButton
			// 
			this.LinkToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.LinkToolButton.Location = new System.Drawing.Point(8, 504);
			this.LinkToolButton.Name = "LinkToolButton";
			this.LinkToolButton.Size = new System.Drawing.Size(184, 24);
			this.LinkToolButton.TabIndex = 5;
			this.LinkToolButton.Text = "Link Tool";
			this.LinkToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.LinkToolButton, "Make the currently selected object a child of the target object.");
			this.LinkToolButton.CheckedChanged += new System.EventHandler(this.LinkToolButton_CheckedChanged);
			// 
			// SnapToolButton
			// 
			this.SnapToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.SnapToolButton.Location = new System.Drawing.Point(8, 480);
			this.SnapToolButton.Name = "SnapToolButton";
			this.SnapToolButton.Size = new System.Drawing.Size(184, 24);
			this.SnapToolButton.TabIndex = 4;
			this.SnapToolButton.Text = "Snap Tool";
			this.SnapToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.SnapToolButton, "Snap an edge of the currently selected object to an edge of the target object.");
			this.SnapToolButton.CheckedChanged += new System.EventHandler(this.SnapToolButton_CheckedChanged);
			// 
			// TextToolButton
			// 
			this.TextToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.TextToolButton.Location = new System.Drawing.Point(8, 312);
			this.TextToolButton.Name = "TextToolButton";
			this.TextToolButton.Size = new System.Drawing.Size(184, 24);
			this.TextToolButton.TabIndex = 3;
			this.TextToolButton.Text = "Text Tool";
			this.TextToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.TextToolButton, "Draw an area in which text strings can be displayed");
			this.TextToolButton.CheckedChanged += new System.EventHandler(this.TextToolButton_CheckedChanged);
			// 
			// ScriptableToolButton
			// 
			this.ScriptableToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.ScriptableToolButton.Location = new System.Drawing.Point(8, 288);
			this.ScriptableToolButton.Name = "ScriptableToolButton";
			this.ScriptableToolButton.Size = new System.Drawing.Size(184, 24);
			this.ScriptableToolButton.TabIndex = 2;
			this.ScriptableToolButton.Text = "Scriptable Tool";
			this.ScriptableToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.ScriptableToolButton, "Draw an object that supports state and independent scripting.  It may contain chi" +
				"ld objects.");
			this.ScriptableToolButton.CheckedChanged += new System.EventHandler(this.ScriptableToolButton_CheckedChanged);
			// 
			// QuadToolButton
			// 
			this.QuadToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.QuadToolButton.Location = new System.Drawing.Point(8, 264);
			this.QuadToolButton.Name = "QuadToolButton";
			this.QuadToolButton.Size = new System.Drawing.Size(184, 24);
			this.QuadToolButton.TabIndex = 1;
			this.QuadToolButton.Text = "Quad Tool";
			this.QuadToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.QuadToolButton, "Draw a simple textured quad");
			this.QuadToolButton.CheckedChanged += new System.EventHandler(this.QuadToolButton_CheckedChanged);
			// 
			// SelectToolButton
			// 
			this.SelectToolButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.SelectToolButton.Checked = true;
			this.SelectToolButton.Location = new System.Drawing.Point(8, 24);
			this.SelectToolButton.Name = "SelectToolButton";
			this.SelectToolButton.Size = new System.Drawing.Size(184, 24);
			this.SelectToolButton.TabIndex = 0;
			this.SelectToolButton.TabStop = true;
			this.SelectToolButton.Text = "Selection Tool";
			this.SelectToolButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ToolPanelToolTips.SetToolTip(this.SelectToolButton, "Select and manipulate GUI objects");
			this.SelectToolButton.CheckedChanged += new System.EventHandler(this.SelectToolButton_CheckedChanged);
			// 
			// LibraryPage
			// 
			this.LibraryPage.AutoScroll = true;
			this.LibraryPage.Controls.Add(this.LibraryList);
			this.LibraryPage.Location = new System.Drawing.Point(4, 22);
			this.LibraryPage.Name = "LibraryPage";
			this.LibraryPage.Size = new System.Drawing.Size(200, 394);
			this.LibraryPage.TabIndex = 1;
			this.LibraryPage.Text = "Library";
			this.LibraryPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TabPage_MouseDown);
			// 
			// LibraryList
			// 
			this.LibraryList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LibraryList.HideSelection = false;
			this.LibraryList.LargeImageList = this.LibraryImages;
			this.LibraryList.Location = new System.Drawing.Point(0, 0);
			this.LibraryList.Name = "LibraryList";
			this.LibraryList.Size = new System.Drawing.Size(200, 394);
			this.LibraryList.TabIndex = 0;
			this.LibraryList.UseCompatibleStateImageBehavior = false;
			this.LibraryList.SelectedIndexChanged += new System.EventHandler(this.LibraryList_SelectedIndexChanged);
			this.LibraryList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LibraryList_KeyDown);
			// 
			// LibraryImages
			// 
			this.LibraryImages.Images.Add(new System.Drawing.Bitmap(16, 16));
			this.LibraryImages.TransparentColor = System.Drawing.Color.Transparent;
			this.LibraryImages.Images.SetKeyName(0, "");
			// 
			// TreePage
			// 
			this.TreePage.AutoScroll = true;
			this.TreePage.Controls.Add(this.SceneTree);
			this.TreePage.Location = new System.Drawing.Point(4, 22);
			this.TreePage.Name = "TreePage";
			this.TreePage.Size = new System.Drawing.Size(200, 394);
			this.TreePage.TabIndex = 2;
			this.TreePage.Text = "TreeView";
			this.TreePage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TabPage_MouseDown);
			// 
			// SceneTree
			// 
			this.SceneTree.AllowDrop = true;
			this.SceneTree.CheckBoxes = true;
			this.SceneTree.Cursor = System.Windows.Forms.Cursors.Default;
			this.SceneTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SceneTree.Location = new System.Drawing.Point(0, 0);
			this.SceneTree.Name = "SceneTree";
			this.SceneTree.Size = new System.Drawing.Size(200, 394);
			this.SceneTree.SuspendMultiSelectEvents = false;
			this.SceneTree.TabIndex = 0;
			this.SceneTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.SceneTree_AfterCheck);
			this.SceneTree.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.SceneTree_AfterCollapse);
			this.SceneTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.SceneTree_DragDrop);
			this.SceneTree.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.SceneTree_BeforeCheck);
			this.SceneTree.DragOver += new System.Windows.Forms.DragEventHandler(this.SceneTree_DragOver);
			this.SceneTree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.SceneTree_AfterLabelEdit);
			this.SceneTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.SceneTree_AfterSelect);
			this.SceneTree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SceneTree_MouseUp);
			this.SceneTree.BeforeMultiSelect += new MultiSelectTreeViewEventHandler(this.SceneTree_BeforeMultiSelect);
			this.SceneTree.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SceneTree_KeyUp);
			this.SceneTree.AfterMultiSelect += new MultiSelectTreeViewEventHandler(this.SceneTree_AfterMultiSelect);
			this.SceneTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SceneTree_KeyDown);
			this.SceneTree.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.SceneTree_AfterExpand);
			this.SceneTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.SceneTree_ItemDrag);
			// 
			// PropertiesPage
			// 
			this.PropertiesPage.AutoScroll = true;
			this.PropertiesPage.Location = new System.Drawing.Point(4, 22);
			this.PropertiesPage.Name = "PropertiesPage";
			this.PropertiesPage.Size = new System.Drawing.Size(200, 394);
			this.PropertiesPage.TabIndex = 3;
			this.PropertiesPage.Text = "Properties";
			this.PropertiesPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TabPage_MouseDown);
			// 
			// TimelinePanel
			// 
			this.TimelinePanel.BackColor = System.Drawing.SystemColors.Control;
			this.TimelinePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.TimelinePanel.Location = new System.Drawing.Point(208, 372);
			this.TimelinePanel.Name = "TimelinePanel";
			this.TimelinePanel.Size = new System.Drawing.Size(568, 48);
			this.TimelinePanel.TabIndex = 1;
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.SystemColors.Control;
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(208, 371);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(568, 1);
			this.splitter1.TabIndex = 6;
			this.splitter1.TabStop = false;
			// 
			// OpenSceneDialog
			// 
			this.OpenSceneDialog.Filter = "Soldalio GUI files|*.bui";
			this.OpenSceneDialog.InitialDirectory = ".\\Data\\GUI";
			this.OpenSceneDialog.RestoreDirectory = true;
			// 
			// ToolPanelToolTips
			// 
			this.ToolPanelToolTips.AutoPopDelay = 10000;
			this.ToolPanelToolTips.InitialDelay = 500;
			this.ToolPanelToolTips.ReshowDelay = 100;
			// 
			// SceneTreeMenu
			// 
			this.SceneTreeMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.TreeRenameItem,
																						  this.TreeHideAll,
																						  this.TreeShowAllItem});
			// 
			// TreeRenameItem
			// 
			this.TreeRenameItem.Index = 0;
			this.TreeRenameItem.Text = "Rename";
			this.TreeRenameItem.Click += new System.EventHandler(this.TreeRenameItem_Click);
			// 
			// TreeHideAll
			// 
			this.TreeHideAll.Index = 1;
			this.TreeHideAll.Text = "Hide all children";
			this.TreeHideAll.Click += new System.EventHandler(this.TreeHideAll_Click);
			// 
			// TreeShowAllItem
			// 
			this.TreeShowAllItem.Index = 2;
			this.TreeShowAllItem.Text = "Show all children";
			this.TreeShowAllItem.Click += new System.EventHandler(this.TreeShowAllItem_Click);
			// 
			// GUIEditorForm
			// 
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.ClientSize = new System.Drawing.Size(776, 420);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.TimelinePanel);
			this.Controls.Add(this.ControlTabs);
			this.Icon = System.Drawing.Icon.FromHandle(new System.Drawing.Bitmap(16, 16).GetHicon());
			this.IsMdiContainer = true;
			this.Menu = this.MainMenu;
			this.Name = "GUIEditorForm";
			this.Text = "Soldalio GUI Editor";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.GUIEditorForm_DragDrop);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.GUIEditorForm_DragOver);
			this.Activated += new System.EventHandler(this.GUIEditorForm_Activated);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GUIEditorForm_KeyDown);
			this.ControlTabs.ResumeLayout(false);
			this.ToolsPage.ResumeLayout(false);
			this.LibraryPage.ResumeLayout(false);
			this.TreePage.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion

		#region public interface
		/// <summary>
		/// Gives code outside the form access to the running editor. It is null until the
		/// constructor has run.
		/// </summary>
		public static GUIEditorForm EditorInstance
		{
			get {
				return EditorInstanceInternal;
			}
		}
	
		/// <summary>
		/// The active scene window, or null when no scene is open.
		/// </summary>
		internal SceneEditWindow EditorWindow
		{
			get {
				return ActiveScene;
			}
		}

		/// <summary>
		/// STAThread is required for Windows Forms and for the OLE drag-and-drop used by the tree
		/// and tab pages.
		/// </summary>
		[System.STAThread]
		static void Main() 
		{
			// Initialize runs before any form exists, and Shutdown runs only after Application.Run
			// returns when the main window closes.
			InitDLLClass.Initialize();
			Application.Run(new GUIEditorForm());
			InitDLLClass.Shutdown();
		}
		#endregion

		/// <summary>
		/// Asks to save first and stops if the user backs out. The old scene is closed only after
		/// the new-scene dialog returns OK, so cancelling that dialog keeps the current scene.
		/// </summary>
		private void FileNewItem_Click(object sender, System.EventArgs e)
		{
			if (ActiveScene != null && !ActiveScene.Prompt_For_Save()) {
				return;
			}
			NewSceneDialog d = new NewSceneDialog();
			if (d.ShowDialog(this) == DialogResult.OK) {
				if (ActiveScene != null) {
					// Closing goes through Child_Closed, which clears the tree, properties and
					// menu state before the new scene is built.
					ActiveScene.Close();
				}
				FileSaveItem.Enabled = true;
				Create_New_GUI_Scene(d.RequestedName,d.RequestedWidth,d.RequestedHeight);
			}
		}

		/// <summary>
		/// CheckedChanged fires both when a radio button gains and when it loses the check. Each
		/// tool handler acts only on the button that became checked and only when a scene exists.
		/// </summary>
		private void QuadToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (QuadToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new DrawQuadTool(ActiveScene);
			}
		}

		/// <summary>
		/// Wires every scene event this form relies on, then shows the window, creates the scene
		/// content and builds the tree in that order. Build_Scene_Tree needs the scene created by
		/// Create_GUI_Scene.
		/// </summary>
		private void Create_New_GUI_Scene(string name, int width, int height)
		{
			FileSaveAsItem.Enabled = true;
			FileCloseItem.Enabled = true;

			ActiveScene = new SceneEditWindow();
			ActiveScene.MdiParent = this;
			ActiveScene.Closing += new CancelEventHandler(Child_Closed);
			ActiveScene.SelectionChanged += new SceneEditWindow.SelectionChangedEventHandler(this.Child_SelectionChanged);
			ActiveScene.RevisionSaved += new SceneEditWindow.RevisionUpdateEventHandler(this.Revision_Saved);
			ActiveScene.RevisionsLoaded += new SceneEditWindow.RevisionUpdateEventHandler(this.Revisions_Loaded);
			ActiveScene.RevisionsCleared += new SceneEditWindow.RevisionUpdateEventHandler(this.Revisions_Cleared);
			ActiveScene.MouseDown += new System.Windows.Forms.MouseEventHandler(Child_MouseEvent);
			ActiveScene.MouseUp += new System.Windows.Forms.MouseEventHandler(Child_MouseEvent);
			// The fonts dialog is offered only while no scene is open. Child_Closed turns it back
			// on.
			FileFontsItem.Enabled = false;
			LibraryList.Clear();
			ActiveScene.Show();
			ActiveScene.Create_GUI_Scene(name,width,height);
			ActiveScene.Build_Scene_Tree(SceneTree,true);
			ActiveScene.Focus();
			ActiveScene.Refresh();
			// can't revert a new scene...
			RevertToItem.Enabled = false;
			RevertLastItem.Enabled = false;
			ClearRevisionsItem.Enabled = false;

			// If Selection Tool was already checked, no CheckedChanged fires and no SelectTool is
			// assigned here, so the new scene keeps whatever tool it starts with.
			SelectToolButton.Checked = true;
		}

		/// <summary>
		/// Renames a component from an in-place tree edit. e.Label is null when the edit is
		/// abandoned without a change, and such edits skip straight to the cleanup below.
		/// </summary>
		private void SceneTree_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			ComponentClass component = null;
			if ((e.Label != null) && (e.Label.Length != 0))
			{
				component = (e.Node.Tag) as ComponentClass;
			    if (component != null) 
				{
					try
					{
						// Uniqueness is checked among the component's siblings, so the parent is
						// passed rather than the component itself.
						Validate_Name(e.Label, component.Parent);
					} 
					catch (ArgumentException exception) 
					{
						e.CancelEdit = true;
						MessageBox.Show(exception.Message,"Soldalio GUI Editor");
						// After a rejected name the edit reopens at once so the user can try
						// again. The early return skips the tree rebuild.
						e.Node.BeginEdit();
						return;
					}
				    component.Name = e.Label;
			    }
			}		
			// The edit is always cancelled, because the label shown comes from component.Name when
			// the tree is rebuilt below, not from the edited text.
			e.CancelEdit = true;
			e.Node.EndEdit(true);
			// Turns label editing back off. TreeRenameItem_Click turns it on only for the duration
			// of one rename.
			SceneTree.LabelEdit = false;
			if (ActiveScene != null) {
				ActiveScene.Build_Scene_Tree(SceneTree,true);
			}
			if (component != null) {
				// reselect the node we renamed to reset check state and update everything.
				SceneTree.SelectedNodes.Clear();
				SceneTree.SelectedNodes.Add(Find_Node(component));
			}
			if (SceneTree.SelectedNodes.Count > 0) {
				SceneTree.SelectedNodes[0].EnsureVisible();
			}
		}

		private void SceneTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// not implemented
		}

		/// <summary>
		/// Filters a pending multi-select. The scene root (no Parent) and nodes that are not
		/// components, such as script nodes, are removed from the set, and everything is cancelled
		/// when no scene is open.
		/// </summary>
		private void SceneTree_BeforeMultiSelect(object sender, MultiSelectTreeViewEventArgs e)
		{
			if (ActiveScene == null) {
				e.Cancel = true;
				return;
			}			
			if (e.MultiSelectAction == MultiSelectActions.VerifySelect) {
				// The tree will already allow us to refuse this event, so we don't need to do anything here.
				return;
			}
			// Nodes to reject are gathered first and removed afterwards, because e.Nodes cannot be
			// changed while it is being enumerated.
			LinkedList<TreeNode> refuse = new LinkedList<TreeNode>();
			foreach (TreeNode node in e.Nodes) {
				if (!(node.Tag is ComponentClass) || node.Parent == null) {
					refuse.AddLast(node);
				}
			}
			foreach (TreeNode node in refuse) {
				e.Nodes.Remove(node);
			}
		}

		/// <summary>
		/// Forwards the tree's selection change to the scene. Only component tags are passed on,
		/// and an empty set does nothing.
		/// </summary>
		private void SceneTree_AfterMultiSelect(object sender, MultiSelectTreeViewEventArgs e)
		{
			if (ActiveScene == null) {
				return;
			}
			ArrayList components = new ArrayList(e.Nodes.Count);
			foreach (TreeNode node in e.Nodes) {
				if (node.Tag != null && node.Tag is ComponentClass) {
					components.Add(node.Tag);
				}
			}
			if (components.Count == 0) {
				return;
			}
			// Only the two "added" actions extend the scene selection. Every other action is
			// treated as a removal of these components.
			if (e.MultiSelectAction == MultiSelectActions.MultipleNodesAdded || 
					e.MultiSelectAction == MultiSelectActions.NodeAdded) {
				ActiveScene.Add_Selected(components,false);
				return;
			}
			ActiveScene.Remove_Selected(components,false);
			return;			
		}

		private TreeNode Find_Node(ComponentClass component) 
		{
			return Find_Node(component,SceneTree.Nodes);
		}

		/// <summary>
		/// Depth-first, pre-order search comparing tags with Equals. Returns the first matching
		/// node, or null when the component has no node under these nodes.
		/// </summary>
		public TreeNode Find_Node(ComponentClass component, TreeNodeCollection nodes) 
		{
			ComponentClass node_component;
			TreeNode ret;
			foreach (TreeNode node in nodes) {
				node_component = node.Tag as ComponentClass;
				if (node_component != null) {
					if (node_component.Equals(component)) {
						return node;
					}
				}
				ret = Find_Node(component,node.Nodes);
				if (ret != null) {
					return ret;
				}
			}
			return null;
		}

		/// <summary>
		/// Rebuilds the properties page for a single selection. Multiple selection or no scene
		/// shows an empty page. With nothing selected the scene itself becomes the target, so the
		/// scene's own page shows in that case.
		/// </summary>
		public void Update_Properties_Tab()
		{		
			if (ActiveScene == null) {
				Clear_Properties_Page();
				PropertiesTarget = null;
				return;
			}
			if (ActiveScene.MultipleSelected) {
				Clear_Properties_Page();
				PropertiesTarget = null;
				return;
			}

			ComponentClass OldTarget = PropertiesTarget;
			
			PropertiesTarget = ActiveScene.Get_First_Selected();
			if (PropertiesTarget == null) {
				PropertiesTarget = ActiveScene.Scene;
			}

			// Same target as before: only repaint the page and the key-frame display instead of
			// rebuilding every control.
			if (PropertiesTarget == OldTarget) {
				PropertiesPage.Refresh();
				if (AnimationPanel != null) {
					AnimationPanel.AnimationBar.Refresh_Key_Frame_Display();
				}
				return;
			}

			// Layout is suspended while controls are added and resumed near the end, so positions
			// set one by one are laid out once.
			PropertiesPage.SuspendLayout();
			Clear_Properties_Page();

			// check for an alo
			ModelClass model = PropertiesTarget as ModelClass;

			// check for a bink
			MovieClass movie = PropertiesTarget as MovieClass;

			// check for a quad
			QuadClass quad = PropertiesTarget as QuadClass;
			
			// check for a scriptable
			ScriptableClass scriptable = PropertiesTarget as ScriptableClass;

			// check for a text object
			TextClass text = PropertiesTarget as TextClass;

			// check for a line object
			LineClass line = PropertiesTarget as LineClass;

			// check for a button
			ButtonClass button = PropertiesTarget as ButtonClass;

			// check for a clockprogress
			ClockProgressClass clock = PropertiesTarget as ClockProgressClass;

			// check for a scene
			SceneClass scene = PropertiesTarget as SceneClass;

			// check for a scene reference
			SceneReferenceClass scene_ref = PropertiesTarget as SceneReferenceClass;

			// check for a progress bar
			ProgressBarClass progress_bar = PropertiesTarget as ProgressBarClass;

			// check for a frame
			FrameClass frame = PropertiesTarget as FrameClass;

			// check for an edit box
			EditBoxClass edit_box = PropertiesTarget as EditBoxClass;

			// check for a slider (slider box)
			SliderBarClass slider_bar = PropertiesTarget as SliderBarClass;

			// check for a list box
			ListBoxClass list_box = PropertiesTarget as ListBoxClass;

			// check for a combo box
			ComboBoxClass combo_box = PropertiesTarget as ComboBoxClass;

			// Height of the type-specific page added below. Later group boxes are stacked under
			// it.
			int properties_page_offset = 0;

			// Only the first matching branch runs. If a component matched several of the casts
			// above, the order of this chain decides which page it gets.
			if (clock != null) {
				ClockPropertiesPage cpage = new ClockPropertiesPage();
				cpage.Enabled = true;
				cpage.Set_From_Clock(clock);
				PropertiesPage.Controls.Add(cpage);
				cpage.Refresh();
				properties_page_offset = cpage.Height;
			}
			else if (list_box != null) {
				ListBoxPropertiesPage lbpage = new ListBoxPropertiesPage();
				lbpage.Enabled = true;
				lbpage.Set_From_List_Box(list_box);
				PropertiesPage.Controls.Add(lbpage);
				lbpage.Refresh();
				properties_page_offset = lbpage.Height;
			}
			else if (combo_box != null) {
				ComboBoxPropertiesPage cbpage = new ComboBoxPropertiesPage();
				cbpage.Enabled = true;
				cbpage.Set_From_Combo_Box(combo_box);
				PropertiesPage.Controls.Add(cbpage);
				cbpage.Refresh();
				properties_page_offset = cbpage.Height;
			}
			else if (slider_bar != null) {
				SliderPropertiesPage spage = new SliderPropertiesPage();
				spage.Enabled = true;
				spage.Set_From_Slider(slider_bar);
				PropertiesPage.Controls.Add(spage);
				spage.Refresh();
				properties_page_offset = spage.Height;
			}
			else if (edit_box != null) {
				EditBoxPropertiesPage epage = new EditBoxPropertiesPage();
                epage.Enabled = true;
				epage.Set_From_Edit_Box(edit_box);
				PropertiesPage.Controls.Add(epage);
				epage.Refresh();
				properties_page_offset = epage.Height;
			}
			else if (frame != null) {
				FramePropertiesPage fpage = new FramePropertiesPage();
                fpage.Enabled = true;
				fpage.Set_From_Frame(frame);
				PropertiesPage.Controls.Add(fpage);
				fpage.Refresh();
				properties_page_offset = fpage.Height;
			}
			else if (progress_bar != null) {
				ProgressBarPropertiesPage progressbarpage = new ProgressBarPropertiesPage();
				progressbarpage.Enabled = true;
				progressbarpage.Set_From_Progress_Bar(progress_bar);
				PropertiesPage.Controls.Add(progressbarpage);
				progressbarpage.Refresh();
				properties_page_offset = progressbarpage.Height;
			}
			else if (model != null) {
				ModelPropertiesPage apage = new ModelPropertiesPage();
				apage.Enabled = true;
				apage.Set_From_Model(model);
				PropertiesPage.Controls.Add(apage);
				apage.Refresh();
				properties_page_offset = apage.Height;
			}
			else if (movie != null) {
				MoviePropertiesPage bpage = new MoviePropertiesPage();
				bpage.Enabled = true;
				bpage.Set_From_Movie(movie);
				PropertiesPage.Controls.Add(bpage);
				bpage.Refresh();
				properties_page_offset = bpage.Height;
			}
			else if (quad != null) {
				QuadPropertiesPage qpage = new QuadPropertiesPage();
				qpage.Enabled = true;
				qpage.Set_From_Quad(quad);
				PropertiesPage.Controls.Add(qpage);
				qpage.Refresh();
				properties_page_offset = qpage.Height;
			}
			else if (button != null) {
				ButtonPropertiesPage bpage = new ButtonPropertiesPage();
				bpage.Enabled = true;
				bpage.Set_From_Button(button);
				PropertiesPage.Controls.Add(bpage);
				bpage.Refresh();
				properties_page_offset = bpage.Height;
			}
			else if (scene != null) {
				ScenePropertiesPage cpage = new ScenePropertiesPage();
				PropertiesPage.Controls.Add(cpage);
				cpage.Enabled = true;
				cpage.Set_From_Scene(scene);
				cpage.Refresh();
				properties_page_offset = cpage.Height;
			}
			else if (scriptable != null) {
				ScriptablePropertiesPage cpage = new ScriptablePropertiesPage();
				PropertiesPage.Controls.Add(cpage);
				cpage.Enabled = true;
				cpage.Set_From_Scriptable(scriptable);
				cpage.Refresh();
				properties_page_offset = cpage.Height;
			}
			else if (text != null) {
				TextPropertiesPage cpage = new TextPropertiesPage();
				PropertiesPage.Controls.Add(cpage);
				cpage.Enabled = true;
				cpage.Set_From_Text(text);
				cpage.Refresh();
				properties_page_offset = cpage.Height;
			}			
			else if (line != null) {
				LinePropertiesPage cpage = new LinePropertiesPage();
				PropertiesPage.Controls.Add(cpage);
				cpage.Enabled = true;
				cpage.Set_From_Line(line);
				cpage.Refresh();
				properties_page_offset = cpage.Height;
			}
			else if (scene_ref != null) {
				SceneReferencePropertiesPage cpage = new SceneReferencePropertiesPage();
				PropertiesPage.Controls.Add(cpage);
				cpage.Enabled = true;
				cpage.Set_From_Scene_Reference(scene_ref);
				cpage.Refresh();
				properties_page_offset = cpage.Height;
			}
			// For a scene target this stays the height of the scene page, and the Animation box
			// goes directly beneath it.
			int bounds_y = properties_page_offset;

			if (! (PropertiesTarget is SceneClass)) {
				// Hack - only add the mouse collision checkbox if there's no other object-specific page
				if (PropertiesPage.Controls.Count == 0) {
					CheckBox collision = new CheckBox();
					collision.Location = new System.Drawing.Point(8,8);
					collision.Text = "Mouse Collision";
					collision.Checked = PropertiesTarget.MouseCollision;
					collision.CheckedChanged +=new EventHandler(Collision_CheckedChanged);
					PropertiesPage.Controls.Add(collision);
					properties_page_offset = 8 + collision.Height + 8;
				}

				System.Windows.Forms.GroupBox bounds = new System.Windows.Forms.GroupBox();
				bounds.Location = new System.Drawing.Point(8,8);
				bounds.Size = new System.Drawing.Size(184,208);
				bounds.Text = "Bounds";
				PropertiesPage.Controls.Add(bounds);
				// Overrides the y in Location above, placing the Bounds box under whatever was
				// added before it.
				bounds.Top = properties_page_offset;

				BoundsControl bounds_control = new BoundsControl();
				bounds_control.Init(PropertiesTarget);
				bounds_control.Top = 16;
				bounds_control.Left = 4;
				bounds.Controls.Add(bounds_control);

				CheckBox hidden = new CheckBox();
				// Hidden sits 16 pixels below the Bounds box, and the Animation box then starts 16
				// pixels below Hidden.
				hidden.Top = bounds.Bottom + 16;
				hidden.Left = bounds.Left;
				hidden.Text = "Hidden";
				hidden.Checked = PropertiesTarget.Hidden;
				hidden.CheckedChanged += new EventHandler(Hidden_CheckedChanged);
				hidden.Paint +=new PaintEventHandler(HiddenCheck_Paint);
				PropertiesPage.Controls.Add(hidden);

				bounds_y = hidden.Bottom + 16;
			}
		
			System.Windows.Forms.GroupBox animation = new System.Windows.Forms.GroupBox();
			animation.Top = bounds_y;
			animation.Left = 8;
			animation.Text = "Animation";
			PropertiesPage.Controls.Add(animation);

			AnimationPanel = new AnimationPropertiesPanel();
			AnimationPanel.Init(PropertiesTarget);
			AnimationPanel.Top = 16;
			AnimationPanel.Left = 4;
			// The box is sized from the panel's own height plus 24: 16 for the panel's top offset
			// and room under it.
			animation.Size = new System.Drawing.Size(184, AnimationPanel.Height + 24);
			animation.Controls.Add(AnimationPanel);
			// Each new panel gets this handler, which colours the tree node and syncs the scene's
			// animation mode.
			AnimationPanel.EditAnimationStateChanged += new EventHandler(AnimationPanel_EditAnimationStateChanged);

			System.Windows.Forms.GroupBox aspect_ratio = new System.Windows.Forms.GroupBox();
			aspect_ratio.Top = animation.Bottom + 16;
			aspect_ratio.Left = 8;
			aspect_ratio.Text = "Aspect Ratio Response";
			PropertiesPage.Controls.Add(aspect_ratio);

			AspectRatioControl arc = new AspectRatioControl();
			arc.Init(PropertiesTarget);
			arc.Top = 16;
			arc.Left = 4;
			aspect_ratio.Size = new System.Drawing.Size(184, arc.Height + 24);
			aspect_ratio.Controls.Add(arc);

			PropertiesPage.ResumeLayout();
			PropertiesPage.AutoScroll = true;

			// The timeline shows the current panel's bar only. Clear_Properties_Page empties
			// TimelinePanel before each rebuild.
			TimelinePanel.Controls.Add(AnimationPanel.AnimationBar);
		}

		/// <summary>
		/// Reapplies PropertiesTarget.Hidden to the checkbox each time it paints.
		/// </summary>
		private void HiddenCheck_Paint(object sender, PaintEventArgs e) 
		{
			// restore the hidden checkbox to the correct state, otherwise the other properties page will screw it up.
			if (PropertiesTarget != null) {
				(sender as CheckBox).Checked = PropertiesTarget.Hidden;
			}
		}

		/// <summary>
		/// Rebuilds the tree and then replays a selection change. That refreshes the properties
		/// page and reselects the matching nodes in the new tree.
		/// </summary>
		public void Invalidate_Scene_Tree()
		{
			if (ActiveScene != null) {
				ActiveScene.Build_Scene_Tree(SceneTree, true);
				Child_SelectionChanged(ActiveScene, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Asks to save before showing the dialog. Open_Scene_File does the read-only handling,
		/// closing and recording.
		/// </summary>
		private void FileOpenItem_Click(object sender, System.EventArgs e)
		{
			if (ActiveScene != null && !ActiveScene.Prompt_For_Save()) {
				return;
			}
			if (OpenSceneDialog.ShowDialog(this) == DialogResult.OK)  {
				Open_Scene_File(OpenSceneDialog.FileName);
			}
		}

		private void FileSaveItem_Click(object sender, System.EventArgs e)
		{
			if (ActiveScene != null) {
				ActiveScene.Save();
			}
		}

		/// <summary>
		/// After a successful Save As, Save is enabled again, because the new file may be writable
		/// even if the old one was read-only. The revision items follow whether the scene has a
		/// revision list.
		/// </summary>
		private void FileSaveAsItem_Click(object sender, System.EventArgs e)
		{
			if (ActiveScene != null && ActiveScene.Save_As()) {
				FileSaveItem.Enabled = true;
				RevertToItem.Enabled = ! (ActiveScene.Get_Revision_List() == null);
				RevertLastItem.Enabled = ! (ActiveScene.Get_Revision_List() == null);
				ClearRevisionsItem.Enabled = ! (ActiveScene.Get_Revision_List() == null);
				// The scene's merged copy of the File menu does not follow these Enabled changes
				// by itself.
				Sync_Merged_File_Menu();
			}
		}

		private void Create_GUI_Scene_From_File(string filename)
		{
			FileSaveAsItem.Enabled = true;
			FileCloseItem.Enabled = true;
			// A read-only file opens with Save disabled. Save As stays available.
			FileAttributes att = File.GetAttributes(filename);
			FileSaveItem.Enabled = (att & FileAttributes.ReadOnly) == 0;

			ActiveScene = new SceneEditWindow();
			ActiveScene.MdiParent = this;
			ActiveScene.Text = "to_be_loaded";
			ActiveScene.Closing += new CancelEventHandler(Child_Closed);
			ActiveScene.SelectionChanged += new SceneEditWindow.SelectionChangedEventHandler(this.Child_SelectionChanged);
			ActiveScene.RevisionSaved += new SceneEditWindow.RevisionUpdateEventHandler(this.Revision_Saved);
			ActiveScene.RevisionsLoaded += new SceneEditWindow.RevisionUpdateEventHandler(this.Revisions_Loaded);
			ActiveScene.RevisionsCleared += new SceneEditWindow.RevisionUpdateEventHandler(this.Revisions_Cleared);
			ActiveScene.MouseDown += new System.Windows.Forms.MouseEventHandler(Child_MouseEvent);
			ActiveScene.MouseUp += new System.Windows.Forms.MouseEventHandler(Child_MouseEvent);
			FileFontsItem.Enabled = false;
			LibraryList.Clear();
			ActiveScene.Show();
			// The scene is first created at a fixed name and size, then filled from the file by
			// Load_Scene before the tree is built.
			ActiveScene.Create_GUI_Scene("to_be_loaded",1024,768);
			ActiveScene.Load_Scene(filename);
			ActiveScene.Build_Scene_Tree(SceneTree,true);
			ActiveScene.Refresh();

			SelectToolButton.Checked = true;
		}

		/// <summary>
		/// Same setup as Create_GUI_Scene_From_File, except the content comes from a saved
		/// revision, chosen by revision_index, instead of the file itself.
		/// </summary>
		private void Revert_GUI_Scene_From_File(string filename, int revision_index)
		{
			FileSaveAsItem.Enabled = true;
			FileCloseItem.Enabled = true;
			FileAttributes att = File.GetAttributes(filename);
			FileSaveItem.Enabled = (att & FileAttributes.ReadOnly) == 0;

			ActiveScene = new SceneEditWindow();
			ActiveScene.MdiParent = this;
			ActiveScene.Text = "to_be_loaded";
			ActiveScene.Closing += new CancelEventHandler(Child_Closed);
			ActiveScene.SelectionChanged += new SceneEditWindow.SelectionChangedEventHandler(this.Child_SelectionChanged);
			ActiveScene.RevisionSaved += new SceneEditWindow.RevisionUpdateEventHandler(this.Revision_Saved);
			ActiveScene.RevisionsLoaded += new SceneEditWindow.RevisionUpdateEventHandler(this.Revisions_Loaded);
			ActiveScene.RevisionsCleared += new SceneEditWindow.RevisionUpdateEventHandler(this.Revisions_Cleared);
			ActiveScene.MouseDown += new System.Windows.Forms.MouseEventHandler(Child_MouseEvent);
			ActiveScene.MouseUp += new System.Windows.Forms.MouseEventHandler(Child_MouseEvent);
			FileFontsItem.Enabled = false;
			LibraryList.Clear();
			ActiveScene.Show();
			ActiveScene.Create_GUI_Scene("to_be_loaded",1024,768);
			ActiveScene.Revert_Scene(filename,revision_index);
			ActiveScene.Build_Scene_Tree(SceneTree,true);
			ActiveScene.Refresh();

			SelectToolButton.Checked = true;
		}

		/// <summary>
		/// Hooked to Closing, so it can veto the close. A cancelled prompt leaves ActiveScene set,
		/// which Open_Scene_File checks to tell that the close did not happen.
		/// </summary>
		private void Child_Closed(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!HardClose && !ActiveScene.Prompt_For_Save()) {
				e.Cancel = true;
				return;
			}
			LibraryList.Clear();
			// Cleared before the properties page is emptied, so later handlers see that no scene
			// is open.
			ActiveScene = null;
			FileFontsItem.Enabled = true;
			Clear_Properties_Page();
			PropertiesTarget = null;
			SceneTree.BeginUpdate();
			SceneTree.Nodes.Clear();
			SceneTree.EndUpdate();
			FileSaveItem.Enabled = false;
			FileSaveAsItem.Enabled = false;
			FileCloseItem.Enabled = false;
			RevertToItem.Enabled = false;
			RevertLastItem.Enabled = false;
			ClearRevisionsItem.Enabled = false;
			// Reset so that the next ordinary close prompts for unsaved changes again.
			HardClose = false;
		}

		private void FileCloseItem_Click(object sender, System.EventArgs e)
		{
			if (ActiveScene != null) {
				ActiveScene.Close();
			}
		}

		/// <summary>
		/// While the scene is in animation mode the properties tab is forced back into view.
		/// Setting SelectedTab raises this handler again, and the outer call then finds an
		/// unchanged target and only refreshes.
		/// </summary>
		private void ControlTabs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// If we're changing the animation bar type, recalculate the selected property set..
			if (ActiveScene != null && ActiveScene.AnimationMode && ControlTabs.SelectedTab != PropertiesPage) {
				ControlTabs.SelectedTab = PropertiesPage;
			}
			Update_Properties_Tab();
		}

		/// <summary>
		/// Starts a tree drag of one component. Only left-button drags count, the root node is
		/// excluded, and components in animation mode cannot be dragged.
		/// </summary>
		private void SceneTree_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{			
			if (e.Button != MouseButtons.Left) {
				return;
			}			
			TreeNode node = e.Item as TreeNode;
			if (node == null || node.Parent == null) {
				// don't drag the top level node, or we'll destroy our scene.
				return;
			}
			ComponentClass component = node.Tag as ComponentClass;
			if (component == null || component.AnimationMode) {
				return;
			}
			// The dragged node becomes the only selected node, so the selection matches what is
			// being moved.
			if (SceneTree.SelectedNodes.Count != 1 || 
					(SceneTree.SelectedNodes.Count == 1 && 
					SceneTree.SelectedNodes[0] != node)) {
				SceneTree.SelectedNodes.Clear();
				SceneTree.SelectedNodes.Add(node);
			}
			// Blocks until the drop ends. The node itself travels in the Serializable format,
			// which SceneTree_DragOver and SceneTree_DragDrop read back.
			SceneTree.DoDragDrop(new DataObject(DataFormats.Serializable, node), DragDropEffects.Move);
		}

		/// <summary>
		/// Re-parents the dragged component under the node it is dropped on, using the same target
		/// rules as SceneTree_DragOver.
		/// </summary>
		private void SceneTree_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			TreeNode source = e.Data.GetData(DataFormats.Serializable) as TreeNode;
			if (source == null) {
				// not detected.
				return;
			}			
			if (source.TreeView != SceneTree) {
				// wrong tree
				return;
			}			
			ComponentClass source_component = source.Tag as ComponentClass;
			if (source_component == null) {
				// can't move the scene.
				return;
			}			
			// Drag coordinates are in screen space and must be converted to tree client space
			// before hit-testing.
			TreeNode target = SceneTree.GetNodeAt(SceneTree.PointToClient(new Point(e.X,e.Y)));
			if (target == null) {
				return;
			}			
			ComponentClass target_component = target.Tag as ComponentClass;
			// A valid target is another component that accepts children, is not already the parent
			// and is not a descendant of the source. Dropping on a descendant would make the
			// component its own ancestor.
			if (target_component != null && target_component != source_component && 
					target_component.SupportsChildren && 
					! target_component.Equals(source_component.Parent) && 
					! target_component.Is_Descended_From(source_component)) {
				// valid drag target
				try
				{
					// Names only need to be unique among siblings, so a name that is fine under
					// the old parent can clash under the new one.
					Validate_Name(source_component.Name, target_component);
				} 
				catch (ArgumentException exception) 
				{
					MessageBox.Show(exception.Message,"Soldalio GUI Editor");
					return;
				}
				LinkCommand command = new LinkCommand(source_component,target_component);
				// The re-link goes through the scene's command path rather than changing the tree
				// directly.
				ActiveScene.Perform_Command(command);			
			}
		}

		/// <summary>
		/// Opens the tree's context menu on a right-click over a component node that is not being
		/// renamed. That node is selected first so the menu items act on it.
		/// </summary>
		private void SceneTree_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right) 
			{
				TreeNode node = SceneTree.GetNodeAt(e.X,e.Y);
				if (node != null && !node.IsEditing) 
				{
					ComponentClass component = node.Tag as ComponentClass;
					if (component != null) 
					{
						SceneTree.SelectedNode = node;
						// Show all and Hide all children are offered only when the node has
						// children.
						TreeShowAllItem.Enabled = node.Nodes.Count > 0;
						TreeHideAll.Enabled = node.Nodes.Count > 0;
						SceneTreeMenu.Show(SceneTree,new Point(e.X,e.Y));
					}
				}
			}
		}

		/// <summary>
		/// The effect is set to None first, so every early return below refuses the drop.
		/// </summary>
		private void SceneTree_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.None;	
			ValidDropPoint = false;
			TreeNode source = e.Data.GetData(DataFormats.Serializable) as TreeNode;
			if (source == null) {
				// not detected.
				return;
			}			
			if (source.TreeView != SceneTree) {
				// wrong tree
				return;
			}			
			ComponentClass source_component = source.Tag as ComponentClass;
			if (source_component == null) {
				// can't move the scene.
				return;
			}
			TreeNode target = SceneTree.GetNodeAt(SceneTree.PointToClient(new Point(e.X,e.Y)));
			if (target == null) {
				return;
			}
			ComponentClass target_component = target.Tag as ComponentClass;
			if (target_component != null && target_component != source_component && 
					! target_component.Equals(source_component.Parent) && 
					! target_component.Is_Descended_From(source_component) && 
					target_component.SupportsChildren) {
				// valid drag target
				e.Effect = DragDropEffects.Move;
			}
		}

		private void ScriptableToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ScriptableToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new DrawScriptableTool(ActiveScene);
			}
		}

		private void TextToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (TextToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new DrawTextTool(ActiveScene);
			}
		}

		/// <summary>
		/// Throws instead of showing messages, leaving the UI to callers. Examples: "_btn2" passes,
		/// "2btn" fails the first-character rule, and "my btn" fails on the space.
		/// ArgumentNullException derives from ArgumentException, so callers catching
		/// ArgumentException also catch a null name.
		/// </summary>
		public static void Validate_Name(string text, ComponentClass parent_component)
		{
			// use exceptions to maintain UI separation.
			if (text == null) {
				throw new ArgumentNullException();				
			}
			if (text.Length == 0) {
				throw new ArgumentException("You must supply a name");
			}			
			// char.IsLetter accepts any Unicode letter, not only ASCII.
			if (!char.IsLetter(text[0]) && text[0] != '_') {
				throw new ArgumentException("Names must begin with a letter or the underscore character.");
			}			
			foreach (char c in text) {
				if (!char.IsLetterOrDigit(c) && c != '_') {
					throw new ArgumentException("Names may only contain alphanumeric characters and underscores.  Punctuation and whitespace may not be used.");
				}
			}		
			// The sibling uniqueness check runs only when there is a parent that belongs to a
			// scene, and the scene's Is_Valid_Name decides it.
			if (parent_component != null && parent_component.Get_Scene() != null && 
					!parent_component.Get_Scene().Is_Valid_Name(text, parent_component)) {
				throw new ArgumentException("An object with name " + text + " and parent " + parent_component.FullName + " already exists.  Names of GUI objects must be locally unique.");
			}
		}

		private void SnapToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (SnapToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new SnapTool(ActiveScene);
			}
		}

		private void LinkToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (LinkToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new LinkTool(ActiveScene);
			}
		}

		/// <summary>
		/// Switches back to the selection tool by checking its button. If it is already checked, no
		/// event fires and the current tool object is kept.
		/// </summary>
		public void Reset_Tool()
		{
			SelectToolButton.Checked = true;
		}

		private void SelectToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (SelectToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new SelectTool(ActiveScene);
			}
		}

		private void LineToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (LineToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new DrawLineTool(ActiveScene);
			}
		}

		private void ButtonToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ButtonToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new DrawButtonTool(ActiveScene);
			}
		}

		/// <summary>
		/// The font library file is edited at a fixed path relative to the working directory. The
		/// dialog opens only once the file is writable.
		/// </summary>
		private void FileFontsItem_Click(object sender, System.EventArgs e)
		{
			FileAttributes att = File.GetAttributes(@"Data\GUI\FontLibrary.bfd");
			if ((att & FileAttributes.ReadOnly) != 0) 
			{
				DialogResult res = MessageBox.Show("Font library file is read only.  Continuing will attempt to open the file for edit.","Soldalio GUI Editor",MessageBoxButtons.OKCancel);
				if (res == DialogResult.Cancel) 
				{
					return;
				}
				// Asks source control to make the file writable, then reads the attributes again
				// to see whether that worked.
				SourceControlClass.Open_For_Edit(@"Data\GUI\FontLibrary.bfd");
				att = File.GetAttributes(@"Data\GUI\FontLibrary.bfd");
				if ((att & FileAttributes.ReadOnly) != 0) 
				{
					MessageBox.Show("Font library file could not be checked out.  Make sure that no-one else has the file checked out.","Soldalio GUI Editor");
					return;
				}
			}
			FontLibraryWindow fontwin = new FontLibraryWindow();
			fontwin.ShowDialog();
		}

		/// <summary>
		/// Disposes every control on the properties page, the timeline bar and the animation panel.
		/// </summary>
		private void Clear_Properties_Page()
		{
			// A copy is enumerated because disposing a control removes it from its parent's
			// Controls, which would change the live collection mid-loop.
			foreach (IDisposable ctrl in new ArrayList(PropertiesPage.Controls)) {
				if (ctrl != null) {
					ctrl.Dispose();
				}
			}
			PropertiesPage.Controls.Clear();
			TimelinePanel.Controls.Clear();
			if (AnimationPanel != null) {
				AnimationPanel.Dispose();
				AnimationPanel = null;
			}
		}
		
		/// <summary>
		/// Runs when the scene's selection changes. It rebuilds the properties page, then mirrors
		/// the selection into the tree.
		/// </summary>
		private void Child_SelectionChanged(object sender, EventArgs e)
		{
			// OK, call-throughs suck, but this is inevitable since we're trying to
			// share code that contains user interface logic with the engine code.

			Update_Properties_Tab();
			if (ActiveScene.Selected != null && ActiveScene.Selected.Count > 0) {
				if (ActiveScene.Selected.Count == 1) {
					// Multi-select events are suspended while the tree is changed from code, so
					// these changes are not fed back to the scene through
					// SceneTree_AfterMultiSelect.
					SceneTree.SuspendMultiSelectEvents = true;
					TreeNode target = Find_Node(ActiveScene.Selected[0] as ComponentClass);
					// A single selection is applied only when it differs from the current node.
					if (target != null && target != SceneTree.SelectedNode) {
						SceneTree.SelectedNode = target;
						SceneTree.Refresh();
					}
					SceneTree.SuspendMultiSelectEvents = false;
				}
				else {
					// Several components: the tree selection is cleared and rebuilt from the
					// scene's list. Components with no node are skipped.
					SceneTree.SuspendMultiSelectEvents = true;
					SceneTree.SelectedNodes.Clear();
					TreeNode target; 
					foreach (ComponentClass component in ActiveScene.Selected) {
						target = Find_Node(component);
						if (target != null) {
							SceneTree.SelectedNodes.Add(target);
						}
					}
					SceneTree.SuspendMultiSelectEvents = false;
				}
			}
			else {
				SceneTree.SuspendMultiSelectEvents = true;
				SceneTree.SelectedNodes.Clear();
				SceneTree.SuspendMultiSelectEvents = false;
			}
		}

		// The renderer won't survive alt-tabbing, so reload the textures on activation.
		private void GUIEditorForm_Activated(object sender, System.EventArgs e)
		{
			// Reloads textures on every activation of this form while a scene is open, not only
			// after alt-tab.
			if (ActiveScene != null) {
				ZenvoTia.GUI.EngineClass.Reload_Textures();
			}
		}

		/// <summary>
		/// Hidden changes go through Perform_Command. Mouse collision, in Collision_CheckedChanged,
		/// is written to the component directly.
		/// </summary>
		private void Hidden_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox cb = sender as CheckBox;
			if (cb != null && PropertiesTarget != null) {
				ActiveScene.Perform_Command(new SetGUIPropertyCommand(PropertiesTarget,cb.Checked,"Hidden"));
			}
		}

		/// <summary>
		/// Picking a library item resets the paste offset and hands focus back to the scene window.
		/// </summary>
		private void LibraryList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ActiveScene != null) {
				ActiveScene.Reset_Paste_Offset();
				this.ActiveControl = ActiveScene;
			}
		}

		/// <summary>
		/// Adds a scene file to the library as a reference component, chosen with the same dialog
		/// used for opening. The item's name is the file name without extension, and a second
		/// import with the same name is refused.
		/// </summary>
		private void FileImportItem_Click(object sender, System.EventArgs e)
		{
			if (ActiveScene == null) {
				return;
			}
			if (OpenSceneDialog.ShowDialog(this) != DialogResult.OK) {
				return;
			}
			string import_name = Path.GetFileNameWithoutExtension(OpenSceneDialog.FileName);
			foreach (ListViewItem item in LibraryList.Items) {
				if (item.Text == import_name) {
					MessageBox.Show("An imported scene named " + import_name + " already exists in the component library.", "Soldalio GUI Editor");
					return;
				}
			}
			SceneReferenceClass import = new SceneReferenceClass();
			import.Name = import_name;
			import.SceneFilename = import_name;
			import.Autosize(ActiveScene.ClientSize.Width,ActiveScene.ClientSize.Height);
			ListViewItem import_item = new ListViewItem(import_name);
			LibraryList.Items.Add(import_item);
			// The tag is an ArrayList of components, the shape LibraryList_KeyDown expects when it
			// disposes each element on delete.
			ArrayList tag_array = new ArrayList();
			tag_array.Add(import);
			import_item.Tag = tag_array;
			import_item.ImageIndex = 0;
			ControlTabs.SelectedTab = LibraryPage;
			// Selecting the item raises LibraryList_SelectedIndexChanged, which resets the paste
			// offset and focuses the scene.
			import_item.Selected = true;
			import_item.EnsureVisible();
		}

		/// <summary>
		/// Linear search by item text. Returns the first match, or null when no item has that text.
		/// </summary>
		public ListViewItem Find_Library_Item(string text)
		{
			foreach (ListViewItem item in LibraryList.Items) {
				if (item.Text == text) {
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Appends without the duplicate-name check that import performs.
		/// </summary>
		public void Add_Library_Item(ListViewItem item)
		{
			LibraryList.Items.Add(item);
		}

		

		/// <summary>
		/// Keyboard editing of the selection from the tree: PageUp and PageDown reorder, Delete and
		/// Backspace remove, and A, D, W and S nudge.
		/// </summary>
		private void SceneTree_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			TreeNode tn;
			switch (e.KeyCode) 
			{
				// Reordering applies only to a single selected component. SceneTree_KeyUp rebuilds
				// the tree afterwards to show the new order.
				case Keys.PageUp:
					if (SceneTree.SelectedNodes.Count == 1) {
						tn = SceneTree.SelectedNodes[0];
						if (tn == null) {
							break;
						}
						ComponentClass component = tn.Tag as ComponentClass;
						if (component == null) {
							break;
						}
						component.Move_Forward();
						e.Handled = true;
					}
					break;
				case Keys.PageDown:
					if (SceneTree.SelectedNodes.Count == 1) {
						TreeNode node = SceneTree.SelectedNodes[0];
						ComponentClass down = node.Tag as ComponentClass;
						if (down == null) {
							break;
						}
						down.Move_Back();
						e.Handled = true;
					}
					break;
				case Keys.Back:
				case Keys.Delete:
					// Selected components are deleted together as one command. Other non-root
					// nodes are treated as scripts and removed one by one.
					ArrayList comps = new ArrayList();
					ArrayList notComps = new ArrayList();
					if (SceneTree.SelectedNodes.Count > 0) {
						foreach (TreeNode node in SceneTree.SelectedNodes) {
							ComponentClass component = node.Tag as ComponentClass;
							if (component != null) {
								comps.Add(component);
							}
							else if (node.Parent != null){
								notComps.Add(node);
							}
						}
					}
					if (comps.Count > 0) {
						ActiveScene.Perform_Command(new DeleteComponentCommand(comps));
						e.Handled = true;
					}
					if (notComps.Count > 0) {
						foreach (TreeNode node in notComps) {
							// A script is identified by its index among its sibling nodes. If
							// Remove_Script refuses, the node stays and an error is shown.
							if (ActiveScene.Scene.Remove_Script(node.Parent.Nodes.IndexOf(node))) {
								Invalidate_Scene_Tree();
							}
							else {
								MessageBox.Show("Script " + node.Text + " could not be removed.  Make sure that it is not being referenced by any scriptable components in the scene.","Soldalio GUI Editor",MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
						}
						e.Handled = true;
					}
					break;
				case Keys.A:
					if (SceneTree.SelectedNodes.Count > 0) {
						ArrayList components = new ArrayList();
						foreach (TreeNode node in SceneTree.SelectedNodes) {
							ComponentClass component = node.Tag as ComponentClass;
							if (component != null) {
								components.Add(component);
							}
						}
						if (components.Count > 0) {
							// Moves by one pixel expressed as a fraction of the scene's client
							// width; for example, a 1024-pixel-wide window gives -1/1024, about
							// -0.00098. The last argument is false while Control is held, seen
							// either by the scene or as the only modifier key.
							ActiveScene.Perform_Command(new MoveCommand(components,-1.0f/ActiveScene.ClientSize.Width,0,! (ActiveScene.ControlDown || Control.ModifierKeys == Keys.Control)));
							e.Handled = true;
							// Stops the key from also reaching the tree's own letter navigation.
							e.SuppressKeyPress = true;
						}
					}
					break;
				case Keys.D:
					if (SceneTree.SelectedNodes.Count > 0) {
						ArrayList components = new ArrayList();
						foreach (TreeNode node in SceneTree.SelectedNodes) {
							ComponentClass component = node.Tag as ComponentClass;
							if (component != null) {
								components.Add(component);
							}
						}
						if (components.Count > 0) {
							// Same one-pixel nudge as A, to the right.
							ActiveScene.Perform_Command(new MoveCommand(components,1.0f/ActiveScene.ClientSize.Width,0,! (ActiveScene.ControlDown || Control.ModifierKeys == Keys.Control)));
							e.Handled = true;
							e.SuppressKeyPress = true;
						}
					}
					break;
				case Keys.W:
					if (SceneTree.SelectedNodes.Count > 0) {
						ArrayList components = new ArrayList();
						foreach (TreeNode node in SceneTree.SelectedNodes) {
							ComponentClass component = node.Tag as ComponentClass;
							if (component != null) {
								components.Add(component);
							}
						}
						if (components.Count > 0) {
							// Vertical nudges use the client height, so W moves up by one pixel of
							// the scene's height.
							ActiveScene.Perform_Command(new MoveCommand(components,0,-1.0f/ActiveScene.ClientSize.Height,! (ActiveScene.ControlDown || Control.ModifierKeys == Keys.Control)));
							e.Handled = true;
							e.SuppressKeyPress = true;
						}
					}
					break;
				case Keys.S:
					if (SceneTree.SelectedNodes.Count > 0) {
						ArrayList components = new ArrayList();
						foreach (TreeNode node in SceneTree.SelectedNodes) {
							ComponentClass component = node.Tag as ComponentClass;
							if (component != null) {
								components.Add(component);
							}
						}
						if (components.Count > 0) {
							// Same one-pixel vertical nudge as W, downwards.
							ActiveScene.Perform_Command(new MoveCommand(components,0,1.0f/ActiveScene.ClientSize.Height,! (ActiveScene.ControlDown || Control.ModifierKeys == Keys.Control)));
							e.Handled = true;
							e.SuppressKeyPress = true;
						}
					}
					break;
			}
		}

		/// <returns>Currently selected item in the library window.</returns>
		public ListViewItem SelectedLibraryItem
		{
			// Returns the first selected library item, or null when nothing is selected.
			get 
			{
				if (LibraryList.SelectedItems == null) {
					return null;
				}
				if (LibraryList.SelectedItems.Count == 0) {
					return null;
				}
				return LibraryList.SelectedItems[0];
			}
		}

		public void Switch_To_Library_Tab()
		{
			ControlTabs.SelectedTab = LibraryPage;
		}

		/// <summary>
		/// Hooked to the scene's mouse-down and mouse-up, so clicks in the scene take keyboard
		/// focus away from the side panels.
		/// </summary>
		public void Child_MouseEvent (object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (ActiveScene != null) {
				this.ActiveControl = ActiveScene;
			}
		}

		private void MovieToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (MovieToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new DrawMovieTool(ActiveScene);
			}
		}

		private void ModelToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ModelToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new DrawModelTool(ActiveScene);
			}
		}

		private void ClockToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ClockToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new DrawClockTool(ActiveScene);
			}
		}

		/// <summary>
		/// Marks the first selected component's tree node red while that component is in animation
		/// mode and black otherwise. The scene-wide animation flag is then set to match that
		/// component.
		/// </summary>
		private void AnimationPanel_EditAnimationStateChanged(object sender, System.EventArgs e)
		{
			if (ActiveScene == null) {
				return;
			}
			if (ActiveScene.Selected == null || ActiveScene.Selected.Count == 0) {
				return;
			}
			ComponentClass component = ActiveScene.Selected[0] as ComponentClass;
			if (component == null) {
				return;
			}
			TreeNode node = Find_Node(component);
			if (node == null) {
				return;
			}
			if (component.AnimationMode) {
				node.ForeColor = Color.Red;
			}
			else {
				node.ForeColor = Color.Black;
			}
			if (ActiveScene.AnimationMode != component.AnimationMode) {
				ActiveScene.AnimationMode = component.AnimationMode;
			}
			ActiveScene.Refresh_Selection_Highlights();
		}

		/// <summary>
		/// A tree checkbox shows whether a component is visible in the editor, so unchecking sets
		/// EditorHidden.
		/// </summary>
		private void SceneTree_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			ComponentClass component = e.Node.Tag as ComponentClass;
			if (component != null) {
				component.EditorHidden = !e.Node.Checked;
			}
		}

		private void SceneTree_BeforeCheck(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// The scene root and non-component nodes, such as scripts, cannot be toggled.
			if (e.Node.Parent == null) {
				e.Cancel = true;
			}
			ComponentClass component = e.Node.Tag as ComponentClass;
			if (component == null) {
				e.Cancel = true;
			}
		}

		private void DelegatedRenderableToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (DelegatedRenderableToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new DrawDelegatedRenderableTool(ActiveScene);
			}
		}

		/// <summary>
		/// Writes the property straight to the component, outside Perform_Command.
		/// </summary>
		private void Collision_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox cb = sender as CheckBox;
			if (cb != null && PropertiesTarget != null) {
				PropertiesTarget.MouseCollision = cb.Checked;
			}
		}

		/// <summary>
		/// Puts a newly opened path at the top of the recent list. A path already in the list
		/// causes no change at all, and its position is kept.
		/// </summary>
		private void Record_Opened_File(string file_path) 
		{
			if (System.Array.IndexOf(Config.MostRecentlyOpened,file_path) != -1) {
				return;
			}
			// Shifts every entry down one slot and drops the last. For example, [a,b,c,d,e] after
			// opening f becomes [f,a,b,c,d].
			for (int i = Config.MostRecentlyOpened.Length - 1; i > 0; --i) {
				Config.MostRecentlyOpened[i] = Config.MostRecentlyOpened[i-1];
			}
			Config.MostRecentlyOpened[0] = file_path;
			// Null slots are written as empty lines, which the menu skips after the next read.
			File.WriteAllLines("GUIEditorSettings.buc",Config.MostRecentlyOpened);
			Build_Recent_Files_Menu();
		}

		private void RecentFileItem_Clicked(object sender, System.EventArgs e) 
		{
			// Recent-file items use the full path as their text, so the text is the file to open.
			Open_Scene_File((sender as MenuItem).Text);
		}

		/// <summary>
		/// Opens a scene file in place of the current one. A read-only file can be opened as is,
		/// checked out first, or skipped.
		/// </summary>
		private void Open_Scene_File(string filename) 
		{
			FileAttributes att = System.IO.File.GetAttributes(filename);
			if ((att & FileAttributes.ReadOnly) != 0) 
			{
				// Cancel stops here. No opens the file read-only, and Save is then disabled by
				// Create_GUI_Scene_From_File. Yes tries to check the file out.
				DialogResult res = MessageBox.Show("GUI file " + filename + " is read only.  Would you like to open the file for edit?","Soldalio GUI Editor",MessageBoxButtons.YesNoCancel);
				if (res == DialogResult.Cancel) 
				{
					return;
				}
				else if (res == DialogResult.Yes) 
				{
					ZenvoTia.SourceControlClass.Open_For_Edit(filename);
					att = System.IO.File.GetAttributes(filename);
					if ((att & FileAttributes.ReadOnly) != 0) 
					{
						// A failed check-out only warns, and the file still opens read-only.
						MessageBox.Show("GUI file " + filename + " could not be checked out.  Make sure that no-one else has the file checked out.","Soldalio GUI Editor");
					}
				}
			}
			// File > Open prompts before calling. Otherwise closing runs Child_Closed, which
			// prompts for an unsaved scene; a cancel there keeps the scene and opens nothing.
			if (ActiveScene != null) {
				ActiveScene.Close();
				if (ActiveScene != null) {
					return;
				}
			}
			Create_GUI_Scene_From_File(filename);
			// Recorded only after the scene has actually been created.
			Record_Opened_File(filename);
		}

		/// <summary>
		/// Rebuilds the recent-files submenu from the config and greys the parent item out when no
		/// paths are stored.
		/// </summary>
		private void Build_Recent_Files_Menu() 
		{
			RecentFilesItem.MenuItems.Clear();
			foreach (string file in Config.MostRecentlyOpened) {
				if (file != null && file != string.Empty) {
					RecentFilesItem.MenuItems.Add(file,new EventHandler(RecentFileItem_Clicked));
				}
			}
			RecentFilesItem.Enabled = (RecentFilesItem.MenuItems.Count > 0);
		}

		/// <summary>
		/// The main window accepts a dragged tab page as a move. That makes DoDragDrop in
		/// TabPage_MouseDown or ControlTabs_MouseDown return Move, which detaches the page into a
		/// floating window.
		/// </summary>
		private void GUIEditorForm_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(TabPage))) {
				e.Effect = DragDropEffects.Move;
			}
		}

		/// <summary>
		/// A mouse-down on a page starts dragging that page out. Only a drop accepted elsewhere as
		/// a move turns it into a floating window.
		/// </summary>
		private void TabPage_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			TabPage page = sender as TabPage;
			if (page == null) {
				return;
			}
			if (page.DoDragDrop(page,DragDropEffects.Move) == DragDropEffects.Move) {
				Show_Floating_Window(page);
			}
		}

		private void GUIEditorForm_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(TabPage))) {
				e.Effect = DragDropEffects.Move;
			}
		}

		/// <summary>
		/// The tab strip refuses tab-page drops, so dropping a page back onto it does not detach
		/// it.
		/// </summary>
		private void ControlTabs_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.None;
		}

		private void ControlTabs_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Returns a floating page to the end of ControlTabs, not to its old position. A strip
		/// collapsed to one pixel wide is restored to 208.
		/// </summary>
		private void FloatingWindow_Closed(object sender, System.EventArgs e)
		{
			Form window = sender as Form;
			if (window != null) {
				TabPage page = window.Tag as TabPage;
				if (page != null) {
					ControlTabs.TabPages.Add(page);
					if (ControlTabs.Size.Width == 1) {
						ControlTabs.Size = new Size(208,ControlTabs.Height);
					}
				}
			}
		}

		/// <summary>
		/// Adding the page to the new TabControl removes it from ControlTabs, since a control has
		/// only one parent. The floating form keeps the page in Tag so FloatingWindow_Closed can
		/// return it.
		/// </summary>
		private void Show_Floating_Window(TabPage page)
		{
			Form floater = new Form();
			TabControl control = new TabControl();
			control.Dock = DockStyle.Fill;
			floater.Controls.Add(control);
			control.TabPages.Add(page);
			floater.ShowInTaskbar = false;
			floater.Tag = page;
			floater.MaximizeBox = false;
			floater.MinimizeBox = false;
			floater.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			floater.Text = page.Text;
			floater.Closed +=new EventHandler(this.FloatingWindow_Closed);
			// Owning the floater keeps it above the main window.
			floater.Owner = this;
			floater.Show();
			if (ControlTabs.TabPages.Count == 0) {
				// Once every page has been floated, the strip is shrunk to one pixel and the scene
				// is repainted in the freed space.
				ControlTabs.Size = new Size(1,ControlTabs.Height);
				if (ActiveScene != null) {
					ActiveScene.Refresh();
					ActiveScene.Focus();
				}
			}
		}

		/// <summary>
		/// Any mouse-down on the tab strip starts dragging the currently selected tab.
		/// </summary>
		private void ControlTabs_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (ControlTabs.SelectedTab != null && 
					ControlTabs.SelectedTab.DoDragDrop(ControlTabs.SelectedTab,DragDropEffects.Move)
					 == DragDropEffects.Move) {
				Show_Floating_Window(ControlTabs.SelectedTab);
			}
		}

		private void ProgressBarToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ProgressBarToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new DrawProgressBarTool(ActiveScene);
			}
		}

		private void FrameToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (FrameToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new DrawFrameTool(ActiveScene);
			}
		}

		private void EditBoxToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (EditBoxToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new DrawEditBoxTool(ActiveScene);
			}
		}

		private void SliderBarToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (SliderBarToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new DrawSliderBarTool(ActiveScene);
			}
		}

		private void ListBoxToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ListBoxToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new DrawListBoxTool(ActiveScene);
			}
		}

		private void ComboBoxToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ComboBoxToolButton.Checked && ActiveScene != null) {
				ActiveScene.Tool = new DrawComboBoxTool(ActiveScene);
			}
		}

		/// <summary>
		/// Deleting a library item disposes every component in its tag list before the item is
		/// removed. Every element of the tag list has to be IDisposable for the loop's cast to
		/// succeed.
		/// </summary>
		private void LibraryList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode) {
				case Keys.Back:
				case Keys.Delete:
					if (SelectedLibraryItem != null) {
						ArrayList comps = SelectedLibraryItem.Tag as ArrayList;
						if (comps != null) {
							foreach (IDisposable comp in comps) {
								comp.Dispose();
							}
						}
						SelectedLibraryItem.Tag = null;
						LibraryList.Items.Remove(SelectedLibraryItem);
					}
					break;
			}
		}

		/// <summary>
		/// Label editing is enabled only for this rename, and SceneTree_AfterLabelEdit turns it off
		/// again. With nothing selected, the root node is renamed.
		/// </summary>
		private void TreeRenameItem_Click(object sender, System.EventArgs e)
		{
			SceneTree.LabelEdit = true;
			if (SceneTree.SelectedNode != null) {
				SceneTree.SelectedNode.BeginEdit();
			}
			else {
				SceneTree.Nodes[0].BeginEdit();
			}
		}

		private void TreeHideAll_Click(object sender, System.EventArgs e)
		{
			// Acts on the selected node, or on the root when none is selected, and only on its
			// direct children. Each Checked change goes through SceneTree_BeforeCheck and
			// SceneTree_AfterCheck, which set EditorHidden.
			TreeNode node = SceneTree.Nodes[0];
			if (SceneTree.SelectedNode != null) {
				node = SceneTree.SelectedNode;
			}
			foreach (TreeNode n in node.Nodes) {
				n.Checked = false;
			}
		}

		private void TreeShowAllItem_Click(object sender, System.EventArgs e)
		{
			// Same target rules as Hide all children, checking the direct children instead.
			TreeNode node = SceneTree.Nodes[0];
			if (SceneTree.SelectedNode != null) {
				node = SceneTree.SelectedNode;
			}
			foreach (TreeNode n in node.Nodes) {
				n.Checked = true;
			}
		}

		/// <summary>
		/// The rebuild after a reorder happens on key release. The component is read before the
		/// rebuild, because the rebuild replaces every node, and is then found again to reselect
		/// it.
		/// </summary>
		private void SceneTree_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode) {
				case Keys.PageUp:
				case Keys.PageDown:
					if (SceneTree.SelectedNodes.Count == 1) {
						ComponentClass component = null;
						component = SceneTree.SelectedNodes[0].Tag as ComponentClass;
						Invalidate_Scene_Tree();
						if (component != null) {
							TreeNode node = Find_Node (component);
							if (node != null) {
								SceneTree.SelectedNode = node;
								node.EnsureVisible();
							}
						}
						e.Handled = true;
					}
					break;
			}
		}

		/// <summary>
		/// Records the expansion state on the component itself.
		/// </summary>
		private void SceneTree_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			ComponentClass comp = e.Node.Tag as ComponentClass;
			if (comp != null) {
				comp.Expanded = true;
			}
		}

		private void SceneTree_AfterCollapse(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			ComponentClass comp = e.Node.Tag as ComponentClass;
			if (comp != null) {
				comp.Expanded = false;
			}
		}

		/// <summary>
		/// Keeps at most one animation sheet. An open sheet is reused, refilled and brought
		/// forward.
		/// </summary>
		public void Create_Animation_Sheet()
		{
			if (AnimationSheetInternal == null) {
				AnimationSheetInternal = new AnimationSheet();
				AnimationSheetInternal.Owner = this;
				AnimationSheetInternal.Closing += new CancelEventHandler(AnimationSheet_Closing);
			}
			AnimationSheetInternal.Populate_Animations_List();
			AnimationSheetInternal.Show();
			AnimationSheetInternal.BringToFront();
		}

		private void AnimationSheet_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Dropping the reference makes the next Create_Animation_Sheet build a new sheet. The
			// tree is rebuilt when the sheet closes.
			AnimationSheetInternal = null;
			Invalidate_Scene_Tree();
		}
		
		private AnimationSheet AnimationSheetInternal = null;

		private void LanguageSubItem_Clicked(object sender, System.EventArgs e)
		{
			// With a scene open, the sender is the scene's merged copy of the item (see Sync_Merged_File_Menu).
			foreach (MenuItem item in LanguageItem.MenuItems) {
				// The main menu's items are matched by text, because the sender can be a different
				// MenuItem object with the same label.
				if (item.Text == ((MenuItem)sender).Text) {
					item.Checked = true;
					LocalizationClass.CurrentLanguage = item.Text;
				}
				else {
					item.Checked = false;
				}
			}
			// The sender's own sibling items are re-checked as well, so whichever copy of the menu
			// was clicked shows the new language.
			foreach (MenuItem shown in ((MenuItem)sender).Parent.MenuItems) {
				shown.Checked = shown.Text == LocalizationClass.CurrentLanguage;
			}
			if (ActiveScene != null) {
				// Graphics are rebuilt so text in the open scene reflects the new language.
				ActiveScene.Scene.Rebuild_Graphics();
			}
		}

		/// <summary>
		/// Replaces the open scene with a saved revision of the same file. Unsaved changes are
		/// discarded only after the user confirms.
		/// </summary>
		private void Revert_Scene_To(int revision_index) 
		{
			if (ActiveScene == null) {
				return;
			}
			if (!ActiveScene.Saved) {
				if (MessageBox.Show("Changes have been made to the scene, Revert Anyway?","Soldalio GUI Editor",MessageBoxButtons.OKCancel) == DialogResult.Cancel) {
					return;
				}
			}
			// The file name is read before closing, because Child_Closed sets ActiveScene to null.
			string filename = ActiveScene.Filename;
			// Suppresses the save prompt in Child_Closed, since the user has already agreed to
			// discard changes.
			HardClose = true;
			ActiveScene.Close();
			Revert_GUI_Scene_From_File(filename,revision_index);
		}

		private void RevertToItem_Click(object sender, System.EventArgs e)
		{
			// The dialog lists the scene's revisions, and its Selected value is passed on as the
			// revision index.
			RevertDialog rvdlg = new RevertDialog(ActiveScene.Get_Revision_List());
			if (rvdlg.ShowDialog() == DialogResult.OK) {
				Revert_Scene_To(rvdlg.Selected);
			}
		}

		private void RevertLastItem_Click(object sender, System.EventArgs e)
		{
			// Index 0 is the revision this item loads.
			Revert_Scene_To(0);
		}

		private void ClearRevisionsItem_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("Delete all backup revisions of the current scene?", "Soldalio GUI Editor", MessageBoxButtons.OKCancel) == DialogResult.OK) {
				// Once cleared, the scene's RevisionsCleared event disables the revision items
				// through Revisions_Cleared.
				ActiveScene.Clear_Revisions();
			}
		}

		/// <summary>
		/// Raised by the scene when it stores a revision. From then on all three revision items are
		/// available.
		/// </summary>
		private void Revision_Saved(object sender, EventArgs e)
		{
			RevertToItem.Enabled = true;
			RevertLastItem.Enabled = true;
			ClearRevisionsItem.Enabled = true;
			Sync_Merged_File_Menu();
		}

		// Mono copies the File menu into an MDI child's merged menu once, so later Enabled changes are copied there too.
		private void Sync_Merged_File_Menu()
		{
			// Copies Enabled by index from FileMenu into the first menu of the scene's merged
			// menu. Both must list the same items in the same order for each index to line up.
			if (ActiveScene != null && ActiveScene.MergedMenu != null) {
				for (int i = 0; i < FileMenu.MenuItems.Count; ++i) {
					ActiveScene.MergedMenu.MenuItems[0].MenuItems[i].Enabled = FileMenu.MenuItems[i].Enabled;
				}
			}
		}

		private void Revisions_Cleared(object sender, EventArgs e)
		{
			RevertToItem.Enabled = false;
			RevertLastItem.Enabled = false;
			ClearRevisionsItem.Enabled = false;
			Sync_Merged_File_Menu();
		}

		/// <summary>
		/// Raised when a scene's revisions are loaded. The revision items follow whether any
		/// revision list exists.
		/// </summary>
		private void Revisions_Loaded(object sender, EventArgs e)
		{
			if (ActiveScene == null) {
				return;
			}
			if (ActiveScene.Get_Revision_List() != null) {
				RevertToItem.Enabled = true;
				RevertLastItem.Enabled = true;
				ClearRevisionsItem.Enabled = true;
			}
			else {
				RevertToItem.Enabled = false;
				RevertLastItem.Enabled = false;
				ClearRevisionsItem.Enabled = false;
			}
			Sync_Merged_File_Menu();
		}

		/// <summary>
		/// Leaving the zoom tool while zoomed asks first. Answering No re-checks the zoom button,
		/// which raises this handler again with Checked true and installs a fresh ZoomTool, and the
		/// radio group unchecks the other button.
		/// </summary>
		private void ZoomToolButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ActiveScene != null) {
				if (ZoomToolButton.Checked) {
					ActiveScene.Tool = new ZoomTool(ActiveScene);
				}
				else {
					if (!ActiveScene.Zoomed || MessageBox.Show("This will exit the zoomed view.  Do you want to continue?","Soldalio GUI Editor",MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes) {			
						ActiveScene.Clear_Zoom();
					}
					else {
						ZoomToolButton.Checked = true;
					}
				}
			}
		}

		/// <summary>
		/// Ctrl+Z and Ctrl+Y map to the scene's Undo and Redo when a scene is open.
		/// </summary>
		private void GUIEditorForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode) {
				case Keys.Z:
					if (e.Control && ActiveScene != null) {
						ActiveScene.Undo();
						e.SuppressKeyPress = true;
					}
					break;
				case Keys.Y:
					if (e.Control && ActiveScene != null) {
						ActiveScene.Redo();
						e.SuppressKeyPress = true;
					}
					break;
			}
		}

		private void SceneTree_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
			
		}
	}
}
