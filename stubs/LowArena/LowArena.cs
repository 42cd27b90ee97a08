// Stand-in support for the native engine and the native particle system (neither is here): one
// arena of native memory below 4 GB, so that every pointer the stand-ins hand out fits in the
// 4-byte pointer slots of the engine's 32-bit struct layout (see README.md). Blocks are zeroed.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public static unsafe class LowArena
{
    const int PROT_READ_WRITE = 3, MAP_PRIVATE_ANONYMOUS = 0x22, MAP_32BIT = 0x40, MAP_NORESERVE = 0x4000, MAP_FIXED_NOREPLACE = 0x100000;
    const long Size = 256L << 20;

    [DllImport("libc", SetLastError = true)]
    static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

    static byte* Base, Next, End;
    static readonly Dictionary<uint, Stack<IntPtr>> FreeBlocks = new Dictionary<uint, Stack<IntPtr>>();
    static readonly object Lock = new object();

    static void Map()
    {
        bool x64 = RuntimeInformation.ProcessArchitecture == Architecture.X64;
        IntPtr hint = x64 ? IntPtr.Zero : new IntPtr(0x40000000L);
        int flags = MAP_PRIVATE_ANONYMOUS | MAP_NORESERVE | (x64 ? MAP_32BIT : MAP_FIXED_NOREPLACE);
        IntPtr p = mmap(hint, new UIntPtr((ulong)Size), PROT_READ_WRITE, flags, -1, IntPtr.Zero);
        if (p == new IntPtr(-1) || (ulong)p.ToInt64() + (ulong)Size > 0x100000000UL)
            throw new OutOfMemoryException("no native memory below 4 GB");
        Base = Next = (byte*)p;
        End = Base + Size;
    }

    /// <summary>A zeroed block of at least `size` bytes whose address fits in 32 bits.</summary>
    public static void* Alloc(uint size)
    {
        lock (Lock)
        {
            if (Base == null) Map();
            uint rounded = (size + 15u) & ~15u;
            if (rounded == 0) rounded = 16;
            Stack<IntPtr> stack;
            byte* block;
            if (FreeBlocks.TryGetValue(rounded, out stack) && stack.Count > 0)
                block = (byte*)stack.Pop();
            else
            {
                if (Next + rounded + 16 > End) throw new OutOfMemoryException("low arena exhausted");
                block = Next + 16;
                Next += rounded + 16;
                *(uint*)(block - 16) = rounded;
            }
            for (uint i = 0; i < rounded; i++) block[i] = 0;
            return block;
        }
    }

    public static void Free(void* pointer)
    {
        if (pointer == null) return;
        lock (Lock)
        {
            uint rounded = *(uint*)((byte*)pointer - 16);
            Stack<IntPtr> stack;
            if (!FreeBlocks.TryGetValue(rounded, out stack)) FreeBlocks[rounded] = stack = new Stack<IntPtr>();
            stack.Push((IntPtr)pointer);
        }
    }

    /// <summary>The 32-bit value that stands for a pointer in a native struct's 4-byte slot.</summary>
    public static uint ToSlot(void* pointer) { return (uint)(ulong)pointer; }
}
