/*
 * Hosts the animation controls for one component: a check box that turns animation editing on,
 * manual or automatic keying radio buttons, a list of the component's animations with add, remove
 * and in-place rename, and an AnimationBar timeline that other code reads through a property. Init
 * binds the panel to the component, and the list, key and frame handlers then read it. Each
 * selection change goes through Update_Control_State. That method makes the selected animation
 * active on the component and moves the bar to the component's frame. EditAnimationStateChanged is
 * raised afterwards.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ZenvoTia;
using ZenvoTia.GUI;

namespace GUIEditor
{
	public class AnimationPropertiesPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// None means editing is off. AutoKey stores a key each time an animated property changes.
		/// ManualKey only refreshes the key display and waits for the bar's key request.
		/// </summary>
		public enum EditAnimationStateType
		{
			None		= 0,
			AutoKey,
			ManualKey
		}

		private System.Windows.Forms.CheckBox EditAnimationCheck;
		private System.Windows.Forms.ListBox AnimationList;
		private System.Windows.Forms.Button AddAnimationButton;
		private System.Windows.Forms.Button RemoveAnimationButton;
		private System.ComponentModel.Container components = null;

		public event EventHandler		EditAnimationStateChanged;

		/// <summary>
		/// Component whose animations are listed and edited. Init sets it, and the list, key and
		/// frame handlers read it.
		/// </summary>
		ComponentClass					AnimatedObject;

		/// <summary>
		/// Created in code, not in the designer method, and never added to this panel's Controls,
		/// so it shows only where a reader of the AnimationBar property places it.
		/// </summary>
		AnimationBar					AnimBar;
		private System.Windows.Forms.RadioButton AutoKeyButton;
		private System.Windows.Forms.RadioButton ManualKeyButton;
		/// <summary>
		/// Borderless box, hidden until a right-click lays it over the selected row for renaming.
		/// Its Tag holds the animation being renamed.
		/// </summary>
		private System.Windows.Forms.TextBox EditAnimName;


		/// <summary>
		/// Starts with editing off: Manual keying is checked and every editing control is disabled
		/// until the check box is turned on.
		/// </summary>
		public AnimationPropertiesPanel()
		{
			InitializeComponent();

			AnimBar = new AnimationBar ();

			AnimBar.Dock = DockStyle.Fill;
			AnimBar.Enabled = false;

			ManualKeyButton.Checked = true;
			EditAnimationCheck.Checked = false;

			ManualKeyButton.Enabled = false;
			AutoKeyButton.Enabled = false;

			AnimationList.Enabled = false;
			AddAnimationButton.Enabled = false;
			RemoveAnimationButton.Enabled = false;
		}

		/// <summary>
		/// The bar is disposed explicitly because the components container does not hold it.
		/// Clearing DataSource drops the list's binding to the component's collection.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				AnimatedObject = null;
				AnimationList.DataSource = null;

				AnimBar.Dispose ();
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
			this.EditAnimationCheck = new System.Windows.Forms.CheckBox();
			this.AnimationList = new System.Windows.Forms.ListBox();
			this.AddAnimationButton = new System.Windows.Forms.Button();
			this.RemoveAnimationButton = new System.Windows.Forms.Button();
			this.AutoKeyButton = new System.Windows.Forms.RadioButton();
			this.ManualKeyButton = new System.Windows.Forms.RadioButton();
			this.EditAnimName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// EditAnimationCheck
			// 
			this.EditAnimationCheck.Location = new System.Drawing.Point(8, 8);
			this.EditAnimationCheck.Name = "EditAnimationCheck";
			this.EditAnimationCheck.Size = new System.Drawing.Size(136, 16);
			this.EditAnimationCheck.TabIndex = 0;
			this.EditAnimationCheck.Text = "Edit animations";
			this.EditAnimationCheck.CheckedChanged += new System.EventHandler(this.EditAnimationCheck_CheckedChanged);
			// 
			// AnimationList
			// 
			this.AnimationList.Location = new System.Drawing.Point(8, 72);
			this.AnimationList.Name = "AnimationList";
			this.AnimationList.Size = new System.Drawing.Size(152, 108);
			this.AnimationList.TabIndex = 1;
			this.AnimationList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AnimationList_MouseUp);
			this.AnimationList.SelectedIndexChanged += new System.EventHandler(this.AnimationList_SelectedIndexChanged);
			// 
			// AddAnimationButton
			// 
			this.AddAnimationButton.Location = new System.Drawing.Point(8, 184);
			this.AddAnimationButton.Name = "AddAnimationButton";
			this.AddAnimationButton.Size = new System.Drawing.Size(72, 24);
			this.AddAnimationButton.TabIndex = 2;
			this.AddAnimationButton.Text = "Add...";
			this.AddAnimationButton.Click += new System.EventHandler(this.AddAnimationButton_Click);
			// 
			// RemoveAnimationButton
			// 
			this.RemoveAnimationButton.Location = new System.Drawing.Point(88, 184);
			this.RemoveAnimationButton.Name = "RemoveAnimationButton";
			this.RemoveAnimationButton.Size = new System.Drawing.Size(72, 24);
			this.RemoveAnimationButton.TabIndex = 3;
			this.RemoveAnimationButton.Text = "Remove";
			this.RemoveAnimationButton.Click += new System.EventHandler(this.RemoveAnimationButton_Click);
			// 
			// AutoKeyButton
			// 
			this.AutoKeyButton.Location = new System.Drawing.Point(8, 48);
			this.AutoKeyButton.Name = "AutoKeyButton";
			this.AutoKeyButton.Size = new System.Drawing.Size(128, 16);
			this.AutoKeyButton.TabIndex = 4;
			this.AutoKeyButton.Text = "Auto key frames";
			this.AutoKeyButton.CheckedChanged += new System.EventHandler(this.AutoKeyButton_CheckedChanged);
			// 
			// ManualKeyButton
			// 
			this.ManualKeyButton.Location = new System.Drawing.Point(8, 32);
			this.ManualKeyButton.Name = "ManualKeyButton";
			this.ManualKeyButton.Size = new System.Drawing.Size(120, 16);
			this.ManualKeyButton.TabIndex = 5;
			this.ManualKeyButton.Text = "Manual key frames";
			// 
			// EditAnimName
			// 
			this.EditAnimName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.EditAnimName.Location = new System.Drawing.Point(104, 24);
			this.EditAnimName.Name = "EditAnimName";
			this.EditAnimName.Size = new System.Drawing.Size(56, 13);
			this.EditAnimName.TabIndex = 6;
			this.EditAnimName.Text = "";
			this.EditAnimName.Visible = false;
			this.EditAnimName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditAnimName_KeyDown);
			this.EditAnimName.Validating += new System.ComponentModel.CancelEventHandler(this.EditAnimName_Validating);
			this.EditAnimName.Validated += new System.EventHandler(this.EditAnimName_Validated);
			// 
			// AnimationPropertiesPanel
			// 
			this.Controls.Add(this.EditAnimName);
			this.Controls.Add(this.ManualKeyButton);
			this.Controls.Add(this.AutoKeyButton);
			this.Controls.Add(this.RemoveAnimationButton);
			this.Controls.Add(this.AddAnimationButton);
			this.Controls.Add(this.AnimationList);
			this.Controls.Add(this.EditAnimationCheck);
			this.Name = "AnimationPropertiesPanel";
			this.Size = new System.Drawing.Size(168, 224);
			this.ResumeLayout(false);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Derived from the controls, not stored. Unchecked gives None. Checked and stopped follows
		/// the radio buttons. Checked while playing always gives ManualKey.
		/// </summary>
		public EditAnimationStateType EditAnimationState
		{
			get
			{
				if ( EditAnimationCheck.Checked )
				{
					if ( AnimBar.Playing == false )
					{
						if ( AutoKeyButton.Checked )
						{
							return EditAnimationStateType.AutoKey;
						}
						else
						{
							return EditAnimationStateType.ManualKey;
						}
					}

					// Reached only while the bar is playing, so property changes during playback
					// take the ManualKey branch and are never keyed.
					return EditAnimationStateType.ManualKey;
				}

				return EditAnimationStateType.None;
			}

			// A non-None value checks the box first, which runs the CheckedChanged handler, and
			// then picks the radio button. None only unchecks, which also clears the component's
			// active animation.
			set
			{
				switch ( value )
				{
					case EditAnimationStateType.None:
					{
						EditAnimationCheck.Checked = false;
						break;
					}
					default:
					{
						EditAnimationCheck.Checked = true;

						if ( value == EditAnimationStateType.AutoKey )
						{
							AutoKeyButton.Checked = true;
						}
						else
						{
							ManualKeyButton.Checked = true;
						}
						break;
					}
				}
			}
		}

		public AnimationBar AnimationBar
		{
			get
			{
				return AnimBar;
			}
		}
		#endregion

		/// <summary>
		/// Lists the component's animations and hooks the bar's frame and key events and the
		/// component's property-change event. It then mirrors AnimationMode into the check box and
		/// gives the bar the engine's applications that this component supports, in engine order.
		/// </summary>
		public void	Init ( ComponentClass animated_object )
		{
			AnimatedObject = animated_object;
			AnimBar.Enabled = false;

			Refresh_Animation_List ();

			AnimBar.FrameChanged += new EventHandler(AnimBar_FrameChanged);
			AnimBar.KeyRequested += new EventHandler (AnimBar_KeyRequested);
			AnimatedObject.AnimatedPropertyChanged += new ComponentClass.AnimatedPropertyEventHandler(AnimatedObject_AnimatedPropertyChanged);

			// If this changes the box, its handler refreshes the controls and notifies listeners.
			// Otherwise Refresh_Animation_List has already refreshed them.
			EditAnimationCheck.Checked = AnimatedObject.AnimationMode;

			// Update the supported animation applications.
			ArrayList animations = new ArrayList ();

			foreach ( string animation_application in EngineClass.AnimationApplications )
			{
				if ( AnimatedObject.Supports_Animation_Application ( animation_application ) )
				{
					animations.Add ( animation_application );
				}
			}

			AnimBar.SupportedAnimations = animations;
		}

		/// <summary>
		/// Rebinds the list to the component's Animations and reselects the previously active
		/// animation by name. DataSource is nulled first so the list reloads even when the same
		/// collection instance comes back.
		/// </summary>
		private void Refresh_Animation_List ()
		{
			// Captured before rebinding, because selection events raised by the rebind run
			// Update_Control_State, which can make another animation active.
			string selected_animation_name = AnimatedObject.ActiveAnimationName;

			AnimationList.BeginUpdate ();
			AnimationList.ValueMember = null;
			AnimationList.DataSource = null;
			AnimationList.DataSource = AnimatedObject.Animations;

			// SelectedValue matching by name needs ValueMember, which is set only when items
			// exist. With a null name the list keeps whatever the binding selected.
			if ( AnimationList.Items.Count > 0 )
			{
				AnimationList.ValueMember = "Name";

				if ( selected_animation_name != null )
				{
					AnimationList.SelectedValue = selected_animation_name;
				}
			}
			AnimationList.EndUpdate ();

			// Called directly so the controls and listeners update even when the rebind leaves the
			// index unchanged and raises no event.
			AnimationList_SelectedIndexChanged ( this, new EventArgs() );

			AnimBar.Refresh ();
		}

		/// <summary>
		/// Unchecking deactivates the component's animation before the controls are disabled.
		/// Checking leaves activation to Update_Control_State.
		/// </summary>
		private void EditAnimationCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( EditAnimationCheck.Checked == false )
			{
				AnimatedObject.Set_Active_Animation ( null, true );
			}

			Update_Control_State ();

			if ( EditAnimationStateChanged != null )
			{
				EditAnimationStateChanged ( this, new EventArgs () );
			}
		}

		private void AnimationList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Update_Control_State ();

			if ( EditAnimationStateChanged != null )
			{
				EditAnimationStateChanged ( this, new EventArgs () );
			}
		}

		/// <summary>
		/// The component supplies the new name. The rebind then reselects the previously active
		/// name, not necessarily the new one.
		/// </summary>
		private void AddAnimationButton_Click(object sender, System.EventArgs e)
		{
			AnimatedObject.Add_Animation ( AnimatedObject.Get_New_Animation_Name () );

			Refresh_Animation_List ();
		}

		/// <summary>
		/// Pushes the bar's time into the component only when an animation is shown and the
		/// component is in animation mode. Highlights are redrawn only while stopped, so playback
		/// frames skip the redraw.
		/// </summary>
		private void AnimBar_FrameChanged(object sender, System.EventArgs e)
		{
			if ( ( AnimBar.Animation != null ) && ( AnimatedObject.AnimationMode == true ) )
			{
				AnimatedObject.Set_Animation_Frame ( AnimBar.FrameTime, true );

				GUIEditorForm form = GUIEditorForm.EditorInstance;

				if ( form != null )
				{
					if ( AnimBar.Playing == false )
					{
						form.EditorWindow.Refresh_Selection_Highlights ();
					}
				}
			}
		}

		/// <summary>
		/// Sets enablement from the check box and the selection, then syncs the bar with the
		/// selected animation. Remove is enabled only when editing is on and a row is selected.
		/// </summary>
		private void Update_Control_State ()
		{
			// Disabled first and enabled again below only when an animation is selected and
			// editing is on.
			AnimBar.Enabled = false;

			AnimationList.Enabled = EditAnimationCheck.Checked;
			AddAnimationButton.Enabled = EditAnimationCheck.Checked;

			ManualKeyButton.Enabled = EditAnimationCheck.Checked;
			AutoKeyButton.Enabled = EditAnimationCheck.Checked;

			RemoveAnimationButton.Enabled = EditAnimationCheck.Checked && ( AnimationList.SelectedIndex != -1 );

			AnimationClass animation = AnimationList.SelectedItem as AnimationClass;
			
			AnimBar.Animation = animation;

			if ( ( animation != null ) && ( EditAnimationCheck.Checked == true ) )
			{
				AnimBar.Enabled = true;

				// Compared by name, so reselecting the already active animation skips
				// Set_Active_Animation.
				if ( animation.Name != AnimatedObject.ActiveAnimationName )
				{
					AnimatedObject.Set_Active_Animation ( animation, true );
				}

				// Read after activation so the frame belongs to the selected animation.
				float frame = AnimatedObject.ActiveAnimationFrame;

				AnimBar.Refresh_Key_Frame_Display ();

				// Clamps to the animation's length. For example, a component frame of 3.5 on an
				// animation of length 2 shows at 2.
				AnimBar.FrameTime = Math.Min ( frame, AnimBar.Length );
			}

			AnimBar.Refresh ();
		}

		/// <summary>
		/// With editing off nothing happens. In AutoKey the sending component stores its current
		/// value as a key for the changed property. Both keyed modes clear SetBasePose, point the
		/// bar at that property unless it shows All, and redraw the keys.
		/// </summary>
		private void AnimatedObject_AnimatedPropertyChanged(object sender, ComponentClass.AnimationEventArgs e)
		{
			if ( EditAnimationState == EditAnimationStateType.AutoKey )
			{
				// This dodges the problem of recursion when setting
				// postions after the track metronome changes positions..
				e.SetBasePose = false;

				// The key goes on the sender, not on AnimatedObject. A sender that is not a
				// ComponentClass skips both keying and the redraw.
				ComponentClass component = sender as ComponentClass;

				if ( component != null )
				{
					component.Set_Current_As_Key ( e.AnimatedProperty );

					// While the bar shows All it keeps showing all applications. Otherwise it
					// switches to the property just changed.
					if ( AnimBar.AnimationApplication != "All" )
					{
						AnimBar.AnimationApplication = e.AnimatedProperty;
					}

					AnimBar.Refresh_Key_Frame_Display ();
				}
			}
			else if ( EditAnimationState == EditAnimationStateType.ManualKey )
			{
				// This dodges the problem of recursion when setting
				// postions after the track metronome changes positions..
				e.SetBasePose = false;

				if ( AnimBar.AnimationApplication != "All" )
				{
					AnimBar.AnimationApplication = e.AnimatedProperty;
				}

				AnimBar.Refresh_Key_Frame_Display ();
			}
		}

		/// <summary>
		/// Does nothing with no selection. Otherwise it removes the animation, rebinds the list,
		/// and redraws the editor's selection highlights.
		/// </summary>
		private void RemoveAnimationButton_Click(object sender, System.EventArgs e)
		{
			AnimationClass animation = AnimationList.SelectedItem as AnimationClass;

			if ( animation != null )
			{
				AnimatedObject.Remove_Animation ( animation );

				Refresh_Animation_List ();

				GUIEditorForm form = GUIEditorForm.EditorInstance;

				if ( form != null )
				{
					form.EditorWindow.Refresh_Selection_Highlights ();
				}
			}
		}

		/// <summary>
		/// The bar's key request keys AnimatedObject for the application the bar currently shows.
		/// This works in either keyed mode and is ignored when editing is off.
		/// </summary>
		private void AnimBar_KeyRequested(object sender, EventArgs e)
		{
			if ( EditAnimationState != EditAnimationStateType.None )
			{
				AnimatedObject.Set_Current_As_Key ( AnimBar.AnimationApplication );

				AnimBar.Refresh_Key_Frame_Display ();
			}
		}

		private void AnimationList_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ( e.Button == MouseButtons.Right )
			{
				AnimationClass animation = AnimationList.SelectedItem as AnimationClass;

				if ( animation != null )
				{
					Rectangle rect = AnimationList.GetItemRectangle ( AnimationList.SelectedIndex );

					// The row rectangle is in list coordinates. It is converted to screen and then
					// to panel coordinates because the text box is a child of the panel.
					EditAnimName.Location = this.PointToClient ( AnimationList.PointToScreen ( new Point ( rect.X, rect.Y ) ) );
					EditAnimName.Size = new Size ( rect.Width, rect.Height );

					EditAnimName.Tag = animation;
					EditAnimName.Text = animation.Name;

					EditAnimName.Show ();

					EditAnimName.BringToFront ();
					EditAnimName.Focus ();
					EditAnimName.SelectAll ();
				}
			}
		}

		/// <summary>
		/// Runs when focus leaves the rename box. An unchanged name passes. A valid new name is
		/// applied by removing, renaming and re-adding. An invalid one cancels, which keeps focus
		/// in the box with its text selected.
		/// </summary>
		private void EditAnimName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			AnimationClass animation = EditAnimName.Tag as AnimationClass;

			// If the name is the same, there is no need to check for validity...
			if ( EditAnimName.Text == animation.Name )
			{
				return;
			}

			if ( AnimatedObject.Is_Valid_Animation_Name ( EditAnimName.Text ) == true )
			{
				// Change the name and resort...
				AnimatedObject.Remove_Animation ( animation );
				animation.Name = EditAnimName.Text;
				AnimatedObject.Add_Animation ( animation );
			}
			else
			{
				EditAnimName.SelectAll ();

				e.Cancel = true;
			}
		}

		/// <summary>
		/// Runs only when Validating did not cancel. Rebinding shows the new name in its new
		/// position.
		/// </summary>
		private void EditAnimName_Validated(object sender, System.EventArgs e)
		{
			EditAnimName.Hide ();

			Refresh_Animation_List ();
		}

		private void EditAnimName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter and Return share one key code, so either test matches.
			if ( ( e.KeyCode == Keys.Enter ) || ( e.KeyCode == Keys.Return ) )
			{
				// Forces a validation of the name...
				AnimationList.Focus ();
			}
		}

		/// <summary>
		/// Update_Control_State resets FrameTime from the component's frame, so the bar's time is
		/// saved first and restored after it.
		/// </summary>
		private void DisplayChildCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( EditAnimationCheck.Checked == true )
			{
				if ( AnimBar.Animation != null )
				{
					// Remember when in the animation we were
					float time = AnimBar.FrameTime;

					Update_Control_State ();

					AnimBar.FrameTime = time;

					GUIEditorForm form = GUIEditorForm.EditorInstance;

					if ( form != null )
					{
						form.EditorWindow.Refresh_Selection_Highlights ();
					}
				}
			}
		}

		/// <summary>
		/// A red slider marks AutoKey mode. Choosing Manual unchecks this button and restores the
		/// default foreground colour.
		/// </summary>
		private void AutoKeyButton_CheckedChanged(object sender, EventArgs e)
		{
			if ( AutoKeyButton.Checked )
			{
				AnimBar.SliderColor = Color.Red;
			}
			else
			{
				AnimBar.SliderColor = Control.DefaultForeColor;
			}
		}
	}
}
