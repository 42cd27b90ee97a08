/*
 * Reads and writes fields of native objects at fixed byte offsets through raw pointers, so every
 * offset used here must match the layout of the objects those pointers come from. Several holder
 * types keep one 32-bit object pointer at offset 0 and balance reference counts through
 * AddReference and ReleaseReference. A vector of 28-byte strings is handled through its first,
 * last and end-of-storage pointers at offsets 4, 8 and 12. Its iterators store the owning
 * container at offset 0 and the element pointer at offset 4. Other helpers cover field-wise
 * copies, small float math, a name hash and a shared thread pool created on first use.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Copies a 60-byte vertex one field at a time: fifteen 4-byte slots at offsets 0 through 56.
    /// All are copied as floats except the slot at 24, which is copied as an int. Target is
    /// returned so the call can be chained.
    /// </summary>
    internal static unsafe alLitBumpVertex* CopyLitBumpVertex(alLitBumpVertex* target, alLitBumpVertex* source)
    {
        *(float*)target = *(float*)source;
        *(float*)((nint)target + 4) = *(float*)((nint)source + 4);
        *(float*)((nint)target + 8) = *(float*)((nint)source + 8);
        *(float*)((nint)target + 12) = *(float*)((nint)source + 12);
        *(float*)((nint)target + 12 + 4) = *(float*)((nint)source + 12 + 4);
        *(float*)((nint)target + 12 + 8) = *(float*)((nint)source + 12 + 8);
        *(int*)((nint)target + 24) = *(int*)((nint)source + 24);
        *(float*)((nint)target + 28) = *(float*)((nint)source + 28);
        *(float*)((nint)target + 28 + 4) = *(float*)((nint)source + 28 + 4);
        *(float*)((nint)target + 36) = *(float*)((nint)source + 36);
        *(float*)((nint)target + 36 + 4) = *(float*)((nint)source + 36 + 4);
        *(float*)((nint)target + 36 + 8) = *(float*)((nint)source + 36 + 8);
        *(float*)((nint)target + 48) = *(float*)((nint)source + 48);
        *(float*)((nint)target + 48 + 4) = *(float*)((nint)source + 48 + 4);
        *(float*)((nint)target + 48 + 8) = *(float*)((nint)source + 48 + 8);
        return target;
    }

    /// <summary>
    /// Stores the near distance at offset 48 and the far distance at offset 52, then calls bme and
    /// then bmf on the camera, so both calls see the new pair. No check is made that znear is below
    /// zfar or that either value is positive.
    /// </summary>
    internal static unsafe void SetCameraClipPlanes(alCamera* camera, float znear, float zfar)
    {
        *(float*)((nint)camera + 48) = znear;
        *(float*)((nint)camera + 52) = zfar;
        bme(camera);
        bmf(camera);
    }

    /// <summary>
    /// Writes 0 into the int at offset 68, then stores the horizontal field of view at 72 and the
    /// aspect ratio at 76. It then makes the same bme-then-bmf pair of calls as
    /// SetCameraClipPlanes.
    /// </summary>
    internal static unsafe void SetCameraFieldOfView(alCamera* camera, float hfov, float aspect)
    {
        *(int*)((nint)camera + 68) = 0;
        *(float*)((nint)camera + 72) = hfov;
        *(float*)((nint)camera + 76) = aspect;
        bme(camera);
        bmf(camera);
    }

    /// <summary>
    /// Reads back the values SetCameraFieldOfView stored at offsets 72 and 76. Either output
    /// pointer may be null to skip that value, so a caller wanting only the aspect can pass null
    /// for hfov.
    /// </summary>
    internal static unsafe void GetCameraFieldOfView(alCamera* camera, float* hfov, float* aspect)
    {
        if (hfov != null)
        {
            *hfov = *(float*)((nint)camera + 72);
        }
        if (aspect != null)
        {
            *aspect = *(float*)((nint)camera + 76);
        }
    }

    /// <summary>
    /// Calls bmd on the camera, then frees its memory only when bit 0 of flags is set; flags 0
    /// leaves the memory in place. The same pointer is returned in both cases, so after a call with
    /// flags 1 the result must not be dereferenced.
    /// </summary>
    internal static unsafe void* DestroyCamera(alCamera* camera, uint flags)
    {
        bmd(camera);
        if ((flags & 1) != 0)
        {
            delete((void*)camera);
        }
        return camera;
    }

    /// <summary>
    /// Releases every string and the storage of the vector by delegating to TidyVector, leaving the
    /// vector empty.
    /// </summary>
    internal static unsafe void ReleaseVector(std.StringVector* vector)
    {
        TidyVector(vector);
    }

    /// <summary>
    /// Counts elements from the first pointer at offset 4 and the last pointer at offset 8, with
    /// each element taking 28 bytes: first 4096 and last 4180 give 84 / 28 = 3. A null first
    /// pointer means no storage exists, and the count is 0 without reading offset 8.
    /// </summary>
    internal static unsafe uint VectorSize(std.StringVector* vector)
    {
        uint first;
        int count;
        first = (uint)*(int*)((nint)vector + 4);
        if (first == 0)
            count = 0;
        else
            count = (*(int*)((nint)vector + 8) - (int)first) / 28;
        return (uint)count;
    }

    /// <summary>
    /// Treats the holder as uninitialized, so any earlier value is overwritten without being
    /// released. A non-null mesh gains one reference, which ReleaseMeshPointer later gives back;
    /// null is stored as is.
    /// </summary>
    internal static unsafe MeshPointer* InitMeshPointer(MeshPointer* holder, alMesh* mesh)
    {
        *(int*)holder = (int)mesh;
        if (mesh != null)
        {
            AddReference((RefCountClass*)mesh);
        }
        return holder;
    }

    /// <summary>
    /// Gives back the reference held by the holder if it is non-null. The stored pointer is not
    /// cleared, so the holder must not be released again or read afterwards.
    /// </summary>
    internal static unsafe void ReleaseMeshPointer(MeshPointer* holder)
    {
        uint pointer;
        pointer = (uint)*(int*)holder;
        if (pointer != 0)
        {
            ReleaseReference(pointer);
        }
    }

    /// <summary>
    /// Returns the stored mesh pointer without touching its reference count; the caller gains no
    /// reference.
    /// </summary>
    internal static unsafe alMesh* GetMesh(MeshPointer* holder)
    {
        return (alMesh*)*(uint*)holder;
    }

    /// <summary>
    /// Same release rule as ReleaseMeshPointer, for a shader instance holder.
    /// </summary>
    internal static unsafe void ReleaseShaderInstancePointer(ShaderInstancePointer* holder)
    {
        uint pointer;
        pointer = *(uint*)holder;
        if (pointer != 0)
        {
            ReleaseReference(pointer);
        }
    }

    /// <summary>
    /// GetShaderInstance and DereferenceShaderInstance read the same slot and return identical
    /// values; neither changes the reference count.
    /// </summary>
    internal static unsafe alShaderInstance* GetShaderInstance(ShaderInstancePointer* holder)
    {
        return (alShaderInstance*)*(uint*)holder;
    }

    internal static unsafe alShaderInstance* DereferenceShaderInstance(ShaderInstancePointer* holder)
    {
        return (alShaderInstance*)*(uint*)holder;
    }

    /// <summary>
    /// Replaces the held shader instance while keeping counts balanced: the old pointer loses a
    /// reference and the new one gains one. When the holder already holds instance, nothing
    /// happens. Without that check, reassigning an object the holder already owns could release its
    /// last reference and free it before the reference is added back.
    /// </summary>
    internal static unsafe ShaderInstancePointer* AssignShaderInstance(ShaderInstancePointer* holder, alShaderInstance* instance)
    {
        uint current;
        current = *(uint*)holder;
        if (current != (uint)instance)
        {
            if (current != 0)
            {
                ReleaseReference(current);
            }
            *(uint*)holder = (uint)instance;
            if (instance != null)
            {
                AddReference((RefCountClass*)instance);
            }
        }
        return holder;
    }

    /// <summary>
    /// Returns the raw buffer pointer from offset 0 of the holder, with no reference change.
    /// </summary>
    internal static unsafe alPGPBuffer* GetPGPBuffer(PGPBufferPointer* holder)
    {
        return (alPGPBuffer*)*(uint*)holder;
    }

    /// <summary>
    /// Same release rule as ReleaseMeshPointer, for renderable meshes.
    /// </summary>
    internal static unsafe void ReleaseRenderableMeshPointer(RenderableMeshPointer* holder)
    {
        uint pointer;
        pointer = *(uint*)holder;
        if (pointer != 0)
        {
            ReleaseReference(pointer);
        }
    }

    internal static unsafe alRenderableMesh* GetRenderableMesh(RenderableMeshPointer* holder)
    {
        return (alRenderableMesh*)*(uint*)holder;
    }

    /// <summary>
    /// Reads the same slot as GetRenderableMesh.
    /// </summary>
    internal static unsafe alRenderableMesh* DereferenceRenderableMesh(RenderableMeshPointer* holder)
    {
        return (alRenderableMesh*)*(uint*)holder;
    }

    /// <summary>
    /// Same assignment order as AssignShaderInstance: skip on equal pointers, release the old
    /// non-null value, store, then add a reference to a non-null new value. Assigning null empties
    /// the holder after the release.
    /// </summary>
    internal static unsafe RenderableMeshPointer* AssignRenderableMesh(RenderableMeshPointer* holder, alRenderableMesh* mesh)
    {
        uint current;
        current = *(uint*)holder;
        if (current != (uint)mesh)
        {
            if (current != 0)
            {
                ReleaseReference(current);
            }
            *(uint*)holder = (uint)mesh;
            if (mesh != null)
            {
                AddReference((RefCountClass*)mesh);
            }
        }
        return holder;
    }

    internal static unsafe void ReleaseTexturePointer(TexturePointer* holder)
    {
        uint pointer;
        pointer = *(uint*)holder;
        if (pointer != 0)
        {
            ReleaseReference(pointer);
        }
    }

    internal static unsafe alTexture* GetTexture(TexturePointer* holder)
    {
        return (alTexture*)*(uint*)holder;
    }

    /// <summary>
    /// Same skip, release, store and add sequence as AssignShaderInstance, applied to textures.
    /// </summary>
    internal static unsafe TexturePointer* AssignTexture(TexturePointer* holder, alTexture* texture)
    {
        uint current;
        current = *(uint*)holder;
        if (current != (uint)texture)
        {
            if (current != 0)
            {
                ReleaseReference(current);
            }
            *(uint*)holder = (uint)texture;
            if (texture != null)
            {
                AddReference((RefCountClass*)texture);
            }
        }
        return holder;
    }

    /// <summary>
    /// Compares the held address with the given one, so two distinct texture objects are unequal
    /// whatever their contents, and a null texture matches an empty holder. The result is marshaled
    /// as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TexturePointerEquals(TexturePointer* holder, alTexture* texture)
    {
        return *(uint*)holder == (uint)texture;
    }

    internal static unsafe alPGPSpawner* GetSpawner(SpawnerPointer* holder)
    {
        return (alPGPSpawner*)*(uint*)holder;
    }

    /// <summary>
    /// Counts 4-byte pointer slots between offsets 4 and 8 by shifting the byte difference right by
    /// 2: 16 bytes gives 4. A null first pointer gives 0.
    /// </summary>
    internal static unsafe uint PointerVectorSize(std.PointerVector* vector)
    {
        uint first;
        int count;
        first = (uint)*(int*)((nint)vector + 4);
        if (first == 0)
            count = 0;
        else
            count = (*(int*)((nint)vector + 8) - (int)first) >> 2;
        return (uint)count;
    }

    internal static unsafe alLightFieldSource* GetLightFieldSource(LightFieldSourcePointer* holder)
    {
        return (alLightFieldSource*)*(uint*)holder;
    }

    /// <summary>
    /// Takes the target as uninitialized and gives it the source's pointer. When that pointer is
    /// non-null, one reference is added so both holders own one.
    /// </summary>
    internal static unsafe ParticleGroupPointer* CopyParticleGroupPointer(ParticleGroupPointer* target, ParticleGroupPointer* source)
    {
        int pointer = *(int*)source;
        *(int*)target = pointer;
        if (pointer != 0)
        {
            AddReference((RefCountClass*)pointer);
        }
        return target;
    }

    internal static unsafe void ReleaseParticleGroupPointer(ParticleGroupPointer* holder)
    {
        uint pointer;
        pointer = *(uint*)holder;
        if (pointer != 0)
        {
            ReleaseReference(pointer);
        }
    }

    internal static unsafe alPGParticleGroup* GetParticleGroup(ParticleGroupPointer* holder)
    {
        return (alPGParticleGroup*)*(uint*)holder;
    }

    /// <summary>
    /// Reads the same slot as GetParticleGroup.
    /// </summary>
    internal static unsafe alPGParticleGroup* DereferenceParticleGroup(ParticleGroupPointer* holder)
    {
        return (alPGParticleGroup*)*(uint*)holder;
    }

    /// <summary>
    /// Compares the two stored pointers first, so assigning a holder to itself, or to another
    /// holding the same group, changes no count. Otherwise it releases the target's old group
    /// before storing the source's group and adding a reference to it.
    /// </summary>
    internal static unsafe ParticleGroupPointer* AssignParticleGroup(ParticleGroupPointer* target, ParticleGroupPointer* source)
    {
        uint pointer;
        uint current = *(uint*)target;
        if ((int)current != *(int*)source)
        {
            if (current != 0)
            {
                ReleaseReference(current);
            }
            pointer = (uint)*(int*)source;
            *(int*)target = (int)pointer;
            if (pointer != 0)
            {
                AddReference((RefCountClass*)pointer);
            }
        }
        return target;
    }

    /// <summary>
    /// Applies the same skip, release, store and add order to a raw group pointer. It reads the
    /// holder directly each time instead of caching it in a local.
    /// </summary>
    internal static unsafe ParticleGroupPointer* AssignParticleGroup(ParticleGroupPointer* holder, alPGParticleGroup* group)
    {
        if (*(uint*)holder != (uint)group)
        {
            if (*(uint*)holder != 0)
            {
                ReleaseReference(*(uint*)holder);
            }
            *(uint*)holder = (uint)group;
            if (group != null)
            {
                AddReference((RefCountClass*)group);
            }
        }
        return holder;
    }

    internal static unsafe void ReleaseRenderTargetPointer(RenderTargetPointer* holder)
    {
        uint pointer;
        pointer = *(uint*)holder;
        if (pointer != 0)
        {
            ReleaseReference(pointer);
        }
    }

    internal static unsafe alRenderTarget* GetRenderTarget(RenderTargetPointer* holder)
    {
        return (alRenderTarget*)*(uint*)holder;
    }

    /// <summary>
    /// Same assignment sequence for render targets; here target is the object to hold, not the
    /// holder.
    /// </summary>
    internal static unsafe RenderTargetPointer* AssignRenderTarget(RenderTargetPointer* holder, alRenderTarget* target)
    {
        uint current;
        current = *(uint*)holder;
        if (current != (uint)target)
        {
            if (current != 0)
            {
                ReleaseReference(current);
            }
            *(uint*)holder = (uint)target;
            if (target != null)
            {
                AddReference((RefCountClass*)target);
            }
        }
        return holder;
    }

    internal static unsafe void ReleaseDepthBufferPointer(DepthBufferPointer* holder)
    {
        uint pointer;
        pointer = *(uint*)holder;
        if (pointer != 0)
        {
            ReleaseReference(pointer);
        }
    }

    internal static unsafe alDepthBuffer* GetDepthBuffer(DepthBufferPointer* holder)
    {
        return (alDepthBuffer*)*(uint*)holder;
    }

    /// <summary>
    /// Same assignment sequence for depth buffers.
    /// </summary>
    internal static unsafe DepthBufferPointer* AssignDepthBuffer(DepthBufferPointer* holder, alDepthBuffer* buffer)
    {
        uint current;
        current = *(uint*)holder;
        if (current != (uint)buffer)
        {
            if (current != 0)
            {
                ReleaseReference(current);
            }
            *(uint*)holder = (uint)buffer;
            if (buffer != null)
            {
                AddReference((RefCountClass*)buffer);
            }
        }
        return holder;
    }

    internal static unsafe alLightContext* GetLightContext(LightContextPointer* holder)
    {
        return (alLightContext*)*(uint*)holder;
    }

    /// <summary>
    /// Builds a begin iterator whose offset 0 holds the vector's address and offset 4 its first
    /// element pointer. The container slot is zeroed first, and _invalid_parameter_noinfo is called
    /// if first lies above last. On an empty vector both pointers are null and the check passes.
    /// </summary>
    internal static unsafe std.StringVectorIterator* VectorBegin(std.StringVector* vector, std.StringVectorIterator* iterator)
    {
        std.String* first;
        first = (std.String*)*(uint*)((nint)vector + 4);
        *(int*)iterator = 0;
        if ((uint)first > (uint)*(int*)((nint)vector + 8))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)first;
        return iterator;
    }

    /// <summary>
    /// Builds the end iterator the same way from the last pointer at offset 8. The byte distance
    /// from VectorBegin's pointer, divided by 28, equals VectorSize.
    /// </summary>
    internal static unsafe std.StringVectorIterator* VectorEnd(std.StringVector* vector, std.StringVectorIterator* iterator)
    {
        std.String* last;
        last = (std.String*)*(uint*)((nint)vector + 8);
        *(int*)iterator = 0;
        if ((uint)*(int*)((nint)vector + 4) > (uint)last)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)last;
        return iterator;
    }

    /// <summary>
    /// Returns the same element limit that AllocateVector checks and AllocatorMaxSize returns; the
    /// argument is not read.
    /// </summary>
    internal static unsafe uint VectorMaxSize(std.StringVector* vector)
    {
        return 153391689u;
    }

    /// <summary>
    /// Zeroes first, last and end-of-storage up front so the vector is valid and empty even when no
    /// storage follows. Capacity 0 returns false with nothing allocated, and a capacity over the
    /// limit goes to ThrowVectorTooLong. Otherwise first and last both point at the new block,
    /// since no string is built yet, and end-of-storage lies 28 bytes per slot beyond: capacity 3
    /// at 4096 gives 4180.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocateVector(std.StringVector* vector, uint capacity)
    {
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
        if (capacity == 0)
        {
            return false;
        }
        if (capacity > 153391689)
        {
            ThrowVectorTooLong();
        }
        std.String* elements;
        elements = AllocateStrings((std.StringAllocator*)vector, capacity);
        *(int*)((nint)vector + 4) = (int)elements;
        *(int*)((nint)vector + 8) = (int)elements;
        *(int*)((nint)vector + 12) = (int)(28 * capacity + (uint)elements);
        return true;
    }

    /// <summary>
    /// Calls ReleaseString on each 28-byte element from first up to, but not including, last; the
    /// vector argument is not read. last must be reachable from first in 28-byte steps.
    /// </summary>
    internal static unsafe void DestroyRange(std.StringVector* vector, std.String* first, std.String* last)
    {
        std.String* element;
        if (first != last)
        {
            for (element = first;
                element != last;
                element = (std.String*)((nint)element + 28))
                ReleaseString(element);
        }
    }

    /// <summary>
    /// Releases every string between the first and last pointers, frees the storage block, then
    /// zeroes all three pointers. The zeroing runs even when nothing was allocated, and because it
    /// leaves first null, a second call does nothing.
    /// </summary>
    internal static unsafe void TidyVector(std.StringVector* vector)
    {
        std.String* element;
        std.String* last;
        std.String* first = (std.String*)*(uint*)((nint)vector + 4);

        if (first != null)
        {
            last = (std.String*)*(uint*)((nint)vector + 8);
            for (element = first; element != last; element = (std.String*)((nint)element + 28))
                ReleaseString(element);
            // The block is freed only after the loop, because the loop reads the elements inside
            // it.
            delete((std.String*)*(uint*)((nint)vector + 4));
        }
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
    }

    /// <summary>
    /// Neither allocator type holds state here: this method and each CopyAllocator overload return
    /// the target unchanged and never read the source.
    /// </summary>
    internal static unsafe std.jt* InitAllocator(std.jt* allocator, std.StringAllocator* source)
    {
        return allocator;
    }

    internal static unsafe std.StringAllocator* CopyAllocator(std.StringAllocator* target, std.StringAllocator* source)
    {
        return target;
    }

    /// <summary>
    /// Frees the whole block at pointer and ignores count; the strings in the block must already
    /// have been released.
    /// </summary>
    internal static unsafe void DeallocateElements(std.StringAllocator* allocator, std.String* pointer, uint count)
    {
        delete(pointer);
    }

    internal static unsafe std.jc* CopyAllocator(std.jc* target, std.jc* source)
    {
        return target;
    }

    internal static unsafe std.jg* CopyAllocator(std.jg* target, std.jg* source)
    {
        return target;
    }

    internal static unsafe std.ji* CopyAllocator(std.ji* target, std.ji* source)
    {
        return target;
    }

    internal static unsafe std.jk* CopyAllocator(std.jk* target, std.jk* source)
    {
        return target;
    }

    internal static unsafe std.jm* CopyAllocator(std.jm* target, std.jm* source)
    {
        return target;
    }

    internal static unsafe std.jo* CopyAllocator(std.jo* target, std.jo* source)
    {
        return target;
    }

    /// <summary>
    /// Same limit as VectorMaxSize, independent of the allocator.
    /// </summary>
    internal static unsafe uint AllocatorMaxSize(std.StringAllocator* allocator)
    {
        return 153391689u;
    }

    /// <summary>
    /// Builds an iterator from a raw element pointer after checking it against its container. The
    /// container must be non-null, and the pointer must lie between the container's first pointer
    /// at offset 4 and last pointer at offset 8, with last itself allowed as the end position. On
    /// failure, _invalid_parameter_noinfo is called; the container slot has already been zeroed.
    /// </summary>
    internal static unsafe std.StringVectorIterator* InitVectorIterator(std.StringVectorIterator* iterator, std.String* pointer, std._Container_base* container)
    {
        *(int*)iterator = 0;
        if (container == null
            || (uint)*(int*)((nint)container + 4) > (uint)pointer
            || (uint)pointer > (uint)*(int*)((nint)container + 8))
            _invalid_parameter_noinfo();
        *(int*)iterator = (int)container;
        *(int*)((nint)iterator + 4) = (int)pointer;
        return iterator;
    }

    /// <summary>
    /// Zeroes the first four bytes of value and returns it.
    /// </summary>
    internal static unsafe std.kz* ClearKz(std.kz* value)
    {
        *((uint*)value) = 0;
        return value;
    }

    /// <summary>
    /// Follows the same pattern as CopyParticleGroupPointer: the target takes the source's pointer
    /// and a reference is added when it is non-null. Nothing the target held before is released.
    /// </summary>
    internal static unsafe gs* CopyGsPointer(gs* target, gs* source)
    {
        int pointer = *(int*)source;
        *(int*)target = pointer;
        if (pointer != 0)
        {
            AddReference((RefCountClass*)pointer);
        }
        return target;
    }

    /// <summary>
    /// Returns first only when it is strictly less than second, compared as double. Ties and NaN
    /// comparisons return second, so Min(NaN, 1) is 1 while Min(1, NaN) is NaN.
    /// </summary>
    internal static float Min(float first, float second)
    {
        if ((double)first < (double)second)
        {
            return first;
        }
        else
        {
            return second;
        }
    }

    /// <summary>
    /// Mirrors Min: first is returned only when strictly greater, so Max(2, 2) returns second and a
    /// NaN in first yields second.
    /// </summary>
    internal static float Max(float first, float second)
    {
        if ((double)first > (double)second)
        {
            return first;
        }
        else
        {
            return second;
        }
    }

    /// <summary>
    /// Runs the same loop as DestroyRange; the allocator argument is not read.
    /// </summary>
    internal static unsafe void DestroyElements(std.String* first, std.String* last, std.StringAllocator* allocator)
    {
        std.String* element;
        if (first != last)
        {
            for (element = first;
                element != last;
                element = (std.String*)((nint)element + 28))
                ReleaseString(element);
        }
    }

    /// <summary>
    /// Returns a default tag value that carries no data; only its type matters, and the
    /// four-argument DestroyElements overload takes a tag of this type.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag GetPointerCategory(std.String** first, std.String** last)
    {
        std._Nonscalar_ptr_iterator_tag category = default;
        return category;
    }

    /// <summary>
    /// Releases each string in [first, last) with a do-while loop, which is entered only after the
    /// outer check rules out an empty range. first is advanced in place because it is a by-value
    /// copy.
    /// </summary>
    internal static unsafe void DestroyElements(std.String* first, std.String* last, std.StringAllocator* allocator, std._Nonscalar_ptr_iterator_tag tag)
    {
        if (first != last)
        {
            do
            {
                ReleaseString(first);
                first = (std.String*)((nint)first + 28);
            } while (first != last);
        }
    }

    /// <summary>
    /// Copy-constructs a string from value in the slot at pointer. A null pointer constructs
    /// nothing and returns normally. If InitStringCopy throws, constructed stays false and the
    /// finally block calls the two-argument delete with the slot address before the exception
    /// propagates. The allocator is not read.
    /// </summary>
    internal static unsafe void ConstructElement(std.StringAllocator* allocator, std.String* pointer, std.String* value)
    {
        bool constructed = false;

        try
        {
            if (pointer != null)
            {
                InitStringCopy(pointer, value);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
                delete((void*)pointer, (void*)pointer);
        }
    }

    internal static unsafe void DestroyElement(std.StringAllocator* allocator, std.String* pointer)
    {
        ReleaseString(pointer);
    }

    internal static unsafe std.String* UncheckedPointer(std.StringVectorIterator* iterator)
    {
        return (std.String*)*((uint*)((nint)iterator + 4));
    }

    /// <summary>
    /// Returns the same empty tag, chosen only by the iterator and pointer types.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag GetPointerCategory(std.StringVectorIterator* iterator, std.String** pointer)
    {
        std._Nonscalar_ptr_iterator_tag category = default;

        return category;
    }

    /// <summary>
    /// Same as the allocator overload of ConstructElement, without the allocator argument.
    /// </summary>
    internal static unsafe void ConstructElement(std.String* pointer, std.String* value)
    {
        bool constructed = false;

        try
        {
            if (pointer != null)
            {
                InitStringCopy(pointer, value);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
                delete((void*)pointer, (void*)pointer);
        }
    }

    /// <summary>
    /// Releases the string's contents without freeing its slot.
    /// </summary>
    internal static unsafe void DestroyElement(std.String* pointer)
    {
        ReleaseString(pointer);
    }

    /// <summary>
    /// Releases the string's contents, then frees its memory only when bit 0 of flags is set,
    /// following the DestroyCamera pattern. The pointer is returned either way.
    /// </summary>
    internal static unsafe void* DeleteElement(std.String* element, uint flags)
    {
        ReleaseString(element);
        if ((flags & 1) != 0)
        {
            delete(element);
        }
        return element;
    }

    /// <summary>
    /// CheckedBase, UncheckedPointer and IteratorPointer each read the element pointer at offset 4
    /// of the iterator without a range check. That is the slot written by VectorBegin, VectorEnd
    /// and InitVectorIterator.
    /// </summary>
    internal static unsafe std.String* CheckedBase(std.StringVectorIterator* iterator, std._Different_checked_iterator_base_type_tag tag)
    {
        return (std.String*)*((uint*)((nint)iterator + 4));
    }

    internal static unsafe std.String* IteratorPointer(std.StringVectorIterator* iterator)
    {
        return (std.String*)*((uint*)((nint)iterator + 4));
    }

    /// <summary>
    /// Zeroes the two 32-bit fields of the header and returns it.
    /// </summary>
    internal static unsafe ChunkHeader* InitChunkHeader(ChunkHeader* header)
    {
        *((int*)header) = 0;
        *((int*)((nint)header + 4)) = 0;
        return header;
    }

    /// <summary>
    /// Zeroes the first two bytes of the header and returns it.
    /// </summary>
    internal static unsafe MicroChunkHeader* InitMicroChunkHeader(MicroChunkHeader* header)
    {
        *((sbyte*)header) = 0;
        *((sbyte*)((nint)header + 1)) = 0;
        return header;
    }

    /// <summary>
    /// Returns the address of the parameter list embedded at offset 8 of the plugin, not a copy, so
    /// changes made through it affect the plugin itself.
    /// </summary>
    internal static unsafe ParameterListClass* GetPluginParameters(alPGPPlugin* plugin)
    {
        return (ParameterListClass*)((nint)plugin + 8);
    }

    /// <summary>
    /// Returns the raw pointer at offset 52 of the particle; no reference is added. The transformer
    /// and visualizer getters below read offsets 48 and 56 the same way.
    /// </summary>
    internal static unsafe alPGPStomper* GetParticleStomper(alPGParticle* particle)
    {
        return (alPGPStomper*)*((uint*)((nint)particle + 52));
    }

    internal static unsafe alPGPVisualizer* GetParticleVisualizer(alPGParticle* particle)
    {
        return (alPGPVisualizer*)*((uint*)((nint)particle + 56));
    }

    internal static unsafe alPGPTransformer* GetParticleTransformer(alPGParticle* particle)
    {
        return (alPGPTransformer*)*((uint*)((nint)particle + 48));
    }

    /// <summary>
    /// The particle's modifier pointers live in a pointer vector embedded at offset 60, so the
    /// count is that vector's byte span divided by 4.
    /// </summary>
    internal static unsafe int ParticleModifierCount(alPGParticle* particle)
    {
        return (int)PointerVectorSize(((std.PointerVector*)((nint)particle + 60)));
    }

    /// <summary>
    /// Copies the three floats of pos into offsets 808 to 816 of the group. Like the other particle
    /// group setters below, it only writes the field and calls nothing else.
    /// </summary>
    internal static unsafe void SetParticleGroupPosition(alPGParticleGroup* group, Vector3* pos)
    {
        *(float*)((nint)group + 808) = *(float*)pos;
        *(float*)((nint)group + 808 + 4) = *(float*)((nint)pos + 4);
        *(float*)((nint)group + 808 + 8) = *(float*)((nint)pos + 8);
    }

    internal static unsafe void SetParticleGroupStartTime(alPGParticleGroup* group, float time)
    {
        *((float*)((nint)group + 820)) = time;
    }

    internal static unsafe void SetParticleGroupEndTime(alPGParticleGroup* group, float time)
    {
        *((float*)((nint)group + 824)) = time;
    }

    internal static unsafe void SetParticleGroupIntensity(alPGParticleGroup* group, float intensity)
    {
        *((float*)((nint)group + 836)) = intensity;
    }

    /// <summary>
    /// Writes the flag as a single byte at offset 840, matching the U1 marshaling of the parameter.
    /// </summary>
    internal static unsafe void SetParticleGroupEnabled(alPGParticleGroup* group, [MarshalAs(UnmanagedType.U1)] bool onoff)
    {
        *((bool*)((nint)group + 840)) = onoff;
    }

    /// <summary>
    /// Stores count bit for bit as an int, so values above int.MaxValue read back as negative when
    /// read as int.
    /// </summary>
    internal static unsafe void SetParticleGroupCount(alPGParticleGroup* group, uint count)
    {
        *((int*)((nint)group + 844)) = (int)count;
    }

    /// <summary>
    /// The light source setters write straight into the object at offsets 204 to 244, with no
    /// validation and no further calls.
    /// </summary>
    internal static unsafe void SetLightSourceType(alLightFieldSource* source, alLightFieldSource.SourceType type)
    {
        *((int*)((nint)source + 204)) = (int)type;
    }

    /// <summary>
    /// Fills the three floats at offsets 208, 212 and 216 with the diffuse color.
    /// </summary>
    internal static unsafe void SetLightSourceDiffuse(alLightFieldSource* source, Vector3* diffuse)
    {
        *(float*)((nint)source + 208) = *(float*)diffuse;
        *(float*)((nint)source + 208 + 4) = *(float*)((nint)diffuse + 4);
        *(float*)((nint)source + 208 + 8) = *(float*)((nint)diffuse + 8);
    }

    internal static unsafe void SetLightSourceWidth(alLightFieldSource* source, float w)
    {
        *((float*)((nint)source + 224)) = w;
    }

    internal static unsafe void SetLightSourceLength(alLightFieldSource* source, float l)
    {
        *((float*)((nint)source + 228)) = l;
    }

    internal static unsafe void SetLightSourceHeight(alLightFieldSource* source, float h)
    {
        *((float*)((nint)source + 232)) = h;
    }

    internal static unsafe void SetLightSourceScale(alLightFieldSource* source, float scl)
    {
        *((float*)((nint)source + 236)) = scl;
    }

    internal static unsafe void SetLightSourceTimeScale(alLightFieldSource* source, float timescale)
    {
        *((float*)((nint)source + 240)) = timescale;
    }

    internal static unsafe void SetLightSourceOn(alLightFieldSource* source, [MarshalAs(UnmanagedType.U1)] bool onoff)
    {
        *((bool*)((nint)source + 244)) = onoff;
    }

    /// <summary>
    /// Copies the randomizer field by field at fixed offsets, ending with the byte at 64. Bytes
    /// between fields, such as 37 to 39, are not copied.
    /// </summary>
    internal static unsafe alRandomizer* CopyRandomizer(alRandomizer* target, alRandomizer* source)
    {
        *((int*)target) = *((int*)source);
        *((float*)((nint)target + 4)) = *((float*)((nint)source + 4));
        *((float*)((nint)target + 4 + 4)) = *((float*)((nint)source + 4 + 4));
        *((float*)((nint)target + 4 + 8)) = *((float*)((nint)source + 4 + 8));
        *((float*)((nint)target + 16)) = *((float*)((nint)source + 16));
        *((float*)((nint)target + 16 + 4)) = *((float*)((nint)source + 16 + 4));
        *((float*)((nint)target + 16 + 8)) = *((float*)((nint)source + 16 + 8));
        *((float*)((nint)target + 28)) = *((float*)((nint)source + 28));
        *((float*)((nint)target + 32)) = *((float*)((nint)source + 32));
        *((byte*)((nint)target + 36)) = *((byte*)((nint)source + 36));
        *((float*)((nint)target + 40)) = *((float*)((nint)source + 40));
        *((byte*)((nint)target + 44)) = *((byte*)((nint)source + 44));
        *((float*)((nint)target + 48)) = *((float*)((nint)source + 48));
        *((float*)((nint)target + 52)) = *((float*)((nint)source + 52));
        *((float*)((nint)target + 52 + 4)) = *((float*)((nint)source + 52 + 4));
        *((float*)((nint)target + 52 + 8)) = *((float*)((nint)source + 52 + 8));
        *((byte*)((nint)target + 64)) = *((byte*)((nint)source + 64));
        return target;
    }

    /// <summary>
    /// Copies seven 4-byte floats at offsets 0 through 24 and returns target.
    /// </summary>
    internal static unsafe SplineClass.EvaluatedData* CopyEvaluatedData(SplineClass.EvaluatedData* target, SplineClass.EvaluatedData* source)
    {
        *((float*)target) = *((float*)source);
        *((float*)((nint)target + 4)) = *((float*)((nint)source + 4));
        *((float*)((nint)target + 8)) = *((float*)((nint)source + 8));
        *((float*)((nint)target + 12)) = *((float*)((nint)source + 12));
        *((float*)((nint)target + 12 + 4)) = *((float*)((nint)source + 12 + 4));
        *((float*)((nint)target + 12 + 8)) = *((float*)((nint)source + 12 + 8));
        *((float*)((nint)target + 24)) = *((float*)((nint)source + 24));
        return target;
    }

    /// <summary>
    /// Returns the static SharedAssetManager field as is.
    /// </summary>
    internal static unsafe alAssetManager* GetAssetManager()
    {
        return SharedAssetManager;
    }

    /// <summary>
    /// These holder getters return the stored pointer with no reference change.
    /// </summary>
    internal static unsafe alPGPTransformer* GetTransformer(TransformerPointer* holder)
    {
        return (alPGPTransformer*)*((uint*)holder);
    }

    internal static unsafe alPGPStomper* GetStomper(StomperPointer* holder)
    {
        return (alPGPStomper*)*((uint*)holder);
    }

    internal static unsafe alPGPVisualizer* GetVisualizer(VisualizerPointer* holder)
    {
        return (alPGPVisualizer*)*((uint*)holder);
    }

    /// <summary>
    /// Counts 4-byte entries between offsets 4 and 8, the same way PointerVectorSize does.
    /// </summary>
    internal static unsafe uint ModifierCount(std.ModifierVector* modifiers)
    {
        uint first;
        int count;
        first = (uint)*(int*)((nint)modifiers + 4);
        if (first == 0)
            count = 0;
        else
            count = (*(int*)((nint)modifiers + 8) - (int)first) >> 2;
        return (uint)count;
    }

    /// <summary>
    /// Returns the address of the slot at position, computed as first plus 4 times position:
    /// position 2 with first 4096 gives 4104. An empty vector, or a position not below the count,
    /// calls _invalid_parameter_noinfo first. first is then read again from offset 4 to form the
    /// address.
    /// </summary>
    internal static unsafe ModifierPointer* ModifierAt(std.ModifierVector* modifiers, uint position)
    {
        uint first = (uint)*(int*)((nint)modifiers + 4);
        if (first == 0
            || position >= (uint)((*(int*)((nint)modifiers + 8) - (int)first) >> 2))
        {
            _invalid_parameter_noinfo();
        }
        return (ModifierPointer*)((int)(position * 4) + *(int*)((nint)modifiers + 4));
    }

    internal static unsafe alPGPModifier* GetModifier(ModifierPointer* holder)
    {
        return (alPGPModifier*)*((uint*)holder);
    }

    /// <summary>
    /// Copies nine floats at offsets 0 through 32 and returns target.
    /// </summary>
    internal static unsafe alScene.WindDisturbanceStruct* CopyWindDisturbance(alScene.WindDisturbanceStruct* target, alScene.WindDisturbanceStruct* source)
    {
        *((float*)target) = *((float*)source);
        *((float*)((nint)target + 4)) = *((float*)((nint)source + 4));
        *((float*)((nint)target + 8)) = *((float*)((nint)source + 8));
        *((float*)((nint)target + 12)) = *((float*)((nint)source + 12));
        *((float*)((nint)target + 12 + 4)) = *((float*)((nint)source + 12 + 4));
        *((float*)((nint)target + 12 + 8)) = *((float*)((nint)source + 12 + 8));
        *((float*)((nint)target + 24)) = *((float*)((nint)source + 24));
        *((float*)((nint)target + 28)) = *((float*)((nint)source + 28));
        *((float*)((nint)target + 32)) = *((float*)((nint)source + 32));
        return target;
    }

    /// <summary>
    /// Computes in double precision and rounds to float, so atan2f(1, 1) gives about 0.7853982. The
    /// quadrant follows the signs of y and x, as in Math.Atan2.
    /// </summary>
    internal static float atan2f(float y, float x)
    {
        return (float)Math.Atan2(y, x);
    }

    /// <summary>
    /// Performs the same computation as atan2f.
    /// </summary>
    internal static float ArcTangent2(float y, float x)
    {
        float result = (float)Math.Atan2(y, x);
        return result;
    }

    /// <summary>
    /// Squares and sums the three components in double and rounds once to float: (1, 2, 2) gives 9.
    /// </summary>
    internal static unsafe float LengthSquared(Vector3* vector)
    {
        double x;

        double y = *(float*)((nint)vector + 4);
        x = *(float*)vector;
        double z = *(float*)((nint)vector + 8);
        return (float)(x * x + y * y + z * z);
    }

    /// <summary>
    /// Forms the same double sum as LengthSquared, rounds it to float before the square root, then
    /// rounds again: (3, 4, 0) gives 5.
    /// </summary>
    internal static unsafe float Length(Vector3* vector)
    {
        float result;
        double x;
        double z;
        double y = *(float*)((nint)vector + 4);
        x = *(float*)vector;
        z = *(float*)((nint)vector + 8);
        result = (float)Math.Sqrt((float)(x * x + y * y + z * z));
        return result;
    }

    /// <summary>
    /// Scales the vector in place to unit length and returns the length it had before: (3, 4, 0)
    /// becomes (0.6, 0.8, 0) and 5 is returned. A zero vector, or one whose length is NaN, fails
    /// the length &gt; 0 test, is left unchanged, and returns 0 or NaN.
    /// </summary>
    internal static unsafe float Normalize(Vector3* vector)
    {
        float scale;
        float result;

        float length = Length(vector);
        if (length > 0.0)
        {
            // Multiplying by one reciprocal gives every component the same factor.
            scale = (float)(1.0 / length);
            *((float*)vector) *= scale;
            *((float*)((nint)vector + 4)) *= scale;
            *((float*)((nint)vector + 8)) *= scale;
        }
        result = length;
        return result;
    }

    /// <summary>
    /// Sets all four components and returns vector for chaining.
    /// </summary>
    internal static unsafe Vector4* SetVector4(Vector4* vector, float x, float y, float z, float w)
    {
        *((float*)vector) = x;
        *((float*)((nint)vector + 4)) = y;
        *((float*)((nint)vector + 8)) = z;
        *((float*)((nint)vector + 12)) = w;
        return vector;
    }

    /// <summary>
    /// Creates the shared thread pool only on the first call; later calls keep the existing pool
    /// and ignore num_threads.
    /// </summary>
    internal static unsafe void InitThreadPool(int num_threads)
    {
        if (SharedThreadPool == null)
        {
            ThreadPoolClass* pool;
            // Allocates 108 bytes and constructs the pool in them. If ConstructThreadPool throws,
            // constructed stays false and the finally block frees the memory before the exception
            // propagates, so SharedThreadPool stays unset.
            ThreadPoolClass* memory = (ThreadPoolClass*)@new(108u);
            bool constructed = false;

            try
            {
                pool = memory != null ? ConstructThreadPool(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    delete((void*)memory);
            }

            SharedThreadPool = pool;
            SetThreadCount(pool, num_threads);
        }
    }

    /// <summary>
    /// Maps an index to a component address: 1, 2 and 3 give offsets 4, 8 and 12. Index 0, or any
    /// other value such as -1 or 7, gives offset 0.
    /// </summary>
    internal static unsafe float* ColorComponent(RGBAClass* color, int i)
    {
        switch (i)
        {
            case 1:
                return (float*)((nint)color + 4);
            case 2:
                return (float*)((nint)color + 8);
            case 3:
                return (float*)((nint)color + 12);
            default:
                return (float*)color;
        }
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe alColor* AsColor(alColor* color)
    {
        return color;
    }

    /// <summary>
    /// Stores id at offset 4, next at offset 8, and a fresh copy of new_name at offset 0. The
    /// length comes from scanning to the terminator and adding one for it: "fx" needs 3 bytes and
    /// an empty name needs 1. new_name is only read and must not be null, since its first byte is
    /// read unconditionally.
    /// </summary>
    internal static unsafe NameTableEntryClass* InitNameTableEntry(NameTableEntryClass* entry, sbyte* new_name, uint id, NameTableEntryClass* next)
    {
        int length;

        *(int*)((nint)entry + 4) = (int)id;
        *(uint*)((nint)entry + 8) = (uint)next;
        sbyte* end = new_name;
        if (*new_name != 0)
        {
            do
            {
                ++end;
            }
            while (*end != 0);
        }
        void* copy;
        length = (int)((nint)end - (nint)new_name + 1);
        copy = AllocateMemory((uint)length);
        *((int*)entry) = (int)copy;
        strcpy_s((sbyte*)copy, (uint)length, new_name);

        return entry;
    }

    internal static unsafe NameRefClass* InitNameRef(NameRefClass* reference, NameTableEntryClass* entry)
    {
        *(uint*)reference = (uint)entry;
        return reference;
    }

    internal static unsafe void ClearNameRef(NameRefClass* reference)
    {
        *(int*)reference = 0;
    }

    /// <summary>
    /// Starts the hash at 5381 and, for each character, multiplies by 33 and adds the character,
    /// with 32-bit wraparound. The result is reduced modulo the bucket count, which is the table's
    /// pointer vector span between offsets 8 and 12 divided by 4.
    /// </summary>
    internal static unsafe uint HashName(NameTableClass* table, sbyte* name)
    {
        int character;
        uint hash = 5381;
        int bucketCount;
        uint buckets;

        // For "ab": 5381 × 33 + 97 = 177670, then 177670 × 33 + 98 = 5863208, and with 5 buckets
        // the index is 3. Characters are read as signed bytes, so values above 127 enter as
        // negative numbers converted to uint.
        character = *name;
        if (character != 0)
        {
            do
            {
                ++name;
                hash = hash * 33 + (uint)character;
                character = *name;
            } while (character != 0);
        }
        buckets = (uint)*(int*)((nint)table + 4 + 4);
        if (buckets == 0)
            bucketCount = 0;
        else
            bucketCount = (*(int*)((nint)table + 4 + 8) - (int)buckets) >> 2;
        // The table needs at least one bucket; with none, bucketCount is 0 and the unsigned modulo
        // throws DivideByZeroException.
        return hash % (uint)bucketCount;
    }

    /// <summary>
    /// Returns the address of the string embedded at offset 20 of the parameter, not a copy.
    /// </summary>
    internal static unsafe std.String* GetStringValue(StringParameterClass* parameter)
    {
        return (std.String*)((nint)parameter + 20);
    }

    /// <summary>
    /// Writes val into that same embedded string at offset 20 through AssignString.
    /// </summary>
    internal static unsafe void SetStringValue(StringParameterClass* parameter, std.String* val)
    {
        AssignString((std.String*)((nint)parameter + 20), val);
    }

    /// <summary>
    /// Stores the shape type as an int at offset 20; GetShapeType reads it back unchanged.
    /// </summary>
    internal static unsafe void SetShapeType(ShapeParameterClass* parameter, ShapeParameterClass.ShapeType shape_type)
    {
        *(int*)((nint)parameter + 20) = (int)shape_type;
    }

    internal static unsafe ShapeParameterClass.ShapeType GetShapeType(ShapeParameterClass* parameter)
    {
        return (ShapeParameterClass.ShapeType)(*(int*)((nint)parameter + 20));
    }

    internal static unsafe void SetShapePoint(ShapeParameterClass* parameter, Vector3* point)
    {
        *(float*)((nint)parameter + 24) = *(float*)point;
        *(float*)((nint)parameter + 24 + 4) = *(float*)((nint)point + 4);
        *(float*)((nint)parameter + 24 + 8) = *(float*)((nint)point + 8);
    }

    internal static unsafe Vector3* GetShapePoint(ShapeParameterClass* parameter, Vector3* result)
    {
        *(float*)result = *(float*)((nint)parameter + 24);
        *(float*)((nint)result + 4) = *(float*)((nint)parameter + 24 + 4);
        *(float*)((nint)result + 8) = *(float*)((nint)parameter + 24 + 8);
        return result;
    }

    /// <summary>
    /// Keeps two copies of the direction: the raw value at offset 36, which GetShapeDirection
    /// returns, and a normalized copy at 48. The raw copy is taken before normalizing, so (0, 0, 2)
    /// stores (0, 0, 2) at 36 and (0, 0, 1) at 48. Reversing the steps would leave 36 normalized,
    /// and a zero direction stays zero in both.
    /// </summary>
    internal static unsafe void SetShapeDirection(ShapeParameterClass* parameter, Vector3* direction)
    {
        Vector3* normal;
        ShapeParameterClass* normalField = (ShapeParameterClass*)((nint)parameter + 48);

        normal = (Vector3*)normalField;
        {
            *(float*)normal = *(float*)direction;
            *(float*)((nint)normal + 4) = *(float*)((nint)direction + 4);
            *(float*)((nint)normal + 8) = *(float*)((nint)direction + 8);
        }

        *(float*)((nint)parameter + 36) = *(float*)normal;
        *(float*)((nint)parameter + 36 + 4) = *(float*)((nint)normal + 4);
        *(float*)((nint)parameter + 36 + 8) = *(float*)((nint)normal + 8);
        // The length returned by Normalize is discarded.
        Normalize((Vector3*)normalField);
    }

    /// <summary>
    /// Returns the unnormalized direction from offset 36, not the unit copy at 48.
    /// </summary>
    internal static unsafe Vector3* GetShapeDirection(ShapeParameterClass* parameter, Vector3* result)
    {
        *(float*)result = *(float*)((nint)parameter + 36);
        *(float*)((nint)result + 4) = *(float*)((nint)parameter + 36 + 4);
        *(float*)((nint)result + 8) = *(float*)((nint)parameter + 36 + 8);
        return result;
    }

    /// <summary>
    /// Min, max, inner radius and outer radius are single floats at offsets 60, 64, 68 and 72. They
    /// are stored without checking that min is below max or inner below outer.
    /// </summary>
    internal static unsafe void SetShapeMin(ShapeParameterClass* parameter, float min)
    {
        *(float*)((nint)parameter + 60) = min;
    }

    internal static unsafe float GetShapeMin(ShapeParameterClass* parameter)
    {
        return *(float*)((nint)parameter + 60);
    }

    internal static unsafe void SetShapeMax(ShapeParameterClass* parameter, float max)
    {
        *(float*)((nint)parameter + 64) = max;
    }

    internal static unsafe float GetShapeMax(ShapeParameterClass* parameter)
    {
        return *(float*)((nint)parameter + 64);
    }

    internal static unsafe void SetShapeInnerRadius(ShapeParameterClass* parameter, float radius)
    {
        *(float*)((nint)parameter + 68) = radius;
    }

    internal static unsafe float GetShapeInnerRadius(ShapeParameterClass* parameter)
    {
        return *(float*)((nint)parameter + 68);
    }

    internal static unsafe void SetShapeOuterRadius(ShapeParameterClass* parameter, float radius)
    {
        *(float*)((nint)parameter + 72) = radius;
    }

    internal static unsafe float GetShapeOuterRadius(ShapeParameterClass* parameter)
    {
        return *(float*)((nint)parameter + 72);
    }

    /// <summary>
    /// Stores the second point as three floats at offsets 76 through 84, directly after the outer
    /// radius.
    /// </summary>
    internal static unsafe void SetShapeSecondPoint(ShapeParameterClass* parameter, Vector3* point)
    {
        *(float*)((nint)parameter + 76) = *(float*)point;
        *(float*)((nint)parameter + 76 + 4) = *(float*)((nint)point + 4);
        *(float*)((nint)parameter + 76 + 8) = *(float*)((nint)point + 8);
    }

    internal static unsafe Vector3* GetShapeSecondPoint(ShapeParameterClass* parameter, Vector3* result)
    {
        *(float*)result = *(float*)((nint)parameter + 76);
        *(float*)((nint)result + 4) = *(float*)((nint)parameter + 76 + 4);
        *(float*)((nint)result + 8) = *(float*)((nint)parameter + 76 + 8);
        return result;
    }
}
