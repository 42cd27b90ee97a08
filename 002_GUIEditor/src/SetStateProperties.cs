/*
 * Property panel for a SetState action. A drop-down lists the names of the scriptable object's
 * states and shows the action's current StateName. A name the user picks is written straight back
 * to the action.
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
	public class SetStateProperties : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label					label1;
		private System.Windows.Forms.ComboBox				TargetStateCombo;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private SetState									Action;
		private ScriptableClass								Scriptable;

		public SetStateProperties(SetState action, ScriptableClass scriptable)
		{
			InitializeComponent();
			// Action and Scriptable must both be set before Init_Controls reads them.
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
			this.label1 = new System.Windows.Forms.Label();
			this.TargetStateCombo = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(0, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(66, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Target State";
			// 
			// TargetStateCombo
			// 
			this.TargetStateCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.TargetStateCombo.Location = new System.Drawing.Point(0, 24);
			this.TargetStateCombo.Name = "TargetStateCombo";
			this.TargetStateCombo.Size = new System.Drawing.Size(200, 21);
			this.TargetStateCombo.TabIndex = 3;
			this.TargetStateCombo.SelectionChangeCommitted += new System.EventHandler(this.TargetStateCombo_SelectionChangeCommitted);
			// 
			// SetStateProperties
			// 
			this.Controls.Add(this.TargetStateCombo);
			this.Controls.Add(this.label1);
			this.Name = "SetStateProperties";
			this.Size = new System.Drawing.Size(208, 56);
			this.ResumeLayout(false);

		}
		#endregion

		private void Init_Controls()
		{
			// BeginUpdate and EndUpdate hold off redrawing while the list is refilled.
			TargetStateCombo.BeginUpdate();
			TargetStateCombo.Items.Clear();

			ArrayList states = Scriptable.Get_States();
			foreach (StateClass state in states) {
				TargetStateCombo.Items.Add(state.Name);
			}

			TargetStateCombo.SelectedItem = Action.StateName;

			TargetStateCombo.EndUpdate();
		}

		/// <summary>
		/// SelectionChangeCommitted fires only on user choices, so setting SelectedItem in
		/// Init_Controls does not write back to the action.
		/// </summary>
		private void TargetStateCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			String name = TargetStateCombo.SelectedItem as String;
			// A null item means nothing is selected, and the action keeps its old name.
			if (name != null) {
				Action.StateName = name;
			}
		}
	}
}
