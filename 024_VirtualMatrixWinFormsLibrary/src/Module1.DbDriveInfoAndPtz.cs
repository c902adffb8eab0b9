/*
 * Support routines for two fixed-size record types, DbInfoBox (88 bytes per element, going by the
 * allocation size and the distance divisor) and DriveInfoBox (104 bytes), plus a few small
 * wrappers. For each record type there is a parallel set of helpers: allocate element storage,
 * copy a range element by element, destroy a range through an allocator, rotate a range in place,
 * and compare or measure iterators by the int they hold at offset 8. Many three-argument entry
 * points build a default iterator tag and pass it to a four-argument overload that does the work.
 * The rest forwards PTZ results, keyed by the int at offset 20 of a CgwPTZ, to per-operation
 * handlers. It also manages a device-map handle with move semantics and a request syncer built on
 * a Win32 event.
 */
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns its argument unchanged; okt and omh use it to pass the source element pointer on.
    /// </summary>
    internal static DbInfoBox* oks(DbInfoBox* _Arg)
    {
        DbInfoBox* result = _Arg;
        return result;
    }

    /// <summary>
    /// Reinterprets the std.sf allocator as std.sc and hands the destination and source on to omh,
    /// which in turn calls onj.
    /// </summary>
    internal static void okt(std.sf* _Al, DbInfoBox* _Ptr, DbInfoBox* _V0)
    {
        omh((std.sc*)_Al, _Ptr, oks(_V0));
    }

    /// <summary>
    /// Gets a default tag from omi and calls the four-argument overload, which copies [_First,
    /// _Last) to _Dest. Returns one past the last element written.
    /// </summary>
    internal static DbInfoBox* oku(DbInfoBox* _First, DbInfoBox* _Last, DbInfoBox* _Dest)
    {
        DbInfoBox* result = default;
        std._Nonscalar_ptr_iterator_tag tag = omi(_First, _Dest);
        result = oku(_First, _Last, _Dest, tag);
        return result;
    }

    /// <summary>
    /// Reports inequality as the negation of oml on the same pair.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool okx(std.sl* _Left, std.sl* _Right)
    {
        bool result = false;
        result = !oml(_Left, _Right);
        return result;
    }

    internal static std.rt* ola(std.rt* _Arg)
    {
        std.rt* result = _Arg;
        return result;
    }

    internal static DriveInfoBox* olb(DriveInfoBox* _Val)
    {
        DriveInfoBox* result = _Val;
        return result;
    }

    internal static DriveInfoBox* olc(DriveInfoBox* _Arg)
    {
        DriveInfoBox* result = _Arg;
        return result;
    }

    /// <summary>
    /// DriveInfoBox counterpart of okt: reinterprets the std.sl allocator as std.si and forwards
    /// through omn.
    /// </summary>
    internal static void old(std.sl* _Al, DriveInfoBox* _Ptr, DriveInfoBox* _V0)
    {
        omn((std.si*)_Al, _Ptr, olc(_V0));
    }

    /// <summary>
    /// DriveInfoBox counterpart of oku: the tag comes from omo and the copy loop is the
    /// four-argument ole.
    /// </summary>
    internal static DriveInfoBox* ole(DriveInfoBox* _First, DriveInfoBox* _Last, DriveInfoBox* _Dest)
    {
        DriveInfoBox* result = default;
        std._Nonscalar_ptr_iterator_tag tag = omo(_First, _Dest);
        result = ole(_First, _Last, _Dest, tag);
        return result;
    }

    /// <summary>
    /// Destroys each DbInfoBox in [_First, _Last) through the allocator, using the tagged overload
    /// olg.
    /// </summary>
    internal static void olg(DbInfoBox* _First, DbInfoBox* _Last, std.sf* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = omi(_First, _Last);
        olg(_First, _Last, _Al, tag);
    }

    internal static void olh(DriveInfoBox* _First, DriveInfoBox* _Last, std.sl* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = omo(_First, _Last);
        olh(_First, _Last, _Al, tag);
    }

    /// <summary>
    /// Reports inequality as the negation of omr on the same pair.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool oli(std.eo* _Left, std.eo* _Right)
    {
        bool result = false;
        result = !omr(_Left, _Right);
        return result;
    }

    /// <summary>
    /// Allocates raw storage for _Count DbInfoBox elements of 88 bytes each and does not construct
    /// them. A count of 0 returns null without calling sis.
    /// </summary>
    internal static DbInfoBox* oll(uint _Count, DbInfoBox* unused)
    {
        void* _Ptr = null;

        if (_Count != 0)
        {
            // 48806446 is the largest count whose product with 88 fits in a uint: 48806446 * 88 =
            // 4294967248, while one more would pass 2^32. Larger counts skip the allocation and
            // leave _Ptr null.
            if (48806446u >= _Count)
            {
                _Ptr = @new(_Count * 88u);
            }
            // Reached both when the count was too large and when @new returned null, so sis
            // handles both.
            if (_Ptr == null)
                sis();
        }

        DbInfoBox* result = (DbInfoBox*)_Ptr;
        return result;
    }

    /// <summary>
    /// DriveInfoBox version of oll at 104 bytes per element. 41297762 * 104 = 4294967248 is the
    /// last product under 2^32.
    /// </summary>
    internal static DriveInfoBox* olm(uint _Count, DriveInfoBox* unused)
    {
        void* _Ptr = null;

        if (_Count != 0)
        {
            if (41297762u >= _Count)
            {
                _Ptr = @new(_Count * 104u);
            }
            if (_Ptr == null)
                sis();
        }

        DriveInfoBox* result = (DriveInfoBox*)_Ptr;
        return result;
    }

    /// <summary>
    /// Calls oma on the pair first, then treats the iterators as equal when the ints at offset 8
    /// match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool olu(std.ru* _Left, std.ru* _Right)
    {
        bool result = default;
        oma(_Left, _Right);
        result = *(int*)((byte*)_Left + 8) == *(int*)((byte*)_Right + 8);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool olv(std.ru* _Left, std.ru* _Right)
    {
        bool result = false;
        result = !olu(_Left, _Right);
        return result;
    }

    /// <summary>
    /// Less-than on the offset-8 ints, compared as unsigned. A value with the top bit set therefore
    /// counts as greater than any non-negative value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool olw(std.ru* _Left, std.ru* _Right)
    {
        bool result = default;
        oma(_Left, _Right);
        result = (uint)*(int*)((byte*)_Left + 8) < (uint)*(int*)((byte*)_Right + 8);
        return result;
    }

    /// <summary>
    /// Same equality as olu for std.rx iterators, with omb called before the offset-8 comparison.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool olx(std.rx* _Left, std.rx* _Right)
    {
        bool result = default;
        omb(_Left, _Right);
        result = *(int*)((byte*)_Left + 8) == *(int*)((byte*)_Right + 8);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool oly(std.rx* _Left, std.rx* _Right)
    {
        bool result = false;
        result = !olx(_Left, _Right);
        return result;
    }

    /// <summary>
    /// Unsigned less-than for std.rx, mirroring olw.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool olz(std.rx* _Left, std.rx* _Right)
    {
        bool result = default;
        omb(_Left, _Right);
        result = (uint)*(int*)((byte*)_Left + 8) < (uint)*(int*)((byte*)_Right + 8);
        return result;
    }

    /// <summary>
    /// Forwards the allocator, destination and source to onj, passing the source through oks.
    /// </summary>
    internal static void omh(std.sc* _Al, DbInfoBox* _Ptr, DbInfoBox* _V0)
    {
        onj(_Al, _Ptr, oks(_V0));
    }

    internal static std._Nonscalar_ptr_iterator_tag omi(DbInfoBox* first, DbInfoBox* second)
    {
        std._Nonscalar_ptr_iterator_tag result = default;
        return result;
    }

    /// <summary>
    /// Copies element by element with omw until _First reaches _Last. An empty range writes nothing
    /// and returns _Dest unchanged.
    /// </summary>
    internal static DbInfoBox* oku(DbInfoBox* _First, DbInfoBox* _Last, DbInfoBox* _Dest, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            omw(_Dest, _First);
            _Dest++;
            _First++;
        }

        DbInfoBox* result = _Dest;
        return result;
    }

    /// <summary>
    /// Gets a tag from omi and lets onk copy the range into _Dest with the allocator, returning
    /// what onk returns.
    /// </summary>
    internal static DbInfoBox* omj(DbInfoBox* _First, DbInfoBox* _Last, DbInfoBox* _Dest, std.sf* _Al)
    {
        DbInfoBox* result = default;
        std._Nonscalar_ptr_iterator_tag tag = omi(_First, _Dest);
        result = onk(_First, _Last, _Dest, _Al, tag);
        return result;
    }

    internal static void omn(std.si* _Al, DriveInfoBox* _Ptr, DriveInfoBox* _V0)
    {
        onq(_Al, _Ptr, olc(_V0));
    }

    internal static std._Nonscalar_ptr_iterator_tag omo(DriveInfoBox* first, DriveInfoBox* second)
    {
        std._Nonscalar_ptr_iterator_tag result = default;
        return result;
    }

    /// <summary>
    /// Same loop as the DbInfoBox oku, with omx as the per-element copy.
    /// </summary>
    internal static DriveInfoBox* ole(DriveInfoBox* _First, DriveInfoBox* _Last, DriveInfoBox* _Dest, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            omx(_Dest, _First);
            _Dest++;
            _First++;
        }

        DriveInfoBox* result = _Dest;
        return result;
    }

    /// <summary>
    /// DriveInfoBox counterpart of omj, routed through onr.
    /// </summary>
    internal static DriveInfoBox* omp(DriveInfoBox* _First, DriveInfoBox* _Last, DriveInfoBox* _Dest, std.sl* _Al)
    {
        DriveInfoBox* result = default;
        std._Nonscalar_ptr_iterator_tag tag = omo(_First, _Dest);
        result = onr(_First, _Last, _Dest, _Al, tag);
        return result;
    }

    /// <summary>
    /// Returns true for any two std.el values, so callers always see them as equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool omq(std.el* first, std.el* second)
    {
        bool result = false;
        result = true;
        return result;
    }

    /// <summary>
    /// Calls ons on each element in turn. ons goes through oow and oqe, which runs ogd on the
    /// element without freeing its memory.
    /// </summary>
    internal static void olg(DbInfoBox* _First, DbInfoBox* _Last, std.sf* _Al, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            ons(_Al, _First);
            _First++;
        }
    }

    /// <summary>
    /// DriveInfoBox counterpart of olg, routed through ont, oox and oqf.
    /// </summary>
    internal static void olh(DriveInfoBox* _First, DriveInfoBox* _Last, std.sl* _Al, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            ont(_Al, _First);
            _First++;
        }
    }

    /// <summary>
    /// Gets a tag and passes a null value-type marker from onu, with the range, destination and
    /// allocator, to onv.
    /// </summary>
    internal static DbInfoBox* oms(DbInfoBox* _First, DbInfoBox* _Last, DbInfoBox* _Dest, std.sf* _Al)
    {
        DbInfoBox* result = default;
        std._Nonscalar_ptr_iterator_tag tag = omi(_First, _Dest);
        result = onv(_First, _Last, _Dest, _Al, onu(_First), tag);
        return result;
    }

    /// <summary>
    /// DriveInfoBox counterpart of oms, routed through onx with the marker from onw.
    /// </summary>
    internal static DriveInfoBox* omt(DriveInfoBox* _First, DriveInfoBox* _Last, DriveInfoBox* _Dest, std.sl* _Al)
    {
        DriveInfoBox* result = default;
        std._Nonscalar_ptr_iterator_tag tag = omo(_First, _Dest);
        result = onx(_First, _Last, _Dest, _Al, onw(_First), tag);
        return result;
    }

    /// <summary>
    /// Gets a tag and dispatches to the loop at 379, which copies each source element through ooy.
    /// </summary>
    internal static DbInfoBox* omu(DbInfoBox* _First, DbInfoBox* _Last, DbInfoBox* _Dest)
    {
        DbInfoBox* result = default;
        std._Nonscalar_ptr_iterator_tag tag = omi(_First, _Dest);
        result = omu(_First, _Last, _Dest, tag);
        return result;
    }

    internal static DriveInfoBox* omv(DriveInfoBox* _First, DriveInfoBox* _Last, DriveInfoBox* _Dest)
    {
        DriveInfoBox* result = default;
        std._Nonscalar_ptr_iterator_tag tag = omo(_First, _Dest);
        result = omv(_First, _Last, _Dest, tag);
        return result;
    }

    /// <summary>
    /// Copies one DbInfoBox field by field. It assigns three std.ct members with oiv and then the
    /// int at offset 84. Returns _Dest so calls can be chained.
    /// </summary>
    internal static DbInfoBox* omw(DbInfoBox* _Dest, DbInfoBox* _Src)
    {
        oiv((std.ct*)_Dest, (std.ct*)_Src);
        // The std.ct members sit 28 bytes apart, at offsets 0, 28 and 56.
        oiv((std.ct*)((byte*)_Dest + 28), (std.ct*)((byte*)_Src + 28));
        oiv((std.ct*)((byte*)_Dest + 56), (std.ct*)((byte*)_Src + 56));
        *(int*)((byte*)_Dest + 84) = *(int*)((byte*)_Src + 84);
        DbInfoBox* result = _Dest;
        return result;
    }

    /// <summary>
    /// Copies one DriveInfoBox: an int at offset 0, a long at offset 8, and three std.ct members at
    /// 16, 44 and 72 assigned with oiv.
    /// </summary>
    internal static DriveInfoBox* omx(DriveInfoBox* _Dest, DriveInfoBox* _Src)
    {
        *(int*)_Dest = *(int*)_Src;
        *(long*)((byte*)_Dest + 8) = *(long*)((byte*)_Src + 8);
        oiv((std.ct*)((byte*)_Dest + 16), (std.ct*)((byte*)_Src + 16));
        oiv((std.ct*)((byte*)_Dest + 44), (std.ct*)((byte*)_Src + 44));
        oiv((std.ct*)((byte*)_Dest + 72), (std.ct*)((byte*)_Src + 72));
        DriveInfoBox* result = _Dest;
        return result;
    }

    /// <summary>
    /// Moves the iterator by _Off through onc and returns the same iterator, so the caller's object
    /// is changed in place.
    /// </summary>
    internal static std.rv* ona(std.rv* iterator, int _Off)
    {
        onc((std.ru*)iterator, _Off);
        std.rv* result = iterator;
        return result;
    }

    /// <summary>
    /// std.ry counterpart of ona, moving through ond.
    /// </summary>
    internal static std.ry* onb(std.ry* iterator, int _Off)
    {
        ond((std.rx*)iterator, _Off);
        std.ry* result = iterator;
        return result;
    }

    /// <summary>
    /// Returns a default tag; the arguments are only there to pick the overload.
    /// </summary>
    internal static std._Nonscalar_ptr_iterator_tag one(std.ru* first, DbInfoBox** second)
    {
        std._Nonscalar_ptr_iterator_tag result = default;
        return result;
    }

    /// <summary>
    /// Returns true for any two std.sc values.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ong(std.sc* first, std.sc* second)
    {
        bool result = false;
        result = true;
        return result;
    }

    internal static std._Nonscalar_ptr_iterator_tag onl(std.rx* first, DriveInfoBox** second)
    {
        std._Nonscalar_ptr_iterator_tag result = default;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool onn(std.si* first, std.si* second)
    {
        bool result = false;
        result = true;
        return result;
    }

    /// <summary>
    /// Casts the allocator to std.sc and destroys one element through oow.
    /// </summary>
    internal static void ons(std.sf* _Al, DbInfoBox* _Ptr)
    {
        oow((std.sc*)_Al, _Ptr);
    }

    internal static void ont(std.sl* _Al, DriveInfoBox* _Ptr)
    {
        oox((std.si*)_Al, _Ptr);
    }

    /// <summary>
    /// Always returns null; oms and opj pass the result only as a type marker.
    /// </summary>
    internal static DbInfoBox* onu(DbInfoBox* first)
    {
        DbInfoBox* result = null;
        return result;
    }

    internal static DriveInfoBox* onw(DriveInfoBox* first)
    {
        DriveInfoBox* result = null;
        return result;
    }

    /// <summary>
    /// Copies each element with omw, reading the source through ooy, and returns the end of the
    /// written destination.
    /// </summary>
    internal static DbInfoBox* omu(DbInfoBox* _First, DbInfoBox* _Last, DbInfoBox* _Dest, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            omw(_Dest, ooy(_First));
            _Dest++;
            _First++;
        }

        DbInfoBox* result = _Dest;
        return result;
    }

    /// <summary>
    /// DriveInfoBox counterpart of omu, reading through ooz and copying with omx.
    /// </summary>
    internal static DriveInfoBox* omv(DriveInfoBox* _First, DriveInfoBox* _Last, DriveInfoBox* _Dest, std._Nonscalar_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            omx(_Dest, ooz(_First));
            _Dest++;
            _First++;
        }

        DriveInfoBox* result = _Dest;
        return result;
    }

    /// <summary>
    /// Forwards through opd and then oqi, passing the source pointer through opc.
    /// </summary>
    internal static void oog(std.sf* _Al, DbInfoBox* _Ptr, DbInfoBox* _V0)
    {
        opd((std.sc*)_Al, _Ptr, opc(_V0));
    }

    internal static void oom(std.sf* _Al, DbInfoBox* _Ptr, DbInfoBox* _V0)
    {
        opo((std.sc*)_Al, _Ptr, opn(_V0));
    }

    internal static void oop(std.sl* _Al, DriveInfoBox* _Ptr, DriveInfoBox* _V0)
    {
        ops((std.si*)_Al, _Ptr, opr(_V0));
    }

    internal static void oov(std.sl* _Al, DriveInfoBox* _Ptr, DriveInfoBox* _V0)
    {
        oqd((std.si*)_Al, _Ptr, oqc(_V0));
    }

    internal static void oow(std.sc* _Al, DbInfoBox* _Ptr)
    {
        oqe(_Al, _Ptr);
    }

    internal static void oox(std.si* _Al, DriveInfoBox* _Ptr)
    {
        oqf(_Al, _Ptr);
    }

    internal static DbInfoBox* ooy(DbInfoBox* _Arg)
    {
        DbInfoBox* result = _Arg;
        return result;
    }

    internal static DriveInfoBox* ooz(DriveInfoBox* _Arg)
    {
        DriveInfoBox* result = _Arg;
        return result;
    }

    internal static DbInfoBox* opc(DbInfoBox* _Arg)
    {
        DbInfoBox* result = _Arg;
        return result;
    }

    internal static void opd(std.sc* _Al, DbInfoBox* _Ptr, DbInfoBox* _V0)
    {
        oqi(_Al, _Ptr, opc(_V0));
    }

    internal static DbInfoBox* oph(DbInfoBox* _Src)
    {
        DbInfoBox* result = _Src;
        return result;
    }

    /// <summary>
    /// Passes the three positions to oqs, along with two null type markers from oqr and onu.
    /// </summary>
    internal static void opj(DbInfoBox* _First, DbInfoBox* _Mid, DbInfoBox* _Last, std.random_access_iterator_tag tag)
    {
        oqs(_First, _Mid, _Last, oqr(_First), onu(_First));
    }

    internal static DbInfoBox* opn(DbInfoBox* _Arg)
    {
        DbInfoBox* result = _Arg;
        return result;
    }

    internal static void opo(std.sc* _Al, DbInfoBox* _Ptr, DbInfoBox* _V0)
    {
        oqv(_Al, _Ptr, opn(_V0));
    }

    internal static DriveInfoBox* opr(DriveInfoBox* _Arg)
    {
        DriveInfoBox* result = _Arg;
        return result;
    }

    internal static void ops(std.si* _Al, DriveInfoBox* _Ptr, DriveInfoBox* _V0)
    {
        oqj(_Al, _Ptr, opr(_V0));
    }

    internal static DriveInfoBox* opw(DriveInfoBox* _Src)
    {
        DriveInfoBox* result = _Src;
        return result;
    }

    /// <summary>
    /// DriveInfoBox counterpart of opj, calling ore.
    /// </summary>
    internal static void opy(DriveInfoBox* _First, DriveInfoBox* _Mid, DriveInfoBox* _Last, std.random_access_iterator_tag tag)
    {
        ore(_First, _Mid, _Last, ord(_First), onw(_First));
    }

    internal static DriveInfoBox* oqc(DriveInfoBox* _Arg)
    {
        DriveInfoBox* result = _Arg;
        return result;
    }

    internal static void oqd(std.si* _Al, DriveInfoBox* _Ptr, DriveInfoBox* _V0)
    {
        orh(_Al, _Ptr, oqc(_V0));
    }

    /// <summary>
    /// Passes 0 as the byte flags, so oqg runs ogd but never calls delete. The element's storage
    /// stays with its owner.
    /// </summary>
    internal static void oqe(std.sc* _Al, DbInfoBox* _Ptr)
    {
        oqg(_Ptr, 0u);
    }

    internal static void oqf(std.si* _Al, DriveInfoBox* _Ptr)
    {
        oqh(_Ptr, 0u);
    }

    /// <summary>
    /// Runs ogd on the element, then frees the memory only when bit 0 of _Bytes is set. It returns
    /// the pointer either way.
    /// </summary>
    internal static void* oqg(DbInfoBox* _Ptr, uint _Bytes)
    {
        ogd(_Ptr);
        if ((_Bytes & 1u) != 0u)
            delete((void*)_Ptr);
        void* result = (void*)_Ptr;
        return result;
    }

    internal static void* oqh(DriveInfoBox* _Ptr, uint _Bytes)
    {
        ogg(_Ptr);
        if ((_Bytes & 1u) != 0u)
            delete((void*)_Ptr);
        void* result = (void*)_Ptr;
        return result;
    }

    internal static void oqk(std.ru* iterator, char* text, uint size)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool oql(std.rw* _Left, std.rw* _Right)
    {
        bool result = false;
        result = !orw(_Left, _Right);
        return result;
    }

    internal static void oqm(std.rw* iterator, char* text, uint size)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool oqn(std.rw* _Left, std.rw* _Right)
    {
        bool result = orx(_Left, _Right);
        return result;
    }

    internal static std._Nonscalar_ptr_iterator_tag oqp(std.rw* first, DbInfoBox** second)
    {
        std._Nonscalar_ptr_iterator_tag result = default;
        return result;
    }

    internal static int* oqr(DbInfoBox* first)
    {
        int* result = null;
        return result;
    }

    /// <summary>
    /// Rotates [_First, _Last) in place so that the element at _Mid ends up at _First. It splits
    /// the positions into gcd(length, shift) cycles that step by the shift length and wrap around
    /// _Last. It calls ory on each pair of positions that follow each other in a cycle.
    /// </summary>
    internal static void oqs(DbInfoBox* _First, DbInfoBox* _Mid, DbInfoBox* _Last, int* distanceTag, DbInfoBox* valueTag)
    {
        int _Cycle = 0;
        int _Mod_result = (int)(_Mid - _First);
        DbInfoBox* _Dest = default;
        DbInfoBox* _Val = default;
        DbInfoBox* _Step = default;
        // Euclid's algorithm: after the loop _Cycle holds gcd(_Last - _First, _Mid - _First). For
        // length 6 and shift 2 the steps are (6,2) then (2,0), so _Cycle is 2.
        _Cycle = (int)(_Last - _First);
        int divisor = _Mod_result;
        while (divisor != 0)
        {
            int remainder = _Cycle % divisor;
            _Cycle = divisor;
            divisor = remainder;
        }

        // When the shift is 0 or equals the length, the gcd equals the length and nothing is
        // moved. The same holds for an empty range.
        if (_Cycle < (int)(_Last - _First))
        {
            for (; 0 < _Cycle; _Cycle--)
            {
                // Each cycle starts at _First + _Cycle. With length 6 and shift 2, cycle 2 visits
                // positions 2, 4, 0 and cycle 1 visits 1, 3, 5.
                _Val = _First + _Cycle;
                _Dest = _Val;
                // A step landing exactly on _Last wraps to _First instead of leaving the range.
                _Step = _Val + _Mod_result == _Last ? _First : _Val + _Mod_result;
                while (true)
                {
                    ory(_Dest, _Step);
                    _Dest = _Step;
                    DbInfoBox* next;

                    // Advances by the shift, or wraps around the end when fewer than shift
                    // positions remain. At position 4 with length 6 and shift 2, this gives _First
                    // + (2 - 2) = position 0.
                    if (_Mod_result < (int)(_Last - _Step))
                        next = _Step + _Mod_result;
                    else
                        next = _First + (_Mod_result - (int)(_Last - _Step));

                    _Step = next;
                    // The cycle ends when the next step would come back to where it started. The
                    // last ory call of the cycle has already paired the final position.
                    if (_Step == _Val)
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves the pointer held at *_Where by _Off elements, a step of 88 bytes each.
    /// </summary>
    internal static void oqu(DbInfoBox** _Where, int _Off, std.random_access_iterator_tag tag)
    {
        *_Where += _Off;
    }

    internal static void oqw(std.rx* iterator, char* text, uint size)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool oqx(std.rz* _Left, std.rz* _Right)
    {
        bool result = false;
        result = !orz(_Left, _Right);
        return result;
    }

    internal static void oqy(std.rz* iterator, char* text, uint size)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool oqz(std.rz* _Left, std.rz* _Right)
    {
        bool result = osa(_Left, _Right);
        return result;
    }

    internal static std._Nonscalar_ptr_iterator_tag orb(std.rz* first, DriveInfoBox** second)
    {
        std._Nonscalar_ptr_iterator_tag result = default;
        return result;
    }

    internal static int* ord(DriveInfoBox* first)
    {
        int* result = null;
        return result;
    }

    /// <summary>
    /// Same cycle rotation as oqs for DriveInfoBox ranges, calling osb on each pair.
    /// </summary>
    internal static void ore(DriveInfoBox* _First, DriveInfoBox* _Mid, DriveInfoBox* _Last, int* distanceTag, DriveInfoBox* valueTag)
    {
        int _Cycle = 0;
        int _Mod_result = (int)(_Mid - _First);
        DriveInfoBox* _Dest = default;
        DriveInfoBox* _Val = default;
        DriveInfoBox* _Step = default;
        _Cycle = (int)(_Last - _First);
        int divisor = _Mod_result;
        while (divisor != 0)
        {
            int remainder = _Cycle % divisor;
            _Cycle = divisor;
            divisor = remainder;
        }

        if (_Cycle < (int)(_Last - _First))
        {
            for (; 0 < _Cycle; _Cycle--)
            {
                _Val = _First + _Cycle;
                _Dest = _Val;
                _Step = _Val + _Mod_result == _Last ? _First : _Val + _Mod_result;
                while (true)
                {
                    osb(_Dest, _Step);
                    _Dest = _Step;
                    DriveInfoBox* next;

                    if (_Mod_result < (int)(_Last - _Step))
                        next = _Step + _Mod_result;
                    else
                        next = _First + (_Mod_result - (int)(_Last - _Step));

                    _Step = next;
                    if (_Step == _Val)
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves the pointer held at *_Where by _Off DriveInfoBox elements, 104 bytes each.
    /// </summary>
    internal static void org(DriveInfoBox** _Where, int _Off, std.random_access_iterator_tag tag)
    {
        *_Where += _Off;
    }

    /// <summary>
    /// Distance between two iterators in elements, worked out by orq.
    /// </summary>
    internal static int ori(std.rv* iterator, std.ru* _Right)
    {
        int result = orq((std.ru*)iterator, _Right);
        return result;
    }

    /// <summary>
    /// Dereferences the iterator through orr, which calls ooa, and returns the element pointer.
    /// </summary>
    internal static DbInfoBox* ork(std.rw* iterator)
    {
        DbInfoBox* result = ooy(orr((std.rv*)iterator));
        return result;
    }

    /// <summary>
    /// Advances the iterator in place through ors and oob, and returns it.
    /// </summary>
    internal static std.rw* orl(std.rw* iterator)
    {
        ors((std.rv*)iterator);
        std.rw* result = iterator;
        return result;
    }

    internal static int orm(std.ry* iterator, std.rx* _Right)
    {
        int result = ort((std.rx*)iterator, _Right);
        return result;
    }

    internal static DriveInfoBox* oro(std.rz* iterator)
    {
        DriveInfoBox* result = ooz(oru((std.ry*)iterator));
        return result;
    }

    internal static std.rz* orp(std.rz* iterator)
    {
        orv((std.ry*)iterator);
        std.rz* result = iterator;
        return result;
    }

    /// <summary>
    /// Calls oma, then divides the difference of the offset-8 ints by the 88-byte element size. For
    /// example, 1232 and 1056 give 176 / 88 = 2. The result is negative when _Right is ahead.
    /// </summary>
    internal static int orq(std.ru* iterator, std.ru* _Right)
    {
        oma(iterator, _Right);
        int result = (*(int*)((byte*)iterator + 8) - *(int*)((byte*)_Right + 8)) / 88;
        return result;
    }

    internal static DbInfoBox* orr(std.rv* iterator)
    {
        DbInfoBox* result = ooa((std.ru*)iterator);
        return result;
    }

    internal static std.rv* ors(std.rv* iterator)
    {
        oob((std.ru*)iterator);
        std.rv* result = iterator;
        return result;
    }

    /// <summary>
    /// Same as orq for DriveInfoBox: after omb, a byte difference of 208 gives 208 / 104 = 2
    /// elements.
    /// </summary>
    internal static int ort(std.rx* iterator, std.rx* _Right)
    {
        omb(iterator, _Right);
        int result = (*(int*)((byte*)iterator + 8) - *(int*)((byte*)_Right + 8)) / 104;
        return result;
    }

    internal static DriveInfoBox* oru(std.ry* iterator)
    {
        DriveInfoBox* result = ooc((std.rx*)iterator);
        return result;
    }

    internal static std.ry* orv(std.ry* iterator)
    {
        ood((std.rx*)iterator);
        std.ry* result = iterator;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool orw(std.rw* _Left, std.rw* _Right)
    {
        bool result = osc(_Left, _Right);
        return result;
    }

    internal static void ory(DbInfoBox* _Left, DbInfoBox* _Right)
    {
        osd(_Left, _Right);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool orz(std.rz* _Left, std.rz* _Right)
    {
        bool result = ose(_Left, _Right);
        return result;
    }

    internal static void osb(DriveInfoBox* _Left, DriveInfoBox* _Right)
    {
        osf(_Left, _Right);
    }

    internal static DbInfoBox* osg(DbInfoBox* _Arg)
    {
        DbInfoBox* result = _Arg;
        return result;
    }

    internal static DriveInfoBox* osh(DriveInfoBox* _Arg)
    {
        DriveInfoBox* result = _Arg;
        return result;
    }

    /// <summary>
    /// Treats the CgwPTZ pointer as a CqGateway and creates the PTZ object through ovr with the
    /// link and device address.
    /// </summary>
    internal static s_QS_Ptz* osk(CgwPTZ* ptz, s_QS_LinkToConductor* hLinkToConductorHandle, s_QS_DeviceAddress* pDevAddr)
    {
        s_QS_Ptz* result = ovr((CqGateway*)ptz, hLinkToConductorHandle, pDevAddr);
        return result;
    }

    /// <summary>
    /// Opens the PTZ dialog through ovt, again treating the CgwPTZ as a CqGateway.
    /// </summary>
    internal static s_QS_PtzDialog* osm(CgwPTZ* ptz, s_QS_PtzDialogSettings* hPtzDialogSettings, void* hParent, s_QS_WinRect* pDialogPosRect)
    {
        s_QS_PtzDialog* result = ovt((CqGateway*)ptz, hPtzDialogSettings, hParent, pDialogPosRect);
        return result;
    }

    /// <summary>
    /// Each of these forwarders converts the e_QS_RESULT with ConvertToCqResult and passes it, with
    /// the int stored at offset 20 of the CgwPTZ, to a handler for one operation.
    /// </summary>
    internal static void osu(CgwPTZ* ptz, e_QS_RESULT result)
    {
        otl(*(int*)((byte*)ptz + 20), ConvertToCqResult(result));
    }

    internal static void osv(CgwPTZ* ptz, e_QS_RESULT result)
    {
        otm(*(int*)((byte*)ptz + 20), ConvertToCqResult(result));
    }

    internal static void osw(CgwPTZ* ptz, e_QS_RESULT result)
    {
        otn(*(int*)((byte*)ptz + 20), ConvertToCqResult(result));
    }

    internal static void osx(CgwPTZ* ptz, e_QS_RESULT result)
    {
        ots(*(int*)((byte*)ptz + 20), ConvertToCqResult(result));
    }

    internal static void osy(CgwPTZ* ptz, e_QS_RESULT result)
    {
        otv(*(int*)((byte*)ptz + 20), ConvertToCqResult(result));
    }

    internal static void osz(CgwPTZ* ptz, e_QS_RESULT result)
    {
        oty(*(int*)((byte*)ptz + 20), ConvertToCqResult(result));
    }

    internal static void ota(CgwPTZ* ptz, e_QS_RESULT result)
    {
        oub(*(int*)((byte*)ptz + 20), ConvertToCqResult(result));
    }

    internal static void otb(CgwPTZ* ptz, e_QS_RESULT result)
    {
        oue(*(int*)((byte*)ptz + 20), ConvertToCqResult(result));
    }

    internal static void otc(CgwPTZ* ptz, e_QS_RESULT result)
    {
        oui(*(int*)((byte*)ptz + 20), ConvertToCqResult(result));
    }

    /// <summary>
    /// Same forwarding as osu, but it also passes the extra PTZ information record on to oum.
    /// </summary>
    internal static void otd(CgwPTZ* ptz, e_QS_RESULT result, s_QS_MoreInfoGetPtzInformation* pMoreInfoGetPtzInformation)
    {
        oum(*(int*)((byte*)ptz + 20), ConvertToCqResult(result), pMoreInfoGetPtzInformation);
    }

    internal static void SetLogging([MarshalAs(UnmanagedType.U1)] bool bLogging)
    {
    }

    /// <summary>
    /// Starts the box empty; the handle slot at offset 0 uses 0 to mean no map.
    /// </summary>
    internal static DeviceMapBox* pfq(DeviceMapBox* box)
    {
        *(int*)box = 0;
        return box;
    }

    /// <summary>
    /// Stores the handle that CopyDeviceMap returns for pDeviceMap, so the box owns a copy rather
    /// than the caller's map.
    /// </summary>
    internal static DeviceMapBox* pfq(DeviceMapBox* box, s_QS_DeviceMap* pDeviceMap)
    {
        *(int*)box = CopyDeviceMap(pDeviceMap);
        return box;
    }

    /// <summary>
    /// Moves the handle from dmb into box and zeroes dmb. pfr on dmb then does nothing, so the same
    /// map is not freed twice.
    /// </summary>
    internal static DeviceMapBox* pfq(DeviceMapBox* box, DeviceMapBox* dmb)
    {
        *(int*)box = *(int*)dmb;
        *(int*)dmb = 0;
        return box;
    }

    /// <summary>
    /// Frees the device map only when a handle is held; an empty or moved-from box is skipped.
    /// </summary>
    internal static void pfr(DeviceMapBox* box)
    {
        if (*(int*)box != 0)
            FreeDeviceMap(*(int*)box);
    }

    /// <summary>
    /// Sets the pending request number at offset 0 to 0 and stores an event handle at offset 4.
    /// CreateEventA(0, 0, 0, 0) makes an unnamed auto-reset event that starts unsignaled. A zero
    /// handle means creation failed.
    /// </summary>
    internal static RequestSyncer* pft(RequestSyncer* syncer)
    {
        *(int*)syncer = 0;
        *(int*)((byte*)syncer + 4) = 0;
        *(int*)((byte*)syncer + 4) = CreateEventA(0, 0, 0, 0);
        return syncer;
    }

    /// <summary>
    /// Closes the event only if creation succeeded.
    /// </summary>
    internal static void pfu(RequestSyncer* syncer)
    {
        if (*(int*)((byte*)syncer + 4) != 0)
            CloseHandle(*(int*)((byte*)syncer + 4));
    }

    /// <summary>
    /// Signals the event only when the stored request number is nonzero and matches requestNumber.
    /// Replies for other requests, or any reply while none is pending (stored 0), are ignored.
    /// </summary>
    internal static void pfw(RequestSyncer* syncer, uint requestNumber)
    {
        if (*(int*)syncer != 0 && (int)requestNumber == *(int*)syncer)
        {
            SetEvent(*(int*)((byte*)syncer + 4));
        }
    }

    /// <summary>
    /// Assigns the string at _Ptr to target through lyy and returns what lyy returns.
    /// </summary>
    internal static std.ct* oiv(std.ct* target, sbyte* _Ptr)
    {
        std.ct* result = lyy(target, _Ptr);
        return result;
    }

    /// <summary>
    /// Reads the 32-bit value at offset 764 of the site and returns it as the assistant link
    /// pointer.
    /// </summary>
    internal static s_QS_LinkToAssistant* pgf(CqSite* site)
    {
        s_QS_LinkToAssistant* result = (s_QS_LinkToAssistant*)*(int*)((byte*)site + 764);
        return result;
    }
}
