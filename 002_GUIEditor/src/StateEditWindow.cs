using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using ZenvoTia.GUI;

namespace GUIEditor
{
	/// <summary>
	/// Form for editing a state
	/// </summary>
	public class StateEditWindow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox EditStateName;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.ListBox ActionList;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button NewActionButton;
		private System.Windows.Forms.Button RemoveActionButton;
		private System.Windows.Forms.ErrorProvider NameError;
		private System.Windows.Forms.ErrorProvider SourceError;
		private System.Windows.Forms.Label SourceLabel;
		private System.Windows.Forms.GroupBox ActionPropertiesGroup;
		private System.Windows.Forms.ComboBox ActionTypeCombo;
		private System.Windows.Forms.Label ActionTypeLabel;
		private System.Windows.Forms.Panel TypeSpecificPanel;
		private System.Windows.Forms.ListBox EventTypeList;
		private System.Windows.Forms.TreeView EventSourceTree;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Required designer variable
		/// </summary>
		private System.ComponentModel.Container components = null;

		private StateClass OriginalState;			///< The original state for this scriptable object
		private StateClass EditedState;				///< The state we are currently editing
		private ScriptableClass Scriptable;			///< Scriptable object to which this state belongs
		private string EventName;					///< Current event we are editing
		private ComponentClass Source;				///< Current source object we are editing for this state

