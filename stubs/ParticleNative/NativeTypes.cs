// Stand-in for the native engine's maths, render and container types that 004_ParticleEditor names
// (the native headers are not here). Layouts follow the 32-bit offsets 004's Module1 code reads;
// the ones 004 only passes along by pointer are left opaque.
using System.Runtime.InteropServices;

public struct Vector2 { public float x, y; }
public struct Vector3 { public float x, y, z; }
public struct Vector4 { public float x, y, z, w; }
public struct Vector3i { public int x, y, z; }
public struct Vector4i { public int x, y, z, w; }
public struct RGBAClass { public float r, g, b, a; }
public struct alColor { public uint argb; }
public struct alFlags { public int bits; }
[StructLayout(LayoutKind.Sequential, Size = 48)] public struct Mat3DClass { }
[StructLayout(LayoutKind.Sequential, Size = 64)] public struct Mat4Class { }
public struct Box3Class { public Vector3 min, max; }
[StructLayout(LayoutKind.Sequential, Size = 80)] public struct alCamera { }
[StructLayout(LayoutKind.Sequential, Size = 136)] public struct alRenderable { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public struct alPrimVertex { }
[StructLayout(LayoutKind.Sequential, Size = 36)] public struct alLitVertex { }
[StructLayout(LayoutKind.Sequential, Size = 60)] public struct alLitBumpVertex { }
[StructLayout(LayoutKind.Sequential, Size = 68)] public struct alRandomizer { }
[StructLayout(LayoutKind.Sequential, Size = 2)] public struct alSceneEffectsParams { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct GenericMultiLinkedListIterator { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct ChunkHeader { }
[StructLayout(LayoutKind.Sequential, Size = 2)] public struct MicroChunkHeader { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct NameTableEntryClass { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct NameRefClass { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public struct NameTableClass { }
public struct SplineClass { [StructLayout(LayoutKind.Sequential, Size = 28)] public struct EvaluatedData { } }
public struct alScene { [StructLayout(LayoutKind.Sequential, Size = 36)] public struct WindDisturbanceStruct { } }
public struct alRenderContext { }
public struct alSegmentCollisionTest { }
public struct alLightContext { }
public struct alAssetManager { }
public struct alTexture { }
public struct alMesh { }
public struct alShaderInstance { }
public struct alRenderableMesh { }
public struct alRenderTarget { }
public struct alDepthBuffer { }
public struct alPGPBuffer { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct ThreadPoolClass { public int ThreadCount; }

// Ref-counted holders: one 4-byte pointer slot each.
public struct MeshPointer { public uint p; }
public struct ShaderInstancePointer { public uint p; }
public struct PGPBufferPointer { public uint p; }
public struct RenderableMeshPointer { public uint p; }
public struct gs { public uint p; }
public struct TexturePointer { public uint p; }
public struct SpawnerPointer { public uint p; }
public struct TransformerPointer { public uint p; }
public struct StomperPointer { public uint p; }
public struct VisualizerPointer { public uint p; }
public struct ModifierPointer { public uint p; }
public struct LightFieldSourcePointer { public uint p; }
public struct ParticleGroupPointer { public uint p; }
public struct RenderTargetPointer { public uint p; }
public struct DepthBufferPointer { public uint p; }
public struct LightContextPointer { public uint p; }

namespace std
{
    // Vectors: +0 proxy, +4 first, +8 last, +12 end of storage. Strings (String): +4 text, +20 size, +24 capacity.
    [StructLayout(LayoutKind.Sequential, Size = 28)] public struct String { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct StringVector { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct ModifierVector { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct PointerVector { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct StringVectorIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct kz { }
    [StructLayout(LayoutKind.Sequential, Size = 40)] public struct logic_error { }
    [StructLayout(LayoutKind.Sequential, Size = 40)] public struct runtime_error { }
    public struct _Container_base { }
    public struct _Iterator_base { }
    public struct _Nonscalar_ptr_iterator_tag { }
    public struct _Different_checked_iterator_base_type_tag { }
    public struct StringAllocator { }
    public struct jc { }
    public struct jg { }
    public struct ji { }
    public struct jk { }
    public struct jm { }
    public struct jo { }
    public struct jt { }
}
