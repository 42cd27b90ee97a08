/*
 * Edits a scene's native size, pivot and script sharing, writing each change back to the
 * SceneClass given to Set_From_Scene. Every handler uses the stored Scene, so Set_From_Scene has
 * to run before the user edits anything. A size change is committed when the dial loses focus, on
 * mouse up if the value differs from the scene, or on Enter. Each commit rescales every
 * sub-component by the ratio of the edit window's client size before and after the change. The
 * pivot dial maxima follow the native size.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZenvoTia.GUI;

namespace GUIEditor
{
	public class ScenePropertiesPage : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Filled from the same scene through Set_From_Scriptable.
		/// </summary>
		private GUIEditor.ScriptablePropertiesPage ScriptableProperties;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown WidthDial;
		private System.Windows.Forms.NumericUpDown HeightDial;
		private System.Windows.Forms.NumericUpDown YPivotDial;
		private System.Windows.Forms.NumericUpDown XPivotDial;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox ShareScriptsCheck;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Null until Set_From_Scene assigns it.
		/// </summary>
		private SceneClass Scene = null;

		public ScenePropertiesPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ScriptableProperties = new GUIEditor.ScriptablePropertiesPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.HeightDial = new System.Windows.Forms.NumericUpDown();
			this.WidthDial = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.YPivotDial = new System.Windows.Forms.NumericUpDown();
			this.XPivotDial = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.ShareScriptsCheck = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.HeightDial)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.WidthDial)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.YPivotDial)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.XPivotDial)).BeginInit();
			this.SuspendLayout();
			// 
			// ScriptableProperties
			// 
			this.ScriptableProperties.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.ScriptableProperties.Location = new System.Drawing.Point(0, 152);
			this.ScriptableProperties.Name = "ScriptableProperties";
			this.ScriptableProperties.Size = new System.Drawing.Size(192, 440);
			this.ScriptableProperties.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.HeightDial);
			this.groupBox1.Controls.Add(this.WidthDial);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(176, 48);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Size";
			// 
			// HeightDial
			// 
			this.HeightDial.Location = new System.Drawing.Point(112, 16);
			this.HeightDial.Maximum = new decimal(new int[] {
																												768,
																												0,
																												0,
																												0});
			this.HeightDial.Minimum = new decimal(new int[] {
																												1,
																												0,
																												0,
																												0});
			this.HeightDial.Name = "HeightDial";
			this.HeightDial.Size = new System.Drawing.Size(48, 20);
			this.HeightDial.TabIndex = 3;
			this.HeightDial.Value = new decimal(new int[] {
																											768,
																											0,
																											0,
																											0});
			this.HeightDial.Leave += new System.EventHandler(this.Height_Changed);
			this.HeightDial.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HeightDial_MouseUp);
			this.HeightDial.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HeightDial_KeyDown);
			// 
			// WidthDial
			// 
			this.WidthDial.Location = new System.Drawing.Point(32, 16);
			this.WidthDial.Maximum = new decimal(new int[] {
																											 1024,
																											 0,
																											 0,
																											 0});
			this.WidthDial.Minimum = new decimal(new int[] {
																											 1,
																											 0,
																											 0,
																											 0});
			this.WidthDial.Name = "WidthDial";
			this.WidthDial.Size = new System.Drawing.Size(48, 20);
			this.WidthDial.TabIndex = 2;
			this.WidthDial.Value = new decimal(new int[] {
																										 1024,
																										 0,
																										 0,
																										 0});
			this.WidthDial.Leave += new System.EventHandler(this.Width_Changed);
			this.WidthDial.MouseUp += new System.Windows.Forms.MouseEventHandler(this.WidthDial_MouseUp);
			this.WidthDial.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WidthDial_KeyDown);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(96, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(14, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Y";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(14, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "X";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.YPivotDial);
			this.groupBox2.Controls.Add(this.XPivotDial);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Location = new System.Drawing.Point(8, 64);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(176, 48);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Pivot";
			// 
			// YPivotDial
			// 
			this.YPivotDial.Location = new System.Drawing.Point(112, 16);
			this.YPivotDial.Maximum = new decimal(new int[] {
																											768,
																											0,
																											0,
																											0});
			this.YPivotDial.Name = "YPivotDial";
			this.YPivotDial.Size = new System.Drawing.Size(48, 20);
			this.YPivotDial.TabIndex = 7;
			this.YPivotDial.ValueChanged += new System.EventHandler(this.Pivot_Changed);
			this.YPivotDial.Leave += new System.EventHandler(this.Pivot_Changed);
			// 
			// XPivotDial
			// 
			this.XPivotDial.Location = new System.Drawing.Point(32, 16);
			this.XPivotDial.Maximum = new decimal(new int[] {
																											 1024,
																											 0,
																											 0,
																											 0});
			this.XPivotDial.Name = "XPivotDial";
			this.XPivotDial.Size = new System.Drawing.Size(48, 20);
			this.XPivotDial.TabIndex = 6;
			this.XPivotDial.ValueChanged += new System.EventHandler(this.Pivot_Changed);
			this.XPivotDial.Leave += new System.EventHandler(this.Pivot_Changed);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(96, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(14, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Y";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(16, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(14, 13);
			this.label4.TabIndex = 4;
			this.label4.Text = "X";
			// 
			// ShareScriptsCheck
			// 
			this.ShareScriptsCheck.AutoSize = true;
			this.ShareScriptsCheck.Location = new System.Drawing.Point(16, 122);
			this.ShareScriptsCheck.Name = "ShareScriptsCheck";
			this.ShareScriptsCheck.Size = new System.Drawing.Size(87, 17);
			this.ShareScriptsCheck.TabIndex = 3;
			this.ShareScriptsCheck.Text = "Share scripts";
			this.ShareScriptsCheck.UseVisualStyleBackColor = true;
			this.ShareScriptsCheck.CheckedChanged += new System.EventHandler(this.ShareScriptsCheck_CheckedChanged);
			// 
			// ScenePropertiesPage
			// 
			this.Controls.Add(this.ShareScriptsCheck);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.ScriptableProperties);
			this.Name = "ScenePropertiesPage";
			this.Size = new System.Drawing.Size(192, 592);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.HeightDial)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.WidthDial)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.YPivotDial)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.XPivotDial)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public void Set_From_Scene( SceneClass scene )
		{
			Scene = scene;

			Point scene_pivot = Scene.Pivot;
			// The pivot dial maxima follow this scene's size before the values are set, so a
			// range left over from another scene cannot make the Value assignment throw.
			XPivotDial.Maximum = Scene.NativeWidth;
			YPivotDial.Maximum = Scene.NativeHeight;
			XPivotDial.Value = scene_pivot.X;
			YPivotDial.Value = scene_pivot.Y;

			// The size dials accept 1..1024 and 1..768, so assigning a native size outside those
			// ranges throws ArgumentOutOfRangeException.
			WidthDial.Value = Scene.NativeWidth;
			HeightDial.Value = Scene.NativeHeight;
			ShareScriptsCheck.Checked = Scene.ShareScripts;

			ScriptableProperties.Set_From_Scriptable(scene);
		}

		/// <summary>
		/// Reads the edit window's client width and height before and after NativeWidth is set,
		/// then rescales every sub-component by the resulting ratios.
		/// </summary>
		private void Width_Changed(object sender, System.EventArgs e)
		{
			if (GUIEditorForm.EditorInstance.EditorWindow == null)
				return;

			ArrayList components = new ArrayList();
			ArrayList rectangles = new ArrayList();
			Scene.Collect_All_Sub_Components(components);

			float old_window_width, old_window_height, x_ratio, y_ratio;
			int i;
			ComponentClass component;
			RectangleF rect;

			old_window_width = GUIEditorForm.EditorInstance.EditorWindow.ClientSize.Width;
			old_window_height = GUIEditorForm.EditorInstance.EditorWindow.ClientSize.Height;

			// World bounds are copied before the size changes, and the rescale at the end works
			// from these copies by index.
			foreach (ComponentClass c in components)
				rectangles.Add(c.WorldBounds);

			Scene.NativeWidth = (int)WidthDial.Value;

			// A lower maximum clamps the pivot dial's Value, so the pivot is written back to the
			// scene from the dials.
			XPivotDial.Maximum = WidthDial.Value;

			Scene.Pivot = new Point((int)XPivotDial.Value, (int)YPivotDial.Value);

			// Example: client width going from 800 to 1000 gives x_ratio 0.8, so a component at X
			// 0.5 moves to 0.4.
			x_ratio = old_window_width / GUIEditorForm.EditorInstance.EditorWindow.ClientSize.Width;
			y_ratio = old_window_height / GUIEditorForm.EditorInstance.EditorWindow.ClientSize.Height;

			for (i = 0; i < components.Count; i++)
			{
				component = components[i] as ComponentClass;

				// The scene itself is skipped, since the edit window manages its WorldBounds.
				if (component == Scene)
					continue;

				rect = (RectangleF)rectangles[i];
				rect.X *= x_ratio;
				rect.Y *= y_ratio;
				rect.Width *= x_ratio;
				rect.Height *= y_ratio;
				component.WorldBounds = rect;
			}
		}

		/// <summary>
		/// Mirrors Width_Changed for NativeHeight and the Y pivot maximum.
		/// </summary>
		private void Height_Changed(object sender, System.EventArgs e)
		{
			if (GUIEditorForm.EditorInstance.EditorWindow == null)
				return;

			ArrayList components = new ArrayList();
			ArrayList rectangles = new ArrayList();
			Scene.Collect_All_Sub_Components(components);

			float old_window_width, old_window_height, x_ratio, y_ratio;
			int i;
			ComponentClass component;
			RectangleF rect;

			old_window_width = GUIEditorForm.EditorInstance.EditorWindow.ClientSize.Width;
			old_window_height = GUIEditorForm.EditorInstance.EditorWindow.ClientSize.Height;

			foreach (ComponentClass c in components)
				rectangles.Add(c.WorldBounds);

			Scene.NativeHeight =(int) HeightDial.Value;

			YPivotDial.Maximum = HeightDial.Value;

			Scene.Pivot = new Point((int)XPivotDial.Value, (int)YPivotDial.Value);

			x_ratio = old_window_width / GUIEditorForm.EditorInstance.EditorWindow.ClientSize.Width;
			y_ratio = old_window_height / GUIEditorForm.EditorInstance.EditorWindow.ClientSize.Height;

			for (i = 0; i < components.Count; i++)
			{
				component = components[i] as ComponentClass;

				if (component == Scene)
					continue;

				rect = (RectangleF)rectangles[i];
				rect.X *= x_ratio;
				rect.Y *= y_ratio;
				rect.Width *= x_ratio;
				rect.Height *= y_ratio;
				component.WorldBounds = rect;
			}
		}

		/// <summary>
		/// Also fires while Set_From_Scene fills the dials, because ValueChanged is raised for
		/// changes made in code; Scene is already assigned at that point.
		/// </summary>
		private void Pivot_Changed(object sender, System.EventArgs e)
		{
			Scene.Pivot = new Point((int) XPivotDial.Value, (int) YPivotDial.Value);
		}

		/// <summary>
		/// Committing only on a real difference avoids a full rescale when the mouse is released
		/// without a change.
		/// </summary>
		private void WidthDial_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (WidthDial.Value != Scene.NativeWidth )
				Width_Changed(sender, new System.EventArgs());
		}

		private void HeightDial_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ( HeightDial.Value != Scene.NativeHeight)
				Height_Changed(sender, new System.EventArgs());
		}

		/// <summary>
		/// Enter commits at once instead of waiting for the dial to lose focus.
		/// </summary>
		private void HeightDial_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				Height_Changed(sender, new System.EventArgs());
			}
		}

		private void WidthDial_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				Width_Changed(sender, new System.EventArgs());
			}
		}

		/// <summary>
		/// Takes effect immediately and is not part of the undo history.
		/// </summary>
		private void ShareScriptsCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			Scene.ShareScripts = ShareScriptsCheck.Checked;
		}
	}
}
