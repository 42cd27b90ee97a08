/*
 * A Windows Forms user control for choosing four corner colors and one shared alpha, with a large
 * button that previews how they blend. The preview is split along the top-right to bottom-left
 * diagonal into two path-gradient triangles. Each triangle takes its three corner colors and uses
 * their average as its center color. The color properties update the small corner swatch buttons
 * and raise one change event per corner. Alpha comes from a numeric dial limited to 0 to 255.
 * Render draws nothing until Load has created the graphics and brushes, and after that a 30 ms
 * timer and paint events keep redrawing the preview.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GUIEditor
{
	/// <summary>
	/// Summary description for QuadColorControl.
	/// </summary>
	public class QuadColorControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button SelectTopRightColor;
		private System.Windows.Forms.Button SelectTopLeftColor;
		private System.Windows.Forms.Button SelectBottomRightColor;
		private System.Windows.Forms.Button SelectBottomLeftColor;
		private System.Windows.Forms.ColorDialog ColorPicker;
		private System.Windows.Forms.Button AllColorsButton;
		private System.Windows.Forms.NumericUpDown AlphaDial;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Timer RenderTimer;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public QuadColorControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Copies the field's default alpha into the dial, which starts at 0, so the dial's
			// ValueChanged handler runs and the field and dial begin in step.
			this.AlphaDial.Value = this.AlphaInternal;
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
			this.components = new System.ComponentModel.Container();
			this.SelectTopRightColor = new System.Windows.Forms.Button();
			this.SelectTopLeftColor = new System.Windows.Forms.Button();
			this.SelectBottomRightColor = new System.Windows.Forms.Button();
			this.SelectBottomLeftColor = new System.Windows.Forms.Button();
			this.ColorPicker = new System.Windows.Forms.ColorDialog();
			this.AllColorsButton = new System.Windows.Forms.Button();
			this.AlphaDial = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.RenderTimer = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.AlphaDial)).BeginInit();
			this.SuspendLayout();
			// 
			// SelectTopRightColor
			// 
			this.SelectTopRightColor.Location = new System.Drawing.Point(136, 4);
			this.SelectTopRightColor.Name = "SelectTopRightColor";
			this.SelectTopRightColor.Size = new System.Drawing.Size(24, 24);
			this.SelectTopRightColor.TabIndex = 15;
			this.SelectTopRightColor.Click += new System.EventHandler(this.SelectTopRightColor_Click);
			// 
			// SelectTopLeftColor
			// 
			this.SelectTopLeftColor.Location = new System.Drawing.Point(0, 4);
			this.SelectTopLeftColor.Name = "SelectTopLeftColor";
			this.SelectTopLeftColor.Size = new System.Drawing.Size(24, 24);
			this.SelectTopLeftColor.TabIndex = 14;
			this.SelectTopLeftColor.Click += new System.EventHandler(this.SelectTopLeftColor_Click);
			// 
			// SelectBottomRightColor
			// 
			this.SelectBottomRightColor.Location = new System.Drawing.Point(136, 76);
			this.SelectBottomRightColor.Name = "SelectBottomRightColor";
			this.SelectBottomRightColor.Size = new System.Drawing.Size(24, 24);
			this.SelectBottomRightColor.TabIndex = 16;
			this.SelectBottomRightColor.Click += new System.EventHandler(this.SelectBottomRightColor_Click);
			// 
			// SelectBottomLeftColor
			// 
			this.SelectBottomLeftColor.Location = new System.Drawing.Point(0, 76);
			this.SelectBottomLeftColor.Name = "SelectBottomLeftColor";
			this.SelectBottomLeftColor.Size = new System.Drawing.Size(24, 24);
			this.SelectBottomLeftColor.TabIndex = 17;
			this.SelectBottomLeftColor.Click += new System.EventHandler(this.SelectBottomLeftColor_Click);
			// 
			// ColorPicker
			// 
			this.ColorPicker.AnyColor = true;
			this.ColorPicker.FullOpen = true;
			// 
			// AllColorsButton
			// 
			this.AllColorsButton.Location = new System.Drawing.Point(8, 12);
			this.AllColorsButton.Name = "AllColorsButton";
			this.AllColorsButton.Size = new System.Drawing.Size(144, 80);
			this.AllColorsButton.TabIndex = 18;
			this.AllColorsButton.Click += new System.EventHandler(this.AllColorsButton_Click);
			this.AllColorsButton.Paint += new System.Windows.Forms.PaintEventHandler(this.AllColorsButton_Paint);
			// 
			// AlphaDial
			// 
			this.AlphaDial.Location = new System.Drawing.Point(76, 42);
			this.AlphaDial.Maximum = new System.Decimal(new int[] {
																	  255,
																	  0,
																	  0,
																	  0});
			this.AlphaDial.Name = "AlphaDial";
			this.AlphaDial.Size = new System.Drawing.Size(48, 20);
			this.AlphaDial.TabIndex = 19;
			this.AlphaDial.ValueChanged += new System.EventHandler(this.AlphaDial_ValueChanged);
			this.AlphaDial.Leave += new System.EventHandler(this.AlphaDial_Leave);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(36, 42);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(33, 16);
			this.label1.TabIndex = 20;
			this.label1.Text = "Alpha";
			// 
			// RenderTimer
			// 
			this.RenderTimer.Enabled = true;
			this.RenderTimer.Interval = 30;
			this.RenderTimer.Tick += new System.EventHandler(this.RenderTimer_Tick);
			// 
			// QuadColorControl
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.AlphaDial);
			this.Controls.Add(this.SelectBottomLeftColor);
			this.Controls.Add(this.SelectBottomRightColor);
			this.Controls.Add(this.SelectTopRightColor);
			this.Controls.Add(this.SelectTopLeftColor);
			this.Controls.Add(this.AllColorsButton);
			this.Name = "QuadColorControl";
			this.Size = new System.Drawing.Size(160, 104);
			this.Load += new System.EventHandler(this.QuadColorControl_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.QuadColorControl_Paint);
			this.Leave += new System.EventHandler(this.QuadColorControl_Leave);
			((System.ComponentModel.ISupportInitialize)(this.AlphaDial)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Accessors

		[
		Category("Appearance"),
		Description("The color of the top left corner")
		]
		public System.Drawing.Color TopLeftColor
		{
			get
			{
				return this.TLColorInternal;
			}
			set
			{
				// Assigning the color a corner already has does nothing, so no swatch update and
				// no event happens; the other three corners follow the same rule.
				if(this.TLColorInternal != value)
				{
					this.TLColorInternal = value;
					this.SelectTopLeftColor.BackColor = this.TLColorInternal;
					if(this.TopLeftColorChanged != null)
					{
						this.TopLeftColorChanged(this, new EventArgs());
					}
				}
			}
		}

		[
		Category("Appearance"),
		Description("The color of the top right corner")
		]
		public System.Drawing.Color TopRightColor
		{
			get
			{
				return this.TRColorInternal;
			}
			set
			{
				if(this.TRColorInternal != value)
				{
					this.TRColorInternal = value;
					this.SelectTopRightColor.BackColor = this.TRColorInternal;
					if(this.TopRightColorChanged != null)
					{
						this.TopRightColorChanged(this, new EventArgs());
					}					
				}
			}
		}

		[
		Category("Appearance"),
		Description("The color of the bottom left corner")
		]
		public System.Drawing.Color BottomLeftColor
		{
			get
			{
				return this.BLColorInternal;
			}
			set
			{
				if(this.BLColorInternal != value)
				{
					this.BLColorInternal = value;
					this.SelectBottomLeftColor.BackColor = this.BLColorInternal;
					if(this.BottomLeftColorChanged != null)
					{
						this.BottomLeftColorChanged(this, new EventArgs());
					}
				}
			}
		}

		[
		Category("Appearance"),
		Description("The color of the bottom right corner")
		]
		public System.Drawing.Color BottomRightColor
		{
			get
			{
				return this.BRColorInternal;
			}
			set
			{
				if(this.BRColorInternal != value)
				{
					this.BRColorInternal = value;
					this.SelectBottomRightColor.BackColor	 = this.BRColorInternal;
					if(this.BottomRightColorChanged != null)
					{
						this.BottomRightColorChanged(this, new EventArgs());
					}
				}
			}
		}

		[
		Category("Appearance"),
		Description("The alpha value of the object")
		]
		public int Alpha
		{
			get
			{
				return this.AlphaInternal;
			}
			set
			{
				// The value goes only to the dial, so AlphaInternal changes and AlphaChanged fires
				// through the dial's ValueChanged handler. NumericUpDown throws
				// ArgumentOutOfRangeException for values outside 0 to 255.
				this.AlphaDial.Value = value;
			}
		}


		[Category("Property Changed")]
		public event EventHandler TopLeftColorChanged;

		[Category("Property Changed")]
		public event EventHandler TopRightColorChanged;

		[Category("Property Changed")]
		public event EventHandler BottomLeftColorChanged;

		[Category("Property Changed")]
		public event EventHandler BottomRightColorChanged;

		[Category("Property Changed")]
		public event EventHandler AlphaChanged;	

		#endregion

		/// <summary>
		/// All corners start white and alpha starts fully opaque.
		/// </summary>
		private Color TLColorInternal = System.Drawing.Color.White;
		private Color TRColorInternal = System.Drawing.Color.White;
		private Color BLColorInternal = System.Drawing.Color.White;
		private Color BRColorInternal = System.Drawing.Color.White;
		private int AlphaInternal = 255; 

		/// <summary>
		/// Created once in Load from the preview button and reused by every Render call, including
		/// calls made outside paint events.
		/// </summary>
		private Graphics QuadGraphics;
		private PathGradientBrush TopLeftBrush;
		private PathGradientBrush BottomRightBrush;

		private void QuadColorControl_Load(object sender, System.EventArgs e)
		{
			this.QuadGraphics = this.AllColorsButton.CreateGraphics();
			Point[] corners, corners2;
			// Initialize the path gradient brush.
			corners = new Point[] 
				{
					new Point(0, 0),
					new Point(this.AllColorsButton.ClientSize.Width, 0),
					new Point(0, this.AllColorsButton.ClientSize.Height),
				};		
			// Triangle made of the client area's top-left, top-right and bottom-left corners; for
			// a 144 by 80 client area these are (0,0), (144,0) and (0,80).
			this.TopLeftBrush = new PathGradientBrush(corners);
			corners2 = new Point[] 
				{
					new Point(this.AllColorsButton.ClientSize.Width, 0),
					new Point(this.AllColorsButton.ClientSize.Width, this.AllColorsButton.ClientSize.Height),
					new Point(0, this.AllColorsButton.ClientSize.Height),
				};		
			// The other triangle: top-right, bottom-right and bottom-left, sharing the diagonal
			// with the first one.
			this.BottomRightBrush = new PathGradientBrush(corners2);
			Render();
		}

		public void Render()
		{
			// Before Load both brushes are null, so early timer ticks or paint events draw
			// nothing.
			if(this.TopLeftBrush != null && this.BottomRightBrush != null)
			{
				Color[] c; 
				Color[] c2;
				// The order of the surround colors matches the order of the points in the Load
				// corners array: top left, top right, bottom left.
				c = new Color[]
					{
						Color.FromArgb((int)this.Alpha, this.TopLeftColor),
						Color.FromArgb((int)this.Alpha, this.TopRightColor),
						Color.FromArgb((int)this.Alpha, this.BottomLeftColor),
					};
				this.TopLeftBrush.SurroundColors = c;
				// The center takes the mean of the three corners; for white, white and black this
				// gives (170,170,170) at the same alpha.
				this.TopLeftBrush.CenterColor = Get_Mean_Color(c);
				this.QuadGraphics.FillRectangle(this.TopLeftBrush, this.AllColorsButton.ClientRectangle);
				// The order matches the corners2 array: top right, bottom right, bottom left.
				c2 = new Color[]
					{
						Color.FromArgb((int)this.Alpha, this.TopRightColor),
						Color.FromArgb((int)this.Alpha, this.BottomRightColor),
						Color.FromArgb((int)this.Alpha, this.BottomLeftColor),
					};
				this.BottomRightBrush.SurroundColors = c2;
				this.BottomRightBrush.CenterColor = Get_Mean_Color(c2);
				this.QuadGraphics.FillRectangle(this.BottomRightBrush, this.AllColorsButton.ClientRectangle);
			}
		}

		/// <summary>
		/// Redraws through the stored button graphics instead of e.Graphics.
		/// </summary>
		private void QuadColorControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Render();
		}

		private void SelectBottomLeftColor_Click(object sender, System.EventArgs e)
		{
			// Cancelling leaves the corner unchanged. All pickers share one dialog, so it opens on
			// the last color that was picked.
			if(this.ColorPicker.ShowDialog() == DialogResult.OK)
			{
				this.BottomLeftColor = this.ColorPicker.Color;
			}
		}

		private void SelectBottomRightColor_Click(object sender, System.EventArgs e)
		{
			if(this.ColorPicker.ShowDialog() == DialogResult.OK)
			{
				this.BottomRightColor = this.ColorPicker.Color;
			}
		}

		private void SelectTopRightColor_Click(object sender, System.EventArgs e)
		{
			if(this.ColorPicker.ShowDialog() == DialogResult.OK)
			{
				this.TopRightColor = this.ColorPicker.Color;
			}		
		}

		private void SelectTopLeftColor_Click(object sender, System.EventArgs e)
		{
			if(this.ColorPicker.ShowDialog() == DialogResult.OK)
			{
				this.TopLeftColor = this.ColorPicker.Color;
			}
		}

		/// <summary>
		/// Adds up each channel as a float, divides by the number of colors, and truncates when
		/// casting back; for example, red values 100, 101 and 101 average to 100.67, which becomes
		/// 100.
		/// </summary>
		private Color Get_Mean_Color(Color[] colors)
		{
			float r,g,b,a;

			r = 0;
			g = 0;
			b = 0;
			a = 0;
			foreach(Color c in colors)
			{
				r += c.R;
				g += c.G;
				b += c.B;
				a += c.A;
			}
			
			r /= colors.Length;
			g /= colors.Length;
			b /= colors.Length;
			a /= colors.Length;
		
			return Color.FromArgb((int)a, (int)r, (int)g, (int)b);
		}

		private void AllColorsButton_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Render();
		}

		private void AllColorsButton_Click(object sender, System.EventArgs e)
		{
			// Gives all four corners the picked color. Each setter raises its own event, so one
			// event fires for each corner that was a different color before.
			if(this.ColorPicker.ShowDialog() == DialogResult.OK)
			{
				this.TopLeftColor = this.ColorPicker.Color;
				this.TopRightColor = this.ColorPicker.Color;
				this.BottomLeftColor = this.ColorPicker.Color;
				this.BottomRightColor = this.ColorPicker.Color;
			}			
		}

		private void AlphaDial_ValueChanged(object sender, System.EventArgs e)
		{	
			// The dial's 0 to 255 range keeps the cast inside the range a Color component allows.
			// AlphaChanged fires on every change to the dial's value.
			this.AlphaInternal = (int)this.AlphaDial.Value;
			if(this.AlphaChanged != null)
			{
				this.AlphaChanged(this, new EventArgs());
			}
		}

		private void QuadColorControl_Leave(object sender, System.EventArgs e)
		{
			// Raises AlphaChanged only if the dial's value differs from the stored alpha, so a
			// change ValueChanged already reported is not reported again.
			if((int)this.AlphaDial.Value != this.AlphaInternal)
			{
				this.AlphaInternal = (int)this.AlphaDial.Value;
				if(this.AlphaChanged != null)
				{
					this.AlphaChanged(this, new EventArgs());
				}
			}
		}

		private void AlphaDial_Leave(object sender, System.EventArgs e)
		{			
			// Uses the same check as the control's Leave handler, this time when focus leaves the
			// dial itself.
			if((int)this.AlphaDial.Value != this.AlphaInternal)
			{
				this.AlphaInternal = (int)this.AlphaDial.Value;
				if(this.AlphaChanged != null)
				{
					this.AlphaChanged(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// The setters never call Render, so this 30 ms redraw is what makes color and alpha
		/// changes show up in the preview.
		/// </summary>
		private void RenderTimer_Tick(object sender, System.EventArgs e)
		{
			this.Render();
		}
	}
}
