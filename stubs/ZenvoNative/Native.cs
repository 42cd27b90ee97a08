// Stand-in for the game's native GUI engine (not here): the native types the ZenvoTia wrapper reads at
// byte offsets (32-bit layout: pointers sit in 4-byte slots and live in LowArena, below 4 GB) and the
// native functions it calls. Children, z-order, states, actions, animations and keys are kept here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace std { public struct allocator { } }

[StructLayout(LayoutKind.Explicit, Size = 8)] public struct RefCountClass { [FieldOffset(0)] public int Kind; [FieldOffset(4)] public int Refs; }
[StructLayout(LayoutKind.Explicit, Size = 28)] public struct StdString { [FieldOffset(4)] public uint Ptr; [FieldOffset(20)] public int Length; }
[StructLayout(LayoutKind.Explicit, Size = 28)] public struct WideString { [FieldOffset(4)] public uint Ptr; [FieldOffset(20)] public int Length; }
[StructLayout(LayoutKind.Sequential)] public struct RGBAClass { public float R, G, B, A; }
[StructLayout(LayoutKind.Sequential)] public struct HWND__ { public int unused; }
[StructLayout(LayoutKind.Sequential)] public struct alAssetManager { public int unused; }
[StructLayout(LayoutKind.Sequential, Size = 96)] public struct alCamera { }
[StructLayout(LayoutKind.Sequential)] public unsafe struct alHModel { public int BoneCount; public StdString* BoneNames; }
public enum alPrimRenderMode { PRIM_OPAQUE = 0, PRIM_ADDITIVE = 1, PRIM_ALPHA = 2, PRIM_MODULATE = 3, PRIM_SCREEN = 15 }
public enum GUIAnimationApplicationType { BOUNDS, COLOR, ROTATION, RENDER_MODE, FILLED, HIDDEN }

[StructLayout(LayoutKind.Sequential, Size = Native.ComponentSize)] public struct GUIGenericComponentClass { }
[StructLayout(LayoutKind.Sequential, Size = Native.ComponentSize)] public struct GUIScriptableClass { }
[StructLayout(LayoutKind.Sequential, Size = Native.ComponentSize)] public struct GUISceneClass { }
[StructLayout(LayoutKind.Sequential, Size = Native.ComponentSize)] public struct GUIQuadClass { }
[StructLayout(LayoutKind.Sequential, Size = Native.ComponentSize)] public struct GUITexturedQuadClass { }
[StructLayout(LayoutKind.Sequential, Size = Native.ComponentSize)] public struct GUITextBlockClass { }
[StructLayout(LayoutKind.Sequential, Size = Native.ComponentSize)] public struct GUILineClass { }
[StructLayout(LayoutKind.Sequential, Size = Native.ComponentSize)] public struct GUISceneReferenceClass { }
[StructLayout(LayoutKind.Sequential, Size = Native.ComponentSize)] public struct GUIMovieQuadClass { }
[StructLayout(LayoutKind.Sequential, Size = Native.ComponentSize)] public struct GUI3DModelClass { }
[StructLayout(LayoutKind.Sequential, Size = Native.ComponentSize)] public struct GUIProgressBarClass { }
[StructLayout(LayoutKind.Sequential, Size = Native.ComponentSize)] public struct GUIButtonClass { public enum SizeModeType { NO_RESIZE = 0, SIZE_TO_TEXT_WIDTH = 1, SIZE_TO_TEXT_HEIGHT = 2 } }
[StructLayout(LayoutKind.Sequential, Size = Native.ComponentSize)] public struct GUIClockProgressClass { public enum DirectionType { COUNTER_CLOCKWISE = 0, CLOCKWISE = 1 } }

[StructLayout(LayoutKind.Sequential, Size = Native.ComponentSize)]
public unsafe struct GUIFrameClass
{
    public static void Construct(GUIFrameClass* frame) { ((byte*)frame)[160] |= 1; }
    public static void Update(GUIFrameClass* frame) { }
}

