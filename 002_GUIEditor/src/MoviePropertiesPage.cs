/*
 * Property panel for a movie component. Set_From_Movie stores the movie and copies its state into
 * the controls. After that, each control's change handler writes its value straight back to the
 * stored movie, so every handler depends on Set_From_Movie having run first. Changing the movie
 * file, by typing or through the file dialog, or pressing Autosize, autosizes the movie and
 * refreshes the editor's selection highlights. Alpha is edited apart from the four corner colours
 * and is stored as the movie's tint.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZenvoTia;
using ZenvoTia.Utility;
using ZenvoTia.PGAssetManager;
using ZenvoTia.PGRender;
using ZenvoTia.GUI;

using GUIEditor;


namespace GUIEditor
{
	public class MoviePropertiesPage : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.CheckBox MouseEventSourceCheck;
		private System.Windows.Forms.CheckBox MouseCollisionCheck;
		private System.Windows.Forms.Label MovieLabel;
		private System.Windows.Forms.CheckBox LoopCheck;
		private QuadColorControl VertexColors;
		private System.Windows.Forms.TextBox MovieName;
		private System.Windows.Forms.OpenFileDialog MoviePicker;
		private System.Windows.Forms.Button BrowseMovies;
		private System.Windows.Forms.Button AutosizeButton;
		private System.Windows.Forms.CheckBox HasAlphaCheck;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox RenderModeCombo;
		private System.Windows.Forms.CheckBox HasAudioCheck;
		private System.ComponentModel.Container components = null;

		public MoviePropertiesPage()
		{
			InitializeComponent();
			// The drop-down is filled with every value of the render mode enum as boxed items.
			// Set_From_Movie can then select the movie's mode directly, and the change handler can
			// cast the selection back. Redraw is suspended while the items are added.
			RenderModeCombo.BeginUpdate();
			Type render_mode_type=typeof(RenderModeType);
			System.Array values=Enum.GetValues(render_mode_type);
			foreach(RenderModeType render_mode in values)
			{
				RenderModeCombo.Items.Add(render_mode);
			}
			RenderModeCombo.EndUpdate();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.MouseEventSourceCheck = new System.Windows.Forms.CheckBox();
			this.MouseCollisionCheck = new System.Windows.Forms.CheckBox();
			this.BrowseMovies = new System.Windows.Forms.Button();
			this.MovieName = new System.Windows.Forms.TextBox();
			this.MovieLabel = new System.Windows.Forms.Label();
			this.LoopCheck = new System.Windows.Forms.CheckBox();
			this.VertexColors = new GUIEditor.QuadColorControl();
			this.MoviePicker = new System.Windows.Forms.OpenFileDialog();
			this.AutosizeButton = new System.Windows.Forms.Button();
			this.HasAlphaCheck = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.RenderModeCombo = new System.Windows.Forms.ComboBox();
			this.HasAudioCheck = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// MouseEventSourceCheck
			// 
			this.MouseEventSourceCheck.Location = new System.Drawing.Point(16, 360);
			this.MouseEventSourceCheck.Name = "MouseEventSourceCheck";
			this.MouseEventSourceCheck.Size = new System.Drawing.Size(168, 16);
			this.MouseEventSourceCheck.TabIndex = 18;
			this.MouseEventSourceCheck.Text = "Mouse event source";
			this.MouseEventSourceCheck.CheckedChanged += new System.EventHandler(this.MouseEventSourceCheck_CheckedChanged);
			// 
			// MouseCollisionCheck
			// 
			this.MouseCollisionCheck.Location = new System.Drawing.Point(16, 336);
			this.MouseCollisionCheck.Name = "MouseCollisionCheck";
			this.MouseCollisionCheck.Size = new System.Drawing.Size(168, 16);
			this.MouseCollisionCheck.TabIndex = 17;
			this.MouseCollisionCheck.Text = "Mouse collision";
			this.MouseCollisionCheck.CheckedChanged += new System.EventHandler(this.MouseCollisionCheck_CheckedChanged);
			// 
			// BrowseMovies
			// 
			this.BrowseMovies.Location = new System.Drawing.Point(16, 184);
			this.BrowseMovies.Name = "BrowseMovies";
			this.BrowseMovies.Size = new System.Drawing.Size(72, 24);
			this.BrowseMovies.TabIndex = 14;
			this.BrowseMovies.Text = "Browse...";
			this.BrowseMovies.Click += new System.EventHandler(this.BrowseMovies_Click);
			// 
			// MovieName
			// 
			this.MovieName.Location = new System.Drawing.Point(16, 160);
			this.MovieName.Name = "MovieName";
			this.MovieName.Size = new System.Drawing.Size(168, 20);
			this.MovieName.TabIndex = 13;
			this.MovieName.TextChanged += new System.EventHandler(this.MovieName_TextChanged);
			// 
			// MovieLabel
			// 
			this.MovieLabel.Location = new System.Drawing.Point(16, 144);
			this.MovieLabel.Name = "MovieLabel";
			this.MovieLabel.Size = new System.Drawing.Size(48, 16);
			this.MovieLabel.TabIndex = 12;
			this.MovieLabel.Text = "Movie";
			// 
			// LoopCheck
			// 
			this.LoopCheck.Location = new System.Drawing.Point(16, 264);
			this.LoopCheck.Name = "LoopCheck";
			this.LoopCheck.Size = new System.Drawing.Size(168, 16);
			this.LoopCheck.TabIndex = 19;
			this.LoopCheck.Text = "Loop";
			this.LoopCheck.CheckedChanged += new System.EventHandler(this.LoopCheck_CheckedChanged);
			// 
			// VertexColors
			// 
			this.VertexColors.Alpha = ((System.Byte)(255));
			this.VertexColors.BottomLeftColor = System.Drawing.Color.Black;
			this.VertexColors.BottomRightColor = System.Drawing.Color.Black;
			this.VertexColors.Location = new System.Drawing.Point(16, 16);
			this.VertexColors.Name = "VertexColors";
			this.VertexColors.Size = new System.Drawing.Size(160, 104);
			this.VertexColors.TabIndex = 16;
			this.VertexColors.TopLeftColor = System.Drawing.Color.Black;
			this.VertexColors.TopRightColor = System.Drawing.Color.Black;
			this.VertexColors.TopRightColorChanged += new System.EventHandler(this.VertexColors_TopRightColorChanged);
			this.VertexColors.BottomRightColorChanged += new System.EventHandler(this.VertexColors_BottomRightColorChanged);
			this.VertexColors.TopLeftColorChanged += new System.EventHandler(this.VertexColors_TopLeftColorChanged);
			this.VertexColors.BottomLeftColorChanged += new System.EventHandler(this.VertexColors_BottomLeftColorChanged);
			this.VertexColors.AlphaChanged += new System.EventHandler(this.VertexColors_AlphaChanged);
			// 
			// MoviePicker
			// 
			this.MoviePicker.DefaultExt = "bik";
			this.MoviePicker.Filter = "Bink fies|*.bik";
			this.MoviePicker.InitialDirectory = "..\\Art\\Movies\\Binked";
			this.MoviePicker.RestoreDirectory = true;
			// 
			// AutosizeButton
			// 
			this.AutosizeButton.Location = new System.Drawing.Point(112, 184);
			this.AutosizeButton.Name = "AutosizeButton";
			this.AutosizeButton.Size = new System.Drawing.Size(72, 24);
			this.AutosizeButton.TabIndex = 20;
			this.AutosizeButton.Text = "Autosize";
			this.AutosizeButton.Click += new System.EventHandler(this.AutosizeButton_Click);
			// 
			// HasAlphaCheck
			// 
			this.HasAlphaCheck.Location = new System.Drawing.Point(16, 288);
			this.HasAlphaCheck.Name = "HasAlphaCheck";
			this.HasAlphaCheck.Size = new System.Drawing.Size(168, 16);
			this.HasAlphaCheck.TabIndex = 21;
			this.HasAlphaCheck.Text = "Has alpha channel";
			this.HasAlphaCheck.CheckedChanged += new System.EventHandler(this.HasAlphaCheck_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 216);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(71, 13);
			this.label1.TabIndex = 23;
			this.label1.Text = "Render mode";
			// 
			// RenderModeCombo
			// 
			this.RenderModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.RenderModeCombo.Location = new System.Drawing.Point(16, 232);
			this.RenderModeCombo.Name = "RenderModeCombo";
			this.RenderModeCombo.Size = new System.Drawing.Size(168, 21);
			this.RenderModeCombo.TabIndex = 22;
			this.RenderModeCombo.SelectedIndexChanged += new System.EventHandler(this.RenderModeCombo_SelectedIndexChanged);
			// 
			// HasAudioCheck
			// 
			this.HasAudioCheck.Location = new System.Drawing.Point(16, 312);
			this.HasAudioCheck.Name = "HasAudioCheck";
			this.HasAudioCheck.Size = new System.Drawing.Size(168, 16);
			this.HasAudioCheck.TabIndex = 24;
			this.HasAudioCheck.Text = "Has audio";
			this.HasAudioCheck.CheckedChanged += new System.EventHandler(this.HasAudioCheck_CheckedChanged);
			// 
			// MoviePropertiesPage
			// 
			this.Controls.Add(this.HasAudioCheck);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.RenderModeCombo);
			this.Controls.Add(this.HasAlphaCheck);
			this.Controls.Add(this.AutosizeButton);
			this.Controls.Add(this.LoopCheck);
			this.Controls.Add(this.MouseEventSourceCheck);
			this.Controls.Add(this.MouseCollisionCheck);
			this.Controls.Add(this.VertexColors);
			this.Controls.Add(this.BrowseMovies);
			this.Controls.Add(this.MovieName);
			this.Controls.Add(this.MovieLabel);
			this.Name = "MoviePropertiesPage";
			this.Size = new System.Drawing.Size(192, 384);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The movie being edited; it is null until Set_From_Movie is called, and every change
		/// handler dereferences it.
		/// </summary>
		private MovieClass Movie;
		public void Set_From_Movie(MovieClass movie)
		{
			// The movie is stored before the controls are set, because setting the text box,
			// checkboxes and combo box below raises their change handlers, which write to it.
			Movie=movie;
			this.VertexColors.TopLeftColor=Movie.TopLeftColor;
			this.VertexColors.TopRightColor=Movie.TopRightColor;
			this.VertexColors.BottomLeftColor=Movie.BottomLeftColor;
			this.VertexColors.BottomRightColor=Movie.BottomRightColor;
			this.VertexColors.Alpha=Movie.Tint.A;
			this.MovieName.Text=Movie.MovieName;
			// Seeding the dialog's file name makes Browse open with the current movie already
			// filled in.
			this.MoviePicker.FileName=Movie.MovieName;
			this.MouseCollisionCheck.Checked=Movie.MouseCollision;
			this.MouseEventSourceCheck.Checked=Movie.MouseEventSource;


			this.LoopCheck.Checked=Movie.Loop;
			this.HasAlphaCheck.Checked=Movie.HasAlpha;
			this.RenderModeCombo.SelectedItem=Movie.RenderMode;
			this.HasAudioCheck.Checked=Movie.HasAudio;
		}

		private void MovieName_TextChanged(object sender, System.EventArgs e)
		{
			// The comparison skips autosize and refresh when the text already matches the movie.
			// One example is when BrowseMovies_Click or Set_From_Movie writes the movie's own name
			// into the box.
			if(Movie.MovieName!=MovieName.Text)
			{
				Movie.MovieName=MovieName.Text;
				Movie.Autosize();
				GUIEditorForm editor=GUIEditorForm.EditorInstance as GUIEditorForm;
				editor.EditorWindow.Refresh_Selection_Highlights();
			}
			// Keeps the dialog in step with typed text, so the next Browse starts from it.
			if(MoviePicker.FileName!=MovieName.Text)
			{
				MoviePicker.FileName=MovieName.Text;
			}
		}

		private void BrowseMovies_Click(object sender, System.EventArgs e)
		{
			if(MoviePicker.ShowDialog()==DialogResult.OK)
			{
				// The movie is updated before the text box, so the TextChanged handler that
				// follows finds the names equal and does not autosize a second time.
				Movie.MovieName=MoviePicker.FileName;
				Movie.Autosize();
				GUIEditorForm editor=GUIEditorForm.EditorInstance as GUIEditorForm;
				editor.EditorWindow.Refresh_Selection_Highlights();
				this.MovieName.Text=Movie.MovieName;
			}
		}

		private void VertexColors_TopLeftColorChanged(object sender, System.EventArgs e)
		{
			Movie.TopLeftColor=VertexColors.TopLeftColor;
		}

		private void VertexColors_TopRightColorChanged(object sender, System.EventArgs e)
		{
			Movie.TopRightColor=VertexColors.TopRightColor;
		}

		private void VertexColors_BottomLeftColorChanged(object sender, System.EventArgs e)
		{
			Movie.BottomLeftColor=VertexColors.BottomLeftColor;
		}

		private void VertexColors_BottomRightColorChanged(object sender, System.EventArgs e)
		{
			Movie.BottomRightColor=VertexColors.BottomRightColor;
		}

		private void MouseCollisionCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			Movie.MouseCollision=MouseCollisionCheck.Checked;
		}

		private void MouseEventSourceCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			Movie.MouseEventSource=MouseEventSourceCheck.Checked;
		}
		private void AutosizeButton_Click(object sender, System.EventArgs e)
		{
			Movie.Autosize();
			GUIEditorForm editor=GUIEditorForm.EditorInstance as GUIEditorForm;
			// As on both file-name paths, the highlights are refreshed right after Autosize.
			editor.EditorWindow.Refresh_Selection_Highlights();
		}

		private void HasAlphaCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			Movie.HasAlpha=HasAlphaCheck.Checked;
		}

		private void LoopCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			Movie.Loop=LoopCheck.Checked;
		}

		private void VertexColors_AlphaChanged(object sender, System.EventArgs e)
		{
			// The tint is rebuilt as white with the chosen alpha; for example, alpha 128 gives
			// ARGB (128, 255, 255, 255).
			Movie.Tint=Color.FromArgb(VertexColors.Alpha, Color.White);
		}

		private void RenderModeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The cast holds because every item was added as a RenderModeType in the constructor.
			Movie.RenderMode=(RenderModeType)RenderModeCombo.SelectedItem;
		}

		private void HasAudioCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			Movie.HasAudio=HasAudioCheck.Checked;
		}
	}
}
