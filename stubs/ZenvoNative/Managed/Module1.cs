// Stand-in for the native engine's global functions that the ZenvoTia wrapper calls through Module1,
// and for GUIComponentClass's conversion of a native component to its managed wrapper. Compiled into
// ZenvoTia itself (linked from its csproj), since they build ZenvoTia's own managed classes.
using System;
using System.Collections.Generic;
using ZenvoTia.GUI;
using CreationType = GUIComponentFactory.GUIComponentCreationType;

internal static unsafe class Module1
{
    internal static int un;

    internal static void Add_Ref(RefCountClass* p) { Native.AddRef(p); }
    internal static void Release_Ref(RefCountClass* p) { Native.Release(p); }
    internal static sbyte* Get_C_String(StdString* s) { return Native.CStr(s); }

    /// <summary>The managed wrapper that matches the native component's creation type.</summary>
    internal static ComponentClass Convert_To_Managed_Object(GUIGenericComponentClass* c)
    {
        if (c == null) return null;
        switch ((CreationType)Native.Kind(c))
        {
            case CreationType.SCENE: return new SceneClass(c);
            case CreationType.TEXTURED_QUAD: return new QuadClass(c);
            case CreationType.TEXT_BLOCK: return new TextClass(c);
            case CreationType.LINE: return new LineClass(c);
            case CreationType.BUTTON: return new ButtonClass(c);
            case CreationType.SCENE_REFERENCE: return new SceneReferenceClass(c);
            case CreationType.MOVIE_QUAD: return new MovieClass(c);
            case CreationType.MODEL_3D: return new ModelClass(c);
            case CreationType.CLOCK_PROGRESS: return new ClockProgressClass(c);
            case CreationType.DELEGATED_RENDERABLE: return new DelegatedRenderableClass(c);
            case CreationType.PROGRESS_BAR: return new ProgressBarClass(c);
            case CreationType.FRAME: return new FrameClass(c);
            case CreationType.EDIT_BOX: return new EditBoxClass(c);
            case CreationType.SLIDER_BAR: return new SliderBarClass(c);
            case CreationType.LIST_BOX: return new ListBoxClass(c);
            case CreationType.COMBO_BOX: return new ComboBoxClass(c);
            default: return new ScriptableClass(c);
        }
    }

    static List<IntPtr> Siblings(GUIGenericComponentClass* c) { return Native.Parent(c) == null ? new List<IntPtr> { (IntPtr)c } : Native.List(Native.Parent(c), Native.Children); }
    static GUIGenericComponentClass* Sibling(GUIGenericComponentClass* c, int step)
    {
        List<IntPtr> siblings = Siblings(c);
        int index = siblings.IndexOf((IntPtr)c) + step;
        return index >= 0 && index < siblings.Count ? (GUIGenericComponentClass*)siblings[index] : null;
    }
    static void Move(GUIGenericComponentClass* c, int step)
    {
        List<IntPtr> siblings = Siblings(c);
        int index = siblings.IndexOf((IntPtr)c);
        if (index + step < 0 || index + step >= siblings.Count) return;
        siblings[index] = siblings[index + step];
        siblings[index + step] = (IntPtr)c;
    }
    internal static bool Is_Sibling(GUIGenericComponentClass* a, GUIGenericComponentClass* b) { return a != b && Native.Parent(a) != null && Native.Parent(a) == Native.Parent(b); }
    internal static GUIGenericComponentClass* Get_Preceding_Sibling(GUIGenericComponentClass* c) { return Sibling(c, -1); }
    internal static GUIGenericComponentClass* Get_Following_Sibling(GUIGenericComponentClass* c) { return Sibling(c, 1); }
    internal static void Move_Forward(GUIGenericComponentClass* c) { Move(c, 1); }
    internal static void Move_Back(GUIGenericComponentClass* c) { Move(c, -1); }

    internal static void Add_Animation(GUIGenericComponentClass* c, GUIAnimationClass* animation) { Native.AddRef(animation); Native.List(c, Native.Animations).Add((IntPtr)animation); }

    /// <summary>Adds the state unless one of the same name (any case) is already there.</summary>
    internal static bool Add_State(GUIScriptableClass* c, GUIStateClass* state)
    {
        string name = new string(Native.CStr((StdString*)((byte*)state + 8)));
        foreach (IntPtr other in Native.List(c, Native.States))
            if (string.Equals(new string(Native.CStr((StdString*)((byte*)other + 8))), name, StringComparison.OrdinalIgnoreCase)) return false;
        Native.AddRef(state);
        Native.List(c, Native.States).Add((IntPtr)state);
        return true;
    }

    internal static void Update_Font(GUIFontClass* font) { Native.Set(&font->mFaceName, new string(Native.CStr((StdString*)((byte*)font + 36)))); }
    internal static void Set_Drop_Shadow(GUIFontClass* font, GUIFontClass.DropShadowType shadow) { *(GUIFontClass.DropShadowType*)((byte*)font + 72) = shadow; }
    internal static void Set_Outline(GUIFontClass* font, bool outline) { *((byte*)font + 70) = (byte)(outline ? 1 : 0); }

    internal static void Initialize_Renderer(HWND__* window, int x, int y, bool full_screen, bool windowed, int width, int height, int refresh, int adapter, bool vsync, bool reference) { Renderer.Initialize(window); }
    internal static void afo() { }
    internal static void On_Resize() { }
    internal static void afl(int assets) { }
    internal static void afr() { }
    internal static void Shutdown_Renderer() { Renderer.Shutdown(); }
}

internal static unsafe class GUIComponentClass
{
    internal static ComponentClass Convert_To_Managed_Object(GUIGenericComponentClass* c) { return Module1.Convert_To_Managed_Object(c); }

    /// <summary>The managed action that matches the native action's type.</summary>
    internal static ActionClass Convert_To_Managed_Action(GUIActionClass* a)
    {
        switch ((PGManagedFunction.ActionType)a->mType)
        {
            case PGManagedFunction.ActionType.SET_STATE: return new SetState(a);
            case PGManagedFunction.ActionType.SET_HIDDEN: return new SetHidden(a);
            case PGManagedFunction.ActionType.RAISE_EVENT: return new RaiseEvent(a);
            case PGManagedFunction.ActionType.PLAY_ANIMATION: return new PlayAnimation(a);
            default: return new InvokeLuaFunction(a);
        }
    }
}
