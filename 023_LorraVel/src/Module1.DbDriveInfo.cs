/*
 * Low-level storage helpers for two contiguous arrays of fixed-size records: DbInfoBox, stepped at
 * 88 bytes, and DriveInfoBox, stepped at 104 bytes. Nearly every DbInfoBox routine has a
 * DriveInfoBox twin that differs only in element size and the helpers it calls. The helpers cover
 * growth sizing, capacity-checked allocation through @new, release through delete, copying and
 * destroying ranges, rotating a range in place, and comparing or subtracting positions held as an
 * int at offset 8 of a position object. Many methods only cast their argument to a related pointer
 * type and forward it, so tracing a call usually means following two or three of these hops.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using std;

internal partial class Module1
{
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void delete(void* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void tiz();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void* QSSYS_RawAllocBasic(uint p0, sbyte* p1);

    /// <summary>
    /// Picks the new element count for growth. It starts from rux(e) and grows it by half unless
    /// rwg(e) minus half of rux(e) falls below rux(e), in which case the candidate becomes 0. The
    /// result is then raised to at least _Count. Example: rux=10 and a large rwg gives 15, and
    /// _Count=20 then returns 20. With rwg=12, 12-5=7 is below 10, so the candidate is 0 and _Count
    /// is returned.
    /// </summary>
    internal static unsafe uint rwh(abe* e, uint _Count)
    {
        uint _Num = rux(e);
        uint _Ret;
        if (rwg(e) - _Num / 2u < _Num)
        {
            _Ret = 0u;
        }
        else
        {
            _Ret = _Num + _Num / 2u;
        }
        _Num = _Ret;
        if (_Num < _Count)
        {
            _Num = _Count;
        }
        uint Mod = _Num;
        return Mod;
    }

    /// <summary>
    /// Frees the whole element buffer with delete. The element count is not used.
    /// </summary>
    internal static unsafe void rwk(abt* e, DriveInfoBox* _Ptr, uint __unnamed001) => delete((void*)_Ptr);

    /// <summary>
    /// rvj only returns its first argument, so both overloads leave e unchanged and return it.
    /// </summary>
    internal static unsafe abw* rwn(abw* e)
    {
        rvj((abt*)e);
        return e;
    }

    internal static unsafe abw* rwn(abw* e, abt* _Right)
    {
        rvj((abt*)e, _Right);
        return e;
    }

    /// <summary>
    /// Allocates room for _Count DriveInfoBox records through ryj. The object e itself is not
    /// consulted.
    /// </summary>
    internal static unsafe DriveInfoBox* rwo(abw* e, uint _Count)
    {
        DriveInfoBox* _Val = rww((abt*)e, _Count);
        return _Val;
    }

    /// <summary>
    /// rwv reduces to rvj, which does nothing, so this hands back e unchanged.
    /// </summary>
    internal static unsafe abt* rwp(abt* e, abt* _Al)
    {
        rwv(_Al, e);
        abt* Mod = e;
        return Mod;
    }

    internal static unsafe abg* rtu(abg* e, DbInfoBox* _Parg, _Container_base12* _Pvector)
    {
        rtt((abf*)e, _Parg, _Pvector);
        return e;
    }

    internal static unsafe abj* rty(abj* e, DriveInfoBox* _Parg, _Container_base12* _Pvector)
    {
        rtx((abi*)e, _Parg, _Pvector);
        return e;
    }

    internal static unsafe abl* rua(abl* e)
    {
        mkf((_Iterator_base12*)e);
        return e;
    }

    internal static unsafe abm* rub(abm* e)
    {
        mkf((_Iterator_base12*)e);
        return e;
    }

    /// <summary>
    /// Forwards to the four-argument mnp overload with a zero offset and lnw as the last argument.
    /// </summary>
    internal static unsafe ec* mnp(ec* e, ec* _Right)
    {
        ec* Mod = mnp(e, _Right, 0u, lnw);
        return Mod;
    }

    /// <summary>
    /// Intentionally empty: no work is done for these arguments.
    /// </summary>
    internal static unsafe void rwr(fp* e, fq* A_0)
    {
    }

    /// <summary>
    /// rup returns its first argument without side effects, so this returns _Other unchanged.
    /// </summary>
    internal static unsafe abn* rws(abn* e, abn* _Other)
    {
        rup(_Other, e);
        abn* Mod = _Other;
        return Mod;
    }

    [SpecialName]
    internal static unsafe abn* rup(abn* e, abn* A_0)
    {
        return e;
    }

    /// <summary>
    /// Allocates _Count DbInfoBox records through ryi. The object e is ignored.
    /// </summary>
    internal static unsafe DbInfoBox* rwt(abn* e, uint _Count)
    {
        DbInfoBox* _Val = ryi(_Count, null);
        return _Val;
    }

    /// <summary>
    /// Reports the largest DbInfoBox count. The chain rwu to rwy to rxa ends in the same constant
    /// that ryi checks before allocating.
    /// </summary>
    internal static unsafe uint rwu(abq* e)
    {
        uint _Val = rwy((abn*)e);
        return _Val;
    }

    internal static unsafe abt* rwv(abt* e, abt* _Other)
    {
        rvj(_Other, e);
        abt* Mod = _Other;
        return Mod;
    }

    [SpecialName]
    internal static unsafe abt* rvj(abt* e, abt* A_0)
    {
        return e;
    }

    /// <summary>
    /// DriveInfoBox counterpart of rwt. The requested count is passed straight to ryj.
    /// </summary>
    internal static unsafe DriveInfoBox* rww(abt* e, uint _Count)
    {
        DriveInfoBox* _Val = ryj(_Count, null);
        return _Val;
    }

    /// <summary>
    /// Reports the largest DriveInfoBox count through rwz and rxb. It is the same constant that ryj
    /// enforces.
    /// </summary>
    internal static unsafe uint rwx(abw* e)
    {
        uint _Val = rwz((abt*)e);
        return _Val;
    }

    internal static unsafe uint rwy(abn* _Al)
    {
        uint _Val = rxa(_Al);
        return _Val;
    }

    internal static unsafe uint rwz(abt* _Al)
    {
        uint _Val = rxb(_Al);
        return _Val;
    }

    /// <summary>
    /// Equals the DbInfoBox limit tested in ryi. 48806446 * 88 = 4294967248, so the byte count
    /// stays inside the uint range.
    /// </summary>
    internal static unsafe uint rxa(abn* e) => 48806446u;

    /// <summary>
    /// Equals the DriveInfoBox limit tested in ryj. 41297762 * 104 = 4294967248, which also fits in
    /// a uint.
    /// </summary>
    internal static unsafe uint rxb(abt* e) => 41297762u;

    /// <summary>
    /// Allocates Count 28-byte items behind a 4-byte header and returns a pointer to the first
    /// item, not to the block start. Example: Count=3 requests 4+84=88 bytes, with items at offsets
    /// 4, 32 and 60.
    /// </summary>
    internal static unsafe s_QS_Action* rxh(uint Count, sbyte* Desc)
    {
        sbyte* Base = (sbyte*)QSSYS_RawAllocBasic(4u + Count * 28u, Desc);
        sbyte* Items = (sbyte*)((nint)Base + 4);
        // Each item slot is handed to @new with its 28-byte size and address, in index order.
        for (uint i = 0u; i < Count; i++)
        {
            @new(28u, (void*)((nint)Items + (int)(i * 28u)));
        }
        *(int*)Base = (int)Count;
        // The item count is written into the header only after every slot has been processed. Code
        // reading the count back must step 4 bytes back from the returned pointer.
        return (s_QS_Action*)Items;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool rxk(abq* _Left, abq* _Right)
    {
        // Inequality is defined as the negation of rzc, so the two always agree.
        bool Mod = !rzc(_Left, _Right);
        return Mod;
    }

    /// <summary>
    /// Returns its argument unchanged. The same holds for rxo, rxp, rxx, rxy, rxz, sby, sbz, scc,
    /// sch, scn, scr, scw and sdc below.
    /// </summary>
    internal static unsafe abd* rxn(abd* _Arg)
    {
        abd* Mod = _Arg;
        return Mod;
    }

    internal static unsafe DbInfoBox* rxo(DbInfoBox* _Val)
    {
        DbInfoBox* Mod = _Val;
        return Mod;
    }

    internal static unsafe DbInfoBox* rxp(DbInfoBox* _Arg)
    {
        DbInfoBox* Mod = _Arg;
        return Mod;
    }

    /// <summary>
    /// Casts the container to abn and forwards to rze, passing the value pointer through the
    /// identity helper rxp.
    /// </summary>
    internal static unsafe void rxq(abq* e, DbInfoBox* _Ptr, DbInfoBox* _V0) => rze((abn*)e, _Ptr, rxp(_V0));

    /// <summary>
    /// Adds the iterator tag from rzf and dispatches to the four-argument copy loop.
    /// </summary>
    internal static unsafe DbInfoBox* rxr(DbInfoBox* _First, DbInfoBox* _Last, DbInfoBox* _Dest)
    {
        DbInfoBox* _Val = rxr(_First, _Last, _Dest, rzf(_First, _Dest));
        return _Val;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool rxu(abw* _Left, abw* _Right)
    {
        bool Mod = !rzi(_Left, _Right);
        return Mod;
    }

    internal static unsafe abe* rxx(abe* _Arg)
    {
        abe* Mod = _Arg;
        return Mod;
    }

    internal static unsafe DriveInfoBox* rxy(DriveInfoBox* _Val)
    {
        DriveInfoBox* Mod = _Val;
        return Mod;
    }

    internal static unsafe DriveInfoBox* rxz(DriveInfoBox* _Arg)
    {
        DriveInfoBox* Mod = _Arg;
        return Mod;
    }

    internal static unsafe void rya(abw* e, DriveInfoBox* _Ptr, DriveInfoBox* _V0) => rzk((abt*)e, _Ptr, rxz(_V0));

    internal static unsafe DriveInfoBox* ryb(DriveInfoBox* _First, DriveInfoBox* _Last, DriveInfoBox* _Dest)
    {
        DriveInfoBox* _Val = ryb(_First, _Last, _Dest, rzl(_First, _Dest));
        return _Val;
    }

    /// <summary>
    /// Destroys each DbInfoBox in [_First, _Last) without freeing the memory, using the tagged
    /// overload of ryd.
    /// </summary>
    internal static unsafe void ryd(DbInfoBox* _First, DbInfoBox* _Last, abq* _Al) => ryd(_First, _Last, _Al, rzf(_First, _Last));

    internal static unsafe void rye(DriveInfoBox* _First, DriveInfoBox* _Last, abw* _Al) => rye(_First, _Last, _Al, rzl(_First, _Last));

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ryf(fq* _Left, fq* _Right)
    {
        bool Mod = !rzo(_Left, _Right);
        return Mod;
    }

    internal static unsafe DbInfoBox* ryi(uint _Count, DbInfoBox* __unnamed001)
    {
        void* _Ptr = null;
        if (_Count != 0u)
        {
            // Testing the count before multiplying keeps _Count * 88 from wrapping past the uint
            // range.
            if (48806446u >= _Count)
            {
                _Ptr = @new(_Count * 88u);
            }
            // tiz() is reached both on an oversized count and on a failed @new. If tiz returns,
            // the caller receives null.
            if (_Ptr == null)
            {
                tiz();
            }
        }
        return (DbInfoBox*)_Ptr;
    }

    /// <summary>
    /// Same allocation rules as ryi, using 104-byte elements and the 41297762 limit. A zero count
    /// gives null without allocating.
    /// </summary>
    internal static unsafe DriveInfoBox* ryj(uint _Count, DriveInfoBox* __unnamed001)
    {
        void* _Ptr = null;
        if (_Count != 0u)
        {
            if (41297762u >= _Count)
            {
                _Ptr = @new(_Count * 104u);
            }
            if (_Ptr == null)
            {
                tiz();
            }
        }
        return (DriveInfoBox*)_Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ryr(abf* e, abf* _Right)
    {
        ryx(e, _Right);
        bool Mod = *(int*)((nint)e + 8L) == *(int*)((nint)_Right + 8L);
        return Mod;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool rys(abf* e, abf* _Right)
    {
        bool Mod = !ryr(e, _Right);
        return Mod;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ryt(abf* e, abf* _Right)
    {
        ryx(e, _Right);
        bool Mod = (uint)*(int*)((nint)e + 8L) < (uint)*(int*)((nint)_Right + 8L);
        return Mod;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ryu(abi* e, abi* _Right)
    {
        ryy(e, _Right);
        bool Mod = *(int*)((nint)e + 8L) == *(int*)((nint)_Right + 8L);
        return Mod;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ryv(abi* e, abi* _Right)
    {
        bool Mod = !ryu(e, _Right);
        return Mod;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ryw(abi* e, abi* _Right)
    {
        ryy(e, _Right);
        bool Mod = (uint)*(int*)((nint)e + 8L) < (uint)*(int*)((nint)_Right + 8L);
        return Mod;
    }

    internal static unsafe void rze(abn* _Al, DbInfoBox* _Ptr, DbInfoBox* _V0) => sag(_Al, _Ptr, rxp(_V0));

    /// <summary>
    /// The returned tag carries no data. It only selects the tagged overloads of rxr, ryd, rzr and
    /// similar methods.
    /// </summary>
    internal static unsafe _Nonscalar_ptr_iterator_tag rzf(DbInfoBox* __unnamed000, DbInfoBox* __unnamed001) => new _Nonscalar_ptr_iterator_tag();

    /// <summary>
    /// Copies each record of [_First, _Last) onto _Dest with rzt, moving both pointers by 88 bytes.
    /// It returns the end of the written range. Equal _First and _Last copy nothing and return
    /// _Dest.
    /// </summary>
    internal static unsafe DbInfoBox* rxr(DbInfoBox* _First, DbInfoBox* _Last, DbInfoBox* _Dest, _Nonscalar_ptr_iterator_tag __unnamed003)
    {
        while (_First != _Last)
        {
            rzt(_Dest, _First);
            _Dest = (DbInfoBox*)((nint)_Dest + 88L);
            _First = (DbInfoBox*)((nint)_First + 88L);
        }
        return _Dest;
    }

    internal static unsafe DbInfoBox* rzg(DbInfoBox* _First, DbInfoBox* _Last, DbInfoBox* _Dest, abq* _Al) => sah(_First, _Last, _Dest, _Al, rzf(_First, _Dest));

    internal static unsafe void rzk(abt* _Al, DriveInfoBox* _Ptr, DriveInfoBox* _V0) => san(_Al, _Ptr, rxz(_V0));

    internal static unsafe _Nonscalar_ptr_iterator_tag rzl(DriveInfoBox* __unnamed000, DriveInfoBox* __unnamed001) => new _Nonscalar_ptr_iterator_tag();

    /// <summary>
    /// DriveInfoBox copy loop. Each record is assigned with rzu, and both pointers advance by 104
    /// bytes.
    /// </summary>
    internal static unsafe DriveInfoBox* ryb(DriveInfoBox* _First, DriveInfoBox* _Last, DriveInfoBox* _Dest, _Nonscalar_ptr_iterator_tag __unnamed003)
    {
        while (_First != _Last)
        {
            rzu(_Dest, _First);
            _Dest = (DriveInfoBox*)((nint)_Dest + 104L);
            _First = (DriveInfoBox*)((nint)_First + 104L);
        }
        return _Dest;
    }

    internal static unsafe DriveInfoBox* rzm(DriveInfoBox* _First, DriveInfoBox* _Last, DriveInfoBox* _Dest, abw* _Al) => sao(_First, _Last, _Dest, _Al, rzl(_First, _Dest));

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool rzn(fn* __unnamed000, fn* __unnamed001)
    {
        bool Mod = true;
        return Mod;
    }

    /// <summary>
    /// Walks [_First, _Last) in 88-byte steps and hands each record to sap. That chain reaches sdg
    /// with flags 0, so each element is cleaned up with rta but never freed.
    /// </summary>
    internal static unsafe void ryd(DbInfoBox* _First, DbInfoBox* _Last, abq* _Al, _Nonscalar_ptr_iterator_tag __unnamed003)
    {
        while (_First != _Last)
        {
            sap(_Al, _First);
            _First = (DbInfoBox*)((nint)_First + 88L);
        }
    }

    /// <summary>
    /// Same walk over 104-byte DriveInfoBox records. Through saq, each one reaches sdh with flags
    /// 0.
    /// </summary>
    internal static unsafe void rye(DriveInfoBox* _First, DriveInfoBox* _Last, abw* _Al, _Nonscalar_ptr_iterator_tag __unnamed003)
    {
        while (_First != _Last)
        {
            saq(_Al, _First);
            _First = (DriveInfoBox*)((nint)_First + 104L);
        }
    }

    /// <summary>
    /// sar supplies a null pointer that, together with the rzf tag, only steers overload choice in
    /// sas.
    /// </summary>
    internal static unsafe DbInfoBox* rzp(DbInfoBox* _First, DbInfoBox* _Last, DbInfoBox* _Dest, abq* _Al) => sas(_First, _Last, _Dest, _Al, sar(_First), rzf(_First, _Dest));

    internal static unsafe DriveInfoBox* rzq(DriveInfoBox* _First, DriveInfoBox* _Last, DriveInfoBox* _Dest, abw* _Al) => sau(_First, _Last, _Dest, _Al, sat(_First), rzl(_First, _Dest));

    internal static unsafe DbInfoBox* rzr(DbInfoBox* _First, DbInfoBox* _Last, DbInfoBox* _Dest)
    {
        DbInfoBox* _Val = rzr(_First, _Last, _Dest, rzf(_First, _Dest));
        return _Val;
    }

    internal static unsafe DriveInfoBox* rzs(DriveInfoBox* _First, DriveInfoBox* _Last, DriveInfoBox* _Dest)
    {
        DriveInfoBox* _Val = rzs(_First, _Last, _Dest, rzl(_First, _Dest));
        return _Val;
    }

    /// <summary>
    /// Assigns one DbInfoBox field by field: three 28-byte ec members at offsets 0, 28 and 56 go
    /// through rvs, then the int at 84 is copied directly. It returns the destination.
    /// </summary>
    internal static unsafe DbInfoBox* rzt(DbInfoBox* e, DbInfoBox* A_0)
    {
        rvs((ec*)e, (ec*)A_0);
        rvs((ec*)((nint)e + 28L), (ec*)((nint)A_0 + 28L));
        rvs((ec*)((nint)e + 56L), (ec*)((nint)A_0 + 56L));
        *(int*)((nint)e + 84L) = *(int*)((nint)A_0 + 84L);
        DbInfoBox* Mod = e;
        return Mod;
    }

    /// <summary>
    /// Assigns one DriveInfoBox: the int at 0 and long at 8 are copied directly, and the three ec
    /// members at 16, 44 and 72 go through rvs.
    /// </summary>
    internal static unsafe DriveInfoBox* rzu(DriveInfoBox* e, DriveInfoBox* A_0)
    {
        *(int*)e = *(int*)A_0;
        *(long*)((nint)e + 8L) = *(long*)((nint)A_0 + 8L);
        rvs((ec*)((nint)e + 16L), (ec*)((nint)A_0 + 16L));
        rvs((ec*)((nint)e + 44L), (ec*)((nint)A_0 + 44L));
        rvs((ec*)((nint)e + 72L), (ec*)((nint)A_0 + 72L));
        DriveInfoBox* Mod = e;
        return Mod;
    }

    /// <summary>
    /// Moves a DbInfoBox position by _Off elements through rzz and returns the same object so calls
    /// can be chained.
    /// </summary>
    internal static unsafe abg* rzx(abg* e, int _Off)
    {
        rzz((abf*)e, _Off);
        abg* Mod = e;
        return Mod;
    }

    internal static unsafe abj* rzy(abj* e, int _Off)
    {
        saa((abi*)e, _Off);
        abj* Mod = e;
        return Mod;
    }

    internal static unsafe _Nonscalar_ptr_iterator_tag sab(abf* __unnamed000, DbInfoBox** __unnamed001) => new _Nonscalar_ptr_iterator_tag();

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool sad(abn* __unnamed000, abn* __unnamed001)
    {
        bool Mod = true;
        return Mod;
    }

    internal static unsafe _Nonscalar_ptr_iterator_tag sai(abi* __unnamed000, DriveInfoBox** __unnamed001) => new _Nonscalar_ptr_iterator_tag();

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool sak(abt* __unnamed000, abt* __unnamed001)
    {
        bool Mod = true;
        return Mod;
    }

    internal static unsafe void sap(abq* e, DbInfoBox* _Ptr) => sbw((abn*)e, _Ptr);

    internal static unsafe void saq(abw* e, DriveInfoBox* _Ptr) => sbx((abt*)e, _Ptr);

    /// <summary>
    /// Always yields a null pointer. Only its type matters to the callers, sas and sds.
    /// </summary>
    internal static unsafe DbInfoBox* sar(DbInfoBox* __unnamed000)
    {
        DbInfoBox* Mod = default;
        return Mod;
    }

    internal static unsafe DriveInfoBox* sat(DriveInfoBox* __unnamed000)
    {
        DriveInfoBox* Mod = default;
        return Mod;
    }

    /// <summary>
    /// Same copy loop as rxr. The only difference is that each source passes through sby, which
    /// leaves it unchanged.
    /// </summary>
    internal static unsafe DbInfoBox* rzr(DbInfoBox* _First, DbInfoBox* _Last, DbInfoBox* _Dest, _Nonscalar_ptr_iterator_tag __unnamed003)
    {
        while (_First != _Last)
        {
            rzt(_Dest, sby(_First));
            _Dest = (DbInfoBox*)((nint)_Dest + 88L);
            _First = (DbInfoBox*)((nint)_First + 88L);
        }
        return _Dest;
    }

    internal static unsafe DriveInfoBox* rzs(DriveInfoBox* _First, DriveInfoBox* _Last, DriveInfoBox* _Dest, _Nonscalar_ptr_iterator_tag __unnamed003)
    {
        while (_First != _Last)
        {
            rzu(_Dest, sbz(_First));
            _Dest = (DriveInfoBox*)((nint)_Dest + 104L);
            _First = (DriveInfoBox*)((nint)_First + 104L);
        }
        return _Dest;
    }

    /// <summary>
    /// Converts from fn by passing both objects to mns, then returns e.
    /// </summary>
    internal static unsafe fq* moc(fq* e, fn* _Right)
    {
        mns((fn*)e, _Right);
        return e;
    }

    /// <summary>
    /// sbd calls mns(e, _Al) and discards the result, so this always returns e.
    /// </summary>
    internal static unsafe fn* sbc(fn* e, fn* _Al)
    {
        sbd(_Al, e);
        fn* Mod = e;
        return Mod;
    }

    internal static unsafe fn* sbd(fn* e, fn* _Other)
    {
        mns(_Other, e);
        fn* Mod = _Other;
        return Mod;
    }

    internal static unsafe void sbg(abq* e, DbInfoBox* _Ptr, DbInfoBox* _V0) => scd((abn*)e, _Ptr, scc(_V0));

    internal static unsafe void sbm(abq* e, DbInfoBox* _Ptr, DbInfoBox* _V0) => sco((abn*)e, _Ptr, scn(_V0));

    internal static unsafe void sbp(abw* e, DriveInfoBox* _Ptr, DriveInfoBox* _V0) => scs((abt*)e, _Ptr, scr(_V0));

    internal static unsafe void sbv(abw* e, DriveInfoBox* _Ptr, DriveInfoBox* _V0) => sdd((abt*)e, _Ptr, sdc(_V0));

    internal static unsafe void sbw(abn* _Al, DbInfoBox* _Ptr) => sde(_Al, _Ptr);

    internal static unsafe void sbx(abt* _Al, DriveInfoBox* _Ptr) => sdf(_Al, _Ptr);

    internal static unsafe DbInfoBox* sby(DbInfoBox* _Arg)
    {
        DbInfoBox* Mod = _Arg;
        return Mod;
    }

    internal static unsafe DriveInfoBox* sbz(DriveInfoBox* _Arg)
    {
        DriveInfoBox* Mod = _Arg;
        return Mod;
    }

    internal static unsafe DbInfoBox* scc(DbInfoBox* _Arg)
    {
        DbInfoBox* Mod = _Arg;
        return Mod;
    }

    internal static unsafe void scd(abn* _Al, DbInfoBox* _Ptr, DbInfoBox* _V0) => sdi(_Al, _Ptr, scc(_V0));

    internal static unsafe DbInfoBox* sch(DbInfoBox* _Src)
    {
        DbInfoBox* Mod = _Src;
        return Mod;
    }

    /// <summary>
    /// Rotates [_First, _Last) so that _Mid leads. sdr and sar give null pointers that only pick
    /// the sds overload.
    /// </summary>
    internal static unsafe void scj(DbInfoBox* _First, DbInfoBox* _Mid, DbInfoBox* _Last, random_access_iterator_tag __unnamed003) => sds(_First, _Mid, _Last, sdr(_First), sar(_First));

    internal static unsafe DbInfoBox* scn(DbInfoBox* _Arg)
    {
        DbInfoBox* Mod = _Arg;
        return Mod;
    }

    internal static unsafe void sco(abn* _Al, DbInfoBox* _Ptr, DbInfoBox* _V0) => sdv(_Al, _Ptr, scn(_V0));

    internal static unsafe DriveInfoBox* scr(DriveInfoBox* _Arg)
    {
        DriveInfoBox* Mod = _Arg;
        return Mod;
    }

    internal static unsafe void scs(abt* _Al, DriveInfoBox* _Ptr, DriveInfoBox* _V0) => sdj(_Al, _Ptr, scr(_V0));

    internal static unsafe DriveInfoBox* scw(DriveInfoBox* _Src)
    {
        DriveInfoBox* Mod = _Src;
        return Mod;
    }

    internal static unsafe void scy(DriveInfoBox* _First, DriveInfoBox* _Mid, DriveInfoBox* _Last, random_access_iterator_tag __unnamed003) => see(_First, _Mid, _Last, sed(_First), sat(_First));

    internal static unsafe DriveInfoBox* sdc(DriveInfoBox* _Arg)
    {
        DriveInfoBox* Mod = _Arg;
        return Mod;
    }

    internal static unsafe void sdd(abt* _Al, DriveInfoBox* _Ptr, DriveInfoBox* _V0) => seh(_Al, _Ptr, sdc(_V0));

    /// <summary>
    /// Passing flags 0 to sdg runs the rta cleanup but never deletes the storage, which still
    /// belongs to the array.
    /// </summary>
    internal static unsafe void sde(abn* e, DbInfoBox* _Ptr) => sdg(_Ptr, 0u);

    internal static unsafe void sdf(abt* e, DriveInfoBox* _Ptr) => sdh(_Ptr, 0u);

    /// <summary>
    /// Runs rta on the element, then calls delete only when bit 0 of _Flags is set. e is returned
    /// either way, even after it has been freed.
    /// </summary>
    internal static unsafe void* sdg(DbInfoBox* e, uint _Flags)
    {
        rta(e);
        if ((_Flags & 1u) != 0u)
        {
            delete((void*)e);
        }
        return (void*)e;
    }

    /// <summary>
    /// DriveInfoBox twin of sdg: rtd always runs, and delete runs only when bit 0 of _Flags is set.
    /// </summary>
    internal static unsafe void* sdh(DriveInfoBox* e, uint _Flags)
    {
        rtd(e);
        if ((_Flags & 1u) != 0u)
        {
            delete((void*)e);
        }
        return (void*)e;
    }

    /// <summary>
    /// Has no body. sdm, sdw and sdy below are empty in the same way.
    /// </summary>
    internal static unsafe void sdk(abf* __unnamed000, char* __unnamed001, uint __unnamed002)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool sdl(abh* _Left, abh* _Right)
    {
        bool Mod = !sex(_Left, _Right);
        return Mod;
    }

    internal static unsafe void sdm(abh* __unnamed000, char* __unnamed001, uint __unnamed002)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool sdn(abh* _Left, abh* _Right)
    {
        bool Mod = sey(_Left, _Right);
        return Mod;
    }

    internal static unsafe _Nonscalar_ptr_iterator_tag sdp(abh* __unnamed000, DbInfoBox** __unnamed001) => new _Nonscalar_ptr_iterator_tag();

    internal static unsafe int* sdr(DbInfoBox* __unnamed000)
    {
        int* Mod = default;
        return Mod;
    }

    /// <summary>
    /// Rotates in place by cycles. _Diff is the element count before _Mid, and _Step becomes
    /// gcd(range length, _Diff) through the Euclid loop. Each start offset then follows its cycle,
    /// jumping _Diff elements forward modulo the range length and calling sez on each pair of
    /// successive positions. Example: length 6 and _Diff 4 give gcd 2. Start offset 2 visits 2, 0,
    /// 4, then returns to 2.
    /// </summary>
    internal static unsafe void sds(DbInfoBox* _First, DbInfoBox* _Mid, DbInfoBox* _Last, int* __unnamed003, DbInfoBox* __unnamed004)
    {
        int _Diff = (int)(((nint)_Mid - (nint)_First) / 88L);
        int _Step = (int)(((nint)_Last - (nint)_First) / 88L);
        int _Rem = _Diff;
        // Euclid's remainder loop: when it ends, _Step holds the gcd. With 6 and 4, the pairs go
        // (6,4), (4,2), (2,0), leaving 2.
        while (_Rem != 0)
        {
            int _Next = _Step % _Rem;
            _Step = _Rem;
            _Rem = _Next;
        }
        // A gcd equal to the range length means _Diff was 0 or the whole range, so no cycles are
        // walked.
        if (_Step < (((nint)_Last - (nint)_First) / 88L))
        {
            for (; 0 < _Step; _Step--)
            {
                DbInfoBox* _Val = (DbInfoBox*)((nint)_First + (_Step * 88L));
                DbInfoBox* _Hole = _Val;
                DbInfoBox* _Idx_hole;
                // When exactly _Diff elements remain before _Last, the first jump wraps around to
                // _First.
                if ((((nint)_Hole + (_Diff * 88L)) == (nint)_Last))
                {
                    _Idx_hole = _First;
                }
                else
                {
                    _Idx_hole = (DbInfoBox*)((nint)_Hole + (_Diff * 88L));
                }
                DbInfoBox* _Idx = _Idx_hole;
                for (;;)
                {
                    sez(_Hole, _Idx);
                    _Hole = _Idx;
                    // Advances by _Diff when that stays inside the range. Otherwise it wraps to
                    // _First plus the overshoot. Example: at offset 4 of 6, with 2 left and _Diff
                    // 4, the next index is offset 2.
                    if (_Diff < (((nint)_Last - (nint)_Idx) / 88L))
                    {
                        _Idx = (DbInfoBox*)((nint)_Idx + (_Diff * 88L));
                    }
                    else
                    {
                        _Idx = (DbInfoBox*)((nint)_First + ((_Diff - (((nint)_Last - (nint)_Idx) / 88L)) * 88L));
                    }
                    // The cycle is finished once the next index is back at the starting slot _Val.
                    if ((nint)_Idx == (nint)_Val)
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves the pointer stored at _Where by _Off records, updating it through an int view. _Off=3
    /// adds 264 bytes.
    /// </summary>
    internal static unsafe void sdu(DbInfoBox** _Where, int _Off, random_access_iterator_tag __unnamed002) => *(int*)_Where += _Off * 88;

    internal static unsafe void sdw(abi* __unnamed000, char* __unnamed001, uint __unnamed002)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool sdx(abk* _Left, abk* _Right)
    {
        bool Mod = !sfa(_Left, _Right);
        return Mod;
    }

    internal static unsafe void sdy(abk* __unnamed000, char* __unnamed001, uint __unnamed002)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool sdz(abk* _Left, abk* _Right)
    {
        bool Mod = sfb(_Left, _Right);
        return Mod;
    }

    internal static unsafe _Nonscalar_ptr_iterator_tag seb(abk* __unnamed000, DriveInfoBox** __unnamed001) => new _Nonscalar_ptr_iterator_tag();

    internal static unsafe int* sed(DriveInfoBox* __unnamed000)
    {
        int* Mod = default;
        return Mod;
    }

    /// <summary>
    /// 104-byte version of sds, with the same gcd calculation and cycle walk. sfc is the per-pair
    /// step.
    /// </summary>
    internal static unsafe void see(DriveInfoBox* _First, DriveInfoBox* _Mid, DriveInfoBox* _Last, int* __unnamed003, DriveInfoBox* __unnamed004)
    {
        int _Diff = (int)(((nint)_Mid - (nint)_First) / 104L);
        int _Step = (int)(((nint)_Last - (nint)_First) / 104L);
        int _Rem = _Diff;
        while (_Rem != 0)
        {
            int _Next = _Step % _Rem;
            _Step = _Rem;
            _Rem = _Next;
        }
        if (_Step < (((nint)_Last - (nint)_First) / 104L))
        {
            for (; 0 < _Step; _Step--)
            {
                DriveInfoBox* _Val = (DriveInfoBox*)((nint)_First + (_Step * 104L));
                DriveInfoBox* _Hole = _Val;
                DriveInfoBox* _Idx_hole;
                if ((((nint)_Hole + (_Diff * 104L)) == (nint)_Last))
                {
                    _Idx_hole = _First;
                }
                else
                {
                    _Idx_hole = (DriveInfoBox*)((nint)_Hole + (_Diff * 104L));
                }
                DriveInfoBox* _Idx = _Idx_hole;
                for (;;)
                {
                    sfc(_Hole, _Idx);
                    _Hole = _Idx;
                    if (_Diff < (((nint)_Last - (nint)_Idx) / 104L))
                    {
                        _Idx = (DriveInfoBox*)((nint)_Idx + (_Diff * 104L));
                    }
                    else
                    {
                        _Idx = (DriveInfoBox*)((nint)_First + ((_Diff - (((nint)_Last - (nint)_Idx) / 104L)) * 104L));
                    }
                    if ((nint)_Idx == (nint)_Val)
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Advances the stored DriveInfoBox pointer by _Off * 104 bytes. _Off=-2 subtracts 208.
    /// </summary>
    internal static unsafe void seg(DriveInfoBox** _Where, int _Off, random_access_iterator_tag __unnamed002) => *(int*)_Where += _Off * 104;

    internal static unsafe int sei(abg* e, abf* _Right)
    {
        int Mod = seq((abf*)e, _Right);
        return Mod;
    }

    /// <summary>
    /// Reads the element at a position through ser, then sax, passing the result through the
    /// identity sby.
    /// </summary>
    internal static unsafe DbInfoBox* sek(abh* e)
    {
        DbInfoBox* Mod = sby(ser((abg*)e));
        return Mod;
    }

    /// <summary>
    /// Steps a position through ses, then say, and returns the same object.
    /// </summary>
    internal static unsafe abh* sel(abh* e)
    {
        ses((abg*)e);
        return e;
    }

    internal static unsafe int sem(abj* e, abi* _Right)
    {
        int Mod = seu((abi*)e, _Right);
        return Mod;
    }

    internal static unsafe DriveInfoBox* seo(abk* e)
    {
        DriveInfoBox* Mod = sbz(sev((abj*)e));
        return Mod;
    }

    internal static unsafe abk* sep(abk* e)
    {
        sew((abj*)e);
        return e;
    }

    /// <summary>
    /// Element distance between two positions: after ryx runs, the byte gap between the offset-8
    /// ints is divided by 88. A 264-byte gap gives 3.
    /// </summary>
    internal static unsafe int seq(abf* e, abf* _Right)
    {
        ryx(e, _Right);
        int Mod = (*(int*)((nint)e + 8L) - *(int*)((nint)_Right + 8L)) / 88;
        return Mod;
    }

    internal static unsafe DbInfoBox* ser(abg* e)
    {
        DbInfoBox* Mod = sax((abf*)e);
        return Mod;
    }

    internal static unsafe abg* ses(abg* e)
    {
        say((abf*)e);
        return e;
    }

    /// <summary>
    /// DriveInfoBox distance: after ryy, the byte gap is divided by 104. A 312-byte gap gives 3.
    /// </summary>
    internal static unsafe int seu(abi* e, abi* _Right)
    {
        ryy(e, _Right);
        int Mod = (*(int*)((nint)e + 8L) - *(int*)((nint)_Right + 8L)) / 104;
        return Mod;
    }
}
