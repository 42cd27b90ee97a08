/*
 * Main window of a tool that loads a set of game-object XML files into a DataMinerClass, shows
 * them in a tree whose children are built on expansion, and lets the user search, edit, save and
 * tabulate the data. Loading runs in a fixed order: open the file list, analyze, resolve
 * inheritance, cross-reference, then rebuild the tree, with messages collected in one shared list
 * that the analysis window displays. A table is built in two steps: "For Each" paths picked from
 * the tree choose the rows, and value specs added relative to those paths become the columns, all
 * kept in one QueryClass. Every edit first goes through a check-out step that makes the database
 * writable, then marks the database Modified so that closing or reloading asks to save. Tree nodes
 * carry TreeTagClass tags that link each TreeNode to its XmlNodeClass, and top-level nodes are
 * matched to databases through those tags.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace DataMiner
{
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Marker compared against XmlNodeClass.Error by DeleteAllIgnoredDataMenuItem_Click to pick
		/// the nodes it removes.
		/// </summary>
		private const int ERROR_NOT_IN_DEFAULT = 1;
		/// <summary>
		/// Marker compared against XmlNodeClass.Error by DeleteUnreferencedDataMI_Click; each node
		/// carrying it is removed together with the whitespace node before it.
		/// </summary>
		private const int ERROR_UNREFERENCED = 6;

		/// <summary>
		/// Holds every loaded database, indexed 0..Database_Count-1; LoadGameObjects replaces it
		/// with a new instance on each load.
		/// </summary>
		private DataMinerClass MainDataMiner;
		/// <summary>
		/// Cleared and refilled by loading, analysis, unreferenced-data search and behavior-type
		/// correction, then handed to the analysis window through Show_Analysis_Window.
		/// </summary>
		private ArrayList DisplayMessageList;
		/// <summary>
		/// Starts as a bare name opened relative to XMLDirectory; after the open dialog it holds
		/// the full path the user chose.
		/// </summary>
		private string GameObjectFilename;

		/// <summary>
		/// The Make Table query: its Paths are the For Each paths and its values are the column
		/// specs; replaced on every load and whenever table rules are loaded.
		/// </summary>
		private DataMinerClass.QueryClass Query;

		/// <summary>
		/// Set only after a load has opened its files; Find, Find All, Make Table, Analyze and the
		/// unsaved-data prompt in OK_To_Close all check it.
		/// </summary>
		private bool GameObjectsLoaded;
		/// <summary>
		/// True once a For Each path is added or table rules are loaded; Make Table refuses to run
		/// while it is false.
		/// </summary>
		private bool ForEachSet;

		/// <summary>
		/// Current directory used while analyzing and cross-referencing, so DatabaseMapExport.xml
		/// and DataMinerXRef.xml resolve against it; recomputed as two folders above the XML folder
		/// when a file is chosen.
		/// </summary>
		private string ExecutableDirectory;
		/// <summary>
		/// Folder the game-object files are read from and written to; file operations set it as the
		/// current directory first because database file names are passed as they stand.
		/// </summary>
		private string XMLDirectory;

		/// <summary>
		/// Lets Form1_Activated open the database dialog only once, on the first Activated or Shown
		/// event.
		/// </summary>
		private bool FirstActivation;

		/// <summary>
		/// Most recent table window; Make Table creates a new one each time.
		/// </summary>
		private ParameterTable MainParameterTable;

		/// <summary>
		/// Single Find All window, cleared and reused; FindAllWindowClosed sets it back to null so
		/// the next Find All creates a new one.
		/// </summary>
		private FindAllWindow MainFindAllWindow;

		/// <summary>
		/// Single analysis window; XML_Analysis_Window_Closed sets it back to null so the next
		/// request creates a new one.
		/// </summary>
		private XmlFileAnalysis XMLAnalysisWindow;

		private System.Windows.Forms.Label GameObjectTreeLabel;
		private System.Windows.Forms.TreeView GameObjectTreeView;
		private System.Windows.Forms.Button AddButton;
		private System.Windows.Forms.Button DeleteButton;
		private System.Windows.Forms.Button MoveUpButton;
		private System.Windows.Forms.Button MoveDownButton;
		private System.Windows.Forms.TextBox StatusTextBox;
		private System.Windows.Forms.ListBox ValueListBox;
		private System.Windows.Forms.Label ValueLabel;
		private System.Windows.Forms.Button ClearButton;
		private System.Windows.Forms.Button MakeTableButton;
		private System.Windows.Forms.Button ForEachButton;
		private System.Windows.Forms.Button AddAttributeButton;
		private System.Windows.Forms.TextBox AttributeTextBox;
		private System.Windows.Forms.Button FindNextButton;
		private System.Windows.Forms.TextBox FindTextBox;
		private System.Windows.Forms.CheckBox AddNameCheckBox;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button FindPreviousButton;
		private System.Windows.Forms.CheckBox WholeWordCheckBox;
		private System.Windows.Forms.Button FindAllButton;
		private System.Windows.Forms.ListBox ForEachListBox;
		private System.Windows.Forms.Button ClearForEachButton;
		private System.Windows.Forms.Label StatusLabel;
		private System.Windows.Forms.Button AnalyzeObjectsButton;
		private System.Windows.Forms.MenuItem ExitMI;
		private System.Windows.Forms.MenuItem FileMenu;
		private System.Windows.Forms.MenuItem ViewMenu;
		private System.Windows.Forms.MenuItem SortInheritedMI;
		private System.Windows.Forms.MenuItem CollapseAllMI;
		private System.Windows.Forms.MenuItem SaveXMLFileMI;
		private System.Windows.Forms.MenuItem CheckOutFileMI;
		private System.Windows.Forms.MenuItem SortFileListMI;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.ImageList NodeIconImageList;
		private System.Windows.Forms.ContextMenu GameObjectPopUpMenu;
		private System.Windows.Forms.MenuItem CheckOutXMLFilePopUpMI;
		private System.Windows.Forms.MenuItem SaveXMLFilePopUpMI;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem OverrideInheritedValuePopUpMI;
		private System.Windows.Forms.MenuItem DeletePopUpMI;
		private System.Windows.Forms.MenuItem EditPopUpMI;
		private System.Windows.Forms.MenuItem XmlFileAnalysisMI;
		private System.Windows.Forms.MenuItem ReloadDatabaseMI;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem AddElementPopUpMI;
		private System.Windows.Forms.MenuItem AddChildElementPopUpMI;
		private System.Windows.Forms.MenuItem ShowCommentsMI;
		private System.Windows.Forms.MenuItem ShowWhitespaceMI;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem SaveAllXMLFilesMI;
		private System.Windows.Forms.MenuItem OpenDatabaseMI;
		private System.Windows.Forms.MenuItem SaveTableRulesMI;
		private System.Windows.Forms.MenuItem LoadTableRulesMI;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem FindUnreferencedDataMI;
		private System.Windows.Forms.MenuItem FixFormattingPopUpMI;
		private System.Windows.Forms.MenuItem GoToNonXRefMI;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem DeleteAllEntriesWithPathMI;
		private System.Windows.Forms.MenuItem ToolsMI;
		private System.Windows.Forms.MenuItem DeleteUnreferencedDataMI;
		private System.Windows.Forms.MenuItem FixBehaviorTypesMI;
		private System.Windows.Forms.MenuItem DeleteAllIgnoredDataMenuItem;
		private System.Windows.Forms.ContextMenu ForEachPopUpMenu;
		private System.Windows.Forms.MenuItem ForEachPopUpEditMenuItem;

		/// <summary>
		/// Designer container that owns mainMenu1 and NodeIconImageList; DisposeComponents disposes
		/// it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// State flags and window fields are set before the controls exist; if building the
		/// controls or the paths throws, the form is disposed and the same exception is rethrown to
		/// the caller.
		/// </summary>
		public Form1()
		{
			GameObjectsLoaded = false;
			ForEachSet = false;
			FirstActivation = true;

			MainParameterTable = null;
			MainFindAllWindow = null;
			XMLAnalysisWindow = null;

			try
			{
				InitializeComponent();

				// The current directory at start-up is taken as the executable folder, and the XML
				// folder is assumed to be Data\XML beneath it until a file is picked in the open
				// dialog.
				ExecutableDirectory = Directory.GetCurrentDirectory();
				XMLDirectory = ExecutableDirectory + "\\Data\\XML";
				GameObjectFilename = "DataMinerXMLFiles.xml";
				DisplayMessageList = new ArrayList();
			}
			catch
			{
				// Releases the partly created controls so a failed construction leaves nothing
				// behind before the exception continues.
				base.Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// Null only if InitializeComponent never created the container, which is why it is tested
		/// before disposing.
		/// </summary>
		private void DisposeComponents()
		{
			if (components != null)
			{
				components.Dispose();
			}
		}

		/// <summary>
		/// Builds the menus, the tree with its context menu, the For Each and value lists and the
		/// buttons, and wires every handler; both Activated and Shown are routed to
		/// Form1_Activated.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.FileMenu = new System.Windows.Forms.MenuItem();
			this.CheckOutFileMI = new System.Windows.Forms.MenuItem();
			this.SaveXMLFileMI = new System.Windows.Forms.MenuItem();
			this.SaveAllXMLFilesMI = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.OpenDatabaseMI = new System.Windows.Forms.MenuItem();
			this.ReloadDatabaseMI = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.LoadTableRulesMI = new System.Windows.Forms.MenuItem();
			this.SaveTableRulesMI = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.ExitMI = new System.Windows.Forms.MenuItem();
			this.ViewMenu = new System.Windows.Forms.MenuItem();
			this.XmlFileAnalysisMI = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.SortFileListMI = new System.Windows.Forms.MenuItem();
			this.SortInheritedMI = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.ShowCommentsMI = new System.Windows.Forms.MenuItem();
			this.ShowWhitespaceMI = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.CollapseAllMI = new System.Windows.Forms.MenuItem();
			this.ToolsMI = new System.Windows.Forms.MenuItem();
			this.DeleteUnreferencedDataMI = new System.Windows.Forms.MenuItem();
			this.FixBehaviorTypesMI = new System.Windows.Forms.MenuItem();
			this.DeleteAllIgnoredDataMenuItem = new System.Windows.Forms.MenuItem();
			this.StatusLabel = new System.Windows.Forms.Label();
			this.StatusTextBox = new System.Windows.Forms.TextBox();
			this.GameObjectTreeView = new System.Windows.Forms.TreeView();
			this.GameObjectPopUpMenu = new System.Windows.Forms.ContextMenu();
			this.EditPopUpMI = new System.Windows.Forms.MenuItem();
			this.AddElementPopUpMI = new System.Windows.Forms.MenuItem();
			this.AddChildElementPopUpMI = new System.Windows.Forms.MenuItem();
			this.OverrideInheritedValuePopUpMI = new System.Windows.Forms.MenuItem();
			this.DeletePopUpMI = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.GoToNonXRefMI = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.CheckOutXMLFilePopUpMI = new System.Windows.Forms.MenuItem();
			this.SaveXMLFilePopUpMI = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.FindUnreferencedDataMI = new System.Windows.Forms.MenuItem();
			this.DeleteAllEntriesWithPathMI = new System.Windows.Forms.MenuItem();
			this.FixFormattingPopUpMI = new System.Windows.Forms.MenuItem();
			this.NodeIconImageList = new System.Windows.Forms.ImageList(this.components);
			this.GameObjectTreeLabel = new System.Windows.Forms.Label();
			this.ValueListBox = new System.Windows.Forms.ListBox();
			this.AddButton = new System.Windows.Forms.Button();
			this.DeleteButton = new System.Windows.Forms.Button();
			this.MoveUpButton = new System.Windows.Forms.Button();
			this.MoveDownButton = new System.Windows.Forms.Button();
			this.ValueLabel = new System.Windows.Forms.Label();
			this.ClearButton = new System.Windows.Forms.Button();
			this.MakeTableButton = new System.Windows.Forms.Button();
			this.ForEachButton = new System.Windows.Forms.Button();
			this.AddAttributeButton = new System.Windows.Forms.Button();
			this.AttributeTextBox = new System.Windows.Forms.TextBox();
			this.FindNextButton = new System.Windows.Forms.Button();
			this.FindTextBox = new System.Windows.Forms.TextBox();
			this.AddNameCheckBox = new System.Windows.Forms.CheckBox();
			this.FindPreviousButton = new System.Windows.Forms.Button();
			this.WholeWordCheckBox = new System.Windows.Forms.CheckBox();
			this.FindAllButton = new System.Windows.Forms.Button();
			this.ForEachListBox = new System.Windows.Forms.ListBox();
			this.ForEachPopUpMenu = new System.Windows.Forms.ContextMenu();
			this.ForEachPopUpEditMenuItem = new System.Windows.Forms.MenuItem();
			this.ClearForEachButton = new System.Windows.Forms.Button();
			this.AnalyzeObjectsButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.FileMenu,
																					  this.ViewMenu,
																					  this.ToolsMI});
			// 
			// FileMenu
			// 
			this.FileMenu.Index = 0;
			this.FileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.CheckOutFileMI,
																					 this.SaveXMLFileMI,
																					 this.SaveAllXMLFilesMI,
																					 this.menuItem3,
																					 this.OpenDatabaseMI,
																					 this.ReloadDatabaseMI,
																					 this.menuItem5,
																					 this.LoadTableRulesMI,
																					 this.SaveTableRulesMI,
																					 this.menuItem9,
																					 this.ExitMI});
			this.FileMenu.Text = "&File";
			this.FileMenu.Popup += new System.EventHandler(this.FileMenu_Popup);
			// 
			// CheckOutFileMI
			// 
			this.CheckOutFileMI.Index = 0;
			this.CheckOutFileMI.Text = "Check Out XML File";
			this.CheckOutFileMI.Click += new System.EventHandler(this.CheckOutFileMI_Click);
			// 
			// SaveXMLFileMI
			// 
			this.SaveXMLFileMI.Index = 1;
			this.SaveXMLFileMI.Text = "Save XML File";
			this.SaveXMLFileMI.Click += new System.EventHandler(this.SaveXMLFileMI_Click);
			// 
			// SaveAllXMLFilesMI
			// 
			this.SaveAllXMLFilesMI.Enabled = false;
			this.SaveAllXMLFilesMI.Index = 2;
			this.SaveAllXMLFilesMI.Text = "Save All XML Files";
			this.SaveAllXMLFilesMI.Click += new System.EventHandler(this.SaveAllXMLFilesMI_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 3;
			this.menuItem3.Text = "-";
			// 
			// OpenDatabaseMI
			// 
			this.OpenDatabaseMI.Index = 4;
			this.OpenDatabaseMI.Text = "&Open Database";
			this.OpenDatabaseMI.Click += new System.EventHandler(this.OpenDatabaseMI_Click);
			// 
			// ReloadDatabaseMI
			// 
			this.ReloadDatabaseMI.Enabled = false;
			this.ReloadDatabaseMI.Index = 5;
			this.ReloadDatabaseMI.Text = "&Reload Database";
			this.ReloadDatabaseMI.Click += new System.EventHandler(this.ReloadDatabaseMI_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 6;
			this.menuItem5.Text = "-";
			// 
			// LoadTableRulesMI
			// 
			this.LoadTableRulesMI.Index = 7;
			this.LoadTableRulesMI.Text = "&Load Table Rules";
			this.LoadTableRulesMI.Click += new System.EventHandler(this.LoadTableRulesMI_Click);
			// 
			// SaveTableRulesMI
			// 
			this.SaveTableRulesMI.Index = 8;
			this.SaveTableRulesMI.Text = "&Save Table Rules";
			this.SaveTableRulesMI.Click += new System.EventHandler(this.SaveTableRulesMI_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 9;
			this.menuItem9.Text = "-";
			// 
			// ExitMI
			// 
			this.ExitMI.Index = 10;
			this.ExitMI.Text = "E&xit";
			this.ExitMI.Click += new System.EventHandler(this.ExitMI_Click);
			// 
			// ViewMenu
			// 
			this.ViewMenu.Index = 1;
			this.ViewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.XmlFileAnalysisMI,
																					 this.menuItem2,
																					 this.SortFileListMI,
																					 this.SortInheritedMI,
																					 this.menuItem1,
																					 this.ShowCommentsMI,
																					 this.ShowWhitespaceMI,
																					 this.menuItem4,
																					 this.CollapseAllMI});
			this.ViewMenu.Text = "&View";
			// 
			// XmlFileAnalysisMI
			// 
			this.XmlFileAnalysisMI.Index = 0;
			this.XmlFileAnalysisMI.Text = "&XML File Analysis window";
			this.XmlFileAnalysisMI.Click += new System.EventHandler(this.XmlFileAnalysisMI_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "-";
			// 
			// SortFileListMI
			// 
			this.SortFileListMI.Checked = true;
			this.SortFileListMI.Index = 2;
			this.SortFileListMI.Text = "Sort File List";
			this.SortFileListMI.Click += new System.EventHandler(this.SortFileListMI_Click);
			// 
			// SortInheritedMI
			// 
			this.SortInheritedMI.Checked = true;
			this.SortInheritedMI.Index = 3;
			this.SortInheritedMI.Text = "Put Inherited Last";
			this.SortInheritedMI.Click += new System.EventHandler(this.SortInheritedMI_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 4;
			this.menuItem1.Text = "-";
			// 
			// ShowCommentsMI
			// 
			this.ShowCommentsMI.Checked = true;
			this.ShowCommentsMI.Index = 5;
			this.ShowCommentsMI.Text = "Show Comments";
			this.ShowCommentsMI.Click += new System.EventHandler(this.ShowCommentsMI_Click);
			// 
			// ShowWhitespaceMI
			// 
			this.ShowWhitespaceMI.Index = 6;
			this.ShowWhitespaceMI.Text = "Show Whitespace";
			this.ShowWhitespaceMI.Click += new System.EventHandler(this.ShowWhitespaceMI_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 7;
			this.menuItem4.Text = "-";
			// 
			// CollapseAllMI
			// 
			this.CollapseAllMI.Index = 8;
			this.CollapseAllMI.Text = "Collapse All";
			this.CollapseAllMI.Click += new System.EventHandler(this.CollapseAllMI_Click);
			// 
			// ToolsMI
			// 
			this.ToolsMI.Index = 2;
			this.ToolsMI.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.DeleteUnreferencedDataMI,
																					this.FixBehaviorTypesMI,
																					this.DeleteAllIgnoredDataMenuItem});
			this.ToolsMI.Text = "Tools";
			// 
			// DeleteUnreferencedDataMI
			// 
			this.DeleteUnreferencedDataMI.Index = 0;
			this.DeleteUnreferencedDataMI.Text = "Delete Unreferenced Data";
			this.DeleteUnreferencedDataMI.Click += new System.EventHandler(this.DeleteUnreferencedDataMI_Click);
			// 
			// FixBehaviorTypesMI
			// 
			this.FixBehaviorTypesMI.Index = 1;
			this.FixBehaviorTypesMI.Text = "Fix BehaviorTypes members";
			this.FixBehaviorTypesMI.Click += new System.EventHandler(this.FixBehaviorTypesMI_Click);
			// 
			// DeleteAllIgnoredDataMenuItem
			// 
			this.DeleteAllIgnoredDataMenuItem.Index = 2;
			this.DeleteAllIgnoredDataMenuItem.Text = "Delete All Data Ignored by Code";
			this.DeleteAllIgnoredDataMenuItem.Click += new System.EventHandler(this.DeleteAllIgnoredDataMenuItem_Click);
			// 
			// StatusLabel
			// 
			this.StatusLabel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.StatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.StatusLabel.Location = new System.Drawing.Point(32, 816);
			this.StatusLabel.Name = "StatusLabel";
			this.StatusLabel.Size = new System.Drawing.Size(40, 16);
			this.StatusLabel.TabIndex = 0;
			this.StatusLabel.Text = "Status:";
			this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// StatusTextBox
			// 
			this.StatusTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.StatusTextBox.Location = new System.Drawing.Point(80, 816);
			this.StatusTextBox.Name = "StatusTextBox";
			this.StatusTextBox.ReadOnly = true;
			this.StatusTextBox.Size = new System.Drawing.Size(848, 20);
			this.StatusTextBox.TabIndex = 1;
			this.StatusTextBox.Text = "No Game Object database loaded.";
			// 
			// GameObjectTreeView
			// 
			this.GameObjectTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.GameObjectTreeView.ContextMenu = this.GameObjectPopUpMenu;
			this.GameObjectTreeView.ImageIndex = 1;
			this.GameObjectTreeView.ImageList = this.NodeIconImageList;
			this.GameObjectTreeView.Location = new System.Drawing.Point(24, 40);
			this.GameObjectTreeView.Name = "GameObjectTreeView";
			this.GameObjectTreeView.SelectedImageIndex = 1;
			this.GameObjectTreeView.Size = new System.Drawing.Size(896, 506);
			this.GameObjectTreeView.TabIndex = 2;
			this.GameObjectTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.GameObjectTreeView_BeforeExpand);
			this.GameObjectTreeView.DoubleClick += new System.EventHandler(this.GameObjectTreeView_DoubleClick);
			this.GameObjectTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.GameObjectTreeView_AfterSelect);
			this.GameObjectTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GameObjectTreeView_KeyDown);
			this.GameObjectTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GameObjectTreeView_MouseDown);
			// 
			// GameObjectPopUpMenu
			// 
			this.GameObjectPopUpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								this.EditPopUpMI,
																								this.AddElementPopUpMI,
																								this.AddChildElementPopUpMI,
																								this.OverrideInheritedValuePopUpMI,
																								this.DeletePopUpMI,
																								this.menuItem10,
																								this.GoToNonXRefMI,
																								this.menuItem6,
																								this.CheckOutXMLFilePopUpMI,
																								this.SaveXMLFilePopUpMI,
																								this.menuItem7,
																								this.FindUnreferencedDataMI,
																								this.DeleteAllEntriesWithPathMI,
																								this.FixFormattingPopUpMI});
			this.GameObjectPopUpMenu.Popup += new System.EventHandler(this.GameObjectPopUpMenu_Popup);
			// 
			// EditPopUpMI
			// 
			this.EditPopUpMI.Enabled = false;
			this.EditPopUpMI.Index = 0;
			this.EditPopUpMI.Text = "Edit";
			this.EditPopUpMI.Click += new System.EventHandler(this.EditPopUpMI_Click);
			// 
			// AddElementPopUpMI
			// 
			this.AddElementPopUpMI.Enabled = false;
			this.AddElementPopUpMI.Index = 1;
			this.AddElementPopUpMI.Text = "Add Element";
			this.AddElementPopUpMI.Click += new System.EventHandler(this.AddElementPopUpMI_Click);
			// 
			// AddChildElementPopUpMI
			// 
			this.AddChildElementPopUpMI.Enabled = false;
			this.AddChildElementPopUpMI.Index = 2;
			this.AddChildElementPopUpMI.Text = "Add Child Element";
			this.AddChildElementPopUpMI.Click += new System.EventHandler(this.AddChildElementPopUpMI_Click);
			// 
			// OverrideInheritedValuePopUpMI
			// 
			this.OverrideInheritedValuePopUpMI.Enabled = false;
			this.OverrideInheritedValuePopUpMI.Index = 3;
			this.OverrideInheritedValuePopUpMI.Text = "Override Inherited Value";
			this.OverrideInheritedValuePopUpMI.Click += new System.EventHandler(this.OverrideInheritedValuePopUpMI_Click);
			// 
			// DeletePopUpMI
			// 
			this.DeletePopUpMI.Enabled = false;
			this.DeletePopUpMI.Index = 4;
			this.DeletePopUpMI.Text = "Delete";
			this.DeletePopUpMI.Click += new System.EventHandler(this.DeletePopUpMI_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 5;
			this.menuItem10.Text = "-";
			// 
			// GoToNonXRefMI
			// 
			this.GoToNonXRefMI.Enabled = false;
			this.GoToNonXRefMI.Index = 6;
			this.GoToNonXRefMI.Text = "Go to original (non-Xref) object";
			this.GoToNonXRefMI.Click += new System.EventHandler(this.GoToNonXRefMI_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 7;
			this.menuItem6.Text = "-";
			// 
			// CheckOutXMLFilePopUpMI
			// 
			this.CheckOutXMLFilePopUpMI.Enabled = false;
			this.CheckOutXMLFilePopUpMI.Index = 8;
			this.CheckOutXMLFilePopUpMI.Text = "Check Out XML File";
			this.CheckOutXMLFilePopUpMI.Click += new System.EventHandler(this.CheckOutXMLFilePopUpMI_Click);
			// 
			// SaveXMLFilePopUpMI
			// 
			this.SaveXMLFilePopUpMI.Enabled = false;
			this.SaveXMLFilePopUpMI.Index = 9;
			this.SaveXMLFilePopUpMI.Text = "Save XML File";
			this.SaveXMLFilePopUpMI.Click += new System.EventHandler(this.SaveXMLFilePopUpMI_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 10;
			this.menuItem7.Text = "-";
			// 
			// FindUnreferencedDataMI
			// 
			this.FindUnreferencedDataMI.Enabled = false;
			this.FindUnreferencedDataMI.Index = 11;
			this.FindUnreferencedDataMI.Text = "Find Unreferenced Data";
			this.FindUnreferencedDataMI.Click += new System.EventHandler(this.FindUnreferencedDataMI_Click);
			// 
			// DeleteAllEntriesWithPathMI
			// 
			this.DeleteAllEntriesWithPathMI.Enabled = false;
			this.DeleteAllEntriesWithPathMI.Index = 12;
			this.DeleteAllEntriesWithPathMI.Text = "Delete all entries with this path...";
			this.DeleteAllEntriesWithPathMI.Click += new System.EventHandler(this.DeleteAllEntriesWithPathMI_Click);
			// 
			// FixFormattingPopUpMI
			// 
			this.FixFormattingPopUpMI.Enabled = false;
			this.FixFormattingPopUpMI.Index = 13;
			this.FixFormattingPopUpMI.Text = "Fix Formatting";
			this.FixFormattingPopUpMI.Click += new System.EventHandler(this.FixFormattingPopUpMI_Click);
			// 
			// NodeIconImageList
			// 
			this.NodeIconImageList.Images.AddStrip(new System.Drawing.Bitmap(80, 16)); // the node icons' art is missing: five blank placeholders
			this.NodeIconImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.NodeIconImageList.Images.SetKeyName(0, "");
			this.NodeIconImageList.Images.SetKeyName(1, "");
			this.NodeIconImageList.Images.SetKeyName(2, "");
			this.NodeIconImageList.Images.SetKeyName(3, "");
			this.NodeIconImageList.Images.SetKeyName(4, "");
			// 
			// GameObjectTreeLabel
			// 
			this.GameObjectTreeLabel.Location = new System.Drawing.Point(24, 16);
			this.GameObjectTreeLabel.Name = "GameObjectTreeLabel";
			this.GameObjectTreeLabel.Size = new System.Drawing.Size(100, 16);
			this.GameObjectTreeLabel.TabIndex = 3;
			this.GameObjectTreeLabel.Text = "Game Objects";
			// 
			// ValueListBox
			// 
			this.ValueListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ValueListBox.Location = new System.Drawing.Point(200, 656);
			this.ValueListBox.Name = "ValueListBox";
			this.ValueListBox.Size = new System.Drawing.Size(728, 147);
			this.ValueListBox.TabIndex = 6;
			// 
			// AddButton
			// 
			this.AddButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.AddButton.Location = new System.Drawing.Point(24, 712);
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(75, 23);
			this.AddButton.TabIndex = 7;
			this.AddButton.Text = "Add";
			this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
			// 
			// DeleteButton
			// 
			this.DeleteButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.DeleteButton.Location = new System.Drawing.Point(112, 712);
			this.DeleteButton.Name = "DeleteButton";
			this.DeleteButton.Size = new System.Drawing.Size(75, 23);
			this.DeleteButton.TabIndex = 8;
			this.DeleteButton.Text = "Delete";
			this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
			// 
			// MoveUpButton
			// 
			this.MoveUpButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.MoveUpButton.Location = new System.Drawing.Point(112, 744);
			this.MoveUpButton.Name = "MoveUpButton";
			this.MoveUpButton.Size = new System.Drawing.Size(75, 23);
			this.MoveUpButton.TabIndex = 9;
			this.MoveUpButton.Text = "Move Up";
			this.MoveUpButton.Click += new System.EventHandler(this.MoveUpButton_Click);
			// 
			// MoveDownButton
			// 
			this.MoveDownButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.MoveDownButton.Location = new System.Drawing.Point(112, 776);
			this.MoveDownButton.Name = "MoveDownButton";
			this.MoveDownButton.Size = new System.Drawing.Size(75, 23);
			this.MoveDownButton.TabIndex = 10;
			this.MoveDownButton.Text = "Move Down";
			this.MoveDownButton.Click += new System.EventHandler(this.MoveDownButton_Click);
			// 
			// ValueLabel
			// 
			this.ValueLabel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.ValueLabel.Location = new System.Drawing.Point(128, 656);
			this.ValueLabel.Name = "ValueLabel";
			this.ValueLabel.Size = new System.Drawing.Size(56, 16);
			this.ValueLabel.TabIndex = 11;
			this.ValueLabel.Text = "Values:";
			this.ValueLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// ClearButton
			// 
			this.ClearButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.ClearButton.Location = new System.Drawing.Point(24, 744);
			this.ClearButton.Name = "ClearButton";
			this.ClearButton.Size = new System.Drawing.Size(75, 23);
			this.ClearButton.TabIndex = 12;
			this.ClearButton.Text = "Clear";
			this.ClearButton.Click += new System.EventHandler(this.ClearButton_Click);
			// 
			// MakeTableButton
			// 
			this.MakeTableButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.MakeTableButton.Location = new System.Drawing.Point(24, 776);
			this.MakeTableButton.Name = "MakeTableButton";
			this.MakeTableButton.Size = new System.Drawing.Size(75, 23);
			this.MakeTableButton.TabIndex = 15;
			this.MakeTableButton.Text = "Make Table";
			this.MakeTableButton.Click += new System.EventHandler(this.MakeTableButton_Click);
			// 
			// ForEachButton
			// 
			this.ForEachButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.ForEachButton.Location = new System.Drawing.Point(24, 592);
			this.ForEachButton.Name = "ForEachButton";
			this.ForEachButton.Size = new System.Drawing.Size(75, 23);
			this.ForEachButton.TabIndex = 20;
			this.ForEachButton.Text = "For Each:";
			this.ForEachButton.Click += new System.EventHandler(this.ForEachButton_Click);
			// 
			// AddAttributeButton
			// 
			this.AddAttributeButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.AddAttributeButton.Location = new System.Drawing.Point(24, 680);
			this.AddAttributeButton.Name = "AddAttributeButton";
			this.AddAttributeButton.Size = new System.Drawing.Size(75, 23);
			this.AddAttributeButton.TabIndex = 21;
			this.AddAttributeButton.Text = "Add Attr";
			this.AddAttributeButton.Click += new System.EventHandler(this.AddAttributeButton_Click);
			// 
			// AttributeTextBox
			// 
			this.AttributeTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.AttributeTextBox.Location = new System.Drawing.Point(112, 680);
			this.AttributeTextBox.Name = "AttributeTextBox";
			this.AttributeTextBox.Size = new System.Drawing.Size(80, 20);
			this.AttributeTextBox.TabIndex = 22;
			this.AttributeTextBox.Text = "Name";
			// 
			// FindNextButton
			// 
			this.FindNextButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.FindNextButton.Location = new System.Drawing.Point(112, 560);
			this.FindNextButton.Name = "FindNextButton";
			this.FindNextButton.Size = new System.Drawing.Size(75, 23);
			this.FindNextButton.TabIndex = 31;
			this.FindNextButton.Text = "Find Next";
			this.FindNextButton.Click += new System.EventHandler(this.FindNextButton_Click);
			// 
			// FindTextBox
			// 
			this.FindTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.FindTextBox.Location = new System.Drawing.Point(288, 560);
			this.FindTextBox.Name = "FindTextBox";
			this.FindTextBox.Size = new System.Drawing.Size(312, 20);
			this.FindTextBox.TabIndex = 27;
			this.FindTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindTextBox_KeyDown);
			// 
			// AddNameCheckBox
			// 
			this.AddNameCheckBox.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.AddNameCheckBox.Checked = true;
			this.AddNameCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.AddNameCheckBox.Location = new System.Drawing.Point(528, 592);
			this.AddNameCheckBox.Name = "AddNameCheckBox";
			this.AddNameCheckBox.Size = new System.Drawing.Size(120, 24);
			this.AddNameCheckBox.TabIndex = 29;
			this.AddNameCheckBox.Text = "Add Name";
			// 
			// FindPreviousButton
			// 
			this.FindPreviousButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.FindPreviousButton.Location = new System.Drawing.Point(24, 560);
			this.FindPreviousButton.Name = "FindPreviousButton";
			this.FindPreviousButton.Size = new System.Drawing.Size(75, 23);
			this.FindPreviousButton.TabIndex = 30;
			this.FindPreviousButton.Text = "Find Prev";
			this.FindPreviousButton.Click += new System.EventHandler(this.FindPreviousButton_Click);
			// 
			// WholeWordCheckBox
			// 
			this.WholeWordCheckBox.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.WholeWordCheckBox.Location = new System.Drawing.Point(616, 560);
			this.WholeWordCheckBox.Name = "WholeWordCheckBox";
			this.WholeWordCheckBox.Size = new System.Drawing.Size(88, 24);
			this.WholeWordCheckBox.TabIndex = 31;
			this.WholeWordCheckBox.Text = "Whole word";
			// 
			// FindAllButton
			// 
			this.FindAllButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.FindAllButton.Location = new System.Drawing.Point(200, 560);
			this.FindAllButton.Name = "FindAllButton";
			this.FindAllButton.Size = new System.Drawing.Size(75, 23);
			this.FindAllButton.TabIndex = 28;
			this.FindAllButton.Text = "Find All";
			this.FindAllButton.Click += new System.EventHandler(this.FindAllButton_Click);
			// 
			// ForEachListBox
			// 
			this.ForEachListBox.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.ForEachListBox.ContextMenu = this.ForEachPopUpMenu;
			this.ForEachListBox.Location = new System.Drawing.Point(112, 592);
			this.ForEachListBox.Name = "ForEachListBox";
			this.ForEachListBox.Size = new System.Drawing.Size(400, 56);
			this.ForEachListBox.TabIndex = 32;
			// 
			// ForEachPopUpMenu
			// 
			this.ForEachPopUpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.ForEachPopUpEditMenuItem});
			// 
			// ForEachPopUpEditMenuItem
			// 
			this.ForEachPopUpEditMenuItem.Index = 0;
			this.ForEachPopUpEditMenuItem.Text = "Edit";
			this.ForEachPopUpEditMenuItem.Click += new System.EventHandler(this.ForEachPopUpEditMenuItem_Click);
			// 
			// ClearForEachButton
			// 
			this.ClearForEachButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.ClearForEachButton.Location = new System.Drawing.Point(24, 624);
			this.ClearForEachButton.Name = "ClearForEachButton";
			this.ClearForEachButton.Size = new System.Drawing.Size(75, 23);
			this.ClearForEachButton.TabIndex = 33;
			this.ClearForEachButton.Text = "Clear";
			this.ClearForEachButton.Click += new System.EventHandler(this.ClearForEachButton_Click);
			// 
			// AnalyzeObjectsButton
			// 
			this.AnalyzeObjectsButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.AnalyzeObjectsButton.Location = new System.Drawing.Point(800, 560);
			this.AnalyzeObjectsButton.Name = "AnalyzeObjectsButton";
			this.AnalyzeObjectsButton.Size = new System.Drawing.Size(120, 23);
			this.AnalyzeObjectsButton.TabIndex = 34;
			this.AnalyzeObjectsButton.Text = "Analyze Objects";
			this.AnalyzeObjectsButton.UseVisualStyleBackColor = true;
			this.AnalyzeObjectsButton.Click += new System.EventHandler(this.AnalyzeObjectsButton_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(944, 849);
			this.Controls.Add(this.AnalyzeObjectsButton);
			this.Controls.Add(this.ClearForEachButton);
			this.Controls.Add(this.ForEachListBox);
			this.Controls.Add(this.FindAllButton);
			this.Controls.Add(this.WholeWordCheckBox);
			this.Controls.Add(this.FindPreviousButton);
			this.Controls.Add(this.AddNameCheckBox);
			this.Controls.Add(this.FindTextBox);
			this.Controls.Add(this.AttributeTextBox);
			this.Controls.Add(this.StatusTextBox);
			this.Controls.Add(this.FindNextButton);
			this.Controls.Add(this.AddAttributeButton);
			this.Controls.Add(this.ForEachButton);
			this.Controls.Add(this.MakeTableButton);
			this.Controls.Add(this.ClearButton);
			this.Controls.Add(this.ValueLabel);
			this.Controls.Add(this.MoveDownButton);
			this.Controls.Add(this.MoveUpButton);
			this.Controls.Add(this.DeleteButton);
			this.Controls.Add(this.AddButton);
			this.Controls.Add(this.ValueListBox);
			this.Controls.Add(this.GameObjectTreeLabel);
			this.Controls.Add(this.GameObjectTreeView);
			this.Controls.Add(this.StatusLabel);
			this.Menu = this.mainMenu1;
			this.MinimumSize = new System.Drawing.Size(720, 720);
			this.Name = "Form1";
			this.Text = "Soldalio Game Object Data Miner";
			this.Activated += new System.EventHandler(this.Form1_Activated);
			this.Shown += new System.EventHandler(this.Form1_Activated); // Mono raises no Activated without a window manager
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Rebuilds all data from disk: opens the file list from XMLDirectory, then from
		/// ExecutableDirectory analyzes, resolves inheritance and cross-references. Only a failed
		/// open skips the later steps; a failed analysis still lets inheritance and
		/// cross-referencing run. A new Query is created as well, so any table rules in use are
		/// dropped by a reload.
		/// </summary>
		private void LoadGameObjects()
		{
			ProgressDisplay PD;
			bool Opened;
			bool Analyzed = false;

			//open XML files into XmlNodeClass structures

			GameObjectsLoaded = false;
			// Reset before anything else so that, if opening fails, every guarded command behaves
			// as if nothing were loaded.
			ForEachSet = false;

			MainDataMiner = new DataMinerClass();
			Query = new DataMinerClass.QueryClass();

			StatusTextBox.Text = "Loading Object Database...";
			// The whole load runs on the UI thread, so the status text is painted now or it would
			// not appear until the load ends.
			Refresh();
			PD = new ProgressDisplay();
			PD.Show();

			PD.MainLabel = "Parsing XML Files";
			PD.Progress = 10;
			PD.Refresh();

			// Open_Game_Objects receives GameObjectFilename as it stands, so a bare name is looked
			// up in the XML folder.
			Directory.SetCurrentDirectory(XMLDirectory);
			DisplayMessageList.Clear();
			DisplayMessageList.Add(new DisplayMessageClass("Opening list of game object files."));
			// Opening adds its own messages to the list between the two added here, so the
			// analysis window shows them in order.
			Opened = MainDataMiner.Open_Game_Objects(GameObjectFilename, DisplayMessageList);
			DisplayMessageList.Add(new DisplayMessageClass("Done opening game object files."));
			if (Opened == false)
			{
				// On a failed open the progress steps below are skipped and the tree is left as it
				// was before the call.
				StatusTextBox.Text = "Failed to read XML files.";
			}
			else
			{
				//now analyze them
				PD.MainLabel = "Analyzing";
				PD.Progress = 20;
				PD.Refresh();
				StatusTextBox.Text = "GameObjectType database loaded, not analyzed.";
				// The analysis and cross-reference files are looked up from the executable folder,
				// hence the switch back before Analyze_Game_Objects.
				Directory.SetCurrentDirectory(ExecutableDirectory);
				if (MainDataMiner.Analyze_Game_Objects("DatabaseMapExport.xml", DisplayMessageList) == true)
				{
					StatusTextBox.Text = "GameObjectType database loaded and analyzed.";
					Analyzed = true;
				}

				PD.MainLabel = "Resolving Variants";
				PD.Progress = 30;
				PD.Refresh();
				// Runs whether or not the analysis succeeded; only the status text reflects the
				// analysis result.
				MainDataMiner.Resolve_Object_Inheritance(DisplayMessageList);

				PD.MainLabel = "Cross Referencing";
				PD.Progress = 40;
				PD.Refresh();
				// The current directory is still ExecutableDirectory here, so DataMinerXRef.xml is
				// read relative to it.
				MainDataMiner.Cross_Reference("DataMinerXRef.xml", DisplayMessageList);
				PD.Progress = 100;
				PD.Refresh();
			}

			PD.Close();
			if (Opened == true)
			{
				// The tree is rebuilt only from a successful open; top-level nodes are built from
				// the new MainDataMiner and all expansion state is lost.
				UpdateTreeView();

				GameObjectsLoaded = true;
				SaveAllXMLFilesMI.Enabled = true;
				ReloadDatabaseMI.Enabled = true;
			}

			if (Analyzed == true)
			{
				StatusTextBox.Text = "GameObjectType database loaded and analyzed.";
			}

			BringToFront();
			// Shown after every load, including a failed open, so the messages explain what
			// happened.
			Show_Analysis_Window();
			Refresh();
		}


		/// <summary>
		/// Creates the analysis window once and gives it the message list and the file label; later
		/// calls only hand over the list again and bring the window forward, so the label keeps the
		/// file name from when the window was first made.
		/// </summary>
		private void Show_Analysis_Window()
		{
			if (XMLAnalysisWindow == null)
			{
				XMLAnalysisWindow = new XmlFileAnalysis(this);
				XMLAnalysisWindow.Filename = "Game Object file:" + GameObjectFilename;
				XMLAnalysisWindow.Messages = DisplayMessageList;
				XMLAnalysisWindow.Show();
			}
			else
			{
				XMLAnalysisWindow.Messages = DisplayMessageList;
				XMLAnalysisWindow.BringToFront();
			}
		}


		private void XmlFileAnalysisMI_Click(object sender, System.EventArgs e)
		{
			Show_Analysis_Window();
		}

		/// <summary>
		/// Clearing the field makes the next Show_Analysis_Window create a new window instead of
		/// using this one.
		/// </summary>
		public void XML_Analysis_Window_Closed()
		{
			XMLAnalysisWindow = null;
		}


		/// <summary>
		/// Quits only when OK_To_Close agrees, which may first save files or table rules or let the
		/// user cancel.
		/// </summary>
		private void ExitMI_Click(object sender, System.EventArgs e)
		{
			if (OK_To_Close() == true)
			{
				Application.Exit();
			}
		}

		/// <summary>
		/// Describes the selected node in the status box: a quoted element name, "Comment" or
		/// "Text", followed by its database file name and line number. A node with no tag is a
		/// heading and gets "Game XML Files". For any other node type UserString stays null and the
		/// text starts with " is in file".
		/// </summary>
		private void GameObjectTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			TreeTagClass NodeTag;
			XmlNodeClass Node;
			string UserString = null;

			// AfterSelect follows a selection, so SelectedNode is set here; only its tag may be
			// null.
			NodeTag = (TreeTagClass)GameObjectTreeView.SelectedNode.Tag;
			if (NodeTag == null)
			{
				StatusTextBox.Text = "Game XML Files";
			}
			else
			{
				Node = NodeTag.Node;

				switch (Node.Node_Type)
				{
					case XmlNodeClassTypeEnum.ELEMENT:
						UserString = "\"" + Node.Name + "\"";
						break;
					case XmlNodeClassTypeEnum.COMMENT:
						UserString = "Comment";
						break;
					case XmlNodeClassTypeEnum.TEXT:
						UserString = "Text";
						break;
				}

				Node = NodeTag.Node;
				string Status = UserString + " is in file " + Node.Database.Filename +
					", Line " + Convert.ToString(Node.LineNumber);
				StatusTextBox.Text = Status;
			}
		}

		/// <summary>
		/// Adds the selected element as a column, with a path built from the tree node and the
		/// current For Each paths, at the value list's selected position. It then moves the
		/// selection to the first child, or to the next sibling when there is none, so repeated
		/// clicks walk down the tree.
		/// </summary>
		private void AddButton_Click(object sender, System.EventArgs e)
		{
			XRefPathClass ValueSpec;
			TreeTagClass NodeTag;

			if (GameObjectTreeView.SelectedNode != null)
			{
				if (((TreeTagClass)GameObjectTreeView.SelectedNode.Tag) != null)
				{
					NodeTag = (TreeTagClass)GameObjectTreeView.SelectedNode.Tag;
					// Only elements can become columns; comments and text nodes are refused with a
					// message.
					if ((int)NodeTag.Node.Node_Type != (int)XmlNodeClassTypeEnum.ELEMENT)
					{
						MessageBox.Show("You can't add comments, whitespace, or subordinate text nodes to a table", "Error...");
					}
					else
					{
						ValueSpec = new XRefPathClass();
						ValueSpec.Set_Relative_Path_From_Tree_Node(GameObjectTreeView.SelectedNode, Query.Paths, true);
						// The value list's selected index, -1 when nothing is selected, is passed
						// as the place to insert the new value.
						Query.Add_Value (ValueSpec, ValueListBox.SelectedIndex);
						Update_Value_ListBox();
						GameObjectTreeView.SelectedNode.Expand(); // builds the children first: Mono drops a selected placeholder while expanding its parent
						// After Expand a node with children gets its first child selected; a leaf
						// moves to its next sibling, and the last leaf keeps the selection.
						if (GameObjectTreeView.SelectedNode.Nodes.Count > 0)
						{
							GameObjectTreeView.SelectedNode = GameObjectTreeView.SelectedNode.Nodes[0];
						}
						else
						{
							if (GameObjectTreeView.SelectedNode.NextNode != null)
							{
								GameObjectTreeView.SelectedNode = GameObjectTreeView.SelectedNode.NextNode;
							}
						}
						GameObjectTreeView.Focus();
					}
				}
			}
		}



		/// <summary>
		/// Clears the tree and rebuilds its top level from MainDataMiner with the file-sort,
		/// comment and whitespace options; safe to call before any load because a null
		/// MainDataMiner leaves the tree empty.
		/// </summary>
		private void UpdateTreeView()
		{
			GameObjectTreeView.Nodes.Clear();

			if (MainDataMiner != null)
			{
				MainDataMiner.Generate_Tree_View_Nodes(GameObjectTreeView.Nodes,
					SortFileListMI.Checked, ShowCommentsMI.Checked, ShowWhitespaceMI.Checked);
			}
		}



		/// <summary>
		/// Rebuilds the list from Query in order, so list position i always matches value index i,
		/// which the delete and move handlers rely on; BeginUpdate and EndUpdate stop a repaint for
		/// every item.
		/// </summary>
		private void Update_Value_ListBox()
		{
			int i;

			ValueListBox.BeginUpdate();
			ValueListBox.Items.Clear();
			for (i = 0; i < Query.Value_Count; ++i)
			{
				ValueListBox.Items.Add(Query.get_Value_Spec(i).Get_Display_String());
			}
			ValueListBox.EndUpdate();
		}

		/// <summary>
		/// Deletes the selected value and keeps a selection at the same position, or at the new
		/// last item. Example: with three values and index 2 selected, the count drops to 2 and
		/// index 1 becomes selected; deleting the only value leaves nothing selected.
		/// </summary>
		private void DeleteButton_Click(object sender, System.EventArgs e)
		{
			int SelectedIndex;

			SelectedIndex = ValueListBox.SelectedIndex;
			// Saved first because Update_Value_ListBox clears the list and loses the selection.
			if (SelectedIndex >= 0)
			{
				Query.Delete_Value(ValueListBox.SelectedIndex);
				Update_Value_ListBox();

				if (Query.Value_Count > 0)
				{
					if (SelectedIndex >= Query.Value_Count)
					{
						SelectedIndex = Query.Value_Count - 1;
					}
					ValueListBox.SelectedIndex = SelectedIndex;
				}
			}
		}

		/// <summary>
		/// Swaps the selected value with the one above it; index 0 cannot move up, and the
		/// selection follows the moved item to Index2.
		/// </summary>
		private void MoveUpButton_Click(object sender, System.EventArgs e)
		{
			int Index1, Index2;

			Index1 = ValueListBox.SelectedIndex;
			if ((Index1 >= 1) && (Index1 < Query.Value_Count))
			{
				Index2 = Index1 - 1;
				Query.Swap_Values(Index1, Index2);
				Update_Value_ListBox();

				ValueListBox.SelectedIndex = Index2;
			}
		}

		private void MoveDownButton_Click(object sender, System.EventArgs e)
		{
			int Index1, Index2;

			Index1 = ValueListBox.SelectedIndex;
			// The upper bound is Value_Count - 1 so the last value cannot move down; with three
			// values, index 2 fails the test 2 < 2.
			if ((Index1 >= 0) && (Index1 < Query.Value_Count - 1))
			{
				Index2 = Index1 + 1;
				Query.Swap_Values(Index1, Index2);
				Update_Value_ListBox();

				ValueListBox.SelectedIndex = Index2;
			}
		}

		/// <summary>
		/// Removes the column values only; the For Each paths and ForEachSet stay as they are.
		/// </summary>
		private void ClearButton_Click(object sender, System.EventArgs e)
		{
			Query.Clear_Values();
			Update_Value_ListBox();
		}


		/// <summary>
		/// Double-click adds the node as a column like Add, but with no element-type check and no
		/// change of selection, so comment or text nodes are added too; heading nodes without a tag
		/// are ignored.
		/// </summary>
		private void GameObjectTreeView_DoubleClick(object sender, System.EventArgs e)
		{
			XRefPathClass ValueSpec;

			if (GameObjectTreeView.SelectedNode != null)
			{
				if (GameObjectTreeView.SelectedNode.Tag != null)
				{
					ValueSpec = new XRefPathClass();
					ValueSpec.Set_Relative_Path_From_Tree_Node(GameObjectTreeView.SelectedNode, Query.Paths, true);
					Query.Add_Value (ValueSpec, ValueListBox.SelectedIndex);
					Update_Value_ListBox();
				}
			}
		}

		/// <summary>
		/// Needs a loaded database and at least one For Each path. The header joins the column
		/// strings with tabs and ends with CRLF, so columns "Name" and "Cost" give
		/// "Name\tCost\r\n". That buffer goes to Get_Table_As_ListViewItems by reference, and the
		/// buffer it leaves becomes the window's export text.
		/// </summary>
		private void MakeTableButton_Click(object sender, System.EventArgs e)
		{
			int i;
			string StringBuffer = null;

			if (GameObjectsLoaded == false)
			{
				MessageBox.Show("You need to load a game object database.", "Error");
				return;
			}

			if (ForEachSet == false)
			{
				MessageBox.Show("You need to set a 'For Each' value.", "Error");
				return;
			}


			// A new table window is created each time; the previous one is not closed here.
			MainParameterTable = new ParameterTable();

			for (i = 0; i < Query.Value_Count; ++i)
			{
				MainParameterTable.Add_Column(Query.get_Value_Spec(i).Get_Column_String());
				// With no values the loop never runs, StringBuffer stays null, and the header
				// becomes just "\r\n" because C# treats a null string as empty in concatenation.
				if (StringBuffer == null)
				{
					StringBuffer = Query.get_Value_Spec(i).Get_Column_String();
				}
				else
				{
					StringBuffer = StringBuffer + "\t" + Query.get_Value_Spec(i).Get_Column_String();
				}
			}
			StringBuffer = StringBuffer + "\r\n";

			ArrayList List;
			List = MainDataMiner.Get_Table_As_ListViewItems(Query, ref StringBuffer);
			for (i = 0; i < List.Count; ++i)
			{
				MainParameterTable.Add_Item((ListViewItem)List[i]);
			}

			MainParameterTable.ExportString = StringBuffer;
			MainParameterTable.Show();
		}


		/// <summary>
		/// Adds the selected element's path as a For Each path, which chooses the table rows. When
		/// Add Name is checked it also adds that element's "Name" attribute as a column, moves the
		/// selection as Add does, and unchecks the box so later For Each paths add no second Name
		/// column until Clear checks it again.
		/// </summary>
		private void ForEachButton_Click(object sender, System.EventArgs e)
		{
			XRefPathClass ValueSpec;
			XmlPathClass XmlPath;
			TreeTagClass NodeTag;

			if (GameObjectTreeView.SelectedNode != null)
			{
				NodeTag = (TreeTagClass)GameObjectTreeView.SelectedNode.Tag;
				// Heading nodes without a tag are ignored without a message.
				if (NodeTag == null)
				{
					return;
				}

				if ((int)NodeTag.Node.Node_Type != (int)XmlNodeClassTypeEnum.ELEMENT)
				{
					MessageBox.Show("You can't use 'For Each' on comments, whitespace, or subordinate text nodes to a table", "Error...");
				}
				else
				{
					XmlPath = new XmlPathClass();
					XmlPath.Set_Path_From_Node(NodeTag.Node);
					Query.Add_Path(XmlPath);
					Update_ForEach_ListBox();
					ForEachSet = true;

					if (AddNameCheckBox.Checked == true)
					{
						ValueSpec = new XRefPathClass();
						ValueSpec.Set_Relative_Path_From_Tree_Node(GameObjectTreeView.SelectedNode, Query.Paths, false);
						// The Name column goes in at the value list's selected position, the same
						// way Add inserts.
						Query.Add_Attribute_Value (ValueSpec, "Name", ValueListBox.SelectedIndex);
						Update_Value_ListBox();

						GameObjectTreeView.SelectedNode.Expand(); // builds the children first: Mono drops a selected placeholder while expanding its parent
						if (GameObjectTreeView.SelectedNode.Nodes.Count > 0)
						{
							GameObjectTreeView.SelectedNode = GameObjectTreeView.SelectedNode.Nodes[0];
						}
						else
						{
							if (GameObjectTreeView.SelectedNode.NextNode != null)
							{
								GameObjectTreeView.SelectedNode = GameObjectTreeView.SelectedNode.NextNode;
							}
						}
						AddNameCheckBox.Checked = false;
					}
					GameObjectTreeView.Focus();
				}
			}
		}

		/// <summary>
		/// Rebuilds the list from the Query indexer in order, so list position i matches path index
		/// i, which ForEachPopUpEditMenuItem_Click depends on.
		/// </summary>
		private void Update_ForEach_ListBox()
		{
			int i;

			ForEachListBox.Items.Clear();
			for (i = 0; i < Query.Path_Count; ++i)
			{
				ForEachListBox.Items.Add(Query[i].Get_Path_Display_String());
			}
		}

		/// <summary>
		/// Adds the attribute named in AttributeTextBox, "Name" by default, as a column for the
		/// selected node, then moves the selection as Add does; unlike Add it does not check the
		/// node type.
		/// </summary>
		private void AddAttributeButton_Click(object sender, System.EventArgs e)
		{
			if (GameObjectTreeView.SelectedNode != null)
			{
				if (((TreeTagClass)GameObjectTreeView.SelectedNode.Tag) != null)
				{
					XRefPathClass ValueSpec;

					ValueSpec = new XRefPathClass();
					ValueSpec.Set_Relative_Path_From_Tree_Node(GameObjectTreeView.SelectedNode, Query.Paths, true);
					Query.Add_Attribute_Value (ValueSpec, AttributeTextBox.Text, ValueListBox.SelectedIndex);
					Update_Value_ListBox();
					GameObjectTreeView.SelectedNode.Expand(); // builds the children first: Mono drops a selected placeholder while expanding its parent
					if (GameObjectTreeView.SelectedNode.Nodes.Count > 0)
					{
						GameObjectTreeView.SelectedNode = GameObjectTreeView.SelectedNode.Nodes[0];
					}
					else
					{
						if (GameObjectTreeView.SelectedNode.NextNode != null)
						{
							GameObjectTreeView.SelectedNode = GameObjectTreeView.SelectedNode.NextNode;
						}
					}
					GameObjectTreeView.Focus();
				}
			}
		}

		/// <summary>
		/// Searches forward from the selected node only after a database has been loaded.
		/// </summary>
		private void FindNextButton_Click(object sender, System.EventArgs e)
		{
			if (GameObjectsLoaded == false)
			{
				MessageBox.Show("You need to load a game object database first.", "Error");
			}
			else
			{
				Find_Next();
			}
		}

		/// <summary>
		/// Re-runs only the analysis against DatabaseMapExport.xml, after clearing the message
		/// list; inheritance and cross-references are not rebuilt. The current directory ends as
		/// ExecutableDirectory, where the analysis file is read.
		/// </summary>
		private void AnalyzeObjectsButton_Click(object sender, System.EventArgs e)
		{
			if (GameObjectsLoaded == false)
			{
				StatusTextBox.Text = "GameObjectType database has not been loaded yet.";
				return;
			}

			Directory.SetCurrentDirectory(XMLDirectory);
			DisplayMessageList.Clear();
			DisplayMessageList.Add(new DisplayMessageClass("Analyzing list of game object types."));
			StatusTextBox.Text = "Beginning GameObjectType database analysis.";
			//now analyze them
			Directory.SetCurrentDirectory(ExecutableDirectory);
			if (MainDataMiner.Analyze_Game_Objects("DatabaseMapExport.xml", DisplayMessageList) == true)
			{
				StatusTextBox.Text = "GameObjectType database analyzed.";
			}
			else
			{
				StatusTextBox.Text = "Failed to analyze GameObjectType database.";
			}

			BringToFront();
			Show_Analysis_Window();
			Refresh();

		}


		/// <summary>
		/// Returns the position of the top-level tree node whose tag belongs to the same database
		/// as node, or -1 when none does; it reads the tag of every top-level node it passes, so
		/// each of them needs one.
		/// </summary>
		private int Find_Tree_Database_Index(XmlNodeClass node)
		{
			int Index;

			for (Index = 0; Index < GameObjectTreeView.Nodes.Count; ++Index)
			{
				if (((TreeTagClass)GameObjectTreeView.Nodes[Index].Tag).Node.Database == node.Database)
				{
					return Index;
				}
			}

			return -1;
		}

		/// <summary>
		/// Searches forward for FindTextBox text, first through the rest of the selected node's
		/// database from that node, then from the root of each database shown at a later top-level
		/// tree position. Without a selection it starts at the root of MainDataMiner[0] with Index
		/// 0, so later databases are taken from tree position 1 on. A match is revealed and
		/// selected; otherwise a message ends the search.
		/// </summary>
		private void Find_Next()
		{
			int Index = 0;

			XmlNodeClass RootNode = MainDataMiner[0].Root;

			if(GameObjectTreeView.SelectedNode != null)
			{
				TreeTagClass tag = (TreeTagClass)GameObjectTreeView.SelectedNode.Tag;
				if(tag != null)
				{
					XmlNodeClass selectedNode = tag.Node;
					if(selectedNode != null)
					{
						RootNode = selectedNode;
						Index = Find_Tree_Database_Index(RootNode);
					}
				}
			}

			XmlValueSpecClass FindItem;
			FindItem = new XmlValueSpecClass();
			// The checkbox limits matches to whole words; the same spec is used for every database
			// searched.
			FindItem.Match_Any_Text(FindTextBox.Text, WholeWordCheckBox.Checked);

			// Get_Enumerator positions the walk on RootNode inside its own database, so the search
			// continues from the current place instead of the file's start.
			XmlDatabaseClass.Enumerator findEnum = RootNode.Database.Get_Enumerator (RootNode);

			if (findEnum.MoveNext())
			{
				XmlNodeClass node;
				while (true)
				{
					// Top may be null, in which case Matches receives null.
					node = findEnum.Top==null ? null : findEnum.Top.Node;
					if (FindItem.Matches(node))
					{
						// The enumerator's stack is the node's path from the root, which
						// Select_Tree_View_Node follows down the tree.
						Select_Tree_View_Node(findEnum);
						return;
					}
					
					if (!findEnum.MoveNext())
						break;
				}
			}

			// move on the the next database
			++Index;
			// Later databases are taken in tree order, which is sorted by name when Sort File List
			// is checked.
			for	(; Index < GameObjectTreeView.Nodes.Count; ++Index)
			{
				XmlDatabaseClass.Enumerator dbItor = new XmlDatabaseClass.Enumerator (((TreeTagClass)GameObjectTreeView.Nodes[Index].Tag).Node.Database.Root);
				if (dbItor.MoveNext())
				{
					do
					{
						XmlNodeClass node = dbItor.Top==null ? null : dbItor.Top.Node;
						if (FindItem.Matches(node))
						{
							Select_Tree_View_Node(dbItor);
							return;
						}
					}
					while (dbItor.MoveNext());
				}
			}
			
			MessageBox.Show("Reached the end of the search.", "Find:");
		}

		/// <summary>
		/// Mirror of Find_Next using reverse enumerators: it searches backward from the selected
		/// node, then from the root of each database at an earlier tree position down to 0. Without
		/// a selection it starts at the root of the last database, with Index at the last position.
		/// </summary>
		private void Find_Previous()
		{
			int Index = MainDataMiner.Database_Count - 1;
				
			XmlNodeClass RootNode = MainDataMiner[Index].Root;
			if(GameObjectTreeView.SelectedNode != null)
			{
				TreeTagClass tag = (TreeTagClass)GameObjectTreeView.SelectedNode.Tag;
				if(tag != null)
				{
					XmlNodeClass selectedNode = tag.Node;
					if(selectedNode != null)
					{
						RootNode = selectedNode;
						Index = Find_Tree_Database_Index(RootNode);
					}
				}
			}

			XmlValueSpecClass FindItem;
			FindItem = new XmlValueSpecClass();
			FindItem.Match_Any_Text(FindTextBox.Text, WholeWordCheckBox.Checked);

			XmlDatabaseClass.ReverseEnumerator findEnum = RootNode.Database.Get_Reverse_Enumerator (RootNode);
			if (findEnum.MoveNext())
			{
				XmlNodeClass node;
				while (true)
				{
					node = findEnum.Top==null ? null : findEnum.Top.Node;
					if (FindItem.Matches(node))
					{
						Select_Tree_View_Node(findEnum);
						return;
					}
					
					if (!findEnum.MoveNext())
						break;
				}
			}

			// move on the the next (previous) database
			--Index;
			for	(; Index >= 0; --Index)
			{
				XmlDatabaseClass.ReverseEnumerator dbItor = new XmlDatabaseClass.ReverseEnumerator (((TreeTagClass)GameObjectTreeView.Nodes[Index].Tag).Node.Database.Root);
				if (dbItor.MoveNext())
				{
					do
					{
						XmlNodeClass node = dbItor.Top==null ? null : dbItor.Top.Node;
						if (FindItem.Matches(node))
						{
							Select_Tree_View_Node(dbItor);
							return;
						}
					}
					while (dbItor.MoveNext());
				}
			}
			
			MessageBox.Show("Reached the end of the search (Reverse Find).", "Reverse Find:");
		}



		/// <summary>
		/// Reveals the enumerator's current node by following its stack down the tree. It finds the
		/// top-level node whose tag node is the database root, expands it so its children exist,
		/// then for each deeper stack level picks the child whose tag node matches and expands that
		/// too. Returns false only when the enumerator has no current node.
		/// </summary>
		private bool Select_Tree_View_Node(XmlDatabaseClass.BaseEnumerator find_enum)
		{
			if ((find_enum.Top == null) || (find_enum.Top.Node == null))
				return false;

			TreeNode tn;
			IEnumerator treeNodeEnum = GameObjectTreeView.Nodes.GetEnumerator();
			tn = null;

			// The loop stops at the top-level node holding the database root, or at the last
			// top-level node when none matches.
			if (treeNodeEnum.MoveNext())
			{
				do
				{
					tn = (TreeNode)treeNodeEnum.Current;
				}
				while ((((TreeTagClass)tn.Tag).Node != ((find_enum.Top.Node).Database.Root))
					&& treeNodeEnum.MoveNext());
			}
			// Expanding raises BeforeExpand, which builds the children the loop below searches.
			if (!tn.IsExpanded)
			{
				tn.Expand();
			}

			int i;
			XmlNodeClass node;
			// Starts at level 1 because level 0 is the database root already matched at the top
			// level.
			for (i = 1; i < find_enum.Stack_Count; ++i)
			{
				treeNodeEnum = tn.Nodes.GetEnumerator();
				node = find_enum[i].Node;
				if (treeNodeEnum.MoveNext())
				{
					while (true)
					{
						tn = (TreeNode)treeNodeEnum.Current;
						// When no child matches, for example a comment hidden by Show Comments, tn
						// ends on the last child at that level and the search goes on from there.
						if (((TreeTagClass)tn.Tag).Node != node)
						{
							if (treeNodeEnum.MoveNext())
								continue;
						}
						break;
					}
					if (!tn.IsExpanded)
					{
						tn.Expand();
					}
				}
			}
			// Redrawn before the selection is set so the newly expanded branches are painted.
			GameObjectTreeView.Refresh();
			GameObjectTreeView.SelectedNode = tn;
			GameObjectTreeView.Focus();
			return true;
		}

		/// <summary>
		/// Builds a forward enumerator positioned at node and reveals it; used to jump to a node
		/// from other windows, from Go To Non-Xref, and from the bulk deletes before a check-out
		/// that needs a selected tree node.
		/// </summary>
		public bool Select_Tree_View_Node(XmlNodeClass node)
		{
			XmlDatabaseClass.Enumerator enum2;

			enum2 = node.Database.Get_Enumerator(node);
			if (enum2 == null)
				return false;
			return Select_Tree_View_Node(enum2);
		}


		/// <summary>
		/// Enter in the find box acts as Find Next.
		/// </summary>
		private void FindTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				if (GameObjectsLoaded == false)
				{
					MessageBox.Show("You need to load a game object database first.", "Error");
				}
				else
				{
					Find_Next();
				}
			}
		}

		/// <summary>
		/// Enter in the tree also acts as Find Next, searching on from the selected node.
		/// </summary>
		private void GameObjectTreeView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				if (GameObjectsLoaded == false)
				{
					MessageBox.Show("You need to load a game object database first.", "Error");
				}
				else
				{
					Find_Next();
				}
			}
		}

		/// <summary>
		/// Only redraws when a database is loaded; the flag is passed to Expand_Node and
		/// Make_Tree_Node, so it takes effect on nodes built after the toggle.
		/// </summary>
		private void SortInheritedMI_Click(object sender, System.EventArgs e)
		{
			SortInheritedMI.Checked = !SortInheritedMI.Checked;
			if (GameObjectsLoaded == true)
			{
				UpdateTreeView();
			}
		}

		/// <summary>
		/// Lets the user pick the game-object list file; its folder becomes XMLDirectory and the
		/// folder two levels above becomes ExecutableDirectory. Example:
		/// C:\Game\Data\XML\DataMinerXMLFiles.xml gives XMLDirectory C:\Game\Data\XML and
		/// ExecutableDirectory C:\Game. Cancelling keeps the current data.
		/// </summary>
		private void Open_Database_Dialog()
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();

			openFileDialog1.FileName = GameObjectFilename;
			openFileDialog1.DefaultExt = "xml";
			openFileDialog1.Filter = "xml files(*.xml)|*.xml" ;

			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				GameObjectFilename = openFileDialog1.FileName;
				// The chosen file's folder is the XML directory.
				XMLDirectory = System.IO.Path.GetDirectoryName(GameObjectFilename);
				ExecutableDirectory = System.IO.Directory.GetParent(System.IO.Directory.GetParent(XMLDirectory).FullName).FullName;
				LoadGameObjects();
			}
		}



		/// <summary>
		/// The flag is cleared before the dialog opens, so the Activated event raised when the
		/// dialog closes does not open it again.
		/// </summary>
		private void Form1_Activated(object sender, System.EventArgs e)
		{
			if (FirstActivation == true)
			{
				FirstActivation = false;
				Open_Database_Dialog();
			}
		}

		/// <summary>
		/// CollapseAll on a large tree can take a while, so a wait cursor is shown during the call.
		/// </summary>
		private void CollapseAllMI_Click(object sender, System.EventArgs e)
		{
			Cursor = Cursors.WaitCursor;

			GameObjectTreeView.CollapseAll();

			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Makes a database writable and returns true when it is. A database flagged writable whose
		/// file is read-only on disk has its flag reset and goes on to check-out; if the file
		/// really is writable it returns true at once, warning only when AlreadyCheckedOutOK is
		/// false. After the user agrees, TCL_FileCheckOut runs, and success is judged by the file's
		/// read-only attribute afterwards.
		/// </summary>
		private bool CheckOutFile(XmlDatabaseClass database, bool AlreadyCheckedOutOK)
		{
			// Database file names are relative to the XML folder.
			Directory.SetCurrentDirectory(XMLDirectory);
			if (database.Read_Only == false)
			{
				if (Module1.Is_File_Read_Only(database.Filename) == true)
				{
					database.Read_Only = true;	//reset in case someone tried to check it out via windows explorer?
				}
				else
				{
					if (AlreadyCheckedOutOK == false)
					{
						MessageBox.Show("The file (" + database.Filename + ") is writable, checked out already?", "Error...");
					}
					return true;
				}
			}

			if (MessageBox.Show("Do you want to check out file: " + database.Filename + "?", "Check Out File...", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				DateTime dt1,dt2;

				// The write time is read before the check-out so a change of file contents by the
				// check-out can be detected.
				dt1 = System.IO.File.GetLastWriteTime(database.Filename);
				if (Module1.TCL_FileCheckOut(database.Filename) == false)
				{
					return false;
				}

				dt2 = System.IO.File.GetLastWriteTime(database.Filename);
				if (dt1 != dt2)
				{
					MessageBox.Show("The file has been modified, I'll need to reload it...", "File Changed!");
					// If the file changed, the user must allow a reload through OK_To_Close;
					// refusing calls TCL_RevertFile on the file, and only when that call fails
					// does the method return false here.
					if (OK_To_Close() == false)
					{
						if (Module1.TCL_RevertFile(database.Filename) == false)
						{
							MessageBox.Show("Couldn't complete a PerForce operation, please quit the DataMiner!", "Error...");
							return false;
						}
					}
					else
					{
						// Reloading replaces MainDataMiner and the whole tree with the newly
						// checked-out files.
						LoadGameObjects();
					}
				}

				// Success is judged by the file's read-only attribute on disk, not by the
				// check-out call's result.
				if (Module1.Is_File_Read_Only(database.Filename) == false)
				{
					database.Read_Only = false;
					// Only the top-level node of this database gets the writable icon, and the
					// loop stops at the first match.
					foreach (TreeNode tn1 in GameObjectTreeView.Nodes)
					{
						if (tn1.Tag == null)
							continue;
						if (((TreeTagClass)tn1.Tag).Node.Database == database)
						{
							tn1.ImageIndex = (int)NodeImageEnum.NODE_IMAGE_TOP_LEVEL;
							tn1.SelectedImageIndex = (int)NodeImageEnum.NODE_IMAGE_TOP_LEVEL;
							break;
						}
					}
					return true;
				}
				else
				{
					MessageBox.Show("Check Out Failed!", "Error...");
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks out the database behind a tree node; a heading node without a tag gets a message
		/// and false.
		/// </summary>
		private bool CheckOutFile(TreeNode tree_node, bool AlreadyCheckedOutOK)
		{
			XmlDatabaseClass database;
			TreeTagClass NodeTag;

			NodeTag = (TreeTagClass)tree_node.Tag;
			if (NodeTag == null)
			{
				MessageBox.Show("You must select a file in the tree view to 'check out'","Error...");
				return false;
			}

			database = NodeTag.Node.Database;
			return CheckOutFile(database, AlreadyCheckedOutOK);
		}

		/// <summary>
		/// Same steps as CheckOutFile but without the Yes/No question, for bulk check-outs where
		/// the user has already agreed for every file.
		/// </summary>
		private bool CheckOutFileForced(XmlDatabaseClass database, bool AlreadyCheckedOutOK)
		{
			Directory.SetCurrentDirectory(XMLDirectory);
			if (database.Read_Only == false)
			{
				if (Module1.Is_File_Read_Only(database.Filename) == true)
				{
					database.Read_Only = true;	//reset in case someone tried to check it out via windows explorer?
				}
				else
				{
					if (AlreadyCheckedOutOK == false)
					{
						MessageBox.Show("The file (" + database.Filename + ") is writable, checked out already?", "Error...");
					}
					return true;
				}
			}

			DateTime dt1,dt2;

			dt1 = System.IO.File.GetLastWriteTime(database.Filename);

			if (Module1.TCL_FileCheckOut(database.Filename) == false)
			{
				return false;
			}

			dt2 = System.IO.File.GetLastWriteTime(database.Filename);
			if (dt1 != dt2)
			{
				MessageBox.Show("The file has been modified, I'll need to reload it...", "File Changed!");
				if (OK_To_Close() == false)
				{
					if (Module1.TCL_RevertFile(database.Filename) == false)
					{
						MessageBox.Show("Couldn't complete a PerForce operation, please quit the DataMiner!", "Error...");
						return false;
					}
				}
				else
				{
					LoadGameObjects();
				}
			}

			if (Module1.Is_File_Read_Only(database.Filename) == false)
			{
				database.Read_Only = false;
				foreach(TreeNode tn1 in GameObjectTreeView.Nodes)
				{
					if (tn1.Tag == null)
						continue;
					if (((TreeTagClass)(tn1.Tag)).Node.Database == database)
					{
						tn1.ImageIndex = (int)NodeImageEnum.NODE_IMAGE_TOP_LEVEL;
						tn1.SelectedImageIndex = (int)NodeImageEnum.NODE_IMAGE_TOP_LEVEL;
						break;
					}
				}
				return true;
			}
			else
			{
				MessageBox.Show("Check Out Failed!", "Error...");
				return false;
			}
		}

		/// <summary>
		/// False means a warning appears if the file is already writable.
		/// </summary>
		private void CheckOutFileMI_Click(object sender, System.EventArgs e)
		{
			if (GameObjectTreeView.SelectedNode != null)
			{
				CheckOutFile(GameObjectTreeView.SelectedNode, false);
			}
		}


		/// <summary>
		/// Writes the database that owns the selected node through Write_Database and clears its
		/// Modified flag on success, or shows the returned error text. The progress window is kept
		/// on screen until Module1.clock() advances by 1000. A heading node without a tag does
		/// nothing; no selection gives a message.
		/// </summary>
		private void SaveSelectedXMLFile()
		{
			TreeTagClass NodeTag;
			int exp;
			ProgressDisplay PD;
			string ErrorString = null;

			if (GameObjectTreeView.SelectedNode != null)
			{
				NodeTag = (TreeTagClass)GameObjectTreeView.SelectedNode.Tag;
				if (NodeTag != null)
				{
					Directory.SetCurrentDirectory(XMLDirectory);
					PD = new ProgressDisplay();
					PD.Show();
					XmlDatabaseClass database;

					database = NodeTag.Node.Database;

					PD.MainLabel = "Saving XML File: " + database.Filename;
					PD.Progress = 10;
					PD.Refresh();

					XmlDatabaseClass db2 = NodeTag.Node.Database;
					if (MainDataMiner.Write_Database(db2, ref ErrorString) == false)
					{
						MessageBox.Show(ErrorString,"Error...");
					}
					else
					{
						NodeTag.Node.Database.Modified = false;
					}
					PD.Progress = 100;
					PD.Refresh();
					// A busy wait on the UI thread; the window stays visible but the form does not
					// respond during it.
					exp = Module1.clock() + 1000;
					do
					{
					}
					while (Module1.clock() < exp);
					PD.Close();
				}
			}
			else
			{
				MessageBox.Show("You must select a file in the tree view to save","Error...");
			}
		}

		private void SaveXMLFileMI_Click(object sender, System.EventArgs e)
		{
			SaveSelectedXMLFile();
		}

		private void CheckOutXMLFilePopUpMI_Click(object sender, System.EventArgs e)
		{
			if (GameObjectTreeView.SelectedNode != null)
			{
				CheckOutFile(GameObjectTreeView.SelectedNode, false);
			}
		}

		private void SaveXMLFilePopUpMI_Click(object sender, System.EventArgs e)
		{
			SaveSelectedXMLFile();
		}

		/// <summary>
		/// Every item is disabled first, then enabled by the selected node. Comments allow Fix
		/// Formatting; elements allow Find Unreferenced and Fix Formatting, path deletion when not
		/// the root, and Go To Non-Xref when shown through a cross-reference. Read-only databases
		/// allow Check Out and modified ones Save.
		/// </summary>
		private void GameObjectPopUpMenu_Popup(object sender, System.EventArgs e)
		{
			TreeTagClass NodeTag;
			DataMinerTagClass DataTag;
			XmlNodeClass node;

			foreach(MenuItem i in GameObjectPopUpMenu.MenuItems)
			{
				i.Enabled = false;
			}
			if ((GameObjectTreeView.SelectedNode != null)
				&& (GameObjectTreeView.SelectedNode.Tag != null))
			{
				NodeTag = (TreeTagClass)GameObjectTreeView.SelectedNode.Tag;
				node = NodeTag.Node;
				DataTag = (DataMinerTagClass)node.UserTag;

				if (node.Node_Type == XmlNodeClassTypeEnum.COMMENT)
				{
					FixFormattingPopUpMI.Enabled = true;
				}
				if (NodeTag.Node.Node_Type == XmlNodeClassTypeEnum.ELEMENT)
				{
					FindUnreferencedDataMI.Enabled = true;
					FixFormattingPopUpMI.Enabled = true;

					XmlNodeClass xNode = NodeTag.Node;

					if(xNode != xNode.Database.Root)
					{
						DeleteAllEntriesWithPathMI.Enabled = true;
					}
					if (NodeTag.XRefDepth > 0)
					{
						GoToNonXRefMI.Enabled = true;
					}
				}
				if (NodeTag.Node.Database.Read_Only == true)
				{
					CheckOutXMLFilePopUpMI.Enabled = true;
				}
				if (NodeTag.Node.Database.Modified == true)
				{
					SaveXMLFilePopUpMI.Enabled = true;
				}
				// An inherited element can only be overridden; editing, deleting and adding
				// siblings or children are offered only for nodes that are not inherited.
				if ((DataTag != null) && (DataTag.Is_Inherited == true))
				{
					if (NodeTag.Node.Node_Type == XmlNodeClassTypeEnum.ELEMENT)
					{
						OverrideInheritedValuePopUpMI.Enabled = true;
					}
				}
				else
				{
					if (NodeTag.Node.Node_Type == XmlNodeClassTypeEnum.ELEMENT)
					{
						AddChildElementPopUpMI.Enabled = true;
					}

					XmlNodeClass nodeClass = NodeTag.Node;
					// The database root can get children but cannot be edited, deleted or given
					// siblings here.
					if (nodeClass != nodeClass.Database.Root)
					{
						if ((nodeClass.Node_Type == XmlNodeClassTypeEnum.TEXT)
							|| (nodeClass.Node_Type == XmlNodeClassTypeEnum.ELEMENT))
						{
							EditPopUpMI.Enabled = true;
						}
						if ((DataTag == null)
							|| (DataTag.Is_Inherited == false))
						{
							DeletePopUpMI.Enabled = true;
						}
						if (NodeTag.Node.Node_Type == XmlNodeClassTypeEnum.ELEMENT)
						{
							AddElementPopUpMI.Enabled = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// After check-out, removes the element together with the whitespace node right before it
		/// so the file layout stays tidy, then removes the tree node and marks the database
		/// Modified.
		/// </summary>
		private void DeletePopUpMI_Click(object sender, System.EventArgs e)
		{
			if ((GameObjectTreeView.SelectedNode != null)
				&& (GameObjectTreeView.SelectedNode.Tag != null))
			{
				TreeNode tn;
				TreeTagClass NodeTag;
				XmlNodeClass node,parent;
				int i;

				tn = GameObjectTreeView.SelectedNode;
				NodeTag = (TreeTagClass)tn.Tag;
				if (CheckOutFile(tn, true) == true)
				{
					node = NodeTag.Node;
					if ((node.Parent != null)
						&& (node.Node_Type == XmlNodeClassTypeEnum.ELEMENT))
					{
						parent = node.Parent;
						// Example: with parent children [ws, A, ws, B], deleting B at index 3
						// first removes the whitespace at index 2, then B.
						if (parent != null
							&& ((i = parent.Index_Of_Node(node)) > 0)
							&& (parent.get_Node(i - 1).Node_Type == XmlNodeClassTypeEnum.WHITESPACE))
						{
							parent.get_Node(i-1).Remove();
							if (ShowWhitespaceMI.Checked == true)
							{
								// When whitespace is shown, the tree node just before tn stands
								// for that whitespace and is removed too, so the tree matches the
								// XML.
								i = tn.Parent.Nodes.IndexOf(tn) - 1;
								tn.Parent.Nodes[i].Remove();
							}
						}
					}

					NodeTag.Node.Remove();
					NodeTag.Node.Database.Modified = true;
					tn.Remove();
				}
			}
		}

		/// <summary>
		/// A right click selects the node under the pointer, because the context menu handlers act
		/// on SelectedNode.
		/// </summary>
		private void GameObjectTreeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				TreeNode tn;
				tn = GameObjectTreeView.GetNodeAt(e.X, e.Y);
				if (tn != null)
				{
					GameObjectTreeView.SelectedNode = tn;
				}
			}
		}

		/// <summary>
		/// Check Out and Save are enabled only for a selected node whose database is read-only or
		/// modified.
		/// </summary>
		private void FileMenu_Popup(object sender, System.EventArgs e)
		{
			CheckOutFileMI.Enabled = false;
			SaveXMLFileMI.Enabled = false;

			if ((GameObjectTreeView.SelectedNode != null)
				&& (GameObjectTreeView.SelectedNode.Tag != null))
			{
				TreeTagClass NodeTag;
				DataMinerTagClass DataTag;
				XmlNodeClass node;

				NodeTag = (TreeTagClass)GameObjectTreeView.SelectedNode.Tag;
				node = NodeTag.Node;
				DataTag = (DataMinerTagClass)node.UserTag;
				if (NodeTag.Node.Database.Read_Only == true)
				{
					CheckOutFileMI.Enabled = true;
				}
				if (NodeTag.Node.Database.Modified == true)
				{
					SaveXMLFileMI.Enabled = true;
				}
			}
		}

		/// <summary>
		/// After check-out, builds a new element one level deeper than the selected node, with a
		/// fresh DataMinerTagClass, and lets the user edit it. On OK it becomes the first child,
		/// preceded by a whitespace node, and the tree node's children are rebuilt with
		/// Expand_Node.
		/// </summary>
		private void AddChildElementPopUpMI_Click(object sender, System.EventArgs e)
		{
			if ((GameObjectTreeView.SelectedNode != null)
				&& (GameObjectTreeView.SelectedNode.Tag != null))
			{
				TreeNode tn;
				TreeTagClass NodeTag;
				XmlNodeClass node, NewElement;

				tn = GameObjectTreeView.SelectedNode;
				NodeTag = (TreeTagClass)tn.Tag;
				if (CheckOutFile(tn, true) == true)
				{
					node = NodeTag.Node;

					NewElement = new XmlNodeClass(XmlNodeClassTypeEnum.ELEMENT,
							node.Database, node, node.Depth+1);
					NewElement.UserTag = new DataMinerTagClass();
					EditElementDialog EditDialog;
					EditDialog = new EditElementDialog();
					EditDialog.Edit_Node = NewElement;
					if (EditDialog.ShowDialog() == DialogResult.OK)
					{
						XmlNodeClass WhitespaceNode;
						// A node with no children first gets a whitespace node from
						// Create_Whitespace_For_Node(node, false) appended, which then stays after
						// the new element.
						if (node.Node_Count == 0)
						{
							WhitespaceNode = DataMinerClass.Create_Whitespace_For_Node(node, false);
							node.Add_Node(WhitespaceNode);
						}
						// Inserting the element at 0 and then the whitespace at 0 leaves
						// [whitespace, new element, ...], so the whitespace ends up before the
						// element.
						node.Insert_Node(0, NewElement);
						WhitespaceNode = DataMinerClass.Create_Whitespace_For_Node(NewElement, true);
						node.Insert_Node(0, WhitespaceNode);

						MainDataMiner.Expand_Node(tn, SortInheritedMI.Checked, ShowCommentsMI.Checked, ShowWhitespaceMI.Checked);
						NewElement.Database.Modified = true;
					}
				}
			}
		}


		/// <summary>
		/// Writes each Modified database in index order and clears its flag; the first failure
		/// shows the error and returns false, leaving earlier files saved. The step is integer
		/// division, so three databases advance 33 each and the final 100 covers the remainder.
		/// </summary>
		private bool SaveAll()
		{
			ProgressDisplay PD;
			int i,exptime,ProgressStep;
			string ErrorString = null;

			Directory.SetCurrentDirectory(XMLDirectory);
			PD = new ProgressDisplay();
			PD.MainLabel = "Saving XML Files...";
			PD.Progress = 0;
			PD.Show();
			ProgressStep = 100 / MainDataMiner.Database_Count;

			for (i = 0; i < MainDataMiner.Database_Count; ++i)
			{
				if (MainDataMiner[i].Modified == true)
				{
					PD.MainLabel = "Saving XML File: " + MainDataMiner[i].Filename;
					PD.Refresh();
					if (MainDataMiner.Write_Database(MainDataMiner[i], ref ErrorString) == false)
					{
						MessageBox.Show(ErrorString, "Error...");
						PD.Close();
						return false;
					}
					else
					{
						MainDataMiner[i].Modified = false;
					}
				}

				PD.Progress = PD.Progress + ProgressStep;
				PD.Refresh();
			}

			PD.Progress = 100;
			PD.Refresh();
			exptime = Module1.clock() + 1000;
			do 
			{
			}
			while (exptime > Module1.clock());
			PD.Close();
			return true;
		}


		/// <summary>
		/// Decides whether unsaved work may be dropped. With nothing loaded it returns true without
		/// asking about table rules. For modified databases Yes saves all and fails if saving
		/// fails, No discards, and Cancel stops; modified table rules are then handled the same way
		/// through Save_Table_Rules.
		/// </summary>
		private bool OK_To_Close()
		{
			DataMinerClass m;
			int i;
			DialogResult dr;

			if (GameObjectsLoaded == false)
				return true;

			if ((m = MainDataMiner) == null)
			{
				return true;
			}

			for (i = 0; i < m.Database_Count; ++i)
			{
				if (m[i].Modified == true)
					break;
			}
			// i stops at the first modified database, so i < Database_Count means at least one
			// needs saving.
			if (i < m.Database_Count)
			{
				dr = MessageBox.Show("You have unsaved data. Save modified XML Files?", "Warning...", MessageBoxButtons.YesNoCancel);
				switch (dr)
				{
					case DialogResult.Yes:
						if (SaveAll() == false)
							return false;
						break;
					case DialogResult.Cancel:
						return false;
				}
			}


			if (Query.Is_Modified() == true)
			{
				dr = MessageBox.Show("You have modified the Make Table rules. Save?", "Warning...", MessageBoxButtons.YesNoCancel);
				switch (dr)
				{
					case DialogResult.Yes:
						// Cancelling the save dialog also returns false, which stops the close.
						if (Save_Table_Rules() == false)
							return false;
						break;
					case DialogResult.Cancel:
						return false;
				}
			}

			return true;
		}


		/// <summary>
		/// Cancels the close whenever OK_To_Close returns false.
		/// </summary>
		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (OK_To_Close() == false)
			{
				e.Cancel = true;
			}
		}


		/// <summary>
		/// Replaces tree_node with a freshly built node for node at the same position under the
		/// same parent, keeping its XRefDepth, so tree_node must have a parent. When select_child
		/// is given the new node is expanded and that child selected; otherwise the new node itself
		/// is selected.
		/// </summary>
		private void UpdateTreeNode(TreeNode tree_node, XmlNodeClass node, XmlNodeClass select_child)
		{
			TreeNode tn;
			int i;
			TreeNode parent = tree_node.Parent;
			int index;
			TreeTagClass tnTag = (TreeTagClass) (tree_node.Tag);

			// The position is read before Remove, since a removed node no longer belongs to the
			// parent's collection.
			index = parent.Nodes.IndexOf(tree_node);
			tree_node.Remove();

			tn = MainDataMiner.Make_Tree_Node(node, tnTag.XRefDepth, SortInheritedMI.Checked, ShowCommentsMI.Checked, ShowWhitespaceMI.Checked);
			parent.Nodes.Insert(index, tn);
			if (select_child != null)
				tn.Expand(); // BeforeExpand builds the children, among them the one to select

			if (select_child == null)
			{
				GameObjectTreeView.SelectedNode = tn;
			}
			else
			{
				for (i = 0; i < tn.Nodes.Count; ++i)
				{
					if (((TreeTagClass)tn.Nodes[i].Tag).Node == select_child)
						break;
				}
				GameObjectTreeView.SelectedNode = tn.Nodes[i];
			}
		}

		/// <summary>
		/// After check-out, edits the selected element or text node. An element is edited as a
		/// copy, so cancelling leaves the original untouched; on OK the copy replaces it in its
		/// parent, or becomes the new database root, and the tree node is rebuilt. Text is edited
		/// in place with the parent element's name shown.
		/// </summary>
		private void EditPopUpMI_Click(object sender, System.EventArgs e)
		{
			if ((GameObjectTreeView.SelectedNode != null)
				&& (GameObjectTreeView.SelectedNode.Tag != null))
			{
				TreeNode tn;
				TreeTagClass NodeTag;
				XmlNodeClass old_node, new_node;

				tn = GameObjectTreeView.SelectedNode;
				NodeTag = (TreeTagClass)tn.Tag;
				old_node = NodeTag.Node;

				if (CheckOutFile(tn, true) == true)
				{
					switch (old_node.Node_Type)
					{
						case XmlNodeClassTypeEnum.ELEMENT:
							EditElementDialog ED;
							ED = new EditElementDialog();
							new_node = new XmlNodeClass(old_node);
							ED.Edit_Node = new_node;
							// A cross-referenced node is shown in more than one place, so the
							// dialog warns that the edit reaches every use.
							if (NodeTag.XRefDepth > 0)
							{
								ED.Warning_Label = "WARNING: Cross referenced node, changes could affect many objects.";
							}
							if (ED.ShowDialog() == DialogResult.OK)
							{
								XmlNodeClass parent_node;
								parent_node = old_node.Parent;
								if (parent_node != null)
								{
									parent_node.Replace(old_node, new_node);
								}
								else
								{
									old_node.Database.Replace_Root_Node(old_node, new_node);
								}
								UpdateTreeNode(tn, new_node, null);
								old_node.Database.Modified = true;
							}
							break;
						case XmlNodeClassTypeEnum.TEXT:
							EditTextDialog ET;
							ET = new EditTextDialog();
							ET.Element_Name = old_node.Parent.Name;
							ET.Edit_Text = old_node.Text;
							if (ET.ShowDialog() == DialogResult.OK)
							{
								old_node.Text = ET.Edit_Text;
								UpdateTreeNode(tn, old_node, null);
								old_node.Database.Modified = true;
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// After check-out, passes an element or comment to Fix_Formatting, then collapses the tree
		/// node so its children are rebuilt from the changed XML on the next expansion.
		/// </summary>
		private void FixFormattingPopUpMI_Click(object sender, System.EventArgs e)
		{
			if ((GameObjectTreeView.SelectedNode != null)
				&& (GameObjectTreeView.SelectedNode.Tag != null))
			{
				TreeNode tn;
				TreeTagClass NodeTag;
				XmlNodeClass node;

				tn = GameObjectTreeView.SelectedNode;
				NodeTag = (TreeTagClass)tn.Tag;
				node = NodeTag.Node;

				if (CheckOutFile(tn, true) == true)
				{
					switch (node.Node_Type)
					{
						case XmlNodeClassTypeEnum.ELEMENT:
						case XmlNodeClassTypeEnum.COMMENT:
							MainDataMiner.Fix_Formatting(node);
							break;
					}
					tn.Collapse();
				}
			}
		}

		/// <summary>
		/// The Find All window is closed before reloading because its entries refer to nodes of the
		/// data being replaced.
		/// </summary>
		private void ReloadDatabaseMI_Click(object sender, System.EventArgs e)
		{
			if (OK_To_Close() == true)
			{
				if (MainFindAllWindow != null)
				{
					MainFindAllWindow.Close();
				}
				LoadGameObjects();
			}
		}

		/// <summary>
		/// After check-out, adds a new sibling element after the selected node. index is one past
		/// the node, and inserting the element and then the whitespace at that same index leaves
		/// [node, whitespace, new element]; for a node at 3 the element goes to 4 and the
		/// whitespace pushes it to 5. The parent tree node's children are then rebuilt.
		/// </summary>
		private void AddElementPopUpMI_Click(object sender, System.EventArgs e)
		{
			if ((GameObjectTreeView.SelectedNode != null)
				&& (GameObjectTreeView.SelectedNode.Tag != null))
			{
				TreeNode tn;
				TreeTagClass NodeTag;
				XmlNodeClass old_node, new_node, parent_node;
				int index, tn_index;
				EditElementDialog ED;

				tn = GameObjectTreeView.SelectedNode;
				NodeTag = (TreeTagClass)tn.Tag;
				if (CheckOutFile(tn, true) == true)
				{
					old_node = NodeTag.Node;
					parent_node = old_node.Parent;
					index = parent_node.Index_Of_Node(old_node) + 1;
					tn_index = tn.Parent.Nodes.IndexOf(tn);
					new_node = new XmlNodeClass(XmlNodeClassTypeEnum.ELEMENT,
							old_node.Database, parent_node, parent_node.Depth+1);
					new_node.UserTag = new DataMinerTagClass();
					ED = new EditElementDialog();
					ED.Edit_Node = new_node;
					if (ED.ShowDialog() == DialogResult.OK)
					{
						XmlNodeClass new_white;
						parent_node.Insert_Node(index, new_node);
						new_white = DataMinerClass.Create_Whitespace_For_Node(new_node, true);
						parent_node.Insert_Node(index, new_white);

						MainDataMiner.Expand_Node(tn.Parent, SortInheritedMI.Checked, ShowCommentsMI.Checked, ShowWhitespaceMI.Checked);
						new_node.Database.Modified = true;
					}
				}
			}
		}

		/// <summary>
		/// Makes a local, non-inherited copy of an inherited element: the copy is edited, the
		/// inherited node is removed from the XML and the tree, and the copy plus whitespace are
		/// inserted before the whitespace that precedes the first remaining inherited child. The
		/// parent tree node is then rebuilt with the copy selected.
		/// </summary>
		private void OverrideInheritedValuePopUpMI_Click(object sender, System.EventArgs e)
		{
			if ((GameObjectTreeView.SelectedNode != null)
				&& (GameObjectTreeView.SelectedNode.Tag != null))
			{
				TreeNode tn, parent_tn;
				TreeTagClass NodeTag;
				XmlNodeClass old_node, new_node, insert_node, white_node;
				int i;
				EditElementDialog ED;

				tn = GameObjectTreeView.SelectedNode;
				NodeTag = (TreeTagClass)tn.Tag;
				if (CheckOutFile(tn, true) == true)
				{
					old_node = NodeTag.Node;
					new_node = new XmlNodeClass(old_node);
					DataMinerClass.Mark_Node_Inherited(new_node, false);
					ED = new EditElementDialog();
					ED.Edit_Node = new_node;
					if (NodeTag.XRefDepth > 0)
					{
						ED.Warning_Label = "WARNING: This is a cross referenced node, changes could affect many objects.";
					}
					// The parent is read before the inherited node is removed, so the copy can
					// still be inserted into it.
					insert_node = NodeTag.Node.Parent;
					if (ED.ShowDialog() == DialogResult.OK)
					{
						DataMinerTagClass DataTag;

						// Read before tn.Remove, after which tn no longer has a parent.
						parent_tn = tn.Parent;

						NodeTag.Node.Remove();
						tn.Remove();

						white_node = DataMinerClass.Create_Whitespace_For_Node(new_node, false);

						for (i = 0; i < insert_node.Node_Count; ++i)
						{
							DataTag = (DataMinerTagClass)insert_node.get_Node(i).UserTag;
							if ((DataTag != null) && (DataTag.Is_Inherited == true))
								break;
						}
						// Example: after removal the children are [ws0, A1, ws2, I3] with I3
						// inherited; i is 3 and becomes 2, the copy goes in at 2 and the
						// whitespace at 2, giving [ws0, A1, white, copy, ws2, I3].
						--i;
						insert_node.Insert_Node(i, new_node);
						insert_node.Insert_Node(i, white_node);

						UpdateTreeNode(parent_tn, new_node.Parent, new_node);
						new_node.Database.Modified = true;
					}
				}
			}
		}

		/// <summary>
		/// Toggles the option and redraws the tree, which is empty if nothing has been loaded.
		/// </summary>
		private void ShowWhitespaceMI_Click(object sender, System.EventArgs e)
		{
			ShowWhitespaceMI.Checked = !ShowWhitespaceMI.Checked;
			UpdateTreeView();
		}

		/// <summary>
		/// Toggles the option and redraws the tree, which is empty if nothing has been loaded.
		/// </summary>
		private void ShowCommentsMI_Click(object sender, System.EventArgs e)
		{
			ShowCommentsMI.Checked = !ShowCommentsMI.Checked;
			UpdateTreeView();
		}

		/// <summary>
		/// The result is ignored; a failed save has already shown its error.
		/// </summary>
		private void SaveAllXMLFilesMI_Click(object sender, System.EventArgs e)
		{
			SaveAll();
		}

		/// <summary>
		/// Reached from the context menu, which enables it only for a selected element. The user
		/// chooses between an attribute search and an unbound one for the element's path;
		/// Find_Unreferenced_Data writes its results into the cleared message list, the tree is
		/// collapsed and the analysis window is shown.
		/// </summary>
		private void FindUnreferencedDataMI_Click(object sender, System.EventArgs e)
		{
			XmlValueSpecClass ValueSpec;
			FindUnreferencedTool FindDialog;
			XmlPathClass XmlPath;
			TreeTagClass NodeTag;

			NodeTag = (TreeTagClass)GameObjectTreeView.SelectedNode.Tag;
			if (NodeTag != null)
			{
				if ((int)NodeTag.Node.Node_Type != (int)XmlNodeClassTypeEnum.ELEMENT)
				{
					MessageBox.Show("You can't use 'For Each' on comments, whitespace, or subordinate text nodes to a table", "Error...");
				}
				else
				{
					XmlPath = new XmlPathClass();
					XmlPath.Set_Path_From_Node(NodeTag.Node);
					FindDialog = new FindUnreferencedTool();
					FindDialog.For_Each_Text = XmlPath.Get_Path_Display_String();
					if (FindDialog.ShowDialog() == DialogResult.OK)
					{
						ValueSpec = new XmlValueSpecClass();
						ValueSpec.Match_Path(XmlPath);
						if (FindDialog.Find_Type == FindTypeEnum.Find_Attribute)
						{
							ValueSpec.Match_Attribute(FindDialog.Find_Attribute_Name);
							ValueSpec.ValueType = ValueSpecType.ATTRIBUTE;
						}
						else
						{
							ValueSpec.ValueType = ValueSpecType.UNBOUND;
						}

						Cursor = Cursors.WaitCursor;
						DisplayMessageList.Clear();
						MainDataMiner.Find_Unreferenced_Data (ValueSpec, DisplayMessageList);
						Cursor = Cursors.Default;

						GameObjectTreeView.CollapseAll();
						Show_Analysis_Window();
					}
				}
			}
		}



		/// <summary>
		/// Every expansion rebuilds the node's children from the XML, which is why other handlers
		/// call Expand or Collapse to refresh what the tree shows.
		/// </summary>
		private void GameObjectTreeView_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			MainDataMiner.Expand_Node(e.Node, SortInheritedMI.Checked, ShowCommentsMI.Checked, ShowWhitespaceMI.Checked);
		}

		private void FindPreviousButton_Click(object sender, System.EventArgs e)
		{
			if (GameObjectsLoaded == false)
			{
				MessageBox.Show("You need to load a game object database first.", "Error");
			}
			else
			{
				Find_Previous();
			}
		}

		/// <summary>
		/// Sorting the file list also changes the order in which Find Next and Find Previous move
		/// between databases.
		/// </summary>
		private void SortFileListMI_Click(object sender, System.EventArgs e)
		{
			SortFileListMI.Checked = !SortFileListMI.Checked;
			if (GameObjectsLoaded == true)
			{
				UpdateTreeView();
			}
		}

		private void OpenDatabaseMI_Click(object sender, System.EventArgs e)
		{
			Open_Database_Dialog();
		}

		/// <summary>
		/// Lists every match in every database in MainDataMiner index order, regardless of
		/// selection. The window is created or cleared and labelled with the search text, plus "
		/// (Whole Word)" when checked; each node for which Get_Value returns text is added with
		/// that text, and the window is updated once at the end.
		/// </summary>
		private void FindAllButton_Click(object sender, System.EventArgs e)
		{
			if (GameObjectsLoaded == false)
			{
				MessageBox.Show("You need to load a game object database first.", "Error");
				return;
			}

			if (MainFindAllWindow == null)
			{
				MainFindAllWindow = new FindAllWindow(this);
			}
			else
			{
				MainFindAllWindow.Clear();
			}
			MainFindAllWindow.Show();
			MainFindAllWindow.BringToFront();

			XmlValueSpecClass FindItem;
			FindItem = new XmlValueSpecClass();
			FindItem.Match_Any_Text(FindTextBox.Text, WholeWordCheckBox.Checked);
			string FindExpression;
			FindExpression = FindTextBox.Text;
			if (WholeWordCheckBox.Checked == true)
			{
				FindExpression += " (Whole Word)";
			}
			MainFindAllWindow.FindExpression = FindExpression;

			XmlDatabaseClass.Enumerator EnumList;

			for (int DatabaseIndex = 0; DatabaseIndex < MainDataMiner.Database_Count; ++DatabaseIndex)
			{
				EnumList = new XmlDatabaseClass.Enumerator (MainDataMiner[DatabaseIndex].Root);
				if (EnumList.MoveNext())
				{
					do
					{
						XmlNodeClass node = EnumList.Top==null ? null : EnumList.Top.Node;
						string DisplayString = FindItem.Get_Value(node);
						if (DisplayString != null)
						{
							XmlNodeClass FindNode = EnumList.Top == null ? null : EnumList.Top.Node;
							MainFindAllWindow.Add(FindNode, DisplayString);
						}
					}
					while (EnumList.MoveNext());
				}
			}
			MainFindAllWindow.Update();
		}

		/// <summary>
		/// Replaces Query before the dialog, so cancelling still leaves a new empty query. A failed
		/// load shows the text returned through StringBuffer. Both lists are redrawn and ForEachSet
		/// becomes true in every case.
		/// </summary>
		private void LoadTableRulesMI_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog FD;
			string StringBuffer = null;

			Query = new DataMinerClass.QueryClass();

			FD = new OpenFileDialog();
			FD.DefaultExt = "xml";
			FD.Filter = "xml files(*.xml)|*.xml" ;
			StringBuffer = null;

			if ((FD.ShowDialog() == DialogResult.OK)
				&& (Query.Load(FD.FileName, ref StringBuffer) == false))
			{
				MessageBox.Show("Unable to load Make-Table Rules: " + StringBuffer, "Error:");
			}


			Update_ForEach_ListBox();
			Update_Value_ListBox();
			ForEachSet = true;
		}

		private void SaveTableRulesMI_Click(object sender, System.EventArgs e)
		{
			Save_Table_Rules();
		}

		/// <summary>
		/// Returns true only when the rules were written; cancelling the dialog returns false,
		/// which makes OK_To_Close stop a close.
		/// </summary>
		private bool Save_Table_Rules()
		{
			SaveFileDialog FD;
			string FileName;
			string StringBuffer = null;

			FD = new SaveFileDialog();
			FD.DefaultExt = "xml";
			FD.Filter = "xml files(*.xml)|*.xml" ;

			if (FD.ShowDialog() == DialogResult.OK)
			{
				FileName = FD.FileName;
				if (Query.Save(FileName, ref StringBuffer) == false)
				{
					MessageBox.Show("Unable to save Make Table Rules: " + StringBuffer, "Error:");
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Clearing the field makes the next Find All create a new window.
		/// </summary>
		public void FindAllWindowClosed()
		{
			MainFindAllWindow = null;
		}

		/// <summary>
		/// Clears only the For Each paths and re-checks Add Name, so the next For Each adds a Name
		/// column again; existing column values stay.
		/// </summary>
		private void ClearForEachButton_Click(object sender, System.EventArgs e)
		{
			Query.Clear_Paths();
			Update_ForEach_ListBox();
			ForEachSet = false;
			AddNameCheckBox.Checked = true;
		}

		/// <summary>
		/// Offered only when the node is shown through a cross-reference; it reveals the same
		/// XmlNodeClass along its own position in its own database.
		/// </summary>
		private void GoToNonXRefMI_Click(object sender, System.EventArgs e)
		{
			if (GameObjectTreeView.SelectedNode != null)
			{
				TreeTagClass NodeTag;

				NodeTag = (TreeTagClass)GameObjectTreeView.SelectedNode.Tag;
				Select_Tree_View_Node(NodeTag.Node);
			}
		}

		/// <summary>
		/// After confirmation, where any answer other than No proceeds, removes every element
		/// matching the selected element's path in every database. A read-only database is checked
		/// out first, which needs the node selected in the tree; a refused check-out stops work on
		/// that database only. Each node goes with the whitespace before it, and a final message
		/// gives the count.
		/// </summary>
		private void DeleteAllEntriesWithPathMI_Click(object sender, System.EventArgs e)
		{
			if (GameObjectTreeView.SelectedNode != null)
			{
				TreeTagClass NodeTag;
				int i,nc;
				XmlPathClass XmlPath;
				XmlDatabaseClass db;
				XmlNodeClass node,parent;

				NodeTag = (TreeTagClass)GameObjectTreeView.SelectedNode.Tag;
				if (NodeTag.Node.Node_Type == XmlNodeClassTypeEnum.ELEMENT)
				{
					XmlPath = new XmlPathClass();
					XmlPath.Set_Path_From_Node(NodeTag.Node);
					if (MessageBox.Show("Really delete ALL entries with path " + XmlPath.Get_Path_Display_String() + " ?",
						"Caution!", MessageBoxButtons.YesNo) != DialogResult.No)
					{
						nc = 0;
						for (i = 0; i < MainDataMiner.Database_Count; ++i)
						{
							db = MainDataMiner[i];
							XmlDatabaseClass.ChildEnumerator EnumList = new XmlDatabaseClass.ChildEnumerator (db.Root);
							node = XmlPath.Find_Next (EnumList);
							while (node != null)
							{
								// Tested for every match, but after the first successful check-out
								// the flag is false and no further prompts appear.
								if (db.Read_Only == true)
								{
									Select_Tree_View_Node (node);
									if (CheckOutFile (GameObjectTreeView.SelectedNode, false) == false)
										break;
								}
								parent = node.Parent;
								if (parent != null)
								{
									int index;
									index = parent.Index_Of_Node(node);
									if ((index > 0)
										&& (parent.get_Node(index - 1).Node_Type == XmlNodeClassTypeEnum.WHITESPACE))
									{
										parent.get_Node(index-1).Remove();
									}
								}

								db.Modified = true;
								node.Remove();
								++nc;
								// A fresh enumerator from the root after every removal keeps the
								// walk from touching removed nodes, at the cost of rescanning from
								// the start.
								EnumList = new XmlDatabaseClass.ChildEnumerator (db.Root);
								node = XmlPath.Find_Next (EnumList);
							}
						}

						GameObjectTreeView.CollapseAll();
						MessageBox.Show(String.Format("{0} XML entries were deleted.",nc), "Entries Deleted");
					}
				}
			}
		}

		/// <summary>
		/// After confirmation, removes from every database each node whose Error equals
		/// ERROR_UNREFERENCED, with the whitespace before it. It only reads markers already on the
		/// nodes; none are set here. A refused check-out stops work on that database only.
		/// </summary>
		private void DeleteUnreferencedDataMI_Click(object sender, System.EventArgs e)
		{
			int i,nc;
			XmlDatabaseClass db;
			XmlNodeClass node,parent;

			if (MessageBox.Show ("Delete ALL entries that are marked 'unreferenced'?",
				"Caution!", MessageBoxButtons.YesNo) != DialogResult.No)
			{
				nc = 0;
				for (i = 0; i < MainDataMiner.Database_Count; ++i)
				{
					db = MainDataMiner[i];
					XmlDatabaseClass.ChildEnumerator EnumList = new XmlDatabaseClass.ChildEnumerator (db.Root);
					if (EnumList.MoveNext())
					{
						do
						{
							node = EnumList.Top==null ? null : EnumList.Top.Node;
							if (node.Error == ERROR_UNREFERENCED)
							{
								if (db.Read_Only == true)
								{
									Select_Tree_View_Node (node);
									if (CheckOutFile (GameObjectTreeView.SelectedNode, false) == false)
										break;
								}
								parent = node.Parent;
								if (parent != null)
								{
									int index;
									index = parent.Index_Of_Node(node);
									if ((index > 0)
										&& (parent.get_Node(index - 1).Node_Type == XmlNodeClassTypeEnum.WHITESPACE))
									{
										parent.get_Node(index-1).Remove();
									}
								}

								db.Modified = true;
								node.Remove();
								++nc;
								// The new enumerator restarts the walk, and the loop's MoveNext
								// then steps to the first node again.
								EnumList = new XmlDatabaseClass.ChildEnumerator (db.Root);
							}
						}
						while (EnumList.MoveNext());
					}
				}

				GameObjectTreeView.CollapseAll();
				MessageBox.Show(String.Format("{0} XML entries were deleted.",nc), "Entries Deleted");
			}
		}

		/// <summary>
		/// Runs Correct_Behavior_Types on every database tagged "GameObjectType". Yes checks out
		/// all read-only ones first without questions and abandons everything if one fails; No asks
		/// per file during the pass, and refusing one stops the pass; Cancel does nothing. Any
		/// false result sets error, reported at the end.
		/// </summary>
		private void FixBehaviorTypesMI_Click(object sender, System.EventArgs e)
		{
			bool error;
			int i;
			XmlDatabaseClass db;
			ProgressDisplay PD;
			int exp;
			bool AutoCheckOutFiles;

			error = false;
			AutoCheckOutFiles = false;
			DialogResult dr = MessageBox.Show ("This operation may require most files to be checked out before continuing, check out files without prompting?",
 						"Correct Behaivior Types...", MessageBoxButtons.YesNoCancel);

			switch (dr)
			{
				case DialogResult.Cancel:
					return;
				case DialogResult.Yes:
					AutoCheckOutFiles = true;
					break;
			}

			PD = new ProgressDisplay();

			if (AutoCheckOutFiles == true)
			{
				PD.MainLabel = "Checking out XML Files";
				PD.Progress = 0;
				PD.Show();
				PD.BringToFront();
				for (i = 0; i < MainDataMiner.Database_Count; ++i)
				{
					// Only databases whose Tag is the string "GameObjectType" take part.
					if ((String)((MainDataMiner[i]).Tag) == "GameObjectType")
					{
						db = MainDataMiner[i];
						if (db.Read_Only == true)
						{
							if (CheckOutFileForced(db, false) == false)
							{
								MessageBox.Show ("Unable to complete check out operation, 'Fix Behavior Types' cancled!",
									"Error...", MessageBoxButtons.OK, MessageBoxIcon.Error);
								PD.Close();
								return;
							}
						}
					}
					// Progress is shown before the database is counted, so four databases show 0,
					// 25, 50 and 75 before the final 100.
					PD.Progress = (i * 100) / MainDataMiner.Database_Count;
					PD.Refresh();
				}
			}

			PD.MainLabel = "Correcting Behavior Types";
			PD.Progress = 0;
			PD.Show();
			PD.Refresh();
			DisplayMessageList.Clear();
			DisplayMessageList.Add(new DisplayMessageClass("Behavior Type Corrections:"));
			for (i = 0; i < MainDataMiner.Database_Count; ++i)
			{
				if ((String)((MainDataMiner[i]).Tag) == "GameObjectType")
				{
					db = MainDataMiner[i];
					if (db.Read_Only == true)
					{
						// In the Yes case these databases were checked out above, so prompting
						// here happens only in the No case.
						if (AutoCheckOutFiles == false)
						{
							if (CheckOutFile(db, false) == false)
								break;	//abort operation
						}
					}
					if (MainDataMiner.Correct_Behavior_Types(db, DisplayMessageList) == false)
						error = true;
				}
				PD.Progress = (i * 100) / MainDataMiner.Database_Count;
				PD.Refresh();
			}
			PD.Progress = 100;
			PD.Refresh();
			PD.BringToFront();
			exp = Module1.clock() + 1000;
			do
			{
			}
			while (Module1.clock() < exp);
			PD.Close();

			GameObjectTreeView.CollapseAll();
			if (error == true)
			{
				MessageBox.Show ("Errors that could not be corrected were found, these may require manual fixes. See analysis window for details.",
						"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			Show_Analysis_Window();
			Refresh();
			BringToFront();
		}

		/// <summary>
		/// After confirmation, repeatedly scans each database from its root for the first node
		/// whose Error is ERROR_NOT_IN_DEFAULT and removes it with the whitespace before it, until
		/// a scan finds none. A refused check-out sets done, and continue goes straight to the loop
		/// test, which then fails.
		/// </summary>
		private void DeleteAllIgnoredDataMenuItem_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("Before you do this, you must make sure you have an up-to-date DatabaseMapExport file. " +
				"That requires compiling and running DatabaseMapExport.exe (automated soon!) Continue!?", "Delete All Ignored Data...",
				MessageBoxButtons.YesNo) != DialogResult.No)
			{
				XmlDatabaseClass.ChildEnumerator EnumList;
				int i,index;
				XmlNodeClass node,parent;
				XmlDatabaseClass db;

				int nc = 0;
				for (i = 0; i < MainDataMiner.Database_Count; ++i)
				{
					db = MainDataMiner[i];
					bool done = false;
					do {
						EnumList = new XmlDatabaseClass.ChildEnumerator (db.Root);
						if (EnumList.MoveNext())
						{
							bool found = false;
							while (true)
							{
								node = EnumList.Top==null ? null : EnumList.Top.Node;
								// Nodes are chosen only by the ERROR_NOT_IN_DEFAULT marker already
								// present in Error.
								if (node.Error == ERROR_NOT_IN_DEFAULT)
								{
									found = true;
									break;
								}
								if (!EnumList.MoveNext())
									break;
							}

							if (found)
							{
								node = EnumList.Top == null ? null : EnumList.Top.Node;

								if (db.Read_Only == true)
								{
									Select_Tree_View_Node(node);
									if (CheckOutFile(GameObjectTreeView.SelectedNode, false) == false)
									{
										done = true;
										continue;
									}
								}
								parent = node.Parent;
								if (parent != null)
								{
									index = parent.Index_Of_Node(node);
									if ((index > 0)
										&& (parent.get_Node(index - 1).Node_Type == XmlNodeClassTypeEnum.WHITESPACE))
									{
										parent.get_Node(index-1).Remove();
									}
								}

								db.Modified = true;
								node.Remove();
								++nc;
							}
						}
					}
					while (EnumList.MoveNext() && !done);
				}

				GameObjectTreeView.CollapseAll();
				MessageBox.Show(String.Format("{0} XML entries were deleted.",nc), "Entries Deleted");
			}
		}


		/// <summary>
		/// Public entry that reveals a node given as object; obj must be an XmlNodeClass or the
		/// cast throws InvalidCastException.
		/// </summary>
		public void Display_Message_Select(object obj)
		{
			XmlNodeClass node;

			node = (XmlNodeClass)obj;
			Select_Tree_View_Node(node);
		}

		/// <summary>
		/// Edits one For Each path as text. With no valid selection it falls back to the first
		/// path, and with no paths it shows a message. The path is changed in place and the list is
		/// redrawn.
		/// </summary>
		private void ForEachPopUpEditMenuItem_Click(object sender, System.EventArgs e)
		{
			int index;
			string path_string;

			index = ForEachListBox.SelectedIndex;
			if ((index < 0) || (index > Query.Path_Count-1))
			{
				if (Query.Path_Count > 0)
				{
					index = 0;
				}
				else
				{
					MessageBox.Show("You must select an item first before selecting 'Edit'", "Error...");
					return;
				}
			}

			path_string = Query[index].Get_Path_String();
			EditSearchPathDialog ED = new EditSearchPathDialog();
			ED.Path = path_string;
			if (ED.ShowDialog() == DialogResult.OK)
			{
				Query[index].Set_Path_From_String(ED.Path);
				Update_ForEach_ListBox();
			}

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing, DisposeComponents runs first and the finally block makes sure
			// base.Dispose(true) still runs if it throws; the finalizer path only calls
			// base.Dispose(false).
			if (disposing)
			{
				try
				{   
					DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}

	}

}
