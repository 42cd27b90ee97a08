/*
 * Wraps native, reference-counted particle objects for a Windows Forms editor. EmitterFileClass
 * allocates an emitter with an attached particle group and a light-field source through Module1's
 * allocator, takes a reference on the emitter and the light-field source, writes default values
 * into them, and tracks the file's name and its read-only, modified and new-file flags. Save goes
 * through Save_As with the stored filename, and Make_Modifiable asks the user before clearing the
 * read-only flag. Every disposal path releases both held references and nulls the pointers, so a
 * second call does nothing. PlugInWrapperClass only holds a plug-in pointer that is passed in or
 * left null.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using ZedGraph;

public unsafe partial class EmitterFileClass : System.IDisposable
{
    /// <summary>
    /// Holds the one reference taken with AddRef in the constructor; Destroy, Finalize_Resources
    /// and Clean_Up each release it and set it to null.
    /// </summary>
    private alPGParticleEmitter* EmitterVar;
    private alLightFieldSource* LightFieldSourceVar;
    private string FilenameVar;
    private bool FileReadOnlyVar;
    private bool ModifiedVar;
    private bool NewFileVar;

    public EmitterFileClass()
    {
        alPGParticleGroup* particle_group;
        alLightFieldSource* light_field;
        alPGParticleEmitter* emitter;
        Vector3* v;

        if (EmitterVar != null) {
            RefCountClass.Release((RefCountClass*)EmitterVar);
            this.EmitterVar = null;
        }
        // Raw memory comes from Module1.@new and is then initialised in place; if initialisation
        // throws, the raw block is freed with Module1.delete and the exception is rethrown, so
        // nothing leaks half-built.
        emitter = (alPGParticleEmitter*)Module1.@new(192u);
        try {
            if(emitter != null) EmitterVar = emitter->PGParticleEmitter();
            else EmitterVar = null;
        } catch {
            Module1.delete((void*)emitter);
            throw;
        }
        // The reference is taken only when construction produced an object, so a null result
        // leaves EmitterVar null with no count to balance.
        if(EmitterVar != null) RefCountClass.AddRef((RefCountClass*)EmitterVar);
        // The particle group follows the same allocate-then-initialise pattern, but no reference
        // is taken on it here; it is handed to the emitter through SetGroup.
        particle_group = (alPGParticleGroup*)Module1.@new(852u);
        try {
            if(particle_group != null) particle_group = particle_group->PGParticleGroup();
            else particle_group = null;
        } catch {
            Module1.delete((void*)particle_group);
            throw;
        }
        alPGParticleEmitter.SetGroup(EmitterVar, particle_group);

        if(LightFieldSourceVar != null){
            RefCountClass.Release((RefCountClass*)LightFieldSourceVar);
            LightFieldSourceVar = null;
        }
        light_field = (alLightFieldSource*)Module1.@new(268u);
        try {
            if(light_field != null) LightFieldSourceVar = light_field->LightFieldSource();
            else LightFieldSourceVar = null;
        } catch {
            Module1.delete((void*)light_field);
            throw;
        }
        if(LightFieldSourceVar != null) RefCountClass.AddRef((RefCountClass*)LightFieldSourceVar);
        *(int*)((byte*)LightFieldSourceVar + 204) = 0;
        // These stores and the ones that follow write starting values at fixed byte offsets inside
        // the native objects, so they rely on the native memory layout matching these offsets
        // exactly.
        v = (Vector3*)((byte*)LightFieldSourceVar + 208);
        v->x = 1;
        v->y = 1;
        v->z = 1;

        *(float*)((byte*)LightFieldSourceVar + 236) = 0.0F;
        *(float*)((byte*)LightFieldSourceVar + 240) = 1.0F;
        *(float*)((byte*)LightFieldSourceVar + 224) = 1.0F;
        *(float*)((byte*)LightFieldSourceVar + 232) = 0.1F;
        *(float*)((byte*)LightFieldSourceVar + 228) = 1.0F;
        *(byte*)((byte*)LightFieldSourceVar + 244) = 1;

        *(float*)((byte*)particle_group + 820) = 1.0F;
        *(float*)((byte*)particle_group + 824) = 1.0F;
        *(float*)((byte*)particle_group + 836) = 1.0F;
        *(float*)((byte*)particle_group + 808) = 0.0F;
        *(float*)((byte*)particle_group + 808+4) = 0.0F;
        *(float*)((byte*)particle_group + 808+8) = 0.0F;
        *(byte*)((byte*)particle_group + 840) = 1;
        *(int*)((byte*)particle_group + 844) = 0;

        Name = "NewParticle";

        FilenameVar = "NewParticle.alo";

        FileReadOnlyVar = false;
        // A fresh object counts as new and modified, so it reads as unsaved until these flags are
        // cleared elsewhere.
        ModifiedVar = true;
        NewFileVar = true;
    }

    private void Destroy()
    {
        if (EmitterVar != null) {
            RefCountClass.Release((RefCountClass*)EmitterVar);
            this.EmitterVar = null;
        }
        if (LightFieldSourceVar != null) {
            RefCountClass.Release((RefCountClass*)LightFieldSourceVar);
            this.LightFieldSourceVar = null;
        }
    }

    private void Finalize_Resources()
    {
        if (EmitterVar != null) {
            RefCountClass.Release((RefCountClass*)EmitterVar);
            this.EmitterVar = null;
        }
        if (LightFieldSourceVar != null) {
            RefCountClass.Release((RefCountClass*)LightFieldSourceVar);
            this.LightFieldSourceVar = null;
        }
    }

    public void Clean_Up()
    {
        if (EmitterVar != null) {
            RefCountClass.Release((RefCountClass*)EmitterVar);
            this.EmitterVar = null;
        }
        if (LightFieldSourceVar != null) {
            RefCountClass.Release((RefCountClass*)LightFieldSourceVar);
            this.LightFieldSourceVar = null;
        }
    }
    public alPGParticleEmitter* Emitter { get {
        return EmitterVar;
    } }
    public alLightFieldSource* LightFieldSource { get {
        return LightFieldSourceVar;
    } }
    public string Filename { get {
        return FilenameVar;
    } }
    public bool ReadOnly { [return: MarshalAsAttribute(UnmanagedType.U1)] get {
        return FileReadOnlyVar;
    } }
    public bool Modified { [return: MarshalAsAttribute(UnmanagedType.U1)] get {
        return ModifiedVar;
    } [param: MarshalAsAttribute(UnmanagedType.U1)] set {
        ModifiedVar = value;
    } }
    public bool NewFile { [return: MarshalAsAttribute(UnmanagedType.U1)] get {
        return NewFileVar;
    } [param: MarshalAsAttribute(UnmanagedType.U1)] set {
        NewFileVar = value;
    } }

    [return: MarshalAsAttribute(UnmanagedType.U1)]
    public bool Save()
    {
        // Save has no logic of its own and returns whatever Save_As reports for the current
        // filename.
        return Save_As(FilenameVar);
    }

    [return: MarshalAsAttribute(UnmanagedType.U1)]
    public bool Make_Modifiable()
    {
        DialogResult answer;
        // Only a read-only file prompts the user; a writable file goes straight to setting the
        // flags.
        if (FileReadOnlyVar) {
            answer = MessageBox.Show(String.Format("File {0} is Read Only, Open for Edit from Perforce?", Module1.Name_Only(FilenameVar, false)),"Open for Edit...",MessageBoxButtons.YesNo);
            // Answering No, or a failed Module1.P4_Edit call, returns false and leaves both flags
            // unchanged.
            if (answer == DialogResult.No) return false; else {
                if (!Module1.P4_Edit(FilenameVar)) return false;
            }
        }
        // Both flags change only after every check has passed, so a false result means the
        // object's state is untouched.
        ModifiedVar = true;
        FileReadOnlyVar = false;
        return true;
    }
    protected virtual void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
    {
        // Both branches release the same two references in the same way; only the entry point
        // differs between explicit disposal and finalisation.
        if (disposing) {
            Destroy();
        }
        else {
            Finalize_Resources();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        // Finalisation is suppressed only after the references are released, so finalisation will
        // not run the release path again.
        GC.SuppressFinalize(this);
    }
}

public unsafe partial class PlugInWrapperClass : System.IDisposable
{
    private alPGPPlugin* PlugInVar;

    /// <summary>
    /// The pointer is stored as given, with no AddRef, so the caller keeps responsibility for its
    /// lifetime.
    /// </summary>
    public PlugInWrapperClass(alPGPPlugin* plug_in)
    {
        this.PlugInVar = plug_in;
    }

    public PlugInWrapperClass()
    {
        this.PlugInVar = null;
    }

    public alPGPPlugin* PlugIn { get {
        return PlugInVar;
    } }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
