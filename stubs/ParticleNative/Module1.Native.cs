// Stand-in for the native engine functions and globals that 004_ParticleEditor's Module1 calls (the
// native library is not here): memory from the low arena, the maths helpers, the std string and
// vector helpers, ref counting, and plain no-ops for the camera and renderable updates.
using System;

internal unsafe partial class Module1
{
    internal static alAssetManager* SharedAssetManager;
    internal static bool akk;
    internal static ThreadPoolClass* SharedThreadPool;
    static readonly sbyte* EmptyText = (sbyte*)LowArena.Alloc(1);

    internal static void* @new(uint size) { return LowArena.Alloc(size); }
    internal static void delete(void* memory) { LowArena.Free(memory); }
    internal static void* AllocateMemory(uint size) { return LowArena.Alloc(size); }
    internal static float sinf(float val) { return (float)Math.Sin(val); }
    internal static float cosf(float val) { return (float)Math.Cos(val); }

    internal static void ConstructBox3(Box3Class* self, Vector3* p0, Vector3* p1)
    {
        self->min = *p0;
        self->max = *p0;
        UpdateVector3Min(&self->min, p1);
        UpdateVector3Max(&self->max, p1);
    }

    internal static void AddReference(RefCountClass* self) { RefCountClass.AddRef(self); }
    internal static void ReleaseReference(uint self) { RefCountClass.Release((RefCountClass*)self); }
    internal static void bmd(alCamera* self) { }
    internal static void bme(alCamera* self) { }
    internal static void bmf(alCamera* self) { }
    internal static bool bmi(alRenderable* self) { return false; }
    internal static void bmj(alRenderable* self, int flags) { }

    /// <summary>
    /// MSVC's std::string keeps text of under 16 characters inline at +4 and puts a heap pointer
    /// there only for longer text. This stub always reads +4 as a pointer.
    /// </summary>
    internal static sbyte* GetStringText(std.String* self)
    {
        uint text = *(uint*)((byte*)self + 4);
        return text != 0 ? (sbyte*)text : EmptyText;
    }

    internal static void InitStringCopy(std.String* self, std.String* that)
    {
        *(uint*)((byte*)self + 4) = 0;
        AssignString(self, that);
    }

    internal static void ReleaseString(std.String* self)
    {
        delete((void*)*(uint*)((byte*)self + 4));
        *(uint*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 20) = 0;
        *(int*)((byte*)self + 24) = 0;
    }

    internal static void AssignString(std.String* self, std.String* that)
    {
        if (self == that) return;
        uint length = (uint)*(int*)((byte*)that + 20);
        sbyte* copy = (sbyte*)AllocateMemory(length + 1);
        strcpy_s(copy, length + 1, GetStringText(that));
        ReleaseString(self);
        *(uint*)((byte*)self + 4) = (uint)copy;
        *(int*)((byte*)self + 20) = (int)length;
        *(int*)((byte*)self + 24) = (int)length;
    }

    /// <summary>
    /// The C runtime's strcpy_s fails when the source does not fit. This stub cuts the copy to size
    /// - 1 characters instead.
    /// </summary>
    internal static void strcpy_s(sbyte* destination, uint size, sbyte* source)
    {
        uint i = 0;
        for (; i + 1 < size && source[i] != 0; i++) destination[i] = source[i];
        destination[i] = 0;
    }

    internal static std.String* AllocateStrings(std.StringAllocator* allocator, uint count) { return (std.String*)@new(28 * count); }
    internal static void ThrowVectorTooLong() { throw new InvalidOperationException("vector<T> too long"); }
    internal static void _invalid_parameter_noinfo() { throw new ArgumentException("invalid parameter"); }
    internal static ThreadPoolClass* ConstructThreadPool(ThreadPoolClass* self) { self->ThreadCount = 0; return self; }
    internal static void SetThreadCount(ThreadPoolClass* self, int num_threads) { self->ThreadCount = num_threads; }
}
