/*
 * Property panel for a light. Three dials hold the Z angle (-180 to 180), the tilt angle (-90 to
 * 90) and the intensity (0 to 1 in 0.01 steps). Three buttons hold the diffuse, specular and
 * ambient colours in their BackColor. Each public property writes its control and then raises its
 * change event, and the dials also raise those events on value change and on losing focus.
 * IsPrimaryLight shows or hides the specular and ambient controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenvoTia;
using ZenvoTia.GUI;

namespace GUIEditor
{
	public class LightProperties: System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown IntensityDial;
		private System.Windows.Forms.Button BrowseSpecular;
		private System.Windows.Forms.NumericUpDown TiltAngleDial;
		private System.Windows.Forms.NumericUpDown ZAngleDial;
		private System.Windows.Forms.ColorDialog ColorPicker;
		private System.Windows.Forms.Button BrowseDiffuse;
        private System.Windows.Forms.Label SpecularLabel;
        private System.Windows.Forms.Button BrowseAmbient;
        private Label AmbientLabel;
        private System.ComponentModel.Container components = null;

		public LightProperties()
		{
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
            this.SpecularLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.IntensityDial = new System.Windows.Forms.NumericUpDown();
            this.BrowseSpecular = new System.Windows.Forms.Button();
            this.BrowseDiffuse = new System.Windows.Forms.Button();
            this.TiltAngleDial = new System.Windows.Forms.NumericUpDown();
            this.ZAngleDial = new System.Windows.Forms.NumericUpDown();
            this.ColorPicker = new System.Windows.Forms.ColorDialog();
            this.BrowseAmbient = new System.Windows.Forms.Button();
            this.AmbientLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.IntensityDial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TiltAngleDial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZAngleDial)).BeginInit();
            this.SuspendLayout();
            //
            // SpecularLabel
            //
            this.SpecularLabel.AutoSize = true;
            this.SpecularLabel.Location = new System.Drawing.Point(9, 106);
            this.SpecularLabel.Name = "SpecularLabel";
            this.SpecularLabel.Size = new System.Drawing.Size(49, 13);
            this.SpecularLabel.TabIndex = 19;
            this.SpecularLabel.Text = "Specular";
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 13);
            this.label5.TabIndex = 18;
            this.label5.Text = "Diffuse";
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(46, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "Intensity";
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "Tilt Angle";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Z Angle";
            //
            // IntensityDial
            //
            this.IntensityDial.DecimalPlaces = 2;
            this.IntensityDial.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.IntensityDial.Location = new System.Drawing.Point(64, 56);
            this.IntensityDial.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.IntensityDial.Name = "IntensityDial";
            this.IntensityDial.Size = new System.Drawing.Size(56, 20);
            this.IntensityDial.TabIndex = 14;
            this.IntensityDial.ValueChanged += new System.EventHandler(this.IntensityDial_ValueChanged);
            this.IntensityDial.Leave += new System.EventHandler(this.IntensityDial_Leave);
            //
            // BrowseSpecular
            //
            this.BrowseSpecular.Location = new System.Drawing.Point(64, 106);
            this.BrowseSpecular.Name = "BrowseSpecular";
            this.BrowseSpecular.Size = new System.Drawing.Size(24, 24);
            this.BrowseSpecular.TabIndex = 13;
            this.BrowseSpecular.Click += new System.EventHandler(this.BrowseSpecular_Click);
            //
            // BrowseDiffuse
            //
            this.BrowseDiffuse.Location = new System.Drawing.Point(64, 80);
            this.BrowseDiffuse.Name = "BrowseDiffuse";
            this.BrowseDiffuse.Size = new System.Drawing.Size(24, 24);
            this.BrowseDiffuse.TabIndex = 12;
            this.BrowseDiffuse.Click += new System.EventHandler(this.BrowseDiffuse_Click);
            //
            // TiltAngleDial
            //
            this.TiltAngleDial.Location = new System.Drawing.Point(64, 32);
            this.TiltAngleDial.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.TiltAngleDial.Minimum = new decimal(new int[] {
            90,
            0,
            0,
            -2147483648});
            this.TiltAngleDial.Name = "TiltAngleDial";
            this.TiltAngleDial.Size = new System.Drawing.Size(56, 20);
            this.TiltAngleDial.TabIndex = 11;
            this.TiltAngleDial.ValueChanged += new System.EventHandler(this.TiltAngleDial_ValueChanged);
            this.TiltAngleDial.Leave += new System.EventHandler(this.TiltAngleDial_Leave);
            //
            // ZAngleDial
            //
            this.ZAngleDial.Location = new System.Drawing.Point(64, 8);
            this.ZAngleDial.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.ZAngleDial.Minimum = new decimal(new int[] {
            180,
            0,
            0,
            -2147483648});
            this.ZAngleDial.Name = "ZAngleDial";
            this.ZAngleDial.Size = new System.Drawing.Size(56, 20);
            this.ZAngleDial.TabIndex = 10;
            this.ZAngleDial.ValueChanged += new System.EventHandler(this.ZAngleDial_ValueChanged);
            this.ZAngleDial.Leave += new System.EventHandler(this.ZAngleDial_Leave);
            //
            // ColorPicker
            //
            this.ColorPicker.AnyColor = true;
            this.ColorPicker.FullOpen = true;
            //
            // BrowseAmbient
            //
            this.BrowseAmbient.Location = new System.Drawing.Point(64, 132);
            this.BrowseAmbient.Name = "BrowseAmbient";
            this.BrowseAmbient.Size = new System.Drawing.Size(24, 24);
            this.BrowseAmbient.TabIndex = 20;
            this.BrowseAmbient.Click += new System.EventHandler(this.BrowseAmbient_Click);
            //
            // AmbientLabel
            //
            this.AmbientLabel.AutoSize = true;
            this.AmbientLabel.Location = new System.Drawing.Point(13, 132);
            this.AmbientLabel.Name = "AmbientLabel";
            this.AmbientLabel.Size = new System.Drawing.Size(45, 13);
            this.AmbientLabel.TabIndex = 21;
            this.AmbientLabel.Text = "Ambient";
            //
            // LightProperties
            //
            this.Controls.Add(this.AmbientLabel);
            this.Controls.Add(this.BrowseAmbient);
            this.Controls.Add(this.SpecularLabel);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.IntensityDial);
            this.Controls.Add(this.BrowseSpecular);
            this.Controls.Add(this.BrowseDiffuse);
            this.Controls.Add(this.TiltAngleDial);
            this.Controls.Add(this.ZAngleDial);
            this.Name = "LightProperties";
            this.Size = new System.Drawing.Size(128, 160);
            ((System.ComponentModel.ISupportInitialize)(this.IntensityDial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TiltAngleDial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZAngleDial)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Fires on every change of the dial's value. A ZAngle set that changes the value therefore
		/// reaches listeners twice: once from here and once from the setter.
		/// </summary>
		private void ZAngleDial_ValueChanged(object sender, System.EventArgs e)
		{
			if(ZAngleChanged!=null)
			{
				ZAngleChanged(this, new EventArgs());
			}
		}
        
		private void TiltAngleDial_ValueChanged(object sender, System.EventArgs e)
		{
			if(TiltAngleChanged!=null)
			{
				TiltAngleChanged(this, new EventArgs());
			}		
		}

		private void IntensityDial_ValueChanged(object sender, System.EventArgs e)
		{
			if(IntensityChanged!=null)
			{
				IntensityChanged(this, new EventArgs());
			}		
		}

		private void BrowseDiffuse_Click(object sender, System.EventArgs e)
		{
			// The dialog opens on the current colour. Only OK assigns, and it does so through the
			// Diffuse setter, so DiffuseChanged fires; Cancel changes nothing.
			ColorPicker.Color=Diffuse;

			if(ColorPicker.ShowDialog()==DialogResult.OK)
			{
				Diffuse=ColorPicker.Color;
			}	
		}

		private void BrowseSpecular_Click(object sender, System.EventArgs e)
		{
			ColorPicker.Color=Specular;

			if(ColorPicker.ShowDialog()==DialogResult.OK)
			{
				Specular=ColorPicker.Color;
			}
		}

		/// <summary>
		/// Raises TiltAngleChanged again whenever focus leaves the dial, even if the value is
		/// unchanged, so listeners can receive repeats.
		/// </summary>
		private void TiltAngleDial_Leave(object sender, System.EventArgs e)
		{
			if(TiltAngleChanged!=null)
			{
				TiltAngleChanged(this, new EventArgs());
			}	
		}

		private void IntensityDial_Leave(object sender, System.EventArgs e)
		{
			if(IntensityChanged!=null)
			{
				IntensityChanged(this, new EventArgs());
			}	
		}

		private void ZAngleDial_Leave(object sender, System.EventArgs e)
		{
			if(ZAngleChanged!=null)
			{
				ZAngleChanged(this, new EventArgs());
			}	
		}


		public float ZAngle
		{
			get
			{
				return (float)ZAngleDial.Value;
			}
			set
			{
				// NumericUpDown throws ArgumentOutOfRangeException for values outside its limits.
				// For example, setting ZAngle to 200 throws before any event is raised.
				ZAngleDial.Value=(decimal)value;
                
				if(ZAngleChanged!=null)
				{
					ZAngleChanged(this, new EventArgs());
				}

			}
		}

		public float TiltAngle
		{
			get
			{
				return (float)TiltAngleDial.Value;
			}
			set
			{
				TiltAngleDial.Value=(decimal)value;
                
				if(TiltAngleChanged!=null)
				{
					TiltAngleChanged(this, new EventArgs());
				}

			}
		}

	
		public float Intensity
		{
			get
			{
				return (float)IntensityDial.Value;
			}
			set
			{
				// Values outside 0 to 1, such as 1.5, throw here before IntensityChanged is
				// raised.
				IntensityDial.Value=(decimal)value;
            
				if(IntensityChanged!=null)
				{
					IntensityChanged(this, new EventArgs());
				}

			}

		}


		public Color Diffuse
		{
			get
			{
				// There is no separate colour field: the button's BackColor is the stored value
				// and also serves as its swatch.
				return BrowseDiffuse.BackColor;
			}
			set
			{
				BrowseDiffuse.BackColor=value;

				if(DiffuseChanged!=null)
				{
					DiffuseChanged(this, new EventArgs());
				}
			}
		}


		public Color Specular
		{
			get
			{
                // A non-primary light reports black, but the button keeps its colour. That colour
                // comes back once IsPrimaryLight is set true again.
                if (IsPrimaryLight)
                {
                    return BrowseSpecular.BackColor;
                }
                else
                {
                    return Color.Black;
                }
			}
			set
			{
				BrowseSpecular.BackColor=value;

				if(SpecularChanged!=null)
				{
					SpecularChanged(this, new EventArgs());
				}
			}
		}

        public Color Ambient
        {
            get
            {
                if (IsPrimaryLight)
                {
                    return BrowseAmbient.BackColor;
                }
                else
                {
                    return Color.Black;
                }
            }
            set
            {
                BrowseAmbient.BackColor = value;

                if (AmbientChanged != null)
                {
                    AmbientChanged(this, new EventArgs());
                }
            }
        }

		public bool IsPrimaryLight
		{
            get
            {
                // True only when both buttons are enabled; the setter always changes the two
                // together.
                return this.BrowseSpecular.Enabled && this.BrowseAmbient.Enabled;
            }
            set
            {
                this.BrowseSpecular.Enabled = value;
                this.BrowseSpecular.Visible = value;
                this.SpecularLabel.Visible = value;

                this.BrowseAmbient.Enabled = value;
                this.BrowseAmbient.Visible = value;
                this.AmbientLabel.Visible = value;
            }
		}



		/// <summary>
		/// The change events carry empty EventArgs, so listeners read the new value from the
		/// matching property.
		/// </summary>
		public event EventHandler ZAngleChanged;

		public event EventHandler TiltAngleChanged;

		public event EventHandler IntensityChanged;

		public event EventHandler DiffuseChanged;

		public event EventHandler SpecularChanged;

        public event EventHandler AmbientChanged;

        private void BrowseAmbient_Click(object sender, System.EventArgs e)
        {
            // Works like the diffuse button: the dialog opens on the current Ambient and assigns
            // through the setter only on OK, which raises AmbientChanged.
            ColorPicker.Color = Ambient;

            if (ColorPicker.ShowDialog() == DialogResult.OK)
            {
                this.Ambient = ColorPicker.Color;
            }
        }
	}
}
