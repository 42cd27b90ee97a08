/*
 * Lets the user choose a 3D direction as two angles kept in radians: Direction, the heading in the
 * x-y plane, and Altitude, the elevation above that plane. Callers load a vector with set_Vector
 * and read a unit vector back with get_Vector. The controls only reflect loaded angles once the
 * Activated handler refreshes them. Sliders and up-downs each write the angles and then refresh
 * the other controls, and PreventRecursion suppresses the ValueChanged events those refreshes
 * cause. The panel draws the axes and the vector through a fixed oblique projection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ParticleEditor
{
    /// <summary>
    /// Summary description for VectorPicker.
    /// </summary>
    public partial class VectorPicker : System.Windows.Forms.Form
    {

        // Angles
        private float Direction, Altitude;

        /// <summary>
        /// Set while Update_Sliders or Update_UpDowns assign control values. Every ValueChanged
        /// handler does nothing while it is true.
        /// </summary>
        private bool PreventRecursion;

        /// <summary>
        /// Writes the unit vector for the current angles into the caller's storage and returns the
        /// same pointer.
        /// </summary>
        public unsafe Vector3 * get_Vector(Vector3 *a) {
            Calc_Vector(a, Direction, Altitude);
            return a;
        }

        /// <summary>
        /// Stores only the two angles, so the vector's length is dropped, and the controls are not
        /// refreshed here.
        /// </summary>
        public unsafe void set_Vector(Vector3 *v) {
            Direction = Calc_Direction(v);
            Altitude = Calc_Altitude(v);
        }

        // Convert xyz to a point
        private unsafe Point Project(Vector3 *v)
        {
            Point P;
            float Hw,Hh;
            Hw = ((float)VectorPanel.Width) * 0.5f;
            Hh = ((float)VectorPanel.Height) * 0.5f;

            // Oblique view at 100 pixels per unit around the panel centre: x goes right, z goes
            // up, and y is drawn up at half scale. With the 275-pixel panel, (1,0,0) lands at
            // (237,137) and (0,1,0) at (137,87).
            P = new Point((int)((v->x)*100.0+Hw),  (int)((-v->z-v->y*0.5)*100.0+Hh));
            return P;
        }

        // Convert a vector to a direction in the x-y plane
        private unsafe float Calc_Direction(Vector3 *v) {
            float Y,X,ret;
            Y = v->y;
            X = v->x;
            // Atan2 returns radians from -pi to pi. Update_Sliders and Update_UpDowns wrap
            // negative values by adding 2 pi.
            ret = (float)Math.Atan2(Y,X);
            return ret;
        }

        // Convert a vector to an altitude
        private unsafe float Calc_Altitude(Vector3 *v) {
            float A;
            float ret;
            float x,y,z;
            double ny,nx;
            x = v->x;
            y = v->y;
            z = v->z;

            nx = x;
            ny = y;
            
            // Length of v's horizontal part. Atan2 of z against it gives the elevation from -pi/2
            // to pi/2; for example, (1,0,1) gives pi/4.
            A = (float)Math.Sqrt((float)((ny*ny)+(nx*nx)+(0.0)*(0.0)));
            z = v->z;
            ret = (float)Math.Atan2(z,A);
            return ret;
        }

        // convert direction and altitude to a vector
        private unsafe Vector3 *Calc_Vector(Vector3 *a,float direction,float altitude) {
            float strike = (float)Math.Cos(direction);
            float dip = (float)Math.Sin((altitude));
            float dipdir = (float)Math.Sin(direction);
            float zstrike = (float)Math.Cos((altitude));
            float zdip = (float)Math.Cos((altitude));
            // Spherical to Cartesian: x is cos(altitude)cos(direction), y is
            // cos(altitude)sin(direction) and z is sin(altitude), so the result has length 1.
            a->x = zdip * strike;
            a->y = zstrike * dipdir;
            a->z = dip;
            return a;
        }

        // Sets the sliders according the altitude/direction
        private void Update_Sliders() {
            PreventRecursion = true;
            // Converts radians to degrees and offsets by 90, so altitudes from -90 to 90 fill the
            // slider range 0 to 180. For example, 0.5 radians, about 28.6 degrees, gives 118.
            AltitudeSlider.Value = 90-(int)(Altitude * -57.2957763671875);
            // Wraps the field itself, so Direction stays non-negative after this call.
            if (Direction < 0) {
                Direction = (float)(Direction + 6.2831854820251465);
            }
            // The slider runs reversed: 0 degrees maps to 360, the designer's starting value, and
            // 90 degrees maps to 270.
            DirectionSlider.Value = 360-(int)(Direction * 57.2957763671875);
            PreventRecursion = false;
        }
        
        /// <summary>
        /// Refreshes every control from the stored angles each time the dialog becomes active,
        /// which is how angles set by set_Vector appear.
        /// </summary>
        private void VectorPicker_Activated (object sender, System.EventArgs e) {
            Update_Sliders();
            Update_UpDowns();
            VectorPanel.Invalidate();
        }
        
        private void AltitudeSlider_ValueChanged (object sender, System.EventArgs e) {
            if (!PreventRecursion) {
                // Inverse of the slider mapping in Update_Sliders; a value of 118 gives 28
                // degrees.
                Altitude = (AltitudeSlider.Value-90) * 0.0174532924f;
            
                Update_UpDowns();
                VectorPanel.Invalidate();
            }
        }
        
        private void DirectionSlider_ValueChanged (object sender, System.EventArgs e) {
            if (!PreventRecursion) {
                Direction = (360-DirectionSlider.Value) * 0.0174532924f;

                Update_UpDowns();
                VectorPanel.Invalidate();
            }
        }

        private void AltitudeUpDown_ValueChanged (object sender, System.EventArgs e) {
            if (!PreventRecursion) {
                decimal current_altitude = AltitudeUpDown.Value;
                // The cast to int drops the fraction, so 45.75 becomes 45 degrees, and
                // Update_UpDowns then writes 45.00 back.
                Altitude = (int)current_altitude*0.0174532924f;

                Update_UpDowns();
                Update_Sliders();
                VectorPanel.Invalidate();
            }
        }
        
        private void DirectionUpDown_ValueChanged (object sender, System.EventArgs e) {
            if (!PreventRecursion) {
                decimal current_direction = DirectionUpDown.Value;
                // Adds half a degree before converting, so an entry of 90 is stored as 90.5
                // degrees and shown back as 90.50.
                Direction = (float)((((float)current_direction+0.5) * 0.01745329238474369));
                
                Update_UpDowns();
                Update_Sliders();
                VectorPanel.Invalidate();
            }
        }

        public VectorPicker()
        {
            InitializeComponent();
            PreventRecursion = false;
        }

        // Shows the angles in the up-downs and the vector in the text boxes
        private unsafe void Update_UpDowns() {
            Vector3 v;
            // Wraps only a local copy and leaves Direction unchanged. The up-downs show degrees
            // rounded to two places.
            float direction = Direction < 0 ? Direction + 6.2831854820251465f : Direction;
            PreventRecursion = true;
            AltitudeUpDown.Value = (decimal)Math.Round(Altitude * 57.2957763671875, 2);
            DirectionUpDown.Value = (decimal)Math.Round(direction * 57.2957763671875, 2);
            // The text boxes show the unit vector's components to three decimals.
            Calc_Vector(&v, Direction, Altitude);
            XTextBox.Text = v.x.ToString("0.000");
            YTextBox.Text = v.y.ToString("0.000");
            ZTextBox.Text = v.z.ToString("0.000");
            PreventRecursion = false;
        }

        // Draws the three axes and the vector from the centre of the panel
        private unsafe void VectorPanel_Paint (object sender, PaintEventArgs e) {
            // Draws the x, y and z axes in red, green and blue, then the chosen vector in a
            // 3-pixel black line, all starting at the projected origin.
            Vector3 origin = new Vector3(), x = new Vector3 { x = 1 }, y = new Vector3 { y = 1 }, z = new Vector3 { z = 1 }, v;
            Calc_Vector(&v, Direction, Altitude);
            e.Graphics.DrawLine(Pens.Red, Project(&origin), Project(&x));
            e.Graphics.DrawLine(Pens.Green, Project(&origin), Project(&y));
            e.Graphics.DrawLine(Pens.Blue, Project(&origin), Project(&z));
            e.Graphics.DrawLine(new Pen(Color.Black, 3), Project(&origin), Project(&v));
        }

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
    }
}
