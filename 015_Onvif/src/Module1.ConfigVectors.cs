/*
 * Provides raw-memory helpers for a length-counted character buffer and for contiguous arrays of
 * OnvifServiceParam (56-byte), OnvifVideoSource and OnvifAudioSource (28-byte) and
 * PtzConfigSpaceInfo (60-byte) records. chf replaces a range of one buffer with a range of
 * another, and chooses the order of its moves by whether the two buffers are the same object. Each
 * record type has a family that copy-assigns a range element by element and one that destroys a
 * range. Destruction runs through a chain of forwarding wrappers that ends in a cleanup call with
 * the free flag cleared. Other members read or write fields at fixed byte offsets of
 * UserCredentials, OnvifSiteConfig and OnvifSiteConfigReceiver, and the rn helpers keep a GCHandle
 * value in four bytes of native memory so a managed SiteConfigAsyncUpdater can be reached through
 * it.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Replaces the _N0 characters at _Off in self with _Count characters taken from _Right at
    /// _Roff, and returns self. The uint at byte 20 of self is its current length, and bfr gives
    /// the length of _Right. Both counts are clamped to what remains after their offsets, so only
    /// the offsets themselves can be out of range.
    /// </summary>
    internal static unsafe std.cz* chf(std.cz* self, uint _Off, uint _N0, std.cz* _Right, uint _Roff, uint _Count)
    {
        // An offset equal to the length is accepted and means the text is inserted at the end;
        // only an offset past the end sends control to bgo.
        if (*(uint*)((byte*)self + 20) < _Off || bfr(_Right) < _Roff)
            bgo(self);

        // Example: length 10, _Off 8 and _N0 5 clamp _N0 to 2, so the removed range never runs
        // past the end.
        if (*(uint*)((byte*)self + 20) - _Off < _N0)
            _N0 = *(uint*)((byte*)self + 20) - _Off;
        uint tail;
        uint available = bfr(_Right) - _Roff;
        if (available < _Count)
            _Count = available;
        // Catches a result length that would wrap a uint. With _Count near uint.MaxValue, length -
        // _N0 + _Count cannot be represented, so bhi is called before any character moves.
        if (uint.MaxValue - _Count <= *(uint*)((byte*)self + 20) - _N0)
            bhi(self);

        // tail counts the characters after the removed range that must slide to follow the new
        // text. Example: length 10, _Off 2, _N0 3 and _Count 5 give tail 5 and newSize 12.
        tail = *(uint*)((byte*)self + 20) - _N0 - _Off;
        uint newSize = *(uint*)((byte*)self + 20) + _Count - _N0;
        // Storage is enlarged only when the text grows; an equal or shorter replacement works in
        // place. Pointers from dop are fetched only after this call, so they refer to the buffer
        // as it stands after growth.
        if (*(uint*)((byte*)self + 20) < newSize)
            bgn(self, newSize, false);

        if (self != _Right)
        {
            // Distinct buffers: the tail slides first so the gap has room for _Count characters,
            // then bcu copies them in. In the example above, characters 5..9 move to 7..11 and
            // five characters from _Right fill 2..6.
            bcv((sbyte*)((nint)dop((std.fb*)self) + (int)_Off + (int)_Count), (sbyte*)((nint)dop((std.fb*)self) + (int)_Off + (int)_N0), tail);
            bcu((sbyte*)((nint)dop((std.fb*)self) + (int)_Off), (sbyte*)((nint)bfy((std.fb*)_Right) + (int)_Roff), _Count);
        }
        else if (_Count <= _N0)
        {
            // Same buffer, not lengthening: the source is copied into the gap first, because
            // pulling the tail left could overwrite source characters that lie after the removed
            // range.
            bcv((sbyte*)((nint)dop((std.fb*)self) + (int)_Off), (sbyte*)((nint)dop((std.fb*)self) + (int)_Roff), _Count);
            bcv((sbyte*)((nint)dop((std.fb*)self) + (int)_Off + (int)_Count), (sbyte*)((nint)dop((std.fb*)self) + (int)_Off + (int)_N0), tail);
        }
        else if (_Roff <= _Off)
        {
            // The source starts at or before _Off and ends at or before _Off + _Count. Sliding the
            // tail right to _Off + _Count therefore leaves the source intact, so it can be copied
            // afterwards.
            bcv((sbyte*)((nint)dop((std.fb*)self) + (int)_Off + (int)_Count), (sbyte*)((nint)dop((std.fb*)self) + (int)_Off + (int)_N0), tail);
            bcv((sbyte*)((nint)dop((std.fb*)self) + (int)_Off), (sbyte*)((nint)dop((std.fb*)self) + (int)_Roff), _Count);
        }
        else if (_Off + _N0 <= _Roff)
        {
            bcv((sbyte*)((nint)dop((std.fb*)self) + (int)_Off + (int)_Count), (sbyte*)((nint)dop((std.fb*)self) + (int)_Off + (int)_N0), tail);
            // The source lies wholly after the removed range, so it moved with the tail by _Count
            // - _N0 and is read from its new place. Example: _Off 2, _N0 1, _Roff 6 and _Count 3
            // read from 8.
            bcv((sbyte*)((nint)dop((std.fb*)self) + (int)_Off), (sbyte*)((nint)dop((std.fb*)self) + (int)(_Roff + _Count - _N0)), _Count);
        }
        else
        {
            // The source straddles the end of the removed range. Its first _N0 characters are
            // copied before the shift. The remaining _Count - _N0 moved with the tail, so they are
            // read from _Roff + _Count and placed right after the first part.
            bcv((sbyte*)((nint)dop((std.fb*)self) + (int)_Off), (sbyte*)((nint)dop((std.fb*)self) + (int)_Roff), _N0);
            bcv((sbyte*)((nint)dop((std.fb*)self) + (int)_Off + (int)_Count), (sbyte*)((nint)dop((std.fb*)self) + (int)_Off + (int)_N0), tail);
            bcv((sbyte*)((nint)dop((std.fb*)self) + (int)_Off + (int)_N0), (sbyte*)((nint)dop((std.fb*)self) + (int)_Roff + (int)_Count), _Count - _N0);
        }

        // The new length goes to bgm only after every move is done.
        bgm(self, newSize);
        std.cz* result = self;
        return result;
    }

    internal static unsafe void chq(f.__l57.og* buffer, char* chars, uint count)
    {
    }

    /// <summary>
    /// Forwards to cje, which stores _Right as the iterator's pointer and returns the same
    /// iterator.
    /// </summary>
    internal static unsafe std.ph* cht(std.ph* _Iter, OnvifServiceParam* _Right)
    {
        std.ph* result = cje(_Iter, _Right);
        return result;
    }

    internal static unsafe void chu(f.__l61.oh* buffer, char* chars, uint count)
    {
    }

    internal static unsafe void chy(std.pm* _Al, OnvifServiceParam* _Ptr, OnvifServiceParam* _V0)
    {
        cjz(_Al, _Ptr, cfq(_V0));
    }

    /// <summary>
    /// Returns a default tag without reading either pointer; callers only pass it on to ckb or ckw.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag cia(OnvifServiceParam* first, OnvifServiceParam* dest)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Copy-assigns each 56-byte OnvifServiceParam in [_First, _Last) onto the matching slot from
    /// _Dest through ciz. It returns the slot after the last one written, and an empty range
    /// returns _Dest unchanged.
    /// </summary>
    internal static unsafe OnvifServiceParam* cft(OnvifServiceParam* _First, OnvifServiceParam* _Last, OnvifServiceParam* _Dest, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            ciz(_Dest, _First);
            _Dest = (OnvifServiceParam*)((byte*)_Dest + 56);
            _First = (OnvifServiceParam*)((byte*)_First + 56);
        }
        return _Dest;
    }

    /// <summary>
    /// Takes its tag from cia and returns whatever ckb produces for the range and allocator.
    /// </summary>
    internal static unsafe OnvifServiceParam* cib(OnvifServiceParam* _First, OnvifServiceParam* _Last, OnvifServiceParam* _Dest, std.pp* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = cia(_First, _Dest);
        OnvifServiceParam* result = ckb(_First, _Last, _Dest, _Al, tag);
        return result;
    }

    internal static unsafe void cid(std.ps* _Al, OnvifVideoSource* _Ptr, OnvifVideoSource* _V0)
    {
        cke(_Al, _Ptr, cfx(_V0));
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag cif(OnvifVideoSource* first, OnvifVideoSource* dest)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Same walk as cft for 28-byte OnvifVideoSource records, with cja assigning each element.
    /// </summary>
    internal static unsafe OnvifVideoSource* cga(OnvifVideoSource* _First, OnvifVideoSource* _Last, OnvifVideoSource* _Dest, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            cja(_Dest, _First);
            _Dest = (OnvifVideoSource*)((byte*)_Dest + 28);
            _First = (OnvifVideoSource*)((byte*)_First + 28);
        }
        return _Dest;
    }

    /// <summary>
    /// Takes its tag from cif and returns ckg's result.
    /// </summary>
    internal static unsafe OnvifVideoSource* cig(OnvifVideoSource* _First, OnvifVideoSource* _Last, OnvifVideoSource* _Dest, std.pv* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = cif(_First, _Dest);
        OnvifVideoSource* result = ckg(_First, _Last, _Dest, _Al, tag);
        return result;
    }

    internal static unsafe void cii(std.py* _Al, OnvifAudioSource* _Ptr, OnvifAudioSource* _V0)
    {
        ckj(_Al, _Ptr, cge(_V0));
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag cik(OnvifAudioSource* first, OnvifAudioSource* dest)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Same walk as cft for 28-byte OnvifAudioSource records, with cjb assigning each element.
    /// </summary>
    internal static unsafe OnvifAudioSource* cgh(OnvifAudioSource* _First, OnvifAudioSource* _Last, OnvifAudioSource* _Dest, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            cjb(_Dest, _First);
            _Dest = (OnvifAudioSource*)((byte*)_Dest + 28);
            _First = (OnvifAudioSource*)((byte*)_First + 28);
        }
        return _Dest;
    }

    /// <summary>
    /// Takes its tag from cik and returns ckl's result.
    /// </summary>
    internal static unsafe OnvifAudioSource* cil(OnvifAudioSource* _First, OnvifAudioSource* _Last, OnvifAudioSource* _Dest, std.qb* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = cik(_First, _Dest);
        OnvifAudioSource* result = ckl(_First, _Last, _Dest, _Al, tag);
        return result;
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag cio(PtzConfigSpaceInfo* first, PtzConfigSpaceInfo* dest)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Same walk as cft for 60-byte PtzConfigSpaceInfo records, with cjc assigning each element.
    /// </summary>
    internal static unsafe PtzConfigSpaceInfo* cgl(PtzConfigSpaceInfo* _First, PtzConfigSpaceInfo* _Last, PtzConfigSpaceInfo* _Dest, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            cjc(_Dest, _First);
            _Dest = (PtzConfigSpaceInfo*)((byte*)_Dest + 60);
            _First = (PtzConfigSpaceInfo*)((byte*)_First + 60);
        }
        return _Dest;
    }

    /// <summary>
    /// Takes its tag from cio and returns ckp's result.
    /// </summary>
    internal static unsafe PtzConfigSpaceInfo* cip(PtzConfigSpaceInfo* _First, PtzConfigSpaceInfo* _Last, PtzConfigSpaceInfo* _Dest, std.qh* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = cio(_First, _Dest);
        PtzConfigSpaceInfo* result = ckp(_First, _Last, _Dest, _Al, tag);
        return result;
    }

    internal static unsafe PtzConfigSpaceInfo* ciq(PtzConfigSpaceInfo* _Arg)
    {
        var result = _Arg;
        return result;
    }

    /// <summary>
    /// ciq returns its argument as is, so ckq receives _V0 unchanged.
    /// </summary>
    internal static unsafe void cir(std.qe* _Al, PtzConfigSpaceInfo* _Ptr, PtzConfigSpaceInfo* _V0)
    {
        ckq(_Al, _Ptr, ciq(_V0));
    }

    internal static unsafe PtzConfigSpaceInfo* cis(PtzConfigSpaceInfo* _Arg)
    {
        var result = _Arg;
        return result;
    }

    /// <summary>
    /// cis returns its argument as is, so cjd receives _V0 unchanged.
    /// </summary>
    internal static unsafe void cit(std.qe* _Al, PtzConfigSpaceInfo* _Ptr, PtzConfigSpaceInfo* _V0)
    {
        cjd(_Al, _Ptr, cis(_V0));
    }

    /// <summary>
    /// Reports any two std.eu values as equal; neither pointer is read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ciu(std.eu* left, std.eu* right)
    {
        bool result = true;
        return result;
    }

    /// <summary>
    /// Visits each OnvifServiceParam in [_First, _Last) in order. ckr passes it through cmg and cnk
    /// to cnq with flags 0, so bwp runs on each element but no memory is freed and the storage
    /// stays with the caller.
    /// </summary>
    internal static unsafe void cgq(OnvifServiceParam* _First, OnvifServiceParam* _Last, std.pp* _Al, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            ckr(_Al, _First);
            _First = (OnvifServiceParam*)((byte*)_First + 56);
        }
    }

    /// <summary>
    /// Same per-element cleanup for 28-byte OnvifVideoSource records, ending in cnr and bvl with
    /// nothing freed.
    /// </summary>
    internal static unsafe void cgr(OnvifVideoSource* _First, OnvifVideoSource* _Last, std.pv* _Al, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            cks(_Al, _First);
            _First = (OnvifVideoSource*)((byte*)_First + 28);
        }
    }

    /// <summary>
    /// Same per-element cleanup for 28-byte OnvifAudioSource records, ending in cns and bvp with
    /// nothing freed.
    /// </summary>
    internal static unsafe void cgs(OnvifAudioSource* _First, OnvifAudioSource* _Last, std.qb* _Al, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            ckt(_Al, _First);
            _First = (OnvifAudioSource*)((byte*)_First + 28);
        }
    }

    /// <summary>
    /// Same per-element cleanup for 60-byte PtzConfigSpaceInfo records, ending in cnt and bwu with
    /// nothing freed.
    /// </summary>
    internal static unsafe void cgt(PtzConfigSpaceInfo* _First, PtzConfigSpaceInfo* _Last, std.qh* _Al, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            cku(_Al, _First);
            _First = (PtzConfigSpaceInfo*)((byte*)_First + 60);
        }
    }

    /// <summary>
    /// ckv returns null regardless of _First, so ckw receives a null fifth argument here; ciw, cix
    /// and ciy follow the same pattern with ckx, ckz and clb.
    /// </summary>
    internal static unsafe OnvifServiceParam* civ(OnvifServiceParam* _First, OnvifServiceParam* _Last, OnvifServiceParam* _Dest, std.pp* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = cia(_First, _Dest);
        OnvifServiceParam* result = ckw(_First, _Last, _Dest, _Al, ckv(_First), tag);
        return result;
    }

    internal static unsafe OnvifVideoSource* ciw(OnvifVideoSource* _First, OnvifVideoSource* _Last, OnvifVideoSource* _Dest, std.pv* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = cif(_First, _Dest);
        OnvifVideoSource* result = cky(_First, _Last, _Dest, _Al, ckx(_First), tag);
        return result;
    }

    internal static unsafe OnvifAudioSource* cix(OnvifAudioSource* _First, OnvifAudioSource* _Last, OnvifAudioSource* _Dest, std.qb* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = cik(_First, _Dest);
        OnvifAudioSource* result = cla(_First, _Last, _Dest, _Al, ckz(_First), tag);
        return result;
    }

    internal static unsafe PtzConfigSpaceInfo* ciy(PtzConfigSpaceInfo* _First, PtzConfigSpaceInfo* _Last, PtzConfigSpaceInfo* _Dest, std.qh* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = cio(_First, _Dest);
        PtzConfigSpaceInfo* result = clc(_First, _Last, _Dest, _Al, clb(_First), tag);
        return result;
    }

    /// <summary>
    /// Assigns both strings of an OnvifServiceParam: one at byte 0 and one at byte 28 of the
    /// 56-byte record.
    /// </summary>
    internal static unsafe OnvifServiceParam* ciz(OnvifServiceParam* self, OnvifServiceParam* source)
    {
        dos((std.cz*)self, (std.cz*)source);
        dos((std.cz*)((byte*)self + 28), (std.cz*)((byte*)source + 28));
        return self;
    }

    /// <summary>
    /// Only the string at byte 0 is assigned, which also holds for cjb below.
    /// </summary>
    internal static unsafe OnvifVideoSource* cja(OnvifVideoSource* self, OnvifVideoSource* source)
    {
        dos((std.cz*)self, (std.cz*)source);
        return self;
    }

    internal static unsafe OnvifAudioSource* cjb(OnvifAudioSource* self, OnvifAudioSource* source)
    {
        dos((std.cz*)self, (std.cz*)source);
        return self;
    }

    /// <summary>
    /// Stores _Right in the pointer slot at byte 8 of the iterator; cjf reads the same slot back.
    /// </summary>
    internal static unsafe std.ph* cje(std.ph* self, OnvifServiceParam* _Right)
    {
        *(OnvifServiceParam**)((byte*)self + 8) = _Right;
        var result = self;
        return result;
    }

    internal static unsafe OnvifServiceParam* cjf(std.ph* self)
    {
        var result = *(OnvifServiceParam**)((byte*)self + 8);
        return result;
    }

    internal static unsafe void cjh(std.pc* buffer, char* chars, uint count)
    {
    }

    internal static unsafe void cjm(std.pe* buffer, char* chars, uint count)
    {
    }

    internal static unsafe void cjr(std.pi* buffer, char* chars, uint count)
    {
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag cjx(std.oz* allocator, OnvifServiceParam** pointer)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// Reports any two std.pm values as equal without reading them; ckf, ckk and cko do the same
    /// for their types.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cka(std.pm* left, std.pm* right)
    {
        bool result = true;
        return result;
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag ckc(std.pc* allocator, OnvifVideoSource** pointer)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ckf(std.ps* left, std.ps* right)
    {
        bool result = true;
        return result;
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag ckh(std.pe* allocator, OnvifAudioSource** pointer)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ckk(std.py* left, std.py* right)
    {
        bool result = true;
        return result;
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag ckm(std.pi* allocator, PtzConfigSpaceInfo** pointer)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cko(std.qe* left, std.qe* right)
    {
        bool result = true;
        return result;
    }

    internal static unsafe void ckr(std.pp* self, OnvifServiceParam* _Ptr)
    {
        cmg((std.pm*)self, _Ptr);
    }

    internal static unsafe void cks(std.pv* self, OnvifVideoSource* _Ptr)
    {
        cmh((std.ps*)self, _Ptr);
    }

    internal static unsafe void ckt(std.qb* self, OnvifAudioSource* _Ptr)
    {
        cmi((std.py*)self, _Ptr);
    }

    internal static unsafe void cku(std.qh* self, PtzConfigSpaceInfo* _Ptr)
    {
        cmj((std.qe*)self, _Ptr);
    }

    internal static unsafe OnvifServiceParam* ckv(OnvifServiceParam* first)
    {
        OnvifServiceParam* result = null;
        return result;
    }

    internal static unsafe OnvifVideoSource* ckx(OnvifVideoSource* first)
    {
        OnvifVideoSource* result = null;
        return result;
    }

    internal static unsafe OnvifAudioSource* ckz(OnvifAudioSource* first)
    {
        OnvifAudioSource* result = null;
        return result;
    }

    internal static unsafe PtzConfigSpaceInfo* clb(PtzConfigSpaceInfo* first)
    {
        PtzConfigSpaceInfo* result = null;
        return result;
    }

    /// <summary>
    /// Assigns source's string at byte 0 to self through bfd, where cjb uses dos, and returns self.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe OnvifAudioSource* btn(OnvifAudioSource* self, OnvifAudioSource* source)
    {
        bfd((std.cz*)self, (std.cz*)source);
        return self;
    }

    /// <summary>
    /// Runs cbm on both iterators first, then compares the uint at byte 8 of each as unsigned
    /// values. It returns true only when self's value is strictly lower, so equal positions give
    /// false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cld(std.oz* self, std.oz* _Right)
    {
        cbm(self, _Right);
        int result;
        if (*(uint*)((byte*)self + 8) < *(uint*)((byte*)_Right + 8))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    /// <summary>
    /// Reads the element pointer at byte 8; clf and clg read the same slot for their types.
    /// </summary>
    internal static unsafe OnvifVideoSource* cle(std.pc* self)
    {
        var result = *(OnvifVideoSource**)((byte*)self + 8);
        return result;
    }

    internal static unsafe OnvifAudioSource* clf(std.pe* self)
    {
        var result = *(OnvifAudioSource**)((byte*)self + 8);
        return result;
    }

    internal static unsafe PtzConfigSpaceInfo* clg(std.pi* self)
    {
        var result = *(PtzConfigSpaceInfo**)((byte*)self + 8);
        return result;
    }

    internal static unsafe void clq(std.ph* buffer, char* chars, uint count)
    {
    }

    /// <summary>
    /// Passes _V0 through the identity cmq and forwards to cmr, which forwards again to cnu; clv,
    /// clx, clz, cmb, cmd and cmk are the same two-step chains.
    /// </summary>
    internal static unsafe void clt(std.pp* self, OnvifServiceParam* _Ptr, OnvifServiceParam* _V0)
    {
        cmr((std.pm*)self, _Ptr, cmq(_V0));
    }

    internal static unsafe void clv(std.pp* self, OnvifServiceParam* _Ptr, OnvifServiceParam* _V0)
    {
        cmv((std.pm*)self, _Ptr, cmu(_V0));
    }

    internal static unsafe void clx(std.pv* self, OnvifVideoSource* _Ptr, OnvifVideoSource* _V0)
    {
        cmx((std.ps*)self, _Ptr, cmw(_V0));
    }

    internal static unsafe void clz(std.pv* self, OnvifVideoSource* _Ptr, OnvifVideoSource* _V0)
    {
        cnb((std.ps*)self, _Ptr, cna(_V0));
    }

    internal static unsafe void cmb(std.qb* self, OnvifAudioSource* _Ptr, OnvifAudioSource* _V0)
    {
        cnd((std.py*)self, _Ptr, cnc(_V0));
    }

    internal static unsafe void cmd(std.qb* self, OnvifAudioSource* _Ptr, OnvifAudioSource* _V0)
    {
        cnh((std.py*)self, _Ptr, cng(_V0));
    }

    internal static unsafe void cmg(std.pm* _Al, OnvifServiceParam* _Ptr)
    {
        cnk(_Al, _Ptr);
    }

    internal static unsafe void cmh(std.ps* _Al, OnvifVideoSource* _Ptr)
    {
        cnl(_Al, _Ptr);
    }

    internal static unsafe void cmi(std.py* _Al, OnvifAudioSource* _Ptr)
    {
        cnm(_Al, _Ptr);
    }

    internal static unsafe void cmj(std.qe* _Al, PtzConfigSpaceInfo* _Ptr)
    {
        cnn(_Al, _Ptr);
    }

    internal static unsafe void cmk(std.qh* self, PtzConfigSpaceInfo* _Ptr, PtzConfigSpaceInfo* _V0)
    {
        cnp((std.qe*)self, _Ptr, cno(_V0));
    }

    /// <summary>
    /// Same less-than test as cld, with cdu run first.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cml(std.pc* self, std.pc* _Right)
    {
        cdu(self, _Right);
        int result;
        if (*(uint*)((byte*)self + 8) < *(uint*)((byte*)_Right + 8))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    /// <summary>
    /// Same less-than test as cld, with cdv run first.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cmm(std.pe* self, std.pe* _Right)
    {
        cdv(self, _Right);
        int result;
        if (*(uint*)((byte*)self + 8) < *(uint*)((byte*)_Right + 8))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    /// <summary>
    /// Same less-than test as cld, with cdw run first.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cmn(std.pi* self, std.pi* _Right)
    {
        cdw(self, _Right);
        int result;
        if (*(uint*)((byte*)self + 8) < *(uint*)((byte*)_Right + 8))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    internal static unsafe OnvifServiceParam* cmq(OnvifServiceParam* _Arg)
    {
        var result = _Arg;
        return result;
    }

    internal static unsafe void cmr(std.pm* _Al, OnvifServiceParam* _Ptr, OnvifServiceParam* _V0)
    {
        cnu(_Al, _Ptr, cmq(_V0));
    }

    internal static unsafe OnvifServiceParam* cmu(OnvifServiceParam* _Arg)
    {
        var result = _Arg;
        return result;
    }

    internal static unsafe void cmv(std.pm* _Al, OnvifServiceParam* _Ptr, OnvifServiceParam* _V0)
    {
        cny(_Al, _Ptr, cmu(_V0));
    }

    internal static unsafe OnvifVideoSource* cmw(OnvifVideoSource* _Arg)
    {
        var result = _Arg;
        return result;
    }

    internal static unsafe void cmx(std.ps* _Al, OnvifVideoSource* _Ptr, OnvifVideoSource* _V0)
    {
        cnv(_Al, _Ptr, cmw(_V0));
    }

    internal static unsafe OnvifVideoSource* cna(OnvifVideoSource* _Arg)
    {
        var result = _Arg;
        return result;
    }

    internal static unsafe void cnb(std.ps* _Al, OnvifVideoSource* _Ptr, OnvifVideoSource* _V0)
    {
        cnz(_Al, _Ptr, cna(_V0));
    }

    internal static unsafe OnvifAudioSource* cnc(OnvifAudioSource* _Arg)
    {
        var result = _Arg;
        return result;
    }

    internal static unsafe void cnd(std.py* _Al, OnvifAudioSource* _Ptr, OnvifAudioSource* _V0)
    {
        cnw(_Al, _Ptr, cnc(_V0));
    }

    internal static unsafe OnvifAudioSource* cng(OnvifAudioSource* _Arg)
    {
        var result = _Arg;
        return result;
    }

    internal static unsafe void cnh(std.py* _Al, OnvifAudioSource* _Ptr, OnvifAudioSource* _V0)
    {
        coa(_Al, _Ptr, cng(_V0));
    }

    /// <summary>
    /// Ignores the allocator and calls cnq with flags 0, which cleans up the element but leaves its
    /// memory in place.
    /// </summary>
    internal static unsafe void cnk(std.pm* self, OnvifServiceParam* _Ptr)
    {
        cnq(_Ptr, 0u);
    }

    internal static unsafe void cnl(std.ps* self, OnvifVideoSource* _Ptr)
    {
        cnr(_Ptr, 0u);
    }

    internal static unsafe void cnm(std.py* self, OnvifAudioSource* _Ptr)
    {
        cns(_Ptr, 0u);
    }

    internal static unsafe void cnn(std.qe* self, PtzConfigSpaceInfo* _Ptr)
    {
        cnt(_Ptr, 0u);
    }

    internal static unsafe PtzConfigSpaceInfo* cno(PtzConfigSpaceInfo* _Arg)
    {
        var result = _Arg;
        return result;
    }

    internal static unsafe void cnp(std.qe* _Al, PtzConfigSpaceInfo* _Ptr, PtzConfigSpaceInfo* _V0)
    {
        cob(_Al, _Ptr, cno(_V0));
    }

    /// <summary>
    /// Runs bwp on the record, then frees its memory with delete only when bit 0 of flags is set;
    /// the original pointer is returned either way. Example: flags 1 or 3 free the record, flags 0
    /// or 2 do not.
    /// </summary>
    internal static unsafe void* cnq(OnvifServiceParam* _Ptr, uint flags)
    {
        bwp(_Ptr);
        if ((flags & 1u) != 0u)
        {
            delete((void*)_Ptr);
        }
        void* result = (void*)_Ptr;
        return result;
    }

    /// <summary>
    /// Same pattern as cnq, with bvl as the cleanup step.
    /// </summary>
    internal static unsafe void* cnr(OnvifVideoSource* _Ptr, uint flags)
    {
        bvl(_Ptr);
        if ((flags & 1u) != 0u)
        {
            delete((void*)_Ptr);
        }
        void* result = (void*)_Ptr;
        return result;
    }

    /// <summary>
    /// Same pattern as cnq, with bvp as the cleanup step.
    /// </summary>
    internal static unsafe void* cns(OnvifAudioSource* _Ptr, uint flags)
    {
        bvp(_Ptr);
        if ((flags & 1u) != 0u)
        {
            delete((void*)_Ptr);
        }
        void* result = (void*)_Ptr;
        return result;
    }

    /// <summary>
    /// Same pattern as cnq, with bwu as the cleanup step.
    /// </summary>
    internal static unsafe void* cnt(PtzConfigSpaceInfo* _Ptr, uint flags)
    {
        bwu(_Ptr);
        if ((flags & 1u) != 0u)
        {
            delete((void*)_Ptr);
        }
        void* result = (void*)_Ptr;
        return result;
    }

    internal static unsafe void cnx(std.oz* buffer, char* chars, uint count)
    {
    }

    /// <summary>
    /// Returns bff applied to the string at byte 4 of UserCredentials; cof does the same for the
    /// string at byte 32.
    /// </summary>
    internal static unsafe sbyte* coe(UserCredentials* self)
    {
        return bff((std.cz*)((byte*)self + 4));
    }

    internal static unsafe sbyte* cof(UserCredentials* self)
    {
        return bff((std.cz*)((byte*)self + 32));
    }

    /// <summary>
    /// Reads the int field at byte 60.
    /// </summary>
    internal static unsafe int cog(UserCredentials* self)
    {
        var result = *(int*)((byte*)self + 60);
        return result;
    }

    /// <summary>
    /// Stores the stream type as an int at byte 244; cok stores the transport protocol at byte 248.
    /// </summary>
    internal static unsafe void coj(OnvifSiteConfig* self, e_StreamType st)
    {
        *(int*)((byte*)self + 244) = (int)st;
    }

    internal static unsafe void cok(OnvifSiteConfig* self, e_TransportProtocol tp)
    {
        *(int*)((byte*)self + 248) = (int)tp;
    }

    internal static unsafe void coo(AsyncUpdaterHolder* self)
    {
        cpg((rm*)self);
    }

    /// <summary>
    /// Treats the untyped pointer as an OnvifSiteConfigReceiver and runs cou on it. It returns
    /// uint.MaxValue whatever cou does.
    /// </summary>
    internal static unsafe uint cot(void* pReceiver)
    {
        OnvifSiteConfigReceiver* ptr = (OnvifSiteConfigReceiver*)pReceiver;
        cou(ptr);
        return uint.MaxValue;
    }

    /// <summary>
    /// Copies UserCredentials field by field: the byte at 0, the strings at 4 and 32 through dos,
    /// and the int at 60. This matches the offsets read by coe, cof and cog.
    /// </summary>
    internal static unsafe UserCredentials* cov(UserCredentials* self, UserCredentials* source)
    {
        *(byte*)self = *(byte*)source;
        dos((std.cz*)((byte*)self + 4), (std.cz*)((byte*)source + 4));
        dos((std.cz*)((byte*)self + 32), (std.cz*)((byte*)source + 32));
        *(int*)((byte*)self + 60) = *(int*)((byte*)source + 60);
        return self;
    }

    /// <summary>
    /// Polls the handle stored at byte 100 with WaitForSingleObject and a zero timeout, so it never
    /// blocks. A return of 0, meaning signaled, gives false. Any other code, timeout or failure
    /// included, gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cow(OnvifSiteConfigReceiver* self)
    {
        bool result = false;
        if (WaitForSingleObject(*(void**)((byte*)self + 100), 0u) != 0u)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Returns true when the int at byte 124 is non-zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cox(OnvifSiteConfigReceiver* self)
    {
        int result;
        if (*(int*)((byte*)self + 124) != 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    /// <summary>
    /// Always takes the synchronous path through cpc.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cpa(OnvifSiteConfigReceiver* self, std.cz* onvifDeviceServiceUri, sbyte* pszUserName, sbyte* pszPassword, e_StreamType preferredStreamType, e_TransportProtocol preferredTransportProtocol)
    {
        bool result = cpc(self, onvifDeviceServiceUri, pszUserName, pszPassword, preferredStreamType, preferredTransportProtocol);
        return result;
    }

    /// <summary>
    /// bRunAsync picks cpd; otherwise cpc runs with the same arguments, and the chosen call's
    /// result is returned.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cpb(OnvifSiteConfigReceiver* self, std.cz* onvifDeviceServiceUri, [MarshalAs(UnmanagedType.U1)] bool bRunAsync, sbyte* pszUserName, sbyte* pszPassword, e_StreamType preferredStreamType, e_TransportProtocol preferredTransportProtocol)
    {
        bool result;
        if (bRunAsync)
        {
            result = cpd(self, onvifDeviceServiceUri, pszUserName, pszPassword, preferredStreamType, preferredTransportProtocol);
        }
        else
        {
            result = cpc(self, onvifDeviceServiceUri, pszUserName, pszPassword, preferredStreamType, preferredTransportProtocol);
        }
        return result;
    }

    /// <summary>
    /// Makes data the target of the GCHandle held by the rn at byte 4 of the rm; cpi reads it back
    /// through cpn. That rn must already have been set up by cpk, since cpm turns whatever value is
    /// stored there into a GCHandle.
    /// </summary>
    internal static unsafe void cph(rm* self, SiteConfigAsyncUpdater data)
    {
        cpm((rn*)((byte*)self + 4), data);
    }

    internal static unsafe SiteConfigAsyncUpdater cpi(rm* self)
    {
        return cpn((rn*)((byte*)self + 4));
    }

    /// <summary>
    /// Allocates a GCHandle with no target and stores its value in the first four bytes of self.
    /// cpm later sets the target and cpl frees the handle, so each cpk needs a matching cpl or the
    /// handle stays allocated.
    /// </summary>
    [SecuritySafeCritical, DebuggerStepThrough]
    internal static unsafe rn* cpk(rn* self)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Frees the handle whose value is stored in the first four bytes, then zeroes them so the
    /// freed value does not stay in place.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void cpl(rn* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        handle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the stored value and replaces its target with t. The handle
    /// itself is kept, so repeated calls only swap the target.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe rn* cpm(rn* self, SiteConfigAsyncUpdater t)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)intPtr;
        handle.Target = t;
        return self;
    }
}