[StructLayout(LayoutKind.Explicit, Size = Native.ComponentSize)]
public unsafe struct GUIEditBoxClass
{
    [FieldOffset(1088)] public StringClass* mText;
    [FieldOffset(1096)] public float mTextMarginX;
    [FieldOffset(1100)] public float mTextMarginY;
    [FieldOffset(1104)] public GUIFontClass* mFont;
    [FieldOffset(1112)] public GUIFontClass.JustifyType mJustification;
    [FieldOffset(1116)] public byte mMultiline;
    public static void Construct(GUIEditBoxClass* box) { if (box->mText == null) box->mText = (StringClass*)LowArena.Alloc((uint)sizeof(StringClass)); }
    public static GUIFontClass* Get_Font(GUIEditBoxClass* box) { return box->mFont; }
    public static GUIFontClass.JustifyType Get_Justification(GUIEditBoxClass* box) { return box->mJustification; }
    public static void Set_Justification(GUIEditBoxClass* box, GUIFontClass.JustifyType value) { box->mJustification = value; }
    public static bool Is_Multiline(GUIEditBoxClass* box) { return box->mMultiline != 0; }
    public static void Set_Multiline(GUIEditBoxClass* box, bool value) { box->mMultiline = (byte)(value ? 1 : 0); }
    public static void Set_Text_Info(GUIEditBoxClass* box) { }
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct StringClass
{
    public StdString Text;
    public sbyte* getCharStar() { fixed (StdString* text = &Text) return Native.CStr(text); }
}

[StructLayout(LayoutKind.Explicit, Size = Native.ComponentSize)]
public unsafe struct GUIComboBoxClass
{
    [FieldOffset(1088)] public GUIEditBoxClass* mEditBox;
    [FieldOffset(1096)] public byte mListBoxHidden;
    public static void Update(GUIComboBoxClass* box) { }
    public static GUIFontClass.JustifyType Get_Justification(GUIComboBoxClass* box) { return GUIEditBoxClass.Get_Justification(box->mEditBox); }
    public static void Set_Justification(GUIComboBoxClass* box, GUIFontClass.JustifyType value) { GUIEditBoxClass.Set_Justification(box->mEditBox, value); }
}

[StructLayout(LayoutKind.Explicit, Size = Native.ComponentSize)]
public unsafe struct GUIListBoxClass
{
    [FieldOffset(1088)] public GUIFontClass* mListEntryFont;
    [FieldOffset(1096)] public GUIFontClass* mColHeaderFont;
    [FieldOffset(1104)] public ColumnClass.HeaderStyleType mHeaderStyle;
    public struct ColumnClass { public enum HeaderStyleType { HEADER_NONE = 0, HEADER_TEXT = 1, HEADER_BUTTON = 2 } }
    public static void Update(GUIListBoxClass* box) { }
    public static ColumnClass.HeaderStyleType Get_Column_Header_Style(GUIListBoxClass* box) { return box->mHeaderStyle; }
    public static void Set_Column_Header_Style(GUIListBoxClass* box, ColumnClass.HeaderStyleType value) { box->mHeaderStyle = value; }
}

[StructLayout(LayoutKind.Explicit, Size = Native.ComponentSize)]
public unsafe struct GUISliderBarClass
{
    [FieldOffset(1088)] public int mFilledBars;
    [FieldOffset(1092)] public byte mIsHorizontal;
    public static void Construct(GUISliderBarClass* bar) { bar->mFilledBars = 1; bar->mIsHorizontal = 1; }
    public static void Resize(GUISliderBarClass* bar) { }
}

[StructLayout(LayoutKind.Explicit, Size = 160)]
public struct GUIFontClass
{
    [FieldOffset(80)] public WideString mFaceName;
    [FieldOffset(112)] public RGBAClass mColor;
    [FieldOffset(128)] public RGBAClass mHighlightColor;
    public enum JustifyType { JUSTIFY_LEFT = 0, JUSTIFY_CENTER = 1, JUSTIFY_RIGHT = 2 }
    public enum DropShadowType { DST_NONE = 0, DST_THIN = 1, DST_THICK = 2 }
}

[StructLayout(LayoutKind.Sequential, Size = 64)] public struct GUIStateClass { }
[StructLayout(LayoutKind.Explicit, Size = 96)] public struct GUIAnimationClass { [FieldOffset(8)] public int ID; [FieldOffset(12)] public float Length; [FieldOffset(16)] public int Textures; }
[StructLayout(LayoutKind.Explicit, Size = 48)] public unsafe struct GUIKeyFrameClass { [FieldOffset(8)] public float Time; [FieldOffset(12)] public int Application; [FieldOffset(16)] public int Interpolation; [FieldOffset(20)] public fixed float Values[4]; }

[StructLayout(LayoutKind.Sequential)] public struct RaiseEventAction { public int mTargetID; public WideString mEventName; }
[StructLayout(LayoutKind.Sequential)] public struct SetStateAction { public WideString mState; }
[StructLayout(LayoutKind.Sequential)] public unsafe struct SetHiddenAction { public GUIGenericComponentClass* mTargetChild; public WideString mTargetChildName; public byte mState; }
[StructLayout(LayoutKind.Sequential)] public struct InvokeLuaFunctionAction { public WideString mFunction; }
[StructLayout(LayoutKind.Sequential)]
public unsafe struct PlayAnimationAction
{
    public GUIGenericComponentClass* mTargetChild;
    public WideString mAnimName, mTargetChildName;
    public float mSpeed;
    public byte mLoop, mAnimateChildren, mIsBackwards, mRestartExisting;
}

[StructLayout(LayoutKind.Explicit, Size = 256)]
public unsafe struct GUIActionClass
{
    [FieldOffset(8)] public int mType;
    [FieldOffset(16)] public RaiseEventAction mRaiseEvent;
    [FieldOffset(16)] public SetStateAction mSetState;
    [FieldOffset(16)] public SetHiddenAction mSetHidden;
    [FieldOffset(16)] public InvokeLuaFunctionAction mInvokeLuaFunc;
    [FieldOffset(16)] public PlayAnimationAction mPlayAnimation;
    [FieldOffset(200)] public WideString mEvent;
    [FieldOffset(232)] public uint mSource;
    public static void Set_Raise_Event_Source(int target_id, GUIGenericComponentClass* source) { Native.EventSources[target_id] = (IntPtr)source; }
}

public static unsafe class GUIComponentFactory
{
    public enum GUIComponentCreationType
    {
        CCT_Scriptable = 1, SCENE, TEXTURED_QUAD, TEXT_BLOCK, LINE, BUTTON, SCENE_REFERENCE, MOVIE_QUAD, MODEL_3D,
        CLOCK_PROGRESS, DELEGATED_RENDERABLE, PROGRESS_BAR, FRAME, EDIT_BOX, SLIDER_BAR, LIST_BOX, COMBO_BOX
    }

