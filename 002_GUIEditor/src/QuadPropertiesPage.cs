/*
 * A side panel that shows one GUI quad's settings and turns edits in its controls back into
 * changes on that quad. Set_From_Quad stores the quad and loads its colors, alpha, texture, flags,
 * render mode and rotation into the controls. It must run before the page paints or any handler
 * fires, since they all read the stored quad. Most handlers send a SetGUIPropertyCommand, holding
 * the new value and a property name, through the editor window's Perform_Command. Texture and
 * autosize changes write the quad directly and then refresh the selection highlights, and every
 * repaint reloads the controls from the quad.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenvoTia;
using ZenvoTia.GUI;
using ZenvoTia.PGRender;

namespace GUIEditor
{
	/// <summary>
	/// Summary description for QuadPropertiesPage.
	/// </summary>
	public class QuadPropertiesPage : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.OpenFileDialog TexturePicker;
		private System.Windows.Forms.Label TextureLabel;
		private System.Windows.Forms.TextBox TextureName;
		private System.Windows.Forms.Button BrowseTextures;
		private System.Windows.Forms.Button AutosizeButton;
		private QuadColorControl VertexColors;
		private CheckBox MouseCollisionCheck;
		private CheckBox MouseEventSourceCheck;
        
        /// <summary>
        /// The quad being edited; it is null until Set_From_Quad is called.
        /// </summary>
        private ZenvoTia.GUI.QuadClass Quad;
        private System.Windows.Forms.ComboBox RenderModeCombo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox UseAlphaCollisionCheck;
        private System.Windows.Forms.ToolTip QuadToolTip;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown RotationDial;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor.  Fills the render mode list with all available render modes.
		/// </summary>
        public QuadPropertiesPage()
		{
            InitializeComponent();

            // Every RenderModeType value is added as a boxed enum in declaration order.
            // BeginUpdate and EndUpdate make the list redraw once. SelectedItem can later be set
            // straight to a quad's RenderMode, which matches by value.
            RenderModeCombo.BeginUpdate();
            Type enumType = typeof(RenderModeType);
            Array enums = Enum.GetValues(enumType);

            foreach (RenderModeType renderMode in enums)
            {
                RenderModeCombo.Items.Add(renderMode);
            }
            RenderModeCombo.EndUpdate();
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
			base.Dispose(disposing);
		}

		#region Designer-generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.TextureLabel = new System.Windows.Forms.Label();
			this.TexturePicker = new System.Windows.Forms.OpenFileDialog();
			this.TextureName = new System.Windows.Forms.TextBox();
			this.BrowseTextures = new System.Windows.Forms.Button();
			this.AutosizeButton = new System.Windows.Forms.Button();
			this.MouseCollisionCheck = new System.Windows.Forms.CheckBox();
			this.MouseEventSourceCheck = new System.Windows.Forms.CheckBox();
			this.RenderModeCombo = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.UseAlphaCollisionCheck = new System.Windows.Forms.CheckBox();
			this.QuadToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.RotationDial = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.VertexColors = new GUIEditor.QuadColorControl();
			((System.ComponentModel.ISupportInitialize)(this.RotationDial)).BeginInit();
			this.SuspendLayout();
			// 
			// TextureLabel
			// 
			this.TextureLabel.AutoSize = true;
			this.TextureLabel.Location = new System.Drawing.Point(16, 144);
			this.TextureLabel.Name = "TextureLabel";
			this.TextureLabel.Size = new System.Drawing.Size(43, 13);
			this.TextureLabel.TabIndex = 2;
			this.TextureLabel.Text = "Texture";
			// 
			// TexturePicker
			// 
			this.TexturePicker.DefaultExt = "tga";
			this.TexturePicker.Filter = "TGA image files|*.tga";
			this.TexturePicker.InitialDirectory = "..\\Art\\Textures\\Interface";
			this.TexturePicker.RestoreDirectory = true;
			// 
			// TextureName
			// 
			this.TextureName.Location = new System.Drawing.Point(16, 160);
			this.TextureName.Name = "TextureName";
			this.TextureName.Size = new System.Drawing.Size(168, 20);
			this.TextureName.TabIndex = 6;
			this.QuadToolTip.SetToolTip(this.TextureName, "Set the texture for this quad.  Omit the path and extension.");
			this.TextureName.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// BrowseTextures
			// 
			this.BrowseTextures.Location = new System.Drawing.Point(16, 184);
			this.BrowseTextures.Name = "BrowseTextures";
			this.BrowseTextures.Size = new System.Drawing.Size(72, 24);
			this.BrowseTextures.TabIndex = 7;
			this.BrowseTextures.Text = "Browse...";
			this.QuadToolTip.SetToolTip(this.BrowseTextures, "Browse files to set the texture for this quad.");
			this.BrowseTextures.Click += new System.EventHandler(this.BrowseTextures_Click);
			// 
			// AutosizeButton
			// 
			this.AutosizeButton.Location = new System.Drawing.Point(112, 184);
			this.AutosizeButton.Name = "AutosizeButton";
			this.AutosizeButton.Size = new System.Drawing.Size(72, 24);
			this.AutosizeButton.TabIndex = 8;
			this.AutosizeButton.Text = "Autosize";
			this.QuadToolTip.SetToolTip(this.AutosizeButton, "Force the quad to match the size of its assigned texture.");
			this.AutosizeButton.Click += new System.EventHandler(this.AutosizeButton_Click);
			// 
			// MouseCollisionCheck
			// 
			this.MouseCollisionCheck.Location = new System.Drawing.Point(16, 296);
			this.MouseCollisionCheck.Name = "MouseCollisionCheck";
			this.MouseCollisionCheck.Size = new System.Drawing.Size(168, 16);
			this.MouseCollisionCheck.TabIndex = 10;
			this.MouseCollisionCheck.Text = "Mouse collision";
			this.QuadToolTip.SetToolTip(this.MouseCollisionCheck, "Set whether this quad detects when the mouse cursor is over it.");
			this.MouseCollisionCheck.CheckedChanged += new System.EventHandler(this.MouseCollisionCheck_CheckedChanged);
			// 
			// MouseEventSourceCheck
			// 
			this.MouseEventSourceCheck.Location = new System.Drawing.Point(16, 336);
			this.MouseEventSourceCheck.Name = "MouseEventSourceCheck";
			this.MouseEventSourceCheck.Size = new System.Drawing.Size(168, 16);
			this.MouseEventSourceCheck.TabIndex = 11;
			this.MouseEventSourceCheck.Text = "Mouse event source";
			this.QuadToolTip.SetToolTip(this.MouseEventSourceCheck, "Set whether the quad reports mouse events on itself (checked) or on its parent.");
			this.MouseEventSourceCheck.CheckedChanged += new System.EventHandler(this.MouseEventSourceCheck_CheckedChanged);
			// 
			// RenderModeCombo
			// 
			this.RenderModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.RenderModeCombo.Location = new System.Drawing.Point(16, 232);
			this.RenderModeCombo.Name = "RenderModeCombo";
			this.RenderModeCombo.Size = new System.Drawing.Size(168, 21);
			this.RenderModeCombo.TabIndex = 12;
			this.QuadToolTip.SetToolTip(this.RenderModeCombo, "Set the blend mode for this quad.");
			this.RenderModeCombo.SelectedIndexChanged += new System.EventHandler(this.RenderModeCombo_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 216);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(71, 13);
			this.label1.TabIndex = 13;
			this.label1.Text = "Render mode";
			// 
			// UseAlphaCollisionCheck
			// 
			this.UseAlphaCollisionCheck.Location = new System.Drawing.Point(32, 312);
			this.UseAlphaCollisionCheck.Name = "UseAlphaCollisionCheck";
			this.UseAlphaCollisionCheck.Size = new System.Drawing.Size(144, 16);
			this.UseAlphaCollisionCheck.TabIndex = 14;
			this.UseAlphaCollisionCheck.Text = "Use alpha channel";
			this.QuadToolTip.SetToolTip(this.UseAlphaCollisionCheck, "Set whether to restrict the collision surface of the quad to regions where the te" +
					"xture has non-zero alpha.");
			this.UseAlphaCollisionCheck.CheckedChanged += new System.EventHandler(this.UseAlphaCollisionCheck_CheckedChanged);
			// 
			// QuadToolTip
			// 
			this.QuadToolTip.AutoPopDelay = 10000;
			this.QuadToolTip.InitialDelay = 500;
			this.QuadToolTip.ReshowDelay = 100;
			// 
			// RotationDial
			// 
			this.RotationDial.Location = new System.Drawing.Point(72, 264);
			this.RotationDial.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
			this.RotationDial.Name = "RotationDial";
			this.RotationDial.Size = new System.Drawing.Size(64, 20);
			this.RotationDial.TabIndex = 15;
			this.QuadToolTip.SetToolTip(this.RotationDial, "Angle through which to rotate the quad when drawing (counterclockwise)");
			this.RotationDial.ValueChanged += new System.EventHandler(this.RotationDial_ValueChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 264);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(47, 13);
			this.label2.TabIndex = 16;
			this.label2.Text = "Rotation";
			// 
			// VertexColors
			// 
			this.VertexColors.Alpha = 255;
			this.VertexColors.BottomLeftColor = System.Drawing.Color.Black;
			this.VertexColors.BottomRightColor = System.Drawing.Color.Black;
			this.VertexColors.Location = new System.Drawing.Point(16, 16);
			this.VertexColors.Name = "VertexColors";
			this.VertexColors.Size = new System.Drawing.Size(160, 104);
			this.VertexColors.TabIndex = 9;
			this.VertexColors.TopLeftColor = System.Drawing.Color.Black;
			this.VertexColors.TopRightColor = System.Drawing.Color.Black;
			this.VertexColors.TopRightColorChanged += new System.EventHandler(this.VertexColors_TopRightColorChanged);
			this.VertexColors.BottomRightColorChanged += new System.EventHandler(this.VertexColors_BottomRightColorChanged);
			this.VertexColors.TopLeftColorChanged += new System.EventHandler(this.VertexColors_TopLeftColorChanged);
			this.VertexColors.BottomLeftColorChanged += new System.EventHandler(this.VertexColors_BottomLeftColorChanged);
			this.VertexColors.AlphaChanged += new System.EventHandler(this.VertexColors_AlphaChanged);
			// 
			// QuadPropertiesPage
			// 
			this.Controls.Add(this.label2);
			this.Controls.Add(this.RotationDial);
			this.Controls.Add(this.UseAlphaCollisionCheck);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.RenderModeCombo);
			this.Controls.Add(this.MouseEventSourceCheck);
			this.Controls.Add(this.MouseCollisionCheck);
			this.Controls.Add(this.VertexColors);
			this.Controls.Add(this.AutosizeButton);
			this.Controls.Add(this.BrowseTextures);
			this.Controls.Add(this.TextureName);
			this.Controls.Add(this.TextureLabel);
			this.Name = "QuadPropertiesPage";
			this.Size = new System.Drawing.Size(192, 360);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.QuadPropertiesPage_Paint);
			((System.ComponentModel.ISupportInitialize)(this.RotationDial)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Sets values in the form controls according to the properties of the current
		/// quad being edited.
		/// </summary>
		/// <param name="quad">
		/// The quad whose properties will be shown here.
		/// </param>
		public void Set_From_Quad(QuadClass quad)
		{
			// The quad is stored before any control is set, because setting a control can raise
			// its change handler, and those handlers act on this field.
			Quad = quad;                    ///< Save a reference to the quad

            this.VertexColors.TopLeftColor = Quad.TopLeftColor;
            this.VertexColors.TopRightColor = Quad.TopRightColor;
            this.VertexColors.BottomLeftColor = Quad.BottomLeftColor;
            this.VertexColors.BottomRightColor = Quad.BottomRightColor;
			// Only the alpha byte of Tint is shown; the alpha handler writes Tint back as white
			// with that alpha.
			this.VertexColors.Alpha = Quad.Tint.A;
            this.TextureName.Text = Quad.Texture;
            this.TexturePicker.FileName = Quad.Texture;
			this.MouseCollisionCheck.Checked = Quad.MouseCollision;
			this.MouseEventSourceCheck.Checked = Quad.MouseEventSource;
            this.RenderModeCombo.SelectedItem = Quad.RenderMode;
            this.UseAlphaCollisionCheck.Checked = Quad.UseAlphaCollision;
            // Alpha-channel collision can be edited only while mouse collision is on; the mouse
            // collision handler keeps the same rule.
            this.UseAlphaCollisionCheck.Enabled = this.MouseCollisionCheck.Checked;
            // NumericUpDown accepts only values in its range of 0 to 360 and throws
            // ArgumentOutOfRangeException otherwise, so a rotation such as 400 or -10 cannot be
            // loaded here.
            this.RotationDial.Value = (decimal)Quad.Rotation;
		}

		private void TextureName_TextChanged(object sender, System.EventArgs e)
		{
			// For example, "Buttons\ok" and "Buttons\ok.png" both become "Buttons\ok.tga", and the
			// quad is only touched when that result differs from its current texture.
			string textureName = System.IO.Path.ChangeExtension(this.TextureName.Text, ".tga");
			if (Quad.Texture != textureName)
			{
				// The box may hold a bare texture name or one that already has an extension, so
				// the extension is set to .tga. Autosize then fits the quad to the new texture,
				// and the highlights are redrawn at the new size.
				Quad.Texture = textureName;
				Quad.Autosize();

				GUIEditorForm appWindow = GUIEditorForm.EditorInstance;
				appWindow.EditorWindow.Refresh_Selection_Highlights();
			}

            // Keeping the picker's FileName equal to the box means the next Browse starts from the
            // texture now typed.
            if (this.TexturePicker.FileName != this.TextureName.Text)
            {
                this.TexturePicker.FileName = this.TextureName.Text;
            }
		}

		private void BrowseTextures_Click(object sender, System.EventArgs e)
		{
			GUIEditorForm appWindow = GUIEditorForm.EditorInstance;

			// Cancelling the dialog leaves the quad untouched.
			if (this.TexturePicker.ShowDialog() != DialogResult.OK) return;

			// When Verify_Texture returns false the user is only warned: Yes still assigns the
			// texture, while No returns with the quad as it was.
			if (!ZenvoTia.GUI.EngineClass.Verify_Texture(this.TexturePicker.FileName))
			{
				DialogResult answer = MessageBox.Show(
					"WARNING: Texture " + this.TexturePicker.FileName + 
					" is not in the megatexture directory and is not sized to a power of 2.  " +
					"This texture may not show up in game.  Are you sure you want to continue?", 
					"Soldalio GUI Editor", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

				if (answer == DialogResult.No) return;
			}

            // The full path from the dialog is stored as the texture, then the quad is resized to
            // it and the highlights are redrawn.
            Quad.Texture = this.TexturePicker.FileName;
            Quad.Autosize();
			appWindow.EditorWindow.Refresh_Selection_Highlights();

            // Writing the box raises TextureName_TextChanged. For a picked file ending in
            // lowercase .tga, the changed-extension name equals Quad.Texture, so that handler only
            // syncs the picker.
            this.TextureName.Text = this.Quad.Texture;
		}

		private void AutosizeButton_Click(object sender, System.EventArgs e)
		{

			// Resizes the quad to its current texture without changing anything else, then redraws
			// the selection highlights to the new bounds.
			Quad.Autosize();

			GUIEditorForm appWindow = GUIEditorForm.EditorInstance;
			appWindow.EditorWindow.Refresh_Selection_Highlights();
		}

		#region Properties related to vertex color adjustment
		private void VertexColors_TopLeftColorChanged(object sender, System.EventArgs e)
		{
			GUIEditorForm appWindow = GUIEditorForm.EditorInstance;
			// Each corner handler sends its new color to the editor window as a command, naming
			// the corner's property, rather than writing the quad itself.
			appWindow.EditorWindow.Perform_Command(new SetGUIPropertyCommand(Quad, 
				this.VertexColors.TopLeftColor, 
				"TopLeftColor"));
		}

		private void VertexColors_TopRightColorChanged(object sender, System.EventArgs e)
		{
			GUIEditorForm appWindow = GUIEditorForm.EditorInstance;
			appWindow.EditorWindow.Perform_Command(new SetGUIPropertyCommand(Quad, 
				this.VertexColors.TopRightColor, 
				"TopRightColor"));
		}

		private void VertexColors_BottomLeftColorChanged(object sender, System.EventArgs e)
		{
			GUIEditorForm appWindow = GUIEditorForm.EditorInstance;
			appWindow.EditorWindow.Perform_Command(new SetGUIPropertyCommand(Quad, 
				this.VertexColors.BottomLeftColor, 
				"BottomLeftColor"));
		}

		private void VertexColors_BottomRightColorChanged(object sender, System.EventArgs e)
		{
			GUIEditorForm appWindow = GUIEditorForm.EditorInstance;
			appWindow.EditorWindow.Perform_Command(new SetGUIPropertyCommand(Quad, 
				this.VertexColors.BottomRightColor, 
				"BottomRightColor"));
		}
		#endregion
        
        private void MouseCollisionCheck_CheckedChanged(object sender, System.EventArgs e)
        {
			GUIEditorForm appWindow = GUIEditorForm.EditorInstance;
			appWindow.EditorWindow.Perform_Command(new SetGUIPropertyCommand(Quad, 
				this.MouseCollisionCheck.Checked, 
				"MouseCollision"));

            // Greys out the alpha-channel box whenever mouse collision is turned off, and enables
            // it again when collision is turned back on.
            this.UseAlphaCollisionCheck.Enabled = this.MouseCollisionCheck.Checked;
        }

		private void MouseEventSourceCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			GUIEditorForm appWindow = GUIEditorForm.EditorInstance;
			appWindow.EditorWindow.Perform_Command(new SetGUIPropertyCommand(Quad, 
				this.MouseEventSourceCheck.Checked, 
				"MouseEventSource"));
		}

		private void VertexColors_AlphaChanged(object sender, System.EventArgs e)
		{
			GUIEditorForm appWindow = GUIEditorForm.EditorInstance;
			// Tint is rebuilt from white with the chosen alpha. Alpha 128 gives ARGB (128, 255,
			// 255, 255), so any tint color is replaced by white.
			appWindow.EditorWindow.Perform_Command(new SetGUIPropertyCommand(Quad, 
				Color.FromArgb(VertexColors.Alpha, Color.White), 
				"Tint"));
		}

		private void QuadPropertiesPage_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Runs on every repaint and reloads the controls from the quad, so values changed
			// outside this page show up here; it needs Quad to be set.
			this.VertexColors.TopLeftColor = Quad.TopLeftColor;
			this.VertexColors.TopRightColor = Quad.TopRightColor;
			this.VertexColors.BottomLeftColor = Quad.BottomLeftColor;
			this.VertexColors.BottomRightColor = Quad.BottomRightColor;
			this.VertexColors.Alpha = Quad.Tint.A;
			this.TextureName.Text = Quad.Texture;
			this.RenderModeCombo.SelectedItem = Quad.RenderMode;
			this.RotationDial.Value = (decimal)Quad.Rotation;
		}

		private void RenderModeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GUIEditorForm appWindow = GUIEditorForm.EditorInstance;
			// The combo is a DropDownList filled only with RenderModeType values, so the selected
			// item unboxes to that enum.
			appWindow.EditorWindow.Perform_Command(new SetGUIPropertyCommand(Quad, 
				(RenderModeType)this.RenderModeCombo.SelectedItem, 
				"RenderMode"));
		}

        private void UseAlphaCollisionCheck_CheckedChanged(object sender, System.EventArgs e)
        {
			GUIEditorForm appWindow = GUIEditorForm.EditorInstance;
			appWindow.EditorWindow.Perform_Command(new SetGUIPropertyCommand(Quad, 
				this.UseAlphaCollisionCheck.Checked, 
				"UseAlphaCollision"));
            this.Quad.UseAlphaCollision = this.UseAlphaCollisionCheck.Checked;
        }

        private void RotationDial_ValueChanged(object sender, System.EventArgs e)
        {
			GUIEditorForm appWindow = GUIEditorForm.EditorInstance;
			// The decimal dial value is converted to float for the Rotation property; the dial's
			// range limits it to 0 through 360.
			appWindow.EditorWindow.Perform_Command(new SetGUIPropertyCommand(Quad, 
				(float)this.RotationDial.Value, 
				"Rotation"));
        }

    }
}
