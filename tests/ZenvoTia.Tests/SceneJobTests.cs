/*
 * Tests for saving, animation and scripting. A scene holding nested components, a texture, a
 * script, states with actions, a keyed animation and model lighting is saved to a temp file and
 * loaded into a new scene, then compared value by value. The engine's font library is checked
 * across Shutdown and a second Initialize, inside a throwaway working directory. Other facts cover
 * how keyed values interpolate, state names that clash by case, and script removal with
 * renumbering. Keyed_Quad builds the shared animated quad that most of these tests use.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using Xunit;
using ZenvoTia.GUI;

// The engine, like the native one, is used from one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneJobTests
{
    static SceneClass New_Scene()
    {
        SceneClass scene = new SceneClass();
        scene.Name = "Menu";
        scene.NativeWidth = 800;
        scene.NativeHeight = 600;
        scene.WorldBounds = new RectangleF(0, 0, 1, 1);
        return scene;
    }

    static T Add<T>(SceneClass scene, T component, ComponentClass parent, RectangleF bounds) where T : ComponentClass
    {
        component.Name = scene.Get_New_Component_Name(component, parent);
        component.Parent = parent;
        component.WorldBounds = bounds;
        return component;
    }

    /// <summary>
    /// Bounds is keyed at frame 0 with x at 0, then the frame is moved to 2 and bounds set to (0.4,
    /// 0.2) before a second key is taken. The loaded frame times 0 and 2 confirm this. The
    /// interpolation is stored on the first key, which governs the span up to the second key.
    /// </summary>
    static QuadClass Keyed_Quad(SceneClass scene, KeyFrameClass.InterpolationType interpolation)
    {
        QuadClass quad = Add(scene, new QuadClass(), scene, new RectangleF(0, 0, 0.1f, 0.1f));
        quad.Add_Animation("Slide");
        quad.Set_Active_Animation((AnimationClass)quad.Animations[0], false);
        quad.Set_Current_As_Key("Bounds");
        quad.Set_Animation_Frame(2, false);
        quad.Bounds = new RectangleF(0.4f, 0.2f, 0.1f, 0.1f);
        quad.Set_Current_As_Key("Bounds");
        quad.ActiveAnimation.Get_Frames("Bounds")[0].Interpolation = interpolation;
        return quad;
    }

    [Fact]
    public void A_scene_saves_and_loads_back_the_same()
    {
        SceneClass scene = New_Scene();
        scene.ShareScripts = true;
        scene.Pivot = new Point(400, 150);
        ScriptableClass panel = Add(scene, new ScriptableClass(), scene, new RectangleF(0.1f, 0.1f, 0.5f, 0.5f));
        ButtonClass button = Add(scene, new ButtonClass(), panel, new RectangleF(0.2f, 0.2f, 0.2f, 0.1f));
        button.Text = "Start";
        QuadClass quad = Keyed_Quad(scene, KeyFrameClass.InterpolationType.Smooth);
        quad.TopLeftColor = Color.FromArgb(128, 10, 20, 30);
        quad.Set_Texture("Interior", "../Art/Textures/Interface/back.tga");
        panel.Attach_New_Script("Menu_Panel");
        StateClass state = new StateClass();
        state.Name = "Idle";
        InvokeLuaFunction call = new InvokeLuaFunction();
        call.FunctionName = "On_Idle";
        state.Add_Action("On Enter", null, call);
        RaiseEvent raise = new RaiseEvent();
        raise.EventName = "Value Changed";
        state.Add_Action("Mouse Click", button, raise);
        panel.Add_State(state);
        panel.TargetState = "Idle";
        ModelClass model = Add(scene, new ModelClass(), scene, new RectangleF(0.5f, 0.5f, 0.2f, 0.2f));
        model.set_LightZAngle(1, 30);
        model.set_LightIntensity(1, 0.75f);
        string file = Path.Combine(Path.GetTempPath(), "zenvo_scene_test.bui");

        // Frame 1 shows the interpolated x of 0.2. The assertion after Save shows that saving
        // leaves this current value untouched.
        quad.Set_Animation_Frame(1, false);
        Assert.True(scene.Save(file));
        Assert.Equal(0.2f, quad.Bounds.X, 4);
        SceneClass loaded = new SceneClass();
        loaded.Load(file);

        Assert.Equal(new Size(800, 600), new Size(loaded.NativeWidth, loaded.NativeHeight));
        Assert.Equal(new Point(400, 150), loaded.Pivot);
        Assert.True(loaded.ShareScripts);
        ScriptableClass panel2 = (ScriptableClass)loaded.Find_Component("Menu.Scriptable_1");
        ButtonClass button2 = (ButtonClass)loaded.Find_Component("Menu.Scriptable_1.Button_1");
        QuadClass quad2 = (QuadClass)loaded.Find_Component("Menu.Quad_1");
        Assert.Equal(button.WorldBounds, button2.WorldBounds);
        Assert.Equal("Start", button2.Text);
        Assert.Equal(quad.TopLeftColor, quad2.TopLeftColor);
        // The loaded quad reports 0.4, the value last set directly, not the 0.2 that was showing
        // when the scene was saved.
        Assert.Equal(0.4f, quad2.Bounds.X, 4);
        // The texture reads back as the bare file name, without its folder or extension.
        Assert.Equal("back", quad2.Get_Texture("Interior"));
        Assert.Equal(new ArrayList { "Menu_Panel" }, loaded.Get_Script_Names());
        // The first script attached in a scene gets ID 0.
        Assert.Equal(0, panel2.ScriptID);
        Assert.Equal("Idle", panel2.TargetState);
        StateClass state2 = panel2.Get_State("Idle");
        Assert.Equal("On_Idle", ((InvokeLuaFunction)state2.Get_Actions("On Enter", null)[0]).FunctionName);
        // Actions are found by event name plus source component. The lookup uses the loaded
        // button2, so the saved reference points at the new instance.
        Assert.Equal("Value Changed", ((RaiseEvent)state2.Get_Actions("Mouse Click", button2)[0]).EventName);
        AnimationClass slide = (AnimationClass)quad2.Animations[0];
        Assert.Equal("Slide", slide.Name);
        Assert.Equal(new[] { 0f, 2f }, Array.ConvertAll(slide.Get_Frames("Bounds"), k => k.Time));
        Assert.Equal(KeyFrameClass.InterpolationType.Smooth, slide.Get_Frames("All")[0].Interpolation);
        ModelClass model2 = (ModelClass)loaded.Find_Component("Menu.Model_1");
        // Light 1 keeps its angle and intensity, while light 0 was never set and reads 0.
        Assert.Equal(new[] { 30f, 0.75f, 0f }, new[] { model2.get_LightZAngle(1), model2.get_LightIntensity(1), model2.get_LightIntensity(0) });
    }

    [Fact]
    public void The_font_library_saves_and_loads()
    {
        // The engine's font library is read and written relative to the current directory. This
        // test therefore works in a unique temp folder, and finally restores the old directory and
        // deletes the folder.
        string folder = Path.Combine(Path.GetTempPath(), "zenvo_fonts_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string old = Environment.CurrentDirectory;
        Environment.CurrentDirectory = folder;
        try
        {
            EngineClass.Initialize();
            ArrayList fonts = EngineClass.Fonts;
            FontClass title = new FontClass();
            title.Name = "Title";
            title.TypefaceName = "Serif";
            title.PixelSize = 30;
            title.Bold = true;
            title.DropShadow = FontClass.DropShadowType.Thick;
            title.Color = Color.FromArgb(200, 255, 0, 0);
            fonts.Add(title);
            // The list is assigned back so the engine takes the edited set. The second Initialize
            // then shows that Shutdown kept it, with Default_Font still first.
            EngineClass.Fonts = fonts;
            EngineClass.Shutdown();

            EngineClass.Initialize();
            FontClass loaded = (FontClass)EngineClass.Fonts[1];
            Assert.Equal(new[] { "Default_Font", "Title" }, Array.ConvertAll(EngineClass.Fonts.ToArray(), f => ((FontClass)f).Name));
            Assert.Equal("Serif", loaded.TypefaceName);
            Assert.Equal(30, loaded.PixelSize);
            Assert.True(loaded.Bold);
            Assert.Equal(FontClass.DropShadowType.Thick, loaded.DropShadow);
            Assert.Equal(Color.FromArgb(200, 255, 0, 0), loaded.Color);
            TextClass text = new TextClass();
            // Text, list box and edit box font properties all take a library font by name and
            // return it unchanged.
            text.Font = "Title";
            Assert.Equal("Title", text.Font);
            ListBoxClass list = new ListBoxClass();
            EditBoxClass edit = new EditBoxClass();
            list.ListEntryFont = list.HeaderFont = edit.Font = "Title";
            Assert.Equal(new[] { "Title", "Title", "Title" }, new[] { list.ListEntryFont, list.HeaderFont, edit.Font });
        }
        finally
        {
            EngineClass.Shutdown();
            Environment.CurrentDirectory = old;
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void A_keyed_property_takes_its_interpolated_value_at_a_frame()
    {
        // With linear keys at frame 0 (0, 0) and frame 2 (0.4, 0.2), frame 1 is halfway at (0.2,
        // 0.1). Frame 3 lies past the last key, so it holds 0.4.
        QuadClass quad = Keyed_Quad(New_Scene(), KeyFrameClass.InterpolationType.Linear);
        quad.Set_Animation_Frame(1, false);
        Assert.Equal(0.2f, quad.Bounds.X, 4);
        Assert.Equal(0.1f, quad.Bounds.Y, 4);
        quad.Set_Animation_Frame(3, false);
        Assert.Equal(0.4f, quad.Bounds.X, 4);
        // Setting Bounds while the animation is active leaves the keys as they were, so frame 1
        // still shows 0.2. Clearing the active animation brings back the directly set 0.6.
        quad.Bounds = new RectangleF(0.6f, 0.6f, 0.1f, 0.1f);
        quad.Set_Animation_Frame(1, false);
        Assert.Equal(0.2f, quad.Bounds.X, 4);
        quad.Set_Active_Animation(null, false);
        Assert.Equal(0.6f, quad.Bounds.X, 4);
    }

    /// <summary>
    /// For the span from 0 to 0.4 over frames 0 to 2: at frame 0.5, t is 0.25. Cut holds 0 until
    /// the next key. Linear gives 0.4 × 0.25 = 0.1. Smooth gives 0.4 × (3t² - 2t³) = 0.4 × 0.15625
    /// = 0.0625. All except Cut reach 0.2 at frame 1.
    /// </summary>
    [Theory]
    [InlineData(KeyFrameClass.InterpolationType.Cut, 0f, 0f)]
    [InlineData(KeyFrameClass.InterpolationType.Linear, 0.1f, 0.2f)]
    [InlineData(KeyFrameClass.InterpolationType.Smooth, 0.0625f, 0.2f)]
    public void Interpolation_types_ease_between_keys(KeyFrameClass.InterpolationType interpolation, float at_half, float at_middle)
    {
        QuadClass quad = Keyed_Quad(New_Scene(), interpolation);
        quad.Set_Animation_Frame(0.5f, false);
        Assert.Equal(at_half, quad.Bounds.X, 4);
        quad.Set_Animation_Frame(1, false);
        Assert.Equal(at_middle, quad.Bounds.X, 4);
    }

    [Fact]
    public void Add_State_refuses_a_name_already_there_in_any_case()
    {
        // The panel has no parent. State names are compared without regard to case, both when
        // adding and when removing, so IDLE can only be added once idle has been removed.
        ScriptableClass panel = Add(New_Scene(), new ScriptableClass(), null, new RectangleF(0, 0, 1, 1));
        StateClass idle = new StateClass();
        idle.Name = "Idle";
        StateClass clash = new StateClass();
        clash.Name = "IDLE";
        Assert.True(panel.Add_State(idle));
        Assert.False(panel.Add_State(clash));
        panel.Remove_State("idle");
        Assert.True(panel.Add_State(clash));
        Assert.Single(panel.Get_States());
    }

    /// <summary>
    /// Scripts get IDs 0, 1 and 2 in the order they are attached, and attaching First moves a from
    /// Unused to ID 1. Script 1 is still referenced, so removing it fails. Only Unused is dropped,
    /// and the later IDs shift down by one.
    /// </summary>
    [Fact]
    public void Only_unreferenced_scripts_are_removed_and_later_ids_move_down()
    {
        SceneClass scene = New_Scene();
        ScriptableClass a = Add(scene, new ScriptableClass(), scene, new RectangleF(0, 0, 1, 1));
        ScriptableClass b = Add(scene, new ScriptableClass(), scene, new RectangleF(0, 0, 1, 1));
        a.Attach_New_Script("Unused");
        a.Attach_New_Script("First");
        b.Attach_New_Script("Second");
        Assert.False(scene.Remove_Script(1));
        scene.Remove_Unreferenced_Scripts();
        Assert.Equal(new ArrayList { "First", "Second" }, scene.Get_Script_Names());
        Assert.Equal(0, a.ScriptID);
        Assert.Equal(1, b.ScriptID);
    }
}