    /// <summary>A new component holding one reference for the caller.</summary>
    public static GUIGenericComponentClass* Create_Component(GUIComponentCreationType type)
    {
        byte* c = Native.New(Native.ComponentSize, (int)type);
        if (type == GUIComponentCreationType.SCENE) *(uint*)(c + 76) = Native.Slot(c);
        if (type == GUIComponentCreationType.MODEL_3D) { *(int*)(c + 988) = -1; *(float*)(c + 272) = 0.7853982f; *(float*)(c + 276) = 1; }
        if (type == GUIComponentCreationType.SCENE || type == GUIComponentCreationType.CCT_Scriptable) *(int*)(c + 248) = -1;
        *(RGBAClass*)(c + 144) = Native.White;
        if (type == GUIComponentFactory.GUIComponentCreationType.TEXTURED_QUAD || type == GUIComponentFactory.GUIComponentCreationType.MOVIE_QUAD)
            for (int i = 0; i < 4; i++) *(RGBAClass*)(c + 260 + 16 * i) = Native.White;
        if (type == GUIComponentCreationType.COMBO_BOX)
        {
            GUIEditBoxClass* edit = (GUIEditBoxClass*)Create_Component(GUIComponentCreationType.EDIT_BOX);
            GUIEditBoxClass.Construct(edit);
            ((GUIComboBoxClass*)c)->mEditBox = edit;
            ((GUIComboBoxClass*)c)->mListBoxHidden = 1;
        }
        return (GUIGenericComponentClass*)c;
    }
}

public static unsafe class Native
{
    public const int ComponentSize = 1352;
    public const int StateKind = 100, AnimationKind = 101, KeyFrameKind = 102, ActionKind = 103, FontKind = 104, PrimitiveKind = 105, Scene2dKind = 106;
    public const int Children = 0, States = 1, Animations = 2, Actions = 3, KeyFrames = 4, Primitives = 5;
    public static readonly RGBAClass White = new RGBAClass { R = 1, G = 1, B = 1, A = 1 };
    public static readonly List<IntPtr> FontLibrary = new List<IntPtr>();
    public static readonly Dictionary<int, IntPtr> EventSources = new Dictionary<int, IntPtr>();
    static readonly Dictionary<IntPtr, List<IntPtr>>[] Lists = { new Dictionary<IntPtr, List<IntPtr>>(), new Dictionary<IntPtr, List<IntPtr>>(), new Dictionary<IntPtr, List<IntPtr>>(), new Dictionary<IntPtr, List<IntPtr>>(), new Dictionary<IntPtr, List<IntPtr>>(), new Dictionary<IntPtr, List<IntPtr>>() };
    static readonly byte* EmptyText = (byte*)LowArena.Alloc(16);
    static byte* AnsiBuffer;

    public static byte* New(uint size, int kind) { byte* p = (byte*)LowArena.Alloc(size); *(int*)p = kind; *(int*)(p + 4) = 1; return p; }
    public static byte* Ptr(uint slot) { return (byte*)(ulong)slot; }
    public static uint Slot(void* p) { return LowArena.ToSlot(p); }
    public static int Kind(void* p) { return *(int*)p; }

    /// <summary>The ordered list of one kind that an object owns (children in z-order, states, ...).</summary>
    public static List<IntPtr> List(void* owner, int which)
    {
        List<IntPtr> list;
        if (!Lists[which].TryGetValue((IntPtr)owner, out list)) Lists[which][(IntPtr)owner] = list = new List<IntPtr>();
        return list;
    }

    public static void AddRef(void* p) { ((RefCountClass*)p)->Refs++; }

