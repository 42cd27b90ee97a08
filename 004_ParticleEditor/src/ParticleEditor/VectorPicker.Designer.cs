using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ParticleEditor
{
	/// <summary>
	/// Summary description for VectorPicker.
	/// </summary>
    public partial class VectorPicker : Form
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.VectorPanel = new System.Windows.Forms.Panel();
            this.AltitudeUpDown = new System.Windows.Forms.NumericUpDown();
            this.DirectionUpDown = new System.Windows.Forms.NumericUpDown();
            this.AltitudeSlider = new System.Windows.Forms.TrackBar();
            this.DirectionSlider = new System.Windows.Forms.TrackBar();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.XLabel = new System.Windows.Forms.Label();
            this.YLabel = new System.Windows.Forms.Label();
            this.ZLabel = new System.Windows.Forms.Label();
            this.AltitudeLabel = new System.Windows.Forms.Label();
            this.DirectionLabel = new System.Windows.Forms.Label();
            this.XTextBox = new System.Windows.Forms.TextBox();
            this.YTextBox = new System.Windows.Forms.TextBox();
            this.ZTextBox = new System.Windows.Forms.TextBox();
            this.DirectionHelpLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.AltitudeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DirectionUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AltitudeSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DirectionSlider)).BeginInit();
            this.SuspendLayout();
            // 
            // VectorPanel
            // 
            this.VectorPanel.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.VectorPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.VectorPanel.Location = new System.Drawing.Point(12, 12);
            this.VectorPanel.Name = "VectorPanel";
            this.VectorPanel.Size = new System.Drawing.Size(275, 275);
            this.VectorPanel.TabIndex = 0;
            this.VectorPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.VectorPanel_Paint);
            // 
            // AltitudeUpDown
            // 
            this.AltitudeUpDown.DecimalPlaces = 2;
            this.AltitudeUpDown.Location = new System.Drawing.Point(407, 130);
            this.AltitudeUpDown.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.AltitudeUpDown.Minimum = new decimal(new int[] {
            90,
            0,
            0,
            -2147483648});
            this.AltitudeUpDown.Name = "AltitudeUpDown";
            this.AltitudeUpDown.Size = new System.Drawing.Size(81, 20);
            this.AltitudeUpDown.TabIndex = 4;
            this.AltitudeUpDown.Value = new decimal(new int[] {
            90,
            0,
            0,
            -2147483648});
            this.AltitudeUpDown.ValueChanged += new System.EventHandler(this.AltitudeUpDown_ValueChanged);
            // 
            // DirectionUpDown
            // 
            this.DirectionUpDown.DecimalPlaces = 2;
            this.DirectionUpDown.Location = new System.Drawing.Point(407, 157);
            this.DirectionUpDown.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.DirectionUpDown.Name = "DirectionUpDown";
            this.DirectionUpDown.Size = new System.Drawing.Size(82, 20);
            this.DirectionUpDown.TabIndex = 5;
            this.DirectionUpDown.ValueChanged += new System.EventHandler(this.DirectionUpDown_ValueChanged);
            // 
            // AltitudeSlider
            // 
            this.AltitudeSlider.Location = new System.Drawing.Point(303, 12);
            this.AltitudeSlider.Maximum = 180;
            this.AltitudeSlider.Name = "AltitudeSlider";
            this.AltitudeSlider.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.AltitudeSlider.Size = new System.Drawing.Size(45, 275);
            this.AltitudeSlider.TabIndex = 6;
            this.AltitudeSlider.TickFrequency = 45;
            this.AltitudeSlider.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.AltitudeSlider.ValueChanged += new System.EventHandler(this.AltitudeSlider_ValueChanged);
            // 
            // DirectionSlider
            // 
            this.DirectionSlider.Location = new System.Drawing.Point(13, 294);
            this.DirectionSlider.Maximum = 360;
            this.DirectionSlider.Name = "DirectionSlider";
            this.DirectionSlider.Size = new System.Drawing.Size(274, 45);
            this.DirectionSlider.TabIndex = 7;
            this.DirectionSlider.TickFrequency = 45;
            this.DirectionSlider.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.DirectionSlider.Value = 360;
            this.DirectionSlider.ValueChanged += new System.EventHandler(this.DirectionSlider_ValueChanged);
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(407, 204);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 8;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(407, 234);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.TabIndex = 9;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // XLabel
            // 
            this.XLabel.AutoSize = true;
            this.XLabel.Location = new System.Drawing.Point(380, 18);
            this.XLabel.Name = "XLabel";
            this.XLabel.Size = new System.Drawing.Size(14, 13);
            this.XLabel.TabIndex = 10;
            this.XLabel.Text = "X";
            // 
            // YLabel
            // 
            this.YLabel.AutoSize = true;
            this.YLabel.Location = new System.Drawing.Point(380, 45);
            this.YLabel.Name = "YLabel";
            this.YLabel.Size = new System.Drawing.Size(14, 13);
            this.YLabel.TabIndex = 11;
            this.YLabel.Text = "Y";
            // 
            // ZLabel
            // 
            this.ZLabel.AutoSize = true;
            this.ZLabel.Location = new System.Drawing.Point(380, 72);
            this.ZLabel.Name = "ZLabel";
            this.ZLabel.Size = new System.Drawing.Size(14, 13);
            this.ZLabel.TabIndex = 12;
            this.ZLabel.Text = "Z";
            // 
            // AltitudeLabel
            // 
            this.AltitudeLabel.AutoSize = true;
            this.AltitudeLabel.Location = new System.Drawing.Point(362, 132);
            this.AltitudeLabel.Name = "AltitudeLabel";
            this.AltitudeLabel.Size = new System.Drawing.Size(42, 13);
            this.AltitudeLabel.TabIndex = 13;
            this.AltitudeLabel.Text = "Altitude";
            // 
            // DirectionLabel
            // 
            this.DirectionLabel.AutoSize = true;
            this.DirectionLabel.Location = new System.Drawing.Point(355, 159);
            this.DirectionLabel.Name = "DirectionLabel";
            this.DirectionLabel.Size = new System.Drawing.Size(49, 13);
            this.DirectionLabel.TabIndex = 14;
            this.DirectionLabel.Text = "Direction";
            // 
            // XTextBox
            // 
            this.XTextBox.Enabled = false;
            this.XTextBox.Location = new System.Drawing.Point(407, 16);
            this.XTextBox.Name = "XTextBox";
            this.XTextBox.Size = new System.Drawing.Size(82, 20);
            this.XTextBox.TabIndex = 15;
            this.XTextBox.Text = "0.0";
            // 
            // YTextBox
            // 
            this.YTextBox.Enabled = false;
            this.YTextBox.Location = new System.Drawing.Point(407, 43);
            this.YTextBox.Name = "YTextBox";
            this.YTextBox.Size = new System.Drawing.Size(82, 20);
            this.YTextBox.TabIndex = 16;
            this.YTextBox.Text = "0.0";
            // 
            // ZTextBox
            // 
            this.ZTextBox.Enabled = false;
            this.ZTextBox.Location = new System.Drawing.Point(407, 70);
            this.ZTextBox.Name = "ZTextBox";
            this.ZTextBox.Size = new System.Drawing.Size(82, 20);
            this.ZTextBox.TabIndex = 17;
            this.ZTextBox.Text = "-1.0";
            // 
            // DirectionHelpLabel
            // 
            this.DirectionHelpLabel.Location = new System.Drawing.Point(358, 271);
            this.DirectionHelpLabel.Name = "DirectionHelpLabel";
            this.DirectionHelpLabel.Size = new System.Drawing.Size(130, 61);
            this.DirectionHelpLabel.TabIndex = 18;
            this.DirectionHelpLabel.Text = "Note: Vector direction is from the center outwards.";
            // 
            // VectorPicker
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(505, 341);
            this.Controls.Add(this.DirectionHelpLabel);
            this.Controls.Add(this.ZTextBox);
            this.Controls.Add(this.YTextBox);
            this.Controls.Add(this.XTextBox);
            this.Controls.Add(this.DirectionLabel);
            this.Controls.Add(this.AltitudeLabel);
            this.Controls.Add(this.ZLabel);
            this.Controls.Add(this.YLabel);
            this.Controls.Add(this.XLabel);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.DirectionSlider);
            this.Controls.Add(this.AltitudeSlider);
            this.Controls.Add(this.DirectionUpDown);
            this.Controls.Add(this.AltitudeUpDown);
            this.Controls.Add(this.VectorPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "VectorPicker";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "VectorPicker";
            this.Activated += new System.EventHandler(this.VectorPicker_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.AltitudeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DirectionUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AltitudeSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DirectionSlider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Panel VectorPanel;
        private System.Windows.Forms.Label DirectionHelpLabel;
        private System.Windows.Forms.TextBox XTextBox;
        private System.Windows.Forms.TextBox YTextBox;
        private System.Windows.Forms.TextBox ZTextBox;
        private System.Windows.Forms.NumericUpDown AltitudeUpDown;
        private System.Windows.Forms.NumericUpDown DirectionUpDown;
        private System.Windows.Forms.TrackBar AltitudeSlider;
        private System.Windows.Forms.TrackBar DirectionSlider;
        private System.Windows.Forms.Button OKButton;
        private new System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Label XLabel;
        private System.Windows.Forms.Label YLabel;
        private System.Windows.Forms.Label ZLabel;
        private System.Windows.Forms.Label AltitudeLabel;
        private System.Windows.Forms.Label DirectionLabel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
    }
}
