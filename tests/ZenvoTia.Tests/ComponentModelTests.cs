/*
 * Tests for the GUI component tree. Each test builds a fresh 800x600 scene with a unit world
 * rectangle, so component rectangles read as fractions of the scene. Components are added through
 * one helper that names, parents and places each one. The tests then check child order, dotted
 * full names, reparenting, bounds that follow a moved parent, deep cloning, tree walks, unique
 * names, hit testing and local bounds.
 */
using System.Collections;
using System.Drawing;
using Xunit;
using ZenvoTia.GUI;

public class ComponentModelTests
{
    static SceneClass New_Scene()
    {
        SceneClass scene = new SceneClass();
        scene.WorldBounds = new RectangleF(0, 0, 1, 1);
        scene.Name = "Menu";
        scene.NativeWidth = 800;
        scene.NativeHeight = 600;
        return scene;
    }

    /// <summary>
    /// The name is chosen before Parent is set, so the number counts only the siblings already
    /// under that parent. WorldBounds is set last, once the final parent is known, and the local
    /// offset is derived from it.
    /// </summary>
    static T Add<T>(SceneClass scene, T component, ComponentClass parent, RectangleF bounds) where T : ComponentClass
    {
        component.Name = scene.Get_New_Component_Name(component, parent);
        component.Parent = parent;
        component.WorldBounds = bounds;
        return component;
    }

    [Fact]
    public void Scene_components_are_added_named_reparented_moved_and_cloned()
    {
        SceneClass scene = New_Scene();
        ScriptableClass group = Add(scene, new ScriptableClass(), scene, new RectangleF(0.5f, 0.5f, 0.4f, 0.4f));
        ButtonClass button = Add(scene, new ButtonClass(), scene, new RectangleF(0.1f, 0.1f, 0.3f, 0.1f));
        QuadClass quad = Add(scene, new QuadClass(), scene, new RectangleF(0.2f, 0.3f, 0.1f, 0.1f));
        TextClass text = Add(scene, new TextClass(), group, new RectangleF(0.6f, 0.6f, 0.2f, 0.05f));
        button.Text = "Start";

        // Children are listed in the order they were added. Text_1 went under the group, so it is
        // not in this list.
        Assert.Equal(new[] { "Scriptable_1", "Button_1", "Quad_1" }, Names(scene.Get_Children()));
        // FullName joins the scene name and each ancestor's name with dots, ending with the
        // component's own name.
        Assert.Equal("Menu.Scriptable_1.Text_1", text.FullName);
        Assert.Equal(scene, text.Get_Scene());
        Assert.Equal(group, text.Parent);

        // Reparenting appends quad after Text_1. It keeps the name Quad_1 because no sibling in
        // the group already uses it.
        quad.Parent = group;
        Assert.Equal(new[] { "Text_1", "Quad_1" }, Names(group.Get_Children()));
        Assert.True(quad.Is_Descended_From(scene));
        Assert.Equal("Menu.Scriptable_1.Quad_1", quad.FullName);

        // Children keep their offset from the parent. Text sat 0.1 right of and 0.1 below the
        // group's corner, so moving the group to x 0.4 puts text at (0.5, 0.6).
        group.WorldBounds = new RectangleF(0.4f, 0.5f, 0.4f, 0.4f);
        Assert.Equal(new RectangleF(0.5f, 0.6f, 0.2f, 0.05f), text.WorldBounds);

        // Clone copies the children as new objects (the NotEqual below checks this) and keeps the
        // name Scriptable_1. A free name is therefore picked from the string before the copy joins
        // the scene, and here that gives Scriptable_2.
        ScriptableClass copy = (ScriptableClass)group.Clone();
        copy.Name = scene.Get_New_Component_Name(copy.Name, scene);
        copy.Parent = scene;
        Assert.Equal("Scriptable_2", copy.Name);
        Assert.Equal(new[] { "Text_1", "Quad_1" }, Names(copy.Get_Children()));
        Assert.NotEqual(group.Get_Children()[0], copy.Get_Children()[0]);
        ButtonClass button_copy = (ButtonClass)button.Clone();
        Assert.Equal("Start", button_copy.Text);

        ArrayList all = new ArrayList();
        scene.Collect_All_Sub_Components(all);
        // The walk is depth-first and includes the scene itself first. The copy's children reuse
        // Text_1 and Quad_1 because names only have to be unique among siblings.
        Assert.Equal(new[] { "Menu", "Scriptable_1", "Text_1", "Quad_1", "Button_1", "Scriptable_2", "Text_1", "Quad_1" }, Names(all));

        // A null parent detaches the copy from the tree, so it no longer reaches a scene and drops
        // out of the scene's children.
        copy.Parent = null;
        Assert.Null(copy.Get_Scene());
        Assert.Equal(new[] { "Scriptable_1", "Button_1" }, Names(scene.Get_Children()));
    }

