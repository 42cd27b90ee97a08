// Stand-in for the native particle system that 004_ParticleEditor edits (alPGParticleEmitter, its
// alPGParticleGroup, alPGParticle and plug-ins with their parameters, alLightFieldSource); the engine
// is not here. Objects live in the low arena with the 32-bit layout 004 reads (pointers in 4-byte
// slots). Every ref-counted object starts with RefCountClass; the simulation only keeps time and the
// emitter's runtime settings, and nothing is drawn. Emitters are saved in a small binary file.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

public enum ParameterKind { Scalar, RGBA, UV, Shape, String }

[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct RefCountClass
{
    public int Kind, Count;
    internal const int Emitter = 1, Group = 2, LightField = 3, Particle = 4, PlugIn = 5;

    public static void AddRef(RefCountClass* self) { self->Count++; }

    public static void Release(RefCountClass* self)
    {
        if (--self->Count > 0) return;
        byte* b = (byte*)self;
        if (self->Kind == Emitter) Drop(b + 8);
        else if (self->Kind == Group) { Drop_All(b + 696); Drop(b + 804); }
        else if (self->Kind == Particle) { for (int i = 44; i <= 56; i += 4) Drop(b + i); Drop_All(b + 60); }
        else if (self->Kind == PlugIn) alPGPPlugin.Destroy((alPGPPlugin*)self);
        Module1.delete(self);
    }

    internal static void Hold(byte* slot, void* value)
    {
        Drop(slot);
        *(uint*)slot = (uint)value;
        AddRef((RefCountClass*)value);
    }

    internal static void Drop(byte* slot)
    {
        uint value = *(uint*)slot;
        *(uint*)slot = 0;
        if (value != 0) Release((RefCountClass*)value);
    }

    internal static void Drop_All(byte* vector)
    {
        for (uint i = 0; i < NativeVector.Count(vector, 4); i++) Drop(NativeVector.At(vector, i, 4));
        NativeVector.Free(vector);
    }
}

/// <summary>A std vector: +4 first, +8 last, +12 end of storage, elements of a fixed size.</summary>
internal static unsafe class NativeVector
{
    public static uint Count(byte* v, uint size) { uint first = *(uint*)(v + 4); return first == 0 ? 0 : (*(uint*)(v + 8) - first) / size; }
    public static byte* At(byte* v, uint i, uint size) { return (byte*)(*(uint*)(v + 4) + i * size); }

    public static byte* Push(byte* v, uint size)
    {
        uint first = *(uint*)(v + 4), last = *(uint*)(v + 8);
        if (last == *(uint*)(v + 12))
        {
            // MSVC's std::vector grows its storage by half its current capacity. This stub doubles
            // it, and starts at four elements when the vector is empty.
            uint used = last - first, capacity = used == 0 ? size * 4 : used * 2;
            byte* block = (byte*)Module1.@new(capacity);
            if (used != 0) Buffer.MemoryCopy((void*)first, block, capacity, used);
            Module1.delete((void*)first);
            first = (uint)block;
            last = first + used;
            *(uint*)(v + 4) = first;
            *(uint*)(v + 12) = first + capacity;
        }
        *(uint*)(v + 8) = last + size;
        for (uint i = 0; i < size; i++) ((byte*)last)[i] = 0;
        return (byte*)last;
    }

    public static void Remove_At(byte* v, uint i, uint size)
    {
        byte* at = At(v, i, size);
        uint last = *(uint*)(v + 8);
        Buffer.MemoryCopy(at + size, at, last - (uint)at, last - (uint)at - size);
        *(uint*)(v + 8) = last - size;
    }

    public static void Clear(byte* v) { *(uint*)(v + 8) = *(uint*)(v + 4); }

    public static void Free(byte* v)
    {
        Module1.delete((void*)*(uint*)(v + 4));
        *(uint*)(v + 4) = *(uint*)(v + 8) = *(uint*)(v + 12) = 0;
    }
}

/// <summary>One key of a keyed parameter: the time in the particle's life and its value (a scalar
/// uses x; a colour r, g, b, a; a texture range u, v, du, dv).</summary>
public struct ParameterKeyClass { public float Time; public Vector4 Value; }

/// <summary>Header of every parameter: +0 kind, +4 name; a keyed parameter keeps its keys in the
/// vector at +20.</summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
public unsafe struct ParameterClass
{
    public ParameterKind Kind;
    public uint Name;

    internal static ParameterClass* Create(ParameterKind kind, string name)
    {
        uint size = kind == ParameterKind.Shape ? 88u : kind == ParameterKind.String ? 48u : 36u;
        ParameterClass* self = (ParameterClass*)Module1.@new(size);
        self->Kind = kind;
        byte[] text = Encoding.ASCII.GetBytes(name);
        byte* copy = (byte*)Module1.AllocateMemory((uint)text.Length + 1);
        Marshal.Copy(text, 0, (IntPtr)copy, text.Length);
        self->Name = (uint)copy;
        return self;
    }

    internal static void Destroy(ParameterClass* self)
    {
        if (self->Kind == ParameterKind.String) Module1.ReleaseString(Module1.GetStringValue((StringParameterClass*)self));
        else if (self->Kind != ParameterKind.Shape) NativeVector.Free((byte*)self + 20);
        Module1.delete((void*)self->Name);
        Module1.delete(self);
    }

    public static string Get_Name(ParameterClass* self) { return new string((sbyte*)self->Name); }
    public static int Key_Count(ParameterClass* self) { return (int)NativeVector.Count((byte*)self + 20, 20); }
    public static ParameterKeyClass* Get_Key(ParameterClass* self, int i) { return (ParameterKeyClass*)NativeVector.At((byte*)self + 20, (uint)i, 20); }
    public static void Clear_Keys(ParameterClass* self) { NativeVector.Clear((byte*)self + 20); }

    public static void Add_Key(ParameterClass* self, float time, Vector4 value)
    {
        ParameterKeyClass* key = (ParameterKeyClass*)NativeVector.Push((byte*)self + 20, 20);
        key->Time = time;
        key->Value = value;
    }
}

[StructLayout(LayoutKind.Sequential, Size = 88)]
public struct ShapeParameterClass { public enum ShapeType { Point, Line, Box, Sphere, Cylinder } }

[StructLayout(LayoutKind.Sequential, Size = 48)]
public struct StringParameterClass { }

/// <summary>The parameter list of a plug-in: a vector of parameter pointers.</summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
public unsafe struct ParameterListClass
{
    public static int Count(ParameterListClass* self) { return (int)NativeVector.Count((byte*)self, 4); }
    public static ParameterClass* Get(ParameterListClass* self, int i) { return (ParameterClass*)*(uint*)NativeVector.At((byte*)self, (uint)i, 4); }
}

/// <summary>A plug-in of a particle: +8 its parameter list, +24 its type.</summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
public unsafe struct alPGPPlugin
{
    static readonly string[] Types = {
        "Spawner|Scalar:Particles Per Second|Shape:Spawn Shape",
        "Transformer|Scalar:Speed|Scalar:Gravity",
        "Stomper|Scalar:Lifetime",
        "Visualizer|RGBA:Color|Scalar:Size|UV:Texture Coordinates|String:Texture",
        "Drag Modifier|Scalar:Drag" };
    internal const int DragModifier = 4;

    internal static alPGPPlugin* Create(int type)
    {
        alPGPPlugin* self = (alPGPPlugin*)Module1.@new(28);
        ((RefCountClass*)self)->Kind = RefCountClass.PlugIn;
        *(int*)((byte*)self + 24) = type;
        string[] parts = Types[type].Split('|');
        for (int i = 1; i < parts.Length; i++)
        {
            string[] kind_name = parts[i].Split(':');
            ParameterClass* p = ParameterClass.Create((ParameterKind)Enum.Parse(typeof(ParameterKind), kind_name[0]), kind_name[1]);
            *(uint*)NativeVector.Push((byte*)Module1.GetPluginParameters(self), 4) = (uint)p;
            if (p->Kind == ParameterKind.Scalar) { ParameterClass.Add_Key(p, 0, new Vector4 { x = 1 }); ParameterClass.Add_Key(p, 1, new Vector4 { x = 1 }); }
            else if (p->Kind == ParameterKind.RGBA) { ParameterClass.Add_Key(p, 0, new Vector4 { x = 1, y = 1, z = 1, w = 1 }); ParameterClass.Add_Key(p, 1, new Vector4 { x = 1, y = 1, z = 1 }); }
            else if (p->Kind == ParameterKind.UV) { ParameterClass.Add_Key(p, 0, new Vector4 { z = 1, w = 1 }); ParameterClass.Add_Key(p, 1, new Vector4 { z = 1, w = 1 }); }
            else if (p->Kind == ParameterKind.Shape)
            {
                Vector3 up = new Vector3 { z = 1 };
                Module1.SetShapeDirection((ShapeParameterClass*)p, &up);
                Module1.SetShapeOuterRadius((ShapeParameterClass*)p, 1);
                Module1.SetShapeMax((ShapeParameterClass*)p, 1);
            }
            else Set_Text(Module1.GetStringValue((StringParameterClass*)p), "p_particle_master.tga");
        }
        return self;
    }

    internal static void Destroy(alPGPPlugin* self)
    {
        ParameterListClass* list = Module1.GetPluginParameters(self);
        for (int i = 0; i < ParameterListClass.Count(list); i++) ParameterClass.Destroy(ParameterListClass.Get(list, i));
        NativeVector.Free((byte*)list);
    }

    public static int Get_Type(alPGPPlugin* self) { return *(int*)((byte*)self + 24); }
    public static string Get_Name(alPGPPlugin* self) { return Types[Get_Type(self)].Split('|')[0]; }

    /// <summary>Puts managed text into a std string.</summary>
    public static void Set_Text(std.String* text, string value)
    {
        std.String temp;
        byte[] bytes = Encoding.ASCII.GetBytes(value + "\0");
        fixed (byte* b = bytes)
        {
            *(uint*)((byte*)&temp + 4) = (uint)Module1.AllocateMemory((uint)bytes.Length);
            Module1.strcpy_s((sbyte*)*(uint*)((byte*)&temp + 4), (uint)bytes.Length, (sbyte*)b);
        }
        *(int*)((byte*)&temp + 20) = bytes.Length - 1;
        Module1.AssignString(text, &temp);
        Module1.ReleaseString(&temp);
    }

    internal static void Write(BinaryWriter w, alPGPPlugin* self)
    {
        w.Write(Get_Type(self));
        ParameterListClass* list = Module1.GetPluginParameters(self);
        for (int i = 0; i < ParameterListClass.Count(list); i++)
        {
            ParameterClass* p = ParameterListClass.Get(list, i);
            if (p->Kind == ParameterKind.String) w.Write(new string(Module1.GetStringText(Module1.GetStringValue((StringParameterClass*)p))));
            else if (p->Kind == ParameterKind.Shape) w.Write(Raw((byte*)p + 20, 68));
            else
            {
                w.Write(ParameterClass.Key_Count(p));
                w.Write(Raw((byte*)ParameterClass.Get_Key(p, 0), 20 * ParameterClass.Key_Count(p)));
            }
        }
    }

    internal static void Read(BinaryReader r, alPGPPlugin* self)
    {
        ParameterListClass* list = Module1.GetPluginParameters(self);
        for (int i = 0; i < ParameterListClass.Count(list); i++)
        {
            ParameterClass* p = ParameterListClass.Get(list, i);
            if (p->Kind == ParameterKind.String) Set_Text(Module1.GetStringValue((StringParameterClass*)p), r.ReadString());
            else if (p->Kind == ParameterKind.Shape) Marshal.Copy(r.ReadBytes(68), 0, (IntPtr)((byte*)p + 20), 68);
            else
            {
                ParameterClass.Clear_Keys(p);
                for (int n = r.ReadInt32(); n > 0; n--)
                    ParameterClass.Add_Key(p, r.ReadSingle(), new Vector4 { x = r.ReadSingle(), y = r.ReadSingle(), z = r.ReadSingle(), w = r.ReadSingle() });
            }
        }
    }

    internal static byte[] Raw(byte* from, int count)
    {
        byte[] bytes = new byte[count];
        if (count > 0) Marshal.Copy((IntPtr)from, bytes, 0, count);
        return bytes;
    }
}

public struct alPGPSpawner { }
public struct alPGPTransformer { }
public struct alPGPStomper { }
public struct alPGPVisualizer { }
public struct alPGPModifier { }

/// <summary>A particle: +40 buffer, +44 spawner, +48 transformer, +52 stomper, +56 visualizer,
/// +60 the vector of modifiers.</summary>
[StructLayout(LayoutKind.Sequential, Size = 76)]
public unsafe struct alPGParticle
{
    internal static alPGParticle* Create()
    {
        alPGParticle* self = (alPGParticle*)Module1.@new(76);
        ((RefCountClass*)self)->Kind = RefCountClass.Particle;
        for (int type = 0; type < 4; type++) RefCountClass.Hold((byte*)self + 44 + 4 * type, alPGPPlugin.Create(type));
        Add_Modifier(self, alPGPPlugin.DragModifier);
        return self;
    }

    /// <summary>Plug-in i: the spawner, transformer, stomper and visualizer, then the modifiers.</summary>
    public static alPGPPlugin* Get_PlugIn(alPGParticle* self, int i)
    {
        return (alPGPPlugin*)*(uint*)(i < 4 ? (byte*)self + 44 + 4 * i : NativeVector.At((byte*)self + 60, (uint)(i - 4), 4));
    }

    public static int PlugIn_Count(alPGParticle* self) { return 4 + Module1.ParticleModifierCount(self); }

    public static alPGPPlugin* Add_Modifier(alPGParticle* self, int type)
    {
        alPGPPlugin* modifier = alPGPPlugin.Create(type);
        RefCountClass.Hold(NativeVector.Push((byte*)self + 60, 4), modifier);
        return modifier;
    }

    public static void Remove_Modifier(alPGParticle* self, int i)
    {
        RefCountClass.Drop(NativeVector.At((byte*)self + 60, (uint)i, 4));
        NativeVector.Remove_At((byte*)self + 60, (uint)i, 4);
    }
}

/// <summary>A particle group: +696 the vector of its particles, +804 its light-field source, +808
/// position, +820 start, +824 end, +836 intensity, +840 enabled, +844 count.</summary>
[StructLayout(LayoutKind.Sequential, Size = 852)]
public unsafe struct alPGParticleGroup
{
    public alPGParticleGroup* PGParticleGroup()
    {
        fixed (alPGParticleGroup* self = &this)
        {
            ((RefCountClass*)self)->Kind = RefCountClass.Group;
            RefCountClass.Hold(NativeVector.Push((byte*)self + 696, 4), alPGParticle.Create());
            return self;
        }
    }

    public static alPGParticle* Get_Particle(alPGParticleGroup* self, int i) { return (alPGParticle*)*(uint*)NativeVector.At((byte*)self + 696, (uint)i, 4); }
}

/// <summary>+204 type, +208 diffuse, +224 width, +228 length, +232 height, +236 scale, +240 time
/// scale, +244 on.</summary>
[StructLayout(LayoutKind.Sequential, Size = 268)]
public unsafe struct alLightFieldSource
{
    public enum SourceType { Point, Directional, Box }

    public alLightFieldSource* LightFieldSource()
    {
        fixed (alLightFieldSource* self = &this)
        {
            ((RefCountClass*)self)->Kind = RefCountClass.LightField;
            return self;
        }
    }
}

/// <summary>An emitter: +8 its group, +12 time, +16 position, +28 hidden, +29 removed, +32 energy,
/// +36 size, +40 level of detail, +44 brightness, +60 target, +72 sleep simulation on, +76 time
/// steady (no change to any setting).</summary>
[StructLayout(LayoutKind.Sequential, Size = 192)]
public unsafe struct alPGParticleEmitter
{
    const int Magic = 0x45504c41;

    public alPGParticleEmitter* PGParticleEmitter()
    {
        fixed (alPGParticleEmitter* self = &this)
        {
            ((RefCountClass*)self)->Kind = RefCountClass.Emitter;
            Set_Dynamic(self, 1, 1, 1, new Vector4 { x = 1, y = 1, z = 1, w = 1 }, new Vector3());
            return self;
        }
    }

    public static void SetGroup(alPGParticleEmitter* self, alPGParticleGroup* group) { RefCountClass.Hold((byte*)self + 8, group); }
    public static alPGParticleGroup* GetGroup(alPGParticleEmitter* self) { return (alPGParticleGroup*)*(uint*)((byte*)self + 8); }
    public static float Get_Time(alPGParticleEmitter* self) { return *(float*)((byte*)self + 12); }
    public static float Get_Steady_Time(alPGParticleEmitter* self) { return *(float*)((byte*)self + 76); }

    /// <summary>One simulation step: time advances; a removed emitter stops at its time.</summary>
    public static void Update(alPGParticleEmitter* self, float seconds)
    {
        if (*((byte*)self + 29) == 0) *(float*)((byte*)self + 12) += seconds;
        *(float*)((byte*)self + 76) += seconds;
    }

    public static void Restart(alPGParticleEmitter* self)
    {
        *(float*)((byte*)self + 12) = 0;
        *(float*)((byte*)self + 76) = 0;
        *((byte*)self + 29) = 0;
    }

    public static void Set_Position(alPGParticleEmitter* self, Vector3 position) { *(Vector3*)((byte*)self + 16) = position; }
    public static Vector3 Get_Position(alPGParticleEmitter* self) { return *(Vector3*)((byte*)self + 16); }
    public static void Set_Hidden(alPGParticleEmitter* self, bool hidden) { *((byte*)self + 28) = (byte)(hidden ? 1 : 0); }
    public static bool Is_Hidden(alPGParticleEmitter* self) { return *((byte*)self + 28) != 0; }
    public static void Remove(alPGParticleEmitter* self) { *((byte*)self + 29) = 1; }
    public static bool Is_Removed(alPGParticleEmitter* self) { return *((byte*)self + 29) != 0; }

    public static void Set_Dynamic(alPGParticleEmitter* self, float energy, float size, float lod, Vector4 brightness, Vector3 target)
    {
        byte* b = (byte*)self;
        *(float*)(b + 32) = energy;
        *(float*)(b + 36) = size;
        *(float*)(b + 40) = lod;
        *(Vector4*)(b + 44) = brightness;
        *(Vector3*)(b + 60) = target;
        *(float*)(b + 76) = 0;
    }

    public static void Set_Sleep_Simulation(alPGParticleEmitter* self, bool onoff) { *((byte*)self + 72) = (byte)(onoff ? 1 : 0); *(float*)((byte*)self + 76) = 0; }
    public static bool Is_Sleep_Simulation(alPGParticleEmitter* self) { return *((byte*)self + 72) != 0; }

    public static void Save(alPGParticleEmitter* self, alLightFieldSource* light_field, string name, string filename)
    {
        alPGParticle* particle = alPGParticleGroup.Get_Particle(GetGroup(self), 0);
        using (BinaryWriter w = new BinaryWriter(File.Create(filename)))
        {
            w.Write(Magic);
            w.Write(name);
            w.Write(alPGPPlugin.Raw((byte*)GetGroup(self) + 808, 40));
            w.Write(alPGPPlugin.Raw((byte*)light_field + 204, 44));
            w.Write(alPGParticle.PlugIn_Count(particle));
            for (int i = 0; i < alPGParticle.PlugIn_Count(particle); i++) alPGPPlugin.Write(w, alPGParticle.Get_PlugIn(particle, i));
        }
    }

    /// <summary>Reads a saved emitter into a new one and returns its name.</summary>
    public static string Load(alPGParticleEmitter* self, alLightFieldSource* light_field, string filename)
    {
        alPGParticle* particle = alPGParticleGroup.Get_Particle(GetGroup(self), 0);
        using (BinaryReader r = new BinaryReader(File.OpenRead(filename)))
        {
            if (r.ReadInt32() != Magic) throw new InvalidDataException(filename + " is not a particle emitter file");
            string name = r.ReadString();
            Marshal.Copy(r.ReadBytes(40), 0, (IntPtr)((byte*)GetGroup(self) + 808), 40);
            Marshal.Copy(r.ReadBytes(44), 0, (IntPtr)((byte*)light_field + 204), 44);
            RefCountClass.Drop_All((byte*)particle + 60);
            int count = r.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                int type = r.ReadInt32();
                alPGPPlugin.Read(r, i < 4 ? alPGParticle.Get_PlugIn(particle, i) : alPGParticle.Add_Modifier(particle, type));
            }
            return name;
        }
    }
}
