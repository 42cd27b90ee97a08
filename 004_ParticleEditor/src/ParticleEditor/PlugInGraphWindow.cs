/*
 * Hosts the keyframe editors for particle parameters: a main graph (lifetime 0..1 on X, value on
 * Y) plus stacked strip graphs for color and texture-range keys, each paired with a panel that
 * previews the keys. A point is dragged in three steps: mouse down records the start in shared
 * fields (DragGraph, DragIndex, StartPair, StartX, StartY), mouse move adds the cursor's offset to
 * that start while sender equals DragGraph, and mouse up sorts the points, calls Update_Parameter
 * and notifies the parent form. All graphs share these drag fields, so only one drag can run at a
 * time. Edits first go through Make_Modifiable on the emitter file, and the click is dropped if
 * that fails. Each strip graph and its preview panel reach each other through ControlTagClass
 * tags. Added controls are stacked from YPosition and tracked so that Clear_Additional_Controls
 * can remove them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ZedGraph;
using PGImageNET;


namespace ParticleEditor
{
	public partial class PlugInGraphWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Y coordinate for the next dynamically added row. It starts 10 pixels below the
		/// instruction label, and each Add_* call advances it by each control's height plus 5.
		/// </summary>
		int YPosition;
		/// <summary>
		/// Every label, panel, graph and button created by Add_RGBA_Graph or Add_UVDUV_Graph, kept
		/// so that Clear_Additional_Controls can take them off the form.
		/// </summary>
		System.Collections.ArrayList AddedControls;

		string ExecutableDirectory;
		PEUtilClass PEUtil;

		/// <summary>
		/// Held as object, but Parameters_Modified casts it to Form1, so the window must be built
		/// with a Form1 parent.
		/// </summary>
		object ParentForm;

		PointF StartPt;
		/// <summary>
		/// Graph coordinates of the mouse at drag start. The move handlers subtract these from the
		/// current position to get the drag offset. The Ctrl-click handlers also reuse them as the
		/// new key's position.
		/// </summary>
		double StartX;
		double StartY;

		/// <summary>
		/// Index of the grabbed point within its curve's point list, filled by FindNearestPoint. It
		/// is also used to pick the point to remove.
		/// </summary>
		int DragIndex;
		/// <summary>
		/// Value of the point when the drag began. The new position is this plus the mouse offset,
		/// so the point keeps its distance from the cursor instead of jumping under it.
		/// </summary>
		PointPair StartPair;
		/// <summary>
		/// Backs SelectedCurve. The Shift-Ctrl branch of the main mouse-down handler writes to it
		/// directly through FindNearestPoint, bypassing Select_Curve.
		/// </summary>
		CurveItem SelectedCurveVar;

		/// <summary>
		/// Graph control with a drag in progress, or null. Move and up handlers act only when their
		/// sender equals this, so events from other graphs are ignored during a drag.
		/// </summary>
		ZedGraphControl DragGraph;
		/// <summary>
		/// Curve found under the mouse on a strip graph. The main graph drags SelectedCurve
		/// instead.
		/// </summary>
		CurveItem DragCurve;

		/// <summary>
		/// True while Space is held. The main graph then pins the dragged point's Y to 0.
		/// </summary>
		bool LockYZero;
		/// <summary>
		/// Where the dragged point would be without the Y lock. It is restored when Space is
		/// released, so the point returns to follow the cursor.
		/// </summary>
		PointPair UnlockedPair;
		
		private System.Windows.Forms.Label GraphMouseInstructionsLabel;
		private ZedGraph.ZedGraphControl KeyFrameGraph;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// executabe_directory is the base for the default and browsed texture paths, and pe_util
		/// loads those textures.
		/// </summary>
		public PlugInGraphWindow(object parent_form, string executabe_directory, PEUtilClass pe_util)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ParentForm = parent_form;
			ExecutableDirectory = executabe_directory;
			PEUtil = pe_util;

			StartPair = null;
			SelectedCurve = null;

			DragGraph = null;
			DragCurve = null;

			//
			// Keyframe Graph Settings
			//

			GraphPane mGP = KeyFrameGraph.GraphPane;
			// Set the titles and axis labels
			mGP.Title.Text = "Keyframe Graph";
			mGP.XAxis.Title.Text = "Lifetime";
			mGP.YAxis.Title.Text = "Parameter";

			// Chart background is a 45-degree gradient from white to light goldenrod. The strip
			// graphs use the same fill.
			mGP.Chart.Fill = new Fill( Color.White, Color.LightGoldenrodYellow, 45.0f );

			// X spans 0..1, the same range the drag handlers clamp to. Y starts at -30..30, and
			// vertical pan and zoom stay enabled so the user can change it.
			mGP.XAxis.Scale.Min = 0;
			mGP.XAxis.Scale.Max = 1;
			mGP.YAxis.Scale.Min = -30;
			mGP.YAxis.Scale.Max = 30;

			KeyFrameGraph.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(KeyFrameGraph_MouseDownEvent);
			KeyFrameGraph.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(KeyFrameGraph_MouseMoveEvent);
			KeyFrameGraph.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(KeyFrameGraph_MouseUpEvent);

			// These handlers drive the Space-bar Y lock during drags on the main graph.
			KeyFrameGraph.KeyDown += new KeyEventHandler(KeyFrameGraph_KeyDownEvent);
			KeyFrameGraph.KeyUp += new KeyEventHandler(KeyFrameGraph_KeyUpEvent);

			LockYZero = false;
			
			// With the designer layout (label at y 379, height 29), the first added row starts at
			// 418.
			YPosition = GraphMouseInstructionsLabel.Location.Y + GraphMouseInstructionsLabel.Height + 10;
			AddedControls = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Exposes the main graph so the caller can add curves to it. Each curve's Tag must be a
		/// ParameterKeyData, because Select_Curve and the mouse handlers cast it.
		/// </summary>
		public ZedGraphControl MainGraph
		{
			get { return KeyFrameGraph; }
		}

		/// <summary>
		/// Setting this does not change any highlight. Use Select_Curve to swap the selection and
		/// update Select/Deselect on the key data.
		/// </summary>
		public CurveItem SelectedCurve
		{
			get { return SelectedCurveVar; }
			set { SelectedCurveVar = value; }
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.GraphMouseInstructionsLabel = new System.Windows.Forms.Label();
			this.KeyFrameGraph = new ZedGraph.ZedGraphControl();
			this.SuspendLayout();
			// 
			// GraphMouseInstructionsLabel
			// 
			this.GraphMouseInstructionsLabel.Location = new System.Drawing.Point(12, 379);
			this.GraphMouseInstructionsLabel.Name = "GraphMouseInstructionsLabel";
			this.GraphMouseInstructionsLabel.Size = new System.Drawing.Size(544, 29);
			this.GraphMouseInstructionsLabel.TabIndex = 7;
			this.GraphMouseInstructionsLabel.Text = @"Mouse Controls:
Ctrl-LeftClick in active line adds a new point.
ShiftCtrl-LeftClick in active line removes a point.
Middle-Click allows panning of the graph.
Click and Drag on a point to move it.
Hold Spacebar to lock Y value to 0 when dragging.";
			// 
			// KeyFrameGraph
			// 
			this.KeyFrameGraph.Dock = System.Windows.Forms.DockStyle.Top;
			this.KeyFrameGraph.IsAutoScrollRange = false;
			this.KeyFrameGraph.IsEnableHPan = true;
			this.KeyFrameGraph.IsEnableHZoom = false;
			this.KeyFrameGraph.IsEnableVPan = true;
			this.KeyFrameGraph.IsEnableVZoom = true;
			this.KeyFrameGraph.IsPrintFillPage = true;
			this.KeyFrameGraph.IsPrintKeepAspectRatio = true;
			this.KeyFrameGraph.IsScrollY2 = false;
			this.KeyFrameGraph.IsShowContextMenu = true;
			this.KeyFrameGraph.IsShowCopyMessage = true;
			this.KeyFrameGraph.IsShowCursorValues = false;
			this.KeyFrameGraph.IsShowHScrollBar = false;
			this.KeyFrameGraph.IsShowPointValues = false;
			this.KeyFrameGraph.IsShowVScrollBar = false;
			this.KeyFrameGraph.IsZoomOnMouseCenter = false;
			this.KeyFrameGraph.Location = new System.Drawing.Point(0, 0);
			this.KeyFrameGraph.Name = "KeyFrameGraph";
			this.KeyFrameGraph.PanButtons = System.Windows.Forms.MouseButtons.Middle;
			this.KeyFrameGraph.PanButtons2 = System.Windows.Forms.MouseButtons.None;
			this.KeyFrameGraph.PanModifierKeys2 = System.Windows.Forms.Keys.None;
			this.KeyFrameGraph.PointDateFormat = "g";
			this.KeyFrameGraph.PointValueFormat = "G";
			this.KeyFrameGraph.ScrollMaxX = 0;
			this.KeyFrameGraph.ScrollMaxY = 0;
			this.KeyFrameGraph.ScrollMaxY2 = 0;
			this.KeyFrameGraph.ScrollMinX = 0;
			this.KeyFrameGraph.ScrollMinY = 0;
			this.KeyFrameGraph.ScrollMinY2 = 0;
			this.KeyFrameGraph.Size = new System.Drawing.Size(568, 376);
			this.KeyFrameGraph.TabIndex = 6;
			this.KeyFrameGraph.ZoomButtons = System.Windows.Forms.MouseButtons.None;
			this.KeyFrameGraph.ZoomButtons2 = System.Windows.Forms.MouseButtons.None;
			this.KeyFrameGraph.ZoomModifierKeys = System.Windows.Forms.Keys.None;
			this.KeyFrameGraph.ZoomModifierKeys2 = System.Windows.Forms.Keys.None;
			this.KeyFrameGraph.ZoomStepFraction = 0.5;
			// 
			// PlugInGraphWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(568, 748);
			this.ControlBox = false;
			this.Controls.Add(this.KeyFrameGraph);
			this.Controls.Add(this.GraphMouseInstructionsLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(576, 1200);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(576, 500);
			this.Name = "PlugInGraphWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "PlugInGraphWindow";
			this.Load += new System.EventHandler(this.PlugInGraphWindow_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Removes every curve from the main graph. SelectedCurve is left as it was and the graph
		/// is not refreshed here.
		/// </summary>
		public void Clear_Main_Control()
		{
			KeyFrameGraph.GraphPane.CurveList.Clear();
		}

		/// <summary>
		/// Takes every tracked control off the form, then resets YPosition to its starting value so
		/// that new rows stack from the top again.
		/// </summary>
		public void Clear_Additional_Controls()
		{
			for (int i = 0; i < AddedControls.Count; i++)
			{
				Controls.Remove((Control)AddedControls[i]);
			}

			YPosition = GraphMouseInstructionsLabel.Location.Y + GraphMouseInstructionsLabel.Height + 10;
			AddedControls.Clear();

			Refresh();
		}

		/// <summary>
		/// Deselects the old curve's key data, stores the new curve and selects its key data, then
		/// redraws. Passing null just clears the selection.
		/// </summary>
		public void Select_Curve(CurveItem new_selected_curve)
		{
			if (SelectedCurve != null)
				((ParameterKeyData)SelectedCurve.Tag).Deselect();
			SelectedCurve = new_selected_curve;
			if (new_selected_curve != null)
				((ParameterKeyData)SelectedCurve.Tag).Select();

			KeyFrameGraph.Refresh();
		}

		/// <summary>
		/// Returning true tells ZedGraph the click was handled and stops its default processing.
		/// Returning false lets it do its own work, such as middle-button panning.
		/// </summary>
		private bool KeyFrameGraph_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
		{
			// Save the mouse location
			PointF mousePt = new PointF( e.X, e.Y );
			// Find out which curve it is (if any) that is under the mouse
			GraphPane mGP = sender.GraphPane;
			ParameterKeyData dragKeyData, data;
			// Call FindNearestPoint to see if one of the points was clicked
			

			CurveItem nearCurve = null;

			// A plain click grabs the nearest point on any curve and makes that curve the
			// selection.
			if (Control.ModifierKeys == Keys.None)
			{
				if (mGP.FindNearestPoint( mousePt,
				out nearCurve, out DragIndex ))
				{
					// Clear all highlight
					Select_Curve(nearCurve);

					dragKeyData = (ParameterKeyData)SelectedCurve.Tag;

					// On a read-only file the click only tries to make it modifiable and is
					// consumed. No drag starts, so the user must click again to drag.
					if (dragKeyData.EmitterFile.ReadOnly)
					{
						Make_Modifiable(dragKeyData.EmitterFile);
						return true;
					}

					// Save the current screen pos to calc delta when moving
					StartPt = mousePt;
					// Two separate copies: StartPair stays fixed as the drag origin, and
					// UnlockedPair is updated on every move.
					StartPair = new PointPair(SelectedCurve[DragIndex]);

					UnlockedPair = new PointPair(SelectedCurve[DragIndex]);

					// Keep track of which GraphPane the drag was started in
					DragGraph = sender;
				
					// Get the current graph screen position of the data point
					double dummy;
					// ReverseTransform returns X, X2, Y and Y2 positions. Only the primary X and Y
					// are kept.
					mGP.ReverseTransform( mousePt,
						out StartX, out _, out StartY, out dummy );
				
					return true;
				}
			}
			else if (Control.ModifierKeys == Keys.Control && SelectedCurve != null)
			{
				// Ctrl-click adds a key at the mouse position to the selected curve, even when no
				// point is near. Sort_Points keeps the keys in X order, and Update_Parameter
				// pushes the change to the parameter.
				data = (ParameterKeyData)SelectedCurve.Tag;
				// If the file cannot be made modifiable the click is consumed and nothing is
				// added. On success the parent has already been notified by the wrapper.
				if (!Make_Modifiable(data.EmitterFile))
					return true; // don't care about value of changed_file

				double dummy;
				mGP.ReverseTransform( mousePt,
						out StartX, out _, out StartY, out dummy );

				data.GraphPoints.Add(StartX, StartY);
				
				data.Sort_Points();
				data.Update_Parameter();

				KeyFrameGraph.Refresh();
				return true;
			}
			else if (Control.ModifierKeys == (Keys.Shift | Keys.Control) && 
				SelectedCurve != null && 
				mGP.FindNearestPoint(mousePt, out SelectedCurveVar, out DragIndex))
			{
				// Reached only when FindNearestPoint found a point. That call also replaced
				// SelectedCurveVar with the curve nearest the mouse.
				data = (ParameterKeyData)SelectedCurve.Tag;

				if (!Make_Modifiable(data.EmitterFile))
					return true; // don't care about value of changed_file

				// Remove point and redraw.
				data.GraphPoints.Remove(SelectedCurve.Points[DragIndex]);

				// Removing a key keeps the others in X order, so no sort is needed before
				// Update_Parameter.
				data.Update_Parameter();
				KeyFrameGraph.Refresh();
				return true;
			}

			// Other modifier combinations go to ZedGraph's default handling.
			return false;
		}

		/// <summary>
		/// Moves the grabbed point while a drag started on this same graph. Points are not
		/// re-sorted until mouse up, so a point can pass its neighbours mid-drag.
		/// </summary>
		private bool KeyFrameGraph_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e)
		{	
			// Get the mouse position in pixels
			PointF mousePt = new PointF( e.X, e.Y );
			GraphPane mGP = sender.GraphPane;

			// Test to see if a point drag is in progress
			if ( sender == DragGraph )
			{
				double newX, newY, dummy;
				// Convert the mouse position to graph coordinates
				mGP.ReverseTransform( mousePt,
					out newX, out _, out newY, out dummy );

				// Calc how far away the mouse is from the original value
				PointPair startPair = StartPair;
				// Example: the point starts at (0.4, 5) and is grabbed at graph (0.42, 6). With
				// the mouse now at (0.52, 3), the point moves to (0.5, 2).
				PointPair newPair = new PointPair(startPair.X + (newX - StartX), 
					startPair.Y + (newY - StartY));

				// Limit x to between 0 and 1.  Graph should already be limited, but ...
				if (newPair.X < 0) 
					newPair.X = 0;
				// X is clamped to the lifetime range [0, 1].
				if (newPair.X > 1) 
					newPair.X = 1;

				// Recorded before the Y lock, so releasing Space can restore the free position.
				UnlockedPair = new PointPair(newPair);
				if (LockYZero)
					newPair.Y = 0;

				// Update the point, and refresh
				((PointPairList)SelectedCurve.Points)[DragIndex] = newPair;
				// Only the control that sent the event is redrawn.
				sender.Refresh();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Ends the drag: sorts the keys into X order, pushes them to the parameter and notifies
		/// the parent. It returns false so ZedGraph still finishes its own mouse-up handling.
		/// </summary>
		private bool KeyFrameGraph_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
		{
			if (sender == DragGraph)
			{
				DragGraph = null;
				ParameterKeyData data = (ParameterKeyData)SelectedCurve.Tag;
				data.Sort_Points();

				data.Update_Parameter();

				KeyFrameGraph.Refresh();
				Parameters_Modified();
			}

			return false;
		}

		/// <summary>
		/// Space turns on the Y lock. If a drag is running, the grabbed point snaps to Y 0 at once
		/// rather than waiting for the next mouse move.
		/// </summary>
		private void KeyFrameGraph_KeyDownEvent(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				LockYZero = true;
				if (DragGraph != null)
				{
					// Y is set on the stored point, which is then written back to the same index.
					PointPair pair = SelectedCurve.Points[DragIndex];
					pair.Y = 0;
					((PointPairList)SelectedCurve.Points)[DragIndex] = pair;
					((ZedGraphControl)sender).Refresh();
				}
			}
		}

		/// <summary>
		/// Releasing Space turns the lock off and puts back UnlockedPair, the position the cursor
		/// would give without the lock.
		/// </summary>
		private void KeyFrameGraph_KeyUpEvent(object sender, KeyEventArgs e)
		{
			if (LockYZero)
			{
				if (e.KeyCode == Keys.Space)
				{
					LockYZero = false;
					if (DragGraph != null)
					{
						((PointPairList)SelectedCurve.Points)[DragIndex] = UnlockedPair;
						((ZedGraphControl)sender).Refresh();
					}
				}
			}
		}

		/// <summary>
		/// Adds a row containing a name label, a 490x32 gradient preview panel and a 490x32 strip
		/// graph, moving YPosition down 74 pixels in total. The caller must then add one curve
		/// whose Tag is ParameterKeyData and whose point Tags are RGBAWrapperClass. The paint and
		/// mouse handlers read CurveList[0] and cast these tags.
		/// </summary>
		public ZedGraphControl Add_RGBA_Graph(string name)
		{
			ZedGraphControl graph;

			System.Windows.Forms.Label pointName = new System.Windows.Forms.Label();
			pointName.Text = name;
			pointName.Location = new Point(10, YPosition);
			pointName.Width = 40;
			pointName.TextAlign = ContentAlignment.MiddleRight;
			this.Controls.Add(pointName);
			AddedControls.Add(pointName);

			Panel colorPanel = new Panel();
			colorPanel.BackColor = System.Drawing.SystemColors.Window;
			colorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			colorPanel.Location = new Point(60, YPosition);
			colorPanel.Name = "ColorPanel";
			colorPanel.Size = new System.Drawing.Size(490, 32);
			colorPanel.Paint += new PaintEventHandler(RGBA_Panel_Paint);
			this.Controls.Add(colorPanel);
			AddedControls.Add(colorPanel);

			// 32 pixels of panel height plus a 5-pixel gap.
			YPosition += colorPanel.Height + 5;

			graph = new ZedGraphControl();

			graph.IsAutoScrollRange = false;
			// Pan, zoom, scroll bars and the context menu are turned off, so the mouse handlers
			// below are the only way to interact.
			graph.IsEnableHPan = false;
			graph.IsEnableHZoom = false;
			graph.IsEnableVPan = false;
			graph.IsEnableVZoom = false;
			graph.IsScrollY2 = false;
			graph.IsShowContextMenu = false;
			graph.IsShowCopyMessage = false;
			graph.IsShowCursorValues = false;
			graph.IsShowHScrollBar = false;
			graph.IsShowPointValues = false;
			graph.IsShowVScrollBar = false;
			graph.IsZoomOnMouseCenter = false;
			graph.Location = new Point(60, YPosition);
			graph.Name = "zedGraphControl1";
			graph.PanModifierKeys2 = Keys.None;
			graph.PointDateFormat = "g";
			graph.PointValueFormat = "G";
			graph.ScrollMaxX = 0;
			graph.ScrollMaxY = 0;
			graph.ScrollMaxY2 = 0;
			graph.ScrollMinX = 0;
			graph.ScrollMinY = 0;
			graph.ScrollMinY2 = 0;
			graph.Size = new System.Drawing.Size(490, 32);
			graph.ZoomButtons = System.Windows.Forms.MouseButtons.None;
			graph.ZoomButtons2 = System.Windows.Forms.MouseButtons.None;
			graph.ZoomModifierKeys = System.Windows.Forms.Keys.None;
			graph.ZoomModifierKeys2 = System.Windows.Forms.Keys.None;
			graph.ZoomStepFraction = 0.1;

			graph.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(RGBAGraphControl_MouseDownEvent);
			graph.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(RGBAGraphControl_MouseMoveEvent);
			graph.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(RGBAGraphControl_MouseUpEvent);

			GraphPane colorPane = graph.GraphPane;
			colorPane.Title.IsVisible = false;
			colorPane.BaseDimension = 1;
			colorPane.XAxis.IsVisible = false;
			colorPane.YAxis.IsVisible = false;
			colorPane.Legend.IsVisible = false;
			colorPane.Chart.Border.IsVisible = false;

			RectangleF r = colorPane.Rect;
			r = new RectangleF(r.X + 1, r.Y + 1, r.Width - 2, r.Height - 2);
			colorPane.Chart.Rect = r;

			colorPane.XAxis.Scale.Min = 0;
			colorPane.XAxis.Scale.Max = 1;
			// The Y range is a tiny band around 0. Keys sit on the centre line, and only their X
			// position and Tag carry data.
			colorPane.YAxis.Scale.Max = .05;
			colorPane.YAxis.Scale.Min = -.05;
			colorPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45.0f );

			// AxisChange recalculates the axes after the fixed scale limits are set.
			graph.AxisChange();

			this.Controls.Add(graph);
			AddedControls.Add(graph);

			YPosition += graph.Height + 5;

			// The tags link both ways: the panel's painter reaches the graph's keys, and the
			// graph's handlers repaint the panel.
			colorPanel.Tag = new ControlTagClass(null, graph);
			graph.Tag = new ControlTagClass(null, colorPanel);

			return graph;
		}

		/// <summary>
		/// Paints the color strip. It fills white, draws a row of circle outlines as a backdrop for
		/// translucent colors, then fills the space between each pair of neighbouring keys with
		/// one-pixel vertical lines whose color is lerped between the two keys.
		/// </summary>
		private void RGBA_Panel_Paint(object sender, PaintEventArgs e)
		{
			Panel colorPanel = (Panel)sender;
			ZedGraphControl graph = (ZedGraphControl)((ControlTagClass)colorPanel.Tag).LinkedControl;
			// Expects CurveList[0] to exist with at least one key, because keys[0] is read
			// unconditionally.
			PointPairList keyframePoints = (PointPairList)graph.GraphPane.CurveList[0].Points;
			RGBAWrapperClass color = new RGBAWrapperClass();

			Graphics colorGraphics = colorPanel.CreateGraphics();
			colorGraphics.FillRectangle(Brushes.White, 0, 0, colorPanel.Width, colorPanel.Height);

			// draws the transparent image over the whole color gradient panel
			Pen borderPen = new Pen(Color.Black, 1);

			// With the 32-pixel panel the circles are 24 pixels wide and start every 12 pixels, so
			// each one overlaps half of the next.
			int CircleWidth = colorPanel.Height - 8;

			int currentWidth = 0;
			while (currentWidth < colorPanel.Width)
			{
				colorGraphics.DrawEllipse(borderPen, currentWidth, 4, CircleWidth, CircleWidth);
				currentWidth += CircleWidth / 2;
			}

			RGBAWrapperClass currentColor, nextColor;

			// scales to current axis
			float xScale = colorPanel.Width;
			float keyframeRange = (float)graph.GraphPane.XAxis.Scale.Max - 
				(float)graph.GraphPane.XAxis.Scale.Min;
			float keyframeMin = (float)graph.GraphPane.XAxis.Scale.Min;

			nextColor = (RGBAWrapperClass)keyframePoints[0].Tag;
			// Key X is mapped to a pixel column: (X - min) / range * width. With range 0..1 and
			// width 490, X 0.5 maps to column 245.
			int nextX = (int)((keyframePoints[0].X - keyframeMin) / keyframeRange * xScale);
			for (int i = 1; i < keyframePoints.Count; i++)
			{
				currentColor = (RGBAWrapperClass)keyframePoints[i].Tag;
				int currentX = (int)((keyframePoints[i].X - keyframeMin) / keyframeRange * xScale);
				
				int xPos = nextX;
				// Keys on the same column, or out of order, draw nothing.
				if (xPos < currentX)
				{
					float totalColorSteps = (currentX - nextX);
					
					for (int colorStep = 0; colorStep < totalColorSteps; colorStep++, xPos++)
					{
						// Example: keys at columns 0 and 245 give 245 steps. Column 49 uses t =
						// 49/245 = 0.2.
						color.Lerp(nextColor, currentColor, colorStep / totalColorSteps);

						// Components in 0..1 are scaled to 0..255 and rounded by adding .5, so 0.5
						// becomes 128. The & 0xff keeps each result within a byte.
						Color tempColor = Color.FromArgb
							((int)(color.a * 255 + .5) & 0xff,
							(int)(color.r * 255 + .5) & 0xff,
							(int)(color.g * 255 + .5) & 0xff,
							(int)(color.b * 255 + .5) & 0xff);

						borderPen.Color = tempColor;
						
						Point tempPoint = new Point(xPos, colorPanel.Height);
						Point tempPoint2 = new Point(xPos, 0);

						colorGraphics.DrawLine(borderPen, tempPoint2, tempPoint);						
					}
				}
				
				nextColor = currentColor;
				nextX = currentX;
			}

			// The Graphics object came from CreateGraphics rather than the event args, so it is
			// disposed here.
			if (colorGraphics != null) colorGraphics.Dispose();
		}

		/// <summary>
		/// Alt-click edits a key's color, Ctrl-click inserts a key, Shift-Ctrl-click removes one,
		/// and a plain click starts a horizontal drag.
		/// </summary>
		private bool RGBAGraphControl_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
		{
			// Save the mouse location
			PointF mousePt = new PointF( e.X, e.Y );
			GraphPane mGP = sender.GraphPane;

			// Test to see if the alt key is down
			if (Control.ModifierKeys == Keys.Alt)
			{
				//GraphPane.FindNearestPoint actually extends the movable region
				// to the entire graph.

				// Call FindNearestPoint to see if one of the points was clicked
				if (mGP.FindNearestPoint( mousePt,
					out DragCurve, out DragIndex ))
				{
					ParameterKeyData data = (ParameterKeyData)sender.GraphPane.CurveList[0].Tag;
					// This calls the file's own Make_Modifiable, so the parent is not notified
					// until a color is actually chosen.
					if (!data.EmitterFile.Make_Modifiable())
						return true;

					// Save the current screen pos to calc delta when moving
					PointPair pair = DragCurve[DragIndex];
					// The stored key is changed in place by setting its Tag to the chosen color.
					RGBAWrapperClass oldColor = (RGBAWrapperClass)pair.Tag;

					// Pops up the color picker
					RGBAColorPicker picker = new RGBAColorPicker();
					picker.R = oldColor.r;
					picker.G = oldColor.g;
					picker.B = oldColor.b;
					picker.A = oldColor.a;
					// Cancelling returns false and leaves the key unchanged.
					if (picker.ShowDialog() != DialogResult.OK)
						return false;

					// Sets the new color
					pair.Tag = new RGBAWrapperClass(picker.R, picker.G, picker.B, picker.A);

					sender.Refresh();
					((Control)((ControlTagClass)((Control)sender).Tag).LinkedControl).Refresh();

					data.Update_Parameter();
					Parameters_Modified();
						
					return true;
				}
			}
			// Test to see if the Ctrl key was pressed
			else if (Control.ModifierKeys == Keys.Control) //add tickmark
			{
				// Inserts a key at the mouse X with Y 0, sorts it into place, and offers the color
				// interpolated from its neighbours as the picker's starting value.
				CurveItem selectedCurve = sender.GraphPane.CurveList[0];
				ParameterKeyData data = (ParameterKeyData)selectedCurve.Tag;

				if (!data.EmitterFile.Make_Modifiable())
					return true; // don't care about value of file_changed

				ZedGraphControl graph = sender;

				double dummy;
				GraphPane pane = graph.GraphPane;
				pane.ReverseTransform(mousePt, 
					out StartX, out _, out StartY, out dummy );

				PointPair pair = new PointPair();
				pair.X = StartX; 
				pair.Y = 0;
				PointPairList list = (PointPairList)selectedCurve.Points;
				list.Add(pair);
				list.Sort(SortType.XValues);

				int NewIndex = list.IndexOf(pair);
				// The interpolation reads the keys just before and after the new one, so the click
				// is expected to fall between two existing keys.
				PointPair prevPair = (list[NewIndex - 1]);
				PointPair nextPair = (list[NewIndex + 1]);
				RGBAWrapperClass prevColor = (RGBAWrapperClass)(list[NewIndex - 1].Tag);
				RGBAWrapperClass nextColor = (RGBAWrapperClass)(list[NewIndex + 1].Tag);

				RGBAWrapperClass color = new RGBAWrapperClass();
				RGBAColorPicker picker = new RGBAColorPicker();

				// t is the new key's fraction of the gap. Neighbours at 0.2 and 0.6 with a click
				// at 0.3 give t = 0.25.
				color.Lerp(prevColor, nextColor, 
					(float)((StartX - prevPair.X) / (nextPair.X - prevPair.X)));
				list[NewIndex].Tag = color;

				
				picker.R = color.r;
				picker.G = color.g;
				picker.B = color.b;
				picker.A = color.a;

				if (picker.ShowDialog(this) != DialogResult.OK)
				{
					// On cancel the inserted key is taken out again, so the list is back as it
					// was.
					list.Remove(pair);
					return false;
				}

				list[NewIndex].Tag = new RGBAWrapperClass(picker.R, picker.G, picker.B, picker.A);
				sender.Refresh();
				((Control)((ControlTagClass)((Control)sender).Tag).LinkedControl).Refresh();

				data.Update_Parameter();
				Parameters_Modified();
				return true;
			}

			else if (Control.ModifierKeys == (Keys.Control | Keys.Shift)) //remove tickmark
			{	ParameterKeyData data = (ParameterKeyData)sender.GraphPane.CurveList[0].Tag;

				// The wrapper runs before the hit test, so the parent is notified even when no key
				// is near the click.
				if (!Make_Modifiable(data.EmitterFile))
					return true; // don't care about value of file_changed

				if (mGP.FindNearestPoint( mousePt,
					out DragCurve, out DragIndex ))
				{
					((PointPairList)sender.GraphPane.CurveList[0].Points).Remove(DragCurve[DragIndex]);

					sender.Refresh();
					((Control)((ControlTagClass)((Control)sender).Tag).LinkedControl).Refresh();

					data.Update_Parameter();
					return true;
				}
			}
			else if ( mGP.FindNearestPoint( mousePt,
				out DragCurve, out DragIndex ) )
			{
				// Keys on curves not on the first Y axis are not dragged.
				if (DragCurve.YAxisIndex != 0)
					return false;

				ParameterKeyData data = (ParameterKeyData)DragCurve.Tag;
				// As on the main graph, a read-only file only gets the make-modifiable attempt,
				// and the click is consumed.
				if (data.EmitterFile.ReadOnly)
				{
					Make_Modifiable(data.EmitterFile);
					return true;
				}

				//Get the curve and index number of the control point that was clicked
				StartPt = mousePt;
				StartPair = DragCurve[DragIndex];			
				DragGraph = sender;
				double dummy;
				mGP.ReverseTransform( mousePt,
					out StartX, out _, out StartY, out dummy );

				// Save the axis scaling if clicked on.
				if (DragCurve.IsY2Axis)
					StartY = dummy;

				return true;
			}

			return false;
		}

		/// <summary>
		/// Moves the key horizontally only: Y stays at its start value, and the Tag is copied so
		/// the color stays with the key.
		/// </summary>
		private bool RGBAGraphControl_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e)
		{	
			// Get the mouse position in pixels
			PointF mousePt = new PointF( e.X, e.Y );
			GraphPane mGP = sender.GraphPane;

			if (sender == DragGraph)
			{
				double x, y, dummy;
				// Convert the mouse position to graph coordinates
				mGP.ReverseTransform( mousePt,
					out x, out _, out y, out dummy );

				if (DragCurve.IsY2Axis)
					y = dummy;

				// Calc how far away the mouse is from the original value
				PointPair startPair = StartPair;
				PointPair newPair = new PointPair(startPair.X + (x - StartX), startPair.Y); 
				newPair.Tag = StartPair.Tag;

				// Limit x to between 0 and 1.  Graph should already be limited, but ...
				if (newPair.X < 0) 
					newPair.X = 0;
				// Clamped to [0, 1], the same as on the main graph.
				if (newPair.X > 1) 
					newPair.X = 1;

				((PointPairList)DragCurve.Points)[DragIndex] = newPair;
				sender.Refresh();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Ends a strip drag: sorts the keys into X order, repaints the graph and its gradient
		/// panel, and pushes and reports the change.
		/// </summary>
		private bool RGBAGraphControl_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
		{
			if (sender == DragGraph)
			{
				CurveItem selectedCurve = sender.GraphPane.CurveList[0];
				PointPairList list = (PointPairList)selectedCurve.Points;
				DragGraph = null;
				list.Sort(SortType.XValues);

				sender.Refresh();
				((Control)((ControlTagClass)((Control)sender).Tag).LinkedControl).Refresh();

				ParameterKeyData data = (ParameterKeyData)selectedCurve.Tag;
				data.Update_Parameter();
				Parameters_Modified();
			}

			return false;
		}

		/// <summary>
		/// Builds the same label, panel and graph row as Add_RGBA_Graph, plus a Pick Texture button
		/// below it. YPosition moves down 99 pixels in total (37 + 37 + 25). Key Tags must be
		/// Vector4WrapperClass. The texture preview and its file path live in the panel's
		/// ControlTagClass.
		/// </summary>
		public ZedGraphControl Add_UVDUV_Graph(string name)
		{
			ZedGraphControl graph;

			System.Windows.Forms.Label pointName = new System.Windows.Forms.Label();
			pointName.Text = name;
			pointName.Location = new Point(10, YPosition);
			pointName.Width = 40;
			pointName.TextAlign = ContentAlignment.MiddleRight;
			this.Controls.Add(pointName);
			AddedControls.Add(pointName);

			Panel texturePanel = new Panel();
			texturePanel.BackColor = System.Drawing.SystemColors.Window;
			texturePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			texturePanel.Location = new Point(60, YPosition);
			texturePanel.Name = "TexturePanel";
			texturePanel.Size = new System.Drawing.Size(490, 32);

			texturePanel.Paint += new PaintEventHandler(Texture_Panel_Paint);
			this.Controls.Add(texturePanel);
			AddedControls.Add(texturePanel);

			YPosition += texturePanel.Height + 5;

			graph = new ZedGraphControl();

			graph.IsAutoScrollRange = false;
			graph.IsEnableHPan = false;
			graph.IsEnableHZoom = false;
			graph.IsEnableVPan = false;
			graph.IsEnableVZoom = false;
			graph.IsScrollY2 = false;
			graph.IsShowContextMenu = false;
			graph.IsShowCopyMessage = false;
			graph.IsShowCursorValues = false;
			graph.IsShowHScrollBar = false;
			graph.IsShowPointValues = false;
			graph.IsShowVScrollBar = false;
			graph.IsZoomOnMouseCenter = false;
			graph.Location = new Point(60, YPosition);
			graph.Name = "zedGraphControl";
			graph.PanModifierKeys2 = Keys.None;
			graph.PointDateFormat = "g";
			graph.PointValueFormat = "G";
			graph.ScrollMaxX = 0;
			graph.ScrollMaxY = 0;
			graph.ScrollMaxY2 = 0;
			graph.ScrollMinX = 0;
			graph.ScrollMinY = 0;
			graph.ScrollMinY2 = 0;
			graph.Size = new System.Drawing.Size(490, 32);
			graph.ZoomButtons = System.Windows.Forms.MouseButtons.Left;
			graph.ZoomButtons2 = System.Windows.Forms.MouseButtons.None;
			graph.ZoomModifierKeys = System.Windows.Forms.Keys.None;
			graph.ZoomModifierKeys2 = System.Windows.Forms.Keys.None;
			graph.ZoomStepFraction = 0.1;

			graph.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(UVDUVGraphControl_MouseDownEvent);
			graph.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(UVDUVGraphControl_MouseMoveEvent);
			graph.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(UVDUVGraphControl_MouseUpEvent);

			GraphPane pane = graph.GraphPane;
			pane.Title.IsVisible = false;
			pane.BaseDimension = 1;
			pane.XAxis.IsVisible = false;
			pane.YAxis.IsVisible = false;
			pane.Legend.IsVisible = false;
			pane.Chart.Border.IsVisible = false;

			RectangleF r = pane.Rect;
			r = new RectangleF(r.X + 1, r.Y + 1, r.Width - 2, r.Height - 2);
			pane.Chart.Rect = r;

			pane.XAxis.Scale.Min = 0;
			pane.XAxis.Scale.Max = 1;
			pane.YAxis.Scale.Max = .05;
			pane.YAxis.Scale.Min = -.05;
			pane.Chart.Fill = new Fill( Color.White, Color.LightGoldenrodYellow, 45.0f );

			graph.AxisChange();

			this.Controls.Add(graph);
			AddedControls.Add(graph);

			YPosition += graph.Height + 5;

			Button texturePick = new Button();
			texturePick.Location = new Point(60, YPosition);
			texturePick.Text = "Pick Texture";
			texturePick.Width = 80;
			texturePick.Height = 20;
			texturePick.Click += new EventHandler(UVDUVPick_Button_Clicked);

			this.Controls.Add(texturePick);
			AddedControls.Add(texturePick);

			YPosition += texturePick.Height + 5;

			texturePanel.Tag = new ControlTagClass(null, graph);
			graph.Tag = new ControlTagClass(null, texturePanel);
			// The button's tag points at the panel, so the click handler can store a newly picked
			// texture where the painter reads it.
			texturePick.Tag = new ControlTagClass(null, texturePanel);


			// Which texture to load at first.
			ControlTagClass tag = (ControlTagClass)texturePanel.Tag;
			// The default texture path is relative to the executable directory.
			string FileName = ExecutableDirectory + @"\..\Art\Textures\Game\p_particle_master.tga";
			tag.Texture = PEUtil.Load_Texture(FileName);
			tag.TextureFile = FileName;

			return graph;
		}

		/// <summary>
		/// For each key, copies the texture region described by its Tag into a temporary bitmap and
		/// draws it scaled into a 28-pixel square centred on the key's column. Nothing is painted
		/// while no texture is loaded.
		/// </summary>
		private void Texture_Panel_Paint(object sender, PaintEventArgs e)
		{
			Panel colorPanel = (Panel)sender;
			ControlTagClass data = (ControlTagClass)colorPanel.Tag;
			Bitmap image = data.Texture;

			if (image != null)
			{
				Bitmap texture = image;
				FastBitmap textureData = new FastBitmap(texture);
				ZedGraphControl graph = (ZedGraphControl)((ControlTagClass)colorPanel.Tag).LinkedControl;
				PointPairList keyframePoints = (PointPairList)graph.GraphPane.CurveList[0].Points;
				
				Graphics graphics = colorPanel.CreateGraphics();
				graphics.FillRectangle(Brushes.LightGray, 0, 0, colorPanel.Width, colorPanel.Height);

				// scales to current axis
				float xScale = colorPanel.Width;
				float keyframeRange = (float)graph.GraphPane.XAxis.Scale.Max - 
					(float)graph.GraphPane.XAxis.Scale.Min;
				float keyframeMin = (float)graph.GraphPane.XAxis.Scale.Min;

				for (int i = 0; i < keyframePoints.Count; i++)
				{
					Vector4WrapperClass uvRange = (Vector4WrapperClass)keyframePoints[i].Tag;
					int xPosition = (int)((keyframePoints[i].X - keyframeMin) / keyframeRange * xScale);
					// The square runs from x-14 to x+14 for a 32-pixel panel, which centres it on
					// the key.
					Rectangle displayRange = new Rectangle(xPosition - colorPanel.Height / 2 + 2, 1, 
						colorPanel.Height - 4, colorPanel.Height - 4);

					// draws part of texture on given area

					float xFactor = (float)texture.Width;
					float yFactor = (float)texture.Height;

					// X and Y are the region's start and Z and W its size, all as fractions of the
					// texture. On a 256x256 texture, (0.5, 0, 0.25, 0.25) copies a 64x64 block
					// starting at pixel (128, 0).
					int startX = (int)(uvRange.X * xFactor);
					int startY = (int)(uvRange.Y * yFactor);
					int endX = (int)(uvRange.Z * xFactor);
					int endY = (int)(uvRange.W * yFactor);

					Bitmap tempImage = new Bitmap(endX, endY);
					FastBitmap tempImageData = new FastBitmap(tempImage);

					Color tempColor = new Color();

					for (int xPos = 0; xPos < endX; xPos++)
						for (int yPos = 0; yPos < endY; yPos++)
						{
							int imageXPos = startX + xPos;
							tempColor = textureData.GetPixel(imageXPos, yPos + startY);
							tempImageData.SetPixel(xPos, yPos, tempColor);
						}

					// Each temporary bitmap is released before it is drawn. The source texture is
					// released once after all keys are drawn.
					tempImageData.Release();

					graphics.FillRectangle(Brushes.Black, displayRange);
					graphics.DrawImage(tempImage, displayRange);
				}
				if (graphics != null) graphics.Dispose();
				textureData.Release();
			}
		}

		

		/// <summary>
		/// Reads CurveList[0] and the linked panel before checking modifiers, so the graph needs a
		/// curve and a tag before any click.
		/// </summary>
		private bool UVDUVGraphControl_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
		{
			PointF mousePt = new PointF( e.X, e.Y );
			GraphPane mGP = sender.GraphPane;
			ParameterKeyData data = (ParameterKeyData)mGP.CurveList[0].Tag;
			PointPairList list = (PointPairList)mGP.CurveList[0].Points;
			Control linked = ((ControlTagClass)sender.Tag).LinkedControl;
			double dummy;

			// Alt-click edits the texture range of a key in the UV picker
			if (Control.ModifierKeys == Keys.Alt)
			{
				if (mGP.FindNearestPoint( mousePt, out DragCurve, out DragIndex ))
				{
					if (!data.EmitterFile.Make_Modifiable())
						return true;

					Vector4WrapperClass range = (Vector4WrapperClass)DragCurve[DragIndex].Tag;
					// The picker opens on the texture currently shown in this row's panel, so
					// picked ranges refer to that texture.
					TextureUVPickerDialog picker = new TextureUVPickerDialog(ExecutableDirectory, ((ControlTagClass)linked.Tag).TextureFile, PEUtil);
					picker.U = range.X;
					picker.V = range.Y;
					picker.DU = range.Z;
					picker.DV = range.W;
					if (picker.ShowDialog(this) != DialogResult.OK)
						return false;

					// A fresh wrapper replaces the Tag, so the old range object is not modified.
					DragCurve[DragIndex].Tag = new Vector4WrapperClass(picker.U, picker.V, picker.DU, picker.DV);
					sender.Refresh();
					linked.Refresh();

					data.Update_Parameter();
					Parameters_Modified();
					return true;
				}
			}
			else if (Control.ModifierKeys == Keys.Control) //add key with its neighbour's range
			{
				if (!Make_Modifiable(data.EmitterFile))
					return true;

				mGP.ReverseTransform(mousePt, out StartX, out _, out StartY, out dummy);
				PointPair pair = new PointPair(StartX, 0);
				list.Add(pair);
				list.Sort(SortType.XValues);
				int index = list.IndexOf(pair);
				// A new key copies its left neighbour's range. When it lands first, it copies the
				// key after it. When it is the only key, it gets (0, 0, 1, 1), the whole texture.
				// Example: with keys at 0.2 and 0.8, a click at 0.1 gives index 0 and copies the
				// key at 0.2.
				Vector4WrapperClass range = list.Count > 1 ? (Vector4WrapperClass)list[index > 0 ? index - 1 : 1].Tag : new Vector4WrapperClass(0, 0, 1, 1);
				// Copied into a new wrapper, so later edits to one key do not change its
				// neighbour.
				list[index].Tag = new Vector4WrapperClass(range.X, range.Y, range.Z, range.W);

				sender.Refresh();
				linked.Refresh();
				data.Update_Parameter();
				return true;
			}
			else if (Control.ModifierKeys == (Keys.Control | Keys.Shift)) //remove key
			{
				if (!Make_Modifiable(data.EmitterFile))
					return true;

				// Make_Modifiable already ran and notified the parent before this hit test.
				if (mGP.FindNearestPoint( mousePt, out DragCurve, out DragIndex ))
				{
					list.Remove(DragCurve[DragIndex]);
					sender.Refresh();
					linked.Refresh();
					data.Update_Parameter();
					return true;
				}
			}
			else if ( mGP.FindNearestPoint( mousePt, out DragCurve, out DragIndex ) )
			{
				// A read-only file consumes the click without starting a drag.
				if (data.EmitterFile.ReadOnly)
				{
					Make_Modifiable(data.EmitterFile);
					return true;
				}

				StartPt = mousePt;
				StartPair = DragCurve[DragIndex];
				DragGraph = sender;
				mGP.ReverseTransform(mousePt, out StartX, out _, out StartY, out dummy);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Same horizontal-only drag as the color strip. Y is held and the Tag travels with the
		/// moved key.
		/// </summary>
		private bool UVDUVGraphControl_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e)
		{	
			// Get the mouse position in pixels
			PointF mousePt = new PointF( e.X, e.Y );
			GraphPane mGP = sender.GraphPane;

			if (sender == DragGraph)
			{
				double x, y, dummy;
				// Convert the mouse position to graph coordinates
				mGP.ReverseTransform( mousePt,
					out x, out _, out y, out dummy );

				if (DragCurve.IsY2Axis)
					y = dummy;

				// Calc how far away the mouse is from the original value
				PointPair startPair = StartPair;
				PointPair newPair = new PointPair(startPair.X + (x - StartX), startPair.Y); 
				newPair.Tag = StartPair.Tag;

				// Limit x to between 0 and 1.  Graph should already be limited, but ...
				if (newPair.X < 0) 
					newPair.X = 0;
				if (newPair.X > 1) 
					newPair.X = 1;

				((PointPairList)DragCurve.Points)[DragIndex] = newPair;
				sender.Refresh();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Sorts the dragged keys back into X order, pushes the change, then repaints the graph and
		/// its texture panel.
		/// </summary>
		private bool UVDUVGraphControl_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
		{
			if (sender == DragGraph)
			{
				CurveItem selectedCurve = sender.GraphPane.CurveList[0];
				PointPairList list = (PointPairList)selectedCurve.Points;
				DragGraph = null;
				list.Sort(SortType.XValues);

				ParameterKeyData data = (ParameterKeyData)selectedCurve.Tag;
				data.Update_Parameter();
				Parameters_Modified();

				sender.Refresh();
				((Control)((ControlTagClass)((Control)sender).Tag).LinkedControl).Refresh();
			}

			return false;
		}

		/// <summary>
		/// Lets the user pick a .tga file, starting in the game textures folder. If Load_Texture
		/// returns null, the panel keeps its previous texture and file name.
		/// </summary>
		private void UVDUVPick_Button_Clicked(object sender, EventArgs e)
		{
			OpenFileDialog openFile = new OpenFileDialog();

			openFile.DefaultExt = "tga";
			openFile.Filter = "tga files(*.tga)|*.tga";
			openFile.InitialDirectory = ExecutableDirectory + @"\..\Art\Textures\Game";

			if (openFile.ShowDialog() == DialogResult.OK)
			{
				Panel colorPanel = (Panel)((ControlTagClass)((Button)sender).Tag).LinkedControl;

				// Which texture to load.
				string FileName = openFile.FileName;

				Bitmap temp = PEUtil.Load_Texture(FileName);

				if (temp != null)
				{
					((ControlTagClass)colorPanel.Tag).Texture = temp;
					((ControlTagClass)colorPanel.Tag).TextureFile = FileName;
					// Invalidate queues a repaint, which redraws every key's crop from the new
					// texture.
					colorPanel.Invalidate();
				}
			}
		}

		/// <summary>
		/// Tries to make the emitter file modifiable and, on success, notifies the parent form.
		/// Callers generally consume the click when this returns false.
		/// </summary>
		private bool Make_Modifiable(EmitterFileClass emitter_file)
		{
			if (!emitter_file.Make_Modifiable())
				return false;

			Parameters_Modified();
			return true;
		}

		/// <summary>
		/// Forwards change notifications to the owning Form1.
		/// </summary>
		private void Parameters_Modified()
		{
			((Form1)ParentForm).Parameters_Modified();
		}

		/// <summary>
		/// Wired to Load in InitializeComponent but does nothing.
		/// </summary>
		private void PlugInGraphWindow_Load(object sender, EventArgs e)
		{
		
		}
	}
}
