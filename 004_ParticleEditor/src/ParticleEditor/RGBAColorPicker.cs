/*
 * Runs a colour dialog that edits one RGBA colour through two linked models: integer 0–255
 * channels mirrored in up/down boxes, and hue in degrees with saturation and value in 0–1, shown
 * by a hue slider and strip and a saturation/brightness field. A change on either side goes
 * through Update_HSV_Controls or Update_RGB_Controls, which convert with RGBtoHSV or HSVtoRGB and
 * write the other side's controls while PreventRecursion stops the events those writes raise from
 * converting back. Alpha stays outside HSV and is kept equal between its slider and up/down box by
 * their handlers. The paint handlers redraw only the clipped region: the field from a native pixel
 * buffer, the hue strip and the alpha gradient line by line. Callers get and set the colour as a
 * Color, as 0–1 floats, or through Vector3 pointers.
 */
using System;
using System.Drawing;

using System.Windows.Forms;

namespace ParticleEditor
{
    public partial class RGBAColorPicker : Form
    {
        /// <summary>
        /// The getter packs the four int fields in FromArgb order, alpha first; the setter scales
        /// each byte to 0–1 and goes through R, G, B and A, so the up/down boxes, the HSV state and
        /// the alpha slider all follow. Example: 255 becomes 1.0f, then 255 again.
        /// </summary>
        public System.Drawing.Color RGBAColor
        {
            get
            {
                return Color.FromArgb(Alpha, Red, Green, Blue);
            } 
            set
            {
                R = value.R / 255.0f;
                G = value.G / 255.0f;
                B = value.B / 255.0f;
                A = value.A / 255.0f;
            }
        }

        /// <summary>
        /// Enables or disables both alpha inputs together; the getter reports only the up/down box,
        /// so the two agree only when changed through this property.
        /// </summary>
        public bool AlphaEnabled
        {
            get
            {
                return AlphaUpDown.Enabled;
            }
            set
            {
                AlphaUpDown.Enabled = value;
                AlphaSlider.Enabled = value;
            }
        }

        /// <summary>
        /// Writes the current red, green and blue as 0–1 floats into the caller's Vector3 at a and
        /// returns the same pointer; alpha is left out, and a must point to writable memory.
        /// </summary>
        public unsafe Vector3* get_ColorVector3(Vector3* a)
        {
            var r = R;
            var g = G;
            var b = B;

            (*a) = new Vector3 { x = r, y = g, z = b };

            return a;
        }

        /// <summary>
        /// Copies x, y and z into R, G and B, so each must lie in 0–1: the setters scale by 255 and
        /// the up/down boxes throw ArgumentOutOfRangeException outside 0–255. Alpha is untouched.
        /// </summary>
        public unsafe void set_ColorVector3(Vector3 * v_color)
        {
            R = v_color->x;
            G = v_color->y;
            B = v_color->z;
        }

        /// <summary>
        /// Channel values 0–255; these fields, not the up/down boxes, are what RGBAColor and the
        /// paint handlers read.
        /// </summary>
        private int Red;
        private int Green;
        private int Blue;
        private int Alpha;

        /// <summary>
        /// Hue is in degrees 0–360; Saturation and Value are fractions 0–1 of the field's width and
        /// height.
        /// </summary>
        private float Hue;
        private float Saturation;
        private float Value;

        /// <summary>
        /// Set while one model writes into the other's controls, so the change events raised by
        /// those writes do not convert straight back.
        /// </summary>
        private bool PreventRecursion;

        /// <summary>
        /// The setter multiplies by 255 and truncates, stores the channel, then sets the up/down
        /// box, whose handler stores it again and, unless PreventRecursion is set, re-derives HSV.
        /// Example: 0.5 gives 127.5, stored as 127.
        /// </summary>
        public float R
        {
            get
            {
                float rv = Red / 255.0f;
                return rv;
            }
            set
            {
                var v = (int) (value * 255d);
                Red = v;
                var dec = (decimal) v;
                RedUpDown.Value = dec;
            }
        }

        /// <summary>
        /// Same scheme as R, for green and its up/down box.
        /// </summary>
        public float G
        {
            get
            {
                float rv = Green / 255.0f;
                return rv;
            }
            set
            {
                var v = (int)(value * 255d);
                Green = v;
                var dec = (decimal)v;
                GreenUpDown.Value = dec;
            }
        }

