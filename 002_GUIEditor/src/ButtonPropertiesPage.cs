/*
 * A scrolling WinForms panel that edits one GUI button object. It covers nine texture slots
 * (normal, mouse over and mouse down, each with left, middle and right), sizing mode, text
 * margins, overlay or replace for the hover and press states, tint colour and opacity, and two
 * highlight effects. Set_From_Button must run first: it stores the button and copies its values
 * into the controls. After that, each control's event handler writes its change straight back to
 * that button. Each texture edit box and its browse button share a Tag string, which names the
 * button's texture slot.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZenvoTia.GUI;

namespace GUIEditor
{
	/// <summary>
	/// Summary description for ButtonPropertiesPage.
	/// </summary>
	public class ButtonPropertiesPage : UserControl
	{
		#region Control Declarations
		private GroupBox groupBox2;
		private Label label1;
		private TextBox EditNormalLeft;
		private Button BrowseNormalLeft;
		private Label label2;
		private Label label3;
		private Button BrowseNormalMiddle;
		private TextBox EditNormalMiddle;
		/// <summary>
		/// This pair carries the tag "Normal_Right", so it edits the normal state's right texture.
		/// </summary>
		private Button BrowseRightMiddle;
		private TextBox EditRightMiddle;
		private GroupBox groupBox3;
		private Button BrowseMouseOverRight;
		private TextBox EditMouseOverRight;
		private Label label4;
		private Button BrowseMouseOverMiddle;
		private TextBox EditMouseOverMiddle;
		private Label label5;
		private Button BrowseMouseOverLeft;
		private TextBox EditMouseOverLeft;
		private Label label6;
		private GroupBox groupBox4;
		private Button BrowseMouseDownRight;
		private TextBox EditMouseDownRight;
		private Label label7;
		private Button BrowseMouseDownMiddle;
		private TextBox EditMouseDownMiddle;
		private Label label8;
		private Button BrowseMouseDownLeft;
		private TextBox EditMouseDownLeft;
		private Label label9;
		/// <summary>
		/// Shared by all nine browse buttons; it lists only .tga files and starts in a relative
		/// folder.
		/// </summary>
		private OpenFileDialog TexturePicker;
		private GroupBox groupBox5;
		private RadioButton SizeHeightButton;
		private RadioButton SizeWidthButton;
		private RadioButton NoResizeButton;
		private TextPropertiesPage TextProperties;
		private GroupBox groupBox1;
		private NumericUpDown XMargin;
		private Label label10;
		private Label label11;
		private NumericUpDown YMargin;
		private RadioButton ReplaceDownButton;
		private RadioButton OverlayDownButton;
		private RadioButton OverlayOverButton;
		private RadioButton ReplaceOverButton;
		private GroupBox groupBox6;
		private NumericUpDown OpacityDial;
		private Label label12;
		private Button BrowseColorButton;
		private Label label13;
		private ColorDialog TintPicker;
		private CheckBox ShakeCheck;
		private CheckBox ExpandCheck;
		#endregion

		/// <summary>
		/// The button being edited. It is null until Set_From_Button runs, and every handler reads
		/// or writes it.
		/// </summary>
		private ButtonClass GUIButton;

		public ButtonPropertiesPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.BrowseRightMiddle = new System.Windows.Forms.Button();
			this.EditRightMiddle = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.BrowseNormalMiddle = new System.Windows.Forms.Button();
			this.EditNormalMiddle = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.BrowseNormalLeft = new System.Windows.Forms.Button();
			this.EditNormalLeft = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.OverlayOverButton = new System.Windows.Forms.RadioButton();
			this.ReplaceOverButton = new System.Windows.Forms.RadioButton();
			this.BrowseMouseOverRight = new System.Windows.Forms.Button();
			this.EditMouseOverRight = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.BrowseMouseOverMiddle = new System.Windows.Forms.Button();
			this.EditMouseOverMiddle = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.BrowseMouseOverLeft = new System.Windows.Forms.Button();
			this.EditMouseOverLeft = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.OverlayDownButton = new System.Windows.Forms.RadioButton();
			this.ReplaceDownButton = new System.Windows.Forms.RadioButton();
			this.BrowseMouseDownRight = new System.Windows.Forms.Button();
			this.EditMouseDownRight = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.BrowseMouseDownMiddle = new System.Windows.Forms.Button();
			this.EditMouseDownMiddle = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.BrowseMouseDownLeft = new System.Windows.Forms.Button();
			this.EditMouseDownLeft = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.TexturePicker = new System.Windows.Forms.OpenFileDialog();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.SizeHeightButton = new System.Windows.Forms.RadioButton();
			this.SizeWidthButton = new System.Windows.Forms.RadioButton();
			this.NoResizeButton = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.YMargin = new System.Windows.Forms.NumericUpDown();
			this.XMargin = new System.Windows.Forms.NumericUpDown();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.OpacityDial = new System.Windows.Forms.NumericUpDown();
			this.label12 = new System.Windows.Forms.Label();
			this.BrowseColorButton = new System.Windows.Forms.Button();
			this.label13 = new System.Windows.Forms.Label();
			this.TintPicker = new System.Windows.Forms.ColorDialog();
			this.ExpandCheck = new System.Windows.Forms.CheckBox();
			this.ShakeCheck = new System.Windows.Forms.CheckBox();
			this.TextProperties = new GUIEditor.TextPropertiesPage();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.YMargin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.XMargin)).BeginInit();
			this.groupBox6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.OpacityDial)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.BrowseRightMiddle);
			this.groupBox2.Controls.Add(this.EditRightMiddle);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.BrowseNormalMiddle);
			this.groupBox2.Controls.Add(this.EditNormalMiddle);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.BrowseNormalLeft);
			this.groupBox2.Controls.Add(this.EditNormalLeft);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(176, 120);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Normal";
			// 
			// BrowseRightMiddle
			// 
			this.BrowseRightMiddle.Location = new System.Drawing.Point(144, 88);
			this.BrowseRightMiddle.Name = "BrowseRightMiddle";
			this.BrowseRightMiddle.Size = new System.Drawing.Size(24, 24);
			this.BrowseRightMiddle.TabIndex = 8;
			this.BrowseRightMiddle.Tag = "Normal_Right";
			this.BrowseRightMiddle.Text = "...";
			this.BrowseRightMiddle.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditRightMiddle
			// 
			this.EditRightMiddle.Location = new System.Drawing.Point(48, 88);
			this.EditRightMiddle.Name = "EditRightMiddle";
			this.EditRightMiddle.Size = new System.Drawing.Size(88, 20);
			this.EditRightMiddle.TabIndex = 7;
			this.EditRightMiddle.Tag = "Normal_Right";
			this.EditRightMiddle.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Right";
			// 
			// BrowseNormalMiddle
			// 
			this.BrowseNormalMiddle.Location = new System.Drawing.Point(144, 56);
			this.BrowseNormalMiddle.Name = "BrowseNormalMiddle";
			this.BrowseNormalMiddle.Size = new System.Drawing.Size(24, 24);
			this.BrowseNormalMiddle.TabIndex = 5;
			this.BrowseNormalMiddle.Tag = "Normal_Middle";
			this.BrowseNormalMiddle.Text = "...";
			this.BrowseNormalMiddle.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditNormalMiddle
			// 
			this.EditNormalMiddle.Location = new System.Drawing.Point(48, 56);
			this.EditNormalMiddle.Name = "EditNormalMiddle";
			this.EditNormalMiddle.Size = new System.Drawing.Size(88, 20);
			this.EditNormalMiddle.TabIndex = 4;
			this.EditNormalMiddle.Tag = "Normal_Middle";
			this.EditNormalMiddle.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(38, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Middle";
			// 
			// BrowseNormalLeft
			// 
			this.BrowseNormalLeft.Location = new System.Drawing.Point(144, 24);
			this.BrowseNormalLeft.Name = "BrowseNormalLeft";
			this.BrowseNormalLeft.Size = new System.Drawing.Size(24, 24);
			this.BrowseNormalLeft.TabIndex = 2;
			this.BrowseNormalLeft.Tag = "Normal_Left";
			this.BrowseNormalLeft.Text = "...";
			this.BrowseNormalLeft.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditNormalLeft
			// 
			this.EditNormalLeft.Location = new System.Drawing.Point(48, 24);
			this.EditNormalLeft.Name = "EditNormalLeft";
			this.EditNormalLeft.Size = new System.Drawing.Size(88, 20);
			this.EditNormalLeft.TabIndex = 1;
			this.EditNormalLeft.Tag = "Normal_Left";
			this.EditNormalLeft.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(25, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Left";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.OverlayOverButton);
			this.groupBox3.Controls.Add(this.ReplaceOverButton);
			this.groupBox3.Controls.Add(this.BrowseMouseOverRight);
			this.groupBox3.Controls.Add(this.EditMouseOverRight);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.BrowseMouseOverMiddle);
			this.groupBox3.Controls.Add(this.EditMouseOverMiddle);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.BrowseMouseOverLeft);
			this.groupBox3.Controls.Add(this.EditMouseOverLeft);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Location = new System.Drawing.Point(8, 136);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(176, 144);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Mouse Over";
			// 
			// OverlayOverButton
			// 
			this.OverlayOverButton.Location = new System.Drawing.Point(96, 24);
			this.OverlayOverButton.Name = "OverlayOverButton";
			this.OverlayOverButton.Size = new System.Drawing.Size(64, 16);
			this.OverlayOverButton.TabIndex = 12;
			this.OverlayOverButton.Text = "Overlay";
			this.OverlayOverButton.CheckedChanged += new System.EventHandler(this.OverlayOverButton_CheckedChanged);
			// 
			// ReplaceOverButton
			// 
			this.ReplaceOverButton.Location = new System.Drawing.Point(16, 24);
			this.ReplaceOverButton.Name = "ReplaceOverButton";
			this.ReplaceOverButton.Size = new System.Drawing.Size(74, 16);
			this.ReplaceOverButton.TabIndex = 11;
			this.ReplaceOverButton.Text = "Replace";
			this.ReplaceOverButton.CheckedChanged += new System.EventHandler(this.ReplaceOverButton_CheckedChanged);
			// 
			// BrowseMouseOverRight
			// 
			this.BrowseMouseOverRight.Location = new System.Drawing.Point(144, 112);
			this.BrowseMouseOverRight.Name = "BrowseMouseOverRight";
			this.BrowseMouseOverRight.Size = new System.Drawing.Size(24, 24);
			this.BrowseMouseOverRight.TabIndex = 8;
			this.BrowseMouseOverRight.Tag = "Mouse_Over_Right";
			this.BrowseMouseOverRight.Text = "...";
			this.BrowseMouseOverRight.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditMouseOverRight
			// 
			this.EditMouseOverRight.Location = new System.Drawing.Point(48, 112);
			this.EditMouseOverRight.Name = "EditMouseOverRight";
			this.EditMouseOverRight.Size = new System.Drawing.Size(88, 20);
			this.EditMouseOverRight.TabIndex = 7;
			this.EditMouseOverRight.Tag = "Mouse_Over_Right";
			this.EditMouseOverRight.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 112);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "Right";
			// 
			// BrowseMouseOverMiddle
			// 
			this.BrowseMouseOverMiddle.Location = new System.Drawing.Point(144, 80);
			this.BrowseMouseOverMiddle.Name = "BrowseMouseOverMiddle";
			this.BrowseMouseOverMiddle.Size = new System.Drawing.Size(24, 24);
			this.BrowseMouseOverMiddle.TabIndex = 5;
			this.BrowseMouseOverMiddle.Tag = "Mouse_Over_Middle";
			this.BrowseMouseOverMiddle.Text = "...";
			this.BrowseMouseOverMiddle.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditMouseOverMiddle
			// 
			this.EditMouseOverMiddle.Location = new System.Drawing.Point(48, 80);
			this.EditMouseOverMiddle.Name = "EditMouseOverMiddle";
			this.EditMouseOverMiddle.Size = new System.Drawing.Size(88, 20);
			this.EditMouseOverMiddle.TabIndex = 4;
			this.EditMouseOverMiddle.Tag = "Mouse_Over_Middle";
			this.EditMouseOverMiddle.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(8, 80);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(38, 13);
			this.label5.TabIndex = 3;
			this.label5.Text = "Middle";
			// 
			// BrowseMouseOverLeft
			// 
			this.BrowseMouseOverLeft.Location = new System.Drawing.Point(144, 48);
			this.BrowseMouseOverLeft.Name = "BrowseMouseOverLeft";
			this.BrowseMouseOverLeft.Size = new System.Drawing.Size(24, 24);
			this.BrowseMouseOverLeft.TabIndex = 2;
			this.BrowseMouseOverLeft.Tag = "Mouse_Over_Left";
			this.BrowseMouseOverLeft.Text = "...";
			this.BrowseMouseOverLeft.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditMouseOverLeft
			// 
			this.EditMouseOverLeft.Location = new System.Drawing.Point(48, 48);
			this.EditMouseOverLeft.Name = "EditMouseOverLeft";
			this.EditMouseOverLeft.Size = new System.Drawing.Size(88, 20);
			this.EditMouseOverLeft.TabIndex = 1;
			this.EditMouseOverLeft.Tag = "Mouse_Over_Left";
			this.EditMouseOverLeft.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(8, 48);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(25, 13);
			this.label6.TabIndex = 0;
			this.label6.Text = "Left";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.OverlayDownButton);
			this.groupBox4.Controls.Add(this.ReplaceDownButton);
			this.groupBox4.Controls.Add(this.BrowseMouseDownRight);
			this.groupBox4.Controls.Add(this.EditMouseDownRight);
			this.groupBox4.Controls.Add(this.label7);
			this.groupBox4.Controls.Add(this.BrowseMouseDownMiddle);
			this.groupBox4.Controls.Add(this.EditMouseDownMiddle);
			this.groupBox4.Controls.Add(this.label8);
			this.groupBox4.Controls.Add(this.BrowseMouseDownLeft);
			this.groupBox4.Controls.Add(this.EditMouseDownLeft);
			this.groupBox4.Controls.Add(this.label9);
			this.groupBox4.Location = new System.Drawing.Point(8, 296);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(176, 144);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Mouse Down";
			// 
			// OverlayDownButton
			// 
			this.OverlayDownButton.Location = new System.Drawing.Point(96, 24);
			this.OverlayDownButton.Name = "OverlayDownButton";
			this.OverlayDownButton.Size = new System.Drawing.Size(64, 16);
			this.OverlayDownButton.TabIndex = 10;
			this.OverlayDownButton.Text = "Overlay";
			this.OverlayDownButton.CheckedChanged += new System.EventHandler(this.OverlayDownButton_CheckedChanged);
			// 
			// ReplaceDownButton
			// 
			this.ReplaceDownButton.Location = new System.Drawing.Point(16, 24);
			this.ReplaceDownButton.Name = "ReplaceDownButton";
			this.ReplaceDownButton.Size = new System.Drawing.Size(74, 16);
			this.ReplaceDownButton.TabIndex = 9;
			this.ReplaceDownButton.Text = "Replace";
			this.ReplaceDownButton.CheckedChanged += new System.EventHandler(this.ReplaceDownButton_CheckedChanged);
			// 
			// BrowseMouseDownRight
			// 
			this.BrowseMouseDownRight.Location = new System.Drawing.Point(144, 112);
			this.BrowseMouseDownRight.Name = "BrowseMouseDownRight";
			this.BrowseMouseDownRight.Size = new System.Drawing.Size(24, 24);
			this.BrowseMouseDownRight.TabIndex = 8;
			this.BrowseMouseDownRight.Tag = "Mouse_Down_Right";
			this.BrowseMouseDownRight.Text = "...";
			this.BrowseMouseDownRight.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditMouseDownRight
			// 
			this.EditMouseDownRight.Location = new System.Drawing.Point(48, 112);
			this.EditMouseDownRight.Name = "EditMouseDownRight";
			this.EditMouseDownRight.Size = new System.Drawing.Size(88, 20);
			this.EditMouseDownRight.TabIndex = 7;
			this.EditMouseDownRight.Tag = "Mouse_Down_Right";
			this.EditMouseDownRight.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(8, 112);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(32, 13);
			this.label7.TabIndex = 6;
			this.label7.Text = "Right";
			// 
			// BrowseMouseDownMiddle
			// 
			this.BrowseMouseDownMiddle.Location = new System.Drawing.Point(144, 80);
			this.BrowseMouseDownMiddle.Name = "BrowseMouseDownMiddle";
			this.BrowseMouseDownMiddle.Size = new System.Drawing.Size(24, 24);
			this.BrowseMouseDownMiddle.TabIndex = 5;
			this.BrowseMouseDownMiddle.Tag = "Mouse_Down_Middle";
			this.BrowseMouseDownMiddle.Text = "...";
			this.BrowseMouseDownMiddle.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditMouseDownMiddle
			// 
			this.EditMouseDownMiddle.Location = new System.Drawing.Point(48, 80);
			this.EditMouseDownMiddle.Name = "EditMouseDownMiddle";
			this.EditMouseDownMiddle.Size = new System.Drawing.Size(88, 20);
			this.EditMouseDownMiddle.TabIndex = 4;
			this.EditMouseDownMiddle.Tag = "Mouse_Down_Middle";
			this.EditMouseDownMiddle.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(8, 80);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(38, 13);
			this.label8.TabIndex = 3;
			this.label8.Text = "Middle";
			// 
			// BrowseMouseDownLeft
			// 
			this.BrowseMouseDownLeft.Location = new System.Drawing.Point(144, 48);
			this.BrowseMouseDownLeft.Name = "BrowseMouseDownLeft";
			this.BrowseMouseDownLeft.Size = new System.Drawing.Size(24, 24);
			this.BrowseMouseDownLeft.TabIndex = 2;
			this.BrowseMouseDownLeft.Tag = "Mouse_Down_Left";
			this.BrowseMouseDownLeft.Text = "...";
			this.BrowseMouseDownLeft.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditMouseDownLeft
			// 
			this.EditMouseDownLeft.Location = new System.Drawing.Point(48, 48);
			this.EditMouseDownLeft.Name = "EditMouseDownLeft";
			this.EditMouseDownLeft.Size = new System.Drawing.Size(88, 20);
			this.EditMouseDownLeft.TabIndex = 1;
			this.EditMouseDownLeft.Tag = "Mouse_Down_Left";
			this.EditMouseDownLeft.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(8, 48);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(25, 13);
			this.label9.TabIndex = 0;
			this.label9.Text = "Left";
			// 
			// TexturePicker
			// 
			this.TexturePicker.DefaultExt = "tga";
			this.TexturePicker.Filter = "TGA Image Files|*.tga";
			this.TexturePicker.InitialDirectory = "..\\Art\\Textures\\Interface";
			this.TexturePicker.RestoreDirectory = true;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.SizeHeightButton);
			this.groupBox5.Controls.Add(this.SizeWidthButton);
			this.groupBox5.Controls.Add(this.NoResizeButton);
			this.groupBox5.Location = new System.Drawing.Point(8, 448);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(176, 72);
			this.groupBox5.TabIndex = 5;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Sizing";
			// 
			// SizeHeightButton
			// 
			this.SizeHeightButton.Location = new System.Drawing.Point(8, 48);
			this.SizeHeightButton.Name = "SizeHeightButton";
			this.SizeHeightButton.Size = new System.Drawing.Size(128, 16);
			this.SizeHeightButton.TabIndex = 6;
			this.SizeHeightButton.Text = "Size to height";
			this.SizeHeightButton.CheckedChanged += new System.EventHandler(this.SizeHeightButton_CheckedChanged);
			// 
			// SizeWidthButton
			// 
			this.SizeWidthButton.Location = new System.Drawing.Point(8, 32);
			this.SizeWidthButton.Name = "SizeWidthButton";
			this.SizeWidthButton.Size = new System.Drawing.Size(128, 16);
			this.SizeWidthButton.TabIndex = 5;
			this.SizeWidthButton.Text = "Size to width";
			this.SizeWidthButton.CheckedChanged += new System.EventHandler(this.SizeWidthButton_CheckedChanged);
			// 
			// NoResizeButton
			// 
			this.NoResizeButton.Location = new System.Drawing.Point(8, 16);
			this.NoResizeButton.Name = "NoResizeButton";
			this.NoResizeButton.Size = new System.Drawing.Size(128, 16);
			this.NoResizeButton.TabIndex = 4;
			this.NoResizeButton.Text = "Don\'t resize";
			this.NoResizeButton.CheckedChanged += new System.EventHandler(this.NoResizeButton_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.YMargin);
			this.groupBox1.Controls.Add(this.XMargin);
			this.groupBox1.Location = new System.Drawing.Point(8, 712);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(176, 56);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Margins";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(88, 24);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(14, 13);
			this.label11.TabIndex = 3;
			this.label11.Text = "Y";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(8, 24);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(14, 13);
			this.label10.TabIndex = 2;
			this.label10.Text = "X";
			// 
			// YMargin
			// 
			this.YMargin.Location = new System.Drawing.Point(112, 24);
			this.YMargin.Name = "YMargin";
			this.YMargin.Size = new System.Drawing.Size(40, 20);
			this.YMargin.TabIndex = 1;
			this.YMargin.ValueChanged += new System.EventHandler(this.YMargin_ValueChanged);
			// 
			// XMargin
			// 
			this.XMargin.Location = new System.Drawing.Point(32, 24);
			this.XMargin.Name = "XMargin";
			this.XMargin.Size = new System.Drawing.Size(40, 20);
			this.XMargin.TabIndex = 0;
			this.XMargin.ValueChanged += new System.EventHandler(this.XMargin_ValueChanged);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.ShakeCheck);
			this.groupBox6.Controls.Add(this.ExpandCheck);
			this.groupBox6.Controls.Add(this.OpacityDial);
			this.groupBox6.Controls.Add(this.label12);
			this.groupBox6.Controls.Add(this.BrowseColorButton);
			this.groupBox6.Controls.Add(this.label13);
			this.groupBox6.Location = new System.Drawing.Point(8, 774);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(176, 103);
			this.groupBox6.TabIndex = 18;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Visual Properties";
			// 
			// OpacityDial
			// 
			this.OpacityDial.Location = new System.Drawing.Point(125, 26);
			this.OpacityDial.Maximum = new System.Decimal(new int[] {
																		255,
																		0,
																		0,
																		0});
			this.OpacityDial.Name = "OpacityDial";
			this.OpacityDial.Size = new System.Drawing.Size(48, 20);
			this.OpacityDial.TabIndex = 3;
			this.OpacityDial.ValueChanged += new System.EventHandler(this.OpacityDial_ValueChanged);
			this.OpacityDial.Leave += new System.EventHandler(this.OpacityDial_Leave);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(71, 26);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(43, 13);
			this.label12.TabIndex = 2;
			this.label12.Text = "Opacity";
			// 
			// BrowseColorButton
			// 
			this.BrowseColorButton.Location = new System.Drawing.Point(41, 26);
			this.BrowseColorButton.Name = "BrowseColorButton";
			this.BrowseColorButton.Size = new System.Drawing.Size(24, 24);
			this.BrowseColorButton.TabIndex = 1;
			this.BrowseColorButton.Click += new System.EventHandler(this.BrowseColorButton_Click);
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(5, 26);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(40, 16);
			this.label13.TabIndex = 0;
			this.label13.Text = "Color";
			// 
			// TintPicker
			// 
			this.TintPicker.AnyColor = true;
			this.TintPicker.FullOpen = true;
			// 
			// ExpandCheck
			// 
			this.ExpandCheck.AutoSize = true;
			this.ExpandCheck.Location = new System.Drawing.Point(8, 56);
			this.ExpandCheck.Name = "ExpandCheck";
			this.ExpandCheck.Size = new System.Drawing.Size(119, 17);
			this.ExpandCheck.TabIndex = 4;
			this.ExpandCheck.Text = "Expand on highlight";
			this.ExpandCheck.UseVisualStyleBackColor = true;
			this.ExpandCheck.CheckedChanged += new System.EventHandler(this.ExpandCheck_CheckedChanged);
			// 
			// ShakeCheck
			// 
			this.ShakeCheck.AutoSize = true;
			this.ShakeCheck.Location = new System.Drawing.Point(8, 79);
			this.ShakeCheck.Name = "ShakeCheck";
			this.ShakeCheck.Size = new System.Drawing.Size(136, 17);
			this.ShakeCheck.TabIndex = 5;
			this.ShakeCheck.Text = "Text shake on highlight";
			this.ShakeCheck.UseVisualStyleBackColor = true;
			this.ShakeCheck.CheckedChanged += new System.EventHandler(this.ShakeCheck_CheckedChanged);
			// 
			// TextProperties
			// 
			this.TextProperties.Location = new System.Drawing.Point(0, 528);
			this.TextProperties.Name = "TextProperties";
			this.TextProperties.Size = new System.Drawing.Size(184, 184);
			this.TextProperties.TabIndex = 6;
			this.TextProperties.TextPropertyFont = null;
			// 
			// ButtonPropertiesPage
			// 
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.TextProperties);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Name = "ButtonPropertiesPage";
			this.Size = new System.Drawing.Size(192, 889);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.YMargin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.XMargin)).EndInit();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.OpacityDial)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Setting control values here raises their change handlers, which write the same values
		/// back. For example, checking NoResizeButton sets SizeMode to the mode it already holds.
		/// </summary>
		public void Set_From_Button(ButtonClass button)
		{
			GUIButton = button;

			Refresh_Texture_Text_Boxes();
			TextProperties.Set_From_Text(GUIButton);

			// A mode outside these three cases leaves all sizing radio buttons as they were.
			switch (GUIButton.SizeMode)
			{
				case ButtonClass.SizeModeType.SIZE_NO_RESIZE:
					NoResizeButton.Checked = true;
					break;
				case ButtonClass.SizeModeType.SIZE_TO_WIDTH:
					SizeWidthButton.Checked = true;
					break;
				case ButtonClass.SizeModeType.SIZE_TO_HEIGHT:
					SizeHeightButton.Checked = true;
					break;
			}

			// TextMarginX is stored as a fraction of the scene's native width, while the box shows
			// pixels. For example, 0.01 × 1024 gives 10.24 shown. NumericUpDown throws if the
			// value falls outside its Minimum..Maximum range, which defaults to 0..100, so a
			// larger stored margin raises the maximum first.
			decimal marginX = (decimal)(GUIButton.TextMarginX * GUIButton.Get_Scene().NativeWidth);
			decimal marginY = (decimal)(GUIButton.TextMarginY * GUIButton.Get_Scene().NativeHeight);
			XMargin.Maximum = Math.Max(XMargin.Maximum, marginX);
			YMargin.Maximum = Math.Max(YMargin.Maximum, marginY);
			XMargin.Value = marginX;
			YMargin.Value = marginY;

			if (GUIButton.MouseOverAsOverlay)
			{
				OverlayOverButton.Checked = true;
			}
			else
			{
				ReplaceOverButton.Checked = true;
			}

			if (GUIButton.MouseDownAsOverlay)
			{
				OverlayDownButton.Checked = true;
			}
			else
			{
				ReplaceDownButton.Checked = true;
			}

			Color tint = GUIButton.Tint;
			BrowseColorButton.BackColor = tint;
			// The dial's 0..255 range matches the alpha byte, so any stored alpha fits. Setting it
			// raises OpacityDial_ValueChanged, which stores the same tint again.
			OpacityDial.Value = tint.A;

			ExpandCheck.Checked = GUIButton.ExpandOnHighlight;
			ShakeCheck.Checked = GUIButton.TextShakeOnHighlight;
		}

		/// <summary>
		/// Handles every texture browse button; the sender's Tag, such as "Mouse_Over_Left", picks
		/// the slot. If the dialog is cancelled, the button is left unchanged.
		/// </summary>
		private void BrowseButton_Click(object sender, EventArgs e)
		{
			Button b = sender as Button;
			if (b == null) return;

			// Place the name of the current texture in the edit box
			TexturePicker.FileName = GUIButton.Get_Texture_Full_Path(b.Tag as string);

			if (DialogResult.OK == TexturePicker.ShowDialog())
			{
				// load and set the specified file...
				GUIButton.Set_Texture(b.Tag as string, TexturePicker.FileName);

				// let the world know we may have changed the texture.
				Refresh_Texture_Text_Boxes();
			}
		}

		/// <summary>
		/// Searches only group boxes that are direct children of this page. The tagged text boxes
		/// all sit in those boxes, so each one is reached. Writing a box's Text raises
		/// TextureName_TextChanged for it.
		/// </summary>
		private void Refresh_Texture_Text_Boxes()
		{
			// loop over the text boxes in the group boxes and fill each with the texture named by its tag.

			foreach (Control c in Controls)
			{
				GroupBox g = c as GroupBox;
				if (g != null)
				{
					foreach (Control c2 in g.Controls)
					{
						TextBox tb = c2 as TextBox;
						if (tb != null)
						{
							string name = tb.Tag as string;
							if (null != name)
							{
								// Call get texture.
								tb.Text = GUIButton.Get_Texture(name);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs on every keystroke, so a name typed as "a.tga" reaches Set_Texture once for each
		/// partial string. The comparison skips the call when the text already matches, as it does
		/// after a refresh.
		/// </summary>
		private void TextureName_TextChanged(object sender, EventArgs e)
		{
			TextBox t = sender as TextBox;
			if (t == null) return;
			if (GUIButton.Get_Texture(t.Tag as string) != t.Text)
			{
				GUIButton.Set_Texture(t.Tag as string, t.Text);
			}
		}

		/// <summary>
		/// CheckedChanged fires on the button being cleared as well as the one being checked, so
		/// each radio handler writes only when its own button is checked.
		/// </summary>
		private void NoResizeButton_CheckedChanged(object sender, EventArgs e)
		{
			if (NoResizeButton.Checked)
			{
				GUIButton.SizeMode = ButtonClass.SizeModeType.SIZE_NO_RESIZE;
			}
		}

		private void SizeWidthButton_CheckedChanged(object sender, EventArgs e)
		{
			if (SizeWidthButton.Checked)
			{
				GUIButton.SizeMode = ButtonClass.SizeModeType.SIZE_TO_WIDTH;
			}
		}

		private void SizeHeightButton_CheckedChanged(object sender, EventArgs e)
		{
			if (SizeHeightButton.Checked)
			{
				GUIButton.SizeMode = ButtonClass.SizeModeType.SIZE_TO_HEIGHT;
			}
		}

		/// <summary>
		/// This is the reverse of the conversion in Set_From_Button: 10.24 pixels / 1024 gives
		/// 0.01.
		/// </summary>
		private void YMargin_ValueChanged(object sender, EventArgs e)
		{
			GUIButton.TextMarginY = (float)YMargin.Value / GUIButton.Get_Scene().NativeHeight;
		}

		private void XMargin_ValueChanged(object sender, EventArgs e)
		{
			GUIButton.TextMarginX = (float)XMargin.Value / GUIButton.Get_Scene().NativeWidth;
		}

		private void ReplaceOverButton_CheckedChanged(object sender, EventArgs e)
		{
			if (ReplaceOverButton.Checked)
			{
				GUIButton.MouseOverAsOverlay = false;
			}
		}

		private void OverlayOverButton_CheckedChanged(object sender, EventArgs e)
		{
			if (OverlayOverButton.Checked)
			{
				GUIButton.MouseOverAsOverlay = true;
			}
		}

		private void ReplaceDownButton_CheckedChanged(object sender, EventArgs e)
		{
			if (ReplaceDownButton.Checked)
			{
				GUIButton.MouseDownAsOverlay = false;
			}
		}

		private void OverlayDownButton_CheckedChanged(object sender, EventArgs e)
		{
			if (OverlayDownButton.Checked)
			{
				GUIButton.MouseDownAsOverlay = true;
			}
		}

		/// <summary>
		/// FromArgb(alpha, color) keeps the red, green and blue and replaces only the alpha. A tint
		/// of (255, 200, 100, 50) with the dial at 128 becomes (128, 200, 100, 50).
		/// </summary>
		private void OpacityDial_ValueChanged(object sender, EventArgs e)
		{
			Color col = Color.FromArgb((int)OpacityDial.Value, GUIButton.Tint);
			GUIButton.Tint = col;
		}

		/// <summary>
		/// Applies the dial's alpha to the tint again when focus leaves the dial.
		/// </summary>
		private void OpacityDial_Leave(object sender, EventArgs e)
		{
			Color col = Color.FromArgb((int)OpacityDial.Value, GUIButton.Tint);
			GUIButton.Tint = col;
		}

		/// <summary>
		/// The picked colour's alpha is replaced by the current tint alpha, so choosing a colour
		/// never changes opacity. The swatch shows the colour as picked.
		/// </summary>
		private void BrowseColorButton_Click(object sender, EventArgs e)
		{
			if (TintPicker.ShowDialog() == DialogResult.OK)
			{
				Color c = Color.FromArgb((int)GUIButton.Tint.A, TintPicker.Color);
				GUIButton.Tint = c;
				BrowseColorButton.BackColor = TintPicker.Color;
			}
		}

		/// <summary>
		/// Copies the checkbox state straight to the button, as ShakeCheck_CheckedChanged does
		/// below.
		/// </summary>
		private void ExpandCheck_CheckedChanged(object sender, EventArgs e)
		{
			GUIButton.ExpandOnHighlight = ExpandCheck.Checked;
		}

		private void ShakeCheck_CheckedChanged(object sender, EventArgs e)
		{
			GUIButton.TextShakeOnHighlight = ShakeCheck.Checked;
		}
	}
}