    public static void Release(void* p)
    {
        if (p == null || --((RefCountClass*)p)->Refs > 0) return;
        foreach (Dictionary<IntPtr, List<IntPtr>> lists in Lists)
        {
            List<IntPtr> owned;
            if (!lists.TryGetValue((IntPtr)p, out owned)) continue;
            lists.Remove((IntPtr)p);
            foreach (IntPtr item in owned) Release((void*)item);
        }
        LowArena.Free(p);
    }

    public static sbyte* CStr(StdString* s) { return s->Ptr == 0 ? (sbyte*)EmptyText : (sbyte*)Ptr(s->Ptr); }
    public static char* WStr(WideString* s) { return s->Ptr == 0 ? (char*)EmptyText : (char*)Ptr(s->Ptr); }

    public static void Set(StdString* s, sbyte* text)
    {
        int length = 0;
        while (text[length] != 0) length++;
        byte* copy = (byte*)LowArena.Alloc((uint)length + 1);
        for (int i = 0; i < length; i++) copy[i] = (byte)text[i];
        LowArena.Free(Ptr(s->Ptr));
        s->Ptr = Slot(copy);
        s->Length = length;
    }

    public static void Set(StdString* s, string text)
    {
        byte[] bytes = Encoding.Default.GetBytes(text + "\0");
        fixed (byte* b = bytes) Set(s, (sbyte*)b);
    }

    public static void Set(WideString* s, string text)
    {
        char* copy = (char*)LowArena.Alloc((uint)(text.Length + 1) * 2);
        for (int i = 0; i < text.Length; i++) copy[i] = text[i];
        LowArena.Free(Ptr(s->Ptr));
        s->Ptr = Slot(copy);
        s->Length = text.Length;
    }

    /// <summary>An ANSI copy of a managed string in a buffer reused by the next call.</summary>
    public static sbyte* Ansi(string text)
    {
        byte[] bytes = Encoding.Default.GetBytes(text + "\0");
        LowArena.Free(AnsiBuffer);
        AnsiBuffer = (byte*)LowArena.Alloc((uint)bytes.Length);
        Marshal.Copy(bytes, 0, (IntPtr)AnsiBuffer, bytes.Length);
        return (sbyte*)AnsiBuffer;
    }

    static readonly Dictionary<IntPtr, Dictionary<string, string>> TextureTable = new Dictionary<IntPtr, Dictionary<string, string>>();
    public static Dictionary<string, string> Textures(void* c)
    {
        Dictionary<string, string> textures;
        if (!TextureTable.TryGetValue((IntPtr)c, out textures)) TextureTable[(IntPtr)c] = textures = new Dictionary<string, string>();
        return textures;
    }

    static int[] StdStrings(int kind)
    {
        switch ((GUIComponentFactory.GUIComponentCreationType)kind)
        {
            case GUIComponentFactory.GUIComponentCreationType.TEXT_BLOCK: return new[] { 8, 36, 248 };
            case GUIComponentFactory.GUIComponentCreationType.TEXTURED_QUAD: return new[] { 8, 36, 332 };
            case GUIComponentFactory.GUIComponentCreationType.MOVIE_QUAD: return new[] { 8, 36, 340 };
            case GUIComponentFactory.GUIComponentCreationType.CLOCK_PROGRESS: return new[] { 8, 36, 300 };
            case GUIComponentFactory.GUIComponentCreationType.SCENE_REFERENCE: return new[] { 8, 36, 192 };
            case GUIComponentFactory.GUIComponentCreationType.MODEL_3D: return new[] { 8, 36, 700, 1020 };
            default: return new[] { 8, 36 };
        }
    }

