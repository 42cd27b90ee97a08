// Stand-in for the native engine's animation keys and base poses, actions, scene scripts, font library and
// languages (not here): kept in LowArena objects and lists, written from the ZenvoTia wrapper's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

public static unsafe partial class PGManagedFunction
{
    public enum ActionType { INVOKE_LUA = 0, SET_STATE, SET_HIDDEN, RAISE_EVENT, PLAY_ANIMATION }

    /// <summary>A new action of the type with no references yet.</summary>
    public static GUIActionClass* WW3D2_GUIActionClass_Create(ActionType type)
    {
        GUIActionClass* action = (GUIActionClass*)Native.New((uint)sizeof(GUIActionClass), Native.ActionKind);
        ((RefCountClass*)action)->Refs = 0;
        action->mType = (int)type;
        if (type == ActionType.PLAY_ANIMATION) action->mPlayAnimation.mSpeed = 1;
        return action;
    }

    /// <summary>A copy with its own strings, holding one reference.</summary>
    public static GUIActionClass* WW3D2_GUIActionClass_Copy(GUIActionClass* action)
    {
        GUIActionClass* copy = (GUIActionClass*)Native.New((uint)sizeof(GUIActionClass), Native.ActionKind);
        for (int i = 8; i < sizeof(GUIActionClass); i++) ((byte*)copy)[i] = ((byte*)action)[i];
        List<int> strings = Action_Strings(action->mType);
        strings.Add(200);
        foreach (int offset in strings)
        {
            ((WideString*)((byte*)copy + offset))->Ptr = 0;
            Native.Set((WideString*)((byte*)copy + offset), new string(Native.WStr((WideString*)((byte*)action + offset))));
        }
        return copy;
    }

    static List<int> Action_Strings(int type)
    {
        GUIActionClass a;
        switch ((ActionType)type)
        {
            case ActionType.RAISE_EVENT: return new List<int> { 16 + (int)((byte*)&a.mRaiseEvent.mEventName - (byte*)&a.mRaiseEvent) };
            case ActionType.SET_HIDDEN: return new List<int> { 16 + (int)((byte*)&a.mSetHidden.mTargetChildName - (byte*)&a.mSetHidden) };
            case ActionType.PLAY_ANIMATION: return new List<int> { 16 + (int)((byte*)&a.mPlayAnimation.mAnimName - (byte*)&a.mPlayAnimation), 16 + (int)((byte*)&a.mPlayAnimation.mTargetChildName - (byte*)&a.mPlayAnimation) };
            default: return new List<int> { 16 };
        }
    }

    public static void WW3D2_GUIStateClass_Add_Action(GUIStateClass* state, sbyte* event_name, GUIGenericComponentClass* source, GUIActionClass* action)
    {
        Native.AddRef(action);
        Native.Set(&action->mEvent, new string(event_name));
        action->mSource = Native.Slot(source);
        Native.List(state, Native.Actions).Add((IntPtr)action);
    }

    /// <summary>The state's actions for the event, from the source when one is given.</summary>
    public static List<IntPtr> WW3D2_GUIStateClass_Get_Actions(GUIStateClass* state, sbyte* event_name, GUIGenericComponentClass* source, bool any_source)
    {
        List<IntPtr> found = new List<IntPtr>();
        foreach (IntPtr p in Native.List(state, Native.Actions))
        {
            GUIActionClass* action = (GUIActionClass*)p;
            if (new string(Native.WStr(&action->mEvent)) == new string(event_name) && (any_source || action->mSource == Native.Slot(source))) found.Add(p);
        }
        return found;
    }

    public static GUIAnimationClass* WW3D2_GUIAnimationClass_Create()
    {
        GUIAnimationClass* animation = (GUIAnimationClass*)Native.New((uint)sizeof(GUIAnimationClass), Native.AnimationKind);
        ((RefCountClass*)animation)->Refs = 0;
        return animation;
    }

