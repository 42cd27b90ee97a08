/*
 * Edits one SetHidden action in a small panel. The constructor copies the action's Hidden flag and
 * ChildTargetName into a check box and a text box. Each control's change event then writes its new
 * value straight back to the action, with no separate apply step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenvoTia;
using ZenvoTia.GUI;

namespace GUIEditor
{
	public class SetHiddenProperties : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.CheckBox HiddenButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox EditSubObject;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private SetHidden Action;
		private ScriptableClass	Scriptable;

		public SetHiddenProperties(SetHidden action, ScriptableClass scriptable)
		{
			///
			/// Required for Windows Form Designer support
			///
			InitializeComponent();
			// Action must be assigned before Init_Controls, since setting the controls there
			// raises the change handlers that write to Action.
			Action = action;
			Scriptable = scriptable;
			Init_Controls();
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.HiddenButton = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.EditSubObject = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// HiddenButton
			// 
			this.HiddenButton.Location = new System.Drawing.Point(8, 56);
			this.HiddenButton.Name = "HiddenButton";
			this.HiddenButton.Size = new System.Drawing.Size(168, 24);
			this.HiddenButton.TabIndex = 0;
			this.HiddenButton.Text = "Hidden";
			this.HiddenButton.CheckedChanged += new System.EventHandler(this.HiddenButton_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(61, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Sub-Object";
			// 
			// EditSubObject
			// 
			this.EditSubObject.Location = new System.Drawing.Point(8, 24);
			this.EditSubObject.Name = "EditSubObject";
			this.EditSubObject.Size = new System.Drawing.Size(168, 20);
			this.EditSubObject.TabIndex = 2;
			this.EditSubObject.Text = "";
			this.EditSubObject.TextChanged += new System.EventHandler(this.EditSubObject_TextChanged);
			// 
			// SetHiddenProperties
			// 
			this.Controls.Add(this.EditSubObject);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.HiddenButton);
			this.Name = "SetHiddenProperties";
			this.Size = new System.Drawing.Size(184, 88);
			this.ResumeLayout(false);

		}
		#endregion


		private void Init_Controls()
		{
			HiddenButton.Checked					= Action.Hidden;
			EditSubObject.Text						= Action.ChildTargetName;
		}

		private void HiddenButton_CheckedChanged(object sender, System.EventArgs e)
		{
			Action.Hidden					= HiddenButton.Checked;
		}

		/// <summary>
		/// Writes on every keystroke, so the action holds each partial name as it is typed.
		/// </summary>
		private void EditSubObject_TextChanged(object sender, System.EventArgs e)
		{
			Action.ChildTargetName			= EditSubObject.Text;
		}


	}
}
