/*
 * Holds the process-wide asset manager block: Initialize allocates it from LowArena, and Shutdown
 * frees it and clears the pointer. The two calls belong in that order.
 */
using System.Runtime.InteropServices;

namespace ZenvoTia
{
    public class InitDLLClass
    {
        private static unsafe alAssetManager* AssetManager = null;
        static bool IsDevelopment = false;

        /// <summary>
        /// Starts the engine's asset manager, which the GUI engine loads through.
        /// </summary>
        static public unsafe void Initialize()
        {
            // The block is sized to alAssetManager and allocated raw; nothing here fills it in.
            AssetManager = (alAssetManager*)LowArena.Alloc((uint)sizeof(alAssetManager));
        }

        static public unsafe void Shutdown()
        {
            LowArena.Free(AssetManager);
            AssetManager = null;
        }
        static public bool Is_Development
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return IsDevelopment; }
        }
    }
}