    /// <summary>The animation's keys of one property (all of them for -1), in time order.</summary>
    public static List<IntPtr> WW3D2_GUIAnimationClass_Keys(GUIAnimationClass* animation, int application)
    {
        List<IntPtr> keys = Native.List(animation, Native.KeyFrames).FindAll(k => application < 0 || ((GUIKeyFrameClass*)k)->Application == application);
        keys.Sort((a, b) => ((GUIKeyFrameClass*)a)->Time.CompareTo(((GUIKeyFrameClass*)b)->Time));
        return keys;
    }

    /// <summary>Sets the property's key at the time, adding one (linear) if there is none there.</summary>
    public static void WW3D2_GUIAnimationClass_Set_Key(GUIAnimationClass* animation, int application, float time, float* values)
    {
        GUIKeyFrameClass* key = Find_Key(animation, application, time);
        if (key == null)
        {
            key = (GUIKeyFrameClass*)Native.New((uint)sizeof(GUIKeyFrameClass), Native.KeyFrameKind);
            key->Time = time;
            key->Application = application;
            key->Interpolation = (int)(application == (int)GUIAnimationApplicationType.RENDER_MODE || application == (int)GUIAnimationApplicationType.HIDDEN ? KeyInterpolation.CUT : KeyInterpolation.LINEAR);
            Native.List(animation, Native.KeyFrames).Add((IntPtr)key);
            animation->Textures++;
        }
        for (int i = 0; i < 4; i++) key->Values[i] = values[i];
    }

    public static GUIKeyFrameClass* Find_Key(GUIAnimationClass* animation, int application, float time)
    {
        foreach (IntPtr k in WW3D2_GUIAnimationClass_Keys(animation, application)) if (Math.Abs(((GUIKeyFrameClass*)k)->Time - time) < 0.0001f) return (GUIKeyFrameClass*)k;
        return null;
    }

    public static void WW3D2_GUIAnimationClass_Remove_Key(GUIAnimationClass* animation, GUIKeyFrameClass* key)
    {
        if (key == null || !Native.List(animation, Native.KeyFrames).Remove((IntPtr)key)) return;
        animation->Textures--;
        Native.Release(key);
    }

    public enum KeyInterpolation { SMOOTH = 0, LINEAR = 1, CUT = 2 }

    /// <summary>The property's value at the time: held before the first and after the last key, else
    /// eased from the key before to the key after by that key's interpolation.</summary>
    public static bool WW3D2_GUIAnimationClass_Evaluate(GUIAnimationClass* animation, int application, float time, float* values)
    {
        List<IntPtr> keys = WW3D2_GUIAnimationClass_Keys(animation, application);
        if (keys.Count == 0) return false;
        int next = keys.FindIndex(k => ((GUIKeyFrameClass*)k)->Time > time);
        GUIKeyFrameClass* a = (GUIKeyFrameClass*)keys[next < 0 ? keys.Count - 1 : Math.Max(next - 1, 0)], b = next <= 0 ? a : (GUIKeyFrameClass*)keys[next];
        float t = b == a ? 0 : (time - a->Time) / (b->Time - a->Time);
        if (b == a && next == 0) t = 0;
        if ((KeyInterpolation)a->Interpolation == KeyInterpolation.CUT) t = 0;
        else if ((KeyInterpolation)a->Interpolation == KeyInterpolation.SMOOTH) t = t * t * (3 - 2 * t);
        for (int i = 0; i < 4; i++) values[i] = a->Values[i] + (b->Values[i] - a->Values[i]) * t;
        return true;
    }

    /// <summary>The component's base pose of one property (four values, after its animation state), which the keys of
    /// its active animation play over.</summary>
    public static float* WW3D2_GUIGenericComponentClass_Base_Pose(GUIGenericComponentClass* component, int application) { return (float*)((byte*)component + 1256) + 4 * application; }
}

public static unsafe partial class NativeFunctions
{
    static uint* Scripts(byte* scene, int end) { return (uint*)Native.Ptr(*(uint*)(scene + 500 + 4 * end)); }

    public static List<string> Get_Scene_Scripts(GUISceneClass* scene)
    {
        List<string> names = new List<string>();
        for (uint* p = Scripts((byte*)scene, 0); p < Scripts((byte*)scene, 1); p++) names.Add(new string((sbyte*)Native.Ptr(*p)));
        return names;
    }

