/*
 * A user control that picks which engine event a RaiseEvent action raises. The constructor builds
 * the controls, keeps the action and the scriptable, and fills the combo box from
 * EngineClass.Events with the action's current event selected. Each later change of selection
 * writes the chosen name into the action and sets the scriptable as its source.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZenvoTia.GUI;

namespace GUIEditor
{
	public class RaiseEventProperties : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.ComboBox EventCombo;
        private System.Windows.Forms.Label label1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Edited in place: changes reach the action at once, not when the control closes.
        /// </summary>
        private ZenvoTia.GUI.RaiseEvent Action;
        private ZenvoTia.GUI.ScriptableClass Scriptable;

		public RaiseEventProperties(RaiseEvent action, ScriptableClass scriptable)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Both fields must be set before Init_Controls, which reads Action, and whose binding
            // can fire the selection handler that writes to Action and Scriptable.
            this.Action = action;
            this.Scriptable = scriptable;
            this.Init_Controls();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on managed disposal; base disposal runs in
			// both cases.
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
            this.EventCombo = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // EventCombo
            // 
            this.EventCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EventCombo.Location = new System.Drawing.Point(4, 26);
            this.EventCombo.Name = "EventCombo";
            this.EventCombo.Size = new System.Drawing.Size(200, 21);
            this.EventCombo.TabIndex = 5;
            this.EventCombo.SelectedIndexChanged += new System.EventHandler(this.EventCombo_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "Event";
            // 
            // RaiseEventProperties
            // 
            this.Controls.Add(this.EventCombo);
            this.Controls.Add(this.label1);
            this.Name = "RaiseEventProperties";
            this.Size = new System.Drawing.Size(208, 56);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// currentEvent is read before binding because setting DataSource can raise
        /// SelectedIndexChanged, whose handler would overwrite Action.EventName with the first
        /// event in the list.
        /// </summary>
        private void Init_Controls()
        {
            string currentEvent = Action.EventName;

            // populate combo box with events
            EventCombo.DataSource = EngineClass.Events;

            // set selected
            EventCombo.SelectedItem = currentEvent;
        }

        private void EventCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The cast gives null when nothing is selected or the item is not a string, and the
            // action is then left unchanged.
            string selectedEvent = EventCombo.SelectedItem as string;

            if(selectedEvent != null)
            {
                Action.EventName = selectedEvent;
                // Set on every change, binding the action to the scriptable passed to the
                // constructor.
                Action.Source = Scriptable;
            }
        }
	}
}
