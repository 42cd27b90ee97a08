/*
 * A user control that shows and edits the bounds of one editor component in four coordinate
 * systems, picked with radio buttons: world or parent-relative, each either as scene fractions or
 * as native pixels. Init binds the component and selects a mode. Update_Edit_Boxes fills the four
 * text boxes from the component's current bounds, and it runs again on every mode change and every
 * paint. Each box's Validating handler parses its text, puts that one edge or size into the
 * current rectangle, and submits the result as a ChangeBoundsCommand run by the editor window. It
 * then refreshes that window's selection highlights. A scene is edited only through its native
 * pixel width and height.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenvoTia;
using ZenvoTia.GUI;

namespace GUIEditor
{
	public class BoundsControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.RadioButton WorldButton;
		private System.Windows.Forms.RadioButton RelativeButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox EditLeft;
		private System.Windows.Forms.TextBox EditTop;
		private System.Windows.Forms.TextBox EditWidth;
		private System.Windows.Forms.TextBox EditHeight;
		/// <summary>
		/// There is one ErrorProvider per box, so clearing one box's error leaves the other boxes'
		/// icons in place.
		/// </summary>
		private System.Windows.Forms.ErrorProvider LeftError;
		private System.Windows.Forms.ErrorProvider TopError;
		private System.Windows.Forms.ErrorProvider WidthError;
		private System.Windows.Forms.ErrorProvider HeightError;
		private System.Windows.Forms.RadioButton WorldPixelButton;
		private System.Windows.Forms.RadioButton RelativePixelButton;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// This is null until Init runs, and every handler and Update_Edit_Boxes return early while
		/// it is null, so the control does nothing until Init is called.
		/// </summary>
		private ComponentClass GUIComponent = null;
		/// <summary>
		/// Selects how the boxes are read and written: the World modes measure from the scene's
		/// top-left as a fraction of scene size, the pixel modes scale that fraction by the scene's
		/// native size, and the Relative modes measure from the parent.
		/// </summary>
		private enum CoordSystem { WorldCoords, RelativeCoords, WorldPixelCoords, RelativePixelCoords };
		/// <summary>
		/// Init checks WorldPixelButton, and that button's handler normally replaces this default
		/// with WorldPixelCoords.
		/// </summary>
		private CoordSystem SelectedCoordSystem = CoordSystem.WorldCoords;

		public BoundsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Component Designer generated code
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
            this.WorldButton = new System.Windows.Forms.RadioButton();
            this.RelativeButton = new System.Windows.Forms.RadioButton();
            this.WorldPixelButton = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.EditLeft = new System.Windows.Forms.TextBox();
            this.EditTop = new System.Windows.Forms.TextBox();
            this.EditWidth = new System.Windows.Forms.TextBox();
            this.EditHeight = new System.Windows.Forms.TextBox();
            this.LeftError = new System.Windows.Forms.ErrorProvider();
            this.TopError = new System.Windows.Forms.ErrorProvider();
            this.WidthError = new System.Windows.Forms.ErrorProvider();
            this.HeightError = new System.Windows.Forms.ErrorProvider();
            this.RelativePixelButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // WorldButton
            // 
            this.WorldButton.Location = new System.Drawing.Point(0, 16);
            this.WorldButton.Name = "WorldButton";
            this.WorldButton.Size = new System.Drawing.Size(160, 16);
            this.WorldButton.TabIndex = 0;
            this.WorldButton.Text = "World Screen Coordinates";
            this.WorldButton.CheckedChanged += new System.EventHandler(this.WorldButton_CheckedChanged);
            // 
            // RelativeButton
            // 
            this.RelativeButton.Location = new System.Drawing.Point(0, 48);
            this.RelativeButton.Name = "RelativeButton";
            this.RelativeButton.Size = new System.Drawing.Size(168, 16);
            this.RelativeButton.TabIndex = 1;
            this.RelativeButton.Text = "Relative Screen Coordinates";
            this.RelativeButton.CheckedChanged += new System.EventHandler(this.RelativeButton_CheckedChanged);
            // 
            // WorldPixelButton
            // 
            this.WorldPixelButton.Location = new System.Drawing.Point(0, 0);
            this.WorldPixelButton.Name = "WorldPixelButton";
            this.WorldPixelButton.Size = new System.Drawing.Size(152, 16);
            this.WorldPixelButton.TabIndex = 2;
            this.WorldPixelButton.Text = "World Pixel Coordinates";
            this.WorldPixelButton.CheckedChanged += new System.EventHandler(this.WorldPixelButton_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 96);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 16);
            this.label1.TabIndex = 3;
            this.label1.Text = "Top";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "Left";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 120);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 16);
            this.label3.TabIndex = 5;
            this.label3.Text = "Width";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(0, 144);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 16);
            this.label4.TabIndex = 6;
            this.label4.Text = "Height";
            // 
            // EditLeft
            // 
            this.EditLeft.Location = new System.Drawing.Point(48, 72);
            this.EditLeft.Name = "EditLeft";
            this.EditLeft.Size = new System.Drawing.Size(96, 20);
            this.EditLeft.TabIndex = 7;
            this.EditLeft.Text = "";
            this.EditLeft.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EditBounds_KeyPress);
            this.EditLeft.Validating += new System.ComponentModel.CancelEventHandler(this.EditLeft_Validating);
            // 
            // EditTop
            // 
            this.EditTop.Location = new System.Drawing.Point(48, 96);
            this.EditTop.Name = "EditTop";
            this.EditTop.Size = new System.Drawing.Size(96, 20);
            this.EditTop.TabIndex = 8;
            this.EditTop.Text = "";
            this.EditTop.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EditBounds_KeyPress);
            this.EditTop.Validating += new System.ComponentModel.CancelEventHandler(this.EditTop_Validating);
            // 
            // EditWidth
            // 
            this.EditWidth.Location = new System.Drawing.Point(48, 120);
            this.EditWidth.Name = "EditWidth";
            this.EditWidth.Size = new System.Drawing.Size(96, 20);
            this.EditWidth.TabIndex = 9;
            this.EditWidth.Text = "";
            this.EditWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EditBounds_KeyPress);
            this.EditWidth.Validating += new System.ComponentModel.CancelEventHandler(this.EditWidth_Validating);
            // 
            // EditHeight
            // 
            this.EditHeight.Location = new System.Drawing.Point(48, 144);
            this.EditHeight.Name = "EditHeight";
            this.EditHeight.Size = new System.Drawing.Size(96, 20);
            this.EditHeight.TabIndex = 10;
            this.EditHeight.Text = "";
            this.EditHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EditBounds_KeyPress);
            this.EditHeight.Validating += new System.ComponentModel.CancelEventHandler(this.EditHeight_Validating);
            // 
            // LeftError
            // 
            this.LeftError.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.LeftError.ContainerControl = this;
            // 
            // TopError
            // 
            this.TopError.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.TopError.ContainerControl = this;
            // 
            // WidthError
            // 
            this.WidthError.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.WidthError.ContainerControl = this;
            // 
            // HeightError
            // 
            this.HeightError.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.HeightError.ContainerControl = this;
            // 
            // RelativePixelButton
            // 
            this.RelativePixelButton.Location = new System.Drawing.Point(0, 32);
            this.RelativePixelButton.Name = "RelativePixelButton";
            this.RelativePixelButton.Size = new System.Drawing.Size(160, 16);
            this.RelativePixelButton.TabIndex = 11;
            this.RelativePixelButton.Text = "Relative Pixel Coordinates";
            this.RelativePixelButton.CheckedChanged += new System.EventHandler(this.RelativePixelButton_CheckedChanged);
            // 
            // BoundsControl
            // 
            this.Controls.Add(this.RelativePixelButton);
            this.Controls.Add(this.EditHeight);
            this.Controls.Add(this.EditWidth);
            this.Controls.Add(this.EditTop);
            this.Controls.Add(this.EditLeft);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.WorldPixelButton);
            this.Controls.Add(this.RelativeButton);
            this.Controls.Add(this.WorldButton);
            this.Name = "BoundsControl";
            this.Size = new System.Drawing.Size(168, 176);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BoundsControl_Paint);
            this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Binds the control to a component and resets it to world pixel mode. GUIComponent must be
		/// set before Checked is changed, because the CheckedChanged handler ignores the event
		/// while the field is null.
		/// </summary>
		public void Init(ComponentClass component) 
		{
			GUIComponent = component;
			// If this button was already checked, no CheckedChanged event fires; the final
			// Update_Edit_Boxes call refreshes the boxes in that case.
			WorldPixelButton.Checked = true;

            // don't let the top-level scene change its size or position
            if ((GUIComponent.Parent == null) ||
                (GUIComponent.Parent is SceneClass))
            {
                // Disabling both relative buttons for a root or a direct child of a scene means
                // Parent is non-null whenever RelativePixelCoords can be picked, and the relative
                // pixel branches read Parent.WorldBounds.
                RelativeButton.Enabled = false;
                RelativePixelButton.Enabled = false;
            }
            else
            {
                RelativeButton.Enabled = true;
                RelativePixelButton.Enabled = true;
            }

			// don't allow editing the left and top of the top-level scene or change the world screen coordinates
			if (GUIComponent is SceneClass) 
			{
				// A scene is shown as fixed at 0,0, so only its width and height boxes stay
				// editable.
				WorldButton.Enabled = false;
				EditLeft.Enabled = false;
				EditTop.Enabled = false;
			}
			else
			{
				WorldButton.Enabled = true;
				EditLeft.Enabled = true;
				EditTop.Enabled = true;
			}

			Update_Edit_Boxes();
		}

		/// <summary>
		/// Writes the component's current bounds into the four boxes in the selected system. A
		/// scene always shows 0, 0 and its native pixel size, whatever the mode.
		/// </summary>
		private void Update_Edit_Boxes() 
		{
			if (GUIComponent == null)
				return;

			// level
			SceneClass scene = GUIComponent as SceneClass;
			if (scene != null) 
			{
				EditLeft.Text = "0";
				EditTop.Text = "0";
				EditWidth.Text = scene.NativeWidth.ToString();
				EditHeight.Text = scene.NativeHeight.ToString();
			}
			else 
			{
				switch (SelectedCoordSystem) 
				{
					case CoordSystem.WorldCoords: 
					{
						// World mode shows scene fractions. For a scene at X 100 with width 800
						// and a component at X 300 with width 200, both Left and Width show 0.25.
						RectangleF rect = Window_To_Scene(GUIComponent.WorldBounds);
						EditLeft.Text   = rect.Left.ToString();
						EditTop.Text    = rect.Top.ToString();
						EditWidth.Text  = rect.Width.ToString();
						EditHeight.Text = rect.Height.ToString();
						break;
					}

					case CoordSystem.RelativeCoords: 
					{
						// Relative mode shows Bounds as stored, with no conversion to scene
						// fractions, and it is written back with world set to false.
						RectangleF rect = GUIComponent.Bounds;
						EditLeft.Text   = rect.Left.ToString();
						EditTop.Text    = rect.Top.ToString();
						EditWidth.Text  = rect.Width.ToString();
						EditHeight.Text = rect.Height.ToString();
						break;
					}

					case CoordSystem.WorldPixelCoords: 
					{
						RectangleF rect = Window_To_Scene(GUIComponent.WorldBounds);
						// Fractions are scaled by the scene's native pixel size and rounded by
						// adding 0.5 before truncating. A Left of 0.2505 in a 640-wide scene gives
						// 160.32 + 0.5 = 160.82, which is shown as 160.
						int scene_width  = GUIComponent.Get_Scene().NativeWidth;
						int scene_height = GUIComponent.Get_Scene().NativeHeight;

						// round to the nearest pixel
						EditLeft.Text   = ((int) (rect.Left * scene_width + 0.5f)).ToString();
						EditTop.Text    = ((int) (rect.Top * scene_height + 0.5f)).ToString();
						// use high rounding for width and height so objects in successive positions remain adjacent
						EditWidth.Text  = ((int) Math.Floor(rect.Width * scene_width + 0.5f)).ToString();
						EditHeight.Text = ((int) Math.Floor(rect.Height * scene_height + 0.5f)).ToString();
						break;
					}

					case CoordSystem.RelativePixelCoords: 
					{
						RectangleF rect = Window_To_Scene(GUIComponent.WorldBounds);
						int scene_width  = GUIComponent.Get_Scene().NativeWidth;
						int scene_height = GUIComponent.Get_Scene().NativeHeight;
						// Left and Top are offsets from the parent's scene-fraction origin, scaled
						// to pixels; width and height need no offset and match the world pixel
						// case.
						RectangleF parent_rect = Window_To_Scene(GUIComponent.Parent.WorldBounds);

						// round to the nearest pixel
						EditLeft.Text   = ((int) ((rect.Left - parent_rect.Left) * scene_width + 0.5f)).ToString();
						EditTop.Text    = ((int) ((rect.Top - parent_rect.Top) * scene_height + 0.5f)).ToString();
						// use high rounding for width and height so objects in successive positions remain adjacent
						EditWidth.Text  = ((int) Math.Floor(rect.Width * scene_width + 0.5f)).ToString();
						EditHeight.Text = ((int) Math.Floor(rect.Height * scene_height + 0.5f)).ToString();
						break;
					}
				}
			}
		}

		#region Changed Events
		/// <summary>
		/// A radio change fires twice, once for the button being cleared and once for the one being
		/// set. Only the checked one changes the mode, and both refresh the boxes.
		/// </summary>
		private void WorldButton_CheckedChanged(object sender, EventArgs e)
		{
			if (GUIComponent == null)
				return;

			if (WorldButton.Checked == true) 
				SelectedCoordSystem = CoordSystem.WorldCoords;

			Update_Edit_Boxes();
		}


		private void RelativeButton_CheckedChanged(object sender, EventArgs e)
		{
			if (GUIComponent == null)
				return;

			if (RelativeButton.Checked == true) 
				SelectedCoordSystem = CoordSystem.RelativeCoords;

			Update_Edit_Boxes();
		}
		#endregion

		#region Validation Events
		/// <summary>
		/// Runs when focus leaves the Left box. It reads the component's current rectangle in the
		/// selected system, replaces only X and submits the result, so the other three values come
		/// from the component and not from the other boxes.
		/// </summary>
		private void EditLeft_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (GUIComponent == null)
				return;

			try 
			{
				switch (SelectedCoordSystem) 
				{
					case CoordSystem.WorldCoords: 
					{
						RectangleF rect  = Window_To_Scene(GUIComponent.WorldBounds);
						// float.Parse follows the current culture's number format. The pixel modes
						// use int.Parse, so a fractional pixel value such as 12.5 is rejected
						// there.
						rect.X = float.Parse(EditLeft.Text);

						Set_Target_Bounds(rect, true);
						break;
					}

					case CoordSystem.RelativeCoords: 
					{
						RectangleF rect = GUIComponent.Bounds;
						rect.X = float.Parse(EditLeft.Text);

						Set_Target_Bounds(rect, false);
						break;
					}

					case CoordSystem.WorldPixelCoords: 
					{
						RectangleF rect  = Window_To_Scene(GUIComponent.WorldBounds);
						int pixel_value  = int.Parse(EditLeft.Text);
						int scene_width  = GUIComponent.Get_Scene().NativeWidth;

						// Pixel input is turned back into a scene fraction: 160 in a 640-wide
						// scene gives X = 0.25.
						rect.X = ((float) pixel_value) / ((float) scene_width);

						Set_Target_Bounds(rect, true);
						break;
					}

					case CoordSystem.RelativePixelCoords: 
					{
						RectangleF rect  = Window_To_Scene(GUIComponent.WorldBounds);
						int pixel_value  = int.Parse(EditLeft.Text);
						int scene_width  = GUIComponent.Get_Scene().NativeWidth;
					        
						rect.X = ((float) pixel_value) / ((float) scene_width);
						// Adding the parent's scene-fraction Left turns the relative offset into a
						// world position, which is why this branch submits with world set to true.
						rect.X = rect.X + Window_To_Scene(GUIComponent.Parent.WorldBounds).Left;

						Set_Target_Bounds(rect, true);
						break;
					}
				}

				// This is reached only when parsing and the command succeeded. Clearing the error
				// and refreshing the editor window's selection highlights keeps the canvas in step
				// with the new bounds.
				LeftError.SetError(EditLeft, null);
				GUIEditorForm editor_form = GUIEditorForm.EditorInstance;
				editor_form.EditorWindow.Refresh_Selection_Highlights();
			}
			catch 
			{
				// Any exception raised in the try lands here, not only parse failures. Cancelling
				// the event keeps focus in the box, and selecting its text lets the user retype at
				// once.
				EditLeft.SelectAll();
				e.Cancel = true;
				LeftError.SetError(EditLeft, "Please enter a properly formatted number");				
			}
		}


		/// <summary>
		/// Mirrors EditLeft_Validating for Y, dividing pixel input by the scene's native height
		/// instead of its width.
		/// </summary>
		private void EditTop_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (GUIComponent == null)
				return;

			try 
			{
				switch (SelectedCoordSystem) 
				{
					case CoordSystem.WorldCoords: 
					{
						RectangleF rect   = Window_To_Scene(GUIComponent.WorldBounds);
						rect.Y = float.Parse(EditTop.Text);

						Set_Target_Bounds(rect, true);
						break;
					}

					case CoordSystem.RelativeCoords: 
					{
						RectangleF rect = GUIComponent.Bounds;
						rect.Y = float.Parse(EditTop.Text);

						Set_Target_Bounds(rect, false);
						break;
					}

					case CoordSystem.WorldPixelCoords: 
					{
						RectangleF rect   = Window_To_Scene(GUIComponent.WorldBounds);
						int pixel_value   = int.Parse(EditTop.Text);
						int scene_height  = GUIComponent.Get_Scene().NativeHeight;

						rect.Y = ((float) pixel_value) / ((float) scene_height);

						Set_Target_Bounds(rect, true);
						break;
					}

					case CoordSystem.RelativePixelCoords: 
					{
						RectangleF rect    = Window_To_Scene(GUIComponent.WorldBounds);
						int pixel_value    = int.Parse(EditTop.Text);
						int scene_height   = GUIComponent.Get_Scene().NativeHeight;
						rect.Y = ((float) pixel_value) / ((float) scene_height);
						rect.Y = rect.Y + Window_To_Scene(GUIComponent.Parent.WorldBounds).Top;
                            
						Set_Target_Bounds(rect, true);
						break;
					}
				}

				TopError.SetError(EditTop, null);
				GUIEditorForm editor_form = GUIEditorForm.EditorInstance;
				editor_form.EditorWindow.Refresh_Selection_Highlights();
			}
			catch 
			{
				EditTop.SelectAll();
				e.Cancel = true;
				TopError.SetError(EditTop, "Please enter a properly formatted number");				
			}
		}

		/// <summary>
		/// For a scene, the box holds its native pixel width, which is set directly without a
		/// command. For any other component, width is parsed per mode as in EditLeft_Validating,
		/// with negative results rejected and zero allowed.
		/// </summary>
		private void EditWidth_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (GUIComponent == null)
				return;

			try 
			{
				SceneClass scene = GUIComponent as SceneClass;
				if (scene != null) 
				{
					int width = int.Parse(EditWidth.Text);
					// Zero or negative scene widths are rejected; this value is the divisor in
					// every pixel conversion.
					if (width <= 0)
						throw new System.ArgumentException();
					scene.NativeWidth = width;
					WidthError.SetError(EditWidth, null);
					// This return leaves the try block before the shared highlight refresh below.
					return;
				}
				else 
				{
					switch (SelectedCoordSystem) 
					{
						case CoordSystem.WorldCoords: 
						{
							RectangleF rect = Window_To_Scene(GUIComponent.WorldBounds);
							rect.Width = float.Parse(EditWidth.Text);
							// The ArgumentException thrown here is caught below and shown as the
							// same error as a parse failure.
							if (rect.Width < 0)
								throw new System.ArgumentException();

							Set_Target_Bounds(rect, true);
							break;
						}

						case CoordSystem.RelativeCoords: 
						{
							RectangleF rect = GUIComponent.Bounds;
							rect.Width = float.Parse(EditWidth.Text);
							if (rect.Width < 0)
								throw new System.ArgumentException();

							Set_Target_Bounds(rect, false);
							break;
						}

						case CoordSystem.WorldPixelCoords: 
						{
							RectangleF rect  = Window_To_Scene(GUIComponent.WorldBounds);
							int pixel_value  = int.Parse(EditWidth.Text);
							int scene_width  = GUIComponent.Get_Scene().NativeWidth;

							rect.Width = ((float) pixel_value) / ((float) scene_width);
							if (rect.Width < 0)
								throw new System.ArgumentException();

							Set_Target_Bounds(rect, true);
							break;
						}

						case CoordSystem.RelativePixelCoords: 
						{
							RectangleF rect    = Window_To_Scene(GUIComponent.WorldBounds);
							int pixel_value    = int.Parse(EditWidth.Text);
							int scene_width    = GUIComponent.Get_Scene().NativeWidth;

							// Width is a size, not a position, so no parent offset is added even
							// in relative pixel mode.
							rect.Width = ((float) pixel_value) / ((float) scene_width);
							if (rect.Width < 0)
								throw new System.ArgumentException();

							Set_Target_Bounds(rect, true);
							break;
						}
					}
				}

				WidthError.SetError(EditWidth, null);
				GUIEditorForm editor_form = GUIEditorForm.EditorInstance;
				editor_form.EditorWindow.Refresh_Selection_Highlights();
			}
			catch 
			{
				EditWidth.SelectAll();
				e.Cancel = true;
				WidthError.SetError(EditWidth, "Please enter a properly formatted positive number");				
			}
		}


		/// <summary>
		/// Mirrors EditWidth_Validating for height, using NativeHeight for scenes and for pixel
		/// conversions.
		/// </summary>
		private void EditHeight_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (GUIComponent == null)
				return;

			try 
			{
				SceneClass scene = GUIComponent as SceneClass;
				if (scene != null) 
				{
					int height = int.Parse(EditHeight.Text);
					if (height <= 0)
						throw new System.ArgumentException();
					scene.NativeHeight = height;
					HeightError.SetError(EditHeight, null);
					return;
				}
				else 
				{
					switch (SelectedCoordSystem) 
					{
						case CoordSystem.WorldCoords: 
						{
							RectangleF rect   = Window_To_Scene(GUIComponent.WorldBounds);
							rect.Height = float.Parse(EditHeight.Text);
							if (rect.Height < 0)
								throw new System.ArgumentException();

							Set_Target_Bounds(rect, true);
							break;
						}

						case CoordSystem.RelativeCoords: 
						{
							RectangleF rect = GUIComponent.Bounds;
							rect.Height = float.Parse(EditHeight.Text);
							if (rect.Height < 0)
								throw new System.ArgumentException();

							Set_Target_Bounds(rect, false);
							break;
						}

						case CoordSystem.WorldPixelCoords: 
						{
							RectangleF rect   = Window_To_Scene(GUIComponent.WorldBounds);
							int pixel_value   = int.Parse(EditHeight.Text);
							int scene_height  = GUIComponent.Get_Scene().NativeHeight;

							rect.Height = ((float) pixel_value) / ((float) scene_height);
							if (rect.Height < 0)
								throw new System.ArgumentException();

							Set_Target_Bounds(rect, true);
							break;
						}

						case CoordSystem.RelativePixelCoords: 
						{
							RectangleF rect    = Window_To_Scene(GUIComponent.WorldBounds);
							int pixel_value    = int.Parse(EditHeight.Text);
							int scene_height   = GUIComponent.Get_Scene().NativeHeight;

							rect.Height = ((float) pixel_value) / ((float) scene_height);
							if (rect.Height < 0)
								throw new System.ArgumentException();

							Set_Target_Bounds(rect, true);
							break;
						}
					}
				}

				HeightError.SetError(EditHeight, null);
				GUIEditorForm editor_form = GUIEditorForm.EditorInstance;
				editor_form.EditorWindow.Refresh_Selection_Highlights();
			}
			catch 
			{
				EditHeight.SelectAll();
				e.Cancel = true;
				HeightError.SetError(EditHeight, "Please enter a properly formatted positive number");				
			}
		}
		#endregion

		#region Changed Events
		private void RelativePixelButton_CheckedChanged(object sender, EventArgs e)
		{
			if (GUIComponent == null)
				return;

			if (RelativePixelButton.Checked == true) 
				SelectedCoordSystem = CoordSystem.RelativePixelCoords;

			Update_Edit_Boxes();
		}

		private void WorldPixelButton_CheckedChanged(object sender, EventArgs e)
		{
			if (GUIComponent == null)
				return;

			if (WorldPixelButton.Checked == true) 
				SelectedCoordSystem = CoordSystem.WorldPixelCoords;

			Update_Edit_Boxes();
		}
		#endregion

		#region KeyPress Events

		/// <summary>
		/// Enter moves focus to the next tab stop, wrapping at the end, which makes the box being
		/// left raise its Validating event and commit its value.
		/// </summary>
		private void EditBounds_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r') 
			{
				Control control = sender as Control;
				this.SelectNextControl(control, true, true, true, true);
			}
		}
		#endregion



		/// <summary>
		/// Refreshing on every paint keeps the boxes in step with bounds changed elsewhere, and it
		/// also rewrites any box text not yet validated.
		/// </summary>
		private void BoundsControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Update_Edit_Boxes();
		}

		/// <summary>
		/// Wraps the rectangle in a ChangeBoundsCommand and hands it to the editor window's
		/// Perform_Command; world tells the command whether the rectangle is a world scene fraction
		/// or relative Bounds. Nothing happens when the editor form or its window is absent.
		/// </summary>
		private void Set_Target_Bounds(RectangleF bounds, bool world) 
		{
			GUIEditorForm editor_form = GUIEditorForm.EditorInstance;
			if (editor_form != null) 
			{
				if (editor_form.EditorWindow != null) 
				{
					ChangeBoundsCommand command = new ChangeBoundsCommand(GUIComponent, bounds, world);
					editor_form.EditorWindow.Perform_Command(command);
				}
			}
		}

		/// <summary>
		/// Maps a world rectangle into fractions of the scene's world bounds, so the scene's
		/// top-left is 0,0 and its full size is 1. Positions are offset and then divided, while
		/// sizes are only divided.
		/// </summary>
		private RectangleF Window_To_Scene(RectangleF rect) 
		{
			RectangleF new_rect = new RectangleF();
			RectangleF scene_rect = GUIComponent.Get_Scene().WorldBounds;
                
			new_rect.X = (rect.X - scene_rect.X) / scene_rect.Width;
			new_rect.Y = (rect.Y - scene_rect.Y) / scene_rect.Height;
			new_rect.Width =  rect.Width / scene_rect.Width;
			new_rect.Height =  rect.Height / scene_rect.Height;

			return new_rect;
		}
	}	
}
