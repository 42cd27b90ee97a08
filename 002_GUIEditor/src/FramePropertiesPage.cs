/*
 * Shows and edits the textures of a quad collection, with one text box and one browse button per
 * slot and the slot name held in each control's Tag. Set_From_Frame must run first, since most
 * handlers dereference Frame. Typing, browsing and picking a texture set all write into the frame,
 * and then the text boxes are reloaded from it. When the frame is a FrameClass, autosize and the
 * mouse flags become usable, and flag changes go through the editor's command path rather than
 * direct writes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ZenvoTia.GUI;

namespace GUIEditor
{
	public class FramePropertiesPage : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button BrowseBottomLeft;
		private System.Windows.Forms.TextBox EditBottomLeft;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button BrowseTopRight;
		private System.Windows.Forms.TextBox EditTopRight;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button BrowseTopLeft;
		private System.Windows.Forms.TextBox EditTopLeft;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button BrowseBottomRight;
		private System.Windows.Forms.TextBox EditBottomRight;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button BrowseLeft;
		private System.Windows.Forms.TextBox EditLeft;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button BrowseRight;
		private System.Windows.Forms.TextBox EditRight;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button BrowseInterior;
		private System.Windows.Forms.TextBox EditInterior;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Button BrowseTop;
		private System.Windows.Forms.TextBox EditTop;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button BrowseBottom;
		private System.Windows.Forms.TextBox EditBottom;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.OpenFileDialog TexturePicker;
		private System.Windows.Forms.Button AutosizeButton;
		private System.Windows.Forms.CheckBox MouseCollisionCheck;
		private System.Windows.Forms.CheckBox MouseEventSourceCheck;
		private System.Windows.Forms.ComboBox TextureSetCombo;
		private System.Windows.Forms.Label label10;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The collection being edited; it is null until Set_From_Frame, and the texture handlers
		/// read it without a null check.
		/// </summary>
		IQuadCollection		Frame;

		public FramePropertiesPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ( disposing ) {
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
			this.BrowseBottomLeft = new System.Windows.Forms.Button();
			this.EditBottomLeft = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.BrowseTopRight = new System.Windows.Forms.Button();
			this.EditTopRight = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.BrowseTopLeft = new System.Windows.Forms.Button();
			this.EditTopLeft = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.BrowseBottomRight = new System.Windows.Forms.Button();
			this.EditBottomRight = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.BrowseLeft = new System.Windows.Forms.Button();
			this.EditLeft = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.BrowseRight = new System.Windows.Forms.Button();
			this.EditRight = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.BrowseInterior = new System.Windows.Forms.Button();
			this.EditInterior = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.BrowseTop = new System.Windows.Forms.Button();
			this.EditTop = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.BrowseBottom = new System.Windows.Forms.Button();
			this.EditBottom = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.TexturePicker = new System.Windows.Forms.OpenFileDialog();
			this.AutosizeButton = new System.Windows.Forms.Button();
			this.MouseCollisionCheck = new System.Windows.Forms.CheckBox();
			this.MouseEventSourceCheck = new System.Windows.Forms.CheckBox();
			this.TextureSetCombo = new System.Windows.Forms.ComboBox();
			this.label10 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// BrowseBottomLeft
			// 
			this.BrowseBottomLeft.Location = new System.Drawing.Point(160, 216);
			this.BrowseBottomLeft.Name = "BrowseBottomLeft";
			this.BrowseBottomLeft.Size = new System.Drawing.Size(24, 24);
			this.BrowseBottomLeft.TabIndex = 17;
			this.BrowseBottomLeft.Tag = "Bottom_Left";
			this.BrowseBottomLeft.Text = "...";
			this.BrowseBottomLeft.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditBottomLeft
			// 
			this.EditBottomLeft.Location = new System.Drawing.Point(8, 216);
			this.EditBottomLeft.Name = "EditBottomLeft";
			this.EditBottomLeft.Size = new System.Drawing.Size(144, 20);
			this.EditBottomLeft.TabIndex = 16;
			this.EditBottomLeft.Tag = "Bottom_Left";
			this.EditBottomLeft.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 200);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(57, 13);
			this.label3.TabIndex = 15;
			this.label3.Text = "Bottom left";
			// 
			// BrowseTopRight
			// 
			this.BrowseTopRight.Location = new System.Drawing.Point(160, 120);
			this.BrowseTopRight.Name = "BrowseTopRight";
			this.BrowseTopRight.Size = new System.Drawing.Size(24, 24);
			this.BrowseTopRight.TabIndex = 14;
			this.BrowseTopRight.Tag = "Top_Right";
			this.BrowseTopRight.Text = "...";
			this.BrowseTopRight.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditTopRight
			// 
			this.EditTopRight.Location = new System.Drawing.Point(8, 120);
			this.EditTopRight.Name = "EditTopRight";
			this.EditTopRight.Size = new System.Drawing.Size(144, 20);
			this.EditTopRight.TabIndex = 13;
			this.EditTopRight.Tag = "Top_Right";
			this.EditTopRight.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 104);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(49, 13);
			this.label2.TabIndex = 12;
			this.label2.Text = "Top right";
			// 
			// BrowseTopLeft
			// 
			this.BrowseTopLeft.Location = new System.Drawing.Point(160, 72);
			this.BrowseTopLeft.Name = "BrowseTopLeft";
			this.BrowseTopLeft.Size = new System.Drawing.Size(24, 24);
			this.BrowseTopLeft.TabIndex = 11;
			this.BrowseTopLeft.Tag = "Top_Left";
			this.BrowseTopLeft.Text = "...";
			this.BrowseTopLeft.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditTopLeft
			// 
			this.EditTopLeft.Location = new System.Drawing.Point(8, 72);
			this.EditTopLeft.Name = "EditTopLeft";
			this.EditTopLeft.Size = new System.Drawing.Size(144, 20);
			this.EditTopLeft.TabIndex = 10;
			this.EditTopLeft.Tag = "Top_Left";
			this.EditTopLeft.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(43, 13);
			this.label1.TabIndex = 9;
			this.label1.Text = "Top left";
			// 
			// BrowseBottomRight
			// 
			this.BrowseBottomRight.Location = new System.Drawing.Point(160, 264);
			this.BrowseBottomRight.Name = "BrowseBottomRight";
			this.BrowseBottomRight.Size = new System.Drawing.Size(24, 24);
			this.BrowseBottomRight.TabIndex = 20;
			this.BrowseBottomRight.Tag = "Bottom_Right";
			this.BrowseBottomRight.Text = "...";
			this.BrowseBottomRight.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditBottomRight
			// 
			this.EditBottomRight.Location = new System.Drawing.Point(8, 264);
			this.EditBottomRight.Name = "EditBottomRight";
			this.EditBottomRight.Size = new System.Drawing.Size(144, 20);
			this.EditBottomRight.TabIndex = 19;
			this.EditBottomRight.Tag = "Bottom_Right";
			this.EditBottomRight.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 248);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(63, 13);
			this.label4.TabIndex = 18;
			this.label4.Text = "Bottom right";
			// 
			// BrowseLeft
			// 
			this.BrowseLeft.Location = new System.Drawing.Point(160, 312);
			this.BrowseLeft.Name = "BrowseLeft";
			this.BrowseLeft.Size = new System.Drawing.Size(24, 24);
			this.BrowseLeft.TabIndex = 29;
			this.BrowseLeft.Tag = "Middle_Left";
			this.BrowseLeft.Text = "...";
			this.BrowseLeft.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditLeft
			// 
			this.EditLeft.Location = new System.Drawing.Point(8, 312);
			this.EditLeft.Name = "EditLeft";
			this.EditLeft.Size = new System.Drawing.Size(144, 20);
			this.EditLeft.TabIndex = 28;
			this.EditLeft.Tag = "Middle_Left";
			this.EditLeft.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(8, 296);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(28, 13);
			this.label7.TabIndex = 27;
			this.label7.Text = "Leftt";
			// 
			// BrowseRight
			// 
			this.BrowseRight.Location = new System.Drawing.Point(160, 360);
			this.BrowseRight.Name = "BrowseRight";
			this.BrowseRight.Size = new System.Drawing.Size(24, 24);
			this.BrowseRight.TabIndex = 32;
			this.BrowseRight.Tag = "Middle_Right";
			this.BrowseRight.Text = "...";
			this.BrowseRight.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditRight
			// 
			this.EditRight.Location = new System.Drawing.Point(8, 360);
			this.EditRight.Name = "EditRight";
			this.EditRight.Size = new System.Drawing.Size(144, 20);
			this.EditRight.TabIndex = 31;
			this.EditRight.Tag = "Middle_Right";
			this.EditRight.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(8, 344);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(32, 13);
			this.label8.TabIndex = 30;
			this.label8.Text = "Right";
			// 
			// BrowseInterior
			// 
			this.BrowseInterior.Location = new System.Drawing.Point(160, 408);
			this.BrowseInterior.Name = "BrowseInterior";
			this.BrowseInterior.Size = new System.Drawing.Size(24, 24);
			this.BrowseInterior.TabIndex = 35;
			this.BrowseInterior.Tag = "Interior";
			this.BrowseInterior.Text = "...";
			this.BrowseInterior.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditInterior
			// 
			this.EditInterior.Location = new System.Drawing.Point(8, 408);
			this.EditInterior.Name = "EditInterior";
			this.EditInterior.Size = new System.Drawing.Size(144, 20);
			this.EditInterior.TabIndex = 34;
			this.EditInterior.Tag = "Interior";
			this.EditInterior.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(8, 392);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(39, 13);
			this.label9.TabIndex = 33;
			this.label9.Text = "Interior";
			// 
			// BrowseTop
			// 
			this.BrowseTop.Location = new System.Drawing.Point(160, 24);
			this.BrowseTop.Name = "BrowseTop";
			this.BrowseTop.Size = new System.Drawing.Size(24, 24);
			this.BrowseTop.TabIndex = 38;
			this.BrowseTop.Tag = "Top_Middle";
			this.BrowseTop.Text = "...";
			this.BrowseTop.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditTop
			// 
			this.EditTop.Location = new System.Drawing.Point(8, 24);
			this.EditTop.Name = "EditTop";
			this.EditTop.Size = new System.Drawing.Size(144, 20);
			this.EditTop.TabIndex = 37;
			this.EditTop.Tag = "Top_Middle";
			this.EditTop.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(8, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(26, 13);
			this.label5.TabIndex = 36;
			this.label5.Text = "Top";
			// 
			// BrowseBottom
			// 
			this.BrowseBottom.Location = new System.Drawing.Point(160, 168);
			this.BrowseBottom.Name = "BrowseBottom";
			this.BrowseBottom.Size = new System.Drawing.Size(24, 24);
			this.BrowseBottom.TabIndex = 41;
			this.BrowseBottom.Tag = "Bottom_Middle";
			this.BrowseBottom.Text = "...";
			this.BrowseBottom.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// EditBottom
			// 
			this.EditBottom.Location = new System.Drawing.Point(8, 168);
			this.EditBottom.Name = "EditBottom";
			this.EditBottom.Size = new System.Drawing.Size(144, 20);
			this.EditBottom.TabIndex = 40;
			this.EditBottom.Tag = "Bottom_Middle";
			this.EditBottom.TextChanged += new System.EventHandler(this.TextureName_TextChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(8, 152);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(40, 13);
			this.label6.TabIndex = 39;
			this.label6.Text = "Bottom";
			// 
			// TexturePicker
			// 
			this.TexturePicker.DefaultExt = "tga";
			this.TexturePicker.Filter = "TGA Image Files|*.tga";
			this.TexturePicker.InitialDirectory = "..\\Art\\Textures\\Interface";
			this.TexturePicker.RestoreDirectory = true;
			// 
			// AutosizeButton
			// 
			this.AutosizeButton.Location = new System.Drawing.Point(8, 489);
			this.AutosizeButton.Name = "AutosizeButton";
			this.AutosizeButton.Size = new System.Drawing.Size(72, 24);
			this.AutosizeButton.TabIndex = 42;
			this.AutosizeButton.Text = "Autosize";
			this.AutosizeButton.Click += new System.EventHandler(this.AutosizeButton_Click);
			// 
			// MouseCollisionCheck
			// 
			this.MouseCollisionCheck.Location = new System.Drawing.Point(8, 519);
			this.MouseCollisionCheck.Name = "MouseCollisionCheck";
			this.MouseCollisionCheck.Size = new System.Drawing.Size(168, 16);
			this.MouseCollisionCheck.TabIndex = 43;
			this.MouseCollisionCheck.Text = "Mouse collision";
			this.MouseCollisionCheck.CheckedChanged += new System.EventHandler(this.MouseCollisionCheck_CheckedChanged);
			// 
			// MouseEventSourceCheck
			// 
			this.MouseEventSourceCheck.Location = new System.Drawing.Point(8, 541);
			this.MouseEventSourceCheck.Name = "MouseEventSourceCheck";
			this.MouseEventSourceCheck.Size = new System.Drawing.Size(168, 16);
			this.MouseEventSourceCheck.TabIndex = 44;
			this.MouseEventSourceCheck.Text = "Mouse event source";
			this.MouseEventSourceCheck.CheckedChanged += new System.EventHandler(this.MouseEventSourceCheck_CheckedChanged);
			// 
			// TextureSetCombo
			// 
			this.TextureSetCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.TextureSetCombo.FormattingEnabled = true;
			this.TextureSetCombo.Location = new System.Drawing.Point(8, 457);
			this.TextureSetCombo.Name = "TextureSetCombo";
			this.TextureSetCombo.Size = new System.Drawing.Size(175, 21);
			this.TextureSetCombo.TabIndex = 45;
			this.TextureSetCombo.SelectedIndexChanged += new System.EventHandler(this.TextureSetCombo_SelectedIndexChanged);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(8, 441);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(60, 13);
			this.label10.TabIndex = 46;
			this.label10.Text = "Texture set";
			// 
			// FramePropertiesPage
			// 
			this.Controls.Add(this.label10);
			this.Controls.Add(this.TextureSetCombo);
			this.Controls.Add(this.MouseEventSourceCheck);
			this.Controls.Add(this.MouseCollisionCheck);
			this.Controls.Add(this.AutosizeButton);
			this.Controls.Add(this.BrowseBottom);
			this.Controls.Add(this.EditBottom);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.BrowseTop);
			this.Controls.Add(this.EditTop);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.BrowseInterior);
			this.Controls.Add(this.EditInterior);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.BrowseRight);
			this.Controls.Add(this.EditRight);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.BrowseLeft);
			this.Controls.Add(this.EditLeft);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.BrowseBottomRight);
			this.Controls.Add(this.EditBottomRight);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.BrowseBottomLeft);
			this.Controls.Add(this.EditBottomLeft);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.BrowseTopRight);
			this.Controls.Add(this.EditTopRight);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.BrowseTopLeft);
			this.Controls.Add(this.EditTopLeft);
			this.Controls.Add(this.label1);
			this.Name = "FramePropertiesPage";
			this.Size = new System.Drawing.Size(192, 564);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public void Set_From_Frame( IQuadCollection frame )
		{
			// Assigned before the combo is bound, because binding and selecting index 0 can raise
			// SelectedIndexChanged, whose handler applies the set to Frame and refreshes the
			// boxes.
			Frame = frame;

			// Load texture set list
			TextureSetCombo.DataSource = FrameClass.TextureSets;
			// Entry 0 is also the entry TextureName_TextChanged returns to after a typed change.
			TextureSetCombo.SelectedIndex = 0;

			// refresh data
			this.Refresh_Texture_Text_Boxes( );

			//  Enable autosizing etc
			FrameClass tframe = Frame as FrameClass;
			// The mouse controls are only enabled here and are never disabled, so they stay
			// enabled for a later frame that is not a FrameClass; the autosize button is disabled.
			if ( tframe != null ) {
				AutosizeButton.Enabled = true;
				MouseCollisionCheck.Enabled = true;
				MouseEventSourceCheck.Enabled = true;

				// Setting Checked raises CheckedChanged only when the value differs, and that
				// handler then sends a command carrying the value the frame already holds.
				MouseCollisionCheck.Checked = tframe.MouseCollision;
				MouseEventSourceCheck.Checked = tframe.MouseEventSource;
			} else {
				AutosizeButton.Enabled = false;
			}
		}

		private void TextureName_TextChanged(object sender, System.EventArgs e)
		{
			TextBox edit = sender as TextBox;
			if ( edit == null ) {
				return;
			}

			// Refresh_Texture_Text_Boxes rewrites every box, so this comparison keeps each
			// unchanged name from being sent back to Set_Texture.
			if ( Frame.Get_Texture( edit.Tag as string ) != edit.Text ) {
				Frame.Set_Texture( edit.Tag as string, edit.Text );
			}

			// After a typed change the combo goes back to entry 0; this raises
			// SelectedIndexChanged only when another entry was selected.
			TextureSetCombo.SelectedIndex = 0;
		}

		private void BrowseButton_Click(object sender, System.EventArgs e)
		{
			Button browse = sender as Button;
			if ( browse == null ) {
				return;
			}

			// Pre-fills the dialog with the slot's current full path, so it opens on that file.
			TexturePicker.FileName = Frame.Get_Texture_Full_Path( browse.Tag as string );
			if ( TexturePicker.ShowDialog( ) == System.Windows.Forms.DialogResult.OK )
			{
				// The full chosen path is stored, and the refresh then shows whatever name
				// Get_Texture returns for the slot.
				Frame.Set_Texture( browse.Tag as string, TexturePicker.FileName );

				this.Refresh_Texture_Text_Boxes( );
			}
		}

		private void Refresh_Texture_Text_Boxes( )
		{
			// Only direct child controls are scanned, and a TextBox without a string Tag is
			// skipped; each write raises TextChanged, where the comparison turns it into a no-op.
			foreach ( Control control in this.Controls ) {
				TextBox edit = control as TextBox;
				if ( edit != null ) {
					string tag = edit.Tag as string;
					if ( tag != null ) {
						edit.Text = Frame.Get_Texture( tag );
					}
				}
			}
		}

		private void AutosizeButton_Click(object sender, System.EventArgs e)
		{	
			// Frame must be nonnull if this button is enabled
			(Frame as FrameClass).Autosize( );

			GUIEditorForm editor = GUIEditorForm.EditorInstance;
			// After autosizing, the selection highlights are redrawn from the frame's current
			// state.
			editor.EditorWindow.Refresh_Selection_Highlights( );
		}

		private void MouseCollisionCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			FrameClass frame = Frame as FrameClass;
			if ( frame != null ) {
				GUIEditorForm editor = GUIEditorForm.EditorInstance;
				// The property is named by string, so "MouseCollision" must match the FrameClass
				// property that the command sets.
				editor.EditorWindow.Perform_Command( new SetGUIPropertyCommand( frame, MouseCollisionCheck.Checked, "MouseCollision" ) );
			}
		}

		private void MouseEventSourceCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			FrameClass frame = Frame as FrameClass;
			if ( frame != null ) {
				GUIEditorForm editor = GUIEditorForm.EditorInstance;
				// Same path as the collision flag, with the property named "MouseEventSource".
				editor.EditorWindow.Perform_Command( new SetGUIPropertyCommand( frame, MouseEventSourceCheck.Checked, "MouseEventSource" ) );
			}
		}

		private void TextureSetCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The item is passed as a string, or null if the bound item is not one. The refresh
			// then copies the slot names that result into the boxes.
			Frame.Apply_Texture_Set( TextureSetCombo.SelectedItem as string );

			this.Refresh_Texture_Text_Boxes( );
		}
	}
}