        /// <summary>
        /// Same scheme as R, for blue and its up/down box.
        /// </summary>
        public float B
        {
            get
            {
                float rv = Blue / 255.0f;
                return rv;
            }
            set
            {
                var v = (int)(value * 255d);
                Blue = v;
                var dec = (decimal)v;
                BlueUpDown.Value = dec;
            }
        }

        /// <summary>
        /// Same scheme as R, and also sets the alpha slider directly, which covers the case where
        /// the box already held the value and raised no event.
        /// </summary>
        public float A
        {
            get
            {
                float rv = Alpha / 255.0f;
                return rv;
            }
            set
            {
                var v = (int)(value * 255d);
                Alpha = v;
                var dec = (decimal)v;
                AlphaUpDown.Value = dec;
                AlphaSlider.Value = (int) Alpha;
            }
        }

        /// <summary>
        /// v is the largest channel, s the spread divided by it, and h comes from which channel is
        /// largest: a sector offset of 0, 2 or 4 plus the position within it, times 60. Example (1,
        /// 0.5, 0): spread 1, s = 1, red is max, h = 0.5 · 60 = 30°.
        /// </summary>
        private void RGBtoHSV(float r, float g, float b, out float h, out float s, out float v)
        {

            float temp;
            
            float min = r;
            if (g < r) min = g;
            if (b < min) min = b;
            
            float max = r;
            if (g > r) max = g;
            if (b > max) max = b;
            
            v = max;
            
            temp = max - min;
            
            // A spread under 0.0001 counts as grey: hue is reported as -1 and the method returns
            // before dividing by max, which also covers black, where max is 0.
            if (temp < 0.0001)
            {	
                    s=0;
                    h=-1;
                    return;
            }
            else
            s = temp / max;

            if (r == max)
            h = (g - b) / temp; // between yellow and magenta
            else if (g == max)
                h = (b - r) / temp + 2; // between cyan and yellow
            else
                h = (r - g) / temp + 4; // between magenta and cyan
            h *= 60; // degrees
            // Only the red sector can go negative; (1, 0, 0.5) gives -0.5 · 60 = -30, wrapped to
            // 330.
            if (h < 0)
                h += 360;
        }

        /// <summary>
        /// Inverse of RGBtoHSV, taking h in degrees and s, v in 0–1 and giving 0–1 channels.
        /// </summary>
        private void HSVtoRGB(out float r, out float g, out float b, float h, float s, float v)
        {
            
            if (s == 0) // color is on black-and-white center line
            {
                // achromatic: shades of gray
                r = v;
                g = v;
                b = v;
            }
            else // chromatic color
            {
                // One wrap is applied, so 360, which the hue slider at its bottom produces,
                // renders the same as 0.
                if (h >= 360) // h must be < 360
                    h = h - 360;
                h = h / 60; // h is now in [0,6]
                
                int i = (int)h;	// i == floor(h)
            
                float f = h - i;			// f = fractional part of h

                // p, q and t are the low, falling and rising channel levels within the sector,
                // assigned by the switch. Example h = 30, s = v = 1: i = 0, f = 0.5, p = 0, t =
                // 0.5, giving (1, 0.5, 0).
                float p = (1 - s) * v;
                float q = (1 - f * s) * v;
                float t = (1 - (1 - f) * s) * v;
                
                switch(i)
                {
                        case 0:
                            r = v;
                            g = t;
                            b = p;
                            break;
                        case 1:
                            r = q;
                            g = v;
                            b = p;
                            break;
                        case 2:
                            r = p;
                            g = v;
                            b = t;
                            break;
                        case 3:
                            r = p;
                            g = q;
                            b = v;
                            break;
                        case 4:
                            r = t;
                            g = p;
                            b = v;
                            break;
                        // default takes sector 5 and any index outside 0–4, so r, g and b are
                        // always assigned.
                        default:		// case 5:
                            r = v;
                            g = p;
                            b = q;
                            break;
                }
            }
        }

        public RGBAColorPicker()
        {
            InitializeComponent();
            PreventRecursion = false;
            // Setting RGBAColor pushes each channel in turn through its up/down box, so HSV is
            // re-derived after each step and ends at saturation 0 and value 1; the assignments
            // below restate the starting channels and HSV state directly.
            RGBAColor = Color.White;
            Alpha = 255;
            Blue = 255;
            Green = 255;
            Red = 255;
            Hue = 0;
            Saturation = 0;
            Value = 1;
        }

