using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GUIEditor
{
	public class PlayAnimationProperties : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox EditSubObject;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox LoopCheck;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox EditAnimationName;
		private System.Windows.Forms.CheckBox PlayChildrenCheck;
		private System.Windows.Forms.CheckBox BackwardsCheck;
		private System.Windows.Forms.NumericUpDown SpeedDial;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox RestartExistingCheck;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private ZenvoTia.GUI.PlayAnimation			Action;
		private ZenvoTia.GUI.ScriptableClass			Scriptable;

		public PlayAnimationProperties(
			ZenvoTia.GUI.PlayAnimation action,
			ZenvoTia.GUI.ScriptableClass scriptable
			)
		{
			InitializeComponent();

			Action					= action;
			Scriptable				= scriptable;
			Init_Controls();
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
			this.EditSubObject = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.LoopCheck = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.EditAnimationName = new System.Windows.Forms.TextBox();
			this.PlayChildrenCheck = new System.Windows.Forms.CheckBox();
			this.BackwardsCheck = new System.Windows.Forms.CheckBox();
			this.SpeedDial = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.RestartExistingCheck = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.SpeedDial)).BeginInit();
			this.SuspendLayout();
			// 
			// EditSubObject
			// 
			this.EditSubObject.Location = new System.Drawing.Point(8, 16);
			this.EditSubObject.Name = "EditSubObject";
			this.EditSubObject.Size = new System.Drawing.Size(116, 20);
			this.EditSubObject.TabIndex = 5;
			this.EditSubObject.TextChanged += new System.EventHandler(this.EditSubObject_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "Sub-Object";
			// 
			// LoopCheck
			// 
			this.LoopCheck.Location = new System.Drawing.Point(130, 4);
			this.LoopCheck.Name = "LoopCheck";
			this.LoopCheck.Size = new System.Drawing.Size(53, 19);
			this.LoopCheck.TabIndex = 3;
			this.LoopCheck.Text = "Loop";
			this.LoopCheck.CheckedChanged += new System.EventHandler(this.LoopCheck_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "Animation";
			// 
			// EditAnimationName
			// 
			this.EditAnimationName.Location = new System.Drawing.Point(8, 56);
			this.EditAnimationName.Name = "EditAnimationName";
			this.EditAnimationName.Size = new System.Drawing.Size(116, 20);
			this.EditAnimationName.TabIndex = 7;
			this.EditAnimationName.TextChanged += new System.EventHandler(this.EditAnimationName_TextChanged);
			// 
			// PlayChildrenCheck
			// 
			this.PlayChildrenCheck.Location = new System.Drawing.Point(130, 45);
			this.PlayChildrenCheck.Name = "PlayChildrenCheck";
			this.PlayChildrenCheck.Size = new System.Drawing.Size(82, 36);
			this.PlayChildrenCheck.TabIndex = 8;
			this.PlayChildrenCheck.Text = "Play on children";
			this.PlayChildrenCheck.CheckedChanged += new System.EventHandler(this.PlayChildrenCheck_CheckedChanged);
			// 
			// BackwardsCheck
			// 
			this.BackwardsCheck.Location = new System.Drawing.Point(130, 22);
			this.BackwardsCheck.Name = "BackwardsCheck";
			this.BackwardsCheck.Size = new System.Drawing.Size(104, 29);
			this.BackwardsCheck.TabIndex = 9;
			this.BackwardsCheck.Text = "Backwards";
			this.BackwardsCheck.CheckedChanged += new System.EventHandler(this.BackwardsCheck_CheckedChanged);
			// 
			// SpeedDial
			// 
			this.SpeedDial.DecimalPlaces = 2;
			this.SpeedDial.Increment = new decimal(new int[] {
																 1,
																 0,
																 0,
																 131072});
			this.SpeedDial.Location = new System.Drawing.Point(49, 82);
			this.SpeedDial.Maximum = new decimal(new int[] {
															   10,
															   0,
															   0,
															   0});
			this.SpeedDial.Name = "SpeedDial";
			this.SpeedDial.Size = new System.Drawing.Size(58, 20);
			this.SpeedDial.TabIndex = 10;
			this.SpeedDial.ValueChanged += new System.EventHandler(this.SpeedDial_ValueChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(5, 84);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(38, 13);
			this.label3.TabIndex = 11;
			this.label3.Text = "Speed";
			// 
			// RestartExistingCheck
			// 
			this.RestartExistingCheck.Location = new System.Drawing.Point(130, 74);
			this.RestartExistingCheck.Name = "RestartExistingCheck";
			this.RestartExistingCheck.Size = new System.Drawing.Size(82, 37);
			this.RestartExistingCheck.TabIndex = 12;
			this.RestartExistingCheck.Text = "Restart existing";
			this.RestartExistingCheck.CheckedChanged += new System.EventHandler(this.RestartExistingCheck_CheckedChanged);
			// 
			// PlayAnimationProperties
			// 
			this.Controls.Add(this.RestartExistingCheck);
			this.Controls.Add(this.LoopCheck);
			this.Controls.Add(this.PlayChildrenCheck);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.SpeedDial);
			this.Controls.Add(this.BackwardsCheck);
			this.Controls.Add(this.EditAnimationName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.EditSubObject);
			this.Controls.Add(this.label1);
			this.Name = "PlayAnimationProperties";
			this.Size = new System.Drawing.Size(215, 112);
			((System.ComponentModel.ISupportInitialize)(this.SpeedDial)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void Init_Controls()
		{
			LoopCheck.Checked						= Action.Loop;
			EditSubObject.Text						= Action.ChildTargetName;
			EditAnimationName.Text					= Action.AnimationName;
			PlayChildrenCheck.Checked				= Action.AnimateChildren;
			BackwardsCheck.Checked					= Action.Backwards;
			SpeedDial.Value							= (decimal)Action.Speed;
			RestartExistingCheck.Checked			= Action.RestartExisting;
		}

		private void LoopCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			Action.Loop = LoopCheck.Checked;
		}

		private void EditSubObject_TextChanged(object sender, System.EventArgs e)
		{
			Action.ChildTargetName = EditSubObject.Text;
		}

		private void EditAnimationName_TextChanged(object sender, System.EventArgs e)
		{
			Action.AnimationName = EditAnimationName.Text;		
		}

		private void PlayChildrenCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			Action.AnimateChildren = PlayChildrenCheck.Checked;
		}

		private void SpeedDial_ValueChanged(object sender, System.EventArgs e)
		{
			Action.Speed = (float)SpeedDial.Value;
		}

		private void BackwardsCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			Action.Backwards = BackwardsCheck.Checked;
		}

		private void RestartExistingCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			Action.RestartExisting = RestartExistingCheck.Checked;		
		}
	}
}