		/// <summary>
		/// Constructor
		/// </summary>
		public StateEditWindow(ScriptableClass owner,StateClass state)
		{
			InitializeComponent();

			Scriptable = owner;
			OriginalState = state;
			if (OriginalState == null)
			{
				// With no state given, the dialog creates a new state instead of editing an
				// existing one.
				EditedState = new StateClass();
			}
			else
			{
				// All edits go to a clone, so the original state stays unchanged until OK replaces
				// it in the owner.
				EditedState = OriginalState.Clone() as StateClass;
			}

			// set our caption
			Text=Scriptable.Name + ": Edit state";
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StateEditWindow));
			this.label1 = new System.Windows.Forms.Label();
			this.EditStateName = new System.Windows.Forms.TextBox();
			this.OK = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.ActionList = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.SourceLabel = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.NewActionButton = new System.Windows.Forms.Button();
			this.RemoveActionButton = new System.Windows.Forms.Button();
			this.NameError = new System.Windows.Forms.ErrorProvider();
			this.SourceError = new System.Windows.Forms.ErrorProvider();
			this.ActionPropertiesGroup = new System.Windows.Forms.GroupBox();
			this.TypeSpecificPanel = new System.Windows.Forms.Panel();
			this.ActionTypeCombo = new System.Windows.Forms.ComboBox();
			this.ActionTypeLabel = new System.Windows.Forms.Label();
			this.EventTypeList = new System.Windows.Forms.ListBox();
			this.EventSourceTree = new System.Windows.Forms.TreeView();
			this.label3 = new System.Windows.Forms.Label();
			this.ActionPropertiesGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(34, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name";
			// 
			// EditStateName
			// 
			this.EditStateName.Location = new System.Drawing.Point(16, 24);
			this.EditStateName.Name = "EditStateName";
			this.EditStateName.Size = new System.Drawing.Size(248, 20);
			this.EditStateName.TabIndex = 1;
			this.EditStateName.Text = "";
			this.EditStateName.Validated += new System.EventHandler(this.EditStateName_Validated);
			// 
			// OK
			// 
			this.OK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.OK.Location = new System.Drawing.Point(312, 432);
			this.OK.Name = "OK";
			this.OK.Size = new System.Drawing.Size(72, 24);
			this.OK.TabIndex = 2;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// Cancel
			// 
			this.Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.Location = new System.Drawing.Point(384, 432);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new System.Drawing.Size(72, 24);
			this.Cancel.TabIndex = 3;
			this.Cancel.Text = "Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// ActionList
			// 
			this.ActionList.Location = new System.Drawing.Point(16, 256);
			this.ActionList.Name = "ActionList";
			this.ActionList.Size = new System.Drawing.Size(152, 134);
			this.ActionList.TabIndex = 6;
			this.ActionList.SelectedIndexChanged += new System.EventHandler(this.ActionList_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(33, 16);
			this.label2.TabIndex = 8;
			this.label2.Text = "Event";
			// 
			// SourceLabel
			// 
			this.SourceLabel.AutoSize = true;
			this.SourceLabel.Location = new System.Drawing.Point(232, 64);
			this.SourceLabel.Name = "SourceLabel";
			this.SourceLabel.Size = new System.Drawing.Size(40, 16);
			this.SourceLabel.TabIndex = 9;
			this.SourceLabel.Text = "Source";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(16, 240);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(41, 16);
			this.label4.TabIndex = 10;
			this.label4.Text = "Actions";
			// 
			// NewActionButton
			// 
			this.NewActionButton.Location = new System.Drawing.Point(16, 400);
			this.NewActionButton.Name = "NewActionButton";
			this.NewActionButton.Size = new System.Drawing.Size(72, 24);
			this.NewActionButton.TabIndex = 15;
			this.NewActionButton.Text = "Add new...";
			this.NewActionButton.Click += new System.EventHandler(this.NewActionButton_Click);
			// 
			// RemoveActionButton
			// 
			this.RemoveActionButton.Location = new System.Drawing.Point(96, 400);
			this.RemoveActionButton.Name = "RemoveActionButton";
			this.RemoveActionButton.Size = new System.Drawing.Size(72, 24);
			this.RemoveActionButton.TabIndex = 16;
			this.RemoveActionButton.Text = "Remove";
			this.RemoveActionButton.Click += new System.EventHandler(this.RemoveActionButton_Click);
			// 
			// NameError
			// 
			this.NameError.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.NameError.ContainerControl = this;
			// 
			// SourceError
			// 
			this.SourceError.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.SourceError.ContainerControl = this;
			// 
			// ActionPropertiesGroup
			// 
			this.ActionPropertiesGroup.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ActionPropertiesGroup.Controls.Add(this.TypeSpecificPanel);
			this.ActionPropertiesGroup.Controls.Add(this.ActionTypeCombo);
			this.ActionPropertiesGroup.Controls.Add(this.ActionTypeLabel);
			this.ActionPropertiesGroup.Location = new System.Drawing.Point(208, 248);
			this.ActionPropertiesGroup.Name = "ActionPropertiesGroup";
			this.ActionPropertiesGroup.Size = new System.Drawing.Size(248, 176);
			this.ActionPropertiesGroup.TabIndex = 7;
			this.ActionPropertiesGroup.TabStop = false;
			this.ActionPropertiesGroup.Text = "Selected Action Properties";
			// 
			// TypeSpecificPanel
			// 
			this.TypeSpecificPanel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.TypeSpecificPanel.Location = new System.Drawing.Point(8, 64);
			this.TypeSpecificPanel.Name = "TypeSpecificPanel";
			this.TypeSpecificPanel.Size = new System.Drawing.Size(224, 104);
			this.TypeSpecificPanel.TabIndex = 2;
			// 
			// ActionTypeCombo
			// 
			this.ActionTypeCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ActionTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ActionTypeCombo.Location = new System.Drawing.Point(8, 32);
			this.ActionTypeCombo.Name = "ActionTypeCombo";
			this.ActionTypeCombo.Size = new System.Drawing.Size(224, 21);
			this.ActionTypeCombo.TabIndex = 1;
			this.ActionTypeCombo.SelectedIndexChanged += new System.EventHandler(this.ActionTypeCombo_SelectedIndexChanged);
			// 
			// ActionTypeLabel
			// 
			this.ActionTypeLabel.AutoSize = true;
			this.ActionTypeLabel.Location = new System.Drawing.Point(8, 16);
			this.ActionTypeLabel.Name = "ActionTypeLabel";
			this.ActionTypeLabel.Size = new System.Drawing.Size(29, 16);
			this.ActionTypeLabel.TabIndex = 0;
			this.ActionTypeLabel.Text = "Type";
			// 
			// EventTypeList
			// 
			this.EventTypeList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.EventTypeList.Location = new System.Drawing.Point(16, 80);
			this.EventTypeList.Name = "EventTypeList";
			this.EventTypeList.Size = new System.Drawing.Size(208, 134);
			this.EventTypeList.TabIndex = 18;
			this.EventTypeList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.EventTypeList_DrawItem);
			this.EventTypeList.SelectedIndexChanged += new System.EventHandler(this.EventTypeList_SelectedIndexChanged);
			// 
			// EventSourceTree
			// 
			this.EventSourceTree.HideSelection = false;
			this.EventSourceTree.ImageIndex = -1;
			this.EventSourceTree.Location = new System.Drawing.Point(232, 80);
			this.EventSourceTree.Name = "EventSourceTree";
			this.EventSourceTree.SelectedImageIndex = -1;
			this.EventSourceTree.Size = new System.Drawing.Size(224, 136);
			this.EventSourceTree.TabIndex = 19;
			this.EventSourceTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.EventSourceTree_AfterSelect);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 240);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(41, 16);
			this.label3.TabIndex = 10;
			this.label3.Text = "Actions";
			// 
			// StateEditWindow
			// 
			this.AcceptButton = this.OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.Cancel;
			this.ClientSize = new System.Drawing.Size(466, 464);
			this.ControlBox = false;
			this.Controls.Add(this.EventSourceTree);
			this.Controls.Add(this.EventTypeList);
			this.Controls.Add(this.RemoveActionButton);
			this.Controls.Add(this.NewActionButton);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.SourceLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.EditStateName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.ActionPropertiesGroup);
			this.Controls.Add(this.ActionList);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = System.Drawing.Icon.FromHandle(new System.Drawing.Bitmap(16, 16).GetHicon());
			this.Name = "StateEditWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Edit State";
			this.Load += new System.EventHandler(this.StateEditWindow_Load);
			this.Closed += new System.EventHandler(this.StateEditWindow_Closed);
			this.ActionPropertiesGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Validate OK Button Press
		/// </summary>
		private void OK_Click(object sender, System.EventArgs e)
		{
			// Validate name
			if (EditedState.Name.Length == 0)
			{
				NameError.SetError(EditStateName,"You must provide a name for this state.");
				EditStateName.SelectAll();
				return;
			}

			try
			{
				GUIEditorForm.Validate_Name(EditedState.Name,null);
			}
			catch (ArgumentException exp)
			{
				NameError.SetError(EditStateName,exp.Message);
				EditStateName.SelectAll();
				return;
			}

			// Remove our original state if it is being edited
			if (OriginalState != null)
			{
				// The original is removed before Add_State, so keeping the same name on an edited
				// state is not reported as a duplicate of itself.
				Scriptable.Remove_State(OriginalState);
			}

			// Add_State returns false when the name clashes with another state; the dialog then
			// stays open.
			if (!Scriptable.Add_State(EditedState))
			{
				NameError.SetError(EditStateName,"Another state with this name already exists.");
				EditStateName.SelectAll();
				if (OriginalState != null)
				{
					Scriptable.Add_State(OriginalState);
				}
				return;
			}

			// close window (a modal dialog closes once its result is set)
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Cancel window
		/// </summary>
		private void Cancel_Click(object sender, System.EventArgs e)
		{		
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Update our state since name has changed
		/// </summary>
		private void EditStateName_Validated(object sender, System.EventArgs e)
		{
			// The state name is updated only when the text box validates, so OK checks the name
			// stored here.
			EditedState.Name = EditStateName.Text;
		}

		/// <summary>
		/// Sets up dialog controls from the state being edited and the owner's scene
		/// </summary>
		private void Init_Controls()
		{
			Init_Action_Type_Combo();

			// Attempt to get owner form so we can get scene tree
			GUIEditorForm form =
				Owner as GUIEditorForm;

			if (form != null)
			{
				EventSourceTree.BeginUpdate();
				form.EditorWindow.Build_Scene_Tree(EventSourceTree,false);
				EventSourceTree.SelectedNode = form.Find_Node(Scriptable,EventSourceTree.Nodes);
				// EventName is still null here, so every node gets the default colour; the event
				// selection below recolours them.
				Refresh_Node_Colors(EventSourceTree.Nodes);
				EventSourceTree.EndUpdate();
			}

			EditStateName.Text = EditedState.Name;
			EventTypeList.BeginUpdate();
			// The first three entries are lifecycle events with no source; engine events are
			// appended after them, skipping null names.
			EventTypeList.Items.Add("On Enter");
			EventTypeList.Items.Add("On Update");
			EventTypeList.Items.Add("On Exit");
			foreach (string eventName in EngineClass.Events)
			{
				if (eventName != null)
				{
					EventTypeList.Items.Add(eventName);
				}
			}	
			// Setting the index raises SelectedIndexChanged, which sets EventName and Source and
			// loads the first action list.
			EventTypeList.SelectedIndex = 0;
			EventTypeList.EndUpdate();
		}

		/// <summary>
		/// The event type selection has changed so we need to update list of actions
		/// </summary>
		private void EventTypeList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string name = EventTypeList.SelectedItem as string;

			// Only engine events come from a scene element, so the source tree is hidden for
			// lifecycle events and Source becomes null.
			EventSourceTree.Visible = EngineClass.Is_Event(name);
			SourceLabel.Visible = EventSourceTree.Visible;

			EventName = EventTypeList.SelectedItem as string;

			Refresh_Node_Colors(EventSourceTree.Nodes);
			EventSourceTree.Refresh();

			// If it is a GUI generated event then we need to get source of event
			if (EngineClass.Is_Event(EventName))
			{
				if(EventSourceTree.SelectedNode == null)
				{
					EventSourceTree.SelectedNode = EventSourceTree.Nodes[0];
				}
				Source = EventSourceTree.SelectedNode.Tag as ComponentClass;
			}
			else
			{
				Source = null;
			}

			Refresh_Action_List();
		}

		/// <summary>
		/// Refreshes list of actions based on type of event that is selected
		/// </summary>
		private void Refresh_Action_List()
		{
			if (EventName == null)
			{
				return;
			}

			ActionList.BeginUpdate();
			// Actions are stored per event and source pair; Source is null for lifecycle events.
			ActionList.DataSource = EditedState.Get_Actions(EventName,Source);
			if (ActionList.DataSource != null)
			{
				ActionList.DisplayMember = "Name";
			}
			ActionList.EndUpdate();
			// Rebinding can change the selected action, so the property panel is rebuilt.
			Update_Action_Properties();
		}

		/// <summary>
		/// Adds new action to our state
		/// </summary>
		private void NewActionButton_Click(object sender, System.EventArgs e)
		{
			// Create default action
			ActionClass action = new InvokeLuaFunction();
			// New actions start as InvokeLuaFunction; the type combo can change it afterwards.
			EditedState.Add_Action(EventName,Source,action);

			// refresh list and select newly added node
			Refresh_Action_List();
			// The list is bound to the state's action objects, so the new action can be selected
			// by reference.
			ActionList.SelectedItem = action;			
			
			// Repaint so the red highlight on events and tree nodes shows the new action.
			EventTypeList.Refresh();
			Refresh_Node_Colors(EventSourceTree.Nodes);
			EventSourceTree.Refresh();
		}

		/// <summary>
		/// This event is raised when our form is closed and cleans up any resource
		/// </summary>
		private void StateEditWindow_Closed(object sender, System.EventArgs e)
		{
			// Unbind the list before the states are disposed so it no longer refers to their
			// actions.
			ActionList.DataSource = null;
			if (OriginalState != null)
			{
				OriginalState.Dispose();
			}
			EditedState.Dispose();
		}

		/// <summary>
		/// Refreshes type specific panel based on action that is selected
		/// </summary>
		private void Update_Action_Properties()
		{
			// A new property control is built for each selection; the old one is dropped here.
			TypeSpecificPanel.Controls.Clear();
			
			ActionClass action = ActionList.SelectedItem as ActionClass;

			if (action == null)
			{
				RemoveActionButton.Enabled = false;
				ActionPropertiesGroup.Enabled = false;			
				return;
			}
			
			RemoveActionButton.Enabled = true;
			ActionPropertiesGroup.Enabled = true;

			// Setup type dropdown 
			ActionTypeCombo.SelectedItem = action.GetType();

			// Setup type specific panel
			UserControl control = null;

			InvokeLuaFunction luaFunction = action as InvokeLuaFunction;
			SetState setState = action as SetState;
			SetHidden setHidden = action as SetHidden;
			RaiseEvent raiseEvent = action as RaiseEvent;
			PlayAnimation playAnimation = action as PlayAnimation;

			// Action types with no matching properties control leave the panel empty.
			if (luaFunction != null)
			{
				control = new InvokeLuaProperties(luaFunction,Scriptable);
			}
			else if (setState != null)
			{
				control = new SetStateProperties(setState,Scriptable);
			}
			else if (setHidden != null)
			{
				control = new SetHiddenProperties(setHidden,Scriptable);
			}
			else if (raiseEvent != null)
			{
				control = new RaiseEventProperties(raiseEvent,Scriptable);
			}
			else if (playAnimation != null)
			{
				control = new PlayAnimationProperties(playAnimation,Scriptable);
			}

			// Add control to panel
			if (control != null)
			{
				TypeSpecificPanel.Controls.Add(control);
			}
		}

		/// <summary>
		/// Refreshes property group based on action that is selected
		/// </summary>
		private void ActionList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Update_Action_Properties();
		}

		/// <summary>
		/// Initialize our action type combo box so it is a list of types of action we can create
		/// </summary>
		private void Init_Action_Type_Combo()
		{
			ActionTypeCombo.BeginUpdate();
			
			Type actionClass = typeof(ActionClass);
			ArrayList derivedTypes = new ArrayList();
	
			// Walk over each type within our assembly looking for subclasses of ActionClass
			System.Reflection.Assembly assembly = actionClass.Assembly;
			// Only subclasses of ActionClass in its own assembly are offered; ActionClass itself
			// is excluded by IsSubclassOf.
			foreach (Type type in assembly.GetTypes())
			{
				// We only want types derived from ActionClass
				if (type.IsSubclassOf(actionClass))
				{			
					derivedTypes.Add(type);
				}
			}

			// Update combo box
			ActionTypeCombo.DataSource = derivedTypes;
			ActionTypeCombo.DisplayMember = "Name";
			
			// No action is selected yet, so this disables Remove and the property group.
			Update_Action_Properties();

			ActionTypeCombo.EndUpdate();
		}

		/// <summary>
		/// Called when we want to replace our action class with a different one
		/// </summary>
		private void ActionTypeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Attempt to get current action
			ActionClass currentAction =
				ActionList.SelectedItem as ActionClass;

			if (currentAction == null)
			{
				return;
			}

			// Only replace action if type actually changes
			if (currentAction.GetType() != ActionTypeCombo.SelectedItem)
			{
				// Attempt to create new instance of derived class
				Type derivedClass = ActionTypeCombo.SelectedItem as Type;
				// The replacement has a public parameterless constructor's defaults; settings of
				// the old action are not carried over.
				ActionClass action = Activator.CreateInstance(derivedClass) as ActionClass;

				// Replace it in our list of actions
				EditedState.Replace_Action(currentAction,action);

				// Restore index of selected item and refresh property display
				int index = ActionList.SelectedIndex;
				// Rebinding loses the selection, so it is restored by position.
				Refresh_Action_List();
				ActionList.SelectedIndex = index;
			}
		}

		/// <summary>
		/// Removes a specific action 
		/// </summary>
		private void RemoveActionButton_Click(object sender, System.EventArgs e)
		{
			// Attempt to remove current action 
			ActionClass action = ActionList.SelectedItem as ActionClass;
			if (action != null)
			{
				EditedState.Remove_Action(action);
			}

			// Refresh action list and select the action before the removed one
			int index = ActionList.SelectedIndex;
			Refresh_Action_List();
			if (ActionList.Items.Count > 0)
			{
				// Selects the item before the removed one; removing item 0 gives -1, which leaves
				// nothing selected.
				ActionList.SelectedIndex = index-1;
			}
			EventTypeList.Refresh();
			Refresh_Node_Colors(EventSourceTree.Nodes);
			EventSourceTree.Refresh();
		}

		/// <summary>
		/// Draws items in event type list so that events that have actions are drawn in red
		/// </summary>
		private void EventTypeList_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// First draw whole background
			e.DrawBackground();

			// Check we are dealing with valid item
			if (e.Index >= 0)
			{
				// Get text and see if it has any actions
				string name = EventTypeList.Items[e.Index] as string;
				// True if this event has actions for any source.
				if (EditedState.Has_Action(name))
				{
					e.Graphics.DrawString(name,e.Font,Brushes.Red,e.Bounds,StringFormat.GenericDefault);
				}
				else
				{
					e.Graphics.DrawString(name,e.Font,Brushes.Black,e.Bounds,StringFormat.GenericDefault);
				}
			}
			e.DrawFocusRectangle();
		}

		/// <summary>
		/// Called when currently selected source node for event in tree control is changed
		/// </summary>
		private void EventSourceTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Attempt to get new source node and then refresh actions
			if (EventSourceTree.SelectedNode != null)
			{
				// Nodes whose Tag is not a ComponentClass give a null source.
				Source = EventSourceTree.SelectedNode.Tag as ComponentClass;
			}
			else
			{
				Source = null;
			}
			Refresh_Action_List();
		}

		/// <summary>
		/// Updates which components have actions associated with them so that are drawn in red or black
		/// </summary>
		private void Refresh_Node_Colors(TreeNodeCollection nodes)
		{
			// Make sure we have a valid node collection
			if (nodes == null)
			{
				return;
			}

			// Loop through all child nodes
			foreach (TreeNode node in nodes)
			{
				ComponentClass component =
					node.Tag as ComponentClass;

				// set default color
				node.ForeColor = node.TreeView.ForeColor;

				// If component has any actions then make it red
				if (component != null && EventName != null && EditedState.Has_Action(EventName,component))
				{
					node.ForeColor = Color.Red;						
				}

				// recursively handle our children
				Refresh_Node_Colors(node.Nodes);
			}
		}

		private void StateEditWindow_Load(object sender, System.EventArgs e)
		{
			// Owner is only known once the form is shown, so setup that needs the owner's scene
			// tree runs on Load rather than in the constructor.
			Init_Controls();
		}
	}
}