        /// <summary>
        /// Each RGB box stores its channel and re-derives HSV; while Update_RGB_Controls is writing
        /// the boxes, the guard turns the second step into a no-op.
        /// </summary>
        private void GreenUpDown_ValueChanged(object sender, EventArgs e)
        {
            decimal val = GreenUpDown.Value;
            Green = (int)val;
            Update_HSV_Controls();
        }

        private void BlueUpDown_ValueChanged(object sender, EventArgs e)
        {
            decimal val = BlueUpDown.Value;
            Blue = (int)val;
            Update_HSV_Controls();
        }

        private void RedUpDown_ValueChanged(object sender, EventArgs e)
        {
            decimal val = RedUpDown.Value;
            Red = (int)val;
            Update_HSV_Controls();
        }

        /// <summary>
        /// Alpha has no part in HSV, so only the slider is synchronized; the slider handler writes
        /// back the same value, which NumericUpDown accepts without raising another event.
        /// </summary>
        private void AlphaUpDown_ValueChanged(object sender, EventArgs e)
        {
            decimal val = AlphaUpDown.Value;
            Alpha = (int)val;
            decimal val2 = AlphaUpDown.Value;
            AlphaSlider.Value = (int)val2;
        }

        private void AlphaSlider_ValueChanged(object sender, EventArgs e)
        {
            Alpha = AlphaSlider.Value;
            decimal val = (decimal)AlphaSlider.Value;
            AlphaUpDown.Value = val;
        }

        /// <summary>
        /// A vertical TrackBar puts its maximum at the top, so the value is inverted: top (360)
        /// gives hue 0, matching the strip beside it. When Update_HSV_Controls moves the slider,
        /// this runs under the guard, so the RGB step is skipped and only the field is repainted.
        /// </summary>
        private void HueSlider_ValueChanged(object sender, EventArgs e)
        {
            Hue = (float)HueSlider.Maximum - (float)HueSlider.Value;
            Update_RGB_Controls();
            SaturationBrightnessPanel.Invalidate(); // graphically update the saturation brightness field
        }

        // Paint the Saturation-Luminosity Panel
        private unsafe void SaturationBrightnessPanel_Paint(object sender, PaintEventArgs e)
        {
            // Paints only the invalidated part when the clip is non-empty, otherwise the whole
            // panel; the 16×16 invalidations in MouseDown therefore repaint just the marker's old
            // and new boxes.
            int left = 0, top = 0, right = SaturationBrightnessPanel.Width, bottom = SaturationBrightnessPanel.Height;
            Graphics g = this.SaturationBrightnessPanel.CreateGraphics();	// get drawing context
            if (e.ClipRectangle.Width != 0 && e.ClipRectangle.Height != 0)
            {
                left = e.ClipRectangle.Left;
                top = e.ClipRectangle.Top;
                right = e.ClipRectangle.Right;
                bottom = e.ClipRectangle.Bottom;
            }

            int stride = right-left;
            // The Bitmap reads (right − left) · (bottom − top) 32-bit pixels from this buffer, 4
            // bytes per pixel per row, without copying it, so the buffer must hold at least that
            // many.
            var ptr = NativeImaging.CreateSaturationBrightnessPixels(Hue, top, left, right, bottom, SaturationBrightnessPanel.Width, SaturationBrightnessPanel.Height);
            System.IntPtr _ptr = (System.IntPtr) ptr;
            var img = new System.Drawing.Bitmap(stride, (bottom - top), stride * 4, System.Drawing.Imaging.PixelFormat.Format32bppRgb, _ptr);
            System.Drawing.Point origin = new System.Drawing.Point(left, top);
            g.DrawImageUnscaled(img, origin);
            // x grows with saturation and y is measured up from the bottom by value; on the
            // 255×255 panel, Saturation 0.5 and Value 0.25 give x = 127, y = 255 − 63 = 192.
            int x = (int)(SaturationBrightnessPanel.Width * (Saturation / 1.0f) );
            int val = (int)(SaturationBrightnessPanel.Height * (Value / 1.0f));
            int y = (SaturationBrightnessPanel.Height - val);
            // Rings of radius 3, 4 and 5 in white, black and white keep the marker visible over
            // both dark and light pixels.
            g.DrawEllipse(new Pen(Color.White), x - 3, y - 3, 6, 6);
            g.DrawEllipse(new Pen(Color.Black), x - 4, y - 4, 8, 8);
            g.DrawEllipse(new Pen(Color.White), x - 5, y - 5, 10, 10);
            // The bitmap is disposed before the native buffer it wraps is handed to
            // NativeImaging.delete, so it never reads released memory.
            img.Dispose();
            g.Dispose();
            NativeImaging.delete(ptr);
        }

