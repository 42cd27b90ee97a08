/*
 * A panel that edits one model entry: its model file, camera bone and field of view, animation and
 * looping, and three lights. Set_From_Model copies the model's values into the controls, and each
 * control's change handler writes its value straight back to the same model. Every handler
 * dereferences Model, which starts null, so Set_From_Model must run before the user can touch any
 * control. Changing the model file reloads the bone names and animation list, and those reloads
 * fire the combo handlers again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenvoTia;
using GUI = ZenvoTia.GUI;

namespace GUIEditor
{
	/// <summary>
	/// Light slot 0 is the main light and slots 1 and 2 are the fill lights, in both loading and
	/// the change handlers.
	/// </summary>
	public class ModelPropertiesPage : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button BrowseModels;
		private System.Windows.Forms.TextBox ModelName;
		private System.Windows.Forms.Label ModelLabel;
		/// <summary>
		/// Only .alo files are offered, and the dialog starts from a path relative to the working
		/// directory.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog ModelPicker;
		private System.Windows.Forms.GroupBox CameraGroup;
		private System.Windows.Forms.ComboBox CameraBoneCombo;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Allowed range is 1 to 360, so any camera FOV loaded into it must fall in that range.
		/// </summary>
		private System.Windows.Forms.NumericUpDown FOVDial;
		private System.Windows.Forms.GroupBox AnimationGroup;
		private System.Windows.Forms.ComboBox AnimationCombo;
		private System.Windows.Forms.CheckBox LoopCheck;
		/// <summary>
		/// Shows an icon next to the animation combo when the chosen animation doesn't fit the
		/// current model.
		/// </summary>
		private System.Windows.Forms.ErrorProvider AnimationError;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private GUIEditor.LightProperties MainLightProperties;
		private GUIEditor.LightProperties FillLight1Properties;
		private GUIEditor.LightProperties FillLight2Properties;
		private System.ComponentModel.IContainer components;

		// A reference to the Model object whose properties we are editing
		private GUI.ModelClass Model = null;


		public ModelPropertiesPage()
		{
			// Builds and wires the controls; Model is still null here, so no handler may fire
			// until Set_From_Model is called.
			this.InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the container, which owns the ErrorProvider
			// created with it.
			if( disposing )
			{
				if (components != null) 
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
			this.components = new System.ComponentModel.Container();
			this.BrowseModels = new System.Windows.Forms.Button();
			this.ModelName = new System.Windows.Forms.TextBox();
			this.ModelLabel = new System.Windows.Forms.Label();
			this.ModelPicker = new System.Windows.Forms.OpenFileDialog();
			this.CameraGroup = new System.Windows.Forms.GroupBox();
			this.FOVDial = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.CameraBoneCombo = new System.Windows.Forms.ComboBox();
			this.AnimationGroup = new System.Windows.Forms.GroupBox();
			this.LoopCheck = new System.Windows.Forms.CheckBox();
			this.AnimationCombo = new System.Windows.Forms.ComboBox();
			this.AnimationError = new System.Windows.Forms.ErrorProvider( this.components );
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.MainLightProperties = new GUIEditor.LightProperties();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.FillLight1Properties = new GUIEditor.LightProperties();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.FillLight2Properties = new GUIEditor.LightProperties();
			this.CameraGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.FOVDial)).BeginInit();
			this.AnimationGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.AnimationError)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// BrowseModels
			// 
			this.BrowseModels.Location = new System.Drawing.Point( 8, 48 );
			this.BrowseModels.Name = "BrowseModels";
			this.BrowseModels.Size = new System.Drawing.Size( 72, 24 );
			this.BrowseModels.TabIndex = 17;
			this.BrowseModels.Text = "Browse...";
			this.BrowseModels.Click += new System.EventHandler( this.BrowseModels_Click );
			// 
			// ModelName
			// 
			this.ModelName.Location = new System.Drawing.Point( 8, 24 );
			this.ModelName.Name = "ModelName";
			this.ModelName.Size = new System.Drawing.Size( 168, 20 );
			this.ModelName.TabIndex = 16;
			this.ModelName.TextChanged += new System.EventHandler( this.ModelName_TextChanged );
			// 
			// ModelLabel
			// 
			this.ModelLabel.Location = new System.Drawing.Point( 8, 8 );
			this.ModelLabel.Name = "ModelLabel";
			this.ModelLabel.Size = new System.Drawing.Size( 48, 16 );
			this.ModelLabel.TabIndex = 15;
			this.ModelLabel.Text = "Model";
			// 
			// ModelPicker
			// 
			this.ModelPicker.DefaultExt = "alo";
			this.ModelPicker.Filter = "Alamo asset files|*.alo";
			this.ModelPicker.InitialDirectory = "..\\Art\\Models";
			this.ModelPicker.RestoreDirectory = true;
			// 
			// CameraGroup
			// 
			this.CameraGroup.Controls.Add( this.FOVDial );
			this.CameraGroup.Controls.Add( this.label1 );
			this.CameraGroup.Controls.Add( this.CameraBoneCombo );
			this.CameraGroup.Location = new System.Drawing.Point( 8, 80 );
			this.CameraGroup.Name = "CameraGroup";
			this.CameraGroup.Size = new System.Drawing.Size( 176, 72 );
			this.CameraGroup.TabIndex = 20;
			this.CameraGroup.TabStop = false;
			this.CameraGroup.Text = "Camera";
			// 
			// FOVDial
			// 
			this.FOVDial.Location = new System.Drawing.Point( 40, 48 );
			this.FOVDial.Maximum = new System.Decimal( new int[] { 360, 0, 0, 0} );
			this.FOVDial.Minimum = new System.Decimal( new int[] { 1, 0, 0, 0} );
			this.FOVDial.Name = "FOVDial";
			this.FOVDial.Size = new System.Drawing.Size( 48, 20 );
			this.FOVDial.TabIndex = 22;
			this.FOVDial.Value = new System.Decimal( new int[] { 1, 0, 0, 0} );
			this.FOVDial.ValueChanged += new System.EventHandler( this.FOVDial_ValueChanged );
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point( 8, 48 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 28, 13 );
			this.label1.TabIndex = 21;
			this.label1.Text = "FOV";
			// 
			// CameraBoneCombo
			// 
			this.CameraBoneCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CameraBoneCombo.Location = new System.Drawing.Point( 8, 16 );
			this.CameraBoneCombo.Name = "CameraBoneCombo";
			this.CameraBoneCombo.Size = new System.Drawing.Size( 160, 21 );
			this.CameraBoneCombo.TabIndex = 20;
			this.CameraBoneCombo.SelectedIndexChanged += new System.EventHandler( this.CameraBoneCombo_SelectedIndexChanged );
			// 
			// AnimationGroup
			// 
			this.AnimationGroup.Controls.Add( this.LoopCheck );
			this.AnimationGroup.Controls.Add( this.AnimationCombo );
			this.AnimationGroup.Location = new System.Drawing.Point( 8, 168 );
			this.AnimationGroup.Name = "AnimationGroup";
			this.AnimationGroup.Size = new System.Drawing.Size( 176, 72 );
			this.AnimationGroup.TabIndex = 21;
			this.AnimationGroup.TabStop = false;
			this.AnimationGroup.Text = "Animation";
			// 
			// LoopCheck
			// 
			this.LoopCheck.Location = new System.Drawing.Point( 16, 48 );
			this.LoopCheck.Name = "LoopCheck";
			this.LoopCheck.Size = new System.Drawing.Size( 72, 16 );
			this.LoopCheck.TabIndex = 21;
			this.LoopCheck.Text = "Loop";
			this.LoopCheck.CheckedChanged += new System.EventHandler( this.LoopCheck_CheckedChanged );
			// 
			// AnimationCombo
			// 
			this.AnimationCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.AnimationCombo.Location = new System.Drawing.Point( 8, 16 );
			this.AnimationCombo.Name = "AnimationCombo";
			this.AnimationCombo.Size = new System.Drawing.Size( 136, 21 );
			this.AnimationCombo.TabIndex = 20;
			this.AnimationCombo.SelectedIndexChanged += new System.EventHandler( this.AnimationCombo_SelectedIndexChanged );
			// 
			// AnimationError
			// 
			this.AnimationError.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.AnimationError.ContainerControl = this;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add( this.MainLightProperties );
			this.groupBox1.Location = new System.Drawing.Point( 8, 248 );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size( 176, 179 );
			this.groupBox1.TabIndex = 22;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Main light";
			// 
			// MainLightProperties
			// 
			this.MainLightProperties.Ambient = System.Drawing.SystemColors.Control;
			this.MainLightProperties.Diffuse = System.Drawing.SystemColors.Control;
			this.MainLightProperties.Intensity = 0F;
			this.MainLightProperties.IsPrimaryLight = true;
			this.MainLightProperties.Location = new System.Drawing.Point( 8, 16 );
			this.MainLightProperties.Name = "MainLightProperties";
			this.MainLightProperties.Size = new System.Drawing.Size( 152, 157 );
			this.MainLightProperties.Specular = System.Drawing.SystemColors.Control;
			this.MainLightProperties.TabIndex = 0;
			this.MainLightProperties.TiltAngle = 0F;
			this.MainLightProperties.ZAngle = 0F;
			this.MainLightProperties.TiltAngleChanged += new System.EventHandler( this.MainLightProperties_TiltAngleChanged );
			this.MainLightProperties.AmbientChanged += new System.EventHandler( this.MainLightProperties_AmbientChanged );
			this.MainLightProperties.DiffuseChanged += new System.EventHandler( this.MainLightProperties_DiffuseChanged );
			this.MainLightProperties.ZAngleChanged += new System.EventHandler( this.MainLightProperties_ZAngleChanged );
			this.MainLightProperties.IntensityChanged += new System.EventHandler( this.MainLightProperties_IntensityChanged );
			this.MainLightProperties.SpecularChanged += new System.EventHandler( this.MainLightProperties_SpecularChanged );
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add( this.FillLight1Properties );
			this.groupBox2.Location = new System.Drawing.Point( 8, 433 );
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size( 176, 128 );
			this.groupBox2.TabIndex = 23;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Fill light1";
			// 
			// FillLight1Properties
			// 
			this.FillLight1Properties.Ambient = System.Drawing.Color.Black;
			this.FillLight1Properties.Diffuse = System.Drawing.SystemColors.Control;
			this.FillLight1Properties.Intensity = 0F;
			this.FillLight1Properties.IsPrimaryLight = false;
			this.FillLight1Properties.Location = new System.Drawing.Point( 8, 16 );
			this.FillLight1Properties.Name = "FillLight1Properties";
			this.FillLight1Properties.Size = new System.Drawing.Size( 152, 106 );
			this.FillLight1Properties.Specular = System.Drawing.Color.Black;
			this.FillLight1Properties.TabIndex = 0;
			this.FillLight1Properties.TiltAngle = 0F;
			this.FillLight1Properties.ZAngle = 0F;
			this.FillLight1Properties.TiltAngleChanged += new System.EventHandler( this.FillLight1Properties_TiltAngleChanged );
			this.FillLight1Properties.DiffuseChanged += new System.EventHandler( this.FillLight1Properties_DiffuseChanged );
			this.FillLight1Properties.ZAngleChanged += new System.EventHandler( this.FillLight1Properties_ZAngleChanged );
			this.FillLight1Properties.IntensityChanged += new System.EventHandler( this.FillLight1Properties_IntensityChanged );
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add( this.FillLight2Properties );
			this.groupBox3.Location = new System.Drawing.Point( 8, 567 );
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size( 176, 125 );
			this.groupBox3.TabIndex = 24;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Fill light 2";
			// 
			// FillLight2Properties
			// 
			this.FillLight2Properties.Ambient = System.Drawing.Color.Black;
			this.FillLight2Properties.Diffuse = System.Drawing.SystemColors.Control;
			this.FillLight2Properties.Intensity = 0F;
			this.FillLight2Properties.IsPrimaryLight = false;
			this.FillLight2Properties.Location = new System.Drawing.Point( 8, 16 );
			this.FillLight2Properties.Name = "FillLight2Properties";
			this.FillLight2Properties.Size = new System.Drawing.Size( 152, 103 );
			this.FillLight2Properties.Specular = System.Drawing.Color.Black;
			this.FillLight2Properties.TabIndex = 0;
			this.FillLight2Properties.TiltAngle = 0F;
			this.FillLight2Properties.ZAngle = 0F;
			this.FillLight2Properties.TiltAngleChanged += new System.EventHandler( this.FillLight2Properties_TiltAngleChanged );
			this.FillLight2Properties.DiffuseChanged += new System.EventHandler( this.FillLight2Properties_DiffuseChanged );
			this.FillLight2Properties.ZAngleChanged += new System.EventHandler( this.FillLight2Properties_ZAngleChanged );
			this.FillLight2Properties.IntensityChanged += new System.EventHandler( this.FillLight2Properties_IntensityChanged );
			// 
			// ModelPropertiesPage
			// 
			this.Controls.Add( this.groupBox3 );
			this.Controls.Add( this.groupBox2 );
			this.Controls.Add( this.groupBox1 );
			this.Controls.Add( this.AnimationGroup );
			this.Controls.Add( this.CameraGroup );
			this.Controls.Add( this.BrowseModels );
			this.Controls.Add( this.ModelName );
			this.Controls.Add( this.ModelLabel );
			this.Name = "ModelPropertiesPage";
			this.Size = new System.Drawing.Size( 192, 702 );
			this.CameraGroup.ResumeLayout( false );
			this.CameraGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.FOVDial)).EndInit();
			this.AnimationGroup.ResumeLayout( false );
			((System.ComponentModel.ISupportInitialize)(this.AnimationError)).EndInit();
			this.groupBox1.ResumeLayout( false );
			this.groupBox2.ResumeLayout( false );
			this.groupBox3.ResumeLayout( false );
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		#endregion

		// Called when the user selects this model in the tree view.
		public void Set_From_Model( GUI.ModelClass model )
		{
			// Get the GUI::ModelClass object that we are editing.
			this.Model = model;

			// Setting the text fires ModelName_TextChanged, but the model already holds this name,
			// so that handler skips its reload.
			this.ModelName.Text = this.Model.ModelName;
			this.ModelPicker.FileName = this.Model.ModelName;

			// Set up the combo of available camera bone names.
			int camera_bone_index = this.Model.CameraBoneIndex;
			// Binding a new data source can change the selection and fire
			// CameraBoneCombo_SelectedIndexChanged, which writes an index back to the model; the
			// index was read first so the stored value can be restored on the next line.
			this.CameraBoneCombo.DataSource = this.Model.BoneNames;
			this.CameraBoneCombo.SelectedIndex = camera_bone_index;
			// NumericUpDown throws if this value is outside 1 to 360.
			this.FOVDial.Value = ( decimal )this.Model.CameraFOV;

			this.Update_Animation_List();
			this.LoopCheck.Checked = this.Model.LoopAnimation;

			// With no model loaded there are no bones to choose, so camera settings are disabled.
			this.CameraGroup.Enabled = this.Model.HasModel;

			// Specular and ambient are single model properties that only the main light panel
			// shows.
			this.MainLightProperties.Diffuse = this.Model.get_LightDiffuse( 0 );
			this.MainLightProperties.Intensity = this.Model.get_LightIntensity( 0 );
			this.MainLightProperties.TiltAngle = this.Model.get_LightTilt( 0 );
			this.MainLightProperties.ZAngle = this.Model.get_LightZAngle( 0 );
			this.MainLightProperties.Specular = this.Model.LightSpecular;
			this.MainLightProperties.Ambient = this.Model.LightAmbient;

			// Fill lights get only diffuse, intensity and the two angles from the model.
			this.FillLight1Properties.Diffuse = this.Model.get_LightDiffuse( 1 );
			this.FillLight1Properties.Intensity = this.Model.get_LightIntensity( 1 );
			this.FillLight1Properties.TiltAngle = this.Model.get_LightTilt( 1 );
			this.FillLight1Properties.ZAngle = this.Model.get_LightZAngle( 1 );

			this.FillLight2Properties.Diffuse = this.Model.get_LightDiffuse( 2 );
			this.FillLight2Properties.Intensity = this.Model.get_LightIntensity( 2 );
			this.FillLight2Properties.TiltAngle = this.Model.get_LightTilt( 2 );
			this.FillLight2Properties.ZAngle = this.Model.get_LightZAngle( 2 );
		}


		// Called when the user changes the name of the model file.
		private void ModelName_TextChanged( object sender, System.EventArgs e )
		{
			if ( this.Model.ModelName != this.ModelName.Text )
			{
				// An invalid name is tolerated while typing; the steps below still refresh the
				// lists for whatever the model now holds.
				try
				{
					this.Model.ModelName = this.ModelName.Text;
				}
				catch ( ArgumentException )
				{
					// Do nothing - a user error message will be emitted when invalid assets show up in the game
				}
				// The current bone is saved as an object before rebinding, then reselected by
				// value in the new list.
				object camera_bone = this.Model.CameraBone;
				this.CameraBoneCombo.DataSource = this.Model.BoneNames;
				this.CameraBoneCombo.SelectedItem = camera_bone;
				this.Update_Animation_List();
				this.CameraGroup.Enabled = this.Model.HasModel;				
			}
			// Keeps the Browse dialog pointed at the typed path.
			if ( this.ModelPicker.FileName != this.ModelName.Text )
			{
				this.ModelPicker.FileName = this.ModelName.Text;
			}
		}


		// Called when the user wants to pick a model from the file system.
		private void BrowseModels_Click( object sender, System.EventArgs e )
		{
			if ( ModelPicker.ShowDialog() == DialogResult.OK )
			{
				try
				{
					// The name is set on the model first; if it throws, the text box keeps its old
					// contents.
					this.Model.ModelName = this.ModelPicker.FileName;
					// Shows the model's own form of the name, and since it now equals
					// Model.ModelName, TextChanged does no second reload.
					this.ModelName.Text = this.Model.ModelName;

					object camera_bone = this.Model.CameraBone;
					this.CameraBoneCombo.DataSource = this.Model.BoneNames;
					this.CameraBoneCombo.SelectedItem = camera_bone;
				}
				catch ( ArgumentException )
				{
					System.Windows.Forms.MessageBox.Show( "The file " + this.ModelPicker.FileName + 
						" does not contain a Alamo hierarchical model.", "Soldalio GUI Editor", 
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
				}
			}
			// Runs on cancel and on failure too, so the animation list and camera group always
			// match the model's current state.
			this.Update_Animation_List();
			this.CameraGroup.Enabled = this.Model.HasModel;
		}


		// The user changed the index in the camera
		// bone dropdown list box.
		private void CameraBoneCombo_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			this.Model.CameraBoneIndex = this.CameraBoneCombo.SelectedIndex;
		}


		// The user has changed the camera FOV.
		private void FOVDial_ValueChanged( object sender, System.EventArgs e )
		{
			this.Model.CameraFOV = ( float )this.FOVDial.Value;
		}


		// The user has picked a new animation to display.
		private void AnimationCombo_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			// Update_Animation_List clears the selection to -1 before rebinding, which lands here
			// and sets the model to "(none)" until a match is reselected.
			if ( this.AnimationCombo.SelectedIndex == -1 )
			{
				// If the user deleted the animation name, then change it to (none), which
				// will show the bind pose.
				this.Model.AnimationName = "(none)";
				return;
			}
			string animation_name = this.AnimationCombo.SelectedItem as string;

			try
			{
				this.Model.AnimationName = animation_name;
				// An empty message clears the error icon left by an earlier bad choice.
				this.AnimationError.SetError( this.AnimationCombo, "" );
			}
			catch ( ArgumentException )
			{
				// The model keeps its previous animation; the combo shows the rejected choice with
				// an error icon.
				this.AnimationError.SetError( 
					this.AnimationCombo, 
					"The animation " + animation_name + " does not match model " + this.Model.ModelName + "." );
			}
		}
	
	
		// The user picked (or unpicked) the looping checkbox.
		// Remember this value so we can recall it later.
		private void LoopCheck_CheckedChanged( object sender, System.EventArgs e )
		{
			// Stored on the model so Set_From_Model can restore it when this model is selected
			// again.
			this.Model.LoopAnimation = this.LoopCheck.Checked;
		}


		// Fill the animation combo box with a list of the 
		// animations that can apply to the selected model.
		private void Update_Animation_List()
		{
			// Save a copy of the animation name. We will try
			// to set it in the new list once we've updated it.
			string animation_name = this.Model.AnimationName;

			// Set the datasource to null so the ComboBox will reset its items.
			this.AnimationCombo.DataSource = null;

			// Don't pick anything out of the list.
			this.AnimationCombo.SelectedIndex = -1;

			// Set the datasource of the AnimationCombo to the
			// list of animation names.
			this.AnimationCombo.DataSource = this.Model.AnimationList;

			// Only enable the animation combo box if there's a mesh.
			this.AnimationGroup.Enabled = this.Model.HasModel && ( this.AnimationCombo.Items.Count > 0 );

			// Try to find the selected animation name in the list,
			// and pick it if we can.
			for ( int index = 0; index < this.AnimationCombo.Items.Count; index++ )
			{
				// Items come from Model.AnimationList; the as cast yields null for anything that
				// isn't a string.
				string item = this.AnimationCombo.Items[ index ] as string;
				// Case is ignored, so a saved "Idle" matches a list item "idle"; with no match the
				// selection stays as the rebinding left it.
				if ( string.Compare( item, animation_name, true ) == 0 )
				{
					// Fires AnimationCombo_SelectedIndexChanged, which writes the name back to the
					// model and sets or clears the error icon.
					this.AnimationCombo.SelectedIndex = index;
					break;
				}
			}
		}


		/// <summary>
		/// Each light handler passes its panel's value to the model under that panel's slot number,
		/// 0 here for the main light.
		/// </summary>
		private void MainLightProperties_DiffuseChanged( object sender, System.EventArgs e )
		{
			this.Model.set_LightDiffuse( 0, this.MainLightProperties.Diffuse );
		}

		private void MainLightProperties_IntensityChanged( object sender, System.EventArgs e )
		{
			this.Model.set_LightIntensity( 0, this.MainLightProperties.Intensity );
		}

		/// <summary>
		/// Specular has no slot number; this model property is edited only through the main light
		/// panel.
		/// </summary>
		private void MainLightProperties_SpecularChanged( object sender, System.EventArgs e )
		{
			this.Model.LightSpecular = this.MainLightProperties.Specular;
		}

		private void MainLightProperties_TiltAngleChanged( object sender, System.EventArgs e )
		{
			this.Model.set_LightTilt( 0, this.MainLightProperties.TiltAngle );
		}

		private void MainLightProperties_ZAngleChanged( object sender, System.EventArgs e )
		{
			this.Model.set_LightZAngle( 0, this.MainLightProperties.ZAngle );
		}

		/// <summary>
		/// Fill light 1 uses slot 1; its ambient and specular events are not wired to the model.
		/// </summary>
		private void FillLight1Properties_DiffuseChanged( object sender, System.EventArgs e )
		{
			this.Model.set_LightDiffuse( 1, this.FillLight1Properties.Diffuse );
		}

		private void FillLight1Properties_IntensityChanged( object sender, System.EventArgs e )
		{
			this.Model.set_LightIntensity( 1, this.FillLight1Properties.Intensity );
		}

		private void FillLight1Properties_TiltAngleChanged( object sender, System.EventArgs e )
		{
			this.Model.set_LightTilt( 1, this.FillLight1Properties.TiltAngle );
		}

		private void FillLight1Properties_ZAngleChanged( object sender, System.EventArgs e )
		{
			this.Model.set_LightZAngle( 1, this.FillLight1Properties.ZAngle );
		}

		/// <summary>
		/// Fill light 2 uses slot 2, with the same four wired events as fill light 1.
		/// </summary>
		private void FillLight2Properties_DiffuseChanged( object sender, System.EventArgs e )
		{
			this.Model.set_LightDiffuse( 2, this.FillLight2Properties.Diffuse );
		}

		private void FillLight2Properties_IntensityChanged( object sender, System.EventArgs e )
		{
			this.Model.set_LightIntensity( 2, this.FillLight2Properties.Intensity );
		}

		private void FillLight2Properties_TiltAngleChanged( object sender, System.EventArgs e )
		{
			this.Model.set_LightTilt( 2, this.FillLight2Properties.TiltAngle );
		}

		private void FillLight2Properties_ZAngleChanged( object sender, System.EventArgs e )
		{
			this.Model.set_LightZAngle( 2, this.FillLight2Properties.ZAngle );
		}

        /// <summary>
        /// Like specular, ambient is one model-wide value set only from the main light panel.
        /// </summary>
        private void MainLightProperties_AmbientChanged(object sender, EventArgs e)
        {
            this.Model.LightAmbient = this.MainLightProperties.Ambient;
        }
	}
}