    /// <summary>A deep copy of a component and its children, outside any parent, with one reference.</summary>
    public static byte* Clone(byte* c)
    {
        int kind = Kind(c);
        byte* copy = New(ComponentSize, kind);
        for (int i = 8; i < ComponentSize; i++) copy[i] = c[i];
        *(uint*)(copy + 72) = 0;
        *(uint*)(copy + 76) = kind == (int)GUIComponentFactory.GUIComponentCreationType.SCENE ? Slot(copy) : 0;
        foreach (int offset in StdStrings(kind)) { ((StdString*)(copy + offset))->Ptr = 0; Set((StdString*)(copy + offset), CStr((StdString*)(c + offset))); }
        if (kind == (int)GUIComponentFactory.GUIComponentCreationType.TEXT_BLOCK)
        {
            ((WideString*)(copy + 276))->Ptr = 0;
            Set((WideString*)(copy + 276), new string(WStr((WideString*)(c + 276))));
        }
        if (kind == (int)GUIComponentFactory.GUIComponentCreationType.TEXT_BLOCK || kind == (int)GUIComponentFactory.GUIComponentCreationType.SCENE_REFERENCE)
        {
            int slot = kind == (int)GUIComponentFactory.GUIComponentCreationType.TEXT_BLOCK ? 348 : 220;
            if (*(uint*)(copy + slot) != 0) AddRef(Ptr(*(uint*)(copy + slot)));
        }
        if (kind == (int)GUIComponentFactory.GUIComponentCreationType.BUTTON && *(uint*)(c + 348) != 0)
            *(uint*)(copy + 348) = Slot(Clone(Ptr(*(uint*)(c + 348))));
        if (kind == (int)GUIComponentFactory.GUIComponentCreationType.COMBO_BOX)
            ((GUIComboBoxClass*)copy)->mEditBox = (GUIEditBoxClass*)Clone((byte*)((GUIComboBoxClass*)c)->mEditBox);
        if (kind == (int)GUIComponentFactory.GUIComponentCreationType.EDIT_BOX && ((GUIEditBoxClass*)c)->mText != null)
        {
            StringClass* text = ((GUIEditBoxClass*)copy)->mText = (StringClass*)LowArena.Alloc((uint)sizeof(StringClass));
            Set(&text->Text, ((GUIEditBoxClass*)c)->mText->getCharStar());
        }
        if (kind == (int)GUIComponentFactory.GUIComponentCreationType.LIST_BOX)
        {
            if (((GUIListBoxClass*)copy)->mListEntryFont != null) AddRef(((GUIListBoxClass*)copy)->mListEntryFont);
            if (((GUIListBoxClass*)copy)->mColHeaderFont != null) AddRef(((GUIListBoxClass*)copy)->mColHeaderFont);
        }
        foreach (KeyValuePair<string, string> texture in Textures(c)) Textures(copy)[texture.Key] = texture.Value;
        foreach (int which in new[] { States, Animations })
            foreach (IntPtr item in List(c, which)) { AddRef((void*)item); List(copy, which).Add(item); }
        foreach (IntPtr child in List(c, Children))
        {
            byte* child_copy = Clone((byte*)child);
            Attach(copy, child_copy);
            Release(child_copy);
        }
        Update_Full_Name(copy);
        return copy;
    }

    public static byte* Parent(void* c) { return Ptr(*(uint*)((byte*)c + 72)); }

    /// <summary>Local bounds are offsets from the parent, so the world position adds up the ancestors'.</summary>
    public static RectangleF World(void* c)
    {
        float* b = (float*)((byte*)c + 80);
        RectangleF world = new RectangleF(b[0], b[1], b[2], b[3]);
        for (byte* p = Parent(c); p != null; p = Parent(p)) world.Offset(*(float*)(p + 80), *(float*)(p + 84));
        return world;
    }

    public static void Update_Full_Name(byte* c)
    {
        byte* parent = Parent(c);
        string name = new string(CStr((StdString*)(c + 8)));
        Set((StdString*)(c + 36), parent == null ? name : new string(CStr((StdString*)(parent + 36))) + "." + name);
        foreach (IntPtr child in List(c, Children)) Update_Full_Name((byte*)child);
    }

    static void Set_Scene(byte* c, uint scene)
    {
        if (Kind(c) != (int)GUIComponentFactory.GUIComponentCreationType.SCENE) *(uint*)(c + 76) = scene;
        foreach (IntPtr child in List(c, Children)) Set_Scene((byte*)child, scene);
    }

    public static void Detach(byte* c)
    {
        byte* parent = Parent(c);
        if (parent == null) return;
        List(parent, Children).Remove((IntPtr)c);
        *(uint*)(c + 72) = 0;
        Set_Scene(c, 0);
        Update_Full_Name(c);
        Release(c);
    }

    public static void Attach(byte* parent, byte* c)
    {
        AddRef(c);
        Detach(c);
        List(parent, Children).Add((IntPtr)c);
        *(uint*)(c + 72) = Slot(parent);
        Set_Scene(c, *(uint*)(parent + 76));
        Update_Full_Name(c);
    }
}

public static unsafe partial class NativeFunctions
{
    public static sbyte* Get_C_String(StdString* s) { return Native.CStr(s); }
    public static char* Get_Wide_C_String(WideString* s) { return Native.WStr(s); }
    public static sbyte* Strip_Path_And_Extension(sbyte* path) { return Native.Ansi(Path.GetFileNameWithoutExtension(new string(path).Replace('\\', '/'))); }
    public static uint Get_Color_ARGB(RGBAClass* c) { return PGManagedFunction.Convert_Color(*c); }