        /// <summary>
        /// Each clipped row gets a two-column checkerboard, then the current RGB drawn over it with
        /// alpha falling from opaque at the top to transparent at the bottom, so the checker shows
        /// through more further down.
        /// </summary>
        private void AlphaPanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = this.AlphaPanel.CreateGraphics();	// get drawing context

            int height = AlphaPanel.Height; // vertical height of the picker panel in pixels

            RGBAWrapperClass col1 = new RGBAWrapperClass(Red / 255.0f, Green / 255.0f, Blue / 255.0f, 1);
            RGBAWrapperClass col2 = new RGBAWrapperClass(Red / 255.0f, Green / 255.0f, Blue / 255.0f, 0);
            RGBAWrapperClass tempRGB = new RGBAWrapperClass();

            Color tempColor;

            Pen Pen1 = new Pen(Color.Black); // used to draw the picker
            Pen PenBlack = new Pen(Color.Black);
            Pen PenWhite = new Pen(Color.White);

            // On the 40×255 panel, middle is 19 and bands are 255 / 15 = 17 rows tall; even bands
            // are black left and white right, odd bands the reverse.
            int middle = (this.AlphaPanel.Width- 2) / 2;
            int checkerSize = AlphaPanel.Height / 15;

            for (int i = e.ClipRectangle.Top; i < e.ClipRectangle.Bottom; i += 1)
            {
                if (i / checkerSize % 2 == 0)
                {
                    if (e.ClipRectangle.Left < middle && e.ClipRectangle.Left < middle)
                    {
                        g.DrawLine(PenBlack, new Point(e.ClipRectangle.Left, i), new Point((e.ClipRectangle.Left < middle && middle < e.ClipRectangle.Right) ? middle : e.ClipRectangle.Right, i));
                    }

                    if (e.ClipRectangle.Right > middle)
                    {
                        g.DrawLine(PenWhite, new Point((middle > e.ClipRectangle.Left ? middle : e.ClipRectangle.Left), i), new Point(e.ClipRectangle.Right, i));
                    }
                }
                else
                {
                    if (e.ClipRectangle.Left < middle)
                    {
                        g.DrawLine(PenWhite, new Point(e.ClipRectangle.Left, i), new Point((middle < e.ClipRectangle.Right) ? middle : e.ClipRectangle.Right, i));
                    }
                    if (e.ClipRectangle.Right > middle)
                    {
                        g.DrawLine(PenBlack, new Point(e.ClipRectangle.Left > middle ? e.ClipRectangle.Left : middle, i), new Point(e.ClipRectangle.Right, i));
                    }
                }

                // t = i / height runs from 0 at the top row toward 1 at the bottom. Each channel
                // is scaled to 0–255, rounded by adding 0.5 and masked to 8 bits; alpha 0.5 gives
                // 128.
                tempRGB.Lerp(col1, col2, (float) i / (float)height);
                tempColor = Color.FromArgb((int)((uint)(tempRGB.a * 255.0f + 0.5f)&0xff), (int)((uint)(tempRGB.r * 255.0f + 0.5f) & 0xff), (int)((uint)(tempRGB.g * 255.0f + 0.5f) & 0xff), (int)((uint)(tempRGB.b * 255.0f + 0.5f) & 0xff));
                Pen1.Color = tempColor;
                g.DrawLine(Pen1, new Point(e.ClipRectangle.Left, i), new Point(e.ClipRectangle.Right, i));
            }

            g.Dispose();
        }

        //  Take input from Saturation-Luminosity Panel
        private void SaturationBrightnessPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // Invalidates a 16×16 box around the old marker, enough to cover the 10-pixel outer
            // ring, so the old rings are painted over with field pixels.
            Rectangle oldSelectorPos = new Rectangle((int)(this.SaturationBrightnessPanel.Width * (this.Saturation / 1.0f)) - 8, (this.SaturationBrightnessPanel.Height - (int)(this.SaturationBrightnessPanel.Height * (this.Value / 1.0f))) - 8, 16, 16);
            this.SaturationBrightnessPanel.Invalidate(oldSelectorPos);

