/*
 * A WinForms panel that edits a SliderBarClass's textures, step count and orientation. Each
 * texture text box and its browse button carry a Tag naming a texture slot, and the shared
 * handlers pass that Tag to the slider's Get_Texture and Set_Texture. Set_From_Slider must run
 * before the user touches any control, because every handler dereferences Slider. Edits are
 * written straight into the slider, and orientation changes also ask the editor window to redraw
 * its selection highlights.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZenvoTia.GUI;


namespace GUIEditor
{
	public class SliderPropertiesPage : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button BrowseRight;
		private System.Windows.Forms.TextBox EditRight;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button BrowseMiddle;
		private System.Windows.Forms.TextBox EditMiddle;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button BrowseLeft;
		private System.Windows.Forms.TextBox EditLeft;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.NumericUpDown StepsDial;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Button BrowseUpMouseDown;
		private System.Windows.Forms.TextBox EditUpMouseDown;
		private System.Windows.Forms.Button BrowseUpMouseOver;
		private System.Windows.Forms.TextBox EditUpMouseOver;
		private System.Windows.Forms.Button BrowseUpNormal;
		private System.Windows.Forms.TextBox EditUpNormal;
		private System.Windows.Forms.Button BrowseDownMouseDown;
		private System.Windows.Forms.TextBox EditDownMouseDown;
		private System.Windows.Forms.Button BrowseDownMouseOver;
		private System.Windows.Forms.TextBox EditDownMouseOver;
		private System.Windows.Forms.Button BrowseDownNormal;
		private System.Windows.Forms.TextBox EditDownNormal;
		private System.Windows.Forms.Button BrowseSliderMouseDown;
		private System.Windows.Forms.TextBox EditSliderMouseDown;
		private System.Windows.Forms.Button BrowseSliderMouseOver;
		private System.Windows.Forms.TextBox EditSliderMouseOver;
		private System.Windows.Forms.Button BrowseSliderNormal;
		private System.Windows.Forms.TextBox EditSliderNormal;
		private System.Windows.Forms.OpenFileDialog TexturePicker;
		private System.Windows.Forms.RadioButton VerticalButton;
		private System.Windows.Forms.RadioButton HorizontalButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The slider being edited; it stays null until Set_From_Slider assigns it.
		/// </summary>
		private SliderBarClass Slider;

		public SliderPropertiesPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.BrowseRight = new System.Windows.Forms.Button();
			this.EditRight = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.BrowseMiddle = new System.Windows.Forms.Button();
			this.EditMiddle = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.BrowseLeft = new System.Windows.Forms.Button();
			this.EditLeft = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.BrowseUpMouseDown = new System.Windows.Forms.Button();
			this.EditUpMouseDown = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.BrowseUpMouseOver = new System.Windows.Forms.Button();
			this.EditUpMouseOver = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.BrowseUpNormal = new System.Windows.Forms.Button();
			this.EditUpNormal = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.BrowseDownMouseDown = new System.Windows.Forms.Button();
			this.EditDownMouseDown = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.BrowseDownMouseOver = new System.Windows.Forms.Button();
			this.EditDownMouseOver = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.BrowseDownNormal = new System.Windows.Forms.Button();
			this.EditDownNormal = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.BrowseSliderMouseDown = new System.Windows.Forms.Button();
			this.EditSliderMouseDown = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.BrowseSliderMouseOver = new System.Windows.Forms.Button();
			this.EditSliderMouseOver = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.BrowseSliderNormal = new System.Windows.Forms.Button();
			this.EditSliderNormal = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.StepsDial = new System.Windows.Forms.NumericUpDown();
			this.label13 = new System.Windows.Forms.Label();
			this.TexturePicker = new System.Windows.Forms.OpenFileDialog();
			this.VerticalButton = new System.Windows.Forms.RadioButton();
			this.HorizontalButton = new System.Windows.Forms.RadioButton();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.StepsDial)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.BrowseRight);
			this.groupBox2.Controls.Add(this.EditRight);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.BrowseMiddle);
			this.groupBox2.Controls.Add(this.EditMiddle);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.BrowseLeft);
			this.groupBox2.Controls.Add(this.EditLeft);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(176, 160);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Bar";
			// 
			// BrowseRight
			// 
			this.BrowseRight.Location = new System.Drawing.Point(144, 128);
			this.BrowseRight.Name = "BrowseRight";
			this.BrowseRight.Size = new System.Drawing.Size(24, 24);
			this.BrowseRight.TabIndex = 8;
			this.BrowseRight.Tag = "Right";
			this.BrowseRight.Text = "...";
			this.BrowseRight.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditRight
			// 
			this.EditRight.Location = new System.Drawing.Point(8, 128);
			this.EditRight.Name = "EditRight";
			this.EditRight.Size = new System.Drawing.Size(136, 20);
			this.EditRight.TabIndex = 7;
			this.EditRight.Tag = "Right";
			this.EditRight.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 112);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Right";
			// 
			// BrowseMiddle
			// 
			this.BrowseMiddle.Location = new System.Drawing.Point(144, 80);
			this.BrowseMiddle.Name = "BrowseMiddle";
			this.BrowseMiddle.Size = new System.Drawing.Size(24, 24);
			this.BrowseMiddle.TabIndex = 5;
			this.BrowseMiddle.Tag = "Middle";
			this.BrowseMiddle.Text = "...";
			this.BrowseMiddle.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditMiddle
			// 
			this.EditMiddle.Location = new System.Drawing.Point(8, 80);
			this.EditMiddle.Name = "EditMiddle";
			this.EditMiddle.Size = new System.Drawing.Size(136, 20);
			this.EditMiddle.TabIndex = 4;
			this.EditMiddle.Tag = "Middle";
			this.EditMiddle.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(38, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Middle";
			// 
			// BrowseLeft
			// 
			this.BrowseLeft.Location = new System.Drawing.Point(144, 32);
			this.BrowseLeft.Name = "BrowseLeft";
			this.BrowseLeft.Size = new System.Drawing.Size(24, 24);
			this.BrowseLeft.TabIndex = 2;
			this.BrowseLeft.Tag = "Left";
			this.BrowseLeft.Text = "...";
			this.BrowseLeft.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditLeft
			// 
			this.EditLeft.Location = new System.Drawing.Point(8, 32);
			this.EditLeft.Name = "EditLeft";
			this.EditLeft.Size = new System.Drawing.Size(136, 20);
			this.EditLeft.TabIndex = 1;
			this.EditLeft.Tag = "Left";
			this.EditLeft.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(25, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Left";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.BrowseUpMouseDown);
			this.groupBox1.Controls.Add(this.EditUpMouseDown);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.BrowseUpMouseOver);
			this.groupBox1.Controls.Add(this.EditUpMouseOver);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.BrowseUpNormal);
			this.groupBox1.Controls.Add(this.EditUpNormal);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Location = new System.Drawing.Point(8, 176);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(176, 160);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Up Button";
			// 
			// BrowseUpMouseDown
			// 
			this.BrowseUpMouseDown.Location = new System.Drawing.Point(144, 128);
			this.BrowseUpMouseDown.Name = "BrowseUpMouseDown";
			this.BrowseUpMouseDown.Size = new System.Drawing.Size(24, 24);
			this.BrowseUpMouseDown.TabIndex = 8;
			this.BrowseUpMouseDown.Tag = "Up_Button_Mouse_Down";
			this.BrowseUpMouseDown.Text = "...";
			this.BrowseUpMouseDown.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditUpMouseDown
			// 
			this.EditUpMouseDown.Location = new System.Drawing.Point(8, 128);
			this.EditUpMouseDown.Name = "EditUpMouseDown";
			this.EditUpMouseDown.Size = new System.Drawing.Size(136, 20);
			this.EditUpMouseDown.TabIndex = 7;
			this.EditUpMouseDown.Tag = "Up_Button_Mouse_Down";
			this.EditUpMouseDown.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 112);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(70, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "Mouse Down";
			// 
			// BrowseUpMouseOver
			// 
			this.BrowseUpMouseOver.Location = new System.Drawing.Point(144, 80);
			this.BrowseUpMouseOver.Name = "BrowseUpMouseOver";
			this.BrowseUpMouseOver.Size = new System.Drawing.Size(24, 24);
			this.BrowseUpMouseOver.TabIndex = 5;
			this.BrowseUpMouseOver.Tag = "Up_Button_Mouse_Over";
			this.BrowseUpMouseOver.Text = "...";
			this.BrowseUpMouseOver.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditUpMouseOver
			// 
			this.EditUpMouseOver.Location = new System.Drawing.Point(8, 80);
			this.EditUpMouseOver.Name = "EditUpMouseOver";
			this.EditUpMouseOver.Size = new System.Drawing.Size(136, 20);
			this.EditUpMouseOver.TabIndex = 4;
			this.EditUpMouseOver.Tag = "Up_Button_Mouse_Over";
			this.EditUpMouseOver.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(8, 64);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(65, 13);
			this.label5.TabIndex = 3;
			this.label5.Text = "Mouse Over";
			// 
			// BrowseUpNormal
			// 
			this.BrowseUpNormal.Location = new System.Drawing.Point(144, 32);
			this.BrowseUpNormal.Name = "BrowseUpNormal";
			this.BrowseUpNormal.Size = new System.Drawing.Size(24, 24);
			this.BrowseUpNormal.TabIndex = 2;
			this.BrowseUpNormal.Tag = "Up_Button_Normal";
			this.BrowseUpNormal.Text = "...";
			this.BrowseUpNormal.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditUpNormal
			// 
			this.EditUpNormal.Location = new System.Drawing.Point(8, 32);
			this.EditUpNormal.Name = "EditUpNormal";
			this.EditUpNormal.Size = new System.Drawing.Size(136, 20);
			this.EditUpNormal.TabIndex = 1;
			this.EditUpNormal.Tag = "Up_Button_Normal";
			this.EditUpNormal.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(8, 16);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(40, 13);
			this.label6.TabIndex = 0;
			this.label6.Text = "Normal";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.BrowseDownMouseDown);
			this.groupBox3.Controls.Add(this.EditDownMouseDown);
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Controls.Add(this.BrowseDownMouseOver);
			this.groupBox3.Controls.Add(this.EditDownMouseOver);
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.Controls.Add(this.BrowseDownNormal);
			this.groupBox3.Controls.Add(this.EditDownNormal);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Location = new System.Drawing.Point(8, 344);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(176, 160);
			this.groupBox3.TabIndex = 5;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Down Button";
			// 
			// BrowseDownMouseDown
			// 
			this.BrowseDownMouseDown.Location = new System.Drawing.Point(144, 128);
			this.BrowseDownMouseDown.Name = "BrowseDownMouseDown";
			this.BrowseDownMouseDown.Size = new System.Drawing.Size(24, 24);
			this.BrowseDownMouseDown.TabIndex = 8;
			this.BrowseDownMouseDown.Tag = "Down_Button_Mouse_Down";
			this.BrowseDownMouseDown.Text = "...";
			this.BrowseDownMouseDown.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditDownMouseDown
			// 
			this.EditDownMouseDown.Location = new System.Drawing.Point(8, 128);
			this.EditDownMouseDown.Name = "EditDownMouseDown";
			this.EditDownMouseDown.Size = new System.Drawing.Size(136, 20);
			this.EditDownMouseDown.TabIndex = 7;
			this.EditDownMouseDown.Tag = "Down_Button_Mouse_Down";
			this.EditDownMouseDown.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(8, 112);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(70, 13);
			this.label7.TabIndex = 6;
			this.label7.Text = "Mouse Down";
			// 
			// BrowseDownMouseOver
			// 
			this.BrowseDownMouseOver.Location = new System.Drawing.Point(144, 80);
			this.BrowseDownMouseOver.Name = "BrowseDownMouseOver";
			this.BrowseDownMouseOver.Size = new System.Drawing.Size(24, 24);
			this.BrowseDownMouseOver.TabIndex = 5;
			this.BrowseDownMouseOver.Tag = "Down_Button_Mouse_Over";
			this.BrowseDownMouseOver.Text = "...";
			this.BrowseDownMouseOver.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditDownMouseOver
			// 
			this.EditDownMouseOver.Location = new System.Drawing.Point(8, 80);
			this.EditDownMouseOver.Name = "EditDownMouseOver";
			this.EditDownMouseOver.Size = new System.Drawing.Size(136, 20);
			this.EditDownMouseOver.TabIndex = 4;
			this.EditDownMouseOver.Tag = "Down_Button_Mouse_Over";
			this.EditDownMouseOver.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(8, 64);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(65, 13);
			this.label8.TabIndex = 3;
			this.label8.Text = "Mouse Over";
			// 
			// BrowseDownNormal
			// 
			this.BrowseDownNormal.Location = new System.Drawing.Point(144, 32);
			this.BrowseDownNormal.Name = "BrowseDownNormal";
			this.BrowseDownNormal.Size = new System.Drawing.Size(24, 24);
			this.BrowseDownNormal.TabIndex = 2;
			this.BrowseDownNormal.Tag = "Down_Button_Normal";
			this.BrowseDownNormal.Text = "...";
			this.BrowseDownNormal.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditDownNormal
			// 
			this.EditDownNormal.Location = new System.Drawing.Point(8, 32);
			this.EditDownNormal.Name = "EditDownNormal";
			this.EditDownNormal.Size = new System.Drawing.Size(136, 20);
			this.EditDownNormal.TabIndex = 1;
			this.EditDownNormal.Tag = "Down_Button_Normal";
			this.EditDownNormal.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(8, 16);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(40, 13);
			this.label9.TabIndex = 0;
			this.label9.Text = "Normal";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.BrowseSliderMouseDown);
			this.groupBox4.Controls.Add(this.EditSliderMouseDown);
			this.groupBox4.Controls.Add(this.label10);
			this.groupBox4.Controls.Add(this.BrowseSliderMouseOver);
			this.groupBox4.Controls.Add(this.EditSliderMouseOver);
			this.groupBox4.Controls.Add(this.label11);
			this.groupBox4.Controls.Add(this.BrowseSliderNormal);
			this.groupBox4.Controls.Add(this.EditSliderNormal);
			this.groupBox4.Controls.Add(this.label12);
			this.groupBox4.Location = new System.Drawing.Point(8, 512);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(176, 160);
			this.groupBox4.TabIndex = 6;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Slider";
			// 
			// BrowseSliderMouseDown
			// 
			this.BrowseSliderMouseDown.Location = new System.Drawing.Point(144, 128);
			this.BrowseSliderMouseDown.Name = "BrowseSliderMouseDown";
			this.BrowseSliderMouseDown.Size = new System.Drawing.Size(24, 24);
			this.BrowseSliderMouseDown.TabIndex = 8;
			this.BrowseSliderMouseDown.Tag = "Slider_Button_Mouse_Down";
			this.BrowseSliderMouseDown.Text = "...";
			this.BrowseSliderMouseDown.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditSliderMouseDown
			// 
			this.EditSliderMouseDown.Location = new System.Drawing.Point(8, 128);
			this.EditSliderMouseDown.Name = "EditSliderMouseDown";
			this.EditSliderMouseDown.Size = new System.Drawing.Size(136, 20);
			this.EditSliderMouseDown.TabIndex = 7;
			this.EditSliderMouseDown.Tag = "Slider_Button_Mouse_Down";
			this.EditSliderMouseDown.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(8, 112);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(70, 13);
			this.label10.TabIndex = 6;
			this.label10.Text = "Mouse Down";
			// 
			// BrowseSliderMouseOver
			// 
			this.BrowseSliderMouseOver.Location = new System.Drawing.Point(144, 80);
			this.BrowseSliderMouseOver.Name = "BrowseSliderMouseOver";
			this.BrowseSliderMouseOver.Size = new System.Drawing.Size(24, 24);
			this.BrowseSliderMouseOver.TabIndex = 5;
			this.BrowseSliderMouseOver.Tag = "Slider_Button_Mouse_Over";
			this.BrowseSliderMouseOver.Text = "...";
			this.BrowseSliderMouseOver.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditSliderMouseOver
			// 
			this.EditSliderMouseOver.Location = new System.Drawing.Point(8, 80);
			this.EditSliderMouseOver.Name = "EditSliderMouseOver";
			this.EditSliderMouseOver.Size = new System.Drawing.Size(136, 20);
			this.EditSliderMouseOver.TabIndex = 4;
			this.EditSliderMouseOver.Tag = "Slider_Button_Mouse_Over";
			this.EditSliderMouseOver.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(8, 64);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(65, 13);
			this.label11.TabIndex = 3;
			this.label11.Text = "Mouse Over";
			// 
			// BrowseSliderNormal
			// 
			this.BrowseSliderNormal.Location = new System.Drawing.Point(144, 32);
			this.BrowseSliderNormal.Name = "BrowseSliderNormal";
			this.BrowseSliderNormal.Size = new System.Drawing.Size(24, 24);
			this.BrowseSliderNormal.TabIndex = 2;
			this.BrowseSliderNormal.Tag = "Slider_Button_Normal";
			this.BrowseSliderNormal.Text = "...";
			this.BrowseSliderNormal.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditSliderNormal
			// 
			this.EditSliderNormal.Location = new System.Drawing.Point(8, 32);
			this.EditSliderNormal.Name = "EditSliderNormal";
			this.EditSliderNormal.Size = new System.Drawing.Size(136, 20);
			this.EditSliderNormal.TabIndex = 1;
			this.EditSliderNormal.Tag = "Slider_Button_Normal";
			this.EditSliderNormal.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(8, 16);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(40, 13);
			this.label12.TabIndex = 0;
			this.label12.Text = "Normal";
			// 
			// StepsDial
			// 
			this.StepsDial.Location = new System.Drawing.Point(104, 680);
			this.StepsDial.Minimum = new System.Decimal(new int[] {
																	  2,
																	  0,
																	  0,
																	  0});
			this.StepsDial.Name = "StepsDial";
			this.StepsDial.Size = new System.Drawing.Size(72, 20);
			this.StepsDial.TabIndex = 7;
			this.StepsDial.Value = new System.Decimal(new int[] {
																	2,
																	0,
																	0,
																	0});
			this.StepsDial.ValueChanged += new System.EventHandler(this.StepsDial_ValueChanged);
			this.StepsDial.Leave += new System.EventHandler(this.StepsDial_ValueChanged);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(64, 680);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(34, 13);
			this.label13.TabIndex = 8;
			this.label13.Text = "Steps";
			// 
			// TexturePicker
			// 
			this.TexturePicker.DefaultExt = "tga";
			this.TexturePicker.Filter = "TGA Image Files|*.tga";
			this.TexturePicker.InitialDirectory = @"..\Art\Textures\Interface";
			this.TexturePicker.RestoreDirectory = true;
			// 
			// VerticalButton
			// 
			this.VerticalButton.Location = new System.Drawing.Point(8, 720);
			this.VerticalButton.Name = "VerticalButton";
			this.VerticalButton.Size = new System.Drawing.Size(176, 16);
			this.VerticalButton.TabIndex = 24;
			this.VerticalButton.Text = "Vertical";
			this.VerticalButton.CheckedChanged += new System.EventHandler(this.VerticalButton_CheckedChanged);
			// 
			// HorizontalButton
			// 
			this.HorizontalButton.Location = new System.Drawing.Point(8, 704);
			this.HorizontalButton.Name = "HorizontalButton";
			this.HorizontalButton.Size = new System.Drawing.Size(176, 16);
			this.HorizontalButton.TabIndex = 23;
			this.HorizontalButton.Text = "Horizontal";
			this.HorizontalButton.CheckedChanged += new System.EventHandler(this.HorizontalButton_CheckedChanged);
			// 
			// SliderPropertiesPage
			// 
			this.Controls.Add(this.VerticalButton);
			this.Controls.Add(this.HorizontalButton);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.StepsDial);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Name = "SliderPropertiesPage";
			this.Size = new System.Drawing.Size(192, 744);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.StepsDial)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public void Set_From_Slider( SliderBarClass slider )
		{
			Slider = slider;

			// The dial shows Steps plus one, and StepsDial_ValueChanged subtracts one back, so
			// Steps 3 shows as 4. The dial's minimum of 2 keeps Steps at 1 or more. Setting Value
			// also fires ValueChanged, which writes the same Steps back.
			StepsDial.Value = Slider.Steps + 1;

			// Refresh the texture fields
			Refresh_Texture_Text_Boxes();

			// Setting Checked fires that radio button's CheckedChanged handler, which writes
			// Horizontal back and refreshes the selection highlights.
			if ( Slider.Horizontal == true )
			{
				HorizontalButton.Checked = true;
			}
			else
			{
				VerticalButton.Checked = true;
			}
		}

		/// <summary>
		/// Only text boxes sitting directly inside a group box are filled, each from the texture
		/// slot named by its string Tag. Setting Text fires TextChanged, but that handler skips the
		/// write when the values already match.
		/// </summary>
		private void Refresh_Texture_Text_Boxes( )
		{
			foreach (Control child in this.Controls)
			{
				GroupBox groupBox = child as GroupBox;
				if (groupBox != null)
				{
					foreach (Control grandchild in groupBox.Controls)
					{
						TextBox textBox = grandchild as TextBox;
						if (textBox != null)
						{
							string tag = textBox.Tag as string;
							if (tag != null)
							{
								textBox.Text = Slider.Get_Texture( tag );
							}
						}
					}
				}
			}
		}


		private void TextureName_TextChanged(object sender, System.EventArgs e)
		{
			TextBox textBox = sender as TextBox;
			if (textBox == null)
			{
				return;
			}

			// The comparison keeps a refresh or an unchanged edit from calling Set_Texture again
			// with the value the slider already holds.
			if ( Slider.Get_Texture( textBox.Tag as string ) != textBox.Text )
			{
				Slider.Set_Texture( textBox.Tag as string, textBox.Text );
			}
		}

		private void BrowseButton_Click(object sender, System.EventArgs e)
		{
			Button button = sender as Button;
			if (button == null)
			{
				return;
			}

			// The dialog opens on the slot's current full path rather than the shorter name shown
			// in the text box.
			TexturePicker.FileName = Slider.Get_Texture_Full_Path( button.Tag as string );

			if (TexturePicker.ShowDialog() == DialogResult.OK)
			{
				Slider.Set_Texture( button.Tag as string, TexturePicker.FileName );
				// The dialog returns a full path, so the boxes are reloaded to show whatever
				// Get_Texture now returns for each slot.
				Refresh_Texture_Text_Boxes( );
			}
		}

		private void StepsDial_ValueChanged(object sender, System.EventArgs e)
		{
			// The dial has no decimal places, so the cast keeps the whole value. This handler also
			// runs on Leave, which writes the same value again.
			Slider.Steps = (int)StepsDial.Value - 1;
		}

		private void HorizontalButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged fires on both radio buttons when the selection moves, so only the one
			// now checked acts. Each switch therefore sets Horizontal once.
			if ( HorizontalButton.Checked )
			{
				Slider.Horizontal = true;
				GUIEditorForm.EditorInstance.EditorWindow.Refresh_Selection_Highlights( );
			}
		}

		private void VerticalButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( VerticalButton.Checked )
			{
				Slider.Horizontal = false;
				GUIEditorForm.EditorInstance.EditorWindow.Refresh_Selection_Highlights( );
			}
		}

	}
}
