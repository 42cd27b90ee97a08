using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ZenvoTia.GUI;
using ZenvoTia.PGRender;

namespace GUIEditor
{
    class SceneEditWindow : System.Windows.Forms.Form
    {
		private const string TEMP_OUTPUT_FILE_NAME = "_temp_gui_output_file.bui";
		private const string REVISION_DIRECTORY_NAME = "./GUIBACKUP";
		private const int REVISION_COUNT = 10;
        private System.Windows.Forms.Timer RenderTimer;
        private System.ComponentModel.IContainer components;
        private SceneClass GUIScene;
        private Scene2dClass UtilityScene;
        private DrawPrimitiveClass[] CornerHighlights;
        private System.Windows.Forms.SaveFileDialog SaveSceneDialog;
        private System.Windows.Forms.MainMenu EditWindowMenu;
        private System.Windows.Forms.MenuItem EditMenu;
        private System.Windows.Forms.MenuItem ViewMenu;
        private System.Windows.Forms.MenuItem EditUndoItem;
        private System.Windows.Forms.MenuItem EditRedoItem;
        private System.Windows.Forms.MenuItem EditCopyItem;
        private System.Windows.Forms.MenuItem EditPasteItem;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem ViewNonVisualItem;
        private System.Collections.ArrayList CommandHistory;
        private System.Collections.ArrayList SelectionList;
        private System.Drawing.Pen DragPen;
        private System.Drawing.Graphics GDIHandle;
        public delegate void SelectionChangedEventHandler(object sender, System.EventArgs e);
        public event SelectionChangedEventHandler SelectionChanged;
        private DrawTool CurrentTool;
        private System.Windows.Forms.MenuItem FormatMenu;
        private System.Windows.Forms.MenuItem FormatAlignItem;
        private System.Windows.Forms.MenuItem AlignLeftsItem;
        private System.Windows.Forms.MenuItem AlignCentersItem;
        private System.Windows.Forms.MenuItem AlignRightsItem;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem AlignTopsItem;
        private System.Windows.Forms.MenuItem AlignMiddlesItem;
        private System.Windows.Forms.MenuItem AlignBottomsItem;
        private System.Windows.Forms.MenuItem menuItem9;
        private bool IsInAnimationMode;
        public string Filename;
        private System.Drawing.Brush FillBrush;
        private System.Windows.Forms.MenuItem FormatSpaceItem;
        private System.Windows.Forms.MenuItem SpaceVerticalItem;
        private System.Windows.Forms.MenuItem SpaceHorizontalItem;
        private System.Drawing.PointF PasteOffset;
        private bool IsControlDown;
        /// <summary>
        /// This is the number of commands in CommandHistory that are currently applied, which is
        /// also the index of the next redo.
        /// </summary>
        private int CommandCursor;
		/// <summary>
		/// This is the CommandCursor value at the last save or discard. Saved compares the two, so
		/// undoing back to this point makes the scene count as saved again.
		/// </summary>
		private int SaveCursor;
		public delegate void RevisionUpdateEventHandler(object sender, System.EventArgs e);
		private RevisionUpdateEventHandler RevisionSavedInternal;
		private RevisionUpdateEventHandler RevisionsLoadedInternal;
		private RevisionUpdateEventHandler RevisionsClearedInternal;
		public event RevisionUpdateEventHandler RevisionSaved
		{
			add {RevisionSavedInternal += value;}
			remove {RevisionSavedInternal -= value;}
		}
		public event RevisionUpdateEventHandler RevisionsLoaded
		{
			add {RevisionsLoadedInternal += value;}
			remove {RevisionsLoadedInternal -= value;}
		}
		public event RevisionUpdateEventHandler RevisionsCleared
		{
			add {RevisionsClearedInternal += value;}
			remove {RevisionsClearedInternal -= value;}
		}
        private System.Windows.Forms.MenuItem EditPasteTilesItem;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem EditRemoveScriptsItem;
        private System.Windows.Forms.MenuItem ViewHiddenItem;
        private System.Windows.Forms.MenuItem ViewAnimSheetItem;
        private System.Windows.Forms.ContextMenu EditWindowContextMenu;
		private System.Collections.ArrayList RevisionList = new System.Collections.ArrayList();
		private bool ZoomedInternal;
        private System.Windows.Forms.MenuItem ViewSafeItem;
        private DrawPrimitiveClass[] SafeZone;
		private bool FormIsClosing;