            Point mousePos = Control.MousePosition; // Get the mouse position relative to the screen
            mousePos = this.SaturationBrightnessPanel.PointToClient(mousePos); // Turn the relative coords into coords relevant within the control
            float x = mousePos.X;
            // Example on the 255×255 panel: a click at (51, 204) gives Saturation 51 / 255 = 0.2
            // and Value (255 − 204) / 255 = 0.2.
            this.Saturation = x / this.SaturationBrightnessPanel.Width; // Calculate the saturation from the X co-ordinates

            float y = SaturationBrightnessPanel.Height - mousePos.Y;
            this.Value = y / (float)this.SaturationBrightnessPanel.Height;

            int _x = (int)(this.SaturationBrightnessPanel.Width * (this.Saturation / 1.0f));
            int _val = (int)(this.SaturationBrightnessPanel.Height * (this.Value / 1.0f));
            int _y = (this.SaturationBrightnessPanel.Height - _val);
            // The new box uses the same centre formula as the paint handler, so it covers exactly
            // where the rings will be drawn.
            Rectangle newSelectorPos = new Rectangle(_x - 8, _y - 8, 16, 16);
            this.SaturationBrightnessPanel.Invalidate(newSelectorPos);

            // Pushes the new colour to the RGB boxes and the alpha panel; the field itself is
            // repainted only through the two invalidated boxes.
            Update_RGB_Controls();
        }

        // Paint the hue strip: hue 0 at the top down to 360 at the bottom, as the slider runs
        private void HuePanel_Paint(object sender, PaintEventArgs e)
        {
            float r, g, b;
            Pen pen = new Pen(Color.Black);
            for (int y = e.ClipRectangle.Top; y < e.ClipRectangle.Bottom; y++)
            {
                // Row y gets hue 360 · y / Height at full saturation and value; y = 85 of 255
                // gives 120°, pure green.
                HSVtoRGB(out r, out g, out b, 360.0f * y / HuePanel.Height, 1, 1);
                pen.Color = Color.FromArgb((int)(r * 255), (int)(g * 255), (int)(b * 255));
                e.Graphics.DrawLine(pen, e.ClipRectangle.Left, y, e.ClipRectangle.Right, y);
            }
            pen.Dispose();
        }

        // Brings the hue slider and the saturation/brightness field in step with the RGB channels
        private void Update_HSV_Controls()
        {
            float h, s, v;
            // Returns at once when reached from the RGB box handlers while Update_RGB_Controls is
            // writing them.
            if (PreventRecursion) return;
            RGBtoHSV(Red / 255.0f, Green / 255.0f, Blue / 255.0f, out h, out s, out v);
            // The guard goes up before the slider moves, so HueSlider_ValueChanged does not
            // convert back to RGB.
            PreventRecursion = true;
            // A grey has no hue (h = -1), so the hue in use is kept.
            if (h >= 0)
            {
                HueSlider.Value = HueSlider.Maximum - (int)h;
                // Assigned after the slider because the slider handler stores the whole-degree
                // slider hue; setting h afterwards keeps the fraction.
                Hue = h;
            }
            Saturation = s;
            Value = v;
            PreventRecursion = false;
            // Both panels show the colour: the field through its marker and the alpha panel
            // through its gradient.
            SaturationBrightnessPanel.Invalidate();
            AlphaPanel.Invalidate();
        }

        // Brings the RGB channels in step with the hue, saturation and brightness
        private void Update_RGB_Controls()
        {
            float r, g, b;
            // Returns when reached from the hue slider handler during Update_HSV_Controls.
            if (PreventRecursion) return;
            HSVtoRGB(out r, out g, out b, Hue, Saturation, Value);
            // With the guard up, the box handlers triggered by R, G and B only store the 0–255
            // values and do not rerun RGBtoHSV, so hue, saturation and value keep their unrounded
            // state.
            PreventRecursion = true;
            R = r;
            G = g;
            B = b;
            PreventRecursion = false;
            // The alpha gradient uses the new RGB; the field's own pixels depend only on hue.
            AlphaPanel.Invalidate();
        }

        /// <summary>
        /// Disposes the designer container only when disposing is true; base.Dispose sits in
        /// finally so the form is torn down even if that call throws.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing)
            {
                try
                {
                    if (components != null) components.Dispose();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }else
            {
                base.Dispose(false);
            }
        }

    }
}