    public static int Get_Bone_Count(alHModel* model) { return model->BoneCount; }
    public static sbyte* Get_Bone_Name(alHModel* model, int index) { return Native.CStr(model->BoneNames + index); }
    public static void Update_Camera_Bone(GUI3DModelClass* model) { }
    public static void Update_Camera_Projection(alCamera* camera) { }
    public static void Update_Camera_View(alCamera* camera) { }
    static float* Light(GUI3DModelClass* model, int index) { return (float*)((byte*)model + 1200 + 12 * index); }
    public static float Get_Light_Intensity(GUI3DModelClass* model, int index) { return Light(model, index)[0]; }
    public static void Set_Light_Intensity(GUI3DModelClass* model, int index, float value) { Light(model, index)[0] = value; }
    public static float Get_Light_Z_Angle(GUI3DModelClass* model, int index) { return Light(model, index)[1]; }
    public static void Set_Light_Z_Angle(GUI3DModelClass* model, int index, float value) { Light(model, index)[1] = value; }
    public static float Get_Light_Tilt(GUI3DModelClass* model, int index) { return Light(model, index)[2]; }
    public static void Set_Light_Tilt(GUI3DModelClass* model, int index, float value) { Light(model, index)[2] = value; }

    static GUITextBlockClass* Button_Text(GUIButtonClass* button) { return (GUITextBlockClass*)Native.Ptr(*(uint*)((byte*)button + 348)); }
    public static void Init_Button(GUIButtonClass* button)
    {
        GUIGenericComponentClass* text = GUIComponentFactory.Create_Component(GUIComponentFactory.GUIComponentCreationType.TEXT_BLOCK);
        *(uint*)((byte*)button + 348) = Native.Slot(text);
    }
    public static void Refit_Button_Quads(GUIButtonClass* button)
    {
        byte* text = (byte*)Button_Text(button);
        if (text == null) return;
        float* b = (float*)((byte*)button + 80), t = (float*)(text + 80), margin = (float*)((byte*)button + 396);
        t[0] = margin[0]; t[1] = margin[1]; t[2] = Math.Max(0, b[2] - 2 * margin[0]); t[3] = Math.Max(0, b[3] - 2 * margin[1]);
    }
    public static GUIFontClass.JustifyType Get_Button_Justification(GUIButtonClass* button) { return Button_Text(button) == null ? 0 : *(GUIFontClass.JustifyType*)((byte*)Button_Text(button) + 352); }
    public static void Set_Button_Justification(GUIButtonClass* button, GUIFontClass.JustifyType value) { if (Button_Text(button) != null) *(GUIFontClass.JustifyType*)((byte*)Button_Text(button) + 352) = value; }
    public static void Set_Button_Size_Mode(GUIButtonClass* button, GUIButtonClass.SizeModeType mode) { *(int*)((byte*)button + 392) = (int)mode; }

    public static void Init_Clock_Progress(GUIClockProgressClass* clock) { Set_Clock_Direction(clock, GUIClockProgressClass.DirectionType.CLOCKWISE); Set_Clock_Filled(clock, 1); }
    public static void Set_Clock_Filled(GUIClockProgressClass* clock, float value) { *(float*)((byte*)clock + 264) = Math.Max(0, Math.Min(1, value)); }
    public static void Set_Clock_Direction(GUIClockProgressClass* clock, GUIClockProgressClass.DirectionType value) { *(int*)((byte*)clock + 268) = (int)value; }
    public static alPrimRenderMode Get_Clock_Render_Mode(GUIClockProgressClass* clock) { return *(alPrimRenderMode*)((byte*)clock + 272); }
    public static void Set_Clock_Render_Mode(GUIClockProgressClass* clock, alPrimRenderMode value) { *(alPrimRenderMode*)((byte*)clock + 272) = value; }

    public static void Init_Progress_Bar(GUIProgressBarClass* bar) { *((byte*)bar + 264) = 1; Set_Progress_Bar_Filled(bar, 1); }
    public static void Set_Progress_Bar_Filled(GUIProgressBarClass* bar, float value) { *(float*)((byte*)bar + 260) = Math.Max(0, Math.Min(1, value)); }
    public static void Refit_Progress_Bar_Quads(GUIProgressBarClass* bar) { }
    public static void Refit_Progress_Bar_Fill(GUIProgressBarClass* bar) { }

    public static void Open_Movie(GUIMovieQuadClass* movie) { *(int*)((byte*)movie + 432) = 1; }
    public static void Refresh_Movie(GUIMovieQuadClass* movie) { }

    public static void Set_Line_Width(GUILineClass* line, float width) { *(float*)((byte*)line + 276) = Math.Max(0, width); }
    /// <summary>Fits the line's end points (x1, y1, x2, y2 at +260) to the diagonal of its bounds.</summary>
    public static void Set_Line_Points(GUILineClass* line, bool sw_ne)
    {
        float* b = (float*)((byte*)line + 80), p = (float*)((byte*)line + 260);
        p[0] = b[0]; p[2] = b[0] + b[2];
        p[1] = sw_ne ? b[1] + b[3] : b[1]; p[3] = sw_ne ? b[1] : b[1] + b[3];
    }
    public static void Set_Quad_Rotation(GUIQuadClass* quad, float radians) { *(float*)((byte*)quad + 324) = radians; }
    public static void Set_Scene_Reference_Rotation(GUISceneReferenceClass* reference, float radians) { *(float*)((byte*)reference + 224) = radians; }

