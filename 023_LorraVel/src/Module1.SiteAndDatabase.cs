/*
 * Low-level pointer helpers for a partial class. They copy exception pointers, measure and copy
 * byte strings with strlen, memcpy and memmove, compare and build error_code and error_condition
 * values, resize and edit sized byte buffers, allocate arrays with element-count limits, and step
 * through nodes that hold monitor layout settings. Many helpers only cast a pointer to a base
 * struct type and forward it, so a chain such as mst, mtm, mtt ends in a single field store. The
 * buffer routines share one layout: a length in _Mysize, a capacity in _Myres, and a data address
 * that tlg or mnw picks from the capacity word at byte offset 24.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::std.exception_ptr* mjk(global::std.exception_ptr* e, global::std.exception_ptr* _Rhs) { __ExceptionPtrCopy(e, _Rhs); return e; }

    /// <summary>
    /// Returns _Where unchanged and ignores the size, so an object can be built in storage the
    /// caller already owns; nothing is allocated here.
    /// </summary>
    internal static unsafe void* @new(uint __unnamed000, void* _Where) { var e = _Where; return e; }

    internal static unsafe void delete(void* A_0, void* A_1) {}

    internal static unsafe void mjl(CqSite* e, e_CQ_RESULT result, s_QS_MoreInfoGetTxDeviceMap* pMoreInfoDeviceMap) {}

    internal static unsafe void mjm(CqSite* e, e_CQ_RESULT result, s_QS_MoreInfoGetSiteDeviceMap* pMoreInfoDeviceMap) {}

    internal static unsafe void mjn(CqSite* e, e_CQ_RESULT result, s_QS_MoreInfoGetListOfControls* pMoreInfo) {}

    internal static unsafe void mjo(CqSite* e, e_CQ_RESULT result, s_QS_MoreInfoGetListOfDBs* pMoreInfo) {}

    internal static unsafe void mjp(CqSite* e, e_CQ_RESULT result, s_QS_MoreInfoGetDriveInformation* pMoreInfo, uint requestContextId) {}

    internal static unsafe void mjq(CqSite* e, e_CQ_RESULT result, s_QS_MoreInfoGetListOfMacros* pMoreInfo) {}

    internal static unsafe void mjr(CqSite* e, e_CQ_RESULT result, s_QS_MoreInfoGetTxInputSettings* pMoreInfo) {}

    internal static unsafe void mjs(CqSite* e, e_CQ_RESULT result, s_QS_MoreInfoUserChanged* pMoreInfo) {}

    internal static unsafe void mjt(CqSite* e, e_CQ_RESULT result, s_QS_MoreInfoGroupChanged* pMoreInfo) {}

    internal static unsafe void mju(CqSite* e, e_CQ_RESULT result, s_QS_MoreInfoActionListChanged* pMoreInfo) {}

    internal static unsafe void mjv(CqSite* e, e_CQ_RESULT result, s_QS_MoreInfoGroupActionsChanged* pMoreInfo) {}

    internal static unsafe void mjw(CqSite* e, e_CQ_RESULT result, s_QS_MoreInfoTxDeviceMapChanged* pMoreInfo, s_QS_DeviceAddress* pDeviceAddress) {}

    internal static unsafe void mjx(CqSite* e, s_QS_MoreInfoMonitorStopped* pMoreInfo) {}

    internal static unsafe void mjy(CqSite* e, e_CQ_RESULT result, s_QS_MoreInfoDBStatusChanged* pMoreInfo) {}

    internal static unsafe uint mjz(sbyte* _First) { var length = _First[0] == (sbyte)(0) ? 0 : (int)strlen(_First); var e = (uint)(length); return e; }

    internal static unsafe sbyte* mka(sbyte* _First1, sbyte* _First2, uint _Count) { var _Res_0 = _Count == 0 ? _First1 : (sbyte*)(memcpy(_First1, _First2, _Count)); var e = _Res_0; return e; }

    internal static unsafe sbyte* mkb(sbyte* _First1, sbyte* _First2, uint _Count) { var _Res_0 = _Count == 0 ? _First1 : (sbyte*)(memmove(_First1, _First2, _Count)); var e = _Res_0; return e; }

    internal static unsafe void mkc(sbyte* _Left, sbyte* _Right) { (_Left)[0] = (_Right)[0]; }

    internal static unsafe global::std._Container_proxy* mke(global::std._Container_proxy* e) { ((e)->_Mycont) = (null); ((e)->_Myfirstiter) = (null); return e; }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::std._Iterator_base12* mkf(global::std._Iterator_base12* e, global::std._Iterator_base12* _Right) { ((e)->_Myproxy) = (null); ((e)->_Mynextiter) = (null); mkg(e, _Right); return e; }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::std.eb* mkl(global::std.eb* e, global::std.eb* A_0) { return e; }

    internal static unsafe void mkn(global::std.runtime_error* e) { tiy((global::std.exception*)e); }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool mks(global::std.error_category* e, global::std.error_category* _Right) { var _Left = e; return _Left == _Right ? true : false; }

    internal static unsafe int mku(global::std.error_code* e) { var m = ((e)->_Myval); return m; }

    internal static unsafe global::std.error_category* mkv(global::std.error_code* e) { var m = ((e)->_Mycat); return m; }

    internal static unsafe global::std.error_condition* mkw(global::std.error_condition* e, int _Val, global::std.error_category* _Cat) { ((e)->_Myval) = (_Val); ((e)->_Mycat) = (_Cat); return e; }

    internal static unsafe int mkx(global::std.error_condition* e) { var m = ((e)->_Myval); return m; }

    internal static unsafe global::std.error_category* mky(global::std.error_condition* e) { var m = ((e)->_Mycat); return m; }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool mkz(global::std.error_condition* e, global::std.error_condition* _Right) { return ((((mks(mky(e), mky(_Right)) ? true : false)) && ((mkx(e) == mkx(_Right) ? true : false)) ? true : false)); }

    internal static unsafe global::std.error_condition* mla(global::std.error_category* e, global::std.error_condition* m, int _Errval) { mkw(m, _Errval, e); var r = m; return r; }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool mlb(global::std.error_category* e, global::std.error_code* _Code, int _Errval) { return ((((mks(e, mkv(_Code)) ? true : false)) && ((mku(_Code) == _Errval ? true : false)) ? true : false)); }

    internal static unsafe void mld(global::std.system_error* e) { mkn((global::std.runtime_error*)e); }

    internal static unsafe void mli(global::std._Generic_error_category* e) { mkr((global::std.error_category*)e); }

    internal static unsafe void mln(global::std._Iostream_error_category* e) { mli((global::std._Generic_error_category*)e); }

    internal static unsafe global::std.error_condition* mlr(global::std._System_error_category* e, global::std.error_condition* m, int _Errval) { if (tja(_Errval) != null) { mkw(m, _Errval, mlu()); } else { mkw(m, _Errval, mlv()); }; return m; }

    internal static unsafe void mlt(global::std._System_error_category* e) { mli((global::std._Generic_error_category*)e); }

    internal static unsafe void mlx(global::std.ios_base.failure* e) { mld((global::std.system_error*)e); }

    internal static unsafe void mma(CqDatabase* e, e_CQ_RESULT result, s_QS_MoreInfoDBGetListOfTxs* pMoreInfo) {}

    internal static unsafe void mmb(CqDatabase* e, e_CQ_RESULT result, s_QS_MoreInfoDBGetListOfDevices* pMoreInfo, uint nRequestContextId) {}

    internal static unsafe void mmc(CqDatabase* e, e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo) {}

    internal static unsafe void mmd(CqDatabase* e, e_CQ_RESULT eResult) {}

    internal static unsafe void mme(CqDatabase* e, e_CQ_RESULT eResult) {}

    internal static unsafe void mmf(CqDatabase* e, e_CQ_RESULT eResult, s_QS_MoreInfoAddBookmark* pMoreInfoAddBookmark) {}

    internal static unsafe void mmg(CqDatabase* e, e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields* pMoreInfoGetBookmarkCurrentFields) {}

    internal static unsafe void mmh(CqDatabase* e, e_CQ_RESULT eResult) {}

    internal static unsafe void mmi(CqDatabase* e, e_CQ_RESULT eResult) {}

    internal static unsafe void mmj(CqDatabase* e, e_CQ_RESULT eResult) {}

    internal static unsafe void mmk(CqDatabase* e, e_CQ_RESULT eResult, s_QS_MoreInfoIsBookmarkDBAccessible* pMoreInfoIsBookmarkDBAccessible) {}

    internal static unsafe CqxDatabase.Status mml(CqxDatabase* e) { var m = (CqxDatabase.Status)(*(int*)((sbyte*)e + 1084)); return m; }

    internal static unsafe void mmm(CqxDatabase* e, e_CQ_RESULT result, s_QS_MoreInfoDBListOfDevicesChanged* pMoreInfo) {}

    internal static unsafe void mmx(global::LorraVel.VirtualMatrix.CqsRxStream* e) { mmv(e); mmo((CqxStream*)((sbyte*)e + 20)); }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool mmz(CsdbData* e) { var m = false; return m; }

    internal static unsafe e_QS_PathType mna(CsdbData* e) { var m = e_QS_PathType.eQS_PathType_CurrentWindows; return m; }

    internal static unsafe void mnf(global::LorraVel.VirtualMatrix.CqsDatabase* e) { qaa((CqxDatabase*)e); }

    internal static unsafe global::LorraVel.VirtualMatrix.CqsInnerResult mnl(global::LorraVel.VirtualMatrix.CqsDatabase* e, global::LorraVel.ManagedUtil.MQS_RESULT result) { var m = default(global::LorraVel.VirtualMatrix.CqsInnerResult); m = new global::LorraVel.VirtualMatrix.CqsInnerResult {eReturnValue = result}; var r = m; return r; }

    internal static unsafe uint mnq(global::std.ec* e) { var m = (uint)(((e)->_Mysize)); return m; }

    internal static unsafe global::std.fn* mns(global::std.fn* e) { return e; }

    internal static unsafe global::std.fq* mnv(global::std.fp* e, global::std.fq* m) { moc(m); var r = m; return r; }

    internal static unsafe sbyte* mnw(global::std.ft* e) { var r = 16 <= *(uint*)((sbyte*)e + 24) ? mpl(*(sbyte**)((sbyte*)e + 4)) : (sbyte*)e + 4; var m = r; return m; }

    internal static unsafe void mnx(global::std.ft* e) { tip((global::std._Container_base12*)e); }

    internal static unsafe global::std.fq* moc(global::std.fq* e) { mns((global::std.fn*)e); return e; }

    internal static unsafe void mod(global::std.fq* e, sbyte* _Ptr, uint _Count) { moi((global::std.fn*)e, _Ptr, _Count); }

    internal static unsafe global::std.ec* mnp(global::std.ec* e, global::std.ec* _Right, uint _Roff, uint _Count) { if (mnq(_Right) < _Roff) { mnz(e); }; var _Num = mnq(_Right) - _Roff; if (_Count < _Num) { _Num = _Count; }; if (e == _Right) { mov(e, _Roff + _Num); mov(e, 0, _Roff); } else if (mof(e, _Num, false)) { mka(tlg((global::std.ft*)e), mnw((global::std.ft*)_Right) + _Roff, _Num); mny(e, _Num); }; var r = e; return r; }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool mof(global::std.ec* e, uint _Newsize, [MarshalAs(UnmanagedType.U1)] bool _Trim) { if (mow(e) < _Newsize) { moh(e); }; if (((e)->_Myres) < _Newsize) { mox(e, _Newsize, ((e)->_Mysize)); } else if (_Trim && _Newsize < 16) { mnr(e, true, (_Newsize < ((e)->_Mysize)) ? _Newsize : ((e)->_Mysize)); } else if (_Newsize == 0) { mny(e, _Newsize); }; var r = 0 < _Newsize ? true : false; return r; }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool mog(global::std.ec* e, sbyte* _Ptr) { return ((((_Ptr == null) || (_Ptr < tlg((global::std.ft*)e)) || (tlg((global::std.ft*)e) + ((e)->_Mysize) <= _Ptr)) ? false : true)); }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::std.fn* mns(global::std.fn* e, global::std.fn* A_0) { return e; }

    internal static unsafe void moi(global::std.fn* e, sbyte* _Ptr, uint __unnamed001) { delete(_Ptr); }

    internal static unsafe sbyte* tlg(global::std.ft* e) { var r = 16 <= *(uint*)((sbyte*)e + 24) ? mpl(*(sbyte**)((sbyte*)e + 4)) : (sbyte*)e + 4; var m = r; return m; }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::std.fu* moj(global::std.fu* e, global::std.fu* A_0) { return e; }

    internal static unsafe global::std.gb* mok(global::std.gb* e) { return e; }

    internal static unsafe void mol(global::std.gb* e, global::std._Container_proxy* _Ptr, uint __unnamed001) { delete(_Ptr); }

    internal static unsafe global::std._Container_proxy* mom(global::std.gb* e, uint _Count) { var m = mpo(_Count, null); return m; }

    internal static unsafe void moo(global::std.gd* e) { mos((global::std.gg*)e); }

    internal static unsafe void moq(global::std.gf* e) { mou((global::std.gh*)e); }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::std.gg* mor(global::std.gg* e, global::std.gg* A_0) { mkf((global::std._Iterator_base12*)e, (global::std._Iterator_base12*)A_0); return e; }

    internal static unsafe void mos(global::std.gg* e) { mkh((global::std._Iterator_base12*)e); }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::std.gh* mot(global::std.gh* e, global::std.gh* A_0) { mkf((global::std._Iterator_base12*)e, (global::std._Iterator_base12*)A_0); return e; }

    internal static unsafe void mou(global::std.gh* e) { mkh((global::std._Iterator_base12*)e); }

    internal static unsafe global::std.ec* mov(global::std.ec* e, uint _Off) { if (((e)->_Mysize) < _Off) { mnz(e); }; mny(e, _Off); var m = e; return m; }

    internal static unsafe global::std.ec* mov(global::std.ec* e, uint _Off, uint _Count) { if (((e)->_Mysize) < _Off) { mnz(e); }; var r = default(global::std.ec*); if ((uint)(((e)->_Mysize) - _Off) <= _Count) { mny(e, _Off); } else if (0 < _Count) { var _First2 = tlg((global::std.ft*)e) + _Off; var _Newres = ((e)->_Mysize) - _Count; mkb(_First2, _First2 + _Count, _Newres - _Off); mny(e, _Newres); }; r = e; return r; }

    internal static unsafe sbyte* moy(global::std.fq* e, uint _Count) { var m = mpc((global::std.fn*)e, _Count); return m; }

    internal static unsafe uint moz(global::std.fq* e) { var m = mpd((global::std.fn*)e); return m; }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::std.gc* mpa(global::std.gc* e, global::std.gc* A_0) { mon((global::std.gd*)e, (global::std.gd*)A_0); return e; }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::std.ge* mpb(global::std.ge* e, global::std.ge* A_0) { mop((global::std.gf*)e, (global::std.gf*)A_0); return e; }

    internal static unsafe sbyte* mpc(global::std.fn* e, uint _Count) { var m = mpp(_Count, null); return m; }

    internal static unsafe uint mpd(global::std.fn* _Al) { var m = mpe(_Al); return m; }

    internal static unsafe uint mpe(global::std.fn* e) { var m = uint.MaxValue; return m; }

    internal static unsafe void mpj(global::std.fq* e, sbyte** _Ptr, sbyte** _V0) { mpw((global::std.fn*)e, _Ptr, mpv(_V0)); }

    internal static unsafe void mpk(global::std.fq* e, sbyte** _Ptr) { mpx((global::std.fn*)e, _Ptr); }

    internal static unsafe sbyte* mpl(sbyte* _Val) { var e = _Val; return e; }

    internal static unsafe void mpn(global::std.gb* e, global::std._Container_proxy* _Ptr) {}

    internal static unsafe global::std._Container_proxy* mpo(uint _Count, global::std._Container_proxy* __unnamed001) { void* block = null; if (_Count != 0) { if (536870911 >= _Count) { block = @new(_Count * 8); } if (block == null) { tiz(); } } var m = (global::std._Container_proxy*)(block); return m; }

    internal static unsafe sbyte* mpp(uint _Count, sbyte* __unnamed001) { void* block = null; if (_Count != 0) { if (uint.MaxValue >= _Count) { block = @new(_Count); } if (block == null) { tiz(); } } var m = (sbyte*)(block); return m; }

    internal static unsafe sbyte** mpv(sbyte** _Arg) { var e = _Arg; return e; }

    internal static unsafe void mpw(global::std.fn* _Al, sbyte** _Ptr, sbyte** _V0) { mpz(_Al, _Ptr, mpv(_V0)); }

    internal static unsafe void mpx(global::std.fn* _Al, sbyte** _Ptr) { mqa(_Al, _Ptr); }

    internal static unsafe global::std._Container_proxy* mpy(global::std._Container_proxy* _Arg) { var e = _Arg; return e; }

    internal static unsafe void mqa(global::std.fn* e, sbyte** _Ptr) {}

    internal static unsafe void mqf(global::std._Iterator_base0* e, void* A_0) {}

    internal static unsafe global::std._Iterator_base12* mkf(global::std._Iterator_base12* e) { ((e)->_Myproxy) = (null); ((e)->_Mynextiter) = (null); return e; }

    internal static unsafe uint mqp(PtrUserKey* e, byte* pcAllocatedBuffer, uint nAllocatedBufferSize) { if (pcAllocatedBuffer != null && nAllocatedBufferSize >= 4) { memcpy(pcAllocatedBuffer, (sbyte*)e + 4, 4); }; uint m = 4; return m; }

    internal static unsafe void mrc(global::std.km* e) { mrg((global::std.ko*)e); }

    /// <summary>
    /// Each step casts to a base type and forwards, so mrd ends in mkh on the iterator base.
    /// </summary>
    internal static unsafe void mrd(global::std.kn* e) { mrc((global::std.km*)e); }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::std.km* mre(global::std.km* e, global::std.km* A_0) { mrh((global::std.ko*)e, (global::std.ko*)A_0); return e; }

    internal static unsafe void mrg(global::std.ko* e) { mri((global::std.kp*)e); }

    internal static unsafe void mri(global::std.kp* e) { mkh((global::std._Iterator_base12*)e); }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::std.kp* mrj(global::std.kp* e, global::std.kp* A_0) { mkf((global::std._Iterator_base12*)e, (global::std._Iterator_base12*)A_0); return e; }

    internal static unsafe void mro(global::LorraVel.VirtualMatrix.CqsRecordingSiteSettingsData* e) { mud(e); }

    internal static unsafe void mrt(global::LorraVel.VirtualMatrix.CqsRecordingSiteSettingsData* e) { mnb((CsdbData*)e); }

    internal static unsafe void mry(global::LorraVel.VirtualMatrix.CqsTextSettingsData* e) { mue(e); }

    internal static unsafe void msc(global::LorraVel.VirtualMatrix.CqsTextSettingsData* e) { mnb((CsdbData*)e); }

    internal static unsafe uint msi(global::std.je* e) { var m = ((e)->_Mysize); return m; }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool msn(global::std.km* e, global::std.km* _Right) { return ((((!mtc(e, _Right) ? true : false)) ? true : false)); }

    internal static unsafe s_QS_MonitorLayoutSettings* mso(global::std.kn* e) { var m = msl((global::std.km*)e); return m; }

    internal static unsafe s_QS_MonitorLayoutSettings* msp(global::std.kn* e) { var m = mtf(mso(e)); return m; }

    internal static unsafe global::std.kn* msq(global::std.kn* e) { msm((global::std.km*)e); var m = e; return m; }

    internal static unsafe void mss(global::std.kq* e) { msy((global::std.ku*)e); }

    internal static unsafe global::std.kr* mst(global::std.je* e, global::std.kr* m) { mtm(m, ((e)->_Myhead), (global::std.kv*)e); var r = m; return r; }

    internal static unsafe void msu(global::std.je* e) { msk(e); }

    internal static unsafe global::std.kq* msv(global::std.kq* e, global::std.ks* _Al) { mth((global::std.ku*)e, _Al); return e; }

    internal static unsafe global::std.ks* msx(global::std.ks* e) { return e; }

    internal static unsafe s_QS_MonitorLayoutSettings* mtb(global::std.kt* _Pnode) { var e = (s_QS_MonitorLayoutSettings*)((sbyte*)(_Pnode) + 8); return e; }

    internal static unsafe global::std.km* mre(global::std.km* e, global::std.kt* _Pnode, global::std.kv* _Plist) { mrh((global::std.ko*)e, _Pnode, _Plist); return e; }

    internal static unsafe global::std.kn* mtd(global::std.kn* e, global::std.kt* _Pnode, global::std.kv* _Plist) { mre((global::std.km*)e, _Pnode, _Plist); return e; }

    internal static unsafe global::std.kw* mte(global::std.jf* e, global::std.kw* m) { mtn(m, *(global::std.la**)((sbyte*)e + 4), (global::std.lb*)e); var r = m; return r; }

    internal static unsafe s_QS_MonitorLayoutSettings* mtf(s_QS_MonitorLayoutSettings* _Val) { var e = muk(_Val); return e; }

    internal static unsafe void mtg(global::std.kv* e) { tip((global::std._Container_base12*)e); }

    internal static unsafe global::std.ky* mtk(global::std.ku* e, global::std.ky* m) { mtq(m); var r = m; return r; }

    internal static unsafe void mtl(global::std.ky* e, global::std.kt* _Ptr, uint _Count) { mtr((global::std.lc*)e, _Ptr, _Count); }

    internal static unsafe global::std.kr* mtm(global::std.kr* e, global::std.kt* _Pnode, global::std.kv* _Plist) { mtt((global::std.kd*)e, _Pnode, _Plist); return e; }

    internal static unsafe global::std.kw* mtn(global::std.kw* e, global::std.la* _Pnode, global::std.lb* _Plist) { mtu((global::std.kj*)e, _Pnode, _Plist); return e; }

    internal static unsafe global::std.kp* mrj(global::std.kp* e) { mkf((global::std._Iterator_base12*)e); return e; }

    internal static unsafe global::std.kt* mtp(global::std.ku* e) { var m = mtx(e, 0, 0); return m; }

    internal static unsafe global::std.ky* mtq(global::std.ky* e) { mty((global::std.lc*)e); return e; }

    internal static unsafe void mtr(global::std.lc* e, global::std.kt* _Ptr, uint __unnamed001) { delete(_Ptr); }

    internal static unsafe global::std.kd* mtt(global::std.kd* e, global::std.kt* _Pnode, global::std.kv* _Plist) { ((e)->_Ptr) = (_Pnode); mqf((global::std._Iterator_base0*)e, _Plist); return e; }

    internal static unsafe global::std.kj* mtu(global::std.kj* e, global::std.la* _Pnode, global::std.lb* _Plist) { ((e)->_Ptr) = (_Pnode); mqf((global::std._Iterator_base0*)e, _Plist); return e; }

    internal static unsafe global::std.ld* mtv(global::std.ld* e) { mok((global::std.gb*)e); return e; }

    internal static unsafe void mtw(global::std.ld* e, global::std._Container_proxy* _Ptr, uint _Count) { mol((global::std.gb*)e, _Ptr, _Count); }

    internal static unsafe global::std.lc* mty(global::std.lc* e) { return e; }

    internal static unsafe global::std._Container_proxy* mtz(global::std.ld* e, uint _Count) { var m = mom((global::std.gb*)e, _Count); return m; }

    internal static unsafe global::std.kt* mua(global::std.ky* e, uint _Count) { var m = mub((global::std.lc*)e, _Count); return m; }

    internal static unsafe global::std.kt* mub(global::std.lc* e, uint _Count) { var m = mup(_Count, null); return m; }

    internal static unsafe global::std.kt** mui(global::std.kt** _Val) { var e = _Val; return e; }

    internal static unsafe void muj(global::std.ky* e, global::std.kt** _Ptr) { mvl((global::std.lc*)e, _Ptr); }

    internal static unsafe s_QS_MonitorLayoutSettings* muk(s_QS_MonitorLayoutSettings* _Val) { var e = _Val; return e; }

    internal static unsafe void mul(global::std.ky* e, s_QS_MonitorLayoutSettings* _Ptr) { mvm((global::std.lc*)e, _Ptr); }

    internal static unsafe void mum(global::std.ld* e, global::std._Container_proxy* _Ptr) { mvn((global::std.gb*)e, _Ptr); }

    internal static unsafe void mun(global::std.ld* e, global::std._Container_proxy* _Ptr, global::std._Container_proxy* _V0) { mvo((global::std.gb*)e, _Ptr, mpy(_V0)); }

    internal static unsafe void muo(global::std.ky* e, global::std.kt** _Ptr, global::std.kt** _V0) { mvq((global::std.lc*)e, _Ptr, mvp(_V0)); }

    internal static unsafe global::std.kt* mup(uint _Count, global::std.kt* __unnamed001) { void* block = null; if (_Count != 0) { if (7561562 >= _Count) { block = @new(_Count * 568); } if (block == null) { tiz(); } } var m = (global::std.kt*)(block); return m; }

    internal static unsafe global::std.la** mus(global::std.la* _Pnode) { var e = (global::std.la**)(_Pnode); return e; }

    internal static unsafe global::std.la** mut(global::std.la* _Pnode) { var e = ((global::std.la**)((sbyte*)(_Pnode) + 4)); return e; }

    internal static unsafe global::std.kt* muu(global::std.kd* e) { var m = ((e)->_Ptr); return m; }

    internal static unsafe global::std.la* muv(global::std.kj* e) { var m = ((e)->_Ptr); return m; }

    internal static unsafe uint muy(global::std.ky* e) { var m = mvb((global::std.lc*)e); return m; }

    internal static unsafe global::std.lf* muz(global::std.le* e, global::std.lf* m) { mvc(m); var r = m; return r; }

    internal static unsafe uint mva(global::std.lf* e) { var m = mvd((global::std.lj*)e); return m; }

    internal static unsafe uint mvb(global::std.lc* _Al) { var m = mve(_Al); return m; }

    internal static unsafe global::std.lf* mvc(global::std.lf* e) { mvf((global::std.lj*)e); return e; }

    internal static unsafe uint mvd(global::std.lj* _Al) { var m = mvg(_Al); return m; }

    internal static unsafe uint mve(global::std.lc* e) { var m = 7561562u; return m; }

    internal static unsafe global::std.lj* mvf(global::std.lj* e) { return e; }

    internal static unsafe uint mvg(global::std.lj* e) { var m = 214748364u; return m; }

    internal static unsafe s_QS_MonitorLayoutSettings* mvh(s_QS_MonitorLayoutSettings* _Arg) { var e = _Arg; return e; }

    internal static unsafe s_QS_MonitorTextSettings* mvj(s_QS_MonitorTextSettings* _Arg) { var e = _Arg; return e; }

    internal static unsafe void mvl(global::std.lc* _Al, global::std.kt** _Ptr) { mwa(_Al, _Ptr); }
}
