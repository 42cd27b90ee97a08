namespace ParticleEditor
{
    partial class RGBAColorPicker
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SaturationBrightnessPanel = new System.Windows.Forms.Panel();
            this.HuePanel = new System.Windows.Forms.Panel();
            this.HueSlider = new System.Windows.Forms.TrackBar();
            this.AlphaPanel = new System.Windows.Forms.Panel();
            this.AlphaSlider = new System.Windows.Forms.TrackBar();
            this.RedLabel = new System.Windows.Forms.Label();
            this.GreenLabel = new System.Windows.Forms.Label();
            this.BlueLabel = new System.Windows.Forms.Label();
            this.AlphaLabel = new System.Windows.Forms.Label();
            this.RedUpDown = new System.Windows.Forms.NumericUpDown();
            this.GreenUpDown = new System.Windows.Forms.NumericUpDown();
            this.BlueUpDown = new System.Windows.Forms.NumericUpDown();
            this.AlphaUpDown = new System.Windows.Forms.NumericUpDown();
            this.CancelButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.HueSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AlphaSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RedUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GreenUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BlueUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AlphaUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // SaturationBrightnessPanel
            // 
            this.SaturationBrightnessPanel.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.SaturationBrightnessPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SaturationBrightnessPanel.Location = new System.Drawing.Point(12, 12);
            this.SaturationBrightnessPanel.Name = "SaturationBrightnessPanel";
            this.SaturationBrightnessPanel.Size = new System.Drawing.Size(255, 255);
            this.SaturationBrightnessPanel.TabIndex = 0;
            this.SaturationBrightnessPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SaturationBrightnessPanel_MouseDown);
            this.SaturationBrightnessPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.SaturationBrightnessPanel_Paint);
            // 
            // HuePanel
            // 
            this.HuePanel.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.HuePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.HuePanel.Location = new System.Drawing.Point(282, 12);
            this.HuePanel.Name = "HuePanel";
            this.HuePanel.Size = new System.Drawing.Size(40, 255);
            this.HuePanel.TabIndex = 1;
            this.HuePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.HuePanel_Paint);
            // 
            // HueSlider
            // 
            this.HueSlider.Location = new System.Drawing.Point(326, 1);
            this.HueSlider.Maximum = 360;
            this.HueSlider.Name = "HueSlider";
            this.HueSlider.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.HueSlider.Size = new System.Drawing.Size(45, 278);
            this.HueSlider.TabIndex = 14;
            this.HueSlider.TickFrequency = 60;
            this.HueSlider.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.HueSlider.ValueChanged += new System.EventHandler(this.HueSlider_ValueChanged);
            // 
            // AlphaPanel
            // 
            this.AlphaPanel.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.AlphaPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AlphaPanel.Location = new System.Drawing.Point(377, 12);
            this.AlphaPanel.Name = "AlphaPanel";
            this.AlphaPanel.Size = new System.Drawing.Size(40, 255);
            this.AlphaPanel.TabIndex = 3;
            this.AlphaPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.AlphaPanel_Paint);
            // 
            // AlphaSlider
            // 
            this.AlphaSlider.Location = new System.Drawing.Point(420, 1);
            this.AlphaSlider.Maximum = 255;
            this.AlphaSlider.Name = "AlphaSlider";
            this.AlphaSlider.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.AlphaSlider.Size = new System.Drawing.Size(45, 278);
            this.AlphaSlider.TabIndex = 4;
            this.AlphaSlider.TickFrequency = 32;
            this.AlphaSlider.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.AlphaSlider.ValueChanged += new System.EventHandler(this.AlphaSlider_ValueChanged);
            // 
            // RedLabel
            // 
            this.RedLabel.AutoSize = true;
            this.RedLabel.Location = new System.Drawing.Point(491, 20);
            this.RedLabel.Name = "RedLabel";
            this.RedLabel.Size = new System.Drawing.Size(27, 13);
            this.RedLabel.TabIndex = 5;
            this.RedLabel.Text = "Red";
            this.RedLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // GreenLabel
            // 
            this.GreenLabel.AutoSize = true;
            this.GreenLabel.Location = new System.Drawing.Point(482, 47);
            this.GreenLabel.Name = "GreenLabel";
            this.GreenLabel.Size = new System.Drawing.Size(36, 13);
            this.GreenLabel.TabIndex = 6;
            this.GreenLabel.Text = "Green";
            this.GreenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BlueLabel
            // 
            this.BlueLabel.AutoSize = true;
            this.BlueLabel.Location = new System.Drawing.Point(490, 75);
            this.BlueLabel.Name = "BlueLabel";
            this.BlueLabel.Size = new System.Drawing.Size(28, 13);
            this.BlueLabel.TabIndex = 7;
            this.BlueLabel.Text = "Blue";
            this.BlueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // AlphaLabel
            // 
            this.AlphaLabel.AutoSize = true;
            this.AlphaLabel.Location = new System.Drawing.Point(484, 101);
            this.AlphaLabel.Name = "AlphaLabel";
            this.AlphaLabel.Size = new System.Drawing.Size(34, 13);
            this.AlphaLabel.TabIndex = 8;
            this.AlphaLabel.Text = "Alpha";
            // 
            // RedUpDown
            // 
            this.RedUpDown.Location = new System.Drawing.Point(522, 18);
            this.RedUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.RedUpDown.Name = "RedUpDown";
            this.RedUpDown.Size = new System.Drawing.Size(71, 20);
            this.RedUpDown.TabIndex = 9;
            this.RedUpDown.ValueChanged += new System.EventHandler(this.RedUpDown_ValueChanged);
            // 
            // GreenUpDown
            // 
            this.GreenUpDown.Location = new System.Drawing.Point(522, 45);
            this.GreenUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.GreenUpDown.Name = "GreenUpDown";
            this.GreenUpDown.Size = new System.Drawing.Size(71, 20);
            this.GreenUpDown.TabIndex = 10;
            this.GreenUpDown.ValueChanged += new System.EventHandler(this.GreenUpDown_ValueChanged);
            // 
            // BlueUpDown
            // 
            this.BlueUpDown.Location = new System.Drawing.Point(522, 72);
            this.BlueUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.BlueUpDown.Name = "BlueUpDown";
            this.BlueUpDown.Size = new System.Drawing.Size(71, 20);
            this.BlueUpDown.TabIndex = 11;
            this.BlueUpDown.ValueChanged += new System.EventHandler(this.BlueUpDown_ValueChanged);
            // 
            // AlphaUpDown
            // 
            this.AlphaUpDown.Location = new System.Drawing.Point(522, 99);
            this.AlphaUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.AlphaUpDown.Name = "AlphaUpDown";
            this.AlphaUpDown.Size = new System.Drawing.Size(71, 20);
            this.AlphaUpDown.TabIndex = 12;
            this.AlphaUpDown.ValueChanged += new System.EventHandler(this.AlphaUpDown_ValueChanged);
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(518, 244);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.TabIndex = 13;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(518, 215);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            // 
            // RGBAColorPicker
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(612, 285);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.AlphaUpDown);
            this.Controls.Add(this.BlueUpDown);
            this.Controls.Add(this.GreenUpDown);
            this.Controls.Add(this.RedUpDown);
            this.Controls.Add(this.AlphaLabel);
            this.Controls.Add(this.BlueLabel);
            this.Controls.Add(this.GreenLabel);
            this.Controls.Add(this.RedLabel);
            this.Controls.Add(this.AlphaSlider);
            this.Controls.Add(this.AlphaPanel);
            this.Controls.Add(this.HueSlider);
            this.Controls.Add(this.HuePanel);
            this.Controls.Add(this.SaturationBrightnessPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "RGBAColorPicker";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RGBAColorPicker";
            ((System.ComponentModel.ISupportInitialize)(this.HueSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AlphaSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RedUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GreenUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BlueUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AlphaUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel SaturationBrightnessPanel;
        private System.Windows.Forms.Panel HuePanel;
        private System.Windows.Forms.TrackBar HueSlider;
        private System.Windows.Forms.Panel AlphaPanel;
        private System.Windows.Forms.TrackBar AlphaSlider;
        private System.Windows.Forms.Label RedLabel;
        private System.Windows.Forms.Label GreenLabel;
        private System.Windows.Forms.Label BlueLabel;
        private System.Windows.Forms.Label AlphaLabel;
        private System.Windows.Forms.NumericUpDown RedUpDown;
        private System.Windows.Forms.NumericUpDown GreenUpDown;
        private System.Windows.Forms.NumericUpDown BlueUpDown;
        private System.Windows.Forms.NumericUpDown AlphaUpDown;
        private new System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Button OKButton;
    }
}