    public static void Set_Text_Font(GUITextBlockClass* text, GUIFontClass* font)
    {
        uint* slot = (uint*)((byte*)text + 348);
        Native.AddRef(font);
        Native.Release(Native.Ptr(*slot));
        *slot = Native.Slot(font);
    }

    public static void Set_Wide_C_String(WideString* s, char* text) { Native.Set(s, new string(text)); }
    public static GUIFontClass* Find_Font(sbyte* name)
    {
        foreach (IntPtr font in Native.FontLibrary)
            if (string.Equals(new string(Native.CStr((StdString*)((byte*)font + 8))), new string(name), StringComparison.OrdinalIgnoreCase)) return (GUIFontClass*)font;
        return null;
    }

    /// <summary>Removes a script no component uses (the scene's script list: 32-bit slots from +500 to +504); later ids move down.</summary>
    public static bool Remove_Scene_Script(GUISceneClass* scene, int index)
    {
        uint* first = (uint*)Native.Ptr(*(uint*)((byte*)scene + 500)), last = (uint*)Native.Ptr(*(uint*)((byte*)scene + 504));
        if (index < 0 || first + index >= last || Script_Users((byte*)scene, index, false)) return false;
        LowArena.Free(Native.Ptr(first[index]));
        for (uint* p = first + index; p + 1 < last; p++) p[0] = p[1];
        *(uint*)((byte*)scene + 504) -= 4;
        Script_Users((byte*)scene, index, true);
        return true;
    }
    static bool Script_Users(byte* c, int index, bool shift)
    {
        bool scriptable = Native.Kind(c) == (int)GUIComponentFactory.GUIComponentCreationType.SCENE || Native.Kind(c) == (int)GUIComponentFactory.GUIComponentCreationType.CCT_Scriptable;
        if (scriptable && *(int*)(c + 248) == index && !shift) return true;
        if (scriptable && *(int*)(c + 248) > index && shift) (*(int*)(c + 248))--;
        foreach (IntPtr child in Native.List(c, Native.Children)) if (Script_Users((byte*)child, index, shift)) return true;
        return false;
    }

    public static void Update_Scene_Pivot(GUISceneClass* scene, float x, float y) { *(float*)((byte*)scene + 512) = x; *(float*)((byte*)scene + 516) = y; }
    public static void Remove_Scene_Component(GUISceneClass* scene, GUIGenericComponentClass* component) { if (*(uint*)((byte*)component + 76) == Native.Slot(scene)) Native.Detach((byte*)component); }

    public static void Add_Child(GUIGenericComponentClass* parent, GUIGenericComponentClass* child) { Native.Attach((byte*)parent, (byte*)child); }
    public static void Remove_Child(GUIGenericComponentClass* child) { Native.Detach((byte*)child); }
    public static int Get_Child_Count(GUIGenericComponentClass* parent) { return Native.List(parent, Native.Children).Count; }
    public static GUIGenericComponentClass* Get_Child(GUIGenericComponentClass* parent, int index) { return (GUIGenericComponentClass*)Native.List(parent, Native.Children)[index]; }
    public static GUIGenericComponentClass* Clone_Component(GUIGenericComponentClass* c) { return (GUIGenericComponentClass*)Native.Clone((byte*)c); }
    public static sbyte* Get_Quad_Texture(GUIGenericComponentClass* c, sbyte* sub_component)
    {
        string path;
        return Native.Textures(c).TryGetValue(new string(sub_component), out path) ? Native.Ansi(path) : Native.Ansi("");
    }
    public static void Set_Quad_Texture(GUIGenericComponentClass* c, sbyte* sub_component, sbyte* path) { Native.Textures(c)[new string(sub_component)] = new string(path); }
    /// <summary>Points every textured sub-component at the set's texture: SetName_SubComponent, same folder and type.</summary>
    public static void Apply_Quad_Texture_Set(GUIGenericComponentClass* c, sbyte* set_name)
    {
        Dictionary<string, string> textures = Native.Textures(c);
        foreach (string sub in new List<string>(textures.Keys))
            textures[sub] = Path.Combine(Path.GetDirectoryName(textures[sub]), new string(set_name) + "_" + sub + Path.GetExtension(textures[sub]));
    }
    public static RectangleF Get_World_Bounds(GUIGenericComponentClass* component) { return Native.World(component); }
    public static void Update_Full_Name(GUIGenericComponentClass* component) { Native.Update_Full_Name((byte*)component); }