        public SceneEditWindow()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if(disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SceneEditWindow));
            this.RenderTimer = new System.Windows.Forms.Timer(this.components);
            this.SaveSceneDialog = new System.Windows.Forms.SaveFileDialog();
            this.EditWindowMenu = new System.Windows.Forms.MainMenu(this.components);
            this.EditMenu = new System.Windows.Forms.MenuItem();
            this.EditUndoItem = new System.Windows.Forms.MenuItem();
            this.EditRedoItem = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.EditCopyItem = new System.Windows.Forms.MenuItem();
            this.EditPasteItem = new System.Windows.Forms.MenuItem();
            this.EditPasteTilesItem = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.EditRemoveScriptsItem = new System.Windows.Forms.MenuItem();
            this.ViewMenu = new System.Windows.Forms.MenuItem();
            this.ViewNonVisualItem = new System.Windows.Forms.MenuItem();
            this.ViewHiddenItem = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.ViewAnimSheetItem = new System.Windows.Forms.MenuItem();
            this.FormatMenu = new System.Windows.Forms.MenuItem();
            this.FormatAlignItem = new System.Windows.Forms.MenuItem();
            this.AlignLeftsItem = new System.Windows.Forms.MenuItem();
            this.AlignCentersItem = new System.Windows.Forms.MenuItem();
            this.AlignRightsItem = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.AlignTopsItem = new System.Windows.Forms.MenuItem();
            this.AlignMiddlesItem = new System.Windows.Forms.MenuItem();
            this.AlignBottomsItem = new System.Windows.Forms.MenuItem();
            this.FormatSpaceItem = new System.Windows.Forms.MenuItem();
            this.SpaceVerticalItem = new System.Windows.Forms.MenuItem();
            this.SpaceHorizontalItem = new System.Windows.Forms.MenuItem();
            this.EditWindowContextMenu = new System.Windows.Forms.ContextMenu();
            this.ViewSafeItem = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // RenderTimer
            // 
            this.RenderTimer.Tick += new System.EventHandler(this.RenderTimer_Tick);
            // 
            // SaveSceneDialog
            // 
            this.SaveSceneDialog.Filter = "Soldalio GUI Editor files|*.bui";
            this.SaveSceneDialog.RestoreDirectory = true;
            // 
            // EditWindowMenu
            // 
            this.EditWindowMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.EditMenu,
            this.ViewMenu,
            this.FormatMenu});
            // 
            // EditMenu
            // 
            this.EditMenu.Index = 0;
            this.EditMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.EditUndoItem,
            this.EditRedoItem,
            this.menuItem5,
            this.EditCopyItem,
            this.EditPasteItem,
            this.EditPasteTilesItem,
            this.menuItem1,
            this.EditRemoveScriptsItem});
            this.EditMenu.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.EditMenu.Text = "Edit";
            // 
            // EditUndoItem
            // 
            this.EditUndoItem.Index = 0;
            this.EditUndoItem.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            this.EditUndoItem.Text = "Undo";
            this.EditUndoItem.Click += new System.EventHandler(this.EditUndoItem_Click);
            // 
            // EditRedoItem
            // 
            this.EditRedoItem.Index = 1;
            this.EditRedoItem.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
            this.EditRedoItem.Text = "Redo";
            this.EditRedoItem.Click += new System.EventHandler(this.EditRedoItem_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 2;
            this.menuItem5.Text = "-";
            // 
            // EditCopyItem
            // 
            this.EditCopyItem.Index = 3;
            this.EditCopyItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.EditCopyItem.Text = "Copy";
            this.EditCopyItem.Click += new System.EventHandler(this.EditCopyItem_Click);
            // 
            // EditPasteItem
            // 
            this.EditPasteItem.Index = 4;
            this.EditPasteItem.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.EditPasteItem.Text = "Paste";
            this.EditPasteItem.Click += new System.EventHandler(this.EditPasteItem_Click);
            // 
            // EditPasteTilesItem
            // 
            this.EditPasteTilesItem.Index = 5;
            this.EditPasteTilesItem.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftV;
            this.EditPasteTilesItem.Text = "Paste tiles...";
            this.EditPasteTilesItem.Click += new System.EventHandler(this.EditPasteTilesItem_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 6;
            this.menuItem1.Text = "-";
            // 
            // EditRemoveScriptsItem
            // 
            this.EditRemoveScriptsItem.Index = 7;
            this.EditRemoveScriptsItem.Text = "Remove unreferenced scripts";
            this.EditRemoveScriptsItem.Click += new System.EventHandler(this.EditRemoveScriptsItem_Click);
            // 
            // ViewMenu
            // 
            this.ViewMenu.Index = 1;
            this.ViewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ViewNonVisualItem,
            this.ViewHiddenItem,
            this.ViewSafeItem,
            this.menuItem9,
            this.ViewAnimSheetItem});
            this.ViewMenu.Text = "View";
            // 
            // ViewNonVisualItem
            // 
            this.ViewNonVisualItem.Checked = true;
            this.ViewNonVisualItem.Index = 0;
            this.ViewNonVisualItem.Text = "Show non-visual components";
            this.ViewNonVisualItem.Click += new System.EventHandler(this.ViewNonVisualItem_Click);
            // 
            // ViewHiddenItem
            // 
            this.ViewHiddenItem.Index = 1;
            this.ViewHiddenItem.Text = "Show hidden components";
            this.ViewHiddenItem.Click += new System.EventHandler(this.ViewHiddenItem_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 3;
            this.menuItem9.Text = "-";
            // 
            // ViewAnimSheetItem
            // 
            this.ViewAnimSheetItem.Index = 4;
            this.ViewAnimSheetItem.Text = "Animation sheet...";
            this.ViewAnimSheetItem.Click += new System.EventHandler(this.ViewAnimSheetItem_Click);
            // 
            // FormatMenu
            // 
            this.FormatMenu.Index = 2;
            this.FormatMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.FormatAlignItem,
            this.FormatSpaceItem});
            this.FormatMenu.Text = "Format";
            // 
            // FormatAlignItem
            // 
            this.FormatAlignItem.Index = 0;
            this.FormatAlignItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.AlignLeftsItem,
            this.AlignCentersItem,
            this.AlignRightsItem,
            this.menuItem7,
            this.AlignTopsItem,
            this.AlignMiddlesItem,
            this.AlignBottomsItem});
            this.FormatAlignItem.Text = "Align";
            // 
            // AlignLeftsItem
            // 
            this.AlignLeftsItem.Index = 0;
            this.AlignLeftsItem.Text = "Lefts";
            this.AlignLeftsItem.Click += new System.EventHandler(this.AlignLeftsItem_Click);
            // 
            // AlignCentersItem
            // 
            this.AlignCentersItem.Index = 1;
            this.AlignCentersItem.Text = "Centers";
            this.AlignCentersItem.Click += new System.EventHandler(this.AlignCentersItem_Click);
            // 
            // AlignRightsItem
            // 
            this.AlignRightsItem.Index = 2;
            this.AlignRightsItem.Text = "Rights";
            this.AlignRightsItem.Click += new System.EventHandler(this.AlignRightsItem_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 3;
            this.menuItem7.Text = "-";
            // 
            // AlignTopsItem
            // 
            this.AlignTopsItem.Index = 4;
            this.AlignTopsItem.Text = "Tops";
            this.AlignTopsItem.Click += new System.EventHandler(this.AlignTopsItem_Click);
            // 
            // AlignMiddlesItem
            // 
            this.AlignMiddlesItem.Index = 5;
            this.AlignMiddlesItem.Text = "Middles";
            this.AlignMiddlesItem.Click += new System.EventHandler(this.AlignMiddlesItem_Click);
            // 
            // AlignBottomsItem
            // 
            this.AlignBottomsItem.Index = 6;
            this.AlignBottomsItem.Text = "Bottoms";
            this.AlignBottomsItem.Click += new System.EventHandler(this.AlignBottomsItem_Click);
            // 
            // FormatSpaceItem
            // 
            this.FormatSpaceItem.Index = 1;
            this.FormatSpaceItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.SpaceVerticalItem,
            this.SpaceHorizontalItem});
            this.FormatSpaceItem.Text = "Space evenly";
            // 
            // SpaceVerticalItem
            // 
            this.SpaceVerticalItem.Index = 0;
            this.SpaceVerticalItem.Text = "Vertically";
            this.SpaceVerticalItem.Click += new System.EventHandler(this.SpaceVerticalItem_Click);
            // 
            // SpaceHorizontalItem
            // 
            this.SpaceHorizontalItem.Index = 1;
            this.SpaceHorizontalItem.Text = "Horizontally";
            this.SpaceHorizontalItem.Click += new System.EventHandler(this.SpaceHorizontalItem_Click);
            // 
            // ViewSafeItem
            // 
            this.ViewSafeItem.Index = 2;
            this.ViewSafeItem.Text = "Show safe zone";
            this.ViewSafeItem.Click += new System.EventHandler(this.ViewSafeItem_Click);
            // 
            // SceneEditWindow
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Icon = System.Drawing.Icon.FromHandle(new System.Drawing.Bitmap(16, 16).GetHicon());
            this.Menu = this.EditWindowMenu;
            this.Name = "SceneEditWindow";
            this.ShowInTaskbar = false;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SceneEditWindow_Paint);
            this.Closed += new System.EventHandler(this.SceneEditWindow_Closed);
            this.Enter += new System.EventHandler(this.SceneEditWindow_Enter);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SceneEditWindow_MouseUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SceneEditWindow_FormClosing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SceneEditWindow_KeyUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SceneEditWindow_MouseMove);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SceneEditWindow_KeyDown);
            this.Leave += new System.EventHandler(this.SceneEditWindow_Leave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SceneEditWindow_MouseDown);
            this.ResumeLayout(false);
        }
 
		/// <summary>
		/// Returns the currently selected objects in the window
		/// </summary>
		public System.Collections.ArrayList Selected
		{
			get
			{
				return SelectionList;
			}
			// The outgoing components are synced to their animation state before the list is
			// replaced. The new list is stored by reference, so later changes to it by the caller
			// change the selection.
			set
			{
                //*-- If we are losing selection...
                if (this.SelectionList != null)
                    foreach (ComponentClass component in this.SelectionList)
                        component.Sync_To_Animation_State();

				// A null value clears the selection, and the highlights are removed with it.
				SelectionList = value;

                //*-- Update UI (only enable format align item when more than one selection)
                FormatAlignItem.Enabled = (this.SelectionList == null || this.SelectionList.Count <= 1) ? false : true;

				Refresh_Selection_Highlights();

				//*-- Notify observers that the selection has changed
				if (SelectionChanged != null)
					SelectionChanged(this,new System.EventArgs());
			}
		}

        public bool AnimationMode
        {
            get
            {
                return IsInAnimationMode;
            }
            set
            {
                IsInAnimationMode = value;
                // Setting the mode always drops the history, even when the value does not change.
                // SaveCursor is moved so that Saved afterwards keeps the value it had before.
                if (CommandHistory != null)
                {
                    bool wasSaved = Saved;
                    CommandHistory.Clear();
                    CommandCursor = 0;
                    SaveCursor = wasSaved ? 0 : -1;
                }
            }
        }
        public bool ControlDown
        {
            get
            {
                return IsControlDown;
            }
        }

        /// <summary>
        /// Determines if the number of selected objects is greater than 1.
        /// </summary>
        public bool MultipleSelected
        {
            get
            {
                return (SelectionList != null && SelectionList.Count != 1);
            }
        }

        /// <summary>
        /// Returns the scene that this window contains.
        /// </summary>
        public SceneClass Scene
        {
            get
            {
                return this.GUIScene;
            }
        }

		/// <summary>
		/// Returns whether or not the scene is saved and in sync with the window.
		/// </summary>
		public bool Saved
		{
			get
			{
                return (SaveCursor == CommandCursor);
			}
		}

		public void Create_GUI_Scene(string name, int width, int height)
		{
			// Set the window size -- we will expand this in a minute when the window borders are known
			this.MinimumSize = new Size(0, 0);
			this.ClientSize = new Size( width, height );

			// Set the window min size so the window borders can't exceed the scene
			Size newMinSize = new Size();
			// The frame thickness is Size minus ClientSize. For example, a 640x480 scene with 16
			// and 39 pixels of frame gives a minimum of 656x519, so the client never shrinks below
			// the native scene size.
			newMinSize.Width = width + (this.Size.Width - this.ClientSize.Width);
			newMinSize.Height = height + (this.Size.Height - this.ClientSize.Height);
			this.MinimumSize = newMinSize;

			// Set up undo and redo history
			CommandHistory = new System.Collections.ArrayList();

			// Initialize the engine
			ZenvoTia.PGRender.EngineClass.Initialize(this);
			ZenvoTia.GUI.EngineClass.Initialize();

			// Create a new GUI to edit
			GUIScene = new SceneClass();
			// WorldBounds is in normalized units, where 0 to 1 spans the client area. Resize and
			// Scene_SizeChanged recompute it.
			GUIScene.WorldBounds = new RectangleF( 0.0f, 0.0f, 1.0f, 1.0f);
			GUIScene.Name = name;
			GUIScene.NativeWidth = width;
			GUIScene.NativeHeight = height;
			GUIScene.SizeChanged += new System.EventHandler(this.Scene_SizeChanged);

			// Create a utility scene for the draw primitives used to highlight selections
			UtilityScene = new Scene2dClass();
			
			// Create a GDI handle for the drag rectangles
			GDIHandle = this.CreateGraphics();
			DragPen = new Pen( Color.RoyalBlue, 1.0f);
			DragPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
			FillBrush = new SolidBrush( Color.RoyalBlue);

			// Create default tools
			CurrentTool = new SelectTool(this);

			//*-- Reset paste offset
			Reset_Paste_Offset();

			// There are no changes, and hence we don't need to save
			SaveCursor = 0;
			CommandCursor = 0;

    		// No, this window wasn't really loaded from a file
			Filename = string.Empty;

			// Initialize flags
			IsControlDown = false;
			IsInAnimationMode = false;

			//*-- Handle window-resize events (so we can generate new scene)
            this.Resize += new EventHandler(this.SceneEditWindow_Resize);

			//*-- Kick things off
			UpdateBounds();
			// The GUI engine gets the starting client size directly, since no Resize event has
			// fired yet.
			ZenvoTia.GUI.EngineClass.On_Resize(this.ClientSize.Width, this.ClientSize.Height);
			RenderTimer.Enabled = true;
			Update_Window_Text();
		}

		/// <summary>
		/// The timer's Interval is never set, so it keeps the Windows Forms default of 100 ms.
		/// </summary>
		private void RenderTimer_Tick(object sender, System.EventArgs e)
		{
			Render();
		}

		/// <summary>
		/// The order matters: the scene, then the highlight primitives on top, then present. The
		/// tool draws with GDI after Page_Flip, so its drag rectangles appear over the presented
		/// frame.
		/// </summary>
		public void Render()
		{
			// No Scene, don't attempt to render it
			if (GUIScene == null)
			{
				return;
			}
			
			// Clear screen, this indicates error if we can't
			if( ZenvoTia.PGRender.EngineClass.Begin_Scene() == false)
			{
				return;
			}

			// Render the actual scene
			GUIScene.Render( ViewNonVisualItem.Checked, ViewHiddenItem.Checked);

			//Render the editor controls
			if (UtilityScene != null)
			{
				UtilityScene.Render();
			}

			// Tell the device to stop rendering
			ZenvoTia.PGRender.EngineClass.End_Scene();
			ZenvoTia.PGRender.EngineClass.Page_Flip();

			// Let the current tool draw its stuff
			if (CurrentTool != null)
			{
				CurrentTool.Draw();
			}
		}

		private void SceneEditWindow_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Paint renders only while the timer runs, so nothing is drawn during a resize rebuild
			// or after close.
			if (RenderTimer.Enabled == true)
			{
				Render();
			}
		}

		public void Undo()
		{
			if (CommandCursor > 0)
			{
				// CommandCursor counts the applied commands, so the last applied one sits at
				// CommandCursor - 1. Undo steps back before indexing, while Redo indexes before
				// stepping forward.
				CommandCursor--;
				IEditorCommand command = CommandHistory[CommandCursor] as IEditorCommand;
				
				if( command != null)
				{
					command.Undo(this);
				}

				if (command.Affects_Structure())
				{
					GUIEditorForm parent = this.MdiParent as GUIEditorForm;
                    parent.Invalidate_Scene_Tree();
				}

				Update_Window_Text();
			}

			Refresh_Selection_Highlights();
		}

		public void Redo()
		{
			if (CommandCursor < CommandHistory.Count)
			{
				IEditorCommand command = CommandHistory[CommandCursor] as IEditorCommand;
				CommandCursor++;

				if( command != null)
				{
					command.Execute(this);

					if( command.Affects_Structure() == true)
					{
						GUIEditorForm parent = this.MdiParent as GUIEditorForm;
                        parent.Invalidate_Scene_Tree();
					}
				}

				Update_Window_Text();
			}

			Refresh_Selection_Highlights();
		}

        /// <summary>
        /// Updates the four corner highlights for each of the selected items.
        /// </summary>
        public void Refresh_Selection_Highlights()
        {
			GUIEditorForm parent = this.MdiParent as GUIEditorForm;
            parent.Update_Properties_Tab();

            // Release the highlights                        
            if (CornerHighlights != null)
            {
                foreach (DrawPrimitiveClass dp in CornerHighlights)
                {
					if (dp != null)
					{
						dp.Dispose();
					}
                }
            }

            if (SelectionList == null)
            {
               CornerHighlights = null;
               return;
            }

            // The handle size is 6 client pixels in normalized units. For example, an 800 pixel
            // wide client gives 0.0075.
            float Width = 6.0f / (float)ClientSize.Width;
            float Height = 6.0f / (float)ClientSize.Height;
            // Each selected component gets eight handles in a fixed order: 0 top-left, 1
            // top-middle, 2 top-right, 3 right-middle, 4 bottom-right, 5 bottom-middle, 6
            // bottom-left, 7 left-middle. Even slots are corners and odd slots are edge midpoints.
            // Get_Size_Mode and Get_Should_Move both rely on this layout.
            CornerHighlights = new DrawPrimitiveClass[8 * SelectionList.Count];

            
            // A handle is created for every slot, including slots of null components, which keep
            // their default position.
            for (int Which = 0; Which < CornerHighlights.Length; Which++)
            {
                CornerHighlights[Which] = new DrawPrimitiveClass();
                CornerHighlights[Which].Set_Size(Width, Height);
                CornerHighlights[Which].Color = Color.RoyalBlue;
                CornerHighlights[Which].Scene = this.UtilityScene;
            }

            int Index = 0;
            foreach (ComponentClass component in SelectionList)
            {
                if (component != null)
                {
                    float left = component.WorldBounds.Left;
                    float right = component.WorldBounds.Right;
                    float top = component.WorldBounds.Top;
                    float bottom = component.WorldBounds.Bottom;
                    // Each handle is shifted back by half its size, so it is centered on the
                    // corner or edge point rather than starting there.
                    CornerHighlights[Index + 0].Set_Position(left - Width / 2.0f, top - Height / 2.0f);
                    CornerHighlights[Index + 1].Set_Position(((left + right) - Width) / 2.0f, top - Height / 2.0f);
                    CornerHighlights[Index + 2].Set_Position(right - Width / 2.0f, top - Height / 2.0f);
                    CornerHighlights[Index + 3].Set_Position(right - Width / 2.0f, ((top + bottom) - Height) / 2.0f);
                    CornerHighlights[Index + 4].Set_Position(right - Width / 2.0f, bottom - Height / 2.0f);
                    CornerHighlights[Index + 5].Set_Position(((left + right) - Width) / 2.0f, bottom - Height / 2.0f);
                    CornerHighlights[Index + 6].Set_Position(left - Width / 2.0f, bottom - Height / 2.0f);
                    CornerHighlights[Index + 7].Set_Position(left - Width / 2.0f, ((top + bottom) - Height) / 2.0f);
                }

                // The index advances even for a null entry, so block k of eight always belongs to
                // selection entry k.
                Index += 8;
            }
        }

		/// <summary>
		/// If there is more than one object selected, returns the first one selected.
		/// </summary>
		public ComponentClass Get_First_Selected()
		{
			if ((SelectionList == null) || (SelectionList.Count == 0))
			{
				return null;
			}
			
			//*-- Otherwise, return the first thing that was selected
			return (SelectionList[0] as ComponentClass);
		}
		
		/// <summary>
		/// Ghost a set of rectangles in the window.
		/// </summary>
		public void Ghost_Selected_Components( float x, float y)
		{
			// The offset x and y is in scene units. A null component leaves an empty rectangle in
			// its slot.
			if (SelectionList == null)
			{
				return;
			}

			// Ghost each of the selected components
			RectangleF[] rectangles = new RectangleF[SelectionList.Count];
			int index = 0;
			foreach( ComponentClass component in SelectionList)
			{
				if( component != null)
				{
					RectangleF rect = component.WorldBounds;
					rect.X += x;
					rect.Y += y;

					// in order to draw the rectangle in windows, we have to convert the scene
					// coordinates into client coordinates
					rect.X *= this.ClientSize.Width;
					rect.Y *= this.ClientSize.Height;
					rect.Width *= this.ClientSize.Width;
					rect.Height *= this.ClientSize.Height;

					rectangles[index] = rect;
				}
				index++;
			}
			GDIHandle.DrawRectangles( DragPen, rectangles);
		}

    	/// <summary>
		/// Constructs a treenode list for this window.
		/// </summary>
		public void Build_Scene_Tree( TreeView scene_tree, bool include_scripts)
		{
			// Be optimal
			scene_tree.BeginUpdate();

			//*-- Build the tree
			scene_tree.Nodes.Clear();
			Add_Tree_Node( GUIScene, scene_tree.Nodes);

			//*-- If the scripts need to be displayed...
			if (include_scripts == true)
			{
				// The Scripts folder and its entries have no Tag, so they get the tree's default
				// color and are never expanded automatically.
				TreeNode scriptFolder = new TreeNode("Scripts");	
				scriptFolder.Checked = true;
				scene_tree.Nodes.Add(scriptFolder);

				// Iterate the scripts that are attached to this scene
				System.Collections.ArrayList scriptNames = GUIScene.Get_Script_Names();

				foreach (string name in scriptNames)
				{
					if (name != null)
					{
						TreeNode scriptBase = new TreeNode(name);
						scriptBase.Checked = true;
						scriptFolder.Nodes.Add(scriptBase);
					}
				}
			}

			//*-- Repaint colors
			Refresh_Node_Colors(scene_tree.Nodes);

			//*-- Expand the nodes that were expanded last time
			Process_Expand_And_Collapse_State(scene_tree.Nodes);
            
			//*-- Back to business
			scene_tree.EndUpdate();
		}
	
		/// <summary>
		/// Allows child components in this window to change the editor tool.
		/// </summary>
		internal DrawTool Tool
		{
			get
			{
				return CurrentTool;
			}
			set
			{
				CurrentTool = value;
			}
		}

		/// <summary>
		/// Deletes a component from the scene.
		/// </summary>
		public void Remove_Component( ComponentClass component)
		{
			GUIScene.Remove_Component( component);

			// Retrieve the form
			GUIEditorForm parent = this.MdiParent as GUIEditorForm;

			//if the parent is not NULL
			if (parent != null)
			{
                parent.Invalidate_Scene_Tree();
			}
		}

		/// <summary>
		/// Draws a non-changing drag rectangle
		/// </summary>
		public void Draw_Drag_Rectangle( RectangleF rect)
		{
			// Convert this rectangle to screen coordinates
			RectangleF WindowRect = Scene_To_Window( rect);

			// Scale the rectangle to client coordinates
			float windowX = WindowRect.X * this.ClientSize.Width;
			float windowY = WindowRect.Y * this.ClientSize.Height;
			float windowWidth = WindowRect.Width * this.ClientSize.Width;
			float windowHeight = WindowRect.Height * this.ClientSize.Height;

			// Draw the drag rectangle
			GDIHandle.DrawRectangle( DragPen, windowX, windowY, windowWidth, windowHeight);
		}

		/// <summary>
		/// Returns true if a particular point is over one of the selected components
		/// </summary>
		public bool Is_Over_Selected_Object( float x, float y)
		{
			if (SelectionList == null)
			{
				return false;
			}

			//*-- Check each component to see if the point is inside
			foreach (ComponentClass component in SelectionList)
			{
				if (component != null)
				{
					if (component.WorldBounds.Contains(x,y))
					{
						return true;
					}
				}
			}


			return false;
		}

		/// <summary>
		/// Selects all the objects that intersect with a certain rectangle.
		/// </summary>
		public void Select_Components( RectangleF rect, bool add_select)
		{
			// A rectangle smaller than 0.02 of the scene in both width and height counts as a
			// click. For example, 0.01 by 0.3 still counts as a drag.
			bool mustIntersect = (rect.Width < 0.02f) && (rect.Height < 0.02f);
			System.Collections.ArrayList intersections = this.GUIScene.Get_Intersecting_Components( rect, mustIntersect);

			//*-- We are additive selecting (control key down)
			if (add_select)
			{
				// An additive click on empty space keeps the current selection and raises no
				// event.
				if ((intersections == null) || (intersections.Count == 0))
				{
					return;
				}

				// This is the live selection list, so toggling changes it in place. The setter
				// below then sees the already changed list.
				System.Collections.ArrayList newSelection = this.Selected;
				if (newSelection == null)
				{
					newSelection = new System.Collections.ArrayList();
				}

				foreach (ComponentClass component in intersections)
				{
					// A Ctrl-selection toggles: components already selected are dropped, and
					// others are added.
					if (newSelection.Contains(component))
						newSelection.Remove(component);
					else
						newSelection.Add(component);
				}

				this.Selected = newSelection;
			}
			
			//*-- Override last selection, select new intersections
			else
			{
				// A non-additive selection takes the result as is, so a null result clears the
				// selection.
				this.Selected = intersections;
			}
		}

		/// <summary>
		/// Adds components to the selection, firing events only when asked to.
		/// </summary>
		public void Add_Selected( System.Collections.ArrayList objects, bool generate_events)
		{
			//*-- Make sure the old component sync up with the animation if need be..
			if (this.SelectionList != null)
				foreach (ComponentClass component in this.SelectionList)
					component.Sync_To_Animation_State();
			else
				SelectionList = new System.Collections.ArrayList();

			foreach (ComponentClass component in objects)
			{
				SelectionList.Add(component);
			}

			//*-- Update UI (only enable format align item when more than one selection)
			FormatAlignItem.Enabled = (this.SelectionList == null || this.SelectionList.Count <= 1) ? false : true;

			Refresh_Selection_Highlights();

			//*-- Notify observers that the selection has changed
			if ((generate_events == true) && (SelectionChanged != null))
				SelectionChanged(this,new System.EventArgs());
		}

		/// <summary>
		/// Removes components from the selection.
		/// </summary>
		public void Remove_Selected( System.Collections.ArrayList objects, bool generate_events)
		{
			//*-- Make sure the old component sync up with the animation if need be..
			if (this.SelectionList != null)
				foreach (ComponentClass component in this.SelectionList)
					component.Sync_To_Animation_State();
			else
				return;

			foreach (ComponentClass component in objects)
			{
				SelectionList.Remove(component);
			}

			// An emptied selection becomes null, which the rest of the class treats as nothing
			// selected.
			if (SelectionList.Count == 0)
			{
				SelectionList = null;
			}

			Refresh_Selection_Highlights();

			//*-- Notify observers that the selection has changed
			if ((generate_events == true) && (SelectionChanged != null))
				SelectionChanged(this,new System.EventArgs());
		}

		private void SceneEditWindow_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Convert screen coordinates to position within the scene
			if (CurrentTool != null)
			{
				// Client pixels become scene units by removing the letterbox offset and scale. For
				// example, in an 800 wide client with a 640 wide scene, WorldBounds.X is 0.1 and
				// Width is 0.8, so pixel 400 gives (0.5 - 0.1) / 0.8 = 0.5.
				float X = ((float)e.X / (float)ClientSize.Width - GUIScene.WorldBounds.X) / GUIScene.WorldBounds.Width;
				float Y = ((float)e.Y / (float)ClientSize.Height - GUIScene.WorldBounds.Y) / GUIScene.WorldBounds.Height;				

				CurrentTool.Update( X, Y);
                this.Cursor = CurrentTool.Get_Cursor(X, Y);
			}
            else
                this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Returns a new name for a component (given the scene it will be added to)
		/// </summary>
		/// <returns>a new name for a component</returns>
		public string Get_New_Component_Name(ComponentClass component, ComponentClass parent)
		{
			//*-- This isn't good
			if (GUIScene == null)
			{
				return "null";
			}
            return GUIScene.Get_New_Component_Name(component, parent);
		}

		private void SceneEditWindow_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// If the left mouse button pressed
			if( e.Button == MouseButtons.Left) 
			{
				// Left-button drags are ignored while zoomed, and a drag ends only if the tool
				// began one.
				if (Zoomed == false && CurrentTool != null && CurrentTool.IsDragging)
				{
					float X = ((float)e.X / (float)ClientSize.Width - GUIScene.WorldBounds.X) / GUIScene.WorldBounds.Width;
					float Y = ((float)e.Y / (float)ClientSize.Height - GUIScene.WorldBounds.Y) / GUIScene.WorldBounds.Height;

					IEditorCommand command = CurrentTool.End(X, Y);
					Perform_Command(command);
				}
			}

			// Right mouse button pressed
			else if( e.Button == MouseButtons.Right) 
			{
				//*-- Zoomed in
				if (Zoomed == true)
				{
					Clear_Zoom();
				}
			
				//*-- Zoomed out
				else
				{
					float X = ((float)e.X / (float)ClientSize.Width - GUIScene.WorldBounds.X) / GUIScene.WorldBounds.Width;
					float Y = ((float)e.Y / (float)ClientSize.Height - GUIScene.WorldBounds.Y) / GUIScene.WorldBounds.Height;

					//*-- Build a popup window with selection choices
					EditWindowContextMenu.MenuItems.Clear();
					// A zero-size rectangle at the pointer lists every component under that point.
					System.Collections.ArrayList MouseOvers = this.Scene.Get_Intersecting_Components(new RectangleF(X,Y,0,0),false);
					if (MouseOvers != null)
					{
						foreach (ComponentClass component in MouseOvers)
						{
							// The label is the component's FullName. SelectObjectHandler_Click
							// looks the component up again by this text.
							MenuItem objectItem = new MenuItem(component.FullName);
							objectItem.Click += new EventHandler(this.SelectObjectHandler_Click);
							EditWindowContextMenu.MenuItems.Add(objectItem);
						}
					}
					
					//*-- If we have items to show...
					if (EditWindowContextMenu.MenuItems.Count > 0)
						EditWindowContextMenu.Show(this,new Point(e.X,e.Y));
				
				}
			}
		}

		private void SceneEditWindow_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Focus is taken so that later key events, including arrows and Ctrl, reach this form.
			this.Focus();

			// If the left mouse button pressed
			if( e.Button == MouseButtons.Left) 
			{
				if (Zoomed == false && CurrentTool != null)
				{
					float X = ((float)e.X / (float)ClientSize.Width - GUIScene.WorldBounds.X) / GUIScene.WorldBounds.Width;
					float Y = ((float)e.Y / (float)ClientSize.Height - GUIScene.WorldBounds.Y) / GUIScene.WorldBounds.Height;

					CurrentTool.Begin( X, Y);
				}
			}
		}

		public void Add_Quad( ComponentClass parent)
		{
			// New quads start at the origin with 0.1 of the scene on each side.
			CreateQuadCommand command = new CreateQuadCommand( new RectangleF( 0, 0, 0.1f, 0.1f), parent);
			Perform_Command( command);
		}

		public void Add_Scriptable( ComponentClass parent)
		{
			CreateScriptableCommand command = new CreateScriptableCommand( new RectangleF( 0, 0, 0.1f, 0.1f), parent);
			Perform_Command( command);
		}

        /// <summary>
        /// Constructs a treenode list for a component.
        /// </summary>
        public void Add_Tree_Node(ComponentClass component, TreeNodeCollection nodes)
        {
            // Check for a bad pointer
            if (component == null)
            {
                return;
            }

            // Create a tree node for this component
            TreeNode newNode = new TreeNode(component.Name);
            newNode.Tag = component;
            // A checked node means the component is visible in the editor.
            newNode.Checked = !component.EditorHidden;
            nodes.Add(newNode);

            // Process the rest of the components
            System.Collections.ArrayList children = component.Get_Children();
            foreach (ComponentClass child in children)
            {
                this.Add_Tree_Node(child, newNode.Nodes);
            }
        }

		/// <summary>
		/// Expands nodes that (should still) be expanded.
		/// </summary>
		private void Process_Expand_And_Collapse_State(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in  nodes)
			{
				ComponentClass component = node.Tag as ComponentClass;
				if ((component != null) && (component.Expanded))
				{
					node.Expand();
					// Only expanded nodes are searched further, so children under a collapsed node
					// are never expanded.
					Process_Expand_And_Collapse_State(node.Nodes);
				}
			}
		}

        /// <summary>
        /// Recolors nodes (like animating ones to be red)
        /// </summary>
        private void Refresh_Node_Colors(TreeNodeCollection nodes)
        {
            if (nodes == null)
            {
                return;
            }

			//*-- Iterate all the elements
            foreach (TreeNode node in nodes)
            {
                ComponentClass component = node.Tag as ComponentClass;
                // The default color comes from node.TreeView, so the nodes must already be in a
                // tree when this runs.
                node.ForeColor = node.TreeView.ForeColor;

                if ((component != null) && (component.AnimationMode == true))
                {
                    node.ForeColor = Color.Red;
                }

                Refresh_Node_Colors(node.Nodes);
            }
        }

		/// <summary>
		/// Checks to see if the scene is saved.  If it isn't, it asks the user what the intent is.
		/// </summary>
		/// <returns>false if the user choose cancel, true if the user is finished with this scene.</returns>
		public bool Prompt_For_Save()
		{
			if (this.Saved == true)
			{
				return true;
			}

			String question = "Save changes to " + GUIScene.Name + "?";
			DialogResult result = MessageBox.Show( this, question, this.MdiParent.Text, MessageBoxButtons.YesNoCancel);
			switch( result)
			{
				case DialogResult.Yes:
					return Save();

				case DialogResult.No:
					// Discarding moves the save marker to the current cursor, so later Saved
					// checks treat the unsaved changes as handled.
					SaveCursor = CommandCursor;
					return true;

				case DialogResult.Cancel:
				default:
					return false;
			}
		}

		/// <summary>
		/// Save the scene.
		/// </summary>
		public bool Save()
		{
			// If the file name doesn't have length, use Save As
			if( Filename.Length == 0)
			{
				SaveSceneDialog.FileName = GUIScene.Name;
				if (SaveSceneDialog.ShowDialog( this) != DialogResult.OK)
				{
					return false;
				}
				Filename = SaveSceneDialog.FileName;
			}

            // Check if it exists.  If not, we need to ask if we want to check it into perforce.
            bool shouldPerforceAdd = false;
            try
            {
                // File.GetAttributes throws FileNotFoundException for a missing file. That is how
                // a brand-new file is detected; any other exception aborts the save.
                FileAttributes attributes = File.GetAttributes(Filename);
                // If the file is readonly, prohibit the save!
                if ((attributes & FileAttributes.ReadOnly) != 0)
                {
                    MessageBox.Show("File " + this.Filename + " is read only.  Scene cannot be saved.",
                                    "Soldalio GUI Editor",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand);
                    return false;
                }
            }
            catch (FileNotFoundException)
            {
                DialogResult answer = MessageBox.Show("Would you like to add file " + this.Filename + " to source control?",
                                                      "Soldalio GUI Editor",
                                                      MessageBoxButtons.YesNo,
                                                      MessageBoxIcon.Question);
                shouldPerforceAdd = (answer == DialogResult.Yes);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Soldalio GUI Editor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

			// The backup is taken from the file still on disk, before it is overwritten. The
			// return value is not checked, so the save continues even if the backup fails.
			Save_Revision( Filename);

			// Save the output to the file
			if (GUIScene.Save( TEMP_OUTPUT_FILE_NAME))
			{
                // Copy the temp file to the real file
                System.IO.File.Copy(TEMP_OUTPUT_FILE_NAME, Filename, true);
			}
			else
			{
				MessageBox.Show("Unknown error occurred during save!", "Soldalio GUI Editor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}

			// Delete the temp file
			System.IO.File.Delete(TEMP_OUTPUT_FILE_NAME);

			// Post the file to perforce if necessary and the user has wanted to do so
            if (shouldPerforceAdd) 
            {
                // Tell perforce about this file
				ZenvoTia.SourceControlClass.Add_File(Filename);
            }
            
			// Only a fully completed save moves the save marker.
			SaveCursor = CommandCursor;
			Update_Window_Text();
			return true;
		}

		/// <summary>
		/// Saves the scene as a name specified by the user.
		/// </summary>
		public bool Save_As()
		{
			// If the filename has length, set the dialog's filename to match
			if( Filename.Length > 0)
			{
				SaveSceneDialog.FileName = Filename;
			}
			else
			{
				SaveSceneDialog.FileName = GUIScene.Name;
			}

			// Show the dialog, if the user didn't press OK, just return
			if (SaveSceneDialog.ShowDialog( this) != DialogResult.OK)
			{
				return false;
			}

      		// Check if it exists.  If not, we need to ask if we want to check it into perforce.
            bool shouldPerforceAdd = false;
			Filename = SaveSceneDialog.FileName;
            try
            {
                FileAttributes attributes = File.GetAttributes(Filename);
                // If the file is readonly, prohibit the save!
                if ((attributes  & FileAttributes.ReadOnly) != 0)
                {
 					MessageBox.Show( "File " + Filename + " is read only.  Scene cannot be saved.",
									 "Soldalio GUI Editor",
									 MessageBoxButtons.OK,
									 MessageBoxIcon.Hand);
                    return false;
                }
            }
            catch (FileNotFoundException)
            {
				DialogResult answer = MessageBox.Show( "Would you like to add file " + Filename + " to source control?",
													   "Soldalio GUI Editor",
													   MessageBoxButtons.YesNo,
													   MessageBoxIcon.Question);
                shouldPerforceAdd = (answer == DialogResult.Yes);
            }
            catch (Exception e)
            {
				MessageBox.Show( e.Message, "Soldalio GUI Editor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

			// Save the output to the file
			if (GUIScene.Save( TEMP_OUTPUT_FILE_NAME))
			{
                // Copy the temp file to the real file
                System.IO.File.Copy(TEMP_OUTPUT_FILE_NAME, Filename, true);
			}
			else
			{
				MessageBox.Show("Unknown error occurred during save!", "Soldalio GUI Editor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}

			// Delete the temp file
			System.IO.File.Delete(TEMP_OUTPUT_FILE_NAME);

			// Post the file to perforce if necessary and the user has wanted to do so
            if (shouldPerforceAdd) 
            {
                // Tell perforce about this file
				ZenvoTia.SourceControlClass.Add_File(Filename);
            }

			SaveCursor = CommandCursor;
			Update_Window_Text();
			return true;

		}
		
		public void Load_Scene( string filename)
		{
			// Load the specified filename
			this.Filename = filename;
			// File names starting with "gamepad_", in any case, set this engine flag. It is set
			// before Load so the load already sees it.
			ZenvoTia.GUI.EngineClass.UseGamepadFiles = Path.GetFileName(this.Filename).StartsWith("gamepad_", true, CultureInfo.CurrentCulture);
			GUIScene.Load( filename);

			// Set the window size -- we will expand this in a minute when the window borders are known
			this.MinimumSize = new Size(0, 0);
			// The native size comes from the loaded file, so the window is sized only after Load.
			this.ClientSize = new Size( GUIScene.NativeWidth, GUIScene.NativeHeight);

			// Set the window min size so the window borders can't exceed the scene
			Size newMinSize = new Size();
			newMinSize.Width = GUIScene.NativeWidth + (this.Size.Width - this.ClientSize.Width);
			newMinSize.Height = GUIScene.NativeHeight + (this.Size.Height - this.ClientSize.Height);
			this.MinimumSize = newMinSize;

			Update_Window_Text();

			Get_Revisions( filename);
		}

		public void Revert_Scene( string filename, int revision_index)
		{
			// Load the specified filename
			this.Filename = filename;
			// For example, "menu.bui" with revision 3 loads "./GUIBACKUP/menu_3.bui". Filename
			// stays the real file, so the next save overwrites it with the reverted content.
			string revisionFilename = Path.GetFileNameWithoutExtension(this.Filename) + "_" + revision_index + ".bui";
			GUIScene.Load( "./GUIBACKUP/" + revisionFilename);

			// Set the window size -- we will expand this in a minute when the window borders are known
			this.MinimumSize = new Size(0, 0);
			this.ClientSize = new Size( GUIScene.NativeWidth, GUIScene.NativeHeight);

			// Set the window min size so the window borders can't exceed the scene
			Size newMinSize = new Size();
			newMinSize.Width = GUIScene.NativeWidth + (this.Size.Width - this.ClientSize.Width);
			newMinSize.Height = GUIScene.NativeHeight + (this.Size.Height - this.ClientSize.Height);
			this.MinimumSize = newMinSize;

			Update_Window_Text();

			Get_Revisions( filename);
		}

		private void SceneEditWindow_Closed(object sender, System.EventArgs e)
		{
			// Stopping the timer first means no render runs against a scene that is being torn
			// down.
			RenderTimer.Enabled = false;
			
			// Shut down the scene
			SceneClass tempScene = GUIScene;
			// GUIScene is cleared before shutdown so that Render and Update_Window_Text take their
			// null paths. The real object is held in tempScene until its Shutdown call.
			GUIScene = null;
			CurrentTool = null;
			DragPen.Dispose();
			GDIHandle.Dispose();
			CommandCursor = 0;
			CommandHistory.Clear();
			CornerHighlights = null;
			SafeZone = null;

			//*-- Let .NET clean up clipboards and other menu items floating around
			GC.Collect();
			GC.WaitForPendingFinalizers();

			UtilityScene = null;

			// It is the responsibility of the parent to call the SAVE method first if it wants to save,
			// and the responisbility of the child to inform the parent that they have unsaved data
			SelectionList = null;
			tempScene.Shutdown();
			tempScene = null;
			// The engines shut down in the reverse order of Create_GUI_Scene: GUI first, then
			// render.
			ZenvoTia.GUI.EngineClass.Shutdown();
			ZenvoTia.PGRender.EngineClass.Shutdown();
		}
		
		internal void Perform_Command( IEditorCommand command)
		{
			// If the command did not return an object
			if( command == null)
			{
				// Just quit because we didn't do anything
				return;
			}

			// Execute the command.  Regardless, we need to verify this command in the history
			command.Execute(this);

			// Some commands will not use the undo/redo history -- search modes, etc
			if( command.Add_To_Command_History() == true)
			{
				// If the new command follows undoes, remove all undone commands beyond this point
				CommandHistory.RemoveRange( this.CommandCursor, CommandHistory.Count - this.CommandCursor);
				CommandHistory.Add(command);
				CommandCursor++;
			}

			if( command.Affects_Structure() == true)
			{
				GUIEditorForm parent = this.MdiParent as GUIEditorForm;
				parent.Invalidate_Scene_Tree();
			}

			Refresh_Selection_Highlights();
			Update_Window_Text();
		}

		/// <summary>
		/// Returns the proper size mode depending on where the pointer is (with screen coordinates).
		/// </summary>
		internal SizeMode Get_Size_Mode(float x, float y)
		{
			if (CornerHighlights == null)
			{
				return SizeMode.None;
			}
			
			// Compute window coordinates of the pointer
			RectangleF viewport = this.GUIScene.WorldBounds;
			// The pointer is mapped back into the space where the handles were placed from
			// WorldBounds.
			float windowX = viewport.X + (x)*viewport.Width;
			float windowY = viewport.Y + (y)*viewport.Height;

			// Test against the odd draw primitives
            for (int Index = 1; Index < CornerHighlights.Length; Index += 2 )
			{
				DrawPrimitiveClass dp = CornerHighlights[Index];
				if (dp.Bounds.Contains(windowX, windowY))
				{
					// Only odd slots are tested, so Index % 8 + 1 is one of 2, 4, 6 or 8, for the
					// top, right, bottom and left midpoints. The first handle that contains the
					// point wins, searched in selection order.
					return (SizeMode)(Index % 8 + 1);
				}
			}


			// Return None
			return SizeMode.None;
		}

		/// <summary>
		/// Ghost a set of rectangles in the window.
		/// </summary>
		public void Ghost_Selected_Components(SizeMode mode, float x, float y)
		{
			if (SelectionList == null)
			{
				return;
			}

			// Ghost each of the selected components
			RectangleF[] newRects = new RectangleF[SelectionList.Count];
			int index = 0;
			foreach( ComponentClass component in SelectionList)
			{
				if( component != null)
				{
					// Each rectangle is the bounds the size command would produce for this mode
					// and pointer.
					RectangleF newBounds = SizeCommand.Get_Modified_Bounds(component.WorldBounds, mode, x, y);
					RectangleF rect = newBounds;
	
					// in order to draw the rectangle in windows, we have to convert the scene
					// coordinates into client coordinates
					rect.X *= this.ClientSize.Width;
					rect.Y *= this.ClientSize.Height;
					rect.Width *= this.ClientSize.Width;
					rect.Height *= this.ClientSize.Height;

					newRects[index] = rect;
				}
				index++;
			}
			GDIHandle.DrawRectangles( DragPen, newRects);
		}

		/// <summary>
		/// Returns true if the parameters are both inside selection boxes.
		/// </summary>
		internal bool Get_Should_Move( float x, float y)
		{
			if (CornerHighlights == null)
			{
				return false;
			}
			
			// Compute window coordinates of the pointer
			RectangleF viewport = this.GUIScene.WorldBounds;
			float windowX = viewport.X + (x)*viewport.Width;
			float windowY = viewport.Y + (y)*viewport.Height;

			// Test against the even draw primitives -- they are the outer corners
            for (int Index = 0; Index < CornerHighlights.Length; Index += 2)
			{
				DrawPrimitiveClass dp = CornerHighlights[Index];
				if (dp.Bounds.Contains(windowX, windowY))
				{
					return true;
				}
			}

			// Return I-Hope-You-Don't-Have-to-Move
			return false;
		}

		private void EditPasteItem_Click(object sender, System.EventArgs e)
		{
			GUIEditorForm parent = this.MdiParent as GUIEditorForm;

			// Get the selected item
			ListViewItem item = parent.SelectedLibraryItem;
		
			if( item != null)
			{
				// The tag is an array list of components representing the library item
				ArrayList libraryComponents = item.Tag as ArrayList;

				// Paste the item in the scene with it's current level of nesting
				ComponentClass parentToAddTo = this.Scene;
				if (this.Selected != null && this.Selected.Count == 1)
				{
					ComponentClass addTo = this.Selected[0] as ComponentClass;
					if (addTo != null && addTo.SupportsChildren)
					{
						parentToAddTo = addTo;
					}
				}

				// The offset is used before it is advanced, so the first paste after a reset lands
				// at no offset.
				Perform_Command( new PasteCommand( libraryComponents, parentToAddTo, PasteOffset));

				// Increment the paste offset
				PasteOffset.X += 0.02f;
				PasteOffset.Y += 0.02f;
				if (PasteOffset.X > 0.8f)
					PasteOffset.X = 0.0f;
				if (PasteOffset.Y > 0.2f)
					PasteOffset.Y = 0.0f;
			}
		}

		private void EditCopyItem_Click(object sender, System.EventArgs e)
		{
			// Quit if there are no selections in the window
			if( this.Selected == null || this.Selected.Count == 0)
			{
				return;
			}

			// Remove the scene from the selection if it is there and set a flag to add it back
			bool selectedScene = false;
			// The scene is taken out of the selection so it is not cloned into the library. The
			// list is edited directly, so no event fires, and the scene comes back at the end of
			// the list.
			if (this.Selected.Contains( this.GUIScene))
			{
				this.Selected.Remove( this.GUIScene);
				selectedScene = true;
			}

   			// Get the parent container window
			GUIEditorForm parent = this.MdiParent as GUIEditorForm;

			// Switch to the GUI library tab
			parent.Switch_To_Library_Tab();
			
			// Find a library item called "Clipboard Items"
			ListViewItem item = parent.Find_Library_Item("Clipboard Items");
			if( item == null)
			{
				item = new ListViewItem("Clipboard Items");
				parent.Add_Library_Item( item);
			}

			// Create clone information
			ArrayList library_items = new ArrayList();
			foreach( ComponentClass component in this.Selected)
			{
				ComponentClass newComponent = component.Clone() as ComponentClass;

				// Force the new copy to have the same bounds as the original
				newComponent.Bounds = component.WorldBounds;
        
				// Add the copy to the list of objects
				library_items.Add( newComponent);

				// Add the name to the list of sub items in the list view
				item.SubItems.Add( component.Name);
			}
			// The single "Clipboard Items" entry is reused, and each copy replaces its component
			// list.
			item.Tag = library_items;
			item.ImageIndex = 0;
			item.Selected = true;
			item.EnsureVisible();

			// Re-add the scene if it was selected before
			if (selectedScene == true)
			{
				this.Selected.Add( this.GUIScene);
				Refresh_Selection_Highlights();
			}
		}

		private void EditRedoItem_Click(object sender, System.EventArgs e)
		{
			Redo();
		}

		private void EditUndoItem_Click(object sender, System.EventArgs e)
		{
			Undo();
		}

		private void ViewNonVisualItem_Click(object sender, System.EventArgs e)
		{
			ViewNonVisualItem.Checked = ! ViewNonVisualItem.Checked;
		}

		public void Reset_Paste_Offset()
		{
			this.PasteOffset = new PointF( 0.0f, 0.0f);
		}

        /// <summary>
        /// This is so subsequent KeyDown events get passed through to us.
        /// </summary>
        protected override bool IsInputKey(Keys key_data)
        {
            switch (key_data)
            {
            case Keys.Up:
            case Keys.Down:
            case Keys.Left:
            case Keys.Right:
                return true;
            default:
                return base.IsInputKey(key_data);
            }
        }


		private void SceneEditWindow_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch( e.KeyCode)
			{
				// Delete clears the current selection
				case Keys.Delete:
				case Keys.Back:
                    // With nothing selected, the key is left unhandled.
                    if (this.Selected == null || this.Selected.Count == 0)
                        return;

                    //*-- Delete these components
					DeleteComponentCommand deleteCmd = new DeleteComponentCommand(Selected);
					Perform_Command( deleteCmd);

					// The key was processed
					e.Handled = true;
					break;

					// Move the selected components
				case Keys.A:
				case Keys.Left:
                    if (this.Selected == null || this.Selected.Count == 0)
                        return;

					// A nudge is one client pixel in scene units. For example, an 800 pixel wide
					// client moves by 0.00125.
					Perform_Command( new MoveCommand( this.Selected, -1.0f / (float)this.ClientSize.Width, 0.0f, (!ControlDown)));

					// The key was processed
					e.Handled = true;
					// SuppressKeyPress stops the letter keys from also producing a character.
					e.SuppressKeyPress = true;
					break;

				case Keys.D:
				case Keys.Right:
                    if (this.Selected == null || this.Selected.Count == 0)
                        return;

					Perform_Command( new MoveCommand( this.Selected, 1.0f / (float)this.ClientSize.Width, 0.0f, (!ControlDown)));

					// The key was processed
					e.Handled = true;
					e.SuppressKeyPress = true;
					break;

				case Keys.W:
				case Keys.Up:
                    if (this.Selected == null || this.Selected.Count == 0)
                        return;

					Perform_Command( new MoveCommand( this.Selected, 0.0f, -1.0f / (float)this.ClientSize.Height, (!ControlDown)));

					// The key was processed
					e.Handled = true;
					e.SuppressKeyPress = true;
					break;

				case Keys.S:
				case Keys.Down:
                    if (this.Selected == null || this.Selected.Count == 0)
                        return;

					Perform_Command( new MoveCommand( this.Selected, 0.0f, 1.0f / (float)this.ClientSize.Height, (!ControlDown)));

					// The key was processed
					e.Handled = true;
					e.SuppressKeyPress = true;
					break;

				case Keys.ControlKey:
					IsControlDown = true;

					// The key was processed
					e.Handled = true;
					break;
			}


		}

		private void SceneEditWindow_Leave(object sender, System.EventArgs e)
		{
			// Menu states are left alone while closing, once FormClosing has set the flag.
			if (FormIsClosing == false)
			{
				this.EditCopyItem.Enabled = false;
				this.EditPasteItem.Enabled = false;
			}
		}

        private void SceneEditWindow_Enter(object sender, System.EventArgs e)
        {
			if (FormIsClosing == false)
			{
				this.EditCopyItem.Enabled = true;
				this.EditPasteItem.Enabled = true;
			}
		}

        private void AlignLeftsItem_Click(object sender, System.EventArgs e)
        {
            // Alignment needs at least two items; FormatAlignItem is disabled below that.
            if (this.Selected == null || this.Selected.Count < 2)
            {
                return;
            }

            AlignCommand command = new AlignCommand(this.Selected, AlignCommand.AlignMode.Left);
           
            this.Perform_Command(command);
        }

        private void AlignCentersItem_Click(object sender, System.EventArgs e)
        {
            if (this.Selected == null || this.Selected.Count < 2)
            {
                return;
            }

            AlignCommand command = new AlignCommand(this.Selected, AlignCommand.AlignMode.Center);
           
            this.Perform_Command(command);
        }

        private void AlignRightsItem_Click(object sender, System.EventArgs e)
        {
            if (this.Selected == null || this.Selected.Count < 2)
            {
                return;
            }

            AlignCommand command = new AlignCommand(this.Selected, AlignCommand.AlignMode.Right);
           
            this.Perform_Command(command);
        }

        private void AlignTopsItem_Click(object sender, System.EventArgs e)
        {
            if (this.Selected == null || this.Selected.Count < 2)
            {
                return;
            }

            AlignCommand command = new AlignCommand(this.Selected, AlignCommand.AlignMode.Top);
           
            this.Perform_Command(command);
        }

        private void AlignMiddlesItem_Click(object sender, System.EventArgs e)
        {
            if (this.Selected == null || this.Selected.Count < 2)
            {
                return;
            }

            AlignCommand command = new AlignCommand(this.Selected, AlignCommand.AlignMode.Middle);
           
            this.Perform_Command(command);
        }

        private void AlignBottomsItem_Click(object sender, System.EventArgs e)
        {
            if (this.Selected == null || this.Selected.Count < 2)
            {
                return;
            }

            AlignCommand command = new AlignCommand(this.Selected, AlignCommand.AlignMode.Bottom);
           
            this.Perform_Command(command);
        }

        private void SceneEditWindow_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
            case Keys.ControlKey:
				IsControlDown = false;
				e.Handled = true;
				break;
			}
		}

        private void SpaceVerticalItem_Click(object sender, System.EventArgs e)
        {
            // Even spacing needs at least three items, because the two outer ones stay fixed as
            // ends.
            if (this.Selected == null || this.Selected.Count < 3)
            {
                return;
            }

            SpaceCommand command = new SpaceCommand(this.Selected, SpaceCommand.SpaceMode.Vertical);
           
            this.Perform_Command(command);
        }

        private void SpaceHorizontalItem_Click(object sender, System.EventArgs e)
        {
            if (this.Selected == null || this.Selected.Count < 3)
            {
                return;
            }

            SpaceCommand command = new SpaceCommand(this.Selected, SpaceCommand.SpaceMode.Horizontal);
           
            this.Perform_Command(command);
        }

        private void EditPasteTilesItem_Click(object sender, System.EventArgs e)
        {
            // The modal dialog takes focus, so a Ctrl release would not reach KeyUp. The flag is
            // cleared here so it cannot stay stuck on.
            this.IsControlDown = false;

            PasteTilesDialog dialog = new PasteTilesDialog();
            if (dialog.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            GUIEditorForm parent = this.MdiParent as GUIEditorForm;

            // Get the selected item
            ListViewItem item = parent.SelectedLibraryItem;

			if (item != null)
			{
				// The tag is an array list of components representing the library item
				ArrayList libraryComponents = item.Tag as ArrayList;

				// Paste the item in the scene with it's current level of nesting
				ComponentClass parentToAddTo = this.Scene;
				if (this.Selected != null && this.Selected.Count == 1)
				{
					ComponentClass addTo = this.Selected[0] as ComponentClass;
					if (addTo != null && addTo.SupportsChildren)
					{
						parentToAddTo = addTo;
					}
				}

				Perform_Command(new PasteCommand(libraryComponents, parentToAddTo, PasteOffset, dialog.XTiles, dialog.YTiles, dialog.XSpacing, dialog.YSpacing));

				// Increment the paste offset
				this.PasteOffset.X += 0.02f;
				this.PasteOffset.Y += 0.02f;
				if (PasteOffset.X > 0.8f)
					PasteOffset.X = 0.0f;
				if (PasteOffset.Y > 0.2f)
					PasteOffset.Y = 0.0f;
			}
		}

		/// <summary>
		/// A scene size change recomputes the same minimum size and centered bounds as Load_Scene
		/// and Resize.
		/// </summary>
		private void Scene_SizeChanged(object sender, System.EventArgs e)
		{
			// Set the window min size so the window borders can't exceed the scene
			Size newMinSize = new Size();
			newMinSize.Width = GUIScene.NativeWidth + (this.Size.Width - this.ClientSize.Width);
			newMinSize.Height = GUIScene.NativeHeight + (this.Size.Height - this.ClientSize.Height);
			this.MinimumSize = newMinSize;

			// Set the world bounds based on the scene aspect ration and visible space ratio
			RectangleF viewBounds = new RectangleF();
			// The scene keeps its native pixel size and is centered in the client. For example,
			// 640x480 in an 800x600 client gives a width and height of 0.8 and an offset of 0.1 on
			// each side.
			viewBounds.Width = (float)GUIScene.NativeWidth / (float)ClientSize.Width;
			viewBounds.Height = (float)GUIScene.NativeHeight / (float)ClientSize.Height;
			viewBounds.X = 0.5f - (viewBounds.Width / 2.0f);
			viewBounds.Y = 0.5f - (viewBounds.Height/ 2.0f);
			this.GUIScene.WorldBounds = viewBounds;
			//*-- This is a workaround for when the scene size changes.  Without this, the GUI
			// isn't resized
			this.Refresh();
		}
 
		private void EditRemoveScriptsItem_Click(object sender, System.EventArgs e)
		{
			GUIScene.Remove_Unreferenced_Scripts();

			GUIEditorForm gui_form = this.MdiParent as GUIEditorForm;

			gui_form.Invalidate_Scene_Tree();
			gui_form.Update_Properties_Tab();
		}

        private void SceneEditWindow_Resize(object sender, System.EventArgs e)
        {
			// A minimized window has a zero client size, which would make the bounds below divide
			// by zero.
			if (WindowState == FormWindowState.Minimized)
				return;

			//*-- Don't render if the scene doesn't exist
			RenderTimer.Enabled = false;
			if (GUIScene == null)
				return;

			//*-- Refresh the GDI rendering
			GDIHandle.Dispose();
			GDIHandle = this.CreateGraphics();

			// Set the world bounds based on the scene aspect ration and visible space ratio
			RectangleF viewBounds = new RectangleF();
			viewBounds.Width = (float)GUIScene.NativeWidth / (float)ClientSize.Width;
			viewBounds.Height = (float)GUIScene.NativeHeight / (float)ClientSize.Height;
			viewBounds.X = 0.5f - (viewBounds.Width / 2.0f);
			viewBounds.Y = 0.5f - (viewBounds.Height/ 2.0f);
			this.GUIScene.WorldBounds = viewBounds;

			//*-- Resize the PG engine
			ZenvoTia.PGRender.EngineClass.On_Resize( this);
			ZenvoTia.GUI.EngineClass.On_Resize(this.ClientSize.Width, this.ClientSize.Height);

			// Rebuild the drawing primitives for the scene
			GUIScene.Rebuild_Graphics();

			RenderTimer.Enabled = true;
			Refresh_Selection_Highlights();
		}

		/// <summary>
		/// Converts coordinates from scene coordinates to screen coordinates.
		/// </summary>
		public RectangleF	Scene_To_Window( RectangleF rect)
		{
			RectangleF newRect = new RectangleF();

			// Translate in scene coordinates
			RectangleF localBounds = this.GUIScene.WorldBounds;
			// This is the inverse of the mouse mapping. The result is still a fraction of the
			// client area, so callers multiply by ClientSize to get pixels.
			newRect.X = localBounds.X + (rect.X)*localBounds.Width;
			newRect.Y = localBounds.Y + (rect.Y)*localBounds.Height;
			newRect.Width = rect.Width*localBounds.Width;
			newRect.Height = rect.Height*localBounds.Height;

			return newRect;
		}

        private void ViewHiddenItem_Click(object sender, System.EventArgs e)
        {
            ViewHiddenItem.Checked = !ViewHiddenItem.Checked;
        }

        private void ViewAnimSheetItem_Click(object sender, System.EventArgs e)
        {
            GUIEditorForm parent = this.MdiParent as GUIEditorForm;
            parent.Create_Animation_Sheet();
        }



        private void SelectObjectHandler_Click(object sender, System.EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                ComponentClass component = this.Scene.Find_Component(menuItem.Text);
                if (component != null)
                {
                    System.Collections.ArrayList newSelections = new System.Collections.ArrayList();
                    newSelections.Add(component);
                    this.Selected = newSelections;
                }
            }
        }

		/// <summary>
		/// Save revision of the file on disk.
		/// </summary>
		public bool Save_Revision( string filename)
		{
			//*-- If the revision directory doesn't exist...
			if ((RevisionList.Count == 0) && (!Directory.Exists(REVISION_DIRECTORY_NAME)))
			{
				try
				{
					Directory.CreateDirectory( REVISION_DIRECTORY_NAME);
				}
				catch (System.Exception)
				{
					MessageBox.Show("Unable to create revision directory!",
									"Soldalio GUI Editor",
									MessageBoxButtons.OK,
									MessageBoxIcon.Hand);
					return false;
				}
			}

			// If the file hasn't been saved, exit out -- we don't have a filename to use
			if (!File.Exists( filename))
			{
				return true;
			}

			// Get the revision filename		
			string revisionFilename = REVISION_DIRECTORY_NAME + "/" + Path.GetFileNameWithoutExtension(filename) + "_";

			// Copy the current file to the _temp file
			try
			{
				// The file on disk is staged under the temp name inside the backup folder before
				// any rename. File.Copy is called without overwrite, so a temp file left there by
				// an earlier failure makes this step fail.
				File.Copy( filename, REVISION_DIRECTORY_NAME + "/" + TEMP_OUTPUT_FILE_NAME);
			}
			catch (System.Exception)
			{
				MessageBox.Show("Unable to create revision backup!",
								"Soldalio GUI Editor",
								MessageBoxButtons.OK,
								MessageBoxIcon.Hand);
				return false;
			}

			// Move all the backup files
			try
			{
				// Backups shift from the highest number down, so each File.Move lands on a free
				// name. With three backups, _2 moves to _3, then _1 to _2, then _0 to _1. The
				// indices come from RevisionList.Count, so that list must match the files on disk,
				// or a move fails on a missing source or an existing target.
				for (int index = RevisionList.Count; index > 0; index--)
				{
					File.Move( revisionFilename + (index-1) + ".bui", revisionFilename + index + ".bui");
				}

				// If too many files exist, delete the highest revision and remove revision numbers
				if (RevisionList.Count >= REVISION_COUNT)
				{
					File.Delete( revisionFilename + RevisionList.Count + ".bui");
					RevisionList.RemoveAt(RevisionList.Count - 1);
				}

				// Move the _temp file into the 0th spot
				File.Move( REVISION_DIRECTORY_NAME + "/" + TEMP_OUTPUT_FILE_NAME, revisionFilename + "0.bui");
			}
			catch (System.Exception)
			{
				MessageBox.Show("Unable to update revision backups!",
								"Soldalio GUI Editor",
								MessageBoxButtons.OK,
								MessageBoxIcon.Hand);
				return false;
			}

			DateTime time = File.GetLastWriteTime( revisionFilename + "0.bui");
			// RevisionList holds the write times newest first, so entry i always describes file
			// _i.
			RevisionList.Insert( 0, time);

			if (RevisionSavedInternal != null)
				RevisionSavedInternal(this,null);

			return true;
		}

		/// <summary>
		/// Builds a list of revisions based on the last write time of the files in the revision directory.
		/// </summary>
		public bool Get_Revisions( string filename)
		{
			//*-- Clear the list
			RevisionList.Clear();

			// If the file hasn't been saved, exit out -- we don't have a filename to use
			string revisionFilename = REVISION_DIRECTORY_NAME + "/" + Path.GetFileNameWithoutExtension(filename) + "_";
			if (!File.Exists( revisionFilename + "0.bui"))
			{
				return false;
			}

			// Build the file list
			for (int index = 0; index < REVISION_COUNT; index++)
			{
				// The scan stops at the first missing number, so a gap hides every later backup.
				if (!File.Exists( revisionFilename + index + ".bui"))
					break;

				RevisionList.Add(File.GetLastWriteTime(revisionFilename + index + ".bui"));
			}

			if (RevisionsLoadedInternal != null)
				RevisionsLoadedInternal( this, null);

			return true;
		}

		/// <summary>
		/// Returns a list of revisions for this scene, newest first
		/// </summary>
		public ArrayList Get_Revision_List()
		{
			//*-- Quit if there are no revisions
			if ((this.RevisionList == null) || (this.RevisionList.Count == 0))
				return null;
				
			// The copy keeps the order of RevisionList, so index 0 is the newest backup.
			ArrayList times = new ArrayList(this.RevisionList.Count);
			foreach (object revision in this.RevisionList)
			{
				System.DateTime time = (System.DateTime)revision;
				times.Add(time);
			}

			return times;
		}

		/// <summary>
		/// Clears all revisions of the scene
		/// </summary>
		public bool Clear_Revisions()
		{
			// This relies on RevisionList.Count matching the files, deleting _0 up to _(Count -
			// 1). If a delete fails, the list is kept.
			string revisionFilename = Path.GetFileNameWithoutExtension(Filename) + "_";

			//*-- Clear the directory
			int index = 0;
			try
			{
				foreach (object file in this.RevisionList)
				{
					File.Delete("./GUIBACKUP/" + revisionFilename + index + ".bui");
					index++;
				}

				this.RevisionList.Clear();
			}
			catch (System.Exception)
			{
				MessageBox.Show("Unable to clear revisions!",
								"Soldalio GUI Editor",
								MessageBoxButtons.OK,
								MessageBoxIcon.Hand);
				return false;
			}

			if (RevisionsClearedInternal != null)
				RevisionsClearedInternal(this,null);

			return true;
		}

		/// <summary>
		/// Clears all files in the revision directory.
		/// </summary>
		public bool Clear_All_Revisions()
		{
			//*-- Clear the internal list
			this.RevisionList.Clear();			

			// Clear the directory
			try
			{
					// This removes the whole backup folder, including the backups of every other
					// scene.
					Directory.Delete( REVISION_DIRECTORY_NAME, true);
			}
			catch (System.Exception)
			{
				MessageBox.Show("Unable to clear all revisions!",
								"Soldalio GUI Editor",
								MessageBoxButtons.OK,
								MessageBoxIcon.Hand);
				return false;
			}

			if (RevisionsClearedInternal != null)
				RevisionsClearedInternal(this,null);

			return true;
		}

		/// <summary>
		/// Returns if the scene is zoomed
		/// </summary>
		public bool Zoomed
		{
			get
			{
				return ZoomedInternal;
			}
		}

		/// <summary>
		/// Zooms into a specified region of the scene
		/// </summary>
		public void Zoom( RectangleF bounds)
		{
			ZenvoTia.GUI.EngineClass.Zoom( bounds);
			UtilityScene.Zoom( bounds);

            // Set the form border style
			this.FormBorderStyle = FormBorderStyle.Fixed3D;

                // Set the zoom state
			this.ZoomedInternal = true;
		}

		/// <summary>
		/// Sets zoom back to zoom out state
		/// </summary>
		public void Clear_Zoom()
		{
			ZenvoTia.GUI.EngineClass.Clear_Zoom();
			UtilityScene.Clear_Zoom();

            // Set the form border style back to what it was
			this.FormBorderStyle = FormBorderStyle.Sizable;

                // Set if the flag isn't zoomed anymore
			this.ZoomedInternal = false;
		}

        /// <summary>
		/// Updates the window text to contain the filename for this scene.
		/// </summary>
		private void Update_Window_Text()
		{
			if( GUIScene == null)
			{
				this.Text = "(no scene)";
				return;
			}

			this.Text = this.GUIScene.Name;

			// Create the path name
			if( this.Filename.Length > 0)
			{
				this.Text += " - ";
				// The title reads "Name - path", then " (read only)" if the file has that
				// attribute, then "*" when unsaved.
				this.Text += Filename;

				// Check whether this file is read-only
				FileAttributes attributes = File.GetAttributes( this.Filename);
				if ((attributes & FileAttributes.ReadOnly) != 0)
				{
					this.Text += " (read only)";
				}
			}
			if( this.Saved == false)
			{
				this.Text += "*";
			}
		}

		private void SceneEditWindow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			this.FormIsClosing = true;
		}

        private void ViewSafeItem_Click(object sender, System.EventArgs e)
        {
            //*-- Create the safe area handles
            this.ViewSafeItem.Checked = !this.ViewSafeItem.Checked;
            if (this.ViewSafeItem.Checked)
            {
                this.SafeZone = new DrawPrimitiveClass[4];
                this.SafeZone[0] = new DrawPrimitiveClass();
                // The safe zone is four bars 0.01 thick with a 0.04 margin: the left bar covers
                // 0.04 to 0.05, the right bar 0.95 to 0.96, and each spans 0.04 to 0.96.
                this.SafeZone[0].Set_Position(0.04f, 0.04f);
                this.SafeZone[0].Set_Size(0.01f, 0.92f);
                this.SafeZone[0].Scene = this.UtilityScene;

                this.SafeZone[1] = new DrawPrimitiveClass();
                this.SafeZone[1].Set_Position(0.04f, 0.04f);
                this.SafeZone[1].Set_Size(0.92f, 0.01f);
                this.SafeZone[1].Scene = this.UtilityScene;

                this.SafeZone[2] = new DrawPrimitiveClass();
                this.SafeZone[2].Set_Position(0.95f, 0.04f);
                this.SafeZone[2].Set_Size(0.01f, 0.92f);
                this.SafeZone[2].Scene = this.UtilityScene;

                this.SafeZone[3] = new DrawPrimitiveClass();
                this.SafeZone[3].Set_Position(0.04f, 0.95f);
                this.SafeZone[3].Set_Size(0.92f, 0.01f);
                this.SafeZone[3].Scene = this.UtilityScene;
            }
            else //*-- Clean up the safe area handles...
            {
                if (this.SafeZone != null)
                {
                    foreach (DrawPrimitiveClass dp in SafeZone)
                    {
						if (dp != null)
						{
							dp.Dispose();
						}
                    }
                }
            }
        }
    }
}
