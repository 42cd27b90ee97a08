/*
 * Starts and stops the native renderer on a WinForms control and forwards frame calls to it.
 * Initialize must run before Begin_Scene and Page_Flip, and Shutdown runs last.
 */
using System;
using System.Windows.Forms;

namespace ZenvoTia.PGRender
{
    public class EngineClass
    {
        static public unsafe void Initialize(Control window)
        {
            IntPtr window_handle = window.Handle;

            Module1.Initialize_Renderer((HWND__*)window_handle.ToPointer(), 0, 0, false, true, window.Width, window.Height, 60, 0, false, false);
            Module1.afo();
        }

        static public unsafe void Shutdown()
        {
            // Forces a collection and waits so that pending finalizers run before the native
            // shutdown calls below.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Module1.afl(Module1.un);

            Module1.afr();

            Module1.Shutdown_Renderer();
        }

        static public bool Begin_Scene()
        {
            return Renderer.Begin_Scene();
        }

        static public void End_Scene()
        {
        }

        static public void Page_Flip()
        {
            Renderer.Page_Flip();
        }

        static public void On_Resize(Control window)
        {
            // The window argument is not passed on; only the native resize call runs.
            Module1.On_Resize();
        }

    }
}
