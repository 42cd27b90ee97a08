/*
 * A dialog for picking a rectangular region of a texture, in coordinates scaled from 0 to 1. The
 * constructor loads the texture through PEUtil. Four spinners hold U, V, DU and DV: clicking the
 * texture panel snaps them to a cell of the chosen grid, and Paint draws the stretched image, the
 * grid lines and a yellow rectangle for the current region. When Slotted is true, a list of
 * TexCoord slots is shown: selecting a slot loads it into the spinners, and editing a spinner
 * writes back into that slot and reformats its list entry. The spinner handlers index SlotList at
 * CurrentSlot whenever Slotted is true, so that index must exist in the list before any value
 * changes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace ParticleEditor {
	/// <summary>
	/// Summary description for TextureUVPickerDialog.
	/// </summary>
	public class TextureUVPickerDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox TextureCoordinatesGroupBox;
		private System.Windows.Forms.GroupBox SlotsGroupBox;
		private System.Windows.Forms.ListBox SlotsListBox;
		private System.Windows.Forms.Button AddSlotButton;
		private System.Windows.Forms.Button DeleteSlotButton;

		private PEUtilClass PEUtil;

	
		private System.Windows.Forms.Panel ControlPanel;
		private System.Windows.Forms.Label TextureNameLabel;
		private System.Windows.Forms.Label TextureNameTextBox;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button CancelButton;
		private System.Windows.Forms.NumericUpDown XNumericUpDown;
		private System.Windows.Forms.NumericUpDown YNumericUpDown;
		private System.Windows.Forms.NumericUpDown HeightNumericUpDown;
		private System.Windows.Forms.NumericUpDown WidthNumericUpDown;
		private System.Windows.Forms.Label XLabel;
		private System.Windows.Forms.Label YLabel;

		private System.Windows.Forms.Label HeightLabel;
		private System.Windows.Forms.Label WidthLabel;
		/// <summary>
		/// The selected index n of this box gives 2^n cells per side, so "No Grid" at index 0 means
		/// one cell covering the whole texture.
		/// </summary>
		private System.Windows.Forms.ComboBox GridSizeComboBox;
		private System.Windows.Forms.Panel TexturePanel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Does not call InitializeComponent, so no controls exist on an instance built through
		/// this constructor.
		/// </summary>
		protected TextureUVPickerDialog()
		{
		}

		public TextureUVPickerDialog(string executabe_directory, string texture_file_name, PEUtilClass pe_util)
			{
			InitializeComponent();
			// The designer sets only Text to "Grid 8x8", so this finds that item and sets
			// SelectedIndex to 3; Paint, the click handler and adding a slot rely on that index (1
			// << 3 = 8 cells).
			GridSizeComboBox.SelectedIndex = GridSizeComboBox.FindStringExact(GridSizeComboBox.Text);

			ExecutableDirectory = executabe_directory;

			PEUtil = pe_util;

			if (texture_file_name != null) 
				{
				CurrentImage = PEUtil.Load_Texture(texture_file_name);
				}

			// If no name was given or loading produced no image, the master particle texture is
			// loaded from a path relative to the executable directory, and the name label keeps
			// its designer text.
			if (CurrentImage != null)
				{
				TextureNameTextBox.Text = Path.GetFileName(texture_file_name);
				}
			else
				{
				string particle_str = ExecutableDirectory + @"\..\Art\Textures\Game\p_particle_master.tga";
				CurrentImage = PEUtil.Load_Texture(particle_str);
				}	


			// Slots returns this same list, so callers add TexCoord objects to it directly and
			// then call Update_Slots.
			SlotList = new ArrayList();

			}

		//Default U/V/DU/DV get used instead of slots
		public float U 
			{
			get { return (float)Convert.ToDouble(XNumericUpDown.Value); }
			set 
				{
				// The spinners allow 0 to 1 with three decimals and step by 0.0625, and
				// NumericUpDown throws on values outside that range. Setting a value raises
				// ValueChanged, so in slotted mode it is also written into the current slot.
				XNumericUpDown.Value = Convert.ToDecimal(value);
				}
			}

		public float V 
			{
			get { return (float)Convert.ToDouble(YNumericUpDown.Value); }
			set 
				{
				YNumericUpDown.Value = Convert.ToDecimal(value);
				}
			}

		public float DU 
			{
			get { return (float)Convert.ToDouble(WidthNumericUpDown.Value); }
			set 
				{
				WidthNumericUpDown.Value = Convert.ToDecimal(value);
				}
			}

		public float DV 
			{
			get { return (float)Convert.ToDouble(HeightNumericUpDown.Value); }
			set 
				{
				HeightNumericUpDown.Value = Convert.ToDecimal(value);
				}
			}

		public bool Slotted
			{
			get { return SlottedUVs; }
			set 
			   { 
			   // Showing the slots again leaves the coordinates box where a previous hide moved
			   // it.
			   if (value)
				  {
				  SlotsGroupBox.Show();
				  }
			   else
				  {
				  SlotsGroupBox.Hide();
				  Point new_location;
				  new_location = new Point();
				  // Centres the coordinates box in the panel, e.g. (380 - 197) / 2 = 91 for a
				  // 380-wide client area.
				  new_location.X = (ControlPanel.ClientRectangle.Width - 
					 TextureCoordinatesGroupBox.Size.Width) / 2;
				  new_location.Y = (ControlPanel.ClientRectangle.Height - 
					 TextureCoordinatesGroupBox.Size.Height) / 2;
				  TextureCoordinatesGroupBox.Location = new_location;
				  }
			   SlottedUVs = value;
			   }
			}

		public ArrayList Slots
			{
			get { return SlotList; }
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ControlPanel = new System.Windows.Forms.Panel();
			this.SlotsGroupBox = new System.Windows.Forms.GroupBox();
			this.SlotsListBox = new System.Windows.Forms.ListBox();
			this.AddSlotButton = new System.Windows.Forms.Button();
			this.DeleteSlotButton = new System.Windows.Forms.Button();
			this.TextureCoordinatesGroupBox = new System.Windows.Forms.GroupBox();
			this.XNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.HeightLabel = new System.Windows.Forms.Label();
			this.YNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.WidthLabel = new System.Windows.Forms.Label();
			this.WidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.YLabel = new System.Windows.Forms.Label();
			this.HeightNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.XLabel = new System.Windows.Forms.Label();
			this.GridSizeComboBox = new System.Windows.Forms.ComboBox();
			this.CancelButton = new System.Windows.Forms.Button();
			this.OKButton = new System.Windows.Forms.Button();
			this.TextureNameTextBox = new System.Windows.Forms.Label();
			this.TextureNameLabel = new System.Windows.Forms.Label();
			this.TexturePanel = new System.Windows.Forms.Panel();
			this.ControlPanel.SuspendLayout();
			this.SlotsGroupBox.SuspendLayout();
			this.TextureCoordinatesGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.XNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.YNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.WidthNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.HeightNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// ControlPanel
			// 
			this.ControlPanel.AutoScroll = true;
			this.ControlPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ControlPanel.Controls.Add(this.SlotsGroupBox);
			this.ControlPanel.Controls.Add(this.TextureCoordinatesGroupBox);
			this.ControlPanel.Controls.Add(this.GridSizeComboBox);
			this.ControlPanel.Controls.Add(this.CancelButton);
			this.ControlPanel.Controls.Add(this.OKButton);
			this.ControlPanel.Controls.Add(this.TextureNameTextBox);
			this.ControlPanel.Controls.Add(this.TextureNameLabel);
			this.ControlPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ControlPanel.Location = new System.Drawing.Point(0, 317);
			this.ControlPanel.Name = "ControlPanel";
			this.ControlPanel.Size = new System.Drawing.Size(380, 217);
			this.ControlPanel.TabIndex = 1;
			// 
			// SlotsGroupBox
			// 
			this.SlotsGroupBox.Controls.Add(this.SlotsListBox);
			this.SlotsGroupBox.Controls.Add(this.AddSlotButton);
			this.SlotsGroupBox.Controls.Add(this.DeleteSlotButton);
			this.SlotsGroupBox.Location = new System.Drawing.Point(11, 44);
			this.SlotsGroupBox.Name = "SlotsGroupBox";
			this.SlotsGroupBox.Size = new System.Drawing.Size(153, 160);
			this.SlotsGroupBox.TabIndex = 16;
			this.SlotsGroupBox.TabStop = false;
			this.SlotsGroupBox.Text = "Slots";
			this.SlotsGroupBox.Visible = false;
			// 
			// SlotsListBox
			// 
			this.SlotsListBox.FormattingEnabled = true;
			this.SlotsListBox.Location = new System.Drawing.Point(6, 24);
			this.SlotsListBox.Name = "SlotsListBox";
			this.SlotsListBox.Size = new System.Drawing.Size(141, 95);
			this.SlotsListBox.TabIndex = 2;
			this.SlotsListBox.SelectedIndexChanged += new System.EventHandler(this.SlotsListBox_SelectedIndexChanged);
			// 
			// AddSlotButton
			// 
			this.AddSlotButton.Location = new System.Drawing.Point(6, 133);
			this.AddSlotButton.Name = "AddSlotButton";
			this.AddSlotButton.Size = new System.Drawing.Size(46, 21);
			this.AddSlotButton.TabIndex = 1;
			this.AddSlotButton.Text = "Add";
			this.AddSlotButton.UseVisualStyleBackColor = true;
			this.AddSlotButton.Click += new System.EventHandler(this.AddSlotButton_Click);
			// 
			// DeleteSlotButton
			// 
			this.DeleteSlotButton.Location = new System.Drawing.Point(101, 133);
			this.DeleteSlotButton.Name = "DeleteSlotButton";
			this.DeleteSlotButton.Size = new System.Drawing.Size(46, 21);
			this.DeleteSlotButton.TabIndex = 0;
			this.DeleteSlotButton.Text = "Delete";
			this.DeleteSlotButton.UseVisualStyleBackColor = true;
			this.DeleteSlotButton.Click += new System.EventHandler(this.DeleteSlotButton_Click);
			// 
			// TextureCoordinatesGroupBox
			// 
			this.TextureCoordinatesGroupBox.Controls.Add(this.XNumericUpDown);
			this.TextureCoordinatesGroupBox.Controls.Add(this.HeightLabel);
			this.TextureCoordinatesGroupBox.Controls.Add(this.YNumericUpDown);
			this.TextureCoordinatesGroupBox.Controls.Add(this.WidthLabel);
			this.TextureCoordinatesGroupBox.Controls.Add(this.WidthNumericUpDown);
			this.TextureCoordinatesGroupBox.Controls.Add(this.YLabel);
			this.TextureCoordinatesGroupBox.Controls.Add(this.HeightNumericUpDown);
			this.TextureCoordinatesGroupBox.Controls.Add(this.XLabel);
			this.TextureCoordinatesGroupBox.Location = new System.Drawing.Point(170, 44);
			this.TextureCoordinatesGroupBox.Name = "TextureCoordinatesGroupBox";
			this.TextureCoordinatesGroupBox.Size = new System.Drawing.Size(197, 71);
			this.TextureCoordinatesGroupBox.TabIndex = 15;
			this.TextureCoordinatesGroupBox.TabStop = false;
			this.TextureCoordinatesGroupBox.Text = "Texture Coordinates";
			// 
			// XNumericUpDown
			// 
			this.XNumericUpDown.DecimalPlaces = 3;
			this.XNumericUpDown.Increment = new decimal(new int[] {
            625,
            0,
            0,
            262144});
			this.XNumericUpDown.Location = new System.Drawing.Point(25, 17);
			this.XNumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.XNumericUpDown.Name = "XNumericUpDown";
			this.XNumericUpDown.Size = new System.Drawing.Size(58, 20);
			this.XNumericUpDown.TabIndex = 6;
			this.XNumericUpDown.ValueChanged += new System.EventHandler(this.XNumericUpDown_Changed);
			// 
			// HeightLabel
			// 
			this.HeightLabel.Location = new System.Drawing.Point(88, 44);
			this.HeightLabel.Name = "HeightLabel";
			this.HeightLabel.Size = new System.Drawing.Size(39, 16);
			this.HeightLabel.TabIndex = 13;
			this.HeightLabel.Text = "Height";
			this.HeightLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// YNumericUpDown
			// 
			this.YNumericUpDown.DecimalPlaces = 3;
			this.YNumericUpDown.Increment = new decimal(new int[] {
            625,
            0,
            0,
            262144});
			this.YNumericUpDown.Location = new System.Drawing.Point(24, 44);
			this.YNumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.YNumericUpDown.Name = "YNumericUpDown";
			this.YNumericUpDown.Size = new System.Drawing.Size(58, 20);
			this.YNumericUpDown.TabIndex = 7;
			this.YNumericUpDown.ValueChanged += new System.EventHandler(this.YNumericUpDown_Changed);
			// 
			// WidthLabel
			// 
			this.WidthLabel.Location = new System.Drawing.Point(91, 17);
			this.WidthLabel.Name = "WidthLabel";
			this.WidthLabel.Size = new System.Drawing.Size(35, 16);
			this.WidthLabel.TabIndex = 12;
			this.WidthLabel.Text = "Width";
			this.WidthLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// WidthNumericUpDown
			// 
			this.WidthNumericUpDown.DecimalPlaces = 3;
			this.WidthNumericUpDown.Increment = new decimal(new int[] {
            625,
            0,
            0,
            262144});
			this.WidthNumericUpDown.Location = new System.Drawing.Point(130, 17);
			this.WidthNumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.WidthNumericUpDown.Name = "WidthNumericUpDown";
			this.WidthNumericUpDown.Size = new System.Drawing.Size(58, 20);
			this.WidthNumericUpDown.TabIndex = 8;
			this.WidthNumericUpDown.ValueChanged += new System.EventHandler(this.WidthNumericUpDown_Changed);
			// 
			// YLabel
			// 
			this.YLabel.Location = new System.Drawing.Point(8, 44);
			this.YLabel.Name = "YLabel";
			this.YLabel.Size = new System.Drawing.Size(11, 16);
			this.YLabel.TabIndex = 11;
			this.YLabel.Text = "Y";
			this.YLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// HeightNumericUpDown
			// 
			this.HeightNumericUpDown.DecimalPlaces = 3;
			this.HeightNumericUpDown.Increment = new decimal(new int[] {
            625,
            0,
            0,
            262144});
			this.HeightNumericUpDown.Location = new System.Drawing.Point(130, 44);
			this.HeightNumericUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.HeightNumericUpDown.Name = "HeightNumericUpDown";
			this.HeightNumericUpDown.Size = new System.Drawing.Size(58, 20);
			this.HeightNumericUpDown.TabIndex = 9;
			this.HeightNumericUpDown.ValueChanged += new System.EventHandler(this.HeightNumericUpDown_Changed);
			// 
			// XLabel
			// 
			this.XLabel.Location = new System.Drawing.Point(5, 17);
			this.XLabel.Name = "XLabel";
			this.XLabel.Size = new System.Drawing.Size(14, 16);
			this.XLabel.TabIndex = 10;
			this.XLabel.Text = "X";
			this.XLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// GridSizeComboBox
			// 
			this.GridSizeComboBox.Items.AddRange(new object[] {
            "No Grid",
            "Grid 2x2",
            "Grid 4x4",
            "Grid 8x8",
            "Grid 16x16"});
			this.GridSizeComboBox.Location = new System.Drawing.Point(248, 17);
			this.GridSizeComboBox.Name = "GridSizeComboBox";
			this.GridSizeComboBox.Size = new System.Drawing.Size(119, 21);
			this.GridSizeComboBox.TabIndex = 14;
			this.GridSizeComboBox.Text = "Grid 8x8";
			this.GridSizeComboBox.SelectedIndexChanged += new System.EventHandler(this.GridSizeComboBox_SelectedIndexChanged);
			// 
			// CancelButton
			// 
			this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton.Location = new System.Drawing.Point(292, 181);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.Size = new System.Drawing.Size(75, 23);
			this.CancelButton.TabIndex = 4;
			this.CancelButton.Text = "Cancel";
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(209, 181);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 3;
			this.OKButton.Text = "OK";
			// 
			// TextureNameTextBox
			// 
			this.TextureNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TextureNameTextBox.Location = new System.Drawing.Point(67, 18);
			this.TextureNameTextBox.Name = "TextureNameTextBox";
			this.TextureNameTextBox.Size = new System.Drawing.Size(175, 20);
			this.TextureNameTextBox.TabIndex = 2;
			this.TextureNameTextBox.Text = "p_particle_master.tga";
			this.TextureNameTextBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TextureNameLabel
			// 
			this.TextureNameLabel.Location = new System.Drawing.Point(8, 20);
			this.TextureNameLabel.Name = "TextureNameLabel";
			this.TextureNameLabel.Size = new System.Drawing.Size(52, 16);
			this.TextureNameLabel.TabIndex = 1;
			this.TextureNameLabel.Text = "Texture:";
			this.TextureNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TexturePanel
			// 
			this.TexturePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TexturePanel.Location = new System.Drawing.Point(0, 0);
			this.TexturePanel.Name = "TexturePanel";
			this.TexturePanel.Size = new System.Drawing.Size(380, 317);
			this.TexturePanel.TabIndex = 2;
			this.TexturePanel.Click += new System.EventHandler(this.TexturePanel_Click);
			this.TexturePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.TexturePanel_Paint);
			// 
			// TextureUVPickerDialog
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(380, 534);
			this.Controls.Add(this.TexturePanel);
			this.Controls.Add(this.ControlPanel);
			this.Name = "TextureUVPickerDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Texture UV Picker";
			this.ControlPanel.ResumeLayout(false);
			this.SlotsGroupBox.ResumeLayout(false);
			this.TextureCoordinatesGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.XNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.YNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.WidthNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.HeightNumericUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Draws through CreateGraphics, which it disposes at the end, rather than through the
		/// Graphics in the event arguments.
		/// </summary>
		private void TexturePanel_Paint(object sender, PaintEventArgs e)
			{
			Panel panel_in = (Panel)sender;
			Graphics panel_with_image;
			Pen line_pen = new Pen(Color.Gray, 1);

			panel_with_image = panel_in.CreateGraphics();
			panel_with_image.FillRectangle(Brushes.Black, 0, 0, panel_in.Width, panel_in.Height);
			if (CurrentImage != null)
				{
				Rectangle panel_bounds = new Rectangle(0, 0, panel_in.Width, panel_in.Height);
				panel_with_image.DrawImage(CurrentImage, panel_bounds);
				}
			
			if (GridSizeComboBox.SelectedIndex > 0)
				{
				int grid;
				float u;
				float v;

				// With index 3 the grid is 8, and on a 380x317 panel the cells are 47.5 by 39.625
				// pixels. Lines fall at each multiple k*u for k from 1 to grid, truncated (47, 95,
				// 142, ...), so the last line lies on the far edge.
				grid = 1 << GridSizeComboBox.SelectedIndex;
				v = (float)grid;

				u = (float)((float)panel_in.Width / v);
				v = (float)((float)panel_in.Height / (float)grid);

				float cur_col;
				int grid_line;
				int i;

				cur_col = u;
				for (i = 0; i < grid; i++)
					{
					grid_line = (int)((double)cur_col);
					Point start = new Point(grid_line, panel_in.Height);
					Point end = new Point(grid_line, 0);
					panel_with_image.DrawLine(line_pen, end, start);

					cur_col += u;
					}

				float cur_row;
				int grid_row;

				cur_row = v;
				for (i = 0; i < grid; i++)
					{
					grid_row = (int)((double)cur_row);
					Point start = new Point(panel_in.Width, grid_row);
					Point end = new Point(0, grid_row);
					panel_with_image.DrawLine(line_pen, end, start);

					cur_row += v;
					}
				
				}

			float width;
			float height;
			
			width = panel_in.Width;
			height = panel_in.Height;

			int u_int;
			int v_int;
			int du_int;
			int dv_int;

			// Converts the region to panel pixels, e.g. U 0.25 on a 380-wide panel gives x 95.
			u_int = (int)((double)U * (double)width);
			v_int = (int)((double)V * (double)height);
			du_int = (int)((double)DU * (double)width);
			dv_int = (int)((double)DV * (double)height);


			// Inset by one pixel at the top left and shrunk by one, so the outline ends at u+du
			// but does not cover the grid line at its starting edge.
			panel_with_image.DrawRectangle(Pens.Yellow, u_int 
				+ 1, v_int + 1, du_int - 1, dv_int - 1);
		
			panel_with_image.Dispose();
			}//TexturePanel_Paint

		private void GridSizeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
			{
			TexturePanel.Invalidate();
			}

		/// <summary>
		/// A plain EventArgs carries no position, so the cursor is read from Control.MousePosition
		/// and converted to panel coordinates.
		/// </summary>
		private void TexturePanel_Click(object sender, System.EventArgs e)
			{
			Panel panel_in = (Panel)sender;

			int grid;
			grid = 1 << GridSizeComboBox.SelectedIndex;
			
			int grid_col;
			int grid_row;

			float u, v;
			float real_u, real_v;

			int width, height;

			u = (float)grid;
			v = u;
			u = (float)((float)panel_in.Width / (float)u);
			v = (float)((float)panel_in.Height / (float)v);

			Point mouse_pos;
			mouse_pos = Control.MousePosition;
			Point mouse_pos_panel = panel_in.PointToClient(mouse_pos);
			
			grid_col = (int)((float)((float)mouse_pos_panel.X / u));
			grid_row = (int)((float)((float)mouse_pos_panel.Y / v));

			if (CurrentImage == null)
				{
				return;
				}

			// Cell sizes use integer division on the texture pixels, so regions snap to whole
			// texels. Example: a 256-wide image on an 8 grid gives 32; a click at x 100 on a 380
			// panel is column 2 (100 / 47.5 = 2.1), so U = 64/256 = 0.25 and DU = 0.125.
			width = (CurrentImage.Width / grid);
			height = (CurrentImage.Height / grid);

			real_u = (float)CurrentImage.Width;
			real_v = (float)CurrentImage.Height;

			// Each assignment raises that spinner's ValueChanged, so in slotted mode the current
			// slot is updated once per property.
			U = (float)((float)(width * grid_col) / real_u);
			V = (float)((float)(height * grid_row) / real_v);

			DU = (float)((float)width / real_u);
			DV = (float)((float)height / real_v);

			TexturePanel.Invalidate();
			}//TexturePanel_Click

		public void Update_Slots(int sel_index)
			{
			// Removing a freshly made delegate works because delegates compare equal by target and
			// method. The handler stays detached while the list is rebuilt, and is reattached
			// before SelectedIndex is set so that selecting the slot loads it into the spinners.
			SlotsListBox.SelectedIndexChanged -= new System.EventHandler(SlotsListBox_SelectedIndexChanged);
			SlotsListBox.Items.Clear();
			TexCoord slot;
			int count;
			
			for (count = 0; count < Slots.Count; count++)
				{
				slot = (TexCoord)Slots[count];
				SlotsListBox.Items.Add(string.Format("{0}: x{1:0.00} y{2:0.00} w{3:0.00} h{4:0.00}", count + 1, slot.u, slot.v, slot.du, slot.dv));
				}

			SlotsListBox.SelectedIndexChanged += new System.EventHandler(SlotsListBox_SelectedIndexChanged);
			SlotsListBox.SelectedIndex = sel_index;

			// At least one slot stays, because deleting is disabled at one slot or fewer.
			if (Slots.Count <= 1)
				{
				DeleteSlotButton.Enabled = false;
				}
			else
				{
				DeleteSlotButton.Enabled = true;
				}
			}//Update_Slots

		/// <summary>
		/// Rewrites only the text of the current slot's entry, in the same format as Update_Slots,
		/// with the selection handler detached while it does so.
		/// </summary>
		public void Update_Item()
			{
			SlotsListBox.SelectedIndexChanged -= new System.EventHandler(SlotsListBox_SelectedIndexChanged);
			TexCoord slot;
			
			slot = (TexCoord)Slots[CurrentSlot];
			SlotsListBox.Items[CurrentSlot] = string.Format("{0}: x{1:0.00} y{2:0.00} w{3:0.00} h{4:0.00}", CurrentSlot + 1, slot.u, slot.v, slot.du, slot.dv);
			SlotsListBox.Invalidate();
			SlotsListBox.SelectedIndexChanged += new System.EventHandler(SlotsListBox_SelectedIndexChanged);
			}//Update_Item

		private void XNumericUpDown_Changed(object sender, System.EventArgs e)
			{
			TexCoord slot;
			if (Slotted)
				{
				float data;

				data = (float)Convert.ToDouble(XNumericUpDown.Value);
				// TexCoord is a class, so the cast gives the stored object itself and the
				// assignment updates the list in place.
				slot = (TexCoord)SlotList[CurrentSlot];
				slot.u = data;
				Update_Item();
				}
			TexturePanel.Invalidate();
			}//XNumericUpDown_Changed

		private void YNumericUpDown_Changed(object sender, System.EventArgs e)
			{
			TexCoord slot;
			if (Slotted)
				{
				float data;

				data = (float)Convert.ToDouble(YNumericUpDown.Value);
				slot = (TexCoord)SlotList[CurrentSlot];
				slot.v = data;
				Update_Item();
				}

			TexturePanel.Invalidate();
			}//YNumericUpDown_Changed

		private void WidthNumericUpDown_Changed(object sender, System.EventArgs e)
			{
			TexCoord slot;
			if (Slotted)
				{
				float data;

				data = (float)Convert.ToDouble(WidthNumericUpDown.Value);
				slot = (TexCoord)SlotList[CurrentSlot];
				slot.du = data;
				Update_Item();
				}
			TexturePanel.Invalidate();
			}//WidthNumericUpDown_Changed

		private void HeightNumericUpDown_Changed(object sender, System.EventArgs e)
			{
			TexCoord slot;
			if (Slotted)
				{
				float data;

				data = (float)Convert.ToDouble(HeightNumericUpDown.Value);
				slot = (TexCoord)SlotList[CurrentSlot];
				slot.dv = data;
				Update_Item();
				}
			TexturePanel.Invalidate();
			}//HeightNumericUpDown_Changed

		private void SlotsListBox_SelectedIndexChanged(object sender, System.EventArgs e)
			{
			// The spinner handlers are detached so that loading the four values does not write
			// each one back into the slot and reformat its entry four times.
			XNumericUpDown.ValueChanged -= new System.EventHandler(XNumericUpDown_Changed);
			YNumericUpDown.ValueChanged -= new System.EventHandler(YNumericUpDown_Changed);
			WidthNumericUpDown.ValueChanged -= new System.EventHandler(WidthNumericUpDown_Changed);
			HeightNumericUpDown.ValueChanged -= new System.EventHandler(HeightNumericUpDown_Changed);
			TexCoord slot;

			int index = SlotsListBox.SelectedIndex;
			CurrentSlot = index;
			slot = (TexCoord)SlotList[index];

			XNumericUpDown.Value = Convert.ToDecimal(slot.u);
			YNumericUpDown.Value = Convert.ToDecimal(slot.v);
			WidthNumericUpDown.Value = Convert.ToDecimal(slot.du);
			HeightNumericUpDown.Value = Convert.ToDecimal(slot.dv);

			XNumericUpDown.ValueChanged += new System.EventHandler(XNumericUpDown_Changed);
			YNumericUpDown.ValueChanged += new System.EventHandler(YNumericUpDown_Changed);
			WidthNumericUpDown.ValueChanged += new System.EventHandler(WidthNumericUpDown_Changed);
			HeightNumericUpDown.ValueChanged += new System.EventHandler(HeightNumericUpDown_Changed);
			TexturePanel.Invalidate();
			}//SlotsListBox_SelectedIndexChanged

		private void AddSlotButton_Click(object sender, System.EventArgs e)
			{
			TexCoord slot = new TexCoord();
			slot.u = 0;
			slot.v = 0;
			// A new slot starts at the origin and is one grid cell in size, e.g. 1/8 = 0.125 at
			// index 3, or the whole texture with "No Grid".
			slot.du = (float)(1d / (float)(1 << GridSizeComboBox.SelectedIndex));
			slot.dv = (float)(1d / (float)(1 << GridSizeComboBox.SelectedIndex));
			
			Slots.Add(slot);
			Update_Slots(Slots.Count - 1);
			}

		private void DeleteSlotButton_Click(object sender, System.EventArgs e)
			{
			Slots.RemoveAt(CurrentSlot);
			// Deleting the last entry moves the selection to the new last one, e.g. with 3 slots,
			// deleting index 2 leaves CurrentSlot at 1.
			if (CurrentSlot >= Slots.Count)
				{
				CurrentSlot = Slots.Count - 1;
				}
			Update_Slots(CurrentSlot);
			}
		
		/// <summary>
		/// A region in 0-to-1 texture coordinates: origin u,v and size du,dv. Instances in Slots
		/// are changed in place by the spinner handlers.
		/// </summary>
		public class TexCoord
			{
			public float u;
			public float v;
			public float du;
			public float dv;
			}//TexCoord

		private string ExecutableDirectory;
		private Image CurrentImage;

		private bool SlottedUVs;
		private ArrayList SlotList;
		/// <summary>
		/// The index of the slot the spinners edit. It is set by the list selection handler and
		/// adjusted after a delete.
		/// </summary>
		private int CurrentSlot;

		
		}
		}
