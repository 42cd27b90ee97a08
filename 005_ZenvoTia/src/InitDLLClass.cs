using System.Runtime.InteropServices;

namespace ZenvoTia
{
    public class InitDLLClass
    {
        private static unsafe alAssetManager* AssetManager = null;
        static bool IsDevelopment = false;
        static public bool Is_Development
        {
            // U1 marshalling returns the flag as a single byte to native callers rather than a
            // four-byte BOOL.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return IsDevelopment; }
        }
    }
}
