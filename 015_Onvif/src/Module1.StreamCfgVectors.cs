/*
 * Keeps three kinds of raw vectors: 28-byte elements, 56-byte VideoStreamCfg elements and 8-byte
 * ResolutionRect elements. Each vector is handled through pointer arithmetic on int fields at byte
 * offsets 4 (begin), 8 (used end) and 12 (storage end). The ONVIF device, media and PTZ requests
 * work in pairs: an ...Async method turns the native URI and credentials into a client or
 * requester and returns the task, and the matching Handle...Completed method logs a faulted task
 * and returns QSR_GENERIC_ERROR, or else converts task.Result into the caller's native output. For
 * the 28-byte and VideoStreamCfg vectors, allocation, construction and destruction each pass
 * through a chain of thin wrappers that ends in @new, delete or a helper with a short name.
 */
using OnvifWcfLib;
using OnvifWcfLib.DeviceMgmt;
using OnvifWcfLib.Media;
using OnvifWcfLib.Ptz;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns true when _Ptr lies in the used range: at or after the begin pointer at offset 4 and
    /// strictly before the used end at offset 8, with both compared as unsigned 32-bit addresses.
    /// Example: begin 0x1000 and used end 0x1038 (two 28-byte elements) make 0x101C inside, while
    /// 0x1038 is outside because the upper bound is exclusive.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInsideStringVector(std.sp* vector, std.cz* _Ptr)
    {
        int inside;
        if (!((uint)_Ptr >= (uint)*(int*)((byte*)vector + 8)) && !((uint)*(int*)((byte*)vector + 4) > (uint)_Ptr))
        {
            inside = 1;
        }
        else
        {
            inside = 0;
        }
        bool result = inside != 0;
        return result;
    }

    /// <summary>
    /// Makes room for _Count more elements past the current size and does nothing when the spare
    /// slots already cover the request. Otherwise cxe is called first when cxb's value minus the
    /// size is below _Count, and then cxd receives the growth for size plus _Count. Example: size
    /// 4, capacity 4 and _Count 3 give unused 0, so growth for 7 is asked; half again gives 6,
    /// which is below 7, so 7 is passed on.
    /// </summary>
    internal static void ReserveStringVectorSpace(std.sp* vector, uint _Count)
    {
        if (GetStringVectorUnusedCapacity(vector) < _Count)
        {
            if (cxb(vector) - GetStringVectorSize(vector) < _Count)
            {
                cxe(vector);
            }
            cxd(vector, GetStringVectorGrowth(vector, GetStringVectorSize(vector) + _Count));
        }
    }

    /// <summary>
    /// The proxy argument is ignored; the allocator is set up by the base initializer and the same
    /// pointer is returned so the call can be chained.
    /// </summary>
    internal static std.sw* ConstructStringAllocator(std.sv* proxy, std.sw* allocator)
    {
        InitStringAllocatorBase(allocator);
        std.sw* result = allocator;
        return result;
    }

    /// <summary>
    /// Uses the same range test as IsInsideStringVector over the VideoStreamCfg vector; only
    /// addresses are compared, so the 56-byte element size plays no part.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInsideStreamCfgVector(std.sq* vector, VideoStreamCfg* _Ptr)
    {
        int inside;
        if (!((uint)_Ptr >= (uint)*(int*)((byte*)vector + 8)) && !((uint)*(int*)((byte*)vector + 4) > (uint)_Ptr))
        {
            inside = 1;
        }
        else
        {
            inside = 0;
        }
        bool result = inside != 0;
        return result;
    }

    /// <summary>
    /// Follows ReserveStringVectorSpace step for step for 56-byte elements, with cxi, cxl and cxk
    /// in place of cxb, cxe and cxd.
    /// </summary>
    internal static void ReserveStreamCfgVectorSpace(std.sq* vector, uint _Count)
    {
        if (GetStreamCfgVectorUnusedCapacity(vector) < _Count)
        {
            if (cxi(vector) - GetStreamCfgVectorSize(vector) < _Count)
            {
                cxl(vector);
            }
            cxk(vector, GetStreamCfgVectorGrowth(vector, GetStreamCfgVectorSize(vector) + _Count));
        }
    }

    internal static std.ta* ConstructStreamCfgAllocator(std.sz* proxy, std.ta* allocator)
    {
        InitStreamCfgAllocatorBase(allocator);
        std.ta* result = allocator;
        return result;
    }

    /// <summary>
    /// Builds the iterator in place by handing it to bfo as std.es, together with the element
    /// pointer and the owning container; the storage behind iterator belongs to the caller.
    /// </summary>
    internal static std.sr* ConstructRectIterator(std.sr* iterator, ResolutionRect* _Parg, std._Container_base12* _Pvector)
    {
        bfo((std.es*)iterator, _Parg, _Pvector);
        return iterator;
    }

    /// <summary>
    /// Counts spare ResolutionRect slots as the bytes from the used end (offset 8) to the storage
    /// end (offset 12), shifted right by 3 for 8-byte elements. Subtraction binds before the shift,
    /// so a 24-byte gap gives 3.
    /// </summary>
    internal static uint GetRectVectorUnusedCapacity(std.en* vector)
    {
        uint unused = (uint)(*(int*)((byte*)vector + 12) - *(int*)((byte*)vector + 8) >> 3);
        return unused;
    }

    /// <summary>
    /// Starts from a candidate of half again the current capacity. The candidate drops to zero when
    /// bgv's value minus half the capacity falls below the capacity, and the result is never below
    /// _Count. Example: capacity 8 gives 12, so _Count 10 yields 12 and _Count 20 yields 20.
    /// Integer halving keeps capacity 1 at 1, so _Count decides there.
    /// </summary>
    internal static uint GetRectVectorGrowth(std.en* vector, uint _Count)
    {
        uint capacity = GetRectVectorCapacity(vector);
        uint num;
        if (bgv(vector) - capacity / 2u < capacity)
        {
            num = 0u;
        }
        else
        {
            num = capacity + capacity / 2u;
        }
        capacity = num;
        if (capacity < _Count)
        {
            capacity = _Count;
        }
        uint result = capacity;
        return result;
    }

    /// <summary>
    /// Passes the value at offset 4 to bkj only when it is nonzero, so an iterator with a zero
    /// field there is left alone.
    /// </summary>
    internal static void ReleaseIteratorLink(std.jt* iterator)
    {
        if (*(int*)((byte*)iterator + 4) != 0)
        {
            bkj(*(int*)((byte*)iterator + 4));
        }
    }

    /// <summary>
    /// Divides the bytes from the used end (offset 8) to the storage end (offset 12) by 28 before
    /// the cast to uint; an 84-byte gap gives 3 spare slots.
    /// </summary>
    internal static uint GetStringVectorUnusedCapacity(std.sp* vector)
    {
        uint unused = (uint)((*(int*)((byte*)vector + 12) - *(int*)((byte*)vector + 8)) / 28);
        return unused;
    }

    /// <summary>
    /// Divides the bytes from begin (offset 4) to the used end (offset 8) by 28; 56 bytes give a
    /// size of 2.
    /// </summary>
    internal static uint GetStringVectorSize(std.sp* vector)
    {
        uint size = (uint)((*(int*)((byte*)vector + 8) - *(int*)((byte*)vector + 4)) / 28);
        return size;
    }

    /// <summary>
    /// Applies the same growth rule as GetRectVectorGrowth, with cxb supplying the comparison
    /// value; capacity 10 becomes 15 unless a larger _Count wins.
    /// </summary>
    internal static uint GetStringVectorGrowth(std.sp* vector, uint _Count)
    {
        uint capacity = GetStringVectorCapacity(vector);
        uint num;
        if (cxb(vector) - capacity / 2u < capacity)
        {
            num = 0u;
        }
        else
        {
            num = capacity + capacity / 2u;
        }
        capacity = num;
        if (capacity < _Count)
        {
            capacity = _Count;
        }
        uint result = capacity;
        return result;
    }

    /// <summary>
    /// Views the allocator as std.td for the core initializer and returns the original pointer.
    /// </summary>
    internal static std.sw* InitStringAllocatorBase(std.sw* allocator)
    {
        InitStringAllocatorCore((std.td*)allocator);
        return allocator;
    }

    internal static uint GetStreamCfgVectorUnusedCapacity(std.sq* vector)
    {
        // Uses the same spare-slot arithmetic as the 28-byte vector but divides by 56; a 112-byte
        // gap gives 2.
        uint unused = (uint)((*(int*)((byte*)vector + 12) - *(int*)((byte*)vector + 8)) / 56);
        return unused;
    }

    internal static uint GetStreamCfgVectorSize(std.sq* vector)
    {
        // Divides the bytes from begin to used end by 56, so 168 bytes give a size of 3.
        uint size = (uint)((*(int*)((byte*)vector + 8) - *(int*)((byte*)vector + 4)) / 56);
        return size;
    }

    /// <summary>
    /// Applies the same growth rule with cxi as the comparison value; capacity 6 gives a candidate
    /// of 9.
    /// </summary>
    internal static uint GetStreamCfgVectorGrowth(std.sq* vector, uint _Count)
    {
        uint capacity = GetStreamCfgVectorCapacity(vector);
        uint num;
        if (cxi(vector) - capacity / 2u < capacity)
        {
            num = 0u;
        }
        else
        {
            num = capacity + capacity / 2u;
        }
        capacity = num;
        if (capacity < _Count)
        {
            capacity = _Count;
        }
        uint result = capacity;
        return result;
    }

    internal static std.ta* InitStreamCfgAllocatorBase(std.ta* allocator)
    {
        InitStreamCfgAllocatorCore((std.te*)allocator);
        return allocator;
    }

    /// <summary>
    /// Copy-initializes iterator from other through the two-argument bfo and returns the
    /// destination pointer.
    /// </summary>
    internal static std.sr* CopyRectIterator(std.sr* iterator, std.sr* other)
    {
        bfo((std.es*)iterator, (std.es*)other);
        return iterator;
    }

    internal static uint GetRectVectorCapacity(std.en* vector)
    {
        // Shifts the bytes from begin (offset 4) to storage end (offset 12) right by 3; 64 bytes
        // give a capacity of 8.
        uint capacity = (uint)(*(int*)((byte*)vector + 12) - *(int*)((byte*)vector + 4) >> 3);
        return capacity;
    }

    internal static uint GetStringVectorCapacity(std.sp* vector)
    {
        // Divides the bytes from begin to storage end by 28, so 140 bytes give a capacity of 5.
        uint capacity = (uint)((*(int*)((byte*)vector + 12) - *(int*)((byte*)vector + 4)) / 28);
        return capacity;
    }

    /// <summary>
    /// Has nothing to set up and returns the allocator unchanged.
    /// </summary>
    internal static std.td* InitStringAllocatorCore(std.td* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Ends in AllocateStringBuffer through AllocateStringsCore; the block returned holds _Count
    /// 28-byte slots and is released through DeallocateStrings.
    /// </summary>
    internal static std.cz* AllocateStrings(std.sw* allocator, uint _Count)
    {
        std.cz* strings = AllocateStringsCore((std.td*)allocator, _Count);
        return strings;
    }

    /// <summary>
    /// Leads to FreeStrings, which frees the whole block with delete and ignores the count; no
    /// per-element cleanup runs, so DestroyStrings has to come first.
    /// </summary>
    internal static void DeallocateStrings(std.sw* allocator, std.cz* _Ptr, uint _Count)
    {
        FreeStrings((std.td*)allocator, _Ptr, _Count);
    }

    internal static uint GetStringAllocatorMaxSize(std.sw* allocator)
    {
        // Reports the fixed ceiling from GetMaxStringCount; the allocator has no effect on it.
        uint maxSize = GetStringAllocatorMaxSizeCore((std.td*)allocator);
        return maxSize;
    }

    internal static uint GetStreamCfgVectorCapacity(std.sq* vector)
    {
        // Divides the bytes from begin to storage end by 56, so 224 bytes give a capacity of 4.
        uint capacity = (uint)((*(int*)((byte*)vector + 12) - *(int*)((byte*)vector + 4)) / 56);
        return capacity;
    }

    internal static std.te* InitStreamCfgAllocatorCore(std.te* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Uses the same path as AllocateStrings, ending in AllocateStreamCfgBuffer with its 56-byte
    /// slots.
    /// </summary>
    internal static VideoStreamCfg* AllocateStreamCfgs(std.ta* allocator, uint _Count)
    {
        VideoStreamCfg* cfgs = AllocateStreamCfgsCore((std.te*)allocator, _Count);
        return cfgs;
    }

    /// <summary>
    /// Frees the block as a whole through FreeStreamCfgs; elements are destroyed beforehand with
    /// DestroyStreamCfgs.
    /// </summary>
    internal static void DeallocateStreamCfgs(std.ta* allocator, VideoStreamCfg* _Ptr, uint _Count)
    {
        FreeStreamCfgs((std.te*)allocator, _Ptr, _Count);
    }

    internal static uint GetStreamCfgAllocatorMaxSize(std.ta* allocator)
    {
        uint maxSize = GetStreamCfgAllocatorMaxSizeCore((std.te*)allocator);
        return maxSize;
    }

    /// <summary>
    /// Hands the signed offset to cyg and returns the same iterator pointer for chaining.
    /// </summary>
    internal static std.sr* AdvanceRectIterator(std.sr* iterator, int _Off)
    {
        cyg((std.es*)iterator, _Off);
        std.sr* result = iterator;
        return result;
    }

    internal static void FreeStrings(std.td* allocator, std.cz* _Ptr, uint count)
    {
        // Never reads the allocator or the count; the block goes back through delete as a whole.
        delete(_Ptr);
    }

    internal static std.cz* AllocateStringsCore(std.td* allocator, uint _Count)
    {
        // Passes null as the type hint, and AllocateStringBuffer never reads it.
        std.cz* strings = AllocateStringBuffer(_Count, null);
        return strings;
    }

    internal static uint GetStringAllocatorMaxSizeCore(std.td* _Al)
    {
        uint maxSize = GetMaxStringCount(_Al);
        return maxSize;
    }

    internal static void FreeStreamCfgs(std.te* allocator, VideoStreamCfg* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    internal static VideoStreamCfg* AllocateStreamCfgsCore(std.te* allocator, uint _Count)
    {
        VideoStreamCfg* cfgs = AllocateStreamCfgBuffer(_Count, null);
        return cfgs;
    }

    internal static uint GetStreamCfgAllocatorMaxSizeCore(std.te* _Al)
    {
        uint maxSize = GetMaxStreamCfgCount(_Al);
        return maxSize;
    }

    /// <summary>
    /// Returns the fixed ceiling on the count of 28-byte slots; AllocateStringBuffer checks
    /// requests against the same literal, so the two values change together.
    /// </summary>
    internal static uint GetMaxStringCount(std.td* allocator)
    {
        uint maxCount = 153391689u;
        return maxCount;
    }

    internal static uint GetMaxStreamCfgCount(std.te* allocator)
    {
        // Returns the ceiling for 56-byte slots, which matches the literal checked in
        // AllocateStreamCfgBuffer.
        uint maxCount = 76695844u;
        return maxCount;
    }

    internal static std.jo* CopyIterator(std.jo* iterator, std.su* _Other, [MarshalAs(UnmanagedType.U1)] bool _Throw)
    {
        // Runs bmo on the destination before AdoptIterator reads _Other; _Throw reaches bmz
        // unchanged.
        bmo((std.jt*)iterator);
        AdoptIterator((std.jt*)iterator, (std.jt*)_Other, _Throw);
        return iterator;
    }

    internal static std.cz* ForwardString(std.cz* _Val)
    {
        // Returns its argument unchanged, as every Forward helper here does; each one only passes
        // a pointer along.
        std.cz* result = _Val;
        return result;
    }

    internal static void ConstructStringAt(std.sw* allocator, std.cz* _Ptr, std.cz* _V0)
    {
        // Builds an element at _Ptr from _V0 through the core wrapper, which ends in dae; the copy
        // variant below ends in dac instead.
        ConstructStringAtCore((std.td*)allocator, _Ptr, ForwardStringArg(_V0));
    }

    internal static void ConstructStringCopyAt(std.sw* allocator, std.cz* _Ptr, std.cz* _V0)
    {
        ConstructStringCopyAtCore((std.td*)allocator, _Ptr, ForwardStringCopyArg(_V0));
    }

    internal static VideoStreamCfg* ForwardStreamCfg(VideoStreamCfg* _Val)
    {
        VideoStreamCfg* result = _Val;
        return result;
    }

    internal static void ConstructStreamCfgAt(std.ta* allocator, VideoStreamCfg* _Ptr, VideoStreamCfg* _V0)
    {
        // Constructs a 56-byte element at _Ptr through the core wrapper, which ends in daf; the
        // copy variant ends in dad.
        ConstructStreamCfgAtCore((std.te*)allocator, _Ptr, ForwardStreamCfgArg(_V0));
    }

    internal static void ConstructStreamCfgCopyAt(std.ta* allocator, VideoStreamCfg* _Ptr, VideoStreamCfg* _V0)
    {
        ConstructStreamCfgCopyAtCore((std.te*)allocator, _Ptr, ForwardStreamCfgCopyArg(_V0));
    }

    internal static ResolutionRect* ForwardRect(ResolutionRect* _Val)
    {
        ResolutionRect* result = _Val;
        return result;
    }

    internal static ResolutionRect* ForwardRectConst(ResolutionRect* _Val)
    {
        ResolutionRect* result = _Val;
        return result;
    }

    internal static ResolutionRect* CopyRects(ResolutionRect* _First, ResolutionRect* _Last, ResolutionRect* _Dest)
    {
        ResolutionRect* dest;
        // Gets the tag from bji over the source start and the destination, then returns cyx's
        // result.
        std._Nonscalar_ptr_iterator_tag tag = bji(_First, _Dest);
        dest = cyx(_First, _Last, _Dest, tag);
        return dest;
    }

    internal static void DestroyStrings(std.cz* _First, std.cz* _Last, std.sw* _Al)
    {
        // GetStringIteratorTag returns the default tag whatever the bounds are, and the
        // four-argument overload then walks [_First, _Last).
        std._Nonscalar_ptr_iterator_tag tag = GetStringIteratorTag(_First, _Last);
        DestroyStrings(_First, _Last, _Al, tag);
    }

    internal static void DestroyStreamCfgs(VideoStreamCfg* _First, VideoStreamCfg* _Last, std.ta* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = GetStreamCfgIteratorTag(_First, _Last);
        DestroyStreamCfgs(_First, _Last, _Al, tag);
    }

    internal static void FillRects(ResolutionRect* _First, uint _Count, ResolutionRect* _Pval, std.fm* _Al)
    {
        // Takes the tag from _First paired with itself; NullRect supplies a null pointer argument
        // before czz receives the count, value pointer and allocator.
        std._Nonscalar_ptr_iterator_tag tag = bji(_First, _First);
        czz(_First, _Count, _Pval, _Al, NullRect(_First), tag);
    }

    internal static std.cz* AllocateStringBuffer(uint _Count, std.cz* typeHint)
    {
        void* memory = null;
        if (_Count != 0u)
        {
            if (153391689u >= _Count)
            {
                memory = @new(_Count * 28u);
            }
            if (memory == null)
            {
                dls();
            }
        }
        std.cz* strings = (std.cz*)memory;
        return strings;
    }

    /// <summary>
    /// Follows AllocateStringBuffer for 56-byte elements with its own limit; 2 elements ask for 112
    /// bytes.
    /// </summary>
    internal static VideoStreamCfg* AllocateStreamCfgBuffer(uint _Count, VideoStreamCfg* typeHint)
    {
        void* memory = null;
        if (_Count != 0u)
        {
            if (76695844u >= _Count)
            {
                memory = @new(_Count * 56u);
            }
            if (memory == null)
            {
                dls();
            }
        }
        VideoStreamCfg* cfgs = (VideoStreamCfg*)memory;
        return cfgs;
    }

    internal static void AdoptIterator(std.jt* iterator, std.jt* _Other, [MarshalAs(UnmanagedType.U1)] bool _Throw)
    {
        // Passes the int at offset 0 and then the int at offset 4 of _Other, in that order, to bmz
        // along with _Throw.
        bmz(iterator, *(int*)_Other, *(int*)((byte*)_Other + 4), _Throw);
    }

    internal static std.cz* ForwardStringArg(std.cz* _Arg)
    {
        std.cz* result = _Arg;
        return result;
    }

    internal static void ConstructStringAtCore(std.td* _Al, std.cz* _Ptr, std.cz* _V0)
    {
        // Ends the move-free construction path by handing allocator, target and source to dae.
        dae(_Al, _Ptr, ForwardStringArg(_V0));
    }

    internal static std.cz* ForwardStringCopyArg(std.cz* _Arg)
    {
        std.cz* result = _Arg;
        return result;
    }

    internal static void ConstructStringCopyAtCore(std.td* _Al, std.cz* _Ptr, std.cz* _V0)
    {
        // Ends the copy construction path at dac.
        dac(_Al, _Ptr, ForwardStringCopyArg(_V0));
    }

    internal static VideoStreamCfg* ForwardStreamCfgArg(VideoStreamCfg* _Arg)
    {
        VideoStreamCfg* result = _Arg;
        return result;
    }

    internal static void ConstructStreamCfgAtCore(std.te* _Al, VideoStreamCfg* _Ptr, VideoStreamCfg* _V0)
    {
        daf(_Al, _Ptr, ForwardStreamCfgArg(_V0));
    }

    internal static VideoStreamCfg* ForwardStreamCfgCopyArg(VideoStreamCfg* _Arg)
    {
        VideoStreamCfg* result = _Arg;
        return result;
    }

    internal static void ConstructStreamCfgCopyAtCore(std.te* _Al, VideoStreamCfg* _Ptr, VideoStreamCfg* _V0)
    {
        dad(_Al, _Ptr, ForwardStreamCfgCopyArg(_V0));
    }

    /// <summary>
    /// Works like CopyRects but also passes the allocator and a null pointer from NullRect to dag,
    /// and returns dag's result.
    /// </summary>
    internal static ResolutionRect* UninitializedCopyRects(ResolutionRect* _First, ResolutionRect* _Last, ResolutionRect* _Dest, std.fm* _Al)
    {
        ResolutionRect* dest;
        std._Nonscalar_ptr_iterator_tag tag = bji(_First, _Dest);
        dest = dag(_First, _Last, _Dest, _Al, NullRect(_First), tag);
        return dest;
    }

    internal static ResolutionRect* UnwrapRect(ResolutionRect* _Src)
    {
        ResolutionRect* result = _Src;
        return result;
    }

    internal static std._Nonscalar_ptr_iterator_tag GetStringIteratorTag(std.cz* first, std.cz* last)
    {
        // Returns the default tag no matter which pointers are given.
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return tag;
    }

    internal static void DestroyStrings(std.cz* _First, std.cz* _Last, std.sw* _Al, std._Nonscalar_ptr_iterator_tag tag)
    {
        // Destroys each element of [_First, _Last) in place in 28-byte steps without freeing
        // memory. _Last must be a whole number of steps past _First; when the two are equal
        // nothing happens.
        while (_First != _Last)
        {
            DestroyString(_Al, _First);
            _First = (std.cz*)((byte*)_First + 28);
        }
    }

    internal static std._Nonscalar_ptr_iterator_tag GetStreamCfgIteratorTag(VideoStreamCfg* first, VideoStreamCfg* last)
    {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return tag;
    }

    internal static void DestroyStreamCfgs(VideoStreamCfg* _First, VideoStreamCfg* _Last, std.ta* _Al, std._Nonscalar_ptr_iterator_tag tag)
    {
        // Runs the same loop in 56-byte steps, destroying each VideoStreamCfg without freeing its
        // storage.
        while (_First != _Last)
        {
            DestroyStreamCfg(_Al, _First);
            _First = (VideoStreamCfg*)((byte*)_First + 56);
        }
    }

    internal static ResolutionRect* NullRect(ResolutionRect* first)
    {
        // Returns null whatever first is; it only fills the pointer argument of dag and czz.
        ResolutionRect* result = null;
        return result;
    }

    internal static std.cz* UninitializedMoveStrings(std.cz* _First, std.cz* _Last, std.cz* _Dest, std.sw* _Al)
    {
        std.cz* dest;
        std._Nonscalar_ptr_iterator_tag tag = GetStringIteratorTag(_First, _Dest);
        // Moves the source range into raw destination memory through dam, with a default tag and a
        // null pointer argument, and returns dam's result.
        dest = dam(_First, _Last, _Dest, _Al, NullString(_First), tag);
        return dest;
    }

    internal static VideoStreamCfg* UninitializedMoveStreamCfgs(VideoStreamCfg* _First, VideoStreamCfg* _Last, VideoStreamCfg* _Dest, std.ta* _Al)
    {
        VideoStreamCfg* dest;
        std._Nonscalar_ptr_iterator_tag tag = GetStreamCfgIteratorTag(_First, _Dest);
        // Uses the same move path for 56-byte elements through dao.
        dest = dao(_First, _Last, _Dest, _Al, NullStreamCfg(_First), tag);
        return dest;
    }

    internal static void DestroyString(std.sw* allocator, std.cz* _Ptr)
    {
        DestroyStringCore((std.td*)allocator, _Ptr);
    }

    internal static void DestroyStreamCfg(std.ta* allocator, VideoStreamCfg* _Ptr)
    {
        DestroyStreamCfgCore((std.te*)allocator, _Ptr);
    }

    internal static std.cz* NullString(std.cz* first)
    {
        std.cz* result = null;
        return result;
    }

    internal static VideoStreamCfg* NullStreamCfg(VideoStreamCfg* first)
    {
        VideoStreamCfg* result = null;
        return result;
    }

    internal static void ConstructRectAt(std.fm* allocator, ResolutionRect* _Ptr, ResolutionRect* _V0)
    {
        ConstructRectAtCore((std.fj*)allocator, _Ptr, ForwardRectArg(_V0));
    }

    internal static void DestroyStringCore(std.td* _Al, std.cz* _Ptr)
    {
        DestroyStringInPlace(_Al, _Ptr);
    }

    internal static void DestroyStreamCfgCore(std.te* _Al, VideoStreamCfg* _Ptr)
    {
        DestroyStreamCfgInPlace(_Al, _Ptr);
    }

    internal static void MoveConstructStringAt(std.sw* allocator, std.cz* _Ptr, std.cz* _V0)
    {
        // Unlike the copy paths, sends _V0 through cfl before the core wrapper, which applies cfl
        // again before dbm.
        MoveConstructStringAtCore((std.td*)allocator, _Ptr, cfl(_V0));
    }

    internal static void MoveConstructStreamCfgAt(std.ta* allocator, VideoStreamCfg* _Ptr, VideoStreamCfg* _V0)
    {
        // Ends the move path for 56-byte elements at dbn; ForwardStreamCfgMove returns _V0
        // unchanged.
        MoveConstructStreamCfgAtCore((std.te*)allocator, _Ptr, ForwardStreamCfgMove(_V0));
    }

    internal static ResolutionRect* ForwardRectArg(ResolutionRect* _Arg)
    {
        ResolutionRect* result = _Arg;
        return result;
    }

    internal static void ConstructRectAtCore(std.fj* _Al, ResolutionRect* _Ptr, ResolutionRect* _V0)
    {
        dbl(_Al, _Ptr, ForwardRectArg(_V0));
    }

    internal static void DestroyStringInPlace(std.td* allocator, std.cz* _Ptr)
    {
        // Passes flags 0, so DestroyStringObject runs the element cleanup but leaves the storage,
        // which still belongs to the vector's block.
        DestroyStringObject(_Ptr, 0u);
    }

    internal static void DestroyStreamCfgInPlace(std.te* allocator, VideoStreamCfg* _Ptr)
    {
        DestroyStreamCfgObject(_Ptr, 0u);
    }

    internal static void MoveConstructStringAtCore(std.td* _Al, std.cz* _Ptr, std.cz* _V0)
    {
        dbm(_Al, _Ptr, cfl(_V0));
    }

    internal static VideoStreamCfg* ForwardStreamCfgMove(VideoStreamCfg* _Arg)
    {
        VideoStreamCfg* result = _Arg;
        return result;
    }

    internal static void MoveConstructStreamCfgAtCore(std.te* _Al, VideoStreamCfg* _Ptr, VideoStreamCfg* _V0)
    {
        dbn(_Al, _Ptr, ForwardStreamCfgMove(_V0));
    }

    internal static void* DestroyStringObject(std.cz* str, uint flags)
    {
        // Runs bfe on the object and frees it with delete only when bit 0 of flags is set. The
        // pointer is returned either way, so after a delete it points to freed memory.
        bfe(str);
        if ((flags & 1u) != 0u)
        {
            delete(str);
        }
        void* result = str;
        return result;
    }

    internal static void* DestroyStreamCfgObject(VideoStreamCfg* cfg, uint flags)
    {
        // Runs dmh as the cleanup step, with the same flag rule as DestroyStringObject.
        dmh(cfg);
        if ((flags & 1u) != 0u)
        {
            delete(cfg);
        }
        void* result = cfg;
        return result;
    }

    internal static ServiceEntry<DeviceClient, Device> CreateDeviceServiceEntry(std.cz* sOnvifServiceUri, UserCredentials* credentials, int timeoutSecs)
    {
        ServiceEntry<DeviceClient, Device> entry;
        WcfCredentials wcfCredentials;
        string sOnvifServiceUri2 = null;
        wcfCredentials = null;
        entry = null;
        // Converts the native URI through bff into a managed string and maps the credentials. A
        // timeout of zero or less becomes GetDefaultHttpTimeoutSeconds, so 0 or -5 give the
        // default while 15 stays 15. A new entry is built on every call.
        sOnvifServiceUri2 = new string(bff(sOnvifServiceUri));
        wcfCredentials = GetWcfCredentials(credentials);
        int timeoutSecs2 = ((timeoutSecs <= 0) ? GetDefaultHttpTimeoutSeconds() : timeoutSecs);
        entry = new ServiceEntry<DeviceClient, Device>(sOnvifServiceUri2, wcfCredentials, timeoutSecs2);
        return entry;
    }

    internal static ServiceEntry<PTZClient, PTZ> CreatePtzServiceEntry(std.cz* sOnvifServiceUri, UserCredentials* credentials, int timeoutSecs)
    {
        ServiceEntry<PTZClient, PTZ> entry;
        WcfCredentials wcfCredentials;
        string sOnvifServiceUri2 = null;
        wcfCredentials = null;
        entry = null;
        sOnvifServiceUri2 = new string(bff(sOnvifServiceUri));
        wcfCredentials = GetWcfCredentials(credentials);
        int timeoutSecs2 = ((timeoutSecs <= 0) ? GetDefaultHttpTimeoutSeconds() : timeoutSecs);
        // Follows the same steps as CreateDeviceServiceEntry, with the entry typed for the PTZ
        // client.
        entry = new ServiceEntry<PTZClient, PTZ>(sOnvifServiceUri2, wcfCredentials, timeoutSecs2);
        return entry;
    }

    internal static Task<GetDeviceInformationResponse> GetDeviceInfoAsync(std.cz* sDeviceServiceUri, UserCredentials* credentials)
    {
        Task<GetDeviceInformationResponse> task;
        GetDeviceInformationRequest request;
        ServiceEntry<DeviceClient, Device> deviceEntry = null;
        request = null;
        task = null;
        // Passes 0 as the timeout, so the default applies; the task comes back without waiting and
        // is meant for HandleGetDeviceInfoCompleted.
        deviceEntry = CreateDeviceServiceEntry(sDeviceServiceUri, credentials, 0);
        request = new GetDeviceInformationRequest();
        task = deviceEntry.Client.GetDeviceInformationAsync(request);
        return task;
    }

    internal static e_QSR_RESULT BuildDeviceInfo(GetDeviceInformationResponse response, OnvifDeviceInfo* info)
    {
        // Copies five response fields into consecutive 28-byte slots of info at offsets 0, 28, 56,
        // 84 and 112, each through GetValidString, and reports QSR_OK unconditionally.
        GetValidString(response.Manufacturer, (std.cz*)info);
        GetValidString(response.Model, (std.cz*)((byte*)info + 28));
        GetValidString(response.FirmwareVersion, (std.cz*)((byte*)info + 56));
        GetValidString(response.SerialNumber, (std.cz*)((byte*)info + 84));
        GetValidString(response.HardwareId, (std.cz*)((byte*)info + 112));
        e_QSR_RESULT result = e_QSR_RESULT.QSR_OK;
        return result;
    }

    internal static e_QSR_RESULT HandleGetDeviceInfoCompleted(Task<GetDeviceInformationResponse> task, OnvifDeviceInfo* info)
    {
        // Logs a faulted task through task.Exception, an AggregateException, and returns
        // QSR_GENERIC_ERROR with info untouched. Otherwise task.Result, which waits if the task
        // has not finished, goes to BuildDeviceInfo.
        if (task.IsFaulted)
        {
            ODS_BASIC(1u, string.Format("HandleGetDeviceInfoCompleted - Fault: {0}\n", task.Exception.Message), 0, 0u, 0, 0);
            return e_QSR_RESULT.QSR_GENERIC_ERROR;
        }
        return BuildDeviceInfo(task.Result, info);
    }

    internal static Task<HostnameInformation> GetHostnameAsync(std.cz* sDeviceServiceUri, UserCredentials* credentials)
    {
        Task<HostnameInformation> task;
        ServiceEntry<DeviceClient, Device> deviceEntry = null;
        task = null;
        // Uses the default timeout through the 0 argument and returns the pending hostname task.
        deviceEntry = CreateDeviceServiceEntry(sDeviceServiceUri, credentials, 0);
        task = deviceEntry.Client.GetHostnameAsync();
        return task;
    }

    internal static e_QSR_RESULT BuildHostname(HostnameInformation hostInfo, std.cz* psHostname)
    {
        // Writes the hostname into the single slot at psHostname through GetValidString and
        // reports QSR_OK.
        GetValidString(hostInfo.Name, psHostname);
        e_QSR_RESULT result = e_QSR_RESULT.QSR_OK;
        return result;
    }

    internal static e_QSR_RESULT HandleGetHostnameCompleted(Task<HostnameInformation> task, std.cz* psHostname)
    {
        // Uses the same fault handling as the device-info handler; psHostname is left untouched on
        // failure.
        if (task.IsFaulted)
        {
            ODS_BASIC(1u, string.Format("HandleGetHostnameCompleted - Fault: {0}\n", task.Exception.Message), 0, 0u, 0, 0);
            return e_QSR_RESULT.QSR_GENERIC_ERROR;
        }
        return BuildHostname(task.Result, psHostname);
    }

    internal static Task<SystemDateTime> GetSystemDateTimeAsync(std.cz* sDeviceServiceUri, UserCredentials* credentials)
    {
        Task<SystemDateTime> task;
        ServiceEntry<DeviceClient, Device> deviceEntry = null;
        task = null;
        // Returns the date-and-time task with the default timeout; HandleSystemDateTimeCompleted
        // converts the result.
        deviceEntry = CreateDeviceServiceEntry(sDeviceServiceUri, credentials, 0);
        task = deviceEntry.Client.GetSystemDateAndTimeAsync();
        return task;
    }

    internal static e_QSR_RESULT HandleSystemDateTimeCompleted(Task<SystemDateTime> task, OnvifSysDateTime* pSysDateTime)
    {
        if (task.IsFaulted)
        {
            ODS_BASIC(1u, string.Format("HandleSystemDateTimeCompleted - Fault: {0}\n", task.Exception.Message), 0, 0u, 0, 0);
            return e_QSR_RESULT.QSR_GENERIC_ERROR;
        }
        return BuildOnvifSysDateTime(task.Result, pSysDateTime);
    }

    internal static e_QSR_RESULT HandleGetSupportedServicesCompleted(Task<GetCapabilitiesResponse> task, std.pk* pSupportedServices)
    {
        // Uses the same fault handling, then returns whatever BuildOnvifServiceParams reports for
        // the capabilities response.
        if (task.IsFaulted)
        {
            ODS_BASIC(1u, string.Format("HandleGetSupportedServicesCompleted - Fault: {0}\n", task.Exception.Message), 0, 0u, 0, 0);
            return e_QSR_RESULT.QSR_GENERIC_ERROR;
        }
        return BuildOnvifServiceParams(task.Result, pSupportedServices);
    }

    internal static Task<List<MediaProfileInfo>> GetAllProfilesAsync(std.cz* sMediaServiceUri, UserCredentials* credentials, e_TransportProtocol transportProtocol, e_StreamType streamType)
    {
        Task<List<MediaProfileInfo>> task;
        StreamSetup streamSetup;
        OnvifAsyncRequester onvifMediaRequester;
        WcfCredentials wcfCredentials;
        string sMediaServiceUri2 = null;
        wcfCredentials = null;
        onvifMediaRequester = null;
        streamSetup = null;
        task = null;
        sMediaServiceUri2 = new string(bff(sMediaServiceUri));
        wcfCredentials = GetWcfCredentials(credentials);
        // Unlike the device calls, builds an OnvifAsyncRequester with ten seconds added to the
        // default timeout, so a 20-second default becomes 30. It also passes a StreamSetup built
        // from the transport protocol and stream type.
        int timeoutSecs = GetDefaultHttpTimeoutSeconds() + 10;
        onvifMediaRequester = new OnvifAsyncRequester(sMediaServiceUri2, wcfCredentials, timeoutSecs);
        streamSetup = BuildStreamSetup(transportProtocol, streamType);
        task = onvifMediaRequester.GetProfileInfosAsync(streamSetup);
        return task;
    }

    internal static ProfileConfigsGroup* HandleGetAllProfilesCompleted(Task<List<MediaProfileInfo>> task, e_QSR_RESULT* pGetResult)
    {
        // On fault, writes QSR_GENERIC_ERROR through pGetResult and returns null, so a caller
        // checks the pointer or the code. On success the list and the same result pointer go to
        // BuildGroupFromProfileInfos.
        if (task.IsFaulted)
        {
            ODS_BASIC(1u, string.Format("HandleGetAllProfilesCompleted - Fault: {0}\n", task.Exception.Message), 0, 0u, 0, 0);
            *pGetResult = e_QSR_RESULT.QSR_GENERIC_ERROR;
            return null;
        }
        List<MediaProfileInfo> result = task.Result;
        ProfileConfigsGroup* group = BuildGroupFromProfileInfos(result, pGetResult);
        return group;
    }

    internal static Task<int> ProvideProfilesWithPtzAsync(std.cz* sMediaServiceUri, std.cz* ptzCfgToken, UserCredentials* userCredentials)
    {
        Task<int> task;
        OnvifAsyncRequester onvifMediaRequester;
        WcfCredentials wcfCredentials;
        string sMediaServiceUri2 = null;
        string ptzCfgToken2 = null;
        wcfCredentials = null;
        onvifMediaRequester = null;
        task = null;
        sMediaServiceUri2 = new string(bff(sMediaServiceUri));
        // Converts both native strings, the service URI and the PTZ configuration token, and uses
        // the default timeout plus ten seconds, as GetAllProfilesAsync does.
        ptzCfgToken2 = new string(bff(ptzCfgToken));
        wcfCredentials = GetWcfCredentials(userCredentials);
        int timeoutSecs = GetDefaultHttpTimeoutSeconds() + 10;
        onvifMediaRequester = new OnvifAsyncRequester(sMediaServiceUri2, wcfCredentials, timeoutSecs);
        task = onvifMediaRequester.ProvideProfilesWithPtzAsync(ptzCfgToken2);
        return task;
    }

    internal static e_QSR_RESULT HandleProvideProfilesWithPtzCompleted(Task<int> task, int* pnNumAssignedProfiles)
    {
        // Writes the task's integer result into *pnNumAssignedProfiles only on success; on fault
        // the target keeps its earlier value.
        if (task.IsFaulted)
        {
            ODS_BASIC(1u, string.Format("HandleProvideProfilesWithPtzCompleted - Fault: {0}\n", task.Exception.Message), 0, 0u, 0, 0);
            return e_QSR_RESULT.QSR_GENERIC_ERROR;
        }
        *pnNumAssignedProfiles = task.Result;
        return e_QSR_RESULT.QSR_OK;
    }

    internal static Task<PtzSpaceConfiguration> GetAllPtzSpacesAsync(std.cz* sPtzServiceUri, UserCredentials* credentials)
    {
        Task<PtzSpaceConfiguration> task;
        OnvifAsyncRequester ptzRequester;
        WcfCredentials wcfCredentials;
        string sPtzServiceUri2 = null;
        wcfCredentials = null;
        ptzRequester = null;
        task = null;
        sPtzServiceUri2 = new string(bff(sPtzServiceUri));
        wcfCredentials = GetWcfCredentials(credentials);
        // Uses the plain default timeout, without the ten extra seconds the media requests get.
        int timeoutSecs = GetDefaultHttpTimeoutSeconds();
        ptzRequester = new OnvifAsyncRequester(sPtzServiceUri2, wcfCredentials, timeoutSecs);
        task = ptzRequester.GetPtzSpaceConfiguration();
        return task;
    }

    internal static e_QSR_RESULT HandleGetAllPtzSpacesCompleted(Task<PtzSpaceConfiguration> task, std.pl* pPtzConfigInfos)
    {
        // Uses the same fault handling, then returns BuildPtzConfigSpaceInfo's result for the PTZ
        // space configuration.
        if (task.IsFaulted)
        {
            ODS_BASIC(1u, string.Format("HandleGetAllPtzSpacesCompleted - Fault: {0}\n", task.Exception.Message), 0, 0u, 0, 0);
            return e_QSR_RESULT.QSR_GENERIC_ERROR;
        }
        return BuildPtzConfigSpaceInfo(task.Result, pPtzConfigInfos);
    }
}
