/*
 * A user control that edits a ScriptableClass: its tint colour and opacity, its attached LUA
 * script, its states and initial state, and whether it is a mouse event source.
 * Set_From_Scriptable must run before any handler or any repaint outside design mode, since they
 * all read the Scriptable field. Controls write straight into the bound object as they change,
 * while Refresh_Scripts and Refresh_States_List rebuild the lists from it. States are added and
 * edited in modal StateEditWindow dialogs owned by the main editor window, and the lists are
 * rebuilt only when a dialog returns OK.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using ZenvoTia.GUI;

namespace GUIEditor
{
	public class ScriptablePropertiesPage : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// A relative path, so it resolves against the process's current directory;
        /// NewScriptButton_Click compares it with the chosen script's folder.
        /// </summary>
        private const string ScriptPath = "Data/Scripts/GUI";
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button BrowseColorButton;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.OpenFileDialog ScriptPicker;
		private System.Windows.Forms.ColorDialog TintPicker;
        private System.Windows.Forms.Button EditStateButton;
        private System.Windows.Forms.Button NewStateButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListBox StatesList;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox InitialStateCombo;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button NewScriptButton;
        private System.Windows.Forms.ComboBox ScriptCombo;
        private System.Windows.Forms.Button RemoveStateButton;
        private System.Windows.Forms.CheckBox MouseEventSourceCheck;
        private System.Windows.Forms.Button CopyStateButton;
        private System.Windows.Forms.NumericUpDown OpacityDial;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ScriptablePropertiesPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
             this.label1 = new System.Windows.Forms.Label();
             this.BrowseColorButton = new System.Windows.Forms.Button();
             this.label2 = new System.Windows.Forms.Label();
             this.ScriptPicker = new System.Windows.Forms.OpenFileDialog();
             this.TintPicker = new System.Windows.Forms.ColorDialog();
             this.EditStateButton = new System.Windows.Forms.Button();
             this.NewStateButton = new System.Windows.Forms.Button();
             this.groupBox1 = new System.Windows.Forms.GroupBox();
             this.OpacityDial = new System.Windows.Forms.NumericUpDown();
             this.groupBox2 = new System.Windows.Forms.GroupBox();
             this.CopyStateButton = new System.Windows.Forms.Button();
             this.RemoveStateButton = new System.Windows.Forms.Button();
             this.InitialStateCombo = new System.Windows.Forms.ComboBox();
             this.label5 = new System.Windows.Forms.Label();
             this.StatesList = new System.Windows.Forms.ListBox();
             this.groupBox3 = new System.Windows.Forms.GroupBox();
             this.ScriptCombo = new System.Windows.Forms.ComboBox();
             this.NewScriptButton = new System.Windows.Forms.Button();
             this.MouseEventSourceCheck = new System.Windows.Forms.CheckBox();
             this.groupBox1.SuspendLayout();
             ((System.ComponentModel.ISupportInitialize)(this.OpacityDial)).BeginInit();
             this.groupBox2.SuspendLayout();
             this.groupBox3.SuspendLayout();
             this.SuspendLayout();
             // 
             // label1
             // 
             this.label1.Location = new System.Drawing.Point(8, 24);
             this.label1.Name = "label1";
             this.label1.Size = new System.Drawing.Size(40, 16);
             this.label1.TabIndex = 0;
             this.label1.Text = "Color";
             // 
             // BrowseColorButton
             // 
             this.BrowseColorButton.Location = new System.Drawing.Point(80, 24);
             this.BrowseColorButton.Name = "BrowseColorButton";
             this.BrowseColorButton.Size = new System.Drawing.Size(24, 24);
             this.BrowseColorButton.TabIndex = 1;
             this.BrowseColorButton.Click += new System.EventHandler(this.BrowseColorButton_Click);
             // 
             // label2
             // 
             this.label2.Location = new System.Drawing.Point(8, 56);
             this.label2.Name = "label2";
             this.label2.Size = new System.Drawing.Size(48, 16);
             this.label2.TabIndex = 2;
             this.label2.Text = "Opacity";
             // 
             // ScriptPicker
             // 
             this.ScriptPicker.DefaultExt = "lua";
             this.ScriptPicker.Filter = "LUA script files|*.lua";
             this.ScriptPicker.InitialDirectory = "Data\\Scripts\\GUI";
             this.ScriptPicker.RestoreDirectory = true;
             // 
             // TintPicker
             // 
             this.TintPicker.AnyColor = true;
             this.TintPicker.FullOpen = true;
             // 
             // EditStateButton
             // 
             this.EditStateButton.Location = new System.Drawing.Point(112, 40);
             this.EditStateButton.Name = "EditStateButton";
             this.EditStateButton.Size = new System.Drawing.Size(56, 24);
             this.EditStateButton.TabIndex = 15;
             this.EditStateButton.Text = "Edit...";
             this.EditStateButton.Click += new System.EventHandler(this.EditStateButton_Click);
             // 
             // NewStateButton
             // 
             this.NewStateButton.Location = new System.Drawing.Point(112, 16);
             this.NewStateButton.Name = "NewStateButton";
             this.NewStateButton.Size = new System.Drawing.Size(56, 24);
             this.NewStateButton.TabIndex = 14;
             this.NewStateButton.Text = "Add...";
             this.NewStateButton.Click += new System.EventHandler(this.NewStateButton_Click);
             // 
             // groupBox1
             // 
             this.groupBox1.Controls.Add(this.OpacityDial);
             this.groupBox1.Controls.Add(this.label2);
             this.groupBox1.Controls.Add(this.BrowseColorButton);
             this.groupBox1.Controls.Add(this.label1);
             this.groupBox1.Location = new System.Drawing.Point(8, 16);
             this.groupBox1.Name = "groupBox1";
             this.groupBox1.Size = new System.Drawing.Size(176, 88);
             this.groupBox1.TabIndex = 17;
             this.groupBox1.TabStop = false;
             this.groupBox1.Text = "Visual Properties";
             // 
             // OpacityDial
             // 
             this.OpacityDial.Location = new System.Drawing.Point(80, 56);
             this.OpacityDial.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
             this.OpacityDial.Name = "OpacityDial";
             this.OpacityDial.Size = new System.Drawing.Size(56, 20);
             this.OpacityDial.TabIndex = 3;
             this.OpacityDial.ValueChanged += new System.EventHandler(this.OpacityDial_ValueChanged);
             this.OpacityDial.Leave += new System.EventHandler(this.OpacityDial_Leave);
             // 
             // groupBox2
             // 
             this.groupBox2.Controls.Add(this.CopyStateButton);
             this.groupBox2.Controls.Add(this.RemoveStateButton);
             this.groupBox2.Controls.Add(this.InitialStateCombo);
             this.groupBox2.Controls.Add(this.label5);
             this.groupBox2.Controls.Add(this.StatesList);
             this.groupBox2.Controls.Add(this.NewStateButton);
             this.groupBox2.Controls.Add(this.EditStateButton);
             this.groupBox2.Location = new System.Drawing.Point(8, 192);
             this.groupBox2.Name = "groupBox2";
             this.groupBox2.Size = new System.Drawing.Size(176, 216);
             this.groupBox2.TabIndex = 18;
             this.groupBox2.TabStop = false;
             this.groupBox2.Text = "States";
             // 
             // CopyStateButton
             // 
             this.CopyStateButton.Location = new System.Drawing.Point(112, 88);
             this.CopyStateButton.Name = "CopyStateButton";
             this.CopyStateButton.Size = new System.Drawing.Size(56, 24);
             this.CopyStateButton.TabIndex = 21;
             this.CopyStateButton.Text = "Copy";
             this.CopyStateButton.Click += new System.EventHandler(this.CopyStateButton_Click);
             // 
             // RemoveStateButton
             // 
             this.RemoveStateButton.Location = new System.Drawing.Point(112, 64);
             this.RemoveStateButton.Name = "RemoveStateButton";
             this.RemoveStateButton.Size = new System.Drawing.Size(56, 24);
             this.RemoveStateButton.TabIndex = 20;
             this.RemoveStateButton.Text = "Remove";
             this.RemoveStateButton.Click += new System.EventHandler(this.RemoveStateButton_Click);
             // 
             // InitialStateCombo
             // 
             this.InitialStateCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
             this.InitialStateCombo.Location = new System.Drawing.Point(8, 184);
             this.InitialStateCombo.Name = "InitialStateCombo";
             this.InitialStateCombo.Size = new System.Drawing.Size(160, 21);
             this.InitialStateCombo.TabIndex = 19;
             this.InitialStateCombo.SelectedIndexChanged += new System.EventHandler(this.InitialStateCombo_SelectedIndexChanged);
             // 
             // label5
             // 
             this.label5.Location = new System.Drawing.Point(8, 168);
             this.label5.Name = "label5";
             this.label5.Size = new System.Drawing.Size(72, 16);
             this.label5.TabIndex = 18;
             this.label5.Text = "Initial State";
             // 
             // StatesList
             // 
             this.StatesList.Location = new System.Drawing.Point(8, 16);
             this.StatesList.Name = "StatesList";
             this.StatesList.Size = new System.Drawing.Size(96, 134);
             this.StatesList.TabIndex = 17;
             this.StatesList.DoubleClick += new System.EventHandler(this.StatesList_DoubleClick);
             // 
             // groupBox3
             // 
             this.groupBox3.Controls.Add(this.ScriptCombo);
             this.groupBox3.Controls.Add(this.NewScriptButton);
             this.groupBox3.Location = new System.Drawing.Point(8, 112);
             this.groupBox3.Name = "groupBox3";
             this.groupBox3.Size = new System.Drawing.Size(176, 72);
             this.groupBox3.TabIndex = 21;
             this.groupBox3.TabStop = false;
             this.groupBox3.Text = "LUA Script";
             // 
             // ScriptCombo
             // 
             this.ScriptCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
             this.ScriptCombo.Location = new System.Drawing.Point(8, 16);
             this.ScriptCombo.Name = "ScriptCombo";
             this.ScriptCombo.Size = new System.Drawing.Size(160, 21);
             this.ScriptCombo.TabIndex = 8;
             this.ScriptCombo.SelectedIndexChanged += new System.EventHandler(this.ScriptCombo_SelectedIndexChanged);
             // 
             // NewScriptButton
             // 
             this.NewScriptButton.Location = new System.Drawing.Point(8, 40);
             this.NewScriptButton.Name = "NewScriptButton";
             this.NewScriptButton.Size = new System.Drawing.Size(64, 24);
             this.NewScriptButton.TabIndex = 9;
             this.NewScriptButton.Text = "New...";
             this.NewScriptButton.Click += new System.EventHandler(this.NewScriptButton_Click);
             // 
             // MouseEventSourceCheck
             // 
             this.MouseEventSourceCheck.Location = new System.Drawing.Point(8, 416);
             this.MouseEventSourceCheck.Name = "MouseEventSourceCheck";
             this.MouseEventSourceCheck.Size = new System.Drawing.Size(168, 16);
             this.MouseEventSourceCheck.TabIndex = 22;
             this.MouseEventSourceCheck.Text = "Mouse event source";
             this.MouseEventSourceCheck.CheckedChanged += new System.EventHandler(this.MouseEventSourceCheck_CheckedChanged);
             // 
             // ScriptablePropertiesPage
             // 
             this.Controls.Add(this.MouseEventSourceCheck);
             this.Controls.Add(this.groupBox3);
             this.Controls.Add(this.groupBox1);
             this.Controls.Add(this.groupBox2);
             this.Name = "ScriptablePropertiesPage";
             this.Size = new System.Drawing.Size(192, 440);
             this.Paint += new System.Windows.Forms.PaintEventHandler(this.ScriptablePropertiesPage_Paint);
             this.groupBox1.ResumeLayout(false);
             ((System.ComponentModel.ISupportInitialize)(this.OpacityDial)).EndInit();
             this.groupBox2.ResumeLayout(false);
             this.groupBox3.ResumeLayout(false);
             this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The object being edited; null until Set_From_Scriptable is called.
        /// </summary>
        private ScriptableClass Scriptable;

        /// <summary>
        /// Binds the page to a scriptable, copies its current values into the controls, then
        /// rebuilds the script and state lists.
        /// </summary>
        public void Set_From_Scriptable(ScriptableClass scriptable)
        {
            // Set
            this.Scriptable = scriptable;

            Color tint = scriptable.Tint;
            BrowseColorButton.BackColor = tint;
            // The dial's range of 0 to 255 matches the alpha channel of the tint.
            OpacityDial.Value = tint.A;

            // A scene is always a mouse event source, so its box is shown checked and locked;
            // other scriptables show and edit their own flag.
            SceneClass scene = Scriptable as SceneClass;
            if(scene != null)
            {
                MouseEventSourceCheck.Checked = true;
                MouseEventSourceCheck.Enabled = false;
            }
            else
            {
                MouseEventSourceCheck.Enabled = true;
                MouseEventSourceCheck.Checked = Scriptable.MouseEventSource;
            }

            Refresh_Scripts();
            Refresh_States_List();
        }

        #region Event Handlers

        /// <summary>
        /// Only the RGB part comes from the picker; the tint keeps its alpha, so colour and opacity
        /// are edited independently. For example, alpha 128 with a picked pure red gives ARGB (128,
        /// 255, 0, 0). The button shows the picked colour without that alpha.
        /// </summary>
        private void BrowseColorButton_Click(object sender, System.EventArgs e)
        {
            if(TintPicker.ShowDialog() == DialogResult.OK)
            {
                // Set color
                Color tint = Color.FromArgb((int)Scriptable.Tint.A, TintPicker.Color);
                Scriptable.Tint = tint;

                BrowseColorButton.BackColor = TintPicker.Color;
            }
        }

        /// <summary>
        /// Attaches a chosen LUA file to the scriptable. A file outside the script folder is first
        /// copied there once the user confirms; cancelling the prompt or a failed copy leaves the
        /// scriptable unchanged.
        /// </summary>
        private void NewScriptButton_Click(object sender, System.EventArgs e)
        {
            if(ScriptPicker.ShowDialog() == DialogResult.OK)
            {
                // (Check if the path is the script directory - if not, move it there)
                DirectoryInfo chosenDirectory = new DirectoryInfo(Path.GetDirectoryName(ScriptPicker.FileName));
                DirectoryInfo scriptDirectory = new DirectoryInfo(ScriptPath);
                // Full paths are compared so that relative and absolute forms of the same folder
                // match.
                if(chosenDirectory.FullName != scriptDirectory.FullName)
                {
                    string question = "File " + ScriptPicker.FileName + " is not in the appropriate script directory.  If you press OK a copy will be placed in the correct location.";
                    if(MessageBox.Show(question, "Soldalio GUI Editor", MessageBoxButtons.OKCancel) != DialogResult.OK)
                    {
                        return;
                    }

                    // Create the directory if it doesn't exist
                    if(!Directory.Exists(ScriptPath))
                    {
                        Directory.CreateDirectory(ScriptPath);
                    }
                    // File.Copy without overwrite throws IOException when a file of that name
                    // already exists in the target folder, so that case also cancels the attach.
                    try
                    {
                        File.Copy(ScriptPicker.FileName, "Data/Scripts/GUI/" + Path.GetFileName(ScriptPicker.FileName));
                    }
                    catch(IOException exception)
                    {
                        string error = "Error: " + exception.Message + "  This action will be canceled.";
                        MessageBox.Show(error, "Soldalio GUI Editor");
                        return;
                    }
                }

                // There's a LUA file - attach it to the scriptable
                // Note that this strips the directory name and extension
                Scriptable.Attach_New_Script(Path.GetFileNameWithoutExtension(ScriptPicker.FileName));

                // Refresh lists
                Refresh_Scripts();
                // The main editor's scene tree is invalidated as well, skipped when no editor
                // instance is set.
                GUIEditorForm mainWin = GUIEditorForm.EditorInstance;
                if(mainWin != null)
                {
                    mainWin.Invalidate_Scene_Tree();
                }
            }
        }

        /// <summary>
        /// Rebuilds the script combo with "(none)" at index 0 followed by the scriptable's script
        /// names, then selects the entry for the current ScriptID.
        /// </summary>
        private void Refresh_Scripts()
        {
            ScriptCombo.Items.Clear();
            ScriptCombo.Items.Add("(none)");

            // A ScriptID of -1 selects "(none)" and 0 selects the first listed name.
            ArrayList scriptList = Scriptable.Get_Script_Names();
            foreach(string scriptName in scriptList)
            {
                if(scriptName != null)
                {
                    ScriptCombo.Items.Add(scriptName);
                }
            }

            // NOTE: +1 here because there is a "(None)" option at 0
            ScriptCombo.SelectedIndex = Scriptable.ScriptID + 1;
        }

        /// <summary>
        /// Passing null opens the dialog without an existing state. The list is rebuilt only on OK,
        /// and the dialog is disposed either way because ShowDialog does not dispose it.
        /// </summary>
        private void NewStateButton_Click(object sender, System.EventArgs e)
        {
            StateEditWindow stateWindow = new StateEditWindow(Scriptable, null);

            if(stateWindow.ShowDialog(GUIEditorForm.EditorInstance) == DialogResult.OK)
            {
                Refresh_States_List();
            }
            stateWindow.Dispose();
        }

        /// <summary>
        /// Rebuilds StatesList and InitialStateCombo from Get_States in the same order, keeping the
        /// earlier selected name when it still exists. BeginUpdate and EndUpdate hold off redrawing
        /// while both lists are cleared and refilled.
        /// </summary>
        private void Refresh_States_List()
        {
            // Read before the list is cleared, since clearing drops the selection.
            string oldSelection = StatesList.SelectedItem as string;

            InitialStateCombo.BeginUpdate();
            StatesList.BeginUpdate();

            StatesList.Items.Clear();
            InitialStateCombo.Items.Clear();

            ArrayList stateList = Scriptable.Get_States();
            foreach(StateClass currentState in stateList)
            {
                StatesList.Items.Add(currentState.Name);
                InitialStateCombo.Items.Add(currentState.Name);
            }

            // Selects the initial state by name; the change handler then writes the same name back
            // to TargetState.
            InitialStateCombo.SelectedItem = Scriptable.TargetState;

            // With no states there is nothing to edit or remove. Otherwise the earlier selection
            // is restored, or the first state is selected when there was none.
            if(StatesList.Items.Count == 0)
            {
                EditStateButton.Enabled = false;
                RemoveStateButton.Enabled = false;
            }
            else
            {
                EditStateButton.Enabled = true;
                RemoveStateButton.Enabled = true;

                if(oldSelection != null)
                {
                    StatesList.SelectedItem = oldSelection;
                }
                else
                {
                    StatesList.SelectedIndex = 0;
                }
            }

            StatesList.EndUpdate();
            InitialStateCombo.EndUpdate();
        }

        /// <summary>
        /// Removes the selected state by name and rebuilds the lists; does nothing when no state is
        /// selected.
        /// </summary>
        private void RemoveStateButton_Click(object sender, System.EventArgs e)
        {
            string selectedState = StatesList.SelectedItem as string;
            if(selectedState != null)
            {
                Scriptable.Remove_State(selectedState);
                Refresh_States_List();
            }
        }

        /// <summary>
        /// Opens the selected state in a modal editor; the lists are rebuilt on OK so that a
        /// renamed state shows its new name.
        /// </summary>
        private void EditStateButton_Click(object sender, System.EventArgs e)
        {
            string selectedState = StatesList.SelectedItem as string;
            if(selectedState != null)
            {
                StateEditWindow stateWindow = new StateEditWindow(Scriptable, Scriptable.Get_State(selectedState));

                if(stateWindow.ShowDialog(GUIEditorForm.EditorInstance) == DialogResult.OK)
                {
                    Refresh_States_List();
                }
                stateWindow.Dispose();
            }
        }

        /// <summary>
        /// The inverse of the mapping in Refresh_Scripts: index 0, "(none)", stores -1 and index 3
        /// stores 2.
        /// </summary>
        private void ScriptCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // NOTE: -1 here because there is a "(None)" option at 0
            Scriptable.ScriptID = ScriptCombo.SelectedIndex - 1;
        }

        /// <summary>
        /// SelectedItem is the state's name; with no selection this stores null.
        /// </summary>
        private void InitialStateCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Scriptable.TargetState = InitialStateCombo.SelectedItem as string;
        }

        /// <summary>
        /// Stored directly; for a scene the box is disabled, so this flag stays checked.
        /// </summary>
        private void MouseEventSourceCheck_CheckedChanged(object sender, System.EventArgs e)
        {
            Scriptable.MouseEventSource = MouseEventSourceCheck.Checked;
        }

        /// <summary>
        /// Same as EditStateButton_Click, reached by double-clicking a state.
        /// </summary>
        private void StatesList_DoubleClick(object sender, System.EventArgs e)
        {
            // Edit item in list
            string selectedState = StatesList.SelectedItem as string;
            if(selectedState != null)
            {
                StateEditWindow stateWindow = new StateEditWindow(Scriptable, Scriptable.Get_State(selectedState));

                if(stateWindow.ShowDialog(GUIEditorForm.EditorInstance) == DialogResult.OK)
                {
                    Refresh_States_List();
                }
                stateWindow.Dispose();
            }
        }

        /// <summary>
        /// Duplicates the selected state under a free name. Nothing is copied when no state is
        /// selected or Get_State finds no state of that name.
        /// </summary>
        private void CopyStateButton_Click(object sender, System.EventArgs e)
        {
            string selectedState = StatesList.SelectedItem as string;
            if(selectedState == null)
            {
                return;
            }

            StateClass toClone = Scriptable.Get_State(selectedState);
            if(toClone == null)
            {
                return;
            }

            StateClass stateClone = toClone.Clone() as StateClass;
            int i = 0;

            // Keep trying different names until we get a new state
            while(!Scriptable.Add_State(stateClone))
            {
                // The first attempt uses the clone's own name. Each failed Add_State renames it
                // from the source's name with a growing suffix, so for "Idle" the attempts go
                // Idle_1, Idle_2 and so on until one is accepted.
                i++;
                stateClone.Name = toClone.Name + "_" + i.ToString();
            }

            Refresh_States_List();
        }

        /// <summary>
        /// Re-reads tint, opacity and scripts from the scriptable on every repaint so that changes
        /// made elsewhere show on the page. Skipped in design mode, where no scriptable is bound.
        /// </summary>
        private void ScriptablePropertiesPage_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if(!DesignMode)
            {
                Color tint = Scriptable.Tint;
                BrowseColorButton.BackColor = tint;
                OpacityDial.Value = tint.A;

                Refresh_Scripts();
            }
        }

        /// <summary>
        /// Replaces only the tint's alpha with the dial value and keeps its RGB; for example, 64 on
        /// opaque white gives ARGB (64, 255, 255, 255).
        /// </summary>
        private void OpacityDial_ValueChanged(object sender, System.EventArgs e)
        {
            Color tint = Color.FromArgb((int)OpacityDial.Value, Scriptable.Tint);
            Scriptable.Tint = tint;
        }

        /// <summary>
        /// Applies the dial value again, in the same way, when focus leaves the dial.
        /// </summary>
        private void OpacityDial_Leave(object sender, System.EventArgs e)
        {
            Color tint = Color.FromArgb((int)OpacityDial.Value, Scriptable.Tint);
            Scriptable.Tint = tint;
        }
        #endregion
    }
}
