/*
 * Exercises editing inside a scene window: creating a scene, drawing each component type,
 * selecting, moving and resizing, aligning and spacing, snapping, linking, zooming, clipboard and
 * tiling, the scene tree, the Properties tab, and the View toggles. The Editor helper supplies
 * gestures in world units (fractions of the scene), which the tests turn into clicks, drags and
 * keys. After each gesture the test reads back the scene model, the window's Selected list or the
 * tree nodes. Several steps also undo and redo to show that each change is a single reversible
 * command, and the Properties test saves and reopens the scene to prove that edits reach the file.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GUIEditor;
using Xunit;
using ZenvoTia.GUI;

public class JobTests
{
    /// <summary>
    /// Tree nodes give their Text and components their Name; any other item type fails the cast.
    /// </summary>
    static string[] Names(IEnumerable items) { return items.Cast<object>().Select(o => o is TreeNode ? ((TreeNode)o).Text : ((ComponentClass)o).Name).ToArray(); }

    [Fact]
    public void File_New_opens_a_scene_of_the_given_name_and_size_with_its_tree()
    {
        Editor ed = new Editor();
        // The New Scene dialog is filled in and closed with OK by setting DialogResult directly,
        // instead of clicking a button.
        Editor.Answer(d => { Editor.F<TextBox>(d, "NameEdit").Text = "Options"; Editor.F<NumericUpDown>(d, "WidthDial").Value = 640;
            Editor.F<NumericUpDown>(d, "HeightDial").Value = 480; d.DialogResult = DialogResult.OK; });
        ed.Click(ed.Form, "FileNewItem_Click");
        Assert.Equal(new object[] { "Options", 640, 480 }, new object[] { ed.Scene.Name, ed.Scene.NativeWidth, ed.Scene.NativeHeight });
        Assert.Same(ed.Form, ed.Window.MdiParent);
        // The tree roots are the scene node, named after the scene, followed by a Scripts node.
        Assert.Equal(new[] { "Options", "Scripts" }, Names(ed.Tree.Nodes));
    }

    [Fact]
    public void Every_draw_tool_creates_its_component_undoably_as_the_selection()
    {
        Editor ed = new Editor();
        // Each tool button name prefix is paired with the component type it must create; fifteen
        // tools in all.
        var tools = new (string, Type)[] { ("Quad", typeof(QuadClass)), ("Scriptable", typeof(ScriptableClass)), ("Text", typeof(TextClass)),
            ("Line", typeof(LineClass)), ("Button", typeof(ButtonClass)), ("Movie", typeof(MovieClass)), ("Model", typeof(ModelClass)),
            ("Clock", typeof(ClockProgressClass)), ("DelegatedRenderable", typeof(DelegatedRenderableClass)), ("ProgressBar", typeof(ProgressBarClass)),
            ("Frame", typeof(FrameClass)), ("EditBox", typeof(EditBoxClass)), ("SliderBar", typeof(SliderBarClass)), ("ListBox", typeof(ListBoxClass)),
            ("ComboBox", typeof(ComboBoxClass)) };
        for (int i = 0; i < tools.Length; i++)
        {
            // Boxes are spaced 0.06 apart and 0.05 wide, so no new box lands on an earlier one.
            ComponentClass c = ed.Draw(tools[i].Item1 + "ToolButton", new RectangleF(0.06f * i, 0.1f, 0.05f, 0.1f));
            Assert.IsType(tools[i].Item2, c);
            // Each new component is appended at index i and becomes the only selected item.
            Assert.Equal(c, ed.Scene.Get_Children()[i]);
            Assert.Single(ed.Window.Selected);
        }
        // Undoing once per tool empties the scene and redoing as many times restores every
        // component, so each draw is exactly one command.
        for (int i = 0; i < tools.Length; i++) ed.Window.Undo();
        Assert.Empty(ed.Scene.Get_Children());
        for (int i = 0; i < tools.Length; i++) ed.Window.Redo();
        Assert.Equal(tools.Length, ed.Scene.Get_Children().Count);
        // A rectangle of zero height still yields a LineClass, since a line may be flat.
        Assert.IsType<LineClass>(ed.Draw("LineToolButton", new RectangleF(0.1f, 0.5f, 0.3f, 0f)));
    }

    [Fact]
    public void Select_by_click_and_marquee_move_by_mouse_and_keys_and_resize_by_a_handle()
    {
        Editor ed = new Editor();
        ComponentClass a = ed.Quad(0.1f, 0.1f), b = ed.Quad(0.5f, 0.1f);
        ed.Tool("SelectToolButton");
        // A drag that starts and ends at one point acts as a click; (0.55, 0.15) lies inside b
        // only.
        ed.Drag(0.55f, 0.15f, 0.55f, 0.15f);
        Assert.Equal(new[] { b }, ed.Window.Selected.Cast<ComponentClass>());
        // The marquee from (0.05, 0.05) to (0.7, 0.3) encloses both quads.
        ed.Drag(0.05f, 0.05f, 0.7f, 0.3f);
        Assert.Equal(2, ed.Window.Selected.Count);
        ed.Select(a);
        // Dragging a from (0.1, 0.1) to (0.2, 0.15) moves it by that offset and keeps its 0.1 by
        // 0.1 size.
        ed.Drag(0.1f, 0.1f, 0.2f, 0.15f);
        Editor.Near(new RectangleF(0.2f, 0.15f, 0.1f, 0.1f), a.WorldBounds);
        // D and Right each nudge one pixel right and W one pixel up, so the net move is two pixels
        // right and one up, measured in client pixels.
        ed.Key(Keys.D); ed.Key(Keys.Right); ed.Key(Keys.W);
        float px = 1f / ed.Window.ClientSize.Width, py = 1f / ed.Window.ClientSize.Height;
        Editor.Near(new RectangleF(0.2f + 2 * px, 0.15f - py, 0.1f, 0.1f), a.WorldBounds);
        RectangleF r = a.WorldBounds;
        // Grabbing the middle of the right edge and dragging 0.1 right widens a by 0.1 and leaves
        // its left, top and height as they were.
        ed.Drag(r.Right, r.Top + r.Height / 2, r.Right + 0.1f, r.Top + r.Height / 2);
        Editor.Near(new RectangleF(r.X, r.Y, r.Width + 0.1f, r.Height), a.WorldBounds);
    }

    [Fact]
    public void Align_space_snap_link_zoom_and_unzoom()
    {
        Editor ed = new Editor();
        // b is 0.2 wide and 0.1 tall; the others use the default quad size.
        ComponentClass a = ed.Quad(0.1f, 0.1f), b = ed.Quad(0.25f, 0.3f, 0.2f, 0.1f), c = ed.Quad(0.6f, 0.5f), s = ed.Scriptable(0.5f, 0.7f);
        ed.Select(a, b, c);
        ed.Click(ed.Window, "AlignLeftsItem_Click");
        // Align Lefts moves every selected left edge to 0.1, the leftmost one (a's); values are
        // rounded to ignore float noise.
        Assert.Equal(new[] { 0.1f, 0.1f, 0.1f }, new[] { a, b, c }.Select(x => (float)Math.Round(x.WorldBounds.X, 4)));
        ed.Window.Undo();
        ed.Click(ed.Window, "SpaceHorizontalItem_Click");
        // After undoing the alignment, the span 0.1 to 0.7 holds widths 0.1 + 0.2 + 0.1 = 0.4,
        // leaving two gaps of 0.1, so b moves to x = 0.3.
        Editor.Near(new RectangleF(0.3f, 0.3f, 0.2f, 0.1f), b.WorldBounds);

        ed.Select(a);
        ed.Tool("SnapToolButton");
        ed.Drag(0.35f, 0.35f, 0.35f, 0.35f);
        // After the snap click a ends at (0.2, 0.3): its right edge meets b's left edge at 0.3 and
        // its top is level with b's top.
        Editor.Near(new RectangleF(0.2f, 0.3f, 0.1f, 0.1f), a.WorldBounds);

        ed.Tool("LinkToolButton");
        ed.Drag(0.6f, 0.8f, 0.6f, 0.8f);
        // Link-clicking on the scriptable makes it the parent of the selected quad, and the tool
        // then returns to Select.
        Assert.Equal(s, a.Parent);
        Assert.True(Editor.F<RadioButton>(ed.Form, "SelectToolButton").Checked);

        ed.Tool("ZoomToolButton");
        ed.Drag(0.2f, 0.2f, 0.6f, 0.6f);
        Assert.True(ed.Window.Zoomed);
        // A right-button mouse-up in the window undoes the zoom.
        Editor.Call(ed.Window, "SceneEditWindow_MouseUp", ed.Window, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
        Assert.False(ed.Window.Zoomed);
    }

    [Fact]
    public void Delete_undo_redo_copy_paste_and_paste_tiles()
    {
        Editor ed = new Editor();
        ComponentClass a = ed.Quad(0.1f, 0.1f), b = ed.Quad(0.3f, 0.1f);
        ed.Select(a);
        // Delete removes the selected quad from the scene.
        ed.Key(Keys.Delete);
        Assert.Equal(new[] { "Quad_2" }, Names(ed.Scene.Get_Children()));
        ed.Click(ed.Window, "EditUndoItem_Click");
        // Undo brings Quad_1 back at the end of the child list, not at its old index.
        Assert.Equal(new[] { "Quad_2", "Quad_1" }, Names(ed.Scene.Get_Children()));
        ed.Click(ed.Window, "EditRedoItem_Click");
        // A redo followed by another undo leaves both quads present for the copy step.
        ed.Click(ed.Window, "EditUndoItem_Click");

        ed.Select(a, b);
        ed.Click(ed.Window, "EditCopyItem_Click");
        ed.Click(ed.Window, "EditPasteItem_Click");
        // Pasting the two copied quads appends them under new names, Quad_3 and Quad_4.
        Assert.Equal(new[] { "Quad_2", "Quad_1", "Quad_3", "Quad_4" }, Names(ed.Scene.Get_Children()));
        Editor.Near(new RectangleF(0.2f, 0, 0.1f, 0.1f), ((ComponentClass)ed.Scene.Get_Children()[3]).WorldBounds);

        ed.Select(b);
        // The first dial of the Paste Tiles dialog is set to 2 before OK.
        Editor.Answer(d => { Editor.F<NumericUpDown[]>(d, "Dials")[0].Value = 2; d.DialogResult = DialogResult.OK; });
        ed.Click(ed.Window, "EditPasteTilesItem_Click");
        Assert.Equal(8, ed.Scene.Get_Children().Count);
        // Tiling raises the child count from 4 to 8, and a single Undo removes all four added
        // tiles.
        ed.Window.Undo();
        Assert.Equal(4, ed.Scene.Get_Children().Count);
    }

    [Fact]
    public void Scene_tree_selects_both_ways_renames_hides_orders_reparents_and_deletes()
    {
        Editor ed = new Editor();
        // The tree tab is made active and events are pumped before the tree is used, and again
        // after expanding below, so its nodes have real bounds for the drop.
        Editor.F<TabControl>(ed.Form, "ControlTabs").SelectedTab = Editor.F<TabPage>(ed.Form, "TreePage");
        Application.DoEvents();
        ComponentClass a = ed.Quad(0.1f, 0.1f), s = ed.Scriptable(0.5f, 0.5f);
        // Creating a component selects its node in the tree.
        Assert.Equal(s, ed.Tree.SelectedNodes[0].Tag);
        ed.Tree.SelectedNodes.Clear();
        // Selection also flows from the tree to the window.
        ed.Tree.SelectedNodes.Add(ed.Node(a));
        Assert.Equal(new[] { a }, ed.Window.Selected.Cast<ComponentClass>());

        ed.Tree.SelectedNode = ed.Node(a);
        ed.Click(ed.Form, "TreeRenameItem_Click");
        // The in-place label editor is a TextBox hosted inside the tree control; ending the edit
        // commits the new name to the component.
        ed.Tree.Controls.OfType<TextBox>().Single().Text = "Logo";
        ed.Node(a).EndEdit(false);
        Assert.Equal("Logo", a.Name);
        Assert.Equal(new[] { "Menu", "Scripts" }, Names(ed.Tree.Nodes));
        Assert.Equal(new[] { "Logo", "Scriptable_1" }, Names(ed.Tree.Nodes[0].Nodes));

        // Unchecking a node hides the component only in the editor: EditorHidden becomes true
        // while Hidden stays false.
        ed.Node(a).Checked = false;
        Assert.True(a.EditorHidden);
        Assert.False(a.Hidden);

        // PageUp key down and up on the tree reverse the order of the two siblings.
        Editor.Call(ed.Form, "SceneTree_KeyDown", ed.Tree, new KeyEventArgs(Keys.PageUp));
        Editor.Call(ed.Form, "SceneTree_KeyUp", ed.Tree, new KeyEventArgs(Keys.PageUp));
        Assert.Equal(new[] { "Scriptable_1", "Logo" }, Names(ed.Tree.Nodes[0].Nodes));

        ed.Tree.ExpandAll();
        Application.DoEvents();
        // The drop point is two pixels inside s's node at mid-height, converted to screen
        // coordinates, which DragEventArgs carries.
        Rectangle target = ed.Node(s).Bounds;
        Point p = ed.Tree.PointToScreen(new Point(target.X + 2, target.Y + target.Height / 2));
        Editor.Call(ed.Form, "SceneTree_DragDrop", ed.Tree, new DragEventArgs(new DataObject(DataFormats.Serializable, ed.Node(a)), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move));
        Assert.Equal(s, a.Parent);
        Assert.Equal(new[] { "Logo" }, Names(ed.Node(s).Nodes));

        ed.Tree.SelectedNodes.Clear();
        ed.Tree.SelectedNodes.Add(ed.Node(s));
        // Deleting the scriptable from the tree also removes the quad now parented under it,
        // leaving the scene empty.
        Editor.Call(ed.Form, "SceneTree_KeyDown", ed.Tree, new KeyEventArgs(Keys.Delete));
        Assert.Empty(ed.Scene.Get_Children());
    }

    [Fact]
    public void Properties_tab_shows_each_type_page_and_edits_bounds_hidden_collision_and_aspect_ratio()
    {
        Editor.InTempDir();
        // An empty font library file is created so the font dialog starts with no fonts.
        System.IO.File.WriteAllText("Data/GUI/FontLibrary.bfd", "");
        Editor ed = new Editor();
        // The default scene is closed before editing fonts, and a new 800 by 600 scene is created
        // afterwards.
        ed.Click(ed.Form, "FileCloseItem_Click");
        Editor.Answer(d => { Editor.Call(d, "AddButton_Click", null, EventArgs.Empty); Editor.F<TextBox>(d, "EditName").Text = "BodyFont";
            Editor.Call(d, "EditName_Validated", null, EventArgs.Empty); Editor.F<NumericUpDown>(d, "PixelSizeDial").Value = 14; Editor.Call(d, "Ok_Click", null, EventArgs.Empty); });
        ed.Click(ed.Form, "FileFontsItem_Click");
        Editor.Call(ed.Form, "Create_New_GUI_Scene", "Menu", 800, 600);
        // Each tool is paired with the type name of the first control the Properties tab shows for
        // it; DelegatedRenderable shows only a CheckBox.
        var pages = new (string, string)[] { ("Quad", "QuadPropertiesPage"), ("Scriptable", "ScriptablePropertiesPage"), ("Text", "TextPropertiesPage"),
            ("Line", "LinePropertiesPage"), ("Button", "ButtonPropertiesPage"), ("Movie", "MoviePropertiesPage"), ("Model", "ModelPropertiesPage"),
            ("Clock", "ClockPropertiesPage"), ("ProgressBar", "ProgressBarPropertiesPage"), ("Frame", "FramePropertiesPage"),
            ("EditBox", "EditBoxPropertiesPage"), ("SliderBar", "SliderPropertiesPage"), ("ListBox", "ListBoxPropertiesPage"),
            ("ComboBox", "ComboBoxPropertiesPage"), ("DelegatedRenderable", "CheckBox") };
        TabPage page = Editor.F<TabPage>(ed.Form, "PropertiesPage");
        foreach (var p in pages)
        {
            ed.Draw(p.Item1 + "ToolButton", new RectangleF(0.1f, 0.1f, 0.2f, 0.1f));
            Assert.Equal(p.Item2, page.Controls[0].GetType().Name);
        }
        ComponentClass c = (ComponentClass)ed.Window.Selected[0];
        ((CheckBox)page.Controls[0]).Checked = true;
        Assert.True(c.MouseCollision);

        BoundsControl bounds = page.Controls.OfType<GroupBox>().SelectMany(g => g.Controls.OfType<BoundsControl>()).Single();
        TextBox left = Editor.F<TextBox>(bounds, "EditLeft");
        // Left shows pixels in the 800-wide scene, 0.1 × 800 = 80; typing 160 and validating gives
        // 160 / 800 = 0.2, which shows as 0.2 once World units are chosen.
        Assert.Equal("80", left.Text);
        left.Text = "160";
        Editor.Call(bounds, "EditLeft_Validating", left, new CancelEventArgs());
        Assert.Equal(0.2f, c.WorldBounds.X, 4);
        Editor.F<RadioButton>(bounds, "WorldButton").Checked = true;
        Assert.Equal("0.2", left.Text);
        // Undo takes back the typed bounds edit.
        ed.Window.Undo();
        Assert.Equal(0.1f, c.WorldBounds.X, 4);

        page.Controls.OfType<CheckBox>().Single(x => x.Text == "Hidden").Checked = true;
        Assert.True(c.Hidden);
        ed.Window.Undo();
        Assert.False(c.Hidden);

        AspectRatioControl aspect = page.Controls.OfType<GroupBox>().SelectMany(g => g.Controls.OfType<AspectRatioControl>()).Single();
        Editor.F<ComboBox>(aspect, "JustificationCombo").SelectedItem = ComponentClass.ScreenJustifyType.Right;
        Assert.Equal(ComponentClass.ScreenJustifyType.Right, c.ScreenJustification);

        // A library font chosen on a page, a margin typed into its dial and a model's lights are saved and read back.
        Func<Type, ComponentClass> find = t => ed.Scene.Get_Children().Cast<ComponentClass>().Single(x => x.GetType() == t);
        // Selects the single component of a type and returns the first control on the Properties
        // tab, its type page.
        Func<Type, Control> show = t => { ed.Select(find(t)); return page.Controls[0]; };
        Editor.F<ComboBox>(show(typeof(ListBoxClass)), "ListEntryFontCombo").SelectedValue = "BodyFont";
        Editor.F<ComboBox>(Editor.F<TextPropertiesPage>(show(typeof(EditBoxClass)), "TextProperties"), "FontCombo").SelectedValue = "BodyFont";
        NumericUpDown margin = Editor.F<NumericUpDown>(page.Controls[0], "XMargin");
        TextBox typed = margin.Controls.OfType<TextBox>().Single();
        typed.Text = "";  // Backspace, 4, Tab (Mono drops a first lone edit of a dial whose text it rewrote unchanged)
        typed.Text = "4";
        // OnLeave is called so the dial commits the text typed into its inner TextBox.
        Editor.Call(margin, "OnLeave", EventArgs.Empty);
        LightProperties light = Editor.F<LightProperties>(show(typeof(ModelClass)), "MainLightProperties");
        Editor.F<NumericUpDown>(light, "ZAngleDial").Value = 30;
        Editor.F<NumericUpDown>(light, "IntensityDial").Value = 0.75m;
        // The save picker gets Menu.bui and the follow-up prompt is answered No; the scene is then
        // closed and reopened.
        Editor.Answer(Editor.Pick(System.IO.Path.GetFullPath("Data/GUI/Menu.bui")), Editor.Press("No"));
        ed.Click(ed.Form, "FileSaveAsItem_Click");
        ed.Window.Close();
        Editor.Call(ed.Form, "Open_Scene_File", "Data/GUI/Menu.bui");
        Assert.Equal(new[] { "BodyFont", "BodyFont" }, new[] { ((ListBoxClass)find(typeof(ListBoxClass))).ListEntryFont, ((EditBoxClass)find(typeof(EditBoxClass))).Font });
        // The margin is stored as a fraction of the scene width, so 4 pixels reads back as 4 / 800
        // = 0.005.
        Assert.Equal(4, ((EditBoxClass)find(typeof(EditBoxClass))).TextMarginX * 800, 3);
        ModelClass model = (ModelClass)find(typeof(ModelClass));
        // Light index 0 holds the main light's Z angle and intensity as set on its dials.
        Assert.Equal(new[] { 30f, 0.75f }, new[] { model.get_LightZAngle(0), model.get_LightIntensity(0) });
    }

    [Fact]
    public void View_toggles_show_non_visual_and_hidden_components_and_the_safe_zone()
    {
        Editor ed = new Editor();
        ComponentClass s = ed.Scriptable(0.1f, 0.3f), q = ed.Quad(0.6f, 0.3f);
        // Nothing is selected, so only the components themselves are drawn.
        ed.Window.Selected = null;
        q.Hidden = true;
        Bitmap frame = null;
        // Renders the window, takes the frame bitmap from the renderer's static Frame field, and
        // tests the pixel at a world point.
        Func<float, float, bool> lit = (x, y) => {
            ed.Window.Render();
            frame = (Bitmap)Type.GetType("Renderer, ZenvoNative").GetField("Frame", (System.Reflection.BindingFlags)40).GetValue(null);
            int px = (int)(x * frame.Width), py = (int)(y * frame.Height);
            // Three pixels in a row, px - 1 to px + 1, are sampled, and any non-black one counts
            // as lit.
            return Enumerable.Range(-1, 3).Any(d => frame.GetPixel(px + d, py).ToArgb() != Color.Black.ToArgb());
        };
        Assert.True(lit(0.1f, 0.4f));
        ed.Click(ed.Window, "ViewNonVisualItem_Click");
        // Toggling non-visual display off leaves the scriptable unlit, and the hidden quad is not
        // drawn either.
        Assert.False(lit(0.1f, 0.4f));
        Assert.False(lit(0.6f, 0.4f));
        ed.Click(ed.Window, "ViewHiddenItem_Click");
        // The hidden toggle makes the hidden quad drawn.
        Assert.True(lit(0.6f, 0.4f));
        Assert.False(lit(0.04f, 0.5f));
        ed.Click(ed.Window, "ViewSafeItem_Click");
        // Near the left edge at x = 0.04 nothing is drawn until ViewSafeItem adds its overlay.
        Assert.True(lit(0.04f, 0.5f));
    }
}
