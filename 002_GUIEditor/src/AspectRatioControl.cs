/*
 * A Windows Forms panel that edits two layout settings of a ComponentClass: screen justification
 * and horizontal stretch. The constructor fills each drop-down with every value of its matching
 * enum. Init then binds a component and shows its current values. After that, each selection is
 * written straight back to the bound component. Stretch is disabled while justification is
 * Absolute.
 */
using System;
using ZenvoTia.GUI;
using System.Windows.Forms;

namespace GUIEditor
{
	public class AspectRatioControl : UserControl
	{
		private System.ComponentModel.IContainer components;
		private ComboBox JustificationCombo;
		private ComboBox StretchCombo;
		private Label JustificationLabel;
		private Label StretchLabel;

		private ComponentClass GUIComponent;

		#region Windows Control Stuff
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}	
		private void InitializeComponent()
		{
			this.JustificationCombo = new System.Windows.Forms.ComboBox();
			this.StretchCombo = new System.Windows.Forms.ComboBox();
			this.JustificationLabel = new System.Windows.Forms.Label();
			this.StretchLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// JustificationCombo
			//
			this.JustificationCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.JustificationCombo.FormattingEnabled = true;
			this.JustificationCombo.Location = new System.Drawing.Point(14, 26);
			this.JustificationCombo.Name = "JustificationCombo";
			this.JustificationCombo.Size = new System.Drawing.Size(142, 21);
			this.JustificationCombo.TabIndex = 0;
			this.JustificationCombo.SelectedIndexChanged += new System.EventHandler(this.JustificationCombo_SelectedIndexChanged);
			//
			// StretchCombo
			//
			this.StretchCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.StretchCombo.FormattingEnabled = true;
			this.StretchCombo.Location = new System.Drawing.Point(14, 77);
			this.StretchCombo.Name = "StretchCombo";
			this.StretchCombo.Size = new System.Drawing.Size(142, 21);
			this.StretchCombo.TabIndex = 1;
			this.StretchCombo.SelectedIndexChanged += new System.EventHandler(this.StretchCombo_SelectedIndexChanged);
			//
			// JustificationLabel
			//
			this.JustificationLabel.AutoSize = true;
			this.JustificationLabel.Location = new System.Drawing.Point(13, 10);
			this.JustificationLabel.Name = "JustificationLabel";
			this.JustificationLabel.Size = new System.Drawing.Size(62, 13);
			this.JustificationLabel.TabIndex = 2;
			this.JustificationLabel.Text = "Justification";
			//
			// StretchLabel
			//
			this.StretchLabel.AutoSize = true;
			this.StretchLabel.Location = new System.Drawing.Point(13, 61);
			this.StretchLabel.Name = "StretchLabel";
			this.StretchLabel.Size = new System.Drawing.Size(41, 13);
			this.StretchLabel.TabIndex = 3;
			this.StretchLabel.Text = "Stretch";
			//
			// AspectRatioControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.StretchLabel);
			this.Controls.Add(this.JustificationLabel);
			this.Controls.Add(this.StretchCombo);
			this.Controls.Add(this.JustificationCombo);
			this.Name = "AspectRatioControl";
			this.Size = new System.Drawing.Size(168, 115);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
		#region Constructors
		public AspectRatioControl()
		{
			InitializeComponent();
			
			// Each combo item is a boxed enum value, which the handlers cast back to the enum.
			this.JustificationCombo.DataSource = Enum.GetValues(typeof(ComponentClass.ScreenJustifyType));
			this.StretchCombo.DataSource = Enum.GetValues(typeof(ComponentClass.HorizontalStretchType));
		}
		#endregion
		
		public void Init(ComponentClass component)
		{
			// This is assigned before the selections are set, so the change events they raise
			// write the component's own values back instead of being ignored.
			this.GUIComponent = component;
			
			this.JustificationCombo.SelectedItem = this.GUIComponent.ScreenJustification;
			this.StretchCombo.SelectedItem = this.GUIComponent.HorizontalStretch;
			
			// Only allow streching when not Absolute
			this.StretchCombo.Enabled = (this.GUIComponent.ScreenJustification !=
			                             ComponentClass.ScreenJustifyType.Absolute);
		}
		
		
		//
		// SelectedIndexChanged
		//
		private void JustificationCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Change events raised before Init are dropped.
			if (this.GUIComponent != null) {
				this.GUIComponent.ScreenJustification = (ComponentClass.ScreenJustifyType) this.JustificationCombo.SelectedItem;
				
				// Only allow streching when not Absolute
				this.StretchCombo.Enabled = (this.GUIComponent.ScreenJustification !=
				                             ComponentClass.ScreenJustifyType.Absolute);
			}
		}
		
		/// <summary>
		/// This only stores the choice; the enabled state depends on justification alone.
		/// </summary>
		private void StretchCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.GUIComponent != null) {
				this.GUIComponent.HorizontalStretch = (ComponentClass.HorizontalStretchType) this.StretchCombo.SelectedItem;
			}
		}
	}
}
