/*
 * Runs the main window of a network Lua debugger. It keeps script trackers that the game reports,
 * shows their source in tabbed Scintilla editors, and manages breakpoints: local ones belong to
 * one running script, global ones to a source file. Public callbacks such as
 * On_Connected_Response, Add_Script_Entry, Script_Suspended_Response and Dump_Var_Response update
 * the views. Menu, toolbar and key handlers send requests through Module1 using DebuggerHandle and
 * ConnectionID. Change_Debugger_State decides which debug commands are enabled. Whenever a tab is
 * left, saved, parsed or closed, Unload_Source_View pushes the editor text back into its source
 * file and revalidates breakpoint lines. Editor changes shift breakpoint ModifiedLine values in
 * between.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data;
using System.Threading;
using System.IO;
using System.Collections.Specialized;
using Scintilla.Configuration;
using Scintilla.Enums;


namespace LuaDebuggerNET
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		// debugger states
		private const int DEBUGGER_STATE_DISCONNECTED = 0;
		/// <summary>
		/// State only ever holds one of these four values, and Change_Debugger_State is the one
		/// place that assigns it; Go, the step commands and the Lua console all check or set it.
		/// </summary>
		private const int DEBUGGER_STATE_CONNECTING = 1;
		private const int DEBUGGER_STATE_CONNECTED = 2;
		private const int DEBUGGER_STATE_BREAK = 3;

		// source view markers
		private const int MARKER_BREAKPOINT = 0;
		/// <summary>
		/// Marker numbers shared by every editor; Create_Configured_Scintilla_Control defines the
		/// symbol and colours for each of them on every new control, so all tabs draw breakpoints
		/// and the current-line and context arrows the same way.
		/// </summary>
		private const int MARKER_GLOBAL_BREAKPOINT = 1;
		private const int MARKER_CURRENT_LINE = 2;
		private const int MARKER_CONTEXT = 3;

		/// <summary>
		/// Used only to measure the width of one digit when sizing the line-number margin.
		/// </summary>
		private const int STYLE_LINENUMBER = 33;

		// status icons
		private const int STATUS_ICON_TX = 1;
		/// <summary>
		/// Indices into StatusIconImageList: TX is drawn when a request is sent to the game, and RX
		/// when a callback from the game is handled.
		/// </summary>
		private const int STATUS_ICON_RX = 2;

		// print destinations
		private const int PRINT_DEST_DEBUG_OUTPUT_WINDOW = 0;
		/// <summary>
		/// Values of the destination argument of Print_Output_To_Debugger; any other value is
		/// ignored there.
		/// </summary>
		private const int PRINT_DEST_LUA_CONSOLE = 1;

		// mouse hover states
		private const int MOUSE_HOVERING_READY_FOR_TOOLTIP = 1;
		/// <summary>
		/// MouseHoverState starts at 0, which matches neither constant; Dump_Var_Response shows a
		/// call tip only while the state is READY, then moves it to OPEN.
		/// </summary>
		private const int MOUSE_HOVERING_TOOLTIP_OPEN = 2;

		// file list entry types
		private const int ENTRY_TYPE_SCRIPT = 0;
		/// <summary>
		/// Stored in FileListTag.EntryType: FILE nodes group several script nodes that share one
		/// source file, and SCRIPT nodes carry a tracker.
		/// </summary>
		private const int ENTRY_TYPE_FILE = 1;

		/// <summary>
		/// Lua's type code for tables; Browse_Variable_Index refuses to open a table browser for a
		/// watch whose recorded Type differs.
		/// </summary>
		private const int LUA_TTABLE = 5;

		/// <summary>
		/// WndProc catches WM_SYSCOMMAND with SC_KEYMENU, the system request to activate the menu
		/// from the keyboard, and runs Step_Over instead.
		/// </summary>
		private const int WM_SYSCOMMAND = 0x0112;
		private const int SC_KEYMENU = 0xF100;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.TabControl OutputTabControl;
		/// <summary>
		/// Loaded once in the constructor and assigned to every editor that
		/// Create_Configured_Scintilla_Control builds.
		/// </summary>
		private Scintilla.Configuration.Scintilla ScintillaConfig;
		/// <summary>
		/// Loaded in the constructor and written back to the same XML file on close and whenever
		/// the one-window-per-file option is toggled.
		/// </summary>
		private LuaDebuggerPreferencesClass Preferences;
		private System.Windows.Forms.Splitter BottomSplitter;
		private System.Windows.Forms.MenuItem ConnectMenuItem;
		private System.Windows.Forms.MenuItem DisconnectMenuItem;
		private System.Windows.Forms.MenuItem ExitMenuItem;
		private System.Windows.Forms.StatusBar DebugStatusBar;
		/// <summary>
		/// Enabled at the end of the constructor and disabled in Form1_Closing before the network
		/// debugger is torn down.
		/// </summary>
		private System.Windows.Forms.Timer DebuggerServiceTimer;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage DebugTab;
		private System.Windows.Forms.TextBox DebugOutputTextBox;
		private System.Windows.Forms.TabControl RightTabControl;
		private System.Windows.Forms.TabPage FileListTab;
		private System.Windows.Forms.TabPage CallStackTab;
		private System.Windows.Forms.Splitter VerticalSplitter;
		private System.Windows.Forms.MenuItem FileMenu;
		private System.Windows.Forms.MenuItem DebugMenu;
		private System.Windows.Forms.MenuItem GoMenuItem;
		private System.Windows.Forms.MenuItem StepIntoMenuItem;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem StepOverMenuItem;
		private System.Windows.Forms.MenuItem StepOutMenuItem;
		private System.Windows.Forms.MenuItem BreakMenuItem;
		private System.Windows.Forms.TabPage ThreadTabPage;
		private System.Windows.Forms.TreeView ScriptListTreeView;
		private System.Windows.Forms.MenuItem ToggleBreakpointMenuItem;
		private System.Windows.Forms.MenuItem BreakpointMenu;
		private System.Windows.Forms.TabPage VariablesTab;
		private System.Windows.Forms.ListView VariablesListView;
		private System.Windows.Forms.ColumnHeader NameColumn;
		private System.Windows.Forms.ColumnHeader TypeColumn;
		private System.Windows.Forms.ColumnHeader ValueColumn;
		private System.Windows.Forms.MenuItem ToggleGlobalBreakpointMenuItem;
		private System.Windows.Forms.TabPage LuaConsoleTab;
		private System.Windows.Forms.TextBox LuaConsoleTextBox;
		private System.Windows.Forms.ContextMenu LuaConsolePopUpMenu;
		private System.Windows.Forms.MenuItem LuaConsolePopUpCutMenuItem;
		private System.Windows.Forms.MenuItem LuaConsolePopUpCopyMenuItem;
		private System.Windows.Forms.MenuItem LuaConsolePopUpPasteMenuItem;
		private System.Windows.Forms.TabPage BreakpointsTab;
		private System.Windows.Forms.ImageList BreakpointImageList;
		private System.Windows.Forms.ListView BreakpointsListView;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem DeleteAllBreakpointsMenuItem;
		private System.Windows.Forms.ImageList FileViewImageList;
		private System.Windows.Forms.ListView CallStackListView;
		private System.Windows.Forms.ImageList CallStackImageList;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem OpenMenuItem;
		private System.Windows.Forms.MenuItem CloseMenuItem;
		private System.Windows.Forms.MenuItem SaveMenuItem;
		private System.Windows.Forms.MenuItem SaveACopyMenuItem;
		private System.Windows.Forms.ContextMenu SourceTabPopUp;
		private System.Windows.Forms.MenuItem SourcePopUpOpenMenuItem;
		private System.Windows.Forms.MenuItem SourcePopUpSaveMenuItem;
		private System.Windows.Forms.MenuItem SourcePopUpCloseMenuItem;
		private System.Windows.Forms.MenuItem CloseAllMenuItem;
		private System.Windows.Forms.MenuItem RefreshMenuItem;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem SourcePopUpCloseAllMenuItem;
		private System.Windows.Forms.ContextMenu VariableViewPopUpMenu;
		private System.Windows.Forms.MenuItem VariableViewPopUpBrowseTableMenuItem;
		private System.Windows.Forms.ListView ThreadListView;
		private System.Windows.Forms.MenuItem CutMenuItem;
		private System.Windows.Forms.MenuItem CopyMenuItem;
		private System.Windows.Forms.MenuItem PasteMenuItem;
		private System.Windows.Forms.MenuItem UndoMenuItem;
		private System.Windows.Forms.MenuItem RedoMenuItem;
		private System.Windows.Forms.MenuItem FindMenuItem;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem EditMenu;
		private System.Windows.Forms.MenuItem FindNextMenuItem;
		private System.Windows.Forms.MenuItem FindPrevMenuItem;
		private System.Windows.Forms.MenuItem ReplaceMenuItem;
		private System.Windows.Forms.MenuItem HelpMenu;
		private System.Windows.Forms.MenuItem UsersGuideMenuItem;
		private System.Windows.Forms.MenuItem QuickStartMenuItem;
		private System.Windows.Forms.ImageList ToolbarImageList;
		private System.Windows.Forms.ToolBarButton SaveToolBarButton;
		private System.Windows.Forms.ToolBarButton SaveAllToolBarButton;
		private System.Windows.Forms.ToolBarButton ConnectToolBarButton;
		private System.Windows.Forms.ToolBarButton ToolBarSeparator1;
		private System.Windows.Forms.ToolBarButton ToolBarSeparator2;
		private System.Windows.Forms.ToolBarButton CompileToolBarButton;
		private System.Windows.Forms.ToolBar MainToolBar;
		private System.Windows.Forms.MenuItem SaveAllMenuItem;
		private System.Windows.Forms.ToolBarButton ToolBarSeparator3;
		private System.Windows.Forms.TabPage ParseErrorsTabPage;
		private System.Windows.Forms.ListView ParseErrorsListView;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem ParseMenuItem;
		private System.Windows.Forms.ImageList StatusIconImageList;
		private System.Windows.Forms.PictureBox LogoPictureBox;
		private System.Windows.Forms.MenuItem SmartOpenMenuItem;
		private System.Windows.Forms.ToolBarButton UndoToolBarButton;
		private System.Windows.Forms.ToolBarButton RedoToolBarButton;
		private System.Windows.Forms.MenuItem GoToLineMenuItem;
		private System.Windows.Forms.ToolBarButton ToolBarSeparator4;
		private System.Windows.Forms.ToolBarButton TimeoutPollingToolBarButton;
		private System.Windows.Forms.MenuItem VariableViewPastePopUpMenuItem;
		private System.Windows.Forms.MenuItem FindInFilesMenuItem;
		private System.Windows.Forms.TabPage FindTabPage;
		private System.Windows.Forms.ListView FindListView;
		private System.Windows.Forms.ColumnHeader FilenameColumn;
		private System.Windows.Forms.ColumnHeader LineColumn;
		private System.Windows.Forms.ColumnHeader LineTextColumn;
		private System.Windows.Forms.MenuItem SettingsMenu;
		private System.Windows.Forms.MenuItem OneWindowPerSourceFileMI;
		private System.Windows.Forms.ToolBarButton StepIntoCodeToolBarButton;
		private System.Windows.Forms.TabControl SourceTabControl;

		/// <summary>
		/// UInt32.MaxValue means no connection. Every Module1 call casts this to int, so the
		/// sentinel is passed as -1.
		/// </summary>
		private uint ConnectionID = System.UInt32.MaxValue;
		/// <summary>
		/// Allocated in the constructor and again in Do_Connect. Do_Connect passes its IntPtr, as
		/// an int, to the native callbacks object so callbacks can find this form. Dispose frees
		/// it.
		/// </summary>
		private System.Runtime.InteropServices.GCHandle Form1GCHandle;

		/// <summary>
		/// Starts disconnected; the constructor also calls Change_Debugger_State so the menus
		/// match.
		/// </summary>
		private int State = DEBUGGER_STATE_DISCONNECTED;

		// path were the executable lives
		private String ExecutableDirectory = null;

		// list of lua scripts for the debugger
		private System.Collections.ArrayList LuaScriptList = null;
		/// <summary>
		/// Replaced as a whole by the thread list that comes with each break in
		/// Script_Suspended_Response.
		/// </summary>
		private System.Collections.ArrayList ThreadList = null;

		/// <summary>
		/// Owns the SourceFileClass objects. Get_File can return null, and callers check for that.
		/// </summary>
		private SourceFileManagerClass SourceFileManager = null;

		// For auto-reloading modified source files
		private System.Windows.Forms.TabPage PreviousSelectedTab = null;
		/// <summary>
		/// Guards against re-entry into Form1_Activated, because the reload dialogs it shows
		/// activate the form again when they close.
		/// </summary>
		private bool ResolvingActivation = false;

		/// <summary>
		/// Set from the thread list in Script_Suspended_Response; Update_Thread_View gives its item
		/// a distinct icon.
		/// </summary>
		private ThreadEntryClass CurrentThread = null;

		private float SecondsSinceHeartbeat = 0.0f;
		/// <summary>
		/// Remembered between Smart Open dialogs so the last search text is offered again.
		/// </summary>
		private string SmartOpenSearchString = "";

		/// <summary>
		/// The connecting window shown by Do_Connect; Add_Script_Entry closes it when the first
		/// script is reported.
		/// </summary>
		private StatusWindow CurrentStatusWindow = null;
		private float StatusWindowSeconds = 0.0f;
		/// <summary>
		/// Default listening port, replaced by a port= argument on the command line.
		/// </summary>
		private int NetworkPort = 1234;

		/// <summary>
		/// Watch list. Entry i matches item i of VariablesListView, and the view always has one
		/// extra trailing "- gcnew -" item for adding a new watch.
		/// </summary>
		private System.Collections.ArrayList VariablesList = null;

		/// <summary>
		/// The tracker the game stopped in; with BreakLine (1-based), it places the current-line
		/// arrow and flags the matching breakpoint entry.
		/// </summary>
		private LuaScriptTrackerClass BreakScript = null;
		private int BreakLine = -1;

		// for CallStackView
		private System.Collections.ArrayList CallStack = null;

		// for the variables view
		private LuaScriptTrackerClass CurrentContext = null;
		/// <summary>
		/// Line, 1-based, of the call-stack frame picked in the call stack view; the context arrow
		/// is drawn there when that tab is shown again.
		/// </summary>
		private int CurrentContextLine = 0;
		/// <summary>
		/// Row of the call stack view picked by the user; row 0 is the innermost frame and -1 means
		/// none.
		/// </summary>
		private int CallStackViewItemIndex = -1;

		// for the Lua console
		private int CommandTextPos = 2;
		/// <summary>
		/// History of console commands sent with Enter. SelectedIssuedCommand is -1 when no history
		/// entry is being recalled. CommandTextPos starts at 2, the length of the initial "&gt; "
		/// prompt.
		/// </summary>
		private System.Collections.Specialized.StringCollection IssuedCommandList = null;
		private int SelectedIssuedCommand = -1;
		private System.Collections.ArrayList TableBrowserList = null;
		/// <summary>
		/// Counter behind Get_New_Table_ID, so Dump_Table_Response can route a member list to the
		/// browser with that id.
		/// </summary>
		private int CurrentTableID = 0;

		// for Find/Replace
		private string FindText = null;
		/// <summary>
		/// Last search text and flags, reused by Find Next/Prev and set by the replace window.
		/// </summary>
		private int FindFlags = 0;
		/// <summary>
		/// Only one replace window exists at a time; Replace_Window_Closed clears this.
		/// </summary>
		private ReplaceWindow FloatingReplaceWindow = null;

		// for break point view
		private System.Collections.ArrayList BreakpointViewEntries = null;

		// source window mouse hover
		private float SecondsToDrawIcon = 0.0f;

		/// <summary>
		/// Hover state for variable call tips; Dump_Var_Response compares the reply name with
		/// MouseHoverVarName and anchors the tip at MouseHoverControlPos.
		/// </summary>
		private float MouseHoverSeconds = 0.0f;
		private System.Drawing.Point MouseHoverLocation;
		private int MouseHoverState = 0;
		private Scintilla.ScintillaControl MouseHoverToolTipControl = null;
		/// <summary>
		/// Cleared once a call tip for it is shown, so a later reply for the same name does not
		/// reopen it.
		/// </summary>
		private string MouseHoverVarName = null;
		private int MouseHoverControlPos;

		/// <summary>
		/// Builds the window: the designer controls first, then the port from the command line, the
		/// lists, the Scintilla configuration and the preferences, and only then the initial
		/// disconnected state. That order matters, because Change_Debugger_State clears CallStack
		/// and the breakpoint list, which must already exist.
		/// </summary>
		public Form1()
		{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				// Taken from the working directory, not the executable path; Smart Open and Find
				// in Files search for *.lua beneath it.
				ExecutableDirectory = Directory.GetCurrentDirectory();

        String commandLine = System.Environment.CommandLine;
        int index, endIndex;
        string token = "port=";

        // Example: with a command line of "tool.exe port=4000 -v", index points after "port=",
        // endIndex is the next space, and the text "4000" becomes the port.
        index = commandLine.IndexOf(token);
        if (index != -1)
        {
          index += token.Length;
          endIndex = commandLine.IndexOf(" ", index); 
          if (endIndex == -1)
          {
            // When port= is the last argument there is no following space, so the value runs to
            // the end of the line.
            endIndex = commandLine.Length;
          }
          String stNetworkPort = commandLine.Substring(index, endIndex - index);
          // Convert.ToInt16 throws if the text is not a number in Int16 range, which aborts
          // construction.
          NetworkPort = Convert.ToInt16(stNetworkPort);
        }

				// These must exist before Change_Debugger_State runs below, because it clears and
				// walks them.
				LuaScriptList = new System.Collections.ArrayList();
				CallStack		= new System.Collections.ArrayList();
				ThreadList		= new System.Collections.ArrayList();
				VariablesList = new System.Collections.ArrayList();
				SourceFileManager = new SourceFileManagerClass(ExecutableDirectory, this);
				IssuedCommandList = new System.Collections.Specialized.StringCollection();
				BreakpointViewEntries = new System.Collections.ArrayList();
				TableBrowserList = new System.Collections.ArrayList();

				SmartOpenSearchString = "";

				// construct scintilla config class
				ConfigurationUtility util = new ConfigurationUtility(this.GetType().Module.Assembly);
				// Loaded once; every editor shares this configuration object.
				ScintillaConfig = (Scintilla.Configuration.Scintilla)util.LoadConfiguration("ScintillaNet.xml");

				// load preferences
				LuaDebuggerPreferencesClass prefs = LuaDebuggerPreferencesClass.Load("LuaDebuggerNETPrefs.xml");
				// The two toolbar toggles reflect the saved preferences; Form1_Closing copies them
				// back.
				Preferences = prefs;
				TimeoutPollingToolBarButton.Pushed = prefs.TimeoutPollingEnabled;
				StepIntoCodeToolBarButton.Pushed = Preferences.StepIntoCode;

				// No tabs are open yet, so detaching trackers does nothing here; the call mainly
				// resets menus, toolbar and ConnectionID.
				Change_Debugger_State(DEBUGGER_STATE_DISCONNECTED);

				// create GCHandle to ourselves - make sure to delete it when closing
				GCHandle h = GCHandle.Alloc(this);
				Form1GCHandle = h;

				// The logo is shown while no source tab exists; Open_New_Source_View hides it and
				// Close_Source_View shows it again after the last tab closes.
				LogoPictureBox.Visible = true;
				// Starts periodic servicing once the form is fully set up.
				DebuggerServiceTimer.Enabled = true;
		}

		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The GC handle is released only on the disposing path, together with the designer
			// components.
			if( disposing )
			{
				Form1GCHandle.Free();
				if (components != null) 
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
      this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
      this.FileMenu = new System.Windows.Forms.MenuItem();
      this.ConnectMenuItem = new System.Windows.Forms.MenuItem();
      this.DisconnectMenuItem = new System.Windows.Forms.MenuItem();
      this.menuItem4 = new System.Windows.Forms.MenuItem();
      this.OpenMenuItem = new System.Windows.Forms.MenuItem();
      this.SmartOpenMenuItem = new System.Windows.Forms.MenuItem();
      this.CloseMenuItem = new System.Windows.Forms.MenuItem();
      this.CloseAllMenuItem = new System.Windows.Forms.MenuItem();
      this.SaveMenuItem = new System.Windows.Forms.MenuItem();
      this.SaveACopyMenuItem = new System.Windows.Forms.MenuItem();
      this.SaveAllMenuItem = new System.Windows.Forms.MenuItem();
      this.menuItem6 = new System.Windows.Forms.MenuItem();
      this.RefreshMenuItem = new System.Windows.Forms.MenuItem();
      this.ExitMenuItem = new System.Windows.Forms.MenuItem();
      this.EditMenu = new System.Windows.Forms.MenuItem();
      this.CutMenuItem = new System.Windows.Forms.MenuItem();
      this.CopyMenuItem = new System.Windows.Forms.MenuItem();
      this.PasteMenuItem = new System.Windows.Forms.MenuItem();
      this.menuItem12 = new System.Windows.Forms.MenuItem();
      this.UndoMenuItem = new System.Windows.Forms.MenuItem();
      this.RedoMenuItem = new System.Windows.Forms.MenuItem();
      this.menuItem11 = new System.Windows.Forms.MenuItem();
      this.FindMenuItem = new System.Windows.Forms.MenuItem();
      this.FindNextMenuItem = new System.Windows.Forms.MenuItem();
      this.FindPrevMenuItem = new System.Windows.Forms.MenuItem();
      this.ReplaceMenuItem = new System.Windows.Forms.MenuItem();
      this.GoToLineMenuItem = new System.Windows.Forms.MenuItem();
      this.FindInFilesMenuItem = new System.Windows.Forms.MenuItem();
      this.menuItem2 = new System.Windows.Forms.MenuItem();
      this.ParseMenuItem = new System.Windows.Forms.MenuItem();
      this.DebugMenu = new System.Windows.Forms.MenuItem();
      this.GoMenuItem = new System.Windows.Forms.MenuItem();
      this.BreakMenuItem = new System.Windows.Forms.MenuItem();
      this.menuItem3 = new System.Windows.Forms.MenuItem();
      this.StepIntoMenuItem = new System.Windows.Forms.MenuItem();
      this.StepOverMenuItem = new System.Windows.Forms.MenuItem();
      this.StepOutMenuItem = new System.Windows.Forms.MenuItem();
      this.BreakpointMenu = new System.Windows.Forms.MenuItem();
      this.ToggleBreakpointMenuItem = new System.Windows.Forms.MenuItem();
      this.ToggleGlobalBreakpointMenuItem = new System.Windows.Forms.MenuItem();
      this.menuItem1 = new System.Windows.Forms.MenuItem();
      this.DeleteAllBreakpointsMenuItem = new System.Windows.Forms.MenuItem();
      this.SettingsMenu = new System.Windows.Forms.MenuItem();
      this.OneWindowPerSourceFileMI = new System.Windows.Forms.MenuItem();
      this.HelpMenu = new System.Windows.Forms.MenuItem();
      this.QuickStartMenuItem = new System.Windows.Forms.MenuItem();
      this.UsersGuideMenuItem = new System.Windows.Forms.MenuItem();
      this.OutputTabControl = new System.Windows.Forms.TabControl();
      this.DebugTab = new System.Windows.Forms.TabPage();
      this.DebugOutputTextBox = new System.Windows.Forms.TextBox();
      this.VariablesTab = new System.Windows.Forms.TabPage();
      this.VariablesListView = new System.Windows.Forms.ListView();
      this.NameColumn = new System.Windows.Forms.ColumnHeader();
      this.TypeColumn = new System.Windows.Forms.ColumnHeader();
      this.ValueColumn = new System.Windows.Forms.ColumnHeader();
      this.VariableViewPopUpMenu = new System.Windows.Forms.ContextMenu();
      this.VariableViewPopUpBrowseTableMenuItem = new System.Windows.Forms.MenuItem();
      this.VariableViewPastePopUpMenuItem = new System.Windows.Forms.MenuItem();
      this.LuaConsoleTab = new System.Windows.Forms.TabPage();
      this.LuaConsoleTextBox = new System.Windows.Forms.TextBox();
      this.LuaConsolePopUpMenu = new System.Windows.Forms.ContextMenu();
      this.LuaConsolePopUpCutMenuItem = new System.Windows.Forms.MenuItem();
      this.LuaConsolePopUpCopyMenuItem = new System.Windows.Forms.MenuItem();
      this.LuaConsolePopUpPasteMenuItem = new System.Windows.Forms.MenuItem();
      this.BreakpointsTab = new System.Windows.Forms.TabPage();
      this.BreakpointsListView = new System.Windows.Forms.ListView();
      this.BreakpointImageList = new System.Windows.Forms.ImageList(this.components);
      this.ParseErrorsTabPage = new System.Windows.Forms.TabPage();
      this.ParseErrorsListView = new System.Windows.Forms.ListView();
      this.FindTabPage = new System.Windows.Forms.TabPage();
      this.FindListView = new System.Windows.Forms.ListView();
      this.FilenameColumn = new System.Windows.Forms.ColumnHeader();
      this.LineColumn = new System.Windows.Forms.ColumnHeader();
      this.LineTextColumn = new System.Windows.Forms.ColumnHeader();
      this.ScriptListTreeView = new System.Windows.Forms.TreeView();
      this.FileViewImageList = new System.Windows.Forms.ImageList(this.components);
      this.BottomSplitter = new System.Windows.Forms.Splitter();
      this.DebugStatusBar = new System.Windows.Forms.StatusBar();
      this.DebuggerServiceTimer = new System.Windows.Forms.Timer(this.components);
      this.RightTabControl = new System.Windows.Forms.TabControl();
      this.FileListTab = new System.Windows.Forms.TabPage();
      this.CallStackTab = new System.Windows.Forms.TabPage();
      this.CallStackListView = new System.Windows.Forms.ListView();
      this.CallStackImageList = new System.Windows.Forms.ImageList(this.components);
      this.ThreadTabPage = new System.Windows.Forms.TabPage();
      this.ThreadListView = new System.Windows.Forms.ListView();
      this.VerticalSplitter = new System.Windows.Forms.Splitter();
      this.SourceTabControl = new System.Windows.Forms.TabControl();
      this.SourceTabPopUp = new System.Windows.Forms.ContextMenu();
      this.SourcePopUpOpenMenuItem = new System.Windows.Forms.MenuItem();
      this.SourcePopUpSaveMenuItem = new System.Windows.Forms.MenuItem();
      this.SourcePopUpCloseMenuItem = new System.Windows.Forms.MenuItem();
      this.SourcePopUpCloseAllMenuItem = new System.Windows.Forms.MenuItem();
      this.MainToolBar = new System.Windows.Forms.ToolBar();
      this.ConnectToolBarButton = new System.Windows.Forms.ToolBarButton();
      this.ToolBarSeparator1 = new System.Windows.Forms.ToolBarButton();
      this.SaveToolBarButton = new System.Windows.Forms.ToolBarButton();
      this.SaveAllToolBarButton = new System.Windows.Forms.ToolBarButton();
      this.ToolBarSeparator2 = new System.Windows.Forms.ToolBarButton();
      this.CompileToolBarButton = new System.Windows.Forms.ToolBarButton();
      this.ToolBarSeparator3 = new System.Windows.Forms.ToolBarButton();
      this.UndoToolBarButton = new System.Windows.Forms.ToolBarButton();
      this.RedoToolBarButton = new System.Windows.Forms.ToolBarButton();
      this.ToolBarSeparator4 = new System.Windows.Forms.ToolBarButton();
      this.TimeoutPollingToolBarButton = new System.Windows.Forms.ToolBarButton();
      this.StepIntoCodeToolBarButton = new System.Windows.Forms.ToolBarButton();
      this.ToolbarImageList = new System.Windows.Forms.ImageList(this.components);
      this.StatusIconImageList = new System.Windows.Forms.ImageList(this.components);
      this.LogoPictureBox = new System.Windows.Forms.PictureBox();
      this.OutputTabControl.SuspendLayout();
      this.DebugTab.SuspendLayout();
      this.VariablesTab.SuspendLayout();
      this.LuaConsoleTab.SuspendLayout();
      this.BreakpointsTab.SuspendLayout();
      this.ParseErrorsTabPage.SuspendLayout();
      this.FindTabPage.SuspendLayout();
      this.RightTabControl.SuspendLayout();
      this.FileListTab.SuspendLayout();
      this.CallStackTab.SuspendLayout();
      this.ThreadTabPage.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // mainMenu1
      // 
      this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.FileMenu,
            this.EditMenu,
            this.DebugMenu,
            this.BreakpointMenu,
            this.SettingsMenu,
            this.HelpMenu});
      // 
      // FileMenu
      // 
      this.FileMenu.Index = 0;
      this.FileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ConnectMenuItem,
            this.DisconnectMenuItem,
            this.menuItem4,
            this.OpenMenuItem,
            this.SmartOpenMenuItem,
            this.CloseMenuItem,
            this.CloseAllMenuItem,
            this.SaveMenuItem,
            this.SaveACopyMenuItem,
            this.SaveAllMenuItem,
            this.menuItem6,
            this.RefreshMenuItem,
            this.ExitMenuItem});
      this.FileMenu.Text = "File";
      this.FileMenu.Popup += new System.EventHandler(this.FileMenu_Popup);
      // 
      // ConnectMenuItem
      // 
      this.ConnectMenuItem.Index = 0;
      this.ConnectMenuItem.Text = "Connect";
      this.ConnectMenuItem.Click += new System.EventHandler(this.ConnectMenuItem_Click);
      // 
      // DisconnectMenuItem
      // 
      this.DisconnectMenuItem.Index = 1;
      this.DisconnectMenuItem.Text = "Disconnect";
      this.DisconnectMenuItem.Click += new System.EventHandler(this.DisconnectMenuItem_Click);
      // 
      // menuItem4
      // 
      this.menuItem4.Index = 2;
      this.menuItem4.Text = "-";
      // 
      // OpenMenuItem
      // 
      this.OpenMenuItem.Index = 3;
      this.OpenMenuItem.Text = "O&pen...";
      this.OpenMenuItem.Click += new System.EventHandler(this.OpenMenuItem_Click);
      // 
      // SmartOpenMenuItem
      // 
      this.SmartOpenMenuItem.Index = 4;
      this.SmartOpenMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
      this.SmartOpenMenuItem.Text = "Smart open...";
      this.SmartOpenMenuItem.Click += new System.EventHandler(this.SmartOpenMenuItem_Click);
      // 
      // CloseMenuItem
      // 
      this.CloseMenuItem.Enabled = false;
      this.CloseMenuItem.Index = 5;
      this.CloseMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlF4;
      this.CloseMenuItem.Text = "&Close";
      this.CloseMenuItem.Click += new System.EventHandler(this.CloseMenuItem_Click);
      // 
      // CloseAllMenuItem
      // 
      this.CloseAllMenuItem.Enabled = false;
      this.CloseAllMenuItem.Index = 6;
      this.CloseAllMenuItem.Text = "Close &All";
      this.CloseAllMenuItem.Click += new System.EventHandler(this.CloseAllMenuItem_Click);
      // 
      // SaveMenuItem
      // 
      this.SaveMenuItem.Enabled = false;
      this.SaveMenuItem.Index = 7;
      this.SaveMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
      this.SaveMenuItem.Text = "&Save";
      this.SaveMenuItem.Click += new System.EventHandler(this.SaveMenuItem_Click);
      // 
      // SaveACopyMenuItem
      // 
      this.SaveACopyMenuItem.Enabled = false;
      this.SaveACopyMenuItem.Index = 8;
      this.SaveACopyMenuItem.Text = "Save a Copy...";
      this.SaveACopyMenuItem.Click += new System.EventHandler(this.SaveACopyMenuItem_Click);
      // 
      // SaveAllMenuItem
      // 
      this.SaveAllMenuItem.Enabled = false;
      this.SaveAllMenuItem.Index = 9;
      this.SaveAllMenuItem.Text = "Save A&ll";
      this.SaveAllMenuItem.Click += new System.EventHandler(this.SaveAllMenuItem_Click);
      // 
      // menuItem6
      // 
      this.menuItem6.Index = 10;
      this.menuItem6.Text = "-";
      // 
      // RefreshMenuItem
      // 
      this.RefreshMenuItem.Index = 11;
      this.RefreshMenuItem.Text = "Refresh";
      this.RefreshMenuItem.Click += new System.EventHandler(this.RefreshMenuItem_Click);
      // 
      // ExitMenuItem
      // 
      this.ExitMenuItem.Index = 12;
      this.ExitMenuItem.Text = "Exit";
      this.ExitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
      // 
      // EditMenu
      // 
      this.EditMenu.Index = 1;
      this.EditMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.CutMenuItem,
            this.CopyMenuItem,
            this.PasteMenuItem,
            this.menuItem12,
            this.UndoMenuItem,
            this.RedoMenuItem,
            this.menuItem11,
            this.FindMenuItem,
            this.FindNextMenuItem,
            this.FindPrevMenuItem,
            this.ReplaceMenuItem,
            this.GoToLineMenuItem,
            this.FindInFilesMenuItem,
            this.menuItem2,
            this.ParseMenuItem});
      this.EditMenu.Text = "&Edit";
      this.EditMenu.Popup += new System.EventHandler(this.EditMenu_Popup);
      // 
      // CutMenuItem
      // 
      this.CutMenuItem.Index = 0;
      this.CutMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
      this.CutMenuItem.Text = "Cu&t";
      this.CutMenuItem.Click += new System.EventHandler(this.CutMenuItem_Click);
      // 
      // CopyMenuItem
      // 
      this.CopyMenuItem.Index = 1;
      this.CopyMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
      this.CopyMenuItem.Text = "&Copy";
      this.CopyMenuItem.Click += new System.EventHandler(this.CopyMenuItem_Click);
      // 
      // PasteMenuItem
      // 
      this.PasteMenuItem.Index = 2;
      this.PasteMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
      this.PasteMenuItem.Text = "&Paste";
      this.PasteMenuItem.Click += new System.EventHandler(this.PasteMenuItem_Click);
      // 
      // menuItem12
      // 
      this.menuItem12.Index = 3;
      this.menuItem12.Text = "-";
      // 
      // UndoMenuItem
      // 
      this.UndoMenuItem.Index = 4;
      this.UndoMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
      this.UndoMenuItem.Text = "Undo";
      this.UndoMenuItem.Click += new System.EventHandler(this.UndoMenuItem_Click);
      // 
      // RedoMenuItem
      // 
      this.RedoMenuItem.Index = 5;
      this.RedoMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
      this.RedoMenuItem.Text = "Redo";
      this.RedoMenuItem.Click += new System.EventHandler(this.RedoMenuItem_Click);
      // 
      // menuItem11
      // 
      this.menuItem11.Index = 6;
      this.menuItem11.Text = "-";
      // 
      // FindMenuItem
      // 
      this.FindMenuItem.Index = 7;
      this.FindMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
      this.FindMenuItem.Text = "Find";
      this.FindMenuItem.Click += new System.EventHandler(this.FindMenuItem_Click);
      // 
      // FindNextMenuItem
      // 
      this.FindNextMenuItem.Index = 8;
      this.FindNextMenuItem.Shortcut = System.Windows.Forms.Shortcut.F3;
      this.FindNextMenuItem.Text = "Find Next";
      this.FindNextMenuItem.Click += new System.EventHandler(this.FindNextMenuItem_Click);
      // 
      // FindPrevMenuItem
      // 
      this.FindPrevMenuItem.Index = 9;
      this.FindPrevMenuItem.Shortcut = System.Windows.Forms.Shortcut.ShiftF3;
      this.FindPrevMenuItem.Text = "Find Prev";
      this.FindPrevMenuItem.Click += new System.EventHandler(this.FindPrevMenuItem_Click);
      // 
      // ReplaceMenuItem
      // 
      this.ReplaceMenuItem.Index = 10;
      this.ReplaceMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
      this.ReplaceMenuItem.Text = "Replace";
      this.ReplaceMenuItem.Click += new System.EventHandler(this.ReplaceMenuItem_Click);
      // 
      // GoToLineMenuItem
      // 
      this.GoToLineMenuItem.Index = 11;
      this.GoToLineMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
      this.GoToLineMenuItem.Text = "Go to line";
      this.GoToLineMenuItem.Click += new System.EventHandler(this.GoToLineMenuItem_Click);
      // 
      // FindInFilesMenuItem
      // 
      this.FindInFilesMenuItem.Index = 12;
      this.FindInFilesMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF;
      this.FindInFilesMenuItem.Text = "Find In Files";
      this.FindInFilesMenuItem.Click += new System.EventHandler(this.FindInFilesMenuItem_Click);
      // 
      // menuItem2
      // 
      this.menuItem2.Index = 13;
      this.menuItem2.Text = "-";
      // 
      // ParseMenuItem
      // 
      this.ParseMenuItem.Index = 14;
      this.ParseMenuItem.Shortcut = System.Windows.Forms.Shortcut.F7;
      this.ParseMenuItem.Text = "Parse";
      this.ParseMenuItem.Click += new System.EventHandler(this.ParseMenuItem_Click);
      // 
      // DebugMenu
      // 
      this.DebugMenu.Enabled = false;
      this.DebugMenu.Index = 2;
      this.DebugMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.GoMenuItem,
            this.BreakMenuItem,
            this.menuItem3,
            this.StepIntoMenuItem,
            this.StepOverMenuItem,
            this.StepOutMenuItem});
      this.DebugMenu.Text = "&Debug";
      // 
      // GoMenuItem
      // 
      this.GoMenuItem.Index = 0;
      this.GoMenuItem.Shortcut = System.Windows.Forms.Shortcut.F5;
      this.GoMenuItem.Text = "Go";
      this.GoMenuItem.Click += new System.EventHandler(this.GoMenuItem_Click);
      // 
      // BreakMenuItem
      // 
      this.BreakMenuItem.Index = 1;
      this.BreakMenuItem.Text = "&Break";
      this.BreakMenuItem.Click += new System.EventHandler(this.BreakMenuItem_Click);
      // 
      // menuItem3
      // 
      this.menuItem3.Index = 2;
      this.menuItem3.Text = "-";
      // 
      // StepIntoMenuItem
      // 
      this.StepIntoMenuItem.Index = 3;
      this.StepIntoMenuItem.Shortcut = System.Windows.Forms.Shortcut.F11;
      this.StepIntoMenuItem.Text = "Step Into";
      this.StepIntoMenuItem.Click += new System.EventHandler(this.StepIntoMenuItem_Click);
      // 
      // StepOverMenuItem
      // 
      this.StepOverMenuItem.Index = 4;
      this.StepOverMenuItem.Shortcut = System.Windows.Forms.Shortcut.F10;
      this.StepOverMenuItem.Text = "Step Over";
      this.StepOverMenuItem.Click += new System.EventHandler(this.StepOverMenuItem_Click);
      // 
      // StepOutMenuItem
      // 
      this.StepOutMenuItem.Index = 5;
      this.StepOutMenuItem.Shortcut = System.Windows.Forms.Shortcut.ShiftF11;
      this.StepOutMenuItem.Text = "Step Out";
      this.StepOutMenuItem.Click += new System.EventHandler(this.StepOutMenuItem_Click);
      // 
      // BreakpointMenu
      // 
      this.BreakpointMenu.Index = 3;
      this.BreakpointMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ToggleBreakpointMenuItem,
            this.ToggleGlobalBreakpointMenuItem,
            this.menuItem1,
            this.DeleteAllBreakpointsMenuItem});
      this.BreakpointMenu.Text = "&Breakpoints";
      this.BreakpointMenu.Popup += new System.EventHandler(this.BreakpointMenu_Popup);
      // 
      // ToggleBreakpointMenuItem
      // 
      this.ToggleBreakpointMenuItem.Index = 0;
      this.ToggleBreakpointMenuItem.Shortcut = System.Windows.Forms.Shortcut.ShiftF9;
      this.ToggleBreakpointMenuItem.Text = "Toggle Breakpoint";
      this.ToggleBreakpointMenuItem.Click += new System.EventHandler(this.ToggleBreakpointMenuItem_Click);
      // 
      // ToggleGlobalBreakpointMenuItem
      // 
      this.ToggleGlobalBreakpointMenuItem.Index = 1;
      this.ToggleGlobalBreakpointMenuItem.Shortcut = System.Windows.Forms.Shortcut.F9;
      this.ToggleGlobalBreakpointMenuItem.Text = "Toggle Global Breakpoint";
      this.ToggleGlobalBreakpointMenuItem.Click += new System.EventHandler(this.ToggleGlobalBreakpointMenuItem_Click);
      // 
      // menuItem1
      // 
      this.menuItem1.Index = 2;
      this.menuItem1.Text = "-";
      // 
      // DeleteAllBreakpointsMenuItem
      // 
      this.DeleteAllBreakpointsMenuItem.Index = 3;
      this.DeleteAllBreakpointsMenuItem.Text = "Delete All Breakpoints";
      this.DeleteAllBreakpointsMenuItem.Click += new System.EventHandler(this.DeleteAllBreakpointsMenuItem_Click);
      // 
      // SettingsMenu
      // 
      this.SettingsMenu.Index = 4;
      this.SettingsMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.OneWindowPerSourceFileMI});
      this.SettingsMenu.Text = "Settings";
      this.SettingsMenu.Popup += new System.EventHandler(this.SettingsMenu_Popup);
      // 
      // OneWindowPerSourceFileMI
      // 
      this.OneWindowPerSourceFileMI.Checked = true;
      this.OneWindowPerSourceFileMI.Index = 0;
      this.OneWindowPerSourceFileMI.Text = "One window per sourcefile";
      this.OneWindowPerSourceFileMI.Click += new System.EventHandler(this.OneWindowPerSourceFileMI_Click);
      // 
      // HelpMenu
      // 
      this.HelpMenu.Index = 5;
      this.HelpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.QuickStartMenuItem,
            this.UsersGuideMenuItem});
      this.HelpMenu.Text = "&Help";
      // 
      // QuickStartMenuItem
      // 
      this.QuickStartMenuItem.Index = 0;
      this.QuickStartMenuItem.Text = "Quick Start";
      this.QuickStartMenuItem.Click += new System.EventHandler(this.QuickStartMenuItem_Click);
      // 
      // UsersGuideMenuItem
      // 
      this.UsersGuideMenuItem.Index = 1;
      this.UsersGuideMenuItem.Text = "User\'s Guide";
      this.UsersGuideMenuItem.Click += new System.EventHandler(this.UsersGuideMenuItem_Click);
      // 
      // OutputTabControl
      // 
      this.OutputTabControl.Controls.Add(this.DebugTab);
      this.OutputTabControl.Controls.Add(this.VariablesTab);
      this.OutputTabControl.Controls.Add(this.LuaConsoleTab);
      this.OutputTabControl.Controls.Add(this.BreakpointsTab);
      this.OutputTabControl.Controls.Add(this.ParseErrorsTabPage);
      this.OutputTabControl.Controls.Add(this.FindTabPage);
      this.OutputTabControl.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.OutputTabControl.Location = new System.Drawing.Point(0, 595);
      this.OutputTabControl.Name = "OutputTabControl";
      this.OutputTabControl.SelectedIndex = 0;
      this.OutputTabControl.Size = new System.Drawing.Size(1072, 176);
      this.OutputTabControl.TabIndex = 1;
      // 
      // DebugTab
      // 
      this.DebugTab.Controls.Add(this.DebugOutputTextBox);
      this.DebugTab.Location = new System.Drawing.Point(4, 22);
      this.DebugTab.Name = "DebugTab";
      this.DebugTab.Size = new System.Drawing.Size(1064, 150);
      this.DebugTab.TabIndex = 0;
      this.DebugTab.Text = "Debug Output";
      // 
      // DebugOutputTextBox
      // 
      this.DebugOutputTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.DebugOutputTextBox.Location = new System.Drawing.Point(0, 0);
      this.DebugOutputTextBox.MaxLength = 1449616;
      this.DebugOutputTextBox.Multiline = true;
      this.DebugOutputTextBox.Name = "DebugOutputTextBox";
      this.DebugOutputTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.DebugOutputTextBox.Size = new System.Drawing.Size(1064, 150);
      this.DebugOutputTextBox.TabIndex = 0;
      // 
      // VariablesTab
      // 
      this.VariablesTab.Controls.Add(this.VariablesListView);
      this.VariablesTab.Location = new System.Drawing.Point(4, 22);
      this.VariablesTab.Name = "VariablesTab";
      this.VariablesTab.Size = new System.Drawing.Size(1064, 150);
      this.VariablesTab.TabIndex = 1;
      this.VariablesTab.Text = "Variables";
      // 
      // VariablesListView
      // 
      this.VariablesListView.AllowColumnReorder = true;
      this.VariablesListView.AllowDrop = true;
      this.VariablesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NameColumn,
            this.TypeColumn,
            this.ValueColumn});
      this.VariablesListView.ContextMenu = this.VariableViewPopUpMenu;
      this.VariablesListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.VariablesListView.FullRowSelect = true;
      this.VariablesListView.GridLines = true;
      this.VariablesListView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            new System.Windows.Forms.ListViewItem("- gcnew -", -1)});
      this.VariablesListView.LabelEdit = true;
      this.VariablesListView.Location = new System.Drawing.Point(0, 0);
      this.VariablesListView.Name = "VariablesListView";
      this.VariablesListView.Size = new System.Drawing.Size(1064, 150);
      this.VariablesListView.TabIndex = 0;
      this.VariablesListView.UseCompatibleStateImageBehavior = false;
      this.VariablesListView.View = System.Windows.Forms.View.Details;
      this.VariablesListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.VariablesListView_DragDrop);
      this.VariablesListView.DoubleClick += new System.EventHandler(this.VariablesListView_DoubleClick);
      this.VariablesListView.DragOver += new System.Windows.Forms.DragEventHandler(this.VariablesListView_DragOver);
      this.VariablesListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VariablesListView_KeyDown);
      this.VariablesListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.VariablesListView_AfterLabelEdit);
      // 
      // NameColumn
      // 
      this.NameColumn.Text = "Name";
      this.NameColumn.Width = 120;
      // 
      // TypeColumn
      // 
      this.TypeColumn.Text = "Type";
      this.TypeColumn.Width = 75;
      // 
      // ValueColumn
      // 
      this.ValueColumn.Text = "Value";
      this.ValueColumn.Width = 700;
      // 
      // VariableViewPopUpMenu
      // 
      this.VariableViewPopUpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.VariableViewPopUpBrowseTableMenuItem,
            this.VariableViewPastePopUpMenuItem});
      // 
      // VariableViewPopUpBrowseTableMenuItem
      // 
      this.VariableViewPopUpBrowseTableMenuItem.Index = 0;
      this.VariableViewPopUpBrowseTableMenuItem.Text = "Browse Table";
      this.VariableViewPopUpBrowseTableMenuItem.Click += new System.EventHandler(this.VariableViewPopUpBrowseTableMenuItem_Click);
      // 
      // VariableViewPastePopUpMenuItem
      // 
      this.VariableViewPastePopUpMenuItem.Index = 1;
      this.VariableViewPastePopUpMenuItem.Text = "Paste";
      this.VariableViewPastePopUpMenuItem.Click += new System.EventHandler(this.VariableViewPastePopUpMenuItem_Click);
      // 
      // LuaConsoleTab
      // 
      this.LuaConsoleTab.Controls.Add(this.LuaConsoleTextBox);
      this.LuaConsoleTab.Location = new System.Drawing.Point(4, 22);
      this.LuaConsoleTab.Name = "LuaConsoleTab";
      this.LuaConsoleTab.Size = new System.Drawing.Size(1064, 150);
      this.LuaConsoleTab.TabIndex = 2;
      this.LuaConsoleTab.Text = "Lua Console";
      // 
      // LuaConsoleTextBox
      // 
      this.LuaConsoleTextBox.ContextMenu = this.LuaConsolePopUpMenu;
      this.LuaConsoleTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.LuaConsoleTextBox.Font = new System.Drawing.Font("Lucida Console", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LuaConsoleTextBox.Location = new System.Drawing.Point(0, 0);
      this.LuaConsoleTextBox.MaxLength = 65536;
      this.LuaConsoleTextBox.Multiline = true;
      this.LuaConsoleTextBox.Name = "LuaConsoleTextBox";
      this.LuaConsoleTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.LuaConsoleTextBox.Size = new System.Drawing.Size(1064, 150);
      this.LuaConsoleTextBox.TabIndex = 0;
      this.LuaConsoleTextBox.Text = "> ";
      this.LuaConsoleTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LuaConsoleTextBox_KeyPress);
      this.LuaConsoleTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LuaConsoleTextBox_KeyDown);
      // 
      // LuaConsolePopUpMenu
      // 
      this.LuaConsolePopUpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.LuaConsolePopUpCutMenuItem,
            this.LuaConsolePopUpCopyMenuItem,
            this.LuaConsolePopUpPasteMenuItem});
      this.LuaConsolePopUpMenu.Popup += new System.EventHandler(this.LuaConsolePopUpMenu_Popup);
      // 
      // LuaConsolePopUpCutMenuItem
      // 
      this.LuaConsolePopUpCutMenuItem.Index = 0;
      this.LuaConsolePopUpCutMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
      this.LuaConsolePopUpCutMenuItem.Text = "Cut";
      this.LuaConsolePopUpCutMenuItem.Click += new System.EventHandler(this.LuaConsolePopUpCutMenuItem_Click);
      // 
      // LuaConsolePopUpCopyMenuItem
      // 
      this.LuaConsolePopUpCopyMenuItem.Index = 1;
      this.LuaConsolePopUpCopyMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
      this.LuaConsolePopUpCopyMenuItem.Text = "Copy";
      this.LuaConsolePopUpCopyMenuItem.Click += new System.EventHandler(this.LuaConsolePopUpCopyMenuItem_Click);
      // 
      // LuaConsolePopUpPasteMenuItem
      // 
      this.LuaConsolePopUpPasteMenuItem.Index = 2;
      this.LuaConsolePopUpPasteMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
      this.LuaConsolePopUpPasteMenuItem.Text = "Paste";
      this.LuaConsolePopUpPasteMenuItem.Click += new System.EventHandler(this.LuaConsolePopUpPasteMenuItem_Click);
      // 
      // BreakpointsTab
      // 
      this.BreakpointsTab.Controls.Add(this.BreakpointsListView);
      this.BreakpointsTab.Location = new System.Drawing.Point(4, 22);
      this.BreakpointsTab.Name = "BreakpointsTab";
      this.BreakpointsTab.Size = new System.Drawing.Size(1064, 150);
      this.BreakpointsTab.TabIndex = 3;
      this.BreakpointsTab.Text = "Breakpoints";
      // 
      // BreakpointsListView
      // 
      this.BreakpointsListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.BreakpointsListView.FullRowSelect = true;
      this.BreakpointsListView.Location = new System.Drawing.Point(0, 0);
      this.BreakpointsListView.Name = "BreakpointsListView";
      this.BreakpointsListView.Size = new System.Drawing.Size(1064, 150);
      this.BreakpointsListView.SmallImageList = this.BreakpointImageList;
      this.BreakpointsListView.StateImageList = this.BreakpointImageList;
      this.BreakpointsListView.TabIndex = 0;
      this.BreakpointsListView.UseCompatibleStateImageBehavior = false;
      this.BreakpointsListView.View = System.Windows.Forms.View.List;
      this.BreakpointsListView.DoubleClick += new System.EventHandler(this.BreakpointsListView_DoubleClick);
      this.BreakpointsListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BreakpointsListView_KeyDown);
      // 
      // BreakpointImageList
      // 
      Add_Blank_Images(this.BreakpointImageList, 3);
      this.BreakpointImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.BreakpointImageList.Images.SetKeyName(0, "");
      this.BreakpointImageList.Images.SetKeyName(1, "");
      this.BreakpointImageList.Images.SetKeyName(2, "");
      // 
      // ParseErrorsTabPage
      // 
      this.ParseErrorsTabPage.Controls.Add(this.ParseErrorsListView);
      this.ParseErrorsTabPage.Location = new System.Drawing.Point(4, 22);
      this.ParseErrorsTabPage.Name = "ParseErrorsTabPage";
      this.ParseErrorsTabPage.Size = new System.Drawing.Size(1064, 150);
      this.ParseErrorsTabPage.TabIndex = 4;
      this.ParseErrorsTabPage.Text = "Parse Errors";
      // 
      // ParseErrorsListView
      // 
      this.ParseErrorsListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ParseErrorsListView.GridLines = true;
      this.ParseErrorsListView.Location = new System.Drawing.Point(0, 0);
      this.ParseErrorsListView.MultiSelect = false;
      this.ParseErrorsListView.Name = "ParseErrorsListView";
      this.ParseErrorsListView.Size = new System.Drawing.Size(1064, 150);
      this.ParseErrorsListView.TabIndex = 0;
      this.ParseErrorsListView.UseCompatibleStateImageBehavior = false;
      this.ParseErrorsListView.View = System.Windows.Forms.View.List;
      this.ParseErrorsListView.DoubleClick += new System.EventHandler(this.ParseErrorsListView_DoubleClick);
      // 
      // FindTabPage
      // 
      this.FindTabPage.Controls.Add(this.FindListView);
      this.FindTabPage.Location = new System.Drawing.Point(4, 22);
      this.FindTabPage.Name = "FindTabPage";
      this.FindTabPage.Size = new System.Drawing.Size(1064, 150);
      this.FindTabPage.TabIndex = 5;
      this.FindTabPage.Text = "Find In Files";
      // 
      // FindListView
      // 
      this.FindListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FilenameColumn,
            this.LineColumn,
            this.LineTextColumn});
      this.FindListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.FindListView.FullRowSelect = true;
      this.FindListView.GridLines = true;
      this.FindListView.Location = new System.Drawing.Point(0, 0);
      this.FindListView.Name = "FindListView";
      this.FindListView.Size = new System.Drawing.Size(1064, 150);
      this.FindListView.TabIndex = 0;
      this.FindListView.UseCompatibleStateImageBehavior = false;
      this.FindListView.View = System.Windows.Forms.View.Details;
      this.FindListView.DoubleClick += new System.EventHandler(this.FindListView_DoubleClick);
      this.FindListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindListView_KeyDown);
      // 
      // FilenameColumn
      // 
      this.FilenameColumn.Text = "Filename";
      this.FilenameColumn.Width = 160;
      // 
      // LineColumn
      // 
      this.LineColumn.Text = "Line";
      this.LineColumn.Width = 47;
      // 
      // LineTextColumn
      // 
      this.LineTextColumn.Text = "Text";
      this.LineTextColumn.Width = 852;
      // 
      // ScriptListTreeView
      // 
      this.ScriptListTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ScriptListTreeView.ImageIndex = 0;
      this.ScriptListTreeView.ImageList = this.FileViewImageList;
      this.ScriptListTreeView.ItemHeight = 18;
      this.ScriptListTreeView.Location = new System.Drawing.Point(0, 0);
      this.ScriptListTreeView.Name = "ScriptListTreeView";
      this.ScriptListTreeView.SelectedImageIndex = 0;
      this.ScriptListTreeView.Size = new System.Drawing.Size(232, 566);
      this.ScriptListTreeView.Sorted = true;
      this.ScriptListTreeView.TabIndex = 3;
      this.ScriptListTreeView.DoubleClick += new System.EventHandler(this.ScriptListTreeView_DoubleClick);
      // 
      // FileViewImageList
      // 
      Add_Blank_Images(this.FileViewImageList, 4);
      this.FileViewImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.FileViewImageList.Images.SetKeyName(0, "");
      this.FileViewImageList.Images.SetKeyName(1, "");
      this.FileViewImageList.Images.SetKeyName(2, "");
      this.FileViewImageList.Images.SetKeyName(3, "");
      // 
      // BottomSplitter
      // 
      this.BottomSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.BottomSplitter.Location = new System.Drawing.Point(0, 592);
      this.BottomSplitter.Name = "BottomSplitter";
      this.BottomSplitter.Size = new System.Drawing.Size(1072, 3);
      this.BottomSplitter.TabIndex = 7;
      this.BottomSplitter.TabStop = false;
      // 
      // DebugStatusBar
      // 
      this.DebugStatusBar.Location = new System.Drawing.Point(0, 771);
      this.DebugStatusBar.Name = "DebugStatusBar";
      this.DebugStatusBar.Size = new System.Drawing.Size(1072, 22);
      this.DebugStatusBar.TabIndex = 8;
      this.DebugStatusBar.Text = "Not Connected";
      // 
      // DebuggerServiceTimer
      // 
      this.DebuggerServiceTimer.Tick += new System.EventHandler(this.DebuggerServiceTimer_Tick);
      // 
      // RightTabControl
      // 
      this.RightTabControl.Controls.Add(this.FileListTab);
      this.RightTabControl.Controls.Add(this.CallStackTab);
      this.RightTabControl.Controls.Add(this.ThreadTabPage);
      this.RightTabControl.Dock = System.Windows.Forms.DockStyle.Right;
      this.RightTabControl.Location = new System.Drawing.Point(832, 0);
      this.RightTabControl.Name = "RightTabControl";
      this.RightTabControl.SelectedIndex = 0;
      this.RightTabControl.Size = new System.Drawing.Size(240, 592);
      this.RightTabControl.TabIndex = 9;
      // 
      // FileListTab
      // 
      this.FileListTab.Controls.Add(this.ScriptListTreeView);
      this.FileListTab.Location = new System.Drawing.Point(4, 22);
      this.FileListTab.Name = "FileListTab";
      this.FileListTab.Size = new System.Drawing.Size(232, 566);
      this.FileListTab.TabIndex = 0;
      this.FileListTab.Text = "Files";
      // 
      // CallStackTab
      // 
      this.CallStackTab.Controls.Add(this.CallStackListView);
      this.CallStackTab.Location = new System.Drawing.Point(4, 22);
      this.CallStackTab.Name = "CallStackTab";
      this.CallStackTab.Size = new System.Drawing.Size(232, 566);
      this.CallStackTab.TabIndex = 1;
      this.CallStackTab.Text = "Call Stack";
      // 
      // CallStackListView
      // 
      this.CallStackListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.CallStackListView.Location = new System.Drawing.Point(0, 0);
      this.CallStackListView.MultiSelect = false;
      this.CallStackListView.Name = "CallStackListView";
      this.CallStackListView.Size = new System.Drawing.Size(232, 566);
      this.CallStackListView.SmallImageList = this.CallStackImageList;
      this.CallStackListView.TabIndex = 0;
      this.CallStackListView.UseCompatibleStateImageBehavior = false;
      this.CallStackListView.View = System.Windows.Forms.View.List;
      this.CallStackListView.DoubleClick += new System.EventHandler(this.CallStackListView_DoubleClick);
      // 
      // CallStackImageList
      // 
      Add_Blank_Images(this.CallStackImageList, 3);
      this.CallStackImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.CallStackImageList.Images.SetKeyName(0, "");
      this.CallStackImageList.Images.SetKeyName(1, "");
      this.CallStackImageList.Images.SetKeyName(2, "");
      // 
      // ThreadTabPage
      // 
      this.ThreadTabPage.Controls.Add(this.ThreadListView);
      this.ThreadTabPage.Location = new System.Drawing.Point(4, 22);
      this.ThreadTabPage.Name = "ThreadTabPage";
      this.ThreadTabPage.Size = new System.Drawing.Size(232, 566);
      this.ThreadTabPage.TabIndex = 2;
      this.ThreadTabPage.Text = "Threads";
      // 
      // ThreadListView
      // 
      this.ThreadListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ThreadListView.Location = new System.Drawing.Point(0, 0);
      this.ThreadListView.MultiSelect = false;
      this.ThreadListView.Name = "ThreadListView";
      this.ThreadListView.Size = new System.Drawing.Size(232, 566);
      this.ThreadListView.SmallImageList = this.CallStackImageList;
      this.ThreadListView.TabIndex = 0;
      this.ThreadListView.UseCompatibleStateImageBehavior = false;
      this.ThreadListView.View = System.Windows.Forms.View.List;
      this.ThreadListView.DoubleClick += new System.EventHandler(this.ThreadListView_DoubleClick);
      // 
      // VerticalSplitter
      // 
      this.VerticalSplitter.Dock = System.Windows.Forms.DockStyle.Right;
      this.VerticalSplitter.Location = new System.Drawing.Point(829, 0);
      this.VerticalSplitter.Name = "VerticalSplitter";
      this.VerticalSplitter.Size = new System.Drawing.Size(3, 592);
      this.VerticalSplitter.TabIndex = 10;
      this.VerticalSplitter.TabStop = false;
      // 
      // SourceTabControl
      // 
      this.SourceTabControl.ContextMenu = this.SourceTabPopUp;
      this.SourceTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.SourceTabControl.Location = new System.Drawing.Point(0, 32);
      this.SourceTabControl.Name = "SourceTabControl";
      this.SourceTabControl.SelectedIndex = 0;
      this.SourceTabControl.Size = new System.Drawing.Size(829, 560);
      this.SourceTabControl.TabIndex = 11;
      this.SourceTabControl.SelectedIndexChanged += new System.EventHandler(this.SourceTabControl_SelectedIndexChanged);
      // 
      // SourceTabPopUp
      // 
      this.SourceTabPopUp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.SourcePopUpOpenMenuItem,
            this.SourcePopUpSaveMenuItem,
            this.SourcePopUpCloseMenuItem,
            this.SourcePopUpCloseAllMenuItem});
      // 
      // SourcePopUpOpenMenuItem
      // 
      this.SourcePopUpOpenMenuItem.Index = 0;
      this.SourcePopUpOpenMenuItem.Text = "Open...";
      this.SourcePopUpOpenMenuItem.Click += new System.EventHandler(this.SourcePopUpOpenMenuItem_Click);
      // 
      // SourcePopUpSaveMenuItem
      // 
      this.SourcePopUpSaveMenuItem.Index = 1;
      this.SourcePopUpSaveMenuItem.Text = "Save";
      this.SourcePopUpSaveMenuItem.Click += new System.EventHandler(this.SourcePopUpSaveMenuItem_Click);
      // 
      // SourcePopUpCloseMenuItem
      // 
      this.SourcePopUpCloseMenuItem.Index = 2;
      this.SourcePopUpCloseMenuItem.Text = "Close";
      this.SourcePopUpCloseMenuItem.Click += new System.EventHandler(this.SourcePopUpCloseMenuItem_Click);
      // 
      // SourcePopUpCloseAllMenuItem
      // 
      this.SourcePopUpCloseAllMenuItem.Index = 3;
      this.SourcePopUpCloseAllMenuItem.Text = "Close All";
      this.SourcePopUpCloseAllMenuItem.Click += new System.EventHandler(this.SourcePopUpCloseAllMenuItem_Click);
      // 
      // MainToolBar
      // 
      this.MainToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.ConnectToolBarButton,
            this.ToolBarSeparator1,
            this.SaveToolBarButton,
            this.SaveAllToolBarButton,
            this.ToolBarSeparator2,
            this.CompileToolBarButton,
            this.ToolBarSeparator3,
            this.UndoToolBarButton,
            this.RedoToolBarButton,
            this.ToolBarSeparator4,
            this.TimeoutPollingToolBarButton,
            this.StepIntoCodeToolBarButton});
      this.MainToolBar.DropDownArrows = true;
      this.MainToolBar.ImageList = this.ToolbarImageList;
      this.MainToolBar.Location = new System.Drawing.Point(0, 0);
      this.MainToolBar.Name = "MainToolBar";
      this.MainToolBar.ShowToolTips = true;
      this.MainToolBar.Size = new System.Drawing.Size(829, 32);
      this.MainToolBar.TabIndex = 12;
      this.MainToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.MainToolBar_ButtonClick);
      // 
      // ConnectToolBarButton
      // 
      this.ConnectToolBarButton.ImageIndex = 2;
      this.ConnectToolBarButton.Name = "ConnectToolBarButton";
      this.ConnectToolBarButton.ToolTipText = "Connect/Disconnect to the game.";
      // 
      // ToolBarSeparator1
      // 
      this.ToolBarSeparator1.Name = "ToolBarSeparator1";
      this.ToolBarSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
      // 
      // SaveToolBarButton
      // 
      this.SaveToolBarButton.ImageIndex = 0;
      this.SaveToolBarButton.Name = "SaveToolBarButton";
      this.SaveToolBarButton.ToolTipText = "Save the current file.";
      // 
      // SaveAllToolBarButton
      // 
      this.SaveAllToolBarButton.ImageIndex = 1;
      this.SaveAllToolBarButton.Name = "SaveAllToolBarButton";
      this.SaveAllToolBarButton.ToolTipText = "Save all the modified files.";
      // 
      // ToolBarSeparator2
      // 
      this.ToolBarSeparator2.Name = "ToolBarSeparator2";
      this.ToolBarSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
      // 
      // CompileToolBarButton
      // 
      this.CompileToolBarButton.ImageIndex = 4;
      this.CompileToolBarButton.Name = "CompileToolBarButton";
      this.CompileToolBarButton.ToolTipText = "Check syntax of current file.";
      // 
      // ToolBarSeparator3
      // 
      this.ToolBarSeparator3.Name = "ToolBarSeparator3";
      this.ToolBarSeparator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
      // 
      // UndoToolBarButton
      // 
      this.UndoToolBarButton.ImageIndex = 6;
      this.UndoToolBarButton.Name = "UndoToolBarButton";
      this.UndoToolBarButton.ToolTipText = "Undo";
      // 
      // RedoToolBarButton
      // 
      this.RedoToolBarButton.ImageIndex = 7;
      this.RedoToolBarButton.Name = "RedoToolBarButton";
      this.RedoToolBarButton.ToolTipText = "Redo";
      // 
      // ToolBarSeparator4
      // 
      this.ToolBarSeparator4.Name = "ToolBarSeparator4";
      this.ToolBarSeparator4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
      // 
      // TimeoutPollingToolBarButton
      // 
      this.TimeoutPollingToolBarButton.ImageIndex = 5;
      this.TimeoutPollingToolBarButton.Name = "TimeoutPollingToolBarButton";
      this.TimeoutPollingToolBarButton.Pushed = true;
      this.TimeoutPollingToolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
      this.TimeoutPollingToolBarButton.ToolTipText = "Turns timeout polling of the game on/off (in = on)";
      // 
      // StepIntoCodeToolBarButton
      // 
      this.StepIntoCodeToolBarButton.ImageIndex = 8;
      this.StepIntoCodeToolBarButton.Name = "StepIntoCodeToolBarButton";
      this.StepIntoCodeToolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
      this.StepIntoCodeToolBarButton.ToolTipText = "Enables stepping into code functions.";
      // 
      // ToolbarImageList
      // 
      Add_Blank_Images(this.ToolbarImageList, 9);
      this.ToolbarImageList.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(237)))), ((int)(((byte)(222)))));
      this.ToolbarImageList.Images.SetKeyName(0, "");
      this.ToolbarImageList.Images.SetKeyName(1, "");
      this.ToolbarImageList.Images.SetKeyName(2, "");
      this.ToolbarImageList.Images.SetKeyName(3, "");
      this.ToolbarImageList.Images.SetKeyName(4, "");
      this.ToolbarImageList.Images.SetKeyName(5, "");
      this.ToolbarImageList.Images.SetKeyName(6, "");
      this.ToolbarImageList.Images.SetKeyName(7, "");
      this.ToolbarImageList.Images.SetKeyName(8, "StepIntoCode.bmp");
      // 
      // StatusIconImageList
      // 
      Add_Blank_Images(this.StatusIconImageList, 3);
      this.StatusIconImageList.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(227)))), ((int)(((byte)(222)))));
      this.StatusIconImageList.Images.SetKeyName(0, "");
      this.StatusIconImageList.Images.SetKeyName(1, "");
      this.StatusIconImageList.Images.SetKeyName(2, "");
      // 
      // LogoPictureBox
      // 
      this.LogoPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.LogoPictureBox.Image = new System.Drawing.Bitmap(1, 1);
      this.LogoPictureBox.Location = new System.Drawing.Point(0, 32);
      this.LogoPictureBox.Name = "LogoPictureBox";
      this.LogoPictureBox.Size = new System.Drawing.Size(829, 560);
      this.LogoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.LogoPictureBox.TabIndex = 13;
      this.LogoPictureBox.TabStop = false;
      this.LogoPictureBox.Visible = false;
      // 
      // Form1
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(1072, 793);
      this.Controls.Add(this.LogoPictureBox);
      this.Controls.Add(this.SourceTabControl);
      this.Controls.Add(this.MainToolBar);
      this.Controls.Add(this.VerticalSplitter);
      this.Controls.Add(this.RightTabControl);
      this.Controls.Add(this.BottomSplitter);
      this.Controls.Add(this.OutputTabControl);
      this.Controls.Add(this.DebugStatusBar);
      this.Icon = System.Drawing.Icon.FromHandle(new System.Drawing.Bitmap(16, 16).GetHicon());
      this.KeyPreview = true;
      this.Menu = this.mainMenu1;
      this.Name = "Form1";
      this.Text = "LuaDebuggerNET";
      this.Activated += new System.EventHandler(this.Form1_Activated);
      this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
      this.OutputTabControl.ResumeLayout(false);
      this.DebugTab.ResumeLayout(false);
      this.DebugTab.PerformLayout();
      this.VariablesTab.ResumeLayout(false);
      this.LuaConsoleTab.ResumeLayout(false);
      this.LuaConsoleTab.PerformLayout();
      this.BreakpointsTab.ResumeLayout(false);
      this.ParseErrorsTabPage.ResumeLayout(false);
      this.FindTabPage.ResumeLayout(false);
      this.RightTabControl.ResumeLayout(false);
      this.FileListTab.ResumeLayout(false);
      this.CallStackTab.ResumeLayout(false);
      this.ThreadTabPage.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

		/// <summary>
		/// Paints straight onto the toolbar through CreateGraphics, 23 pixels in from the right
		/// edge and 3 down. Nothing stores the drawing, so the next repaint of the toolbar removes
		/// it.
		/// </summary>
		private void Render_Status_Icon(int icon_index)
		{
			Graphics g = MainToolBar.CreateGraphics();
			Point pos = new Point(MainToolBar.Width - 23, 3);
			StatusIconImageList.Draw(g, pos, icon_index);
		}

		/// <summary>
		/// Draws the icon at once and records a two-second display time in SecondsToDrawIcon.
		/// </summary>
		private void Display_Status_Icon(int icon_index)
		{
			Render_Status_Icon(icon_index);
			SecondsToDrawIcon = 2.0f;
		}

		/// <summary>
		/// Drops every tracker, thread and call-stack frame of the session and rebuilds the three
		/// views empty; Do_Disconnect uses it.
		/// </summary>
		private void Clear_Scripts()
		{
			LuaScriptList.Clear();
			ThreadList.Clear();
			CallStack.Clear();
			Update_File_List_View();
			Update_Thread_View();
			Update_Call_Stack_View();
		}

		/// <summary>
		/// Linear scan of the tabs, comparing the tab's tracker by reference; returns that tab's
		/// editor (its first control) or null. Every tab must carry a SourceViewTag, or the cast
		/// throws.
		/// </summary>
		private Scintilla.ScintillaControl Get_Source_View(LuaScriptTrackerClass script_tracker)
		{
			for (int i = 0; i < SourceTabControl.Controls.Count; ++i)
			{
				TabPage page = (TabPage)(SourceTabControl.Controls[i]);
				if ((object)(((SourceViewTag)(page.Tag)).ScriptTracker) == script_tracker)
				{
					return (Scintilla.ScintillaControl)(page.Controls[0]);
				}
			}
			return null;
		}

		/// <summary>
		/// Removes both the current-line and the context arrows from the selected editor.
		/// </summary>
		private void Clear_Current_Line_Markers(Scintilla.ScintillaControl sc)
		{
			if (Current_Source_View != null)
			{
				Current_Source_View.MarkerDeleteAll(MARKER_CURRENT_LINE);
				Current_Source_View.MarkerDeleteAll(MARKER_CONTEXT);
			}
		}

		/// <summary>
		/// Null when there are no tabs or none is selected; otherwise the editor, which every tab
		/// built here holds as its first control.
		/// </summary>
		private Scintilla.ScintillaControl Current_Source_View
		{
			get
			{
				if (SourceTabControl.Controls.Count == 0)
				{
					return null;
				}

				TabPage page = SourceTabControl.SelectedTab;
				if (page == null)
				{
					return null;
				}
				return (Scintilla.ScintillaControl)(page.Controls[0]);
			}
		}

		/// <summary>
		/// Tracker of the selected tab; null for tabs opened from a file, which carry only a source
		/// file.
		/// </summary>
		private LuaScriptTrackerClass Current_Script
		{
			get 
			{
				TabPage page = SourceTabControl.SelectedTab;
				if (page == null)
				{
					return null;
				}

				SourceViewTag ViewTag = (SourceViewTag)page.Tag;
				if (ViewTag == null)
				{
					return null;
				}
				return ViewTag.ScriptTracker;
			}
		}

		/// <summary>
		/// Source file of the selected tab, or null when there is no tab or no tag.
		/// </summary>
		private SourceFileClass Current_Source_File 
		{
			get
			{
				TabPage page = SourceTabControl.SelectedTab;
				if (page == null)
				{
					return null;
				}
				SourceViewTag ViewTag = (SourceViewTag)page.Tag;
				if (ViewTag != null)
				{
					return ViewTag.SourceFile;
				}
				return null;
			}
		}

		/// <summary>
		/// Builds one editor: line numbers in margin 0, symbol markers in margin 1, tab width 3,
		/// the four marker definitions, a list of ignored keys, and the Key, CharAdded and Modified
		/// handlers that keep the modified flag and breakpoint lines in step with edits.
		/// </summary>
		private Scintilla.ScintillaControl Create_Configured_Scintilla_Control()
		{
			// init scintilla control
			Scintilla.ScintillaControl src_win = new Scintilla.ScintillaControl();
			src_win.Configuration = ScintillaConfig;
			src_win.ConfigurationLanguage = "lua";

			src_win.SetMarginTypeN(0, (int)Scintilla.Enums.MarginType.Number);
			// Margin 0 is five digit-widths wide; if a '9' is 7 pixels wide the margin is 35
			// pixels, enough for line numbers up to 99999.
			int px = src_win.TextWidth(STYLE_LINENUMBER, "9") * 5;
			src_win.SetMarginWidthN(0, px);
			src_win.SetMarginTypeN(1, (int)Scintilla.Enums.MarginType.Symbol);
			src_win.SetMarginWidthN(1, 10);
			// SourceScintillaControl_CharAdded divides indentation by 3 to count tabs, so the two
			// must stay equal.
			src_win.TabWidth = 3;
			src_win.IsTabIndents = true;
			src_win.IsBackSpaceUnIndents = true;
			src_win.IsIndentationGuides = true;

			src_win.MarkerDefine(MARKER_BREAKPOINT, Scintilla.Enums.MarkerSymbol.Circle);
			src_win.MarkerSetFore(MARKER_BREAKPOINT, 0x000000);
			src_win.MarkerSetBack(MARKER_BREAKPOINT, 0x0000FF);
			src_win.MarkerDefine(MARKER_GLOBAL_BREAKPOINT, Scintilla.Enums.MarkerSymbol.Circle);
			src_win.MarkerSetFore(MARKER_GLOBAL_BREAKPOINT, 0x000000);
			src_win.MarkerSetBack(MARKER_GLOBAL_BREAKPOINT, 0xFF0000);
			src_win.MarkerDefine(MARKER_CURRENT_LINE, Scintilla.Enums.MarkerSymbol.Arrow);
			src_win.MarkerSetFore(MARKER_CURRENT_LINE, 0x000000);
			src_win.MarkerSetBack(MARKER_CURRENT_LINE, 0x00FFFF);
			src_win.MarkerDefine(MARKER_CONTEXT, Scintilla.Enums.MarkerSymbol.Arrow);
			src_win.MarkerSetFore(MARKER_CONTEXT, 0x000000);
			src_win.MarkerSetBack(MARKER_CONTEXT, 0x00FF00);

			// These Ctrl-letter and function-key combinations match the menu shortcuts set in
			// InitializeComponent (for example F5 Go, F9 and Shift+F9 breakpoints, F10/F11
			// stepping, Ctrl+S save), and Ctrl+Tab matches Form1_KeyDown, so the control ignores
			// them.
			src_win.AddIgnoredKey(Keys.B, Keys.Control);
			src_win.AddIgnoredKey(Keys.C, Keys.Control);
			src_win.AddIgnoredKey(Keys.E, Keys.Control);
			src_win.AddIgnoredKey(Keys.F, Keys.Control);
			src_win.AddIgnoredKey(Keys.G, Keys.Control);
			src_win.AddIgnoredKey(Keys.H, Keys.Control);
			src_win.AddIgnoredKey(Keys.I, Keys.Control);
			src_win.AddIgnoredKey(Keys.J, Keys.Control);
			src_win.AddIgnoredKey(Keys.K, Keys.Control);
			src_win.AddIgnoredKey(Keys.L, Keys.Control);
			src_win.AddIgnoredKey(Keys.M, Keys.Control);
			src_win.AddIgnoredKey(Keys.N, Keys.Control);
			src_win.AddIgnoredKey(Keys.O, Keys.Control);
			src_win.AddIgnoredKey(Keys.P, Keys.Control);
			src_win.AddIgnoredKey(Keys.Q, Keys.Control);
			src_win.AddIgnoredKey(Keys.R, Keys.Control);
			src_win.AddIgnoredKey(Keys.S, Keys.Control);
			src_win.AddIgnoredKey(Keys.U, Keys.Control);
			src_win.AddIgnoredKey(Keys.V, Keys.Control);
			src_win.AddIgnoredKey(Keys.W, Keys.Control);
			src_win.AddIgnoredKey(Keys.X, Keys.Control);
			src_win.AddIgnoredKey(Keys.Y, Keys.Control);
			src_win.AddIgnoredKey(Keys.Z, Keys.Control);
			src_win.AddIgnoredKey(Keys.Tab, Keys.Control);
			src_win.AddIgnoredKey(Keys.F3, Keys.None);
			src_win.AddIgnoredKey(Keys.F3, Keys.Shift);
			src_win.AddIgnoredKey(Keys.F4, Keys.None);
			src_win.AddIgnoredKey(Keys.F4, Keys.Control);
			src_win.AddIgnoredKey(Keys.F5, Keys.None);
			src_win.AddIgnoredKey(Keys.F7, Keys.None);
			src_win.AddIgnoredKey(Keys.F9, Keys.None);
			src_win.AddIgnoredKey(Keys.F9, Keys.Shift);
			src_win.AddIgnoredKey(Keys.F10, Keys.None);
			src_win.AddIgnoredKey(Keys.F11, Keys.None);
			src_win.AddIgnoredKey(Keys.F11, Keys.Shift);

			src_win.Dock = DockStyle.Fill;
			// setting up key monitoring
			src_win.Key += new Scintilla.KeyHandler(this.SourceScintillaControl_Key);
			src_win.CharAdded += new Scintilla.CharAddedHandler(this.SourceScintillaControl_CharAdded);
			src_win.Modified += new Scintilla.ModifiedHandler(this.SourceScintillaControl_Modified);

			return src_win;
		}

		/// <summary>
		/// Always adds a new tab for a file, even if it is already open. The tab's tag holds only
		/// the source file, with no tracker, so only global breakpoints can be set in it. The path
		/// is first made relative so it matches the names SourceFileManager uses.
		/// </summary>
		private void Open_New_Source_View(string filename)
		{
			LogoPictureBox.Visible = false;

			// clean up the file name
			filename = Path_Relative_To_Run_Directory(filename);

			TabPage hPage;
			Scintilla.ScintillaControl hEditor = Create_Configured_Scintilla_Control();

			hPage = new TabPage();
			hPage.Name = Strip_File_Name(filename, true);
			hPage.Text = hPage.Name;
			hPage.Controls.Add(hEditor);
			SourceTabControl.Controls.Add(hPage);
			// With the first tab, PreviousSelectedTab is set here so that the next tab switch
			// unloads this page's text into its source file.
			if (SourceTabControl.Controls.Count == 1)
			{
				PreviousSelectedTab = hPage;
			}
			
			// A null result still opens a tab showing placeholder text, but its tag then has a
			// null source file.
			SourceFileClass source_file = SourceFileManager.Get_File(filename);
			if (source_file == null)
			{
				hEditor.Text = "-- No Source Code --";
			}
			else
			{
				hEditor.Text = source_file.Source_Text;
			}
			// Clears undo history, so Undo cannot remove the text that was just loaded.
			hEditor.EmptyUndoBuffer();
			
			SourceViewTag view_tag = new SourceViewTag(source_file);
			hPage.Tag = view_tag;

			// Selecting the page runs SourceTabControl_SelectedIndexChanged when the selection
			// changes, which unloads the previous tab and redraws markers.
			SourceTabControl.SelectedTab = hPage;
		}

		/// <summary>
		/// Opens a tab named "file (script id)" for a running script and marks its local
		/// breakpoints. A blank tag is attached before the page joins the tab control, so handlers
		/// that read Tag during the add find a SourceViewTag, and is replaced by one built from the
		/// tracker at the end.
		/// </summary>
		private void Open_New_Source_View(LuaScriptTrackerClass script_tracker)
		{
			LogoPictureBox.Visible = false;
			TabPage hPage;
			Scintilla.ScintillaControl hEditor = Create_Configured_Scintilla_Control();
			
			hPage = new TabPage();
			hPage.Name = System.String.Format("{0} ({1})", Strip_File_Name(script_tracker.FileName, true), script_tracker.ScriptID);
			hPage.Text = hPage.Name;
			hPage.Controls.Add(hEditor);

			SourceViewTag tag = new SourceViewTag();
			hPage.Tag = tag;

			SourceTabControl.Controls.Add(hPage);
			if (SourceTabControl.Controls.Count == 1)
			{
				PreviousSelectedTab = hPage;
			}

			// The tracker's source file is looked up on first use and cached on the tracker.
			if (script_tracker.SourceFile == null)
			{
				SourceFileClass source_file = SourceFileManager.Get_File(script_tracker.FileName);
				script_tracker.SourceFile = source_file;

				if (source_file == null)
				{
					hEditor.Text = "-- No Source Code --";
				}
			}
			
			hEditor.Text = script_tracker.SourceFile.Source_Text;

			hEditor.EmptyUndoBuffer();

			// mark all the break points
			int i;
			for (i = 0; i < script_tracker.Breakpoints.Count; ++i)
			{
				int line = ((BreakpointClass)(script_tracker.Breakpoints[i])).Line - 1;
				hEditor.MarkerAdd(line, MARKER_BREAKPOINT);
			}

			hPage.Tag = new SourceViewTag(script_tracker);

			SourceTabControl.SelectedTab = hPage;
		}

		/// <summary>
		/// Turns a path under the executable's folder into a relative path with forward slashes.
		/// Example: with the executable at C:\Game\tool.exe, "C:\Game\scripts\a.lua" becomes
		/// "scripts/a.lua"; a path outside that folder only has its backslashes turned into forward
		/// slashes.
		/// </summary>
		private string Path_Relative_To_Run_Directory(string filename)
		{
			// strip off front of filename that is the executing path (if it's there)
			string executing_path = System.Windows.Forms.Application.ExecutablePath;
			// Keeps the folder part including its trailing separator, so the length of
			// executing_path is exactly the prefix to drop.
			int pos = executing_path.LastIndexOfAny("\\/".ToCharArray());
			if (pos != -1)
			{
				executing_path = executing_path.Substring(0, pos+1);
			}
			executing_path.ToUpper();
			filename.ToUpper();
			// Both paths are compared with backslashes, so a name written with forward slashes
			// still matches.
			if (filename.Replace("/", "\\").IndexOf(executing_path.Replace("/", "\\")) != -1)
			{
				// file name is the whole path to the lua file, get rid of path and make it relative
				filename = filename.Substring(executing_path.Length);
			}

			// all remaining slashes should be forward slashes
			return filename.Replace("\\", "/");
		}

		/// <summary>
		/// Pushes the editor text of a tab into its source file. When Accept_Edited_Text returns
		/// true, the file is re-parsed and every breakpoint is moved to a valid line, both local
		/// ones through the tab's tracker and global ones through the file. Parse failure leaves
		/// breakpoints as they are and sends the user to the parse errors list. The tab's tag must
		/// have a non-null source file.
		/// </summary>
		private void Unload_Source_View(TabPage tab_page)
		{
			SourceViewTag ViewTag = (SourceViewTag)tab_page.Tag;

			Scintilla.ScintillaControl Editor = (Scintilla.ScintillaControl)tab_page.Controls[0];

			if (ViewTag.SourceFile.Accept_Edited_Text(Editor.Text))
			{
				// A false result means the file did not parse, and valid breakpoint lines cannot
				// be computed.
				if (!ViewTag.SourceFile.Load_Debug_Lines())
				{
					MessageBox.Show(System.String.Format("There are parse errors in file {0}. Check Parse Errors window. Breakpoints cannot be modified until errors are fixed.", 
							Strip_File_Name(ViewTag.SourceFile.File_Name, false)), "Error");
					OutputTabControl.SelectedTab = ParseErrorsTabPage;
					ParseErrorsListView.Focus();
				}
				else
				{
					// reset breakpoints - this gets trickier than it may seem at first glance
					// since breakpoint lines may be invalid - cannot break on a blank line etc.
					// or code may have changed such that the intended place for the 
					// breakpoint has changed
					bool UpdatedBreakpoints = false;
					LuaScriptTrackerClass ScriptTracker = ViewTag.ScriptTracker;
					// if this has a script tracker, all of the breakpoints need to be dealt with here, and in src_file
					if (ScriptTracker != null)
					{
						for (int i = 0; i < ScriptTracker.Breakpoints.Count; ++i)
						{
							BreakpointClass Breakpoint = (BreakpointClass)(ViewTag.ScriptTracker.Breakpoints[i]);
							// ModifiedLine is where edits have pushed the breakpoint, and
							// Get_Valid_Breakpoint_Line moves it onto a line that can hold a
							// breakpoint.
							int line = ViewTag.ScriptTracker.SourceFile.Get_Valid_Breakpoint_Line(Breakpoint.ModifiedLine);
							int OldModifiedLine = Breakpoint.ModifiedLine;
							if ((line != OldModifiedLine) || (OldModifiedLine != Breakpoint.Line))
							{
								// breakpoint must be updated
								Editor.MarkerDelete(OldModifiedLine - 1, MARKER_BREAKPOINT);
								Editor.MarkerAdd(line - 1, MARKER_BREAKPOINT);
								// Change_Line receives the connection id, -1 when disconnected.
								Breakpoint.Change_Line((int)ConnectionID, line);
								UpdatedBreakpoints = true;
							}
						}
					}

					// Global breakpoints of the file get the same treatment, drawn with the global
					// marker.
					for (int i = 0; i < ViewTag.SourceFile.Breakpoint_Count; ++i)
					{
						BreakpointClass Breakpoint = ViewTag.SourceFile[i];
						int line = ViewTag.SourceFile.Get_Valid_Breakpoint_Line(Breakpoint.ModifiedLine);
						if ((line != Breakpoint.Line) || (Breakpoint.ModifiedLine != Breakpoint.Line))
						{
							// breakpoint must be updated
							Editor.MarkerDelete(Breakpoint.ModifiedLine - 1, MARKER_GLOBAL_BREAKPOINT);
							Editor.MarkerAdd(line - 1, MARKER_GLOBAL_BREAKPOINT);
							Breakpoint.Change_Line((int)ConnectionID, line);
							UpdatedBreakpoints = true;
						}
					}

					// The breakpoint list is rebuilt only when at least one line changed.
					if (UpdatedBreakpoints)
					{
						Update_Breakpoints_View();
					}
				}
			}
		}

		private unsafe void Open_Script(SourceFileClass source_file, int line, int line_marker)
		{
			// check to see if the window is open already, if it is goto it, otherwise open it
			bool FoundTab = false;
			for (int i = 0; i < SourceTabControl.Controls.Count; ++i)
			{
				TabPage page = (TabPage)(SourceTabControl.Controls[i]);
				SourceViewTag tag = (SourceViewTag)(page.Tag);

				// For each tab, a direct file match is checked before the tracker match.
				if ((tag.SourceFile != null) && ((object)tag.SourceFile == (object)source_file))
				{
					SourceTabControl.SelectedTab = page;
					FoundTab = true;
					break;
				}

				LuaScriptTrackerClass st = tag.ScriptTracker;
				if ((st != null) && ((object)st.SourceFile == (object)source_file))
				{
					SourceTabControl.SelectedTab = page;
					Display_Status_Icon(STATUS_ICON_TX);
					// Sends the script id of the matching tab's tracker to the game.
					Module1.Set_Tracker(Module1.DebuggerHandle, (int)ConnectionID, tag.ScriptTracker.ScriptID);
					FoundTab = true;
					break;
				}
			}

			if (!FoundTab)
			{
				Open_New_Source_View(source_file.File_Name);
			}

			// All global markers are cleared and redrawn from the file's breakpoint list, so the
			// editor matches it exactly.
			Current_Source_View.MarkerDeleteAll(MARKER_GLOBAL_BREAKPOINT);
			// turn on the break-point markers
			for (int i = 0; i < source_file.Breakpoint_Count; ++i)
			{
				int line_num = source_file[i].Line - 1;
				Current_Source_View.MarkerAdd(line_num, MARKER_GLOBAL_BREAKPOINT);
			}

			// position cursor and set line marker
			if (line != 0)
			{
				// line is 1-based; the else branch handles 0 and only moves to the top.
				int line_num = line - 1;
				Current_Source_View.GotoLine(line_num);
				Clear_Current_Line_Markers(Current_Source_View);
				Current_Source_View.MarkerAdd(line_num, line_marker);
			}
			else
			{
				Current_Source_View.GotoLine(0);
			}
			Current_Source_View.GrabFocus();
		}

		/// <summary>
		/// Shows a running script at a 1-based line with a marker. The game is always told which
		/// script is in view first. A tab already showing this tracker is reused. With
		/// OneWindowPerSourceFile on, a tab showing the same source file is reused and pointed at
		/// this tracker. Otherwise a new tracker tab is opened. Top-level trackers that are not yet
		/// attached are attached at the end.
		/// </summary>
		private unsafe void Open_Script(LuaScriptTrackerClass script_tracker, int line, int line_marker)
		{
			Display_Status_Icon(STATUS_ICON_TX);
			Module1.Set_Tracker(Module1.DebuggerHandle, (int)ConnectionID, script_tracker.ScriptID);

			// The source file is resolved lazily and cached on the tracker before the tab search
			// compares files.
			if (script_tracker.SourceFile == null)
			{
				script_tracker.SourceFile = SourceFileManager.Get_File(script_tracker.FileName);
			}

			// check to see if the window is open already, if it is goto it, otherwise open it
			if (script_tracker != Current_Script)
			{
				// The search is skipped when the selected tab already shows this tracker.
				bool FoundTab = false;
				for (int i = 0; i < SourceTabControl.Controls.Count; ++i)
				{
					TabPage page = (TabPage)(SourceTabControl.Controls[i]);
					SourceViewTag tag = (SourceViewTag)(page.Tag);
					var ScriptParent = tag.ScriptTracker;
					// options to put a content in this file:
					// 1. This tab has the exact script tracker
					if (ScriptParent == script_tracker)
					{
						// An exact tracker match wins over a same-file match in the same tab.
						SourceTabControl.SelectedTab = page;
						FoundTab = true;
						break;
					}

					// 2. This tab has the exact source file
					// 3. This or its parent have a source file that is the same as this script_tracker's source file
					if ( Preferences.OneWindowPerSourceFile &&
							((tag.SourceFile == script_tracker.SourceFile) || ((ScriptParent != null) && (ScriptParent.SourceFile == script_tracker.SourceFile)))
						)
					{
						// The reused tab is pointed at the new tracker, so its name gains the new
						// script id and later local breakpoints go to that script.
						SourceTabControl.SelectedTab = page;
						tag.ScriptTracker = script_tracker;
						tag.SourceFile = script_tracker.SourceFile;
						Update_Source_Tab_Names();
						FoundTab = true;
						break;
					}
				}

				if (!FoundTab)
				{
					Open_New_Source_View(script_tracker);
				}
			}

			// Global markers are cleared and redrawn from the tracker's source file.
			Current_Source_View.MarkerDeleteAll(MARKER_GLOBAL_BREAKPOINT);
			// turn on the break-point markers
			for (int i = 0; i < script_tracker.SourceFile.Breakpoint_Count; ++i)
			{
				int line_num = script_tracker.SourceFile[i].Line - 1;
				Current_Source_View.MarkerAdd(line_num, MARKER_GLOBAL_BREAKPOINT);
			}

			// position cursor and set line marker
			if (line != 0)
			{
				// line is 1-based; 0 takes the else branch to the top without a marker.
				int line_num = line - 1;
				Current_Source_View.GotoLine(line_num);
				Clear_Current_Line_Markers(Current_Source_View);
				Current_Source_View.MarkerAdd(line_num, line_marker);
			}
			else
			{
				Current_Source_View.GotoLine(0);
			}
			// Subordinate trackers are not attached on their own, and attached ones are not
			// attached a second time.
			if (!script_tracker.Attached && !script_tracker.IsSubordinate)
			{
				Display_Status_Icon(STATUS_ICON_TX);
				Module1.Attach_Tracker(Module1.DebuggerHandle, (int)ConnectionID, script_tracker.ScriptID);
			}
			Current_Source_View.GrabFocus();
		}

		/// <summary>
		/// Returns the last path component, with its extension removed when asked. Example:
		/// "scripts/ai/bot.lua" gives "bot.lua", or "bot" with strip_extension. The backward scans
		/// stop at index 0 without testing it, so a name with no separator, or with one only at
		/// index 0, is kept whole, and a dot only at index 0 is kept.
		/// </summary>
		private string Strip_File_Name(string file_name, bool strip_extension)
		{
			int i = file_name.Length - 1;
			if (i > 0)
			{
				while ((file_name[i] != '/') && (file_name[i] != '\\'))
				{
					if (--i <= 0)
					{
						break;
					}
				}
			}
			string str;
			// i is the index of the last separator found, or 0 when the scan ran out.
			if (i != 0)
			{
				str = file_name.Remove(0, i + 1);
			}
			else
			{
				str = file_name;
			}
			// The same backward scan looks for the last '.', and everything from it onward is
			// removed.
			if (strip_extension)
			{
				i = str.Length - 1;
				if (i > 0)
				{
					while (str[i] != '.')
					{
						if (--i <= 0)
						{
							break;
						}
					}
				}
				if (i != 0)
				{
					str = str.Remove(i, (str.Length - i));
				}
			}
			return str;
		}

		/// <summary>
		/// Example: "scripts/bot.lua" with id 7 gives "bot.lua (7)". file_name is only read,
		/// despite being passed by ref.
		/// </summary>
		private string Format_Script_Name(ref string file_name, int script_id)
		{
			string str = Strip_File_Name(file_name, false);
			return System.String.Format("{0} ({1})", str, script_id);
		}

		/// <summary>
		/// Stores the new state and sets menus, toolbar and status text to match. DISCONNECTED
		/// resets the connection, drops local breakpoints and tracker links. CONNECTING disables
		/// both connect and disconnect while waiting. CONNECTED means running: Break is enabled, Go
		/// and stepping are not, and the break context is cleared. BREAK enables Go and stepping
		/// and disables Break.
		/// </summary>
		private unsafe void Change_Debugger_State(int new_state)
		{
			State = new_state;
			switch (new_state)
			{
				case DEBUGGER_STATE_DISCONNECTED:
				{
					// Local breakpoints belong to script instances of the ended session, so they
					// are dropped. Global ones stay in BreakpointViewEntries, and
					// On_Connected_Response resends them on the next connection.
					ConnectionID = System.UInt32.MaxValue;
					Delete_Local_Breakpoints();
					Detach_Trackers();
					DebugStatusBar.Text = "Not Connected";
					ConnectMenuItem.Enabled = true;
					DisconnectMenuItem.Enabled = false;
					DebugMenu.Enabled = false;
					StepIntoCodeToolBarButton.Enabled = false;
					CallStack.Clear();
					Update_Call_Stack_View();
					RightTabControl.SelectedTab = FileListTab;
					ConnectToolBarButton.ImageIndex = 2;
					ConnectToolBarButton.ToolTipText = "Connect to game.";
					break;
				}
				case DEBUGGER_STATE_CONNECTING:
				{
					DebugStatusBar.Text = "Connecting...";
					ConnectMenuItem.Enabled = false;
					DisconnectMenuItem.Enabled = false;
					DebugMenu.Enabled = false;
					break;
				}
				case DEBUGGER_STATE_CONNECTED:
				{
					// CONNECTED is entered both after connecting and on every resume or step, so
					// this branch resets the break context each time.
					DebugStatusBar.Text = "Connected to " + new string(Module1.Get_Connected_Host_Name(Module1.DebuggerHandle, (int)ConnectionID));
					ConnectMenuItem.Enabled = false;
					DisconnectMenuItem.Enabled = true;
					DebugMenu.Enabled = true;
					GoMenuItem.Enabled = false;
					BreakMenuItem.Enabled = true;
					StepIntoMenuItem.Enabled = false;
					StepOverMenuItem.Enabled = false;
					StepOutMenuItem.Enabled = false;
					StepIntoCodeToolBarButton.Enabled = true;
					// Sends the step-into-code toggle each time the game runs again, so the game
					// always matches the toolbar.
					Module1.Set_Step_Into_Code(Module1.DebuggerHandle, (int)ConnectionID, StepIntoCodeToolBarButton.Pushed);
					Clear_Current_Line_Markers(Current_Source_View);
					// With no break script or context, tab switches stop drawing the current-line
					// and context arrows.
					BreakScript = null;
					CurrentContext = null;
					CallStack.Clear();
					Update_Call_Stack_View();
					RightTabControl.SelectedTab = FileListTab;
					ConnectToolBarButton.ImageIndex = 3;
					ConnectToolBarButton.ToolTipText = "Disconnect from game.";
					break;
				}
				case DEBUGGER_STATE_BREAK:
				{
					DebugStatusBar.Text = "Break " + new string(Module1.Get_Connected_Host_Name(Module1.DebuggerHandle, (int)ConnectionID));
					ConnectMenuItem.Enabled = false;
					DisconnectMenuItem.Enabled = true;
					DebugMenu.Enabled = true;
					GoMenuItem.Enabled = true;
					BreakMenuItem.Enabled = false;
					StepIntoMenuItem.Enabled = true;
					StepOverMenuItem.Enabled = true;
					StepOutMenuItem.Enabled = true;
					break;
				}
			}
		}

		/// <summary>
		/// Depth-first search through a tracker and its subordinates for an exact, case-sensitive
		/// FileName match. The tracker itself is tested first, then its subordinates in list order;
		/// returns null when nothing matches.
		/// </summary>
		private LuaScriptTrackerClass Find_Tracker_With_Name(LuaScriptTrackerClass tracker, string name)
		{
			if (tracker.FileName.Equals(name))
			{
				return tracker;
			}

			System.Collections.ArrayList SubScripts = tracker.Subordinates;
			if (SubScripts == null)
			{
				return null;
			}
			
			for (int i = 0; i < SubScripts.Count; ++i)
			{
				LuaScriptTrackerClass SubScriptTracker = (LuaScriptTrackerClass)(tracker.Subordinates[i]);
				LuaScriptTrackerClass FoundTracker = Find_Tracker_With_Name(SubScriptTracker, name);

				if (FoundTracker != null)
				{
					return FoundTracker;
				}
			}
			return null;
		}

		/// <summary>
		/// Looks up a tracker by script id; null when the id is unknown.
		/// </summary>
		private LuaScriptTrackerClass Get_Lua_script_tracker(int script_id)
		{
			int index = Get_Lua_Script_Tracker_Index(script_id);
			if (index == -1)
			{
				return null;
			}
			return (LuaScriptTrackerClass)(LuaScriptList[index]);
		}


		/// <summary>
		/// Finds the word under the mouse pointer in the selected editor. The screen position is
		/// converted to editor coordinates, then to a text position, then to word bounds. Returns
		/// the word's start position and passes the word out, or -1 and null when no editor is
		/// open.
		/// </summary>
		private int Word_At_Mouse_Location(ref string the_word)
		{
			if (Current_Source_View == null)
			{
				the_word = null;
				return -1;
			}

			Point mouse_pos = System.Windows.Forms.Control.MousePosition;
			Point client_pos = Current_Source_View.PointToClient(mouse_pos);
			int char_pos = Current_Source_View.PositionFromPoint(client_pos.X, client_pos.Y);

			int start_word = Current_Source_View.WordStartPosition(char_pos, true);
			int end_word = Current_Source_View.WordEndPosition(char_pos, true);
			the_word = Current_Source_View.Text.Substring(start_word, (end_word - start_word));
			return start_word;
		}

		/// <summary>
		/// Same lookup at the caret; null when no editor is open, and an empty string when the
		/// caret touches no word characters.
		/// </summary>
		private string Word_At_Cursor()
		{
			if (Current_Source_View == null)
			{
				return null;
			}

			int current_pos = Current_Source_View.CurrentPos;

			int start_word = Current_Source_View.WordStartPosition(current_pos, true);
			int end_word = Current_Source_View.WordEndPosition(current_pos, true);
			return Current_Source_View.Text.Substring(start_word, end_word - start_word);
		}

		/// <summary>
		/// Only global breakpoints are resent; local ones are deleted on disconnect, so none
		/// survive into a new session.
		/// </summary>
		public void Resend_Breakpoints()
		{
			for (int i = 0; i < BreakpointViewEntries.Count; ++i)
			{
				BreakpointClass view_entry = (BreakpointClass)(BreakpointViewEntries[i]);
				if (view_entry.GlobalBreakpoint)
				{
					// need to resend it
					view_entry.Resend((int)ConnectionID);
				}
			}
		}

		private void Delete_Local_Breakpoints()
		{
			// The index advances only when an entry is kept, so removing one does not skip its
			// successor.
			for (int i = 0; i < BreakpointViewEntries.Count; )
			{
				BreakpointClass view_entry = (BreakpointClass)(BreakpointViewEntries[i]);
				if (!view_entry.GlobalBreakpoint)
				{
					view_entry.ScriptTracker.Remove_Breakpoint(view_entry);
					BreakpointViewEntries.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}
			// clear source windows
			if (Current_Source_View != null)
			{
				// Markers are cleared only in the selected editor; other tabs get fresh markers
				// when they are opened through Open_Script.
				Current_Source_View.MarkerDeleteAll(MARKER_BREAKPOINT);
			}
			Update_Breakpoints_View();
		}

		/// <summary>
		/// Runs on disconnect: saves the selected tab's text into its file, clears every tab's
		/// tracker, and then closes tabs that duplicate an earlier tab's source file. Example: tabs
		/// [a (3), b (4), a (5)] become [a, b]; the tab names then lose their script ids.
		/// </summary>
		private void Detach_Trackers()
		{
			if (Current_Source_View != null)
			{
				Unload_Source_View(SourceTabControl.SelectedTab);
				for (int i = 0; i < SourceTabControl.Controls.Count; ++i)
				{
					SourceViewTag view_tag = (SourceViewTag)(((TabPage)(SourceTabControl.Controls[i])).Tag);
					view_tag.ScriptTracker = null;
					// If this is a sub-script source file, remove it as a tab
					for (int j = i + 1; j < SourceTabControl.Controls.Count;  )
					{
						// Removing the page shifts later pages down, so j advances only when
						// nothing was removed.
						TabPage tab_page = (TabPage)(SourceTabControl.Controls[j]);
						if ((object)((SourceViewTag)(tab_page.Tag)).SourceFile == (object)view_tag.SourceFile)
						{
							SourceTabControl.Controls.Remove(tab_page);
						}
						else
						{
							++j;
						}
					}
				}
				Update_Source_Tab_Names();
			}
		}

		public unsafe void On_Connected_Response(int connection_id)
		{
			// Runs when the game connects. The state is switched first because that assigns menus
			// for the new ConnectionID, then global breakpoints are resent, then Module1 flushes
			// its local buffer for this connection.
			Display_Status_Icon(STATUS_ICON_RX);
			ConnectionID = (uint)connection_id;
			Change_Debugger_State(DEBUGGER_STATE_CONNECTED);
			Resend_Breakpoints();
			Module1.Flush_Local_Buffer(Module1.DebuggerHandle, (int)ConnectionID);
		}

		/// <summary>
		/// Registers a script the game reports. Builds a tracker with its source file and adds it
		/// to the tree, grouping it with other scripts of the same file. Attaches it at once when
		/// any breakpoint entry refers to that source file by reference, with at most one attach
		/// request. name is a native string copied into a managed one.
		/// </summary>
		public unsafe void Add_Script_Entry(int script_id, sbyte* name)
		{
			Display_Status_Icon(STATUS_ICON_RX);
			// The first script report ends the connecting phase, so the status window closes.
			if (CurrentStatusWindow != null)
			{
				CurrentStatusWindow.Close();
				CurrentStatusWindow = null;
			}

			LuaScriptTrackerClass tracker = new LuaScriptTrackerClass();
			string tracker_name = new string(name);
			tracker.FileName = tracker_name;
			tracker.ScriptID = script_id;
			// May be null when the file is not found; such trackers are never grouped and never
			// auto-attached.
			tracker.SourceFile = SourceFileManager.Get_File(tracker_name);
			LuaScriptList.Add(tracker);

			System.Collections.ArrayList ScriptList = new System.Collections.ArrayList();
			ScriptList.Add(tracker);
			// A one-element list with make_collections true, so a second script of the same file
			// turns the existing node into a file group.
			Add_Scripts_To_Tree(ScriptListTreeView.Nodes, ScriptList, true);

			// attach the script automatically if there are any breakpoints in it's source file
			for (int i = 0; i < BreakpointViewEntries.Count; ++i)
			{
				BreakpointClass breakpoint = (BreakpointClass)(BreakpointViewEntries[i]);
				if (tracker.SourceFile != null)
				{
					if ((object)breakpoint.SourceFile == (object)tracker.SourceFile)
					{
						// we need to attach to this script
						Module1.Attach_Tracker(Module1.DebuggerHandle, (int)ConnectionID, tracker.ScriptID);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Forgets a script the game unloaded. Removes its tracker, its tree node (top-level, or
		/// one level under a file group), every breakpoint entry tied to it, and its link from any
		/// tab, then renames the tabs. An unknown id skips only the list and tree steps.
		/// </summary>
		public void Remove_Script_Entry(int script_id)
		{
			Display_Status_Icon(STATUS_ICON_RX);
			int index = Get_Lua_Script_Tracker_Index(script_id);

			if (index != -1)
			{
				LuaScriptList.RemoveAt(index);
				// need to refresh tree
				for (int i = 0; i < ScriptListTreeView.Nodes.Count; ++i)
				{
					// File-group nodes are searched one level down; other top-level nodes carry a
					// tracker directly.
					FileListTag FileTag = (FileListTag)(ScriptListTreeView.Nodes[i].Tag);
					if (FileTag.EntryType == ENTRY_TYPE_FILE)
					{
						// check sub nodes for the script tracker
						bool Removed = false;
						System.Windows.Forms.TreeNode Node = ScriptListTreeView.Nodes[i];
						for (int j = 0; j < Node.Nodes.Count; ++j)
						{
							FileListTag ScriptFileTag = (FileListTag)(Node.Nodes[j].Tag);
							if ((ScriptFileTag.ScriptTracker != null) && (ScriptFileTag.ScriptTracker.ScriptID == script_id))
							{
								Node.Nodes[j].Remove();
								Removed = true;
								break;
							}
						}
						if (Removed)
						{
							break;
						}
					}
					else
					{
						if (FileTag.ScriptTracker.ScriptID == script_id)
						{
							ScriptListTreeView.Nodes[i].Remove();
							break;
						}
					}
				}
			}

			// find all the breakpoints pertaining to this script and delete them
			for (int i = 0; i < BreakpointViewEntries.Count; )
			{
				BreakpointClass breakpoint = (BreakpointClass)(BreakpointViewEntries[i]);
				LuaScriptTrackerClass view_tracker = breakpoint.ScriptTracker;
				if ((view_tracker != null) && (view_tracker.ScriptID == script_id))
				{
					BreakpointViewEntries.RemoveAt(i);
				}
				else
				{
					++i;
				}
			}
			// The list is rebuilt even when nothing was removed.
			Update_Breakpoints_View();
	
			// find this script in tabs and remove the script_tracker
			for (int i = 0; i < SourceTabControl.Controls.Count; ++i)
			{
				// Tabs stay open but lose their tracker, so their names drop the script id.
				SourceViewTag ViewTag = (SourceViewTag)((TabPage)(SourceTabControl.Controls[i])).Tag;
				LuaScriptTrackerClass ScriptTracker = ViewTag.ScriptTracker;
				if ((ScriptTracker != null) && (ScriptTracker.ScriptID == script_id))
				{
					ViewTag.ScriptTracker = null;
				}
			}
			Update_Source_Tab_Names();
		}

		/// <summary>
		/// Linear search; returns the first index with that id, or -1.
		/// </summary>
		public int Get_Lua_Script_Tracker_Index(int script_id)
		{
			for (int i = 0; i < LuaScriptList.Count; ++i)
			{
				if (((LuaScriptTrackerClass)(LuaScriptList[i])).ScriptID == script_id)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Unknown ids are ignored.
		/// </summary>
		public void Set_Script_Attached(int script_id, bool attached)
		{
			int index = Get_Lua_Script_Tracker_Index(script_id);
			if (index != -1)
			{
				((LuaScriptTrackerClass)(LuaScriptList[index])).Attached = attached;
			}
		}

		/// <summary>
		/// tracker_index is a position in LuaScriptList, not a script id; an index out of range
		/// makes the ArrayList indexer throw.
		/// </summary>
		public unsafe void Add_Subordinate_Script(int tracker_index, sbyte* script_name)
		{
			((LuaScriptTrackerClass)(LuaScriptList[tracker_index])).Add_Subordinate(new string(script_name));
		}

		/// <summary>
		/// Handles the game stopping. Parses the call stack, registers an unknown script, finds or
		/// creates the subordinate tracker for the innermost frame's file, and opens it at the
		/// break line. It also requests variables for that frame and updates threads. It enters the
		/// break state, refreshes watches, optionally warns about modified files, and brings the
		/// window forward.
		/// </summary>
		public unsafe void Script_Suspended_Response(int connection_id, int script_id, int thread_id,
				string filename, System.Collections.ArrayList call_stack, System.Collections.ArrayList thread_list)
		{
			LuaScriptTrackerClass tracker;

			Display_Status_Icon(STATUS_ICON_RX);
			CallStack.Clear();
			char[] delimiters = ":".ToCharArray();
			for (int i = 0; i < call_stack.Count; ++i)
			{
				string[] entries = ((string)(call_stack[i])).Split(delimiters, 5);
				CallStackEntry entry = new CallStackEntry();
				entry.FileName = entries[0];
				entry.LineNumber = Convert.ToInt32(entries[1]);
				entry.FunctionName = entries[4];
				entry.ScriptID = script_id;
				entry.ThreadID = thread_id;
				CallStack.Add(entry);
			}
			// Row 0 of the call stack view is the innermost frame, which is the one opened below.
			CallStackViewItemIndex = 0;
			Update_Call_Stack_View();

			// handle incomming file
			int index = Get_Lua_Script_Tracker_Index(script_id);

			// An unknown script id is registered here, with the file name turned into a native
			// ASCII string for Add_Script_Entry and freed right after.
			if (index == -1)
			{
				// make sure this really doesn't exist
				sbyte* script_name = Module1.Encode_ASCII(filename);
				Add_Script_Entry(script_id, script_name);
				Module1.delete((void*)script_name);
				index = Get_Lua_Script_Tracker_Index(script_id);
			}

			if (index != -1)
			{
				// The last CallStack entry is the innermost frame. An empty call stack makes this
				// index -1, and the indexer throws.
				tracker = (LuaScriptTrackerClass)(LuaScriptList[index]);

				// look for sub-tracker for the file that we are breaking in
				CallStackEntry Entry = (CallStackEntry)(CallStack[CallStack.Count - 1]);
				LuaScriptTrackerClass FoundTracker = Find_Tracker_With_Name(tracker, Entry.FileName);
				BreakScript = FoundTracker;
				// When no tracker under the script has that file name, a subordinate is added and
				// looked up again.
				if (FoundTracker == null)
				{
					// need to add new one
					tracker.Add_Subordinate(Entry.FileName);
					BreakScript = Find_Tracker_With_Name(tracker, Entry.FileName);
				}
				BreakLine = Entry.LineNumber;
				// Update_Breakpoints_Current_Line reads BreakScript.SourceFile for global entries,
				// so BreakScript must be set before it runs.
				Update_Breakpoints_Current_Line();

				LuaScriptTrackerClass LocalBreakScript = BreakScript;
				CurrentContext = LocalBreakScript;
				// The context starts at the break frame; picking another frame in the call stack
				// view changes it.
				Open_Script(LocalBreakScript, BreakLine, MARKER_CURRENT_LINE);

				System.Windows.Forms.TreeNode MatchingNode = null;
				// Icons are refreshed and the node whose tracker is BreakScript is returned and
				// selected.
				Update_File_List_Images(ScriptListTreeView.Nodes, ref MatchingNode);
				if (MatchingNode != null)
				{
					ScriptListTreeView.SelectedNode = MatchingNode;
				}
				ScriptListTreeView.Refresh();
			}

			// Frame index CallStack.Count - 1 is the innermost frame;
			// CallStackListView_DoubleClick sends other indices.
			Module1.Get_Script_Variables(Module1.DebuggerHandle, (int)ConnectionID, script_id, (CallStack.Count - 1));

			// Threads need to get handled too
			ThreadList = thread_list;
			// find current thread
			for (int i = 0; i < thread_list.Count; ++i)
			{
				ThreadEntryClass thread = (ThreadEntryClass)(thread_list[i]);
				// A thread id of -1 selects the thread named "main"; when nothing matches,
				// CurrentThread keeps its previous value.
				if ((thread.ThreadID == thread_id) || ((thread_id == -1) && thread.Name.Equals("main")))
				{
					CurrentThread = thread;
					break;
				}
			}
			Update_Thread_View();

			Change_Debugger_State(DEBUGGER_STATE_BREAK);
			Update_Variables_View();

			// warn if scripts were modified since they were loaded in-game
			if (!Preferences.HideFutureBreakWarning)
			{
				// Asks only while the user has not turned the warning off; the dialog's checkbox
				// is stored in the preferences.
				if (SourceFileManager.Check_For_Modified_Files())
				{
					WarningDialog dlg = new WarningDialog();
					dlg.Message = "One or more scripts have been modified since being loaded in-game. Breakpoints and line-numbers may not align correctly.";
					dlg.ShowDialog(this);
					Preferences.HideFutureBreakWarning = dlg.HideFutureMessages;
				}
			}

			// Pulls the debugger in front of the game window so the break is seen.
			BringToFront();
			Activate();
			Focus();
		}

		public unsafe void Print_Output_To_Debugger(sbyte* message, int destination)
		{
			Display_Status_Icon(STATUS_ICON_RX);
			// Debug output is appended as sent; console output starts on a new line.
			if (destination == PRINT_DEST_DEBUG_OUTPUT_WINDOW)
			{
				DebugOutputTextBox.AppendText(new string(message));
			}
			else if (destination == PRINT_DEST_LUA_CONSOLE)
			{
				LuaConsoleTextBox.AppendText("\r\n");
				LuaConsoleTextBox.AppendText(new string(message));
				// Moving CommandTextPos to the end makes the printed text read-only for the
				// console's key handlers.
				CommandTextPos = LuaConsoleTextBox.Text.Length;
			}
		}

		/// <summary>
		/// A variable value from the game, used twice: as a call tip when a hover request for that
		/// name is pending, and to fill matching watch rows when the reply belongs to the current
		/// context's script. The watch's type is stored so Browse Table can check for tables.
		/// Nothing happens when no editor is open.
		/// </summary>
		public void Dump_Var_Response(int script_id, string name, int ltype, string result)
		{
			Display_Status_Icon(STATUS_ICON_RX);

			if (Current_Source_View != null)
			{
				// The tip is shown only for the name the hover asked about; a reply for another
				// name leaves the hover state untouched.
				if ((MouseHoverState == MOUSE_HOVERING_READY_FOR_TOOLTIP) &&
						name.Equals(MouseHoverVarName))
				{
					MouseHoverToolTipControl = Current_Source_View;
					MouseHoverToolTipControl.CallTipShow(MouseHoverControlPos, System.String.Format("{0} = {1}", MouseHoverVarName, result));
					MouseHoverToolTipControl.CallTipSetBack(0x00FFFF);
					MouseHoverState = MOUSE_HOVERING_TOOLTIP_OPEN;
					MouseHoverVarName = null;
				}

				// to update the variables view
				if ((CurrentContext != null) && (script_id == CurrentContext.ScriptID))
				{
					// Every row with that name is updated, so duplicate watches all show the new
					// value.
					if (VariablesListView.Items.Count > 0)
					{
						for (int i = 0; i < VariablesListView.Items.Count; ++i)
						{
							ListViewItem Item = VariablesListView.Items[i];
							if (Item.Text.Equals(name))
							{
								Item.SubItems.Clear();
								Item.Text = name;
								Item.SubItems.Add(Module1.LuaTypeToString(ltype));
								Item.SubItems.Add(result);
								// The type is stored only when the watch at the same index has
								// that name, which relies on watches and rows staying aligned.
								if (i < VariablesList.Count)
								{
									WatchVariable Watch = (WatchVariable)(VariablesList[i]);
									if (Watch.Name.Equals(name))
									{
										Watch.Type = ltype;
									}
								}
							}
						}
					}
				}
			}
		}

		public void Dump_Table_Response(int connection_id, int table_id, System.Collections.ArrayList table_members)
		{
			Display_Status_Icon(STATUS_ICON_RX);
			// Members go to the first browser with that table id; a reply for a browser that was
			// closed finds none and is dropped.
			for (int i = 0; i < TableBrowserList.Count; ++i)
			{
				TableBrowser browser = (TableBrowser)(TableBrowserList[i]);
				if (browser.TableID == table_id)
				{
					browser.TableMembers = table_members;
					break;
				}
			}
		}

		public void Execute_Text_Response(int script_id, string result)
		{
			Display_Status_Icon(STATUS_ICON_RX);
			// The result becomes read-only output because the prompt position moves past it.
			LuaConsoleTextBox.AppendText(result);
			CommandTextPos = LuaConsoleTextBox.Text.Length;
		}

		/// <summary>
		/// Close and save items are usable only while an editor tab exists.
		/// </summary>
		private void FileMenu_Popup(object sender, System.EventArgs e)
		{
			if (Current_Source_View != null)
			{
				CloseMenuItem.Enabled = true;
				CloseAllMenuItem.Enabled = true;
				SaveMenuItem.Enabled = true;
				SaveACopyMenuItem.Enabled = true;
				SaveAllMenuItem.Enabled = true;
			}
			else
			{
				CloseMenuItem.Enabled = false;
				CloseAllMenuItem.Enabled = false;
				SaveMenuItem.Enabled = false;
				SaveACopyMenuItem.Enabled = false;
				SaveAllMenuItem.Enabled = false;
			}
		}

		private void ConnectMenuItem_Click(object sender, System.EventArgs e)
		{
			Do_Connect();
		}

		/// <summary>
		/// Starts a new session. Any existing native debugger is torn down first. The native class
		/// is created and initialized, and connecting stops if initialization fails. A callback
		/// object is built around a handle to this form and registered. A status window and the
		/// connecting state are shown, and listening starts. On_Connected_Response finishes the
		/// connection.
		/// </summary>
		private unsafe void Do_Connect()
		{
			Display_Status_Icon(STATUS_ICON_TX);
			if (Module1.DebuggerHandle != null)
			{
				Do_Disconnect();
			}
			Module1.Create_Lua_Network_Debugger_Class();
			// On failure the native class exists but is not initialized, the state stays
			// unchanged, and no listening starts.
			if (!Module1.Initialize_Lua_Network_Debugger_Class(Module1.DebuggerHandle))
			{
				MessageBox.Show("Couldn't Initialize Lua Network Debugger Class!", "Error...");
				return;
			}

			GCHandle h = GCHandle.Alloc(this);
			Form1GCHandle = h;
			// The handle's IntPtr becomes an int so native callbacks can be routed back to this
			// form.
			int hi = (int)(System.IntPtr)GCHandle.ToIntPtr(Form1GCHandle);
			// Allocates 16 bytes for the callbacks object; construction is skipped when the
			// allocation returns null.
			NetworkCallbacksClass* pCallbacks = (NetworkCallbacksClass*)Module1.@new(16u);
			if (pCallbacks != null)
			{
				pCallbacks = Module1.Construct_Network_Callbacks(pCallbacks, hi);
			}
			Module1.Set_Callback_Interface(Module1.DebuggerHandle, (LuaNetworkDebuggerCallbackClass*)pCallbacks);
			// No connection exists until the game answers.
			ConnectionID = uint.MaxValue;
			// Placed 200 by 100 pixels from the form's corner; Add_Script_Entry closes it.
			StatusWindow win = new StatusWindow();
			CurrentStatusWindow = win;
			win.StartPosition = FormStartPosition.Manual;
			win.Location = new System.Drawing.Point(this.Location.X + 200, this.Location.Y + 100);
			CurrentStatusWindow.Show();
			StatusWindowSeconds = 0.0f;
			Change_Debugger_State(DEBUGGER_STATE_CONNECTING);
			
			// Listens on NetworkPort, which is 1234 unless port= was given.
			Module1.Listen_For_Connection(Module1.DebuggerHandle, NetworkPort);
		}

		private void DisconnectMenuItem_Click(object sender, System.EventArgs e)
		{
			Do_Disconnect();
		}

		/// <summary>
		/// Ends the session: closes the connection if one exists, stops listening, and services
		/// network messages exactly ten times so pending traffic is processed. It then destroys the
		/// native class, clears scripts, and enters the disconnected state. When no native debugger
		/// exists, nothing happens, including the state change.
		/// </summary>
		private unsafe void Do_Disconnect()
		{
			if (Module1.DebuggerHandle != null)
			{
				Display_Status_Icon(STATUS_ICON_TX);
				uint connection_id = ConnectionID;
				if (connection_id != uint.MaxValue)
				{
					Module1.Close_Connection(Module1.DebuggerHandle, (int)connection_id);
					ConnectionID = uint.MaxValue;
				}
				Module1.Stop_Listening(Module1.DebuggerHandle);
				// The do-while with a pre-decrement runs the body exactly 10 times.
				uint LoopCount = 10;
				do
				{
					Module1.Check_For_Network_Messages(Module1.DebuggerHandle);
				}
				while (--LoopCount != 0);

				Module1.Close_Lua_Network_Debugger_Class(Module1.DebuggerHandle);
				Module1.Delete_Lua_Network_Debugger_Class();

				// Trackers go before the state change, so detaching in Change_Debugger_State sees
				// an empty script list.
				Clear_Scripts();
				Change_Debugger_State(DEBUGGER_STATE_DISCONNECTED);
			}
		}

		private void OpenMenuItem_Click(object sender, System.EventArgs e)
		{
			Open_File_With_Dialog();
		}

		private void Open_File_With_Dialog()
		{
			System.Windows.Forms.OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.DefaultExt = "lua";
			openFileDialog.Filter = "Lua files(*.lua)|*.lua";
			if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				Open_New_Source_View(openFileDialog.FileName);
			}
		}

		private void SaveMenuItem_Click(object sender, System.EventArgs e)
		{
			Do_Save();
		}

		/// <summary>
		/// The tab is unloaded first so the editor text reaches the source file before it is
		/// written; the tab names then lose their " *".
		/// </summary>
		private void Do_Save()
		{
			if (Current_Source_View != null)
			{
				Unload_Source_View(SourceTabControl.SelectedTab);
				Current_Source_File.Save(Current_Source_File.File_Name);
				Update_Source_Tab_Names();
			}
		}

		private void SaveACopyMenuItem_Click(object sender, System.EventArgs e)
		{
			if (Current_Source_View != null)
			{
				// Unloaded first so the copy contains the current editor text; the dialog suggests
				// the file's name without its extension.
				Unload_Source_View(SourceTabControl.SelectedTab);
				System.Windows.Forms.SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.FileName = Strip_File_Name(Current_Source_File.File_Name, true);
				saveFileDialog.DefaultExt = "lua";
				saveFileDialog.Filter = "Lua files(*.lua)|*.lua";
				if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					Current_Source_File.Save(saveFileDialog.FileName);
					Update_Source_Tab_Names();
				}
			}
		}

		private void SaveAllMenuItem_Click(object sender, System.EventArgs e)
		{
			Do_Save_All();
		}

		/// <summary>
		/// Only the selected tab needs unloading here; other tabs were unloaded when the user
		/// switched away from them in SourceTabControl_SelectedIndexChanged.
		/// </summary>
		private void Do_Save_All()
		{
			if (Current_Source_View != null)
			{
				Unload_Source_View(SourceTabControl.SelectedTab);
			}
			// Saving is skipped when no file reports a modification.
			if (SourceFileManager.Check_For_Modified_Files())
			{
				SourceFileManager.Save_All();
				Update_Source_Tab_Names();
			}
		}

		private void CloseMenuItem_Click(object sender, System.EventArgs e)
		{
			Do_Close();
		}

		/// <summary>
		/// Closes the selected tab; Close_Source_View may ask about unsaved changes.
		/// </summary>
		private void Do_Close()
		{
			if (Current_Source_View != null)
			{
				Close_Source_View((TabPage)SourceTabControl.Controls[SourceTabControl.SelectedIndex]);
			}
		}

		private void CloseAllMenuItem_Click(object sender, System.EventArgs e)
		{
			Do_Close_All();
		}

		private void Do_Close_All()
		{
			if (Current_Source_View != null)
			{
				// The loop body is empty: Close_Source_View does the work. It stops when the user
				// cancels a save prompt (false) or no editor tab remains.
				while (Close_Source_View((TabPage)SourceTabControl.Controls[SourceTabControl.SelectedIndex]) && (Current_Source_View != null))
				{
				}
			}
		}

		private void RefreshMenuItem_Click(object sender, System.EventArgs e)
		{
			ScriptListTreeView.Refresh();
			CallStackListView.Refresh();
			ThreadListView.Refresh();
			DebugOutputTextBox.Refresh();
			LuaConsoleTextBox.Refresh();
			VariablesListView.Refresh();
			BreakpointsListView.Refresh();
		}

		private void ExitMenuItem_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Lists every *.lua file under ExecutableDirectory and lets the user pick one, starting
		/// from the last search text. The choice opens in a new tab with the path made relative.
		/// </summary>
		private void SmartOpenMenuItem_Click(object sender, System.EventArgs e)
		{
			StringCollection files = new StringCollection();
			
			Module1.Find_All_Files(ExecutableDirectory, "*.lua", files);
			if (files.Count > 0)
			{
				SmartOpenWindow win = new SmartOpenWindow(files);
				win.SearchString = SmartOpenSearchString;
				if (DialogResult.OK == win.ShowDialog())
				{
					SmartOpenSearchString = win.SearchString;
					// strip off front of filename that is the executing path (if it's there)
					string filename = Path_Relative_To_Run_Directory(win.SelectedFileName);
					Open_New_Source_View(filename);
					Current_Source_View.GrabFocus();
				}
			}
			else
			{
				MessageBox.Show("No .lua files were found with Smart Open!", "Error");
			}
		}

		/// <summary>
		/// Adds trackers to a tree level, grouping scripts of the same source file. A tracker whose
		/// file already has a FILE node goes under it. With make_collections, a SCRIPT node already
		/// showing the same non-null file is moved under a new FILE node with the new one beside
		/// it. Otherwise a "name (id)" node is added and its subordinates are added beneath it.
		/// Example: scripts 3 and 5 of a.lua become file node "a" holding "a.lua (3)" and "a.lua
		/// (5)".
		/// </summary>
		private void Add_Scripts_To_Tree(TreeNodeCollection tree_nodes, System.Collections.ArrayList script_list, bool make_collections)
		{
			for (int i = 0; i < script_list.Count; ++i)
			{

				LuaScriptTrackerClass tracker = (LuaScriptTrackerClass)(script_list[i]);
				int j;
				// Each matching branch breaks out early, so j < Count afterwards means the tracker
				// was already placed.
				for (j = 0; j < tree_nodes.Count; ++j)
				{
					FileListTag FileTag = (FileListTag)(tree_nodes[j].Tag);
					// Same-file tests compare object references, which works because
					// SourceFileManager hands out file objects.
					if ((FileTag.EntryType == ENTRY_TYPE_FILE) && ((object)FileTag.SourceFile == (object)tracker.SourceFile))
					{
						// there already is a collection of scripts with the same file - add this
						// to the sub-scripts of that script
						var SubArrayList = new System.Collections.ArrayList();
						SubArrayList.Add(tracker);
						Add_Scripts_To_Tree(tree_nodes[j].Nodes, SubArrayList, false);
						break;
					}
					else if (make_collections && (FileTag.EntryType == ENTRY_TYPE_SCRIPT) && ((object)FileTag.ScriptTracker.SourceFile == (object)tracker.SourceFile) && (tracker.SourceFile != null))
					{
						// this is the second script in this file, make it a file node
						// first disconnect the node from the tree so we can shange it's parent
						System.Windows.Forms.TreeNode node = tree_nodes[j];
						// The node is detached before being re-parented under the new file node.
						node.Remove();
						// make a file tree node
						System.Windows.Forms.TreeNode FileNode = new System.Windows.Forms.TreeNode(Strip_File_Name(tracker.SourceFile.File_Name, true));
						FileNode.Tag = new FileListTag(tracker.SourceFile);
						// now place the original script node under the file node
						FileNode.Nodes.Add(node);
						tree_nodes.Add(FileNode);

						// add this script tracker as a script node
						var SubArrayList = new System.Collections.ArrayList();
						SubArrayList.Add(tracker);
						Add_Scripts_To_Tree(FileNode.Nodes, SubArrayList, false);
						break;

					}
				}
				// No match at this level, so the tracker becomes a new node.
				if (j == tree_nodes.Count)
				{
					// this is a new script/file - add it
					System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode(Format_Script_Name(ref tracker.FileName, tracker.ScriptID));
					node.Tag = new FileListTag(tracker);
					tree_nodes.Add(node);
					// Subordinates are added without grouping, so they always get their own nodes.
					System.Collections.ArrayList SubScripts = tracker.Subordinates;
					if (SubScripts != null)
					{
						Add_Scripts_To_Tree(node.Nodes, SubScripts, false);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the whole tree from LuaScriptList and recomputes icons, with drawing suspended
		/// during the rebuild.
		/// </summary>
		public void Update_File_List_View()
		{
			System.Windows.Forms.TreeNode MatchingNode = null;
			ScriptListTreeView.BeginUpdate();
			ScriptListTreeView.Nodes.Clear();
			Add_Scripts_To_Tree(ScriptListTreeView.Nodes, LuaScriptList, true);
			MatchingNode = null;
			Update_File_List_Images(ScriptListTreeView.Nodes, ref MatchingNode);
			ScriptListTreeView.EndUpdate();
			ScriptListTreeView.Refresh();
		}

		/// <summary>
		/// Sets each node's icon recursively: 3 for file groups, 1 for the break script, 2 for
		/// scripts whose source file is writable, and 0 for read-only or unknown sources. The last
		/// node found for BreakScript is passed out.
		/// </summary>
		private void Update_File_List_Images(TreeNodeCollection nodes, ref System.Windows.Forms.TreeNode matching_node)
		{
			if (nodes != null)
			{
				for (int i = 0; i < nodes.Count; ++i)
				{
					FileListTag FileTag = (FileListTag)(nodes[i].Tag);
				
					if (FileTag.EntryType == ENTRY_TYPE_FILE)
					{
						nodes[i].ImageIndex = 3;
						nodes[i].SelectedImageIndex = 3;
					}
					else if ((object)FileTag.ScriptTracker == (object)BreakScript)
					{
						nodes[i].ImageIndex = 1;
						nodes[i].SelectedImageIndex = 1;
						matching_node = nodes[i];
					}
					else if ((FileTag.ScriptTracker.SourceFile != null) && (FileTag.ScriptTracker.SourceFile.Read_Only == false))
					{
						nodes[i].ImageIndex = 2;
						nodes[i].SelectedImageIndex = 2;
					}
					else
					{
						nodes[i].ImageIndex = 0;
						nodes[i].SelectedImageIndex = 0;
					}
					Update_File_List_Images(nodes[i].Nodes, ref matching_node);
				}
			}
		}

		private void ScriptListTreeView_DoubleClick(object sender, System.EventArgs e)
		{
			if (ScriptListTreeView.SelectedNode != null)
			{
				FileListTag FileTag = (FileListTag)(ScriptListTreeView.SelectedNode.Tag);
				// File-group nodes do nothing on double-click; only script nodes open.
				if (FileTag.EntryType == ENTRY_TYPE_SCRIPT)
				{
					Open_Script(FileTag.ScriptTracker, 0, 2);
				}
			}
		}

		private void GoMenuItem_Click(object sender, System.EventArgs e)
		{
			Go();
		}

		private unsafe void Go()
		{
			// The state becomes CONNECTED (running) before the request is sent, so Go and stepping
			// are disabled until the next break.
			Change_Debugger_State(DEBUGGER_STATE_CONNECTED);
			Display_Status_Icon(STATUS_ICON_TX);
			Module1.Go(Module1.DebuggerHandle, (int)ConnectionID);
		}

		private unsafe void BreakMenuItem_Click(object sender, System.EventArgs e)
		{
			Display_Status_Icon(STATUS_ICON_TX);
			// The state does not change here; it becomes BREAK when the game's suspension reply
			// arrives.
			Module1.Break(Module1.DebuggerHandle, (int)ConnectionID);
		}

		private void StepIntoMenuItem_Click(object sender, System.EventArgs e)
		{
			Step_Into();
		}

		private unsafe void Step_Into()
		{
			// need to tell the main network debugger what to do
			Change_Debugger_State(DEBUGGER_STATE_CONNECTED);
			// Like Go, the state switches to running before the step request is sent.
			Display_Status_Icon(STATUS_ICON_TX);
			Module1.Step_Into(Module1.DebuggerHandle, (int)ConnectionID);
		}

		private void StepOverMenuItem_Click(object sender, System.EventArgs e)
		{
			Step_Over();
		}

		private unsafe void Step_Over()
		{
			// Only acts in the break state, because WndProc can call this at any time from a
			// keyboard menu request.
			if (State == DEBUGGER_STATE_BREAK)
			{
				// need to tell the main network debugger what to do
				Change_Debugger_State(DEBUGGER_STATE_CONNECTED);
				Display_Status_Icon(STATUS_ICON_TX);
				Module1.Step_Over(Module1.DebuggerHandle, (int)ConnectionID);
			}
		}

		private void StepOutMenuItem_Click(object sender, System.EventArgs e)
		{
			Step_Out();
		}

		private unsafe void Step_Out()
		{
			// need to tell the main network debugger what to do
			Change_Debugger_State(DEBUGGER_STATE_CONNECTED);
			Display_Status_Icon(STATUS_ICON_TX);
			Module1.Step_Out(Module1.DebuggerHandle, (int)ConnectionID);
		}

		/// <summary>
		/// Rebuilds the list innermost-first by inserting each frame at the top, because CallStack
		/// holds the innermost frame last. The top row gets icon 1, and the row picked in
		/// CallStackViewItemIndex gets icon 2 unless it is the top one. The right panel is switched
		/// to the call stack.
		/// </summary>
		private void Update_Call_Stack_View()
		{
			CallStackListView.Items.Clear();
			for (int i = 0; i < CallStack.Count; ++i)
			{
				CallStackEntry entry = (CallStackEntry)(CallStack[i]);
				string EntryText;
				string trunc_name = Strip_File_Name(entry.FileName, true);
				
				EntryText = System.String.Format("{0}::{1}()", trunc_name, entry.FunctionName);
				CallStackListView.Items.Insert(0, EntryText);
			}
			if (CallStackListView.Items.Count > 0)
			{
				CallStackListView.Items[0].ImageIndex = 1;
				// A CallStackViewItemIndex of 0 means the top row, which already has its icon.
				int SelectedIndex = CallStackViewItemIndex;
				if ((SelectedIndex != -1) && (SelectedIndex != 0))
				{
					CallStackListView.Items[SelectedIndex].ImageIndex = 2;
				}
			}
			RightTabControl.SelectedTab = CallStackTab;
		}

		private unsafe void CallStackListView_DoubleClick(object sender, System.EventArgs e)
		{
			// Frames can be picked only while the game is stopped.
			if (State == DEBUGGER_STATE_BREAK)
			{
				int item_index = CallStackListView.SelectedIndices[0];
				// Maps a row back to a CallStack index, row 0 being the last entry. Example: with
				// 4 frames, row 0 gives index 3 and row 3 gives index 0.
				item_index = -1 - item_index;
				int entry_index = CallStack.Count + item_index;
				if ((entry_index >= 0) && (entry_index < CallStack.Count))
				{
					CallStackEntry entry = (CallStackEntry)(CallStack[entry_index]);
					LuaScriptTrackerClass script_tracker = Get_Lua_script_tracker(entry.ScriptID);
					LuaScriptTrackerClass sub_script = Find_Tracker_With_Name(script_tracker, entry.FileName);
					if (sub_script != null)
					{
						int marker_type;
						// The break frame's script gets the current-line arrow; any other frame
						// gets the context arrow.
						if ((object)sub_script != (object)BreakScript)
						{
							marker_type = MARKER_CONTEXT;
						}
						else
						{
							marker_type = MARKER_CURRENT_LINE;
						}
						Open_Script(sub_script, entry.LineNumber, marker_type);
						CallStackViewItemIndex = CallStackListView.SelectedIndices[0];
						CurrentContext = sub_script;
						CurrentContextLine = entry.LineNumber;

						Display_Status_Icon(STATUS_ICON_TX);
						// Asks the game for that frame's variables; the replies arrive through
						// Dump_Var_Response.
						Module1.Get_Script_Variables(Module1.DebuggerHandle, (int)ConnectionID, sub_script.ScriptID, entry_index);
						Update_Variables_View();
						Update_Call_Stack_View();
					}
				}
			}
		}

		private void Form1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Tab:
				{
					// KeyPreview is on, so the form sees these keys before the focused control.
					// Ctrl+Tab selects the next tab and wraps from the last to the first.
					if (e.Modifiers == System.Windows.Forms.Keys.Control)
					{
						int index = SourceTabControl.SelectedIndex + 1;
						if (index >= SourceTabControl.Controls.Count)
						{
							index = 0;
						}
						SourceTabControl.SelectedIndex = index;
						Current_Source_View.GrabFocus();
						e.Handled = true;
					}
					break;
				}
				case Keys.M:
				{
					// Ctrl+M is a second shortcut for Find in Files besides Ctrl+Shift+F.
					if (e.Modifiers == System.Windows.Forms.Keys.Control)
					{
						Open_Find_In_Files_Dialog();
						e.Handled = true;
					}
					break;
				}
			}
		}

		public int Get_New_Table_ID()
		{
			// Post-increment: the first id is 0, and each call returns a new one.
			int id = CurrentTableID++;
			return id;
		}

		public void Add_Table_Browser(TableBrowser new_browser)
		{
			TableBrowserList.Add(new_browser);
		}

		public void TableBrowserClosed(TableBrowser table_browser)
		{
			TableBrowserList.Remove(table_browser);
		}

		private void Form1_Activated(object sender, System.EventArgs e)
		{
			System.Windows.Forms.TreeNode MatchingNode = null;

			// The flag is set for the whole loop, because the dialogs below re-activate the form
			// when they close.
			if (ResolvingActivation == false)
			{
				ResolvingActivation = true;
				bool bNoToAll = false;
				// For each file changed outside the editor: Yes reloads it, No clears its flag,
				// Yes to all reloads it and every later file without asking, and No to all stops
				// processing the rest.
				var modified_list = SourceFileManager.Check_For_Externally_Modified_Files();
				for (int i = 0; i < modified_list.Count; ++i)
				{
					SourceFileClass src = (SourceFileClass)modified_list[i];
					if (bNoToAll == false)
					{
						YesToAllDialog dlg = new YesToAllDialog(System.String.Format("File {0} was modified outside of the LuaDebugger, would you like to reload it?", src.File_Name), "Reload File?");

						DialogResult res = dlg.ShowDialog();
						// bNoToAll holds the dialog's YesToAll answer; once true, later files skip
						// the prompt.
						bNoToAll = dlg.YesToAll;
						if (dlg.NoToAll)
						{
							break;
						}
						// A plain No clears the file's modified-outside flag so it is not offered
						// again.
						if ((bNoToAll == false) && (res != DialogResult.Yes))
						{
							src.Reset_Modified_Outside_Editor();
							continue;
						}
					}
			
					// After a successful reload, every tab showing that file gets the new text.
					if (src.Load())
					{
						// reset text in tab
						for (int j = 0; j < SourceTabControl.Controls.Count; ++j)
						{
							TabPage tab_page = (TabPage)(SourceTabControl.Controls[j]);
							SourceViewTag tag = (SourceViewTag)(tab_page.Tag);
							Scintilla.ScintillaControl sv = (Scintilla.ScintillaControl)(tab_page.Controls[0]);

							if ((object)tag.SourceFile == (object)src)
							{
								sv.Text = src.Source_Text;
								sv.Refresh();
							}
						}
					}
				}
				// Icons are refreshed because a reload can change a file's read-only state.
				Update_File_List_Images(ScriptListTreeView.Nodes, ref MatchingNode);
				ResolvingActivation = false;
			}
		}

		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Tries to close every tab, prompting for unsaved changes; a Cancel leaves a tab open
			// and cancels closing the form.
			if (Current_Source_View != null)
			{
				while (Close_Source_View(SourceTabControl.SelectedTab))
				{
					if (Current_Source_View == null)
					{
						break;
					}
				}
				if (Current_Source_View != null)
				{
					e.Cancel = true;
					return;
				}
			}

			// The timer is stopped before the network debugger is torn down, so no tick runs
			// during or after the teardown.
			DebuggerServiceTimer.Enabled = false;
			Do_Disconnect();
			// The toolbar toggles are copied into the preferences before they are saved.
			Preferences.TimeoutPollingEnabled = TimeoutPollingToolBarButton.Pushed;
			Preferences.StepIntoCode = StepIntoCodeToolBarButton.Pushed;
			Preferences.Save("LuaDebuggerNETPrefs.xml");
		}

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags=System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref Message m)
		{
			// The keyboard menu request runs Step_Over instead of opening the menu, and the
			// message is not passed on; every other message goes to the base handler.
			if ((m.Msg == WM_SYSCOMMAND) && ((int)(System.IntPtr)m.WParam == SC_KEYMENU))
			{
				// ALT key - check for shortcuts
				Step_Over();
			}
			else
			{
				base.WndProc (ref m);
			}
		}

		private void BreakpointMenu_Popup(object sender, System.EventArgs e)
		{
			// Breakpoints can be toggled only with an editor open, and Delete All only when there
			// is something to delete.
			ToggleBreakpointMenuItem.Enabled = (Current_Source_View != null);
			ToggleGlobalBreakpointMenuItem.Enabled = (Current_Source_View != null);
			DeleteAllBreakpointsMenuItem.Enabled = (BreakpointViewEntries.Count != 0);
		}

		private void ToggleBreakpointMenuItem_Click(object sender, System.EventArgs e)
		{
			Toggle_Breakpoint(false);
		}

		private void ToggleGlobalBreakpointMenuItem_Click(object sender, System.EventArgs e)
		{
			Toggle_Breakpoint(true);
		}

		/// <summary>
		/// Sets or removes a breakpoint at the caret's line, moved onto a valid line. Local
		/// breakpoints need a tab linked to a running script; global ones work in any tab. Existing
		/// breakpoints at the valid line are removed instead. A new global breakpoint also attaches
		/// every unattached running script of that file.
		/// </summary>
		private unsafe void Toggle_Breakpoint(bool global)
		{
			if ((Current_Script == null) && !global)
			{
				MessageBox.Show("This edit window is not attached to an executing script in the game. You may only set global breakpoints.", "Error...");
				return;
			}

			// The tab is unloaded and re-parsed first, so valid lines reflect the current text.
			Unload_Source_View(SourceTabControl.SelectedTab);

			int line = Current_Source_View.LineFromPosition(Current_Source_View.CurrentPos);
			int valid_line = Current_Source_File.Get_Valid_Breakpoint_Line(line + 1);
			// -1 means the parse data offers no valid line, for example after syntax errors.
			if (valid_line == -1)
			{
				MessageBox.Show("Couldn't find a valid place to put a breakpoint! You must first fix the syntax errors in the file and re-parse it.", "Error...");
			}
			else
			{
				line = valid_line - 1;
				BreakpointClass breakpoint;

				// check to see if this exists, if it does, remove it
				int marker_type;
				// Global breakpoints are looked up on the source file, local ones on the tab's
				// tracker.
				if (global)
				{
					marker_type = MARKER_GLOBAL_BREAKPOINT;
					breakpoint = Current_Source_File.Get_Global_Breakpoint(valid_line);
				}
				else
				{
					marker_type = MARKER_BREAKPOINT;
					breakpoint = Current_Script.Get_Breakpoint(valid_line);
				}
				if (breakpoint == null)
				{
					Current_Source_View.MarkerAdd(line, marker_type);
					BreakpointClass new_breakpoint;
					if (global)
					{
						new_breakpoint = new BreakpointClass(Current_Source_File, valid_line, (int)ConnectionID);
					}
					else
					{
						new_breakpoint = new BreakpointClass(Current_Script, valid_line, (int)ConnectionID);
					}
					BreakpointViewEntries.Add(new_breakpoint);

					if (global)
					{
						// Every running script of this file not yet attached is attached, so the
						// game stops there.
						for (int i = 0; i < LuaScriptList.Count; ++i)
						{
							Display_Status_Icon(STATUS_ICON_TX);
							LuaScriptTrackerClass tracker = (LuaScriptTrackerClass)(LuaScriptList[i]);
							if (((object)tracker.SourceFile == (object)Current_Source_File) && !tracker.Attached)
							{
								// we need to attach to this script
								Module1.Attach_Tracker(Module1.DebuggerHandle, (int)ConnectionID, tracker.ScriptID);
							}
						}
						Current_Source_File.Add_Global_Breakpoint(new_breakpoint);
					}
					else
					{
						Current_Script.Add_Breakpoint(new_breakpoint);
					}
				}
				else
				{
					// remove the break-point marker in Scintilla and in the breakpoint views
					Current_Source_View.MarkerDelete(line, marker_type);
					// Removed from the view list, then from its owner (the file or the script).
					BreakpointViewEntries.Remove(breakpoint);
					if (global)
					{
						Current_Source_File.Remove_Global_Breakpoint(breakpoint);
					}
					else
					{
						Current_Script.Remove_Breakpoint(breakpoint);
					}
				}
				// The list view is rebuilt in both branches so it stays aligned with
				// BreakpointViewEntries.
				Update_Breakpoints_View();
			}
		}

		private void VariableViewPastePopUpMenuItem_Click(object sender, System.EventArgs e)
		{
			Do_Variables_View_Paste();
		}

		private void Do_Variables_View_Paste()
		{
			// Adds clipboard text as a new watch. With n watches, the text goes into the
			// placeholder row n, the watch's value is requested, and a new placeholder is appended
			// at row n + 1.
			if (Clipboard.GetDataObject() != null)
			{
				string the_var = (string)Clipboard.GetDataObject().GetData(DataFormats.StringFormat);
				if (the_var != null)
				{
					VariablesList.Add(new WatchVariable(the_var));
					VariablesListView.Items[VariablesList.Count - 1].Text = the_var;

					Update_Variable_List_View_Item(VariablesList.Count - 1);
					VariablesListView.Items.Add("- gcnew -");
				}
			}
		}

		private void VariableViewPopUpBrowseTableMenuItem_Click(object sender, System.EventArgs e)
		{
			// Uses the first selected row; with no selection the index lookup throws.
			int index = VariablesListView.SelectedIndices[0];
			Browse_Variable_Index(index);
		}


		private void Browse_Variable_Index(int index)
		{
			// Indices outside the watch list, such as the placeholder row, do nothing.
			if ((index >= 0) && (index < VariablesList.Count))
			{
				WatchVariable watch = (WatchVariable)(VariablesList[index]);
				// The type comes from the last value reply for this watch, so a watch must have
				// been evaluated as a table first.
				if (watch.Type != LUA_TTABLE)
				{
					MessageBox.Show(System.String.Format("Variable '{0}' does not have TABLE as its type", watch.Name), "Error...");
					return;
				}
				TableBrowser browser;
				browser = new TableBrowser(this);
				Add_Table_Browser(browser);
				browser.StartPosition = FormStartPosition.Manual;
				browser.Location = new System.Drawing.Point(this.Location.X + 200, this.Location.Y + 200);
				// A new table id routes Dump_Table_Response back to this browser; the script id
				// comes from the selected tab's tracker.
				browser.TableID = Get_New_Table_ID();
				browser.ConnectionID = (int)ConnectionID;
				browser.ScriptID = Current_Script.ScriptID;
				browser.TableVariable = watch.Name;
				browser.Descenders = new System.Collections.ArrayList();
				browser.Show();
				browser.Update();
			}

		}

		private void VariablesListView_DoubleClick(object sender, System.EventArgs e)
		{
			int index = VariablesListView.SelectedIndices[0];
			Browse_Variable_Index(index);
		}

		private void VariablesListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Delete removes the selected watches. They are first nulled and then compacted, so
			// the selected indices stay valid while marking; the rows are then rebuilt with a
			// fresh placeholder and all values are requested again.
			if (e.KeyCode == Keys.Delete)
			{
				e.Handled = true;
				for (int i = 0; i < VariablesListView.SelectedIndices.Count; ++i)
				{
					int index = VariablesListView.SelectedIndices[i];
					if (index < VariablesList.Count)
					{
						VariablesList[index] = null;
					}
				}
				for (int i = 0; i < VariablesList.Count; )
				{
					if (VariablesList[i] == null)
					{
						VariablesList.RemoveAt(i);
					}
					else
					{
						++i;
					}
				}

				VariablesListView.Items.Clear();
				for (int i = 0; i < VariablesList.Count; ++i)
				{
					WatchVariable watch = (WatchVariable)(VariablesList[i]);
					VariablesListView.Items.Add(watch.Name);
				}
				VariablesListView.Items.Add("- gcnew -");

				Update_Variables_View();
				return;
			}

			// Enter browses the first selected watch as a table.
			if (e.KeyCode == Keys.Return)
			{
				if (VariablesListView.SelectedIndices.Count > 0)
				{
					int index = VariablesListView.SelectedIndices[0];
					Browse_Variable_Index(index);
				}
			}

			// F2 edits the label in place; index == VariablesList.Count is the placeholder row.
			if (e.KeyCode == Keys.F2)
			{
				int index = VariablesListView.SelectedIndices[0];
				if (index <= VariablesList.Count)
				{
					VariablesListView.Items[index].BeginEdit();
					return;
				}
			}

			// Do we have an alphanumeric here? Let's edit it
			if (((int)(e.KeyCode) >= (int)Keys.A) && ((int)e.KeyCode <= (int)Keys.Z))
			{
				// A letter key opens a small edit window seeded with that letter, placed over the
				// selected row.
				if (VariablesListView.SelectedIndices.Count > 0)
				{
					int index = VariablesListView.SelectedIndices[0];
					if (index <= VariablesList.Count)
					{
						// launch edit window behavior, set edit window location to where the item is located
						InstantListViewEditWindow win = new InstantListViewEditWindow();
						string str = System.Convert.ToString(System.Convert.ToChar(e.KeyValue));
						// if caps lock is on, we want to see it
						// hack: since we are using KeyDown, our client needs a handler to convert
						// the incomming to lower case (see InstantListViewEditWindow)
						if (ModifierKeys != Keys.Shift)
						{
							str = str.ToLower();
						}
						win.AppendText(str);
						// Screen position: the row's offset is summed with the list, tab page, tab
						// control and form positions, then moved 4 pixels right and 48 down.
						int xOffset = VariablesListView.Location.X + VariablesListView.SelectedItems[0].Bounds.Location.X + VariablesTab.Location.X + OutputTabControl.Location.X + 
							this.Location.X;
						int xLocCalc = 4 + xOffset;

						// compute y to match the LHS of the variable list
						int yOffset = VariablesListView.Location.Y + VariablesListView.SelectedItems[0].Bounds.Location.Y + VariablesTab.Location.Y + OutputTabControl.Location.Y + 
							this.Location.Y;
						int yLocCalc = 48 + yOffset;
						win.Location = new System.Drawing.Point(xLocCalc, yLocCalc);

						if (win.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							// Editing the placeholder row turns it into a watch and adds a new
							// placeholder and a list entry, so indices stay aligned.
							if (index == VariablesListView.Items.Count - 1)
							{
								// add another gcnew entry
								VariablesListView.Items.Add("- gcnew -");
								VariablesList.Add(new WatchVariable("gcnew entry"));
							}
							// The row text and the watch name are set together, then the new
							// name's value is requested.
							VariablesListView.Items[index].Text = win.EditText;
							((WatchVariable)(VariablesList[index])).Name = win.EditText;
							Update_Variable_List_View_Item(index);
						}
					}
				}
			}
		}

		private void VariablesListView_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			// Null or empty labels mean the edit was cancelled or cleared, and are ignored.
			if ((e.Label != null) && !e.Label.Equals(""))
			{
				// Only the literal text "-gcnew-" is rejected here.
				if (e.Label.Equals("-gcnew-") == false)
				{
					int EntryIndex = VariablesListView.Items.Count - 1;
					// Renaming the last row (the placeholder) adds a new placeholder and watch
					// first, so VariablesList[e.Item] exists.
					if (e.Item == EntryIndex)
					{
						// add another gcnew entry
						VariablesListView.Items.Add("- gcnew -");
						VariablesList.Add(new WatchVariable("gcnew entry"));
					}
					((WatchVariable)(VariablesList[e.Item])).Name = e.Label;
					Update_Variable_List_View_Item(e.Item);
				}
			}
		}

		private void Update_Variables_View()
		{
			// Refreshes each watch row by index; rows beyond VariablesList, such as the
			// placeholder, are skipped.
			for (int i = 0; i < VariablesList.Count; ++i)
			{
				Update_Variable_List_View_Item(i);
			}
		}

		private void VariablesListView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// A dropped string becomes a new watch, handled the same way as a paste.
			string the_var = (string)e.Data.GetData(DataFormats.StringFormat);
			if (the_var != null)
			{
				VariablesList.Add(new WatchVariable(the_var));
				VariablesListView.Items[VariablesList.Count - 1].Text = the_var;
				Update_Variable_List_View_Item(VariablesList.Count - 1);
				VariablesListView.Items.Add("- gcnew -");
			}
		}

		private void VariablesListView_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only text can be dropped, as a copy.
			if (e.Data.GetDataPresent(DataFormats.StringFormat)) 
			{
				e.Effect = DragDropEffects.Copy;
			} 
			else 
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Decides whether the selected file may be edited. With no file, false. A read-only file
		/// not previously declined asks once to open it for edit through source control: failure
		/// returns false; success clears Read_Only and refreshes icons. Declining sets
		/// RefusedCheckOut, so the question is not asked again, and still returns true.
		/// </summary>
		private bool OK_To_Edit()
		{
			System.Windows.Forms.TreeNode MatchingNode = null;
			if (Current_Source_File == null)
			{
				return false;
			}
			if ((Current_Source_File.Read_Only) && (Current_Source_File.RefusedCheckOut == false))
			{
				if (MessageBox.Show("This file is Read Only, do you want to Open For Edit (from Perforce)?", "Source Control",
							MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					Module1.Source_Control_Edit_File(Current_Source_File.File_Name);
					// Here a true result from Source_Control_Check_For_Success is treated as
					// failure.
					bool Failed = Module1.Source_Control_Check_For_Success(Current_Source_File.File_Name);

					if (Failed == true)
					{
						MessageBox.Show("Open For Edit operation Failed!", "Error...");
						return false;
					}
					Current_Source_File.Read_Only = false;
					Update_File_List_Images(ScriptListTreeView.Nodes, ref MatchingNode);
				}
				else
				{
					Current_Source_File.RefusedCheckOut = true;
				}
				Current_Source_View.GrabFocus();
				return true;
			}
			return true;
		}

		private void Mark_Current_Modified()
		{
			// Only the first change sets the flag and renames tabs, so later keystrokes skip the
			// tab update.
			if ((Current_Source_File != null) && (Current_Source_File.Is_Modified == false))
			{
				Current_Source_File.Is_Modified = true;
				Update_Source_Tab_Names();
			}
		}

		private void SourceScintillaControl_Key(Scintilla.ScintillaControl pSender, int ch, int modifiers)
		{
			// Codes 33 to 40 never count. Codes 32 to 126, 189, 8 (backspace) and 13 (carriage
			// return) count as edits: they check editability and mark the file modified.
			if (!((ch >= 33) && (ch <= 40)) && 
					(((ch >= 32) && (ch <= 126)) || 
					(ch == 189) || 
					(ch == 8) || 
					(ch == 13)))
			{
				if (OK_To_Edit())
				{
					Mark_Current_Modified();
				}
			}
		}

		private void SourceScintillaControl_CharAdded(Scintilla.ScintillaControl pSender, int ch) 
		{
			// On a carriage return, the new line copies the previous line's indentation as tabs.
			// Example: a previous line indented 6 columns, with tab width 3, gives two Tab()
			// calls.
			if (ch == 13)
			{
				int lineNum = Current_Source_View.LineFromPosition(Current_Source_View.CurrentPos);
				int indentation = Current_Source_View.GetLineIndentation(lineNum - 1) / 3;
				// The do-while runs only for a positive count, so it never wraps the unsigned
				// counter.
				if (indentation > 0)
				{
					uint count = (uint)indentation;
					do
					{
						Current_Source_View.Tab();
					}
					while (--count != 0);
				}
			}
		}
    private void SourceScintillaControl_Modified(
        Scintilla.ScintillaControl pSender, 
        int position, 
        int modification_type, 
        string text, 
        int length, 
        int lines_added, 
        int line, 
        int fold_level_now, 
        int fold_level_prev)
    {
			// Keeps breakpoint ModifiedLine values in step with edits in the selected editor; the
			// game's Line values change only later in Unload_Source_View. line is recomputed as
			// the 1-based line of the change.
			if (Current_Source_View != null)
			{
				line = Current_Source_View.LineFromPosition(position) + 1;
				if (lines_added > 0)
				{
					// added lines, need to push down break-points
					SourceFileClass SourceFile = Current_Source_File;
					LuaScriptTrackerClass ScriptTracker = Current_Script;
					bool HitBreakPoint = false;
					if ((SourceFile != null) && (SourceFile.Breakpoint_Count > 0))
					{
						for (int i = 0; i < Current_Source_File.Breakpoint_Count; ++i)
						{
							BreakpointClass bp = SourceFile[i];
							HitBreakPoint = false;
							// For a breakpoint on the changed line, the text from the line start
							// up to just before the change is scanned. When the scan sets
							// HitBreakPoint the breakpoint is skipped and keeps its line;
							// otherwise its marker moves down by lines_added.
							if (bp.ModifiedLine == line)
							{
								// I don't know why I have to do this, but I do to avoid this pitching breakpoints at line 1 as you type on
								// an empty line 0
								int lineStart = Current_Source_View.PositionFromLine(line-1);
								int lineEnd = position - 1;
								for (int j = lineStart; (j < lineEnd); ++j)
								{
									if ((Current_Source_View.CharAt(j) != ' ') || (Current_Source_View.CharAt(j) != '\t'))
									{
										HitBreakPoint = true;
									}
								}
								if (HitBreakPoint)
								{
									continue;
								}

								Current_Source_View.MarkerDelete(line - 1, MARKER_GLOBAL_BREAKPOINT);
								Current_Source_View.MarkerAdd((line + lines_added) - 1, MARKER_GLOBAL_BREAKPOINT);
							}
							int BreakLine = bp.ModifiedLine;
							if (BreakLine >= line)
							{
								bp.ModifiedLine = BreakLine + lines_added;
							}
						}
					}
					// Local breakpoints of the tab's tracker get the same treatment with the local
					// marker.
					if ((ScriptTracker != null) && (ScriptTracker.Breakpoints.Count > 0))
					{
						for (int i = 0; i < ScriptTracker.Breakpoints.Count; ++i)
						{
							BreakpointClass bp = (BreakpointClass)ScriptTracker.Breakpoints[i];
							if (bp.ModifiedLine == line)
							{
								int lineStart = Current_Source_View.PositionFromLine(line-1);
								int lineEnd = position - 1;
								for (int j = lineStart; (j < lineEnd); ++j)
								{
									if ((Current_Source_View.CharAt(j) != ' ') || (Current_Source_View.CharAt(j) != '\t'))
									{
										HitBreakPoint = true;
									}
								}
								if (HitBreakPoint)
								{
									continue;
								}
								Current_Source_View.MarkerDelete(line - 1, MARKER_BREAKPOINT);
								Current_Source_View.MarkerAdd((line + lines_added) - 1, MARKER_BREAKPOINT);
							}
							else if (HitBreakPoint)
							{
								continue;
							}
							int BreakLine = bp.ModifiedLine;
							if (BreakLine >= line)
							{
								bp.ModifiedLine = BreakLine + lines_added;
							}
						}
					}
				}
				else if ((lines_added < 0) || ((modification_type & 0x00000002) != 0))
				{
					// deleted lines, dirty, bpoints go away
					SourceFileClass SourceFile = Current_Source_File;
					LuaScriptTrackerClass ScriptTracker = Current_Script;
					// This branch runs for removed lines or when bit 0x2 is set in
					// modification_type; DeltaLines is the number of lines removed and is 0 for a
					// change within one line.
					int DeltaLines = 0 - lines_added;
					if ((SourceFile != null) && (SourceFile.Breakpoint_Count > 0))
					{
						// The breakpoints are copied into a separate list first, because
						// Remove_Global_Breakpoint changes the collection being walked.
						System.Collections.Generic.LinkedList<BreakpointClass> iterator_temp_list = new System.Collections.Generic.LinkedList<BreakpointClass>();
						for (int i = 0; i < SourceFile.Breakpoint_Count; ++i)
						{
							iterator_temp_list.AddLast(SourceFile[i]);
						}

						// removing global break-points that AREN'T on the modified line.
						// we still need to check if the break-point happens to be on a blank
						// line, in which case, we can still just adjust it.
						System.Collections.Generic.LinkedList<BreakpointClass>.Enumerator global_iter = iterator_temp_list.GetEnumerator();
						while (global_iter.MoveNext())
						{
							BreakpointClass breakpoint = global_iter.Current;
							bool HitBreakPoint = false;

							// With no lines removed, a breakpoint is skipped when the changed line
							// still holds non-whitespace; otherwise it reaches the range check,
							// where a zero-length range changes nothing.
							if (DeltaLines == 0)
							{
								// test for changes on just the current line
								int lineStart = Current_Source_View.PositionFromLine(line-1);
								int lineEnd = Current_Source_View.PositionFromLine(line);
								for (int j = lineStart; j < lineEnd; ++j)
								{
									int c = Current_Source_View.CharAt(j);
									if ((c != '\t') && (c != ' ') && (c != '\n') && (c != '\r'))
									{
										HitBreakPoint = true;
									}
								}
								if (HitBreakPoint)
								{
									continue;
								}
							}
							else if (breakpoint.ModifiedLine == line)
							{
								// test for changes between line and caret
								int lineStart = Current_Source_View.PositionFromLine(line - 1);
								int lineEnd = position;
								for (int j = lineStart; j < lineEnd; ++j)
								{
									int c = Current_Source_View.CharAt(j);
									if ((c != '\t') && (c != ' ') && (c != '\n') && (c != '\r'))
									{
										HitBreakPoint = true;
									}
								}
								if (HitBreakPoint)
								{
									continue;
								}
							}

							int BreakLine = breakpoint.ModifiedLine;
							// if this break-point is inside or after the deleted range - bye bye
							if (BreakLine >= line)
							{
								if (BreakLine < (DeltaLines + line))
								{
									SourceFile.Remove_Global_Breakpoint(breakpoint);
									Current_Source_View.MarkerDelete(breakpoint.ModifiedLine - 1, MARKER_GLOBAL_BREAKPOINT);
									BreakpointViewEntries.Remove(breakpoint);
								}
								else
								{
									breakpoint.ModifiedLine = BreakLine - DeltaLines;
								}
							}
						}
					}
					// Local breakpoints follow the same rules through the tab's tracker.
					if ((ScriptTracker != null) && (ScriptTracker.Breakpoints.Count > 0))
					{
						System.Collections.Generic.LinkedList<BreakpointClass> iterator_temp_list = new System.Collections.Generic.LinkedList<BreakpointClass>();
						for (int i = 0; i < ScriptTracker.Breakpoints.Count; ++i)
						{
							iterator_temp_list.AddLast((BreakpointClass)ScriptTracker.Breakpoints[i]);
						}

						// removing break-points that AREN'T on the modified line.
						// we still need to check if the break-point happens to be on a blank
						// line, in which case, we can still just adjust it.
						System.Collections.Generic.LinkedList<BreakpointClass>.Enumerator local_iter = iterator_temp_list.GetEnumerator();
						while (local_iter.MoveNext())
						{
							BreakpointClass breakpoint = local_iter.Current;
							bool HitBreakPoint = false;
							if (DeltaLines == 0)
							{
								// test for changes on just the current line
								int lineStart = Current_Source_View.PositionFromLine(line-1);
								int lineEnd = Current_Source_View.PositionFromLine(line);
								for (int j = lineStart; j < lineEnd; ++j)
								{
									int c = Current_Source_View.CharAt(j);
									if ((c != '\t') && (c != ' ') && (c != '\n') && (c != '\r'))
									{
										HitBreakPoint = true;
									}
								}
								if (HitBreakPoint)
								{
									continue;
								}
							}
							else if (breakpoint.ModifiedLine == line)
							{
								// test for changes between line and caret
								int lineStart = Current_Source_View.PositionFromLine(line-1);
								int lineEnd = position;
								for (int j = lineStart; j < lineEnd; ++j)
								{
									int c = Current_Source_View.CharAt(j);
									if ((c != '\t') && (c != ' ') && (c != '\n') && (c != '\r'))
									{
										HitBreakPoint = true;
									}
								}
								if (HitBreakPoint)
								{
									continue;
								}
							}

							int BreakLine = breakpoint.ModifiedLine;
							// if this break-point is inside or after the deleted range - bye bye
							if (BreakLine >= line)
							{
								if (BreakLine < (DeltaLines + line))
								{
									ScriptTracker.Remove_Breakpoint(breakpoint);
									Current_Source_View.MarkerDelete(breakpoint.ModifiedLine - 1, MARKER_BREAKPOINT);
									BreakpointViewEntries.Remove(breakpoint);
								}
								else
								{
									breakpoint.ModifiedLine = BreakLine - DeltaLines;
								}
							}
						}
					}
				}
			}
		}

		private void LuaConsoleTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// don't allow text entry before the prompt
			if (LuaConsoleTextBox.SelectionStart < CommandTextPos)
			{
        // Typing before the prompt is blocked, so earlier output and commands cannot be edited.
        e.Handled = true;
      }
			else
			{
				// These control characters are suppressed here because LuaConsoleTextBox_KeyDown
				// handles Enter and Escape, and Cut/Copy/Paste go through the menu handlers that
				// respect the prompt.
				switch (e.KeyChar)
				{
					// copy, return, paste, cut, escape
					case (char)(0x03):
					case (char)(0x0d):
					case (char)(0x16):
					case (char)(0x18):
					case (char)(0x1b):
					{
						e.Handled = true;
						break;
					}
					// backspace
					case (char)(0x08):
					{
						// Backspace at the prompt would delete the prompt's last character, so it
						// is blocked.
						if (LuaConsoleTextBox.SelectionStart <= CommandTextPos)
						{
							e.Handled = true;
						}
						break;
					}
				}
			}
		}

		private unsafe void LuaConsoleTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// first, make sure we are in a halted state
			switch (State)
			{
				// Console commands need a connection and a tab linked to a running script;
				// otherwise every key press shows an error.
				case DEBUGGER_STATE_CONNECTED:
				case DEBUGGER_STATE_BREAK:
				{
					if (Current_Script == null)
					{
						MessageBox.Show("You must be viewing an executing script before issuing lua console commands.", "Error...");
					}
					else
					{
						// Enter sends the text after the prompt, Escape clears it, and Up/Down
						// recall history.
						switch (e.KeyCode)
						{
							// send the command
							case Keys.Enter:
							{
								Display_Status_Icon(STATUS_ICON_TX);
								// strip the entered text and store in it the history buffer
								string command = "";
								// Everything after CommandTextPos is the command; an empty line is
								// still sent.
								if (CommandTextPos < LuaConsoleTextBox.Text.Length)
								{
									int start = CommandTextPos;
									command = LuaConsoleTextBox.Text.Substring(start, (LuaConsoleTextBox.Text.Length - start));
								}
								// The command plus "\r" is copied to native memory as ANSI text,
								// sent with the tab's script id, and freed right after the call.
								IntPtr ip = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(command + "\r");
								sbyte* msg = (sbyte*)(ip.ToPointer());
								Module1.Issue_Command(Module1.DebuggerHandle, (int)ConnectionID, Current_Script.ScriptID, msg);
								IntPtr ptr1 = new System.IntPtr((void*)msg);
								System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr1);
								// A recalled command sent unchanged is not added again; empty
								// commands are never stored.
								int SelectedIndex = SelectedIssuedCommand;
								// don't trash the history with dups
								if ((SelectedIndex == -1) || !command.Equals(IssuedCommandList[SelectedIndex]))
								{
									if (command.Length > 0)
									{
										IssuedCommandList.Add(command);
									}
								}
								SelectedIssuedCommand = -1;
								// The prompt moves to the end, so the reply in
								// Execute_Text_Response appends after the sent text.
								CommandTextPos = LuaConsoleTextBox.Text.Length;
								e.Handled = true;
								break;
							}
							// clear the command line
							case Keys.Escape:
							{
								// Escape removes the typed command and ends history browsing.
								int suffix_pos = CommandTextPos;
								int suffix_length = LuaConsoleTextBox.Text.Length - suffix_pos;
								LuaConsoleTextBox.Text = LuaConsoleTextBox.Text.Remove(suffix_pos, suffix_length);
								LuaConsoleTextBox.Select(LuaConsoleTextBox.Text.Length, 0);
								SelectedIssuedCommand = -1;
								e.Handled = true;
								break;
							}
							// history access
							case Keys.Up:
							{
								// First Up with three stored commands starts at 3, so it shows
								// index 2; later presses go to 1 and 0 and stop there.
								if (SelectedIssuedCommand == -1)
								{
									if (IssuedCommandList.Count > 0)
									{
										SelectedIssuedCommand = IssuedCommandList.Count;
									}
								}
								int SelectedIndex = SelectedIssuedCommand;
								if (SelectedIndex > 0)
								{
									SelectedIssuedCommand = SelectedIndex - 1;
									int suffix_pos = CommandTextPos;
									int suffix_length = LuaConsoleTextBox.Text.Length - suffix_pos;
									LuaConsoleTextBox.Text = LuaConsoleTextBox.Text.Remove(suffix_pos, suffix_length);
									LuaConsoleTextBox.AppendText(IssuedCommandList[SelectedIssuedCommand]);
								}
								e.Handled = true;
								break;
							}
							// history access
							case Keys.Down:
							{
								// First Down starts at index 0 and moves to 1 if there are at
								// least two commands, so it shows index 1; it stops at the last
								// entry.
								if (SelectedIssuedCommand == -1)
								{
									if (IssuedCommandList.Count > 0)
									{
										SelectedIssuedCommand = 0;
									}
								}
								int SelectedIndex = SelectedIssuedCommand;
								if (SelectedIndex < (IssuedCommandList.Count - 1))
								{
									SelectedIssuedCommand = SelectedIndex + 1;
									int suffix_pos = CommandTextPos;
									int suffix_length = LuaConsoleTextBox.Text.Length - suffix_pos;
									LuaConsoleTextBox.Text = LuaConsoleTextBox.Text.Remove(suffix_pos, suffix_length);
									LuaConsoleTextBox.AppendText(IssuedCommandList[SelectedIssuedCommand]);
								}
								e.Handled = true;
								break;
							}
										
						}
					}
					break;
				}
				// Any key while disconnected or connecting shows this error.
				default:
				{
					MessageBox.Show("You must connect to an executing game before issuing lua console commands.", "Error...");
					break;
				}
			}
		}

		private void LuaConsolePopUpCutMenuItem_Click(object sender, System.EventArgs e)
		{
			// Cut works only when the selection starts at or after the prompt; copy is allowed
			// anywhere.
			if (LuaConsoleTextBox.SelectionStart >= CommandTextPos)
			{
				LuaConsoleTextBox.Cut();
			}
		}

		private void LuaConsolePopUpCopyMenuItem_Click(object sender, System.EventArgs e)
		{
			LuaConsoleTextBox.Copy();
		}

		private void LuaConsolePopUpPasteMenuItem_Click(object sender, System.EventArgs e)
		{
			// Paste needs text on the clipboard and the caret at or after the prompt.
			if ((Clipboard.GetDataObject() != null) && Clipboard.GetDataObject().GetDataPresent(DataFormats.StringFormat))
			{
				if (LuaConsoleTextBox.SelectionStart >= CommandTextPos)
				{
					LuaConsoleTextBox.Paste();
				}
			}
		}

		private void LuaConsolePopUpMenu_Popup(object sender, System.EventArgs e)
		{
			// Paste is enabled for clipboard text, and Cut and Copy only when there is a
			// selection.
			LuaConsolePopUpPasteMenuItem.Enabled = ((Clipboard.GetDataObject() != null) && Clipboard.GetDataObject().GetDataPresent(DataFormats.StringFormat));
			LuaConsolePopUpCopyMenuItem.Enabled = (LuaConsoleTextBox.SelectionLength > 0);
			LuaConsolePopUpCutMenuItem.Enabled = LuaConsolePopUpCopyMenuItem.Enabled;
		}

		private void Update_Breakpoints_View()
		{
			// Rebuilds the breakpoint list in the same order as BreakpointViewEntries; the delete,
			// double-click and current-line code map row index to entry index. Global entries show
			// "file - Line: n" with icon 1, and local ones "file (id) - Line: n" with icon 0.
			BreakpointsListView.BeginUpdate();
			BreakpointsListView.Items.Clear();
			for (int i = 0; i < BreakpointViewEntries.Count; ++i)
			{
				BreakpointClass entry = (BreakpointClass)(BreakpointViewEntries[i]);
				System.Windows.Forms.ListViewItem new_item = new System.Windows.Forms.ListViewItem();
				if (entry.GlobalBreakpoint)
				{
					string FileName = entry.SourceFile.File_Name;
					new_item.Text = System.String.Format("{0} - Line: {1}", Strip_File_Name(FileName, true), entry.Line);
					new_item.ImageIndex = 1;
					// The state image marks the entry at the break location: for globals, the same
					// file as the break script; for locals, the same tracker; the line must also
					// equal BreakLine.
					if ((BreakScript != null) && ((object)entry.SourceFile == (object)BreakScript.SourceFile) && (entry.Line == BreakLine))
					{
						new_item.StateImageIndex = 2;
					}
					else
					{
						new_item.StateImageIndex = -1;
					}
				}
				else
				{
					// Local entries read their file name through the tracker's source file, which
					// must be set.
					LuaScriptTrackerClass ScriptTracker = entry.ScriptTracker;
					string FileName = ScriptTracker.SourceFile.File_Name;
					new_item.Text = System.String.Format("{0} ({1}) - Line: {2}", Strip_File_Name(FileName, true), ScriptTracker.ScriptID, entry.Line);
					new_item.ImageIndex = 0;
					if ((object)entry.ScriptTracker == (object)BreakScript && (entry.Line == BreakLine))
					{
						new_item.StateImageIndex = 2;
					}
					else
					{
						new_item.StateImageIndex = -1;
					}
				}
				BreakpointsListView.Items.Add(new_item);
			}
			BreakpointsListView.EndUpdate();
		}

		private void Update_Breakpoints_Current_Line()
		{
			// Updates only the state images in place, relying on the rows matching
			// BreakpointViewEntries index for index. BreakScript must be non-null, since global
			// entries read its SourceFile.
			for (int i = 0; i < BreakpointViewEntries.Count; ++i)
			{
				BreakpointClass entry = (BreakpointClass)(BreakpointViewEntries[i]);
				if (entry.GlobalBreakpoint)
				{
					if (((object)entry.SourceFile == (object)BreakScript.SourceFile) && (entry.Line == BreakLine))
					{
						BreakpointsListView.Items[i].StateImageIndex = 2;
					}
					else
					{
						BreakpointsListView.Items[i].StateImageIndex = -1;
					}
				}
				else if (((object)entry.ScriptTracker == (object)BreakScript) && (entry.Line == BreakLine))
				{
					BreakpointsListView.Items[i].StateImageIndex = 2;
				}
				else
				{
					BreakpointsListView.Items[i].StateImageIndex = -1;
				}
			}
			BreakpointsListView.Refresh();
		}

		private void BreakpointsListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Deletes the selected breakpoints. Each is removed from its owner and its marker is
			// cleared where visible; its slot is nulled so the selected indices stay valid, and
			// the list is compacted and rebuilt afterwards.
			if (e.KeyCode == Keys.Delete)
			{
				e.Handled = true;
				for (int i = 0; i < BreakpointsListView.SelectedIndices.Count; ++i)
				{
					int index = BreakpointsListView.SelectedIndices[i];
					BreakpointClass breakpoint = (BreakpointClass)(BreakpointViewEntries[index]);
					if (breakpoint.GlobalBreakpoint)
					{
						breakpoint.SourceFile.Remove_Global_Breakpoint(breakpoint);
						// A global marker is cleared only when the selected tab's script runs that
						// file; other tabs redraw global markers when shown.
						if ((Current_Script != null) && ((object)breakpoint.SourceFile == (object)Current_Script.SourceFile))
						{
							Current_Source_View.MarkerDelete(breakpoint.Line - 1, MARKER_GLOBAL_BREAKPOINT);
						}
					}
					else
					{
						breakpoint.ScriptTracker.Remove_Breakpoint(breakpoint);
						// A local marker is cleared in whichever tab shows its tracker, if any.
						Scintilla.ScintillaControl win = Get_Source_View(breakpoint.ScriptTracker);
						if (win != null)
						{
							win.MarkerDelete(breakpoint.Line - 1, MARKER_BREAKPOINT);
						}
					}
					BreakpointViewEntries[index] = null;
				}
				for (int i = 0; i < BreakpointViewEntries.Count; )
				{
					if (BreakpointViewEntries[i] == null)
					{
						BreakpointViewEntries.RemoveAt(i);
					}
					else
					{
						++i;
					}
				}
				Update_Breakpoints_View();
			}
		}

		private void BreakpointsListView_DoubleClick(object sender, System.EventArgs e)
		{
			// Opens the breakpoint's file or script at its line with the current-line arrow.
			int index = BreakpointsListView.SelectedIndices[0];
			if ((index >= 0) && (index < BreakpointViewEntries.Count))
			{
				BreakpointClass breakpoint = (BreakpointClass)(BreakpointViewEntries[index]);
				if (breakpoint.GlobalBreakpoint)
				{
					Open_Script(breakpoint.SourceFile, breakpoint.Line, MARKER_CURRENT_LINE);
				}
				else
				{
					Open_Script(breakpoint.ScriptTracker, breakpoint.Line, MARKER_CURRENT_LINE);
				}
			}
		}

		private void DeleteAllBreakpointsMenuItem_Click(object sender, System.EventArgs e)
		{
			// Every breakpoint is removed from its owner, but markers are cleared only in the
			// selected editor; other tabs redraw global markers when next shown.
			for (int i = 0; i < BreakpointViewEntries.Count; ++i)
			{
				BreakpointClass breakpoint = (BreakpointClass)(BreakpointViewEntries[i]);
				if (breakpoint.GlobalBreakpoint)
				{
					breakpoint.SourceFile.Remove_Global_Breakpoint(breakpoint);
				}
				else
				{
					breakpoint.ScriptTracker.Remove_Breakpoint(breakpoint);
				}
			}
			Current_Source_View.MarkerDeleteAll(MARKER_GLOBAL_BREAKPOINT);
			Current_Source_View.MarkerDeleteAll(MARKER_BREAKPOINT);
			BreakpointViewEntries.Clear();
			Update_Breakpoints_View();
		}

		private bool Close_Source_View(TabPage tab_page)
		{
			// Unloaded first so Is_Modified reflects the editor text.
			Unload_Source_View(tab_page);
			// Cleared so the selection change caused by removing this page does not unload it a
			// second time.
			PreviousSelectedTab = null;
			SourceViewTag tag = (SourceViewTag)tab_page.Tag;
			SourceFileClass src_file = tag.SourceFile;

			// Yes saves the file, No reverts it to its last loaded text, and Cancel keeps the tab
			// and returns false, which stops Do_Close_All and form closing.
			if (src_file.Is_Modified)
			{
				DialogResult result = MessageBox.Show(System.String.Format("{0} has been modified but not saved, save your changes?", src_file.File_Name), 
				 "Save Changes?", MessageBoxButtons.YesNoCancel);
				if (result == DialogResult.Yes)
				{
					src_file = tag.SourceFile;
					src_file.Save(src_file.File_Name);
				}
				else if (result == DialogResult.No)
				{
					tag.SourceFile.Revert_Text();
				}
				else if (result == DialogResult.Cancel)
				{
					return false;
				}
			}

			// Removing the page selects another tab, which runs the selection handler.
			SourceTabControl.Controls.Remove(tab_page);

			// With no tabs left, the logo is shown again.
			if (Current_Source_View == null)
			{
				LogoPictureBox.Visible = true;
			}
			return true;
		}

		/// <summary>
		/// On a tab switch, the old tab's editor text goes into its source file. The new tab's
		/// editor is brought up to date if the file's text differs, for example after a reload or
		/// edits in another tab of the same file. Its arrow and global markers are then redrawn.
		/// </summary>
		private void SourceTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TabPage pPreviousTab = PreviousSelectedTab;
			if (pPreviousTab != null)
			{
				Unload_Source_View(pPreviousTab);
			}
			PreviousSelectedTab = SourceTabControl.SelectedTab;

			if ((Current_Source_View != null) && (Current_Source_File != null))
			{
				// update the text of our new window if the source file has changed
				// that is, if it was reloaded and is being displayed again
				if (!Current_Source_File.Source_Text.Equals(Current_Source_View.Text))
				{
					Current_Source_View.Text = Current_Source_File.Source_Text; 
				}

				// The current-line arrow takes priority over the context arrow when both refer to
				// the tab's tracker.
				Clear_Current_Line_Markers(Current_Source_View);
				// show the current line indicator if it's there
				if (Current_Script == BreakScript)
				{
					Current_Source_View.MarkerAdd(BreakLine - 1, MARKER_CURRENT_LINE);
				}
				else if (Current_Script == CurrentContext)
				{
					Current_Source_View.MarkerAdd(CurrentContextLine - 1, MARKER_CONTEXT);
				}

				// Global markers are rebuilt from the file's list, so breakpoints set in other
				// tabs of the same file appear here.
				Current_Source_View.MarkerDeleteAll(MARKER_GLOBAL_BREAKPOINT);
				// turn on the break-point markers
				for (int i = 0; i < Current_Source_File.Breakpoint_Count; ++i)
				{
					int line = Current_Source_File[i].Line - 1;
					Current_Source_View.MarkerAdd(line, MARKER_GLOBAL_BREAKPOINT);
				}

				Current_Source_View.GrabFocus();
			}
		}

		private void Update_Source_Tab_Names()
		{
			// Each tab is named "file", "file (script id)" when linked to a script, plus " *" when
			// its file has unsaved changes; every tab's tag must have a source file.
			for (int i = 0; i < SourceTabControl.Controls.Count; ++i)
			{
				TabPage page = (TabPage)SourceTabControl.Controls[i];
				SourceViewTag src_win_tag = (SourceViewTag)(page.Tag);
				page.Name = Strip_File_Name(src_win_tag.SourceFile.File_Name, true);

				LuaScriptTrackerClass script_tracker = src_win_tag.ScriptTracker;
				if (script_tracker != null)
				{
					page.Name = System.String.Format("{0} ({1})", page.Name, script_tracker.ScriptID);
				}

				if (src_win_tag.SourceFile.Is_Modified)
				{
					page.Name = page.Name + " *";
				}
				page.Text = page.Name;
			}
		}

		private void SourcePopUpOpenMenuItem_Click(object sender, System.EventArgs e)
		{
			Open_File_With_Dialog();
		}

		private void SourcePopUpSaveMenuItem_Click(object sender, System.EventArgs e)
		{
			Do_Save();
		}

		private void SourcePopUpCloseMenuItem_Click(object sender, System.EventArgs e)
		{
			Do_Close();
		}

		private void SourcePopUpCloseAllMenuItem_Click(object sender, System.EventArgs e)
		{
			Do_Close_All();
		}

		private unsafe void ThreadListView_DoubleClick(object sender, System.EventArgs e)
		{
			// Asks the game to switch threads using the thread stored in the row's Tag.
			int index = ThreadListView.SelectedIndices[0];
			if ((index >= 0) && (index < ThreadList.Count))
			{
				Display_Status_Icon(STATUS_ICON_TX);
				ThreadEntryClass Entry = (ThreadEntryClass)ThreadListView.Items[index].Tag;
				Module1.Set_Current_Thread(Module1.DebuggerHandle, (int)ConnectionID, Entry.ThreadID);
			}
		}

		private void Update_Thread_View()
		{
			// Rows are rebuilt from ThreadList in order; the current thread gets icon 1.
			ThreadListView.Items.Clear();
			for (int i = 0; i < ThreadList.Count; ++i)
			{
				ThreadEntryClass Entry = (ThreadEntryClass)ThreadList[i];
				ListViewItem item = new ListViewItem(System.String.Format("{0} ({1})", Entry.Name, Entry.ThreadID));
				item.Tag = Entry;
				ThreadListView.Items.Add(item);
				if (Entry == CurrentThread)
				{
					item.ImageIndex = 1;
				}
			}
		}

		private void EditMenu_Popup(object sender, System.EventArgs e)
		{
			// Parse needs an editor tab.
			if (Current_Source_View != null)
			{
				ParseMenuItem.Enabled = true;
			}
			else
			{
				ParseMenuItem.Enabled = false;
			}
		}

		private void CutMenuItem_Click(object sender, System.EventArgs e)
		{
			// Edit-menu Cut, Undo and Redo act only when the editor has focus, check editability,
			// and mark the file modified.
			if ((Current_Source_View != null) && Current_Source_View.IsFocus)
			{
				if (OK_To_Edit())
				{
					Current_Source_View.Cut();
					Mark_Current_Modified();
				}
			}
		}

		private void CopyMenuItem_Click(object sender, System.EventArgs e)
		{
			if ((Current_Source_View != null) && Current_Source_View.IsFocus)
			{
				Current_Source_View.Copy();
			}
		}

		private void PasteMenuItem_Click(object sender, System.EventArgs e)
		{
			if ((Current_Source_View != null) && Current_Source_View.IsFocus)
			{
				if (OK_To_Edit())
				{
					Current_Source_View.Paste();
					Mark_Current_Modified();
				}
			}
			else if (VariablesListView.Focus())
			{
				// When the editor does not have focus, Paste calls VariablesListView.Focus(); if
				// that succeeds, the clipboard text is added as a watch.
				Do_Variables_View_Paste();
			}
		}

		private void UndoMenuItem_Click(object sender, System.EventArgs e)
		{
			if ((Current_Source_View != null) && Current_Source_View.IsFocus)
			{
				if (OK_To_Edit())
				{
					Current_Source_View.Undo();
					Mark_Current_Modified();
				}
			}
		}

		private void RedoMenuItem_Click(object sender, System.EventArgs e)
		{
			if ((Current_Source_View != null) && Current_Source_View.IsFocus)
			{
				if (OK_To_Edit())
				{
					Current_Source_View.Redo();
					Mark_Current_Modified();
				}
			}
		}

		private void GoToLineMenuItem_Click(object sender, System.EventArgs e)
		{
			// The dialog's number goes straight to GotoLine, and focus returns to the editor
			// either way.
			if (Current_Source_View != null)
			{
				GoToLineDialog dlg = new GoToLineDialog();
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					Current_Source_View.GotoLine(dlg.LineNumber);
				}
				Current_Source_View.GrabFocus();
			}
		}

		private void FindMenuItem_Click(object sender, System.EventArgs e)
		{
			if (Current_Source_View!=null)
			{
				Open_Find_Dialog();
			}
		}

		private void Open_Find_Dialog()
		{
			// The dialog is seeded with a selection of 2 to 79 characters, else with the word at
			// the caret. On OK, the text and flags are stored for Find Next/Prev and the first
			// search runs in the chosen direction.
			if (Current_Source_View != null)
			{
				FindDialog dlg = new FindDialog();
				dlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				if (Current_Source_View.SelTextSize > 1 && Current_Source_View.SelTextSize < 80)
				{
					dlg.FindText = Current_Source_View.SelText;
				}
				else
				{
					string current_word = Word_At_Cursor();
					if (current_word != null)
					{
						dlg.FindText = current_word;
					}
				}

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					FindText = dlg.FindText;
					FindFlags = dlg.FindFlags;
					if (dlg.FindNext)
					{
						Find_Next(0);
					}
					else
					{
						Find_Prev(0);
					}
				}
				Current_Source_View.GrabFocus();
			}
		}

		private void FindNextMenuItem_Click(object sender, System.EventArgs e)
		{
			Find_Next(0);
		}

		private void Find_Next(int recursion)
		{
			// Searches forward from one past the caret, so repeated presses do not find the same
			// match again. At the end of the file it offers once to wrap to the top, counted by
			// recursion; a second miss reports that the text is absent. The loop ends at once when
			// no search text is set.
			while (Current_Source_View!=null)
			{
				if (FindText == null)
				{
					break;
				}

				if (FindText.Length == 0)
				{
					break;
				}

				// Moving one position forward skips the current match before setting the search
				// anchor.
				Current_Source_View.GotoPos(Current_Source_View.CurrentPos + 1);
				Current_Source_View.SearchAnchor();
				if (Current_Source_View.SearchNext(FindFlags, FindText) != -1)
				{
					Current_Source_View.ScrollCaret();
					Current_Source_View.GrabFocus();
					break;
				}

				// recursion 0 allows one wrap; after it, a second miss reports the text as not
				// found.
				if (recursion < 1)
				{
					if (MessageBox.Show("Find reached the end of the file. Keep searching from the top?", "Find/Replace",MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						Current_Source_View.GotoPos(0);
						++recursion;
						continue;
					}
					else
					{
						break;
					}
				}
				else
				{
					MessageBox.Show(System.String.Format("The string \"{0}\" (with selected Find/Replace options) doesn't exist in this file.", FindText), "Find/Replace",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					break;
				}
			}
		}

		private void FindPrevMenuItem_Click(object sender, System.EventArgs e)
		{
			Find_Prev(0);
		}

		private void Find_Prev(int recursion)
		{
			// Mirror of Find_Next: steps back one position, searches backward, and offers once to
			// wrap to the end of the file.
			while (Current_Source_View!=null)
			{
				if (FindText == null)
				{
					break;
				}

				if (FindText.Length == 0)
				{
					break;
				}

				Current_Source_View.GotoPos(Current_Source_View.CurrentPos - 1);
				Current_Source_View.SearchAnchor();
				if (Current_Source_View.SearchPrev(FindFlags, FindText) != -1)
				{
					Current_Source_View.ScrollCaret();
					Current_Source_View.GrabFocus();
					break;
				}

				if (recursion < 1)
				{
					if (MessageBox.Show("Find reached the beginning of the file. Keep searching from the bottom?", "Find/Replace", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						Current_Source_View.GotoPos(Current_Source_View.Length - 1);
						++recursion;
						continue;
					}
					else
					{
						break;
					}
				}
				else
				{
					// After a failed wrap, answering Yes opens a problem dialog; both answers end
					// the search.
					if (MessageBox.Show(System.String.Format("The string \"{0}\" (with selected Find/Replace options) doesn't exist in this file. Keep searching?", FindText), 
								"Find/Replace", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						ProblemDialog prob = new ProblemDialog();
						prob.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
						prob.ShowDialog();
					}
					break;
				}
			}
		}

		private void ReplaceMenuItem_Click(object sender, System.EventArgs e)
		{
			Open_Replace_Window();
		}

		private void Open_Replace_Window()
		{
			// A single floating replace window is reused and brought forward; a new one opens 200
			// by 100 pixels from the form's corner.
			if (Current_Source_View != null)
			{
				if (FloatingReplaceWindow != null)
				{
					FloatingReplaceWindow.BringToFront();
				}
				else
				{
					FloatingReplaceWindow = new ReplaceWindow(this);
					FloatingReplaceWindow.StartPosition = FormStartPosition.Manual;
					FloatingReplaceWindow.Location = new System.Drawing.Point(this.Location.X + 200, this.Location.Y + 100);
					FloatingReplaceWindow.Show();
				}
				// The find text is seeded the same way as the find dialog, with a short selection
				// or the word at the caret.
				if (Current_Source_View.SelTextSize > 1 && Current_Source_View.SelTextSize < 80)
				{
					FloatingReplaceWindow.FindText = Current_Source_View.SelText;
				}
				else
				{
					string current_word = Word_At_Cursor();
					if (current_word != null)
					{
						FloatingReplaceWindow.FindText = current_word;
					}
				}
			}
		}

		private void ParseMenuItem_Click(object sender, System.EventArgs e)
		{
			Do_Parse();
		}

		private void Do_Parse()
		{
			// The tab is unloaded so the latest edits are parsed; on failure the parse errors list
			// is shown.
			if (Current_Source_File != null)
			{
				Unload_Source_View(SourceTabControl.SelectedTab);
				if (!Current_Source_File.Load_Debug_Lines())
				{
					OutputTabControl.SelectedTab = ParseErrorsTabPage;
					ParseErrorsListView.Focus();
				}
			}
		}

		private void FindInFilesMenuItem_Click(object sender, System.EventArgs e)
		{
			Open_Find_In_Files_Dialog();
		}

		private void Open_Find_In_Files_Dialog()
		{
			// The dialog is seeded like the find dialog. On OK, every *.lua file under
			// ExecutableDirectory is searched in turn with a progress window, and the matches fill
			// the result list with file, line and text. FindText is updated too, so later Find
			// Next calls use this text.
			FindInFilesDialog dlg = new FindInFilesDialog();

			if (Current_Source_View != null)
			{
				if (Current_Source_View.SelTextSize > 1 && Current_Source_View.SelTextSize < 80)
				{
					dlg.FindText = this.Current_Source_View.SelText;
				}
				else
				{
					string current_word = Word_At_Cursor();
					if (current_word != null)
					{
						dlg.FindText = current_word;
					}
				}
			}
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				FindText = dlg.FindText;
				StringCollection files = new StringCollection();
				Module1.Find_All_Files(ExecutableDirectory, "*.lua", files);
				System.Collections.ArrayList find_entries = new System.Collections.ArrayList();
				if (files.Count > 0)
				{
					ProgressDisplay display = new ProgressDisplay();
					display.MainLabel = "Searching Files";
					display.BarText = "Find In Files";
					display.MinProgress = 0;
					display.MaxProgress = files.Count;
					display.Progress = 0;
					display.StartPosition = FormStartPosition.Manual;
					display.Location = new System.Drawing.Point(this.Location.X + 200, this.Location.Y + 100);
					display.Show();
					display.Refresh();

					for (int i = 0; i < files.Count; ++i)
					{
						Module1.Find_In_Files(files[i], dlg.FindText, dlg.MatchCase, dlg.MatchWholeWord, dlg.MatchWordStart, dlg.MatchRegularExpression, find_entries);
						int Progress = display.Progress + 1;
						display.Progress = Progress;
					}
					display.Close();
				}
				// The results tab is brought forward only when something was found, but the list
				// is refreshed either way.
				if (find_entries.Count > 0)
				{
					OutputTabControl.SelectedTab = FindTabPage;
					FindListView.Focus();
				}
				FindListView.BeginUpdate();
				FindListView.Items.Clear();
				for (int i = 0; i < find_entries.Count; ++i)
				{
					ShellUtil.FindInFileEntry entry = (ShellUtil.FindInFileEntry)(find_entries[i]);
					ListViewItem item = new ListViewItem(Strip_File_Name(entry.FileName, false));
					item.SubItems.Add(Convert.ToString(entry.LineNumber));
					item.SubItems.Add(entry.LineText);
					item.Tag = entry;
					FindListView.Items.Add(item);
				}
				FindListView.EndUpdate();
			}
		}

		public void Replace_Window_Closed()
		{
			// Lets the next Replace command create a new window.
			FloatingReplaceWindow = null;
		}

		public void Replace_Window_Find_Next(string find_text, int find_flags, bool search_up)
		{
			// The replace window's text and flags become the shared search state, so menu Find
			// Next continues the same search.
			FindText = find_text;
			FindFlags = find_flags;
			if (!search_up)
			{
				Find_Next(0);
			}
			else
			{
				Find_Prev(0);
			}
		}

		public void Replace_Window_Replace(string find_text, string replace_text, int find_flags, bool search_up)
		{
			// Replaces only when more than one character is selected, normally the match selected
			// by the previous find; then it finds the next match and marks the file modified.
			if (Current_Source_View.SelTextSize > 1 && OK_To_Edit())
			{
				Current_Source_View.ReplaceSel(replace_text);
				Replace_Window_Find_Next(find_text, find_flags, search_up);
				Mark_Current_Modified();
			}
		}

		public void Replace_Window_Replace_All(string find_text, string replace_text, int find_flags)
		{
			// Starts at the top, asks for edit permission once, replaces every match found by
			// successive SearchNext calls, and marks the file modified.
			Current_Source_View.GotoPos(0);
			Current_Source_View.SearchAnchor();
			if (OK_To_Edit())
			{
				if (Current_Source_View.SearchNext(find_flags, find_text) != -1)
				{
					do
					{
						Current_Source_View.ReplaceSel(replace_text);
					} while (Current_Source_View.SearchNext(find_flags, find_text) != -1);
				}
				Current_Source_View.ScrollCaret();
				Current_Source_View.GrabFocus();
				Mark_Current_Modified();
			}
		}

		private void QuickStartMenuItem_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("http://wiki.example/bin/view/Main/LuaDebugger");
		}

		private void UsersGuideMenuItem_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("http://wiki.example/bin/view/Main/LuaDebuggerUsersGuide");
		}

		private unsafe void MainToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The Connect button toggles: it connects when disconnected and disconnects in every
			// other state, including while connecting.
			if (e.Button == ConnectToolBarButton)
			{
				if (State == DEBUGGER_STATE_DISCONNECTED)
				{
					Do_Connect();
				}
				else
				{
					Do_Disconnect();
				}
			}
			else if (e.Button == SaveToolBarButton)
			{
				Do_Save();
			}
			else if (e.Button == SaveAllToolBarButton)
			{
				Do_Save_All();
			}
			else if (e.Button == CompileToolBarButton)
			{
				Do_Parse();
			}
			else if (e.Button == UndoToolBarButton)
			{
				if ((Current_Source_View != null) && Current_Source_View.IsFocus)
				{
					Current_Source_View.Undo();
				}
			}
			else if (e.Button == RedoToolBarButton)
			{
				if ((Current_Source_View != null) && Current_Source_View.IsFocus)
				{
					Current_Source_View.Redo();
				}
			}
			else if (e.Button == StepIntoCodeToolBarButton)
			{
				// Sends the toggle's current pressed state to the game.
				Module1.Set_Step_Into_Code(Module1.DebuggerHandle, (int)ConnectionID, StepIntoCodeToolBarButton.Pushed);
			}
		}

		public void Report_Parse_Error(ParseErrorClass parse_error)
		{
			// Adds one row per error, tagged with the error so double-clicking can open its file
			// and line, and brings the errors list forward.
			ListViewItem error_item = new ListViewItem(System.String.Format("Error - file \"{0}\", line {1}: {2}", 
				Strip_File_Name(parse_error.SourceFile.File_Name, false), parse_error.Line,parse_error.Message));
			error_item.Tag = parse_error;
			ParseErrorsListView.Items.Add(error_item);
			OutputTabControl.SelectedTab = ParseErrorsTabPage;
			ParseErrorsListView.Focus();
		}

		public void Clear_Errors_For_Script(SourceFileClass source_file)
		{
			// Removes all rows for that file, advancing only past rows that stay.
			for (int i = 0; i < ParseErrorsListView.Items.Count; )
			{
				ParseErrorClass Error = (ParseErrorClass)ParseErrorsListView.Items[i].Tag;
				if ((object)Error.SourceFile == (object)source_file)
				{
					ParseErrorsListView.Items.RemoveAt(i);
				}
				else
				{
					++i;
				}
			}
		}

		private void ParseErrorsListView_DoubleClick(object sender, System.EventArgs e)
		{
			// Opens the error's file at its line with the current-line arrow; it needs a selected
			// row.
			ListViewItem item = ParseErrorsListView.Items[ParseErrorsListView.SelectedIndices[0]];
			ParseErrorClass error = (ParseErrorClass)(item.Tag);
			Open_Script(error.SourceFile, error.Line, MARKER_CURRENT_LINE);
		}

		private void FindListView_DoubleClick(object sender, System.EventArgs e)
		{
			Open_Find_List_Selected_Item();
		}

		private void FindListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				Open_Find_List_Selected_Item();
			}
		}

		private void Open_Find_List_Selected_Item()
		{
			// Opens the selected match: its path is made relative to find the managed file, which
			// opens at the match line, and an error is shown when the file cannot be found.
			ListViewItem item = FindListView.Items[FindListView.SelectedIndices[0]];
			ShellUtil.FindInFileEntry entry = (ShellUtil.FindInFileEntry)(item.Tag);
			SourceFileClass source_file;
			string file_name = Path_Relative_To_Run_Directory(entry.FileName);
			source_file = SourceFileManager.Get_File(file_name);
			if (source_file != null)
			{
				Open_Script(source_file, entry.LineNumber, MARKER_CURRENT_LINE);
			}
			else
			{
				MessageBox.Show("Error: Couldn't find file " + entry.FileName, "Error");
			}
		}

		private void OneWindowPerSourceFileMI_Click(object sender, System.EventArgs e)
		{
			// The option is flipped and saved at once; Open_Script reads it when choosing a tab to
			// reuse.
			LuaDebuggerPreferencesClass Prefs = Preferences;
			Prefs.OneWindowPerSourceFile = !Prefs.OneWindowPerSourceFile;
			Preferences.Save("LuaDebuggerNETPrefs.xml");
		}

		private void SettingsMenu_Popup(object sender, System.EventArgs e)
		{
			// The checkmark is set from the preferences each time the menu opens, overriding the
			// designer's default.
			OneWindowPerSourceFileMI.Checked = Preferences.OneWindowPerSourceFile;
		}
	}
}