    /// <summary>The index of the scene's script of that name, added at the end when it is new.</summary>
    public static int Add_Scene_Script(GUISceneClass* scene, sbyte* name)
    {
        List<string> names = Get_Scene_Scripts(scene);
        int index = names.FindIndex(n => string.Equals(n, new string(name), StringComparison.OrdinalIgnoreCase));
        if (index >= 0) return index;
        uint* list = (uint*)LowArena.Alloc((uint)(names.Count + 1) * 4);
        for (int i = 0; i < names.Count; i++) list[i] = Scripts((byte*)scene, 0)[i];
        int length = 0;
        while (name[length] != 0) length++;
        byte* copy = (byte*)LowArena.Alloc((uint)length + 1);
        for (int i = 0; i <= length; i++) copy[i] = (byte)name[i];
        list[names.Count] = Native.Slot(copy);
        LowArena.Free(Scripts((byte*)scene, 0));
        *(uint*)((byte*)scene + 500) = Native.Slot(list);
        *(uint*)((byte*)scene + 504) = Native.Slot(list + names.Count + 1);
        return names.Count;
    }

    public static void Shutdown_Scene(GUISceneClass* scene)
    {
        while (Get_Child_Count((GUIGenericComponentClass*)scene) > 0) Remove_Child(Get_Child((GUIGenericComponentClass*)scene, 0));
        foreach (int which in new[] { Native.States, Native.Animations })
        {
            foreach (IntPtr item in Native.List(scene, which)) Native.Release((void*)item);
            Native.List(scene, which).Clear();
        }
        while (Remove_Scene_Script(scene, 0)) { }
    }

    public static string[] Get_Languages() { return new[] { "ENGLISH", "FRENCH", "GERMAN", "ITALIAN", "SPANISH" }; }
    public static string[] Get_List_Box_Component_Names() { return new[] { "Background", "Header", "Selection", "Scroll_Up", "Scroll_Down", "Scroll_Track", "Scroll_Thumb" }; }

    /// <summary>A texture's size in pixels (from the header of a .tga), or empty when it cannot be read.</summary>
    public static Size Get_Texture_Size(string path)
    {
        path = path.Replace('\\', '/');
        if (!File.Exists(path)) path = Path.Combine("../Art/Textures/Interface", Path.GetFileName(path));
        if (!File.Exists(path)) return Size.Empty;
        if (Path.GetExtension(path).ToLowerInvariant() == ".tga")
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path))) { reader.ReadBytes(12); return new Size(reader.ReadUInt16(), reader.ReadUInt16()); }
        try { using (Image image = Image.FromFile(path)) return image.Size; } catch (Exception) { return Size.Empty; }
    }

    public static GUIFontClass* Create_Font()
    {
        GUIFontClass* font = (GUIFontClass*)Native.New((uint)sizeof(GUIFontClass), Native.FontKind);
        ((RefCountClass*)font)->Refs = 0;
        font->mColor = font->mHighlightColor = Native.White;
        *(int*)((byte*)font + 64) = 16;
        return font;
    }
}

public static unsafe partial class NativeFunctions
{
    public static bool UseGamepadFiles;

    public static bool Verify_Texture(string path)
    {
        Size size = Get_Texture_Size(path);
        string folder = Path.GetFullPath("../Art/Textures") + Path.DirectorySeparatorChar;
        return Path.GetFullPath(path.Replace('\\', '/')).StartsWith(folder, StringComparison.OrdinalIgnoreCase)
            && size.Width > 0 && (size.Width & (size.Width - 1)) == 0 && size.Height > 0 && (size.Height & (size.Height - 1)) == 0;
    }
}

public static unsafe partial class NativeFunctions
{
    /// <summary>The stand-in keeps no graphics between frames (each frame outlines the scene anew), so there is nothing to rebuild.</summary>
    public static void Rebuild_Scene_Graphics(GUISceneClass* scene) { }
}