    /// <summary>The engine's event names and animated properties, in the order of their native enums.</summary>
    public static string[] Get_Event_Names() { return new[] { "Mouse Enter", "Mouse Leave", "Mouse Click", "Mouse Double Click", "Key Press", "Selection Changed", "Value Changed", "Text Changed", "Focus Gained", "Focus Lost", "Animation Finished" }; }
    public static string[] Get_Animation_Application_Names() { return new[] { "Bounds", "Color", "Rotation", "RenderMode", "Filled", "Hidden" }; }
}

public static unsafe partial class PGManagedFunction
{
    public static void WW3D2_AddRef2(RefCountClass* p) { Native.AddRef(p); }
    public static void WW3D2_Release(RefCountClass* p) { Native.Release(p); }
    public static sbyte* std_String_Get_Buffer(StdString* s) { return Native.CStr(s); }
    public static uint std_Length(StdString* s) { return (uint)s->Length; }
    public static void std_Set_Name(StdString* s, sbyte* text) { Native.Set(s, text); }

    /// <summary>Lower-case FNV-1a over len bytes, from the given seed.</summary>
    public static uint StringHashLowerCase(sbyte* text, int len, uint seed)
    {
        uint hash = 2166136261u ^ seed;
        for (int i = 0; i < len; i++) hash = (hash ^ (byte)char.ToLowerInvariant((char)(byte)text[i])) * 16777619u;
        return hash;
    }

    public static uint Convert_Color(RGBAClass c)
    {
        Func<float, uint> channel = v => (uint)Math.Round(Math.Max(0, Math.Min(1, v)) * 255);
        return channel(c.A) << 24 | channel(c.R) << 16 | channel(c.G) << 8 | channel(c.B);
    }

    /// <summary>A new state with no references yet: its first wrapper takes the first one.</summary>
    public static GUIStateClass* WW3D2_GUIStateClass_Create() { byte* state = Native.New((uint)sizeof(GUIStateClass), Native.StateKind); *(int*)(state + 4) = 0; return (GUIStateClass*)state; }

    public static GUIStateClass* WW3D2_GUIStateClass_Clone(GUIStateClass* state)
    {
        GUIStateClass* copy = WW3D2_GUIStateClass_Create();
        Native.Set((StdString*)((byte*)copy + 8), Native.CStr((StdString*)((byte*)state + 8)));
        foreach (IntPtr action in Native.List(state, Native.Actions)) Native.List(copy, Native.Actions).Add((IntPtr)WW3D2_GUIActionClass_Copy((GUIActionClass*)action));
        return copy;
    }

    public static void WW3D2_GUIStateClass_Remove_Action(GUIStateClass* state, GUIActionClass* action)
    {
        if (Native.List(state, Native.Actions).Remove((IntPtr)action)) Native.Release(action);
    }

    public static void WW3D2_GUIStateClass_Replace_Action(GUIStateClass* state, GUIActionClass* old_action, GUIActionClass* new_action)
    {
        List<IntPtr> actions = Native.List(state, Native.Actions);
        int index = actions.IndexOf((IntPtr)old_action);
        if (index < 0) return;
        Native.AddRef(new_action);
        Native.Set(&new_action->mEvent, new string(Native.WStr(&old_action->mEvent)));
        new_action->mSource = old_action->mSource;
        actions[index] = (IntPtr)new_action;
        Native.Release(old_action);
    }

    public static float WW3D2_GUIAnimationClass_Length(GUIAnimationClass* animation)
    {
        float length = animation->Length;
        foreach (IntPtr key in Native.List(animation, Native.KeyFrames)) length = Math.Max(length, ((GUIKeyFrameClass*)key)->Time);
        return length;
    }

    public static RGBAClass WW3d2_DrawPrimitive_Get_Color(DrawPrimitiveClass* primitive) { return primitive->Color; }
    public static void WW3d2_Scene_Add(Scene2dClass* scene, DrawPrimitiveClass* primitive) { Native.AddRef(primitive); Native.List(scene, Native.Primitives).Add((IntPtr)primitive); }
    public static void WW3d2_Scene_Remove(Scene2dClass* scene, DrawPrimitiveClass* primitive) { if (Native.List(scene, Native.Primitives).Remove((IntPtr)primitive)) Native.Release(primitive); }
    public static void WW3d2_Scene_Render(Scene2dClass* scene) { foreach (IntPtr p in Native.List(scene, Native.Primitives)) Renderer.Outline(((DrawPrimitiveClass*)p)->Bounds, ((DrawPrimitiveClass*)p)->Color, scene->Zoom); }
}

public static unsafe class PGMarshaler
{
    public static sbyte* UnicodeToAnsi(WideString* s) { return Native.Ansi(new string(Native.WStr(s))); }
}

public static unsafe class RefCounting
{
    public static void AddReference(RefCountClass* p) { Native.AddRef(p); }
    public static void Release(RefCountClass* p) { Native.Release(p); }
}