    [Fact]
    public void Names_are_locally_unique_and_new_names_take_the_first_free_number()
    {
        SceneClass scene = New_Scene();
        ScriptableClass group = Add(scene, new ScriptableClass(), scene, RectangleF.Empty);
        Add(scene, new QuadClass(), scene, RectangleF.Empty);

        // Names are checked without regard to case, and only against the children of the given
        // parent. The same name is therefore free inside the group, while empty names and dotted
        // names are refused.
        Assert.False(scene.Is_Valid_Name("quad_1", scene));
        Assert.True(scene.Is_Valid_Name("Quad_1", group));
        Assert.False(scene.Is_Valid_Name("", scene));
        Assert.False(scene.Is_Valid_Name("a.b", scene));
        // The string form returns a free name unchanged. A taken name has its number raised to the
        // first free one. The component form uses its type name with the first number free under
        // that parent, and the group has no quad, so that is Quad_1.
        Assert.Equal("Logo", scene.Get_New_Component_Name("Logo", scene));
        Assert.Equal("Quad_2", scene.Get_New_Component_Name("Quad_1", scene));
        Assert.Equal("Quad_2", scene.Get_New_Component_Name(new QuadClass(), scene));
        Assert.Equal("Quad_1", scene.Get_New_Component_Name(new QuadClass(), group));
    }

    [Fact]
    public void A_click_hits_the_topmost_component_and_a_drag_every_one_it_touches()
    {
        SceneClass scene = New_Scene();
        QuadClass back = Add(scene, new QuadClass(), scene, new RectangleF(0.1f, 0.1f, 0.5f, 0.5f));
        QuadClass front = Add(scene, new QuadClass(), scene, new RectangleF(0.2f, 0.2f, 0.2f, 0.2f));
        QuadClass hidden = Add(scene, new QuadClass(), scene, new RectangleF(0.2f, 0.2f, 0.1f, 0.1f));
        hidden.EditorHidden = true;

        // A zero-size rectangle acts as a click point. With true, only the topmost hit is
        // returned, which is the one added last, while hidden is skipped because EditorHidden is
        // set. With false, every hit comes back, front first.
        Assert.Equal(new[] { front }, scene.Get_Intersecting_Components(new RectangleF(0.25f, 0.25f, 0, 0), true).ToArray());
        Assert.Equal(new[] { front, back }, scene.Get_Intersecting_Components(new RectangleF(0.25f, 0.25f, 0, 0), false).ToArray());
        // This rectangle spans 0.5 to 0.8. It overlaps back, which ends at 0.6, but not front,
        // which spans 0.2 to 0.4.
        Assert.Equal(new[] { back }, scene.Get_Intersecting_Components(new RectangleF(0.5f, 0.5f, 0.3f, 0.3f), false).ToArray());
        Assert.Empty(scene.Get_Intersecting_Components(new RectangleF(0.7f, 0.7f, 0.1f, 0.1f), true));

        // Moving front back puts it beneath back, so back becomes the topmost hit at the click
        // point.
        front.Move_Back();
        Assert.Equal(new[] { back }, scene.Get_Intersecting_Components(new RectangleF(0.25f, 0.25f, 0, 0), true).ToArray());
    }

    [Fact]
    public void Local_bounds_are_offsets_from_the_parent()
    {
        SceneClass scene = New_Scene();
        ScriptableClass group = Add(scene, new ScriptableClass(), scene, new RectangleF(0.25f, 0.5f, 0.5f, 0.5f));
        QuadClass quad = Add(scene, new QuadClass(), group, new RectangleF(0.5f, 0.75f, 0.125f, 0.125f));

        // Bounds is the world rectangle minus the parent's world corner: (0.5 - 0.25, 0.75 - 0.5)
        // = (0.25, 0.25).
        Assert.Equal(new RectangleF(0.25f, 0.25f, 0.125f, 0.125f), quad.Bounds);
        // Setting local bounds adds the parent's corner (0.25, 0.5) back to give the world
        // rectangle.
        quad.Bounds = new RectangleF(0, 0, 0.25f, 0.25f);
        Assert.Equal(new RectangleF(0.25f, 0.5f, 0.25f, 0.25f), quad.WorldBounds);
        // Under the scene, whose corner is at (0, 0), local and world bounds are equal.
        quad.Parent = scene;
        Assert.Equal(quad.Bounds, quad.WorldBounds);
    }

    /// <summary>
    /// Turns a list of components into their names, in order, so whole lists can be compared with
    /// one assertion.
    /// </summary>
    static string[] Names(ArrayList components)
    {
        string[] names = new string[components.Count];
        for (int i = 0; i < names.Length; i++) names[i] = ((ComponentClass)components[i]).Name;
        return names;
    }
}
