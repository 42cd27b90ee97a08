// Stand-in for the engine's renderer (not here): it draws each visible GUI component's and each 2d
// primitive's bounds as an outline into the window it was given, and nothing more.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

[StructLayout(LayoutKind.Sequential)] public struct Scene2dClass { public RefCountClass Header; public RectangleF Zoom; }
[StructLayout(LayoutKind.Sequential)] public struct DrawPrimitiveClass { public RefCountClass Header; public RectangleF Bounds; public RGBAClass Color; }

public static unsafe class Renderer
{
    static Control Window;
    /// <summary>The part of the GUI screen shown in the window.</summary>
    public static RectangleF Zoom = new RectangleF(0, 0, 1, 1);
    static Bitmap Frame;
    static Graphics Canvas;

    public static void Initialize(HWND__* window) { Window = Control.FromHandle((IntPtr)window); }
    public static void Shutdown() { Window = null; }

    public static bool Begin_Scene()
    {
        if (Window == null || Window.IsDisposed || Window.ClientSize.Width <= 0 || Window.ClientSize.Height <= 0) return false;
        if (Frame == null || Frame.Size != Window.ClientSize)
        {
            if (Frame != null) { Canvas.Dispose(); Frame.Dispose(); }
            Frame = new Bitmap(Window.ClientSize.Width, Window.ClientSize.Height);
            Canvas = Graphics.FromImage(Frame);
        }
        Canvas.Clear(Color.Black);
        return true;
    }

    public static void Page_Flip()
    {
        if (Frame == null || Window == null || Window.IsDisposed) return;
        using (Graphics g = Window.CreateGraphics()) g.DrawImageUnscaled(Frame, 0, 0);
    }

    /// <summary>Draws bounds given as fractions of the window's client area.</summary>
    public static void Outline(RectangleF bounds, RGBAClass color, RectangleF zoom)
    {
        if (Canvas == null) return;
        bounds = new RectangleF((bounds.X - zoom.X) / zoom.Width, (bounds.Y - zoom.Y) / zoom.Height, bounds.Width / zoom.Width, bounds.Height / zoom.Height);
        using (Pen pen = new Pen(Color.FromArgb((int)PGManagedFunction.Convert_Color(color))))
            Canvas.DrawRectangle(pen, bounds.X * Frame.Width, bounds.Y * Frame.Height, bounds.Width * Frame.Width, bounds.Height * Frame.Height);
    }

    /// <summary>Draws the scene's components, children over parents, skipping what the view hides.</summary>
    public static void Render_Component(byte* c, bool non_visual, bool hidden)
    {
        bool is_hidden = (c[160] & 2) != 0 || c[188] != 0;
        if (is_hidden && !hidden) return;
        if (non_visual || Native.Kind(c) != (int)GUIComponentFactory.GUIComponentCreationType.CCT_Scriptable)
            Outline(Native.World(c), *(RGBAClass*)(c + 144), Zoom);
        foreach (IntPtr child in Native.List(c, Native.Children)) Render_Component((byte*)child, non_visual, hidden);
    }

    public static Scene2dClass* Create_Scene()
    {
        Scene2dClass* scene = (Scene2dClass*)Native.New((uint)sizeof(Scene2dClass), Native.Scene2dKind);
        scene->Zoom = new RectangleF(0, 0, 1, 1);
        return scene;
    }
    public static DrawPrimitiveClass* Create_Primitive()
    {
        DrawPrimitiveClass* p = (DrawPrimitiveClass*)Native.New((uint)sizeof(DrawPrimitiveClass), Native.PrimitiveKind);
        p->Color = Native.White;
        return p;
    }
}
