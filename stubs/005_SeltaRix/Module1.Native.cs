// Stand-ins for the native functions of 005's Module1 (MFC, Win32, the C++ runtime and the demo's C++ half)
// that the managed code calls and that are not in this tree. Each throws NotSupportedException: the MFC
// program that would run them is missing.
using System;

internal partial class Module1
{
    static Exception Missing() { return new NotSupportedException("005: the MFC half of the demo is not in this tree"); }

    internal static unsafe void ugm(CButton* a0) { throw Missing(); } // Module1.cs:48
    internal static unsafe void __ExceptionPtrCopy(std.exception_ptr* a0, std.exception_ptr* a1) { throw Missing(); } // Module1.cs:130
    internal static unsafe sbyte* memcpy(sbyte* a0, sbyte* a1, uint a2) { throw Missing(); } // Module1.cs:144
    internal static unsafe sbyte* memmove(sbyte* a0, sbyte* a1, uint a2) { throw Missing(); } // Module1.cs:151
    internal static unsafe void ofo(std._Iterator_base12* a0, std._Iterator_base12* a1) { throw Missing(); } // Module1.cs:171
    internal static unsafe void uhb(std.exception* a0) { throw Missing(); } // Module1.cs:185
    internal static unsafe void ofz(std.error_category* a0) { throw Missing(); } // Module1.cs:258
    internal static unsafe sbyte* ugw(int a0) { throw Missing(); } // Module1.cs:270
    internal static unsafe std.error_category* ohc() { throw Missing(); } // Module1.cs:272
    internal static unsafe std.error_category* ohd() { throw Missing(); } // Module1.cs:277
    internal static unsafe void ugp(std._Container_base12* a0) { throw Missing(); } // Module1.cs:372
    internal static unsafe void oim(std.hh* a0) { throw Missing(); } // Module1.cs:392
    internal static unsafe void oil(std.hh* a0, uint a1) { throw Missing(); } // Module1.cs:416
    internal static unsafe uint ojj(std.hh* a0) { throw Missing(); } // Module1.cs:430
    internal static unsafe void oiu(std.hh* a0) { throw Missing(); } // Module1.cs:432
    internal static unsafe void ojk(std.hh* a0, uint a1, uint a2) { throw Missing(); } // Module1.cs:439
    internal static unsafe void oie(std.hh* a0, bool a1, uint a2) { throw Missing(); } // Module1.cs:444
    internal static unsafe void ofp(std._Iterator_base12* a0) { throw Missing(); } // Module1.cs:523
    internal static unsafe void oja(std.js* a0, std.js* a1) { throw Missing(); } // Module1.cs:601
    internal static unsafe void ojc(std.ju* a0, std.ju* a1) { throw Missing(); } // Module1.cs:607
    internal static unsafe void ugs() { throw Missing(); } // Module1.cs:663
    internal static unsafe void okm(std.jc* a0, sbyte** a1, sbyte** a2) { throw Missing(); } // Module1.cs:703
    internal static unsafe sbyte* utu(sbyte* a0, int a1) { throw Missing(); } // Module1.cs:824
    internal static unsafe void ooo(SolvetorPlayback* a0) { throw Missing(); } // Module1.cs:983
    internal static unsafe void ono(CqxStream* a0) { throw Missing(); } // Module1.cs:984
    internal static unsafe void opc(SolvetorPlayback* a0, int a1) { throw Missing(); } // Module1.cs:994
    internal static unsafe void uhc(CWnd* a0, uint a1, SolvetorPlayback* a2, uint a3) { throw Missing(); } // Module1.cs:1006
    internal static unsafe void ord(SolvetorRecorder* a0, int a1) { throw Missing(); } // Module1.cs:43
    internal static unsafe void sdm(CqRecorder* a0, s_QS_Session* a1, uint a2) { throw Missing(); } // Module1.cs:65
    internal static unsafe void HandleNewPlaybackTime(int a0, s_QS_Time* a1, s_QS_Time* a2, CWnd* a3) { throw Missing(); } // Module1.cs:76
    internal static unsafe AFX_MSGMAP* orw() { throw Missing(); } // Module1.cs:95
    internal static unsafe int uhe(CWinApp* a0) { throw Missing(); } // Module1.cs:99
    internal static unsafe int MessageBoxA(HWND__* a0, sbyte* a1, sbyte* a2, uint a3) { throw Missing(); } // Module1.cs:141
    internal static unsafe void pna(CmxShadeButton* a0) { throw Missing(); } // Module1.cs:204
    internal static unsafe void uir(CDialog* a0) { throw Missing(); } // Module1.cs:208
    internal static unsafe void uiq(CWnd* a0, CDataExchange* a1) { throw Missing(); } // Module1.cs:212
    internal static unsafe AFX_MSGMAP* otl() { throw Missing(); } // Module1.cs:216
    internal static unsafe AFX_MSGMAP* otn() { throw Missing(); } // Module1.cs:220
    internal static unsafe void poc(CmxShadeButton* a0, uint a1, CPoint a2) { throw Missing(); } // Module1.cs:229
    internal static unsafe void pod(CmxShadeButton* a0, uint a1, CPoint a2) { throw Missing(); } // Module1.cs:236
    internal static unsafe void owa(std.ov* a0) { throw Missing(); } // Module1.cs:243
    internal static unsafe void oyr(int a0) { throw Missing(); } // Module1.cs:258
    internal static unsafe void orp(SolvetorLogin* a0) { throw Missing(); } // Module1.cs:262
    internal static unsafe void oys(SolvetorLogin* a0) { throw Missing(); } // Module1.cs:265
    internal static unsafe void oyt(RunParams* a0) { throw Missing(); } // Module1.cs:269
    internal static unsafe void tpv(CqmDialogBox* a0, CDataExchange* a1) { throw Missing(); } // Module1.cs:275
    internal static unsafe void DDX_Control(CDataExchange* a0, int a1, CWnd* a2) { throw Missing(); } // Module1.cs:278
    internal static unsafe AFX_MSGMAP* otz() { throw Missing(); } // Module1.cs:308
    internal static unsafe void oui(CSeltaRixDlg* a0) { throw Missing(); } // Module1.cs:326
    internal static unsafe void one(RunParams* a0, int a1, int a2) { throw Missing(); } // Module1.cs:338
    internal static unsafe void phr(SolvetorVideoZone* a0) { throw Missing(); } // Module1.cs:361
    internal static unsafe void ouq(CSeltaRixDlg* a0, int a1) { throw Missing(); } // Module1.cs:363
    internal static unsafe bool php(SolvetorVideoZone* a0, RunParams* a1, uint a2) { throw Missing(); } // Module1.cs:364
    internal static unsafe void uho(CWnd* a0, int a1) { throw Missing(); } // Module1.cs:399
    internal static unsafe CWnd* uij(CWnd* a0, int a1) { throw Missing(); } // Module1.cs:399
    internal static unsafe void phz(SolvetorVideoZone* a0) { throw Missing(); } // Module1.cs:425
    internal static unsafe void pia(SolvetorVideoZone* a0, int a1, int a2) { throw Missing(); } // Module1.cs:437
    internal static unsafe void oph(SolvetorPlayback* a0) { throw Missing(); } // Module1.cs:475
    internal static unsafe void omm(SolvetorLiveVideo* a0) { throw Missing(); } // Module1.cs:480
    internal static unsafe void ovo(std.ot* a0, std.ot* a1) { throw Missing(); } // Module1.cs:529
    internal static unsafe void ovs(CSeltaRixDlg* a0, e_SolvetorDlgVolume a1) { throw Missing(); } // Module1.cs:555
    internal static unsafe HBRUSH__* pqs(CmxDialogBox* a0, CDC* a1, CWnd* a2, uint a3) { throw Missing(); } // Module1.cs:579
    internal static unsafe HBRUSH__* uit(CBrush* a0) { throw Missing(); } // Module1.cs:581
    internal static unsafe void uhl(CWnd* a0, uint a1) { throw Missing(); } // Module1.cs:592
    internal static unsafe void uhk(CDialog* a0) { throw Missing(); } // Module1.cs:596
    internal static unsafe std.ow* oww(std.os* a0) { throw Missing(); } // Module1.cs:600
    internal static unsafe bool owx(std.os* a0, std.os* a1) { throw Missing(); } // Module1.cs:604
    internal static unsafe void owu(std.pb* a0) { throw Missing(); } // Module1.cs:622
    internal static unsafe void ovo(std.ot* a0, std.pa* a1, std.pc* a2) { throw Missing(); } // Module1.cs:763
    internal static unsafe void oyb(std.ov* a0, std.ov* a1, int a2) { throw Missing(); } // Module1.cs:780
    internal static unsafe void oxx(std.ov* a0, std.pa* a1) { throw Missing(); } // Module1.cs:781
    internal static unsafe void oyc(std.pb* a0, std.oz* a1) { throw Missing(); } // Module1.cs:793
    internal static unsafe void ond(RunParams* a0) { throw Missing(); } // Module1.cs:980
    internal static unsafe void ojz(std.jq* a0, std._Container_proxy* a1, std._Container_proxy* a2) { throw Missing(); } // Module1.2.cs:43
    internal static unsafe void pap(std.pi* a0, std.pa** a1, std.pa** a2) { throw Missing(); } // Module1.2.cs:54
    internal static unsafe void ovo(std.ot* a0) { throw Missing(); } // Module1.2.cs:76
    internal static unsafe void pah(std.os* a0) { throw Missing(); } // Module1.2.cs:143
    internal static unsafe void paz(std.pi* a0, std.ow* a1, std.pj* a2) { throw Missing(); } // Module1.2.cs:168
    internal static unsafe sbyte* utv(sbyte* a0, int a1) { throw Missing(); } // Module1.2.cs:209
    internal static unsafe sbyte* utw(sbyte* a0, sbyte* a1) { throw Missing(); } // Module1.2.cs:215
    internal static unsafe void uje(CDC* a0, tagRECT* a1, int a2) { throw Missing(); } // Module1.2.cs:274
    internal static unsafe void ugd(CDC* a0, sbyte* a1, int a2, tagRECT* a3, int a4) { throw Missing(); } // Module1.2.cs:276
    internal static unsafe void ujd(CRect* a0, int a1, int a2) { throw Missing(); } // Module1.2.cs:279
    internal static unsafe void ujc(CDC* a0, tagRECT* a1, int a2, int a3) { throw Missing(); } // Module1.2.cs:280
    internal static unsafe tagRECT* ufv(CRect* a0) { throw Missing(); } // Module1.2.cs:280
    internal static unsafe void pcc(SolvetorVideoModel* a0) { throw Missing(); } // Module1.2.cs:292
    internal static unsafe void pce(SolvetorVideoModel* a0) { throw Missing(); } // Module1.2.cs:298
    internal static unsafe SolvetorPlayback** pcr(std.qn* a0, uint a1) { throw Missing(); } // Module1.2.cs:317
    internal static unsafe uint pds(std.qm* a0) { throw Missing(); } // Module1.2.cs:402
    internal static unsafe void pdw(std.qm* a0) { throw Missing(); } // Module1.2.cs:404
    internal static unsafe void pdv(std.qm* a0, uint a1) { throw Missing(); } // Module1.2.cs:407
    internal static unsafe uint ped(std.qn* a0) { throw Missing(); } // Module1.2.cs:447
    internal static unsafe void peh(std.qn* a0) { throw Missing(); } // Module1.2.cs:449
    internal static unsafe void peg(std.qn* a0, uint a1) { throw Missing(); } // Module1.2.cs:452
    internal static unsafe void pgl(std.qo* a0, SolvetorPlayback** a1, SolvetorPlayback** a2) { throw Missing(); } // Module1.2.cs:763
    internal static unsafe void pgm(std.qu* a0, SolvetorLiveVideo** a1, SolvetorLiveVideo** a2) { throw Missing(); } // Module1.2.cs:785
    internal static unsafe SolvetorPlayback** pgo(SolvetorPlayback** a0, SolvetorPlayback** a1, SolvetorPlayback** a2, std.qr* a3, SolvetorPlayback** a4, std._Scalar_ptr_iterator_tag a5) { throw Missing(); } // Module1.2.cs:813
    internal static unsafe SolvetorLiveVideo** pgq(SolvetorLiveVideo** a0, SolvetorLiveVideo** a1, SolvetorLiveVideo** a2, std.qx* a3, SolvetorLiveVideo** a4, std._Scalar_ptr_iterator_tag a5) { throw Missing(); } // Module1.2.cs:831
    internal static unsafe AFX_MSGMAP* phk() { throw Missing(); } // Module1.2.cs:903
    internal static unsafe void pid(SolvetorVideoModel* a0) { throw Missing(); } // Module1.2.cs:915
    internal static unsafe void ujl(CWnd* a0) { throw Missing(); } // Module1.2.cs:925
    internal static unsafe void pby(SolvetorVideoModel* a0, CWnd* a1, int a2) { throw Missing(); } // Module1.2.cs:928
    internal static unsafe void ujk(CWnd* a0, uint a1, CPoint a2) { throw Missing(); } // Module1.2.cs:937
    internal static unsafe void pbz(SolvetorVideoModel* a0, CWnd* a1, CPoint a2) { throw Missing(); } // Module1.2.cs:940
    internal static unsafe void pcd(SolvetorVideoModel* a0, e_QS_PtzCommand a1, uint a2, uint a3) { throw Missing(); } // Module1.2.cs:946
    internal static unsafe void pbs(SolvetorVideoModel* a0, CSize* a1, e_SolvetorDlgVolume a2) { throw Missing(); } // Module1.2.cs:957
    internal static unsafe void pci(SolvetorVideoModel* a0, RunParams* a1, CWnd* a2, bool a3, uint a4) { throw Missing(); } // Module1.2.cs:1041
    internal static unsafe void pbx(SolvetorVideoModel* a0, CWnd* a1, uint a2) { throw Missing(); } // Module1.2.cs:1047
    internal static unsafe void ujj(CWnd* a0, int a1, int a2, int a3) { throw Missing(); } // Module1.2.cs:1052
    internal static unsafe void AtlTraceVA(uint a0, sbyte* a1, int a2, uint a3, uint a4, sbyte* a5, sbyte* a6) { throw Missing(); } // Module1.2.cs:1057
    internal static unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* a0) { throw Missing(); } // Module1.2.cs:1075
    internal static unsafe void pkk(ATL.sz* a0, IUnknown* a1) { throw Missing(); } // Module1.2.cs:1082
    internal static unsafe void pkn(ATL.ta* a0) { throw Missing(); } // Module1.2.cs:1094
    internal static unsafe void pih(int a0) { throw Missing(); } // Module1.2.cs:1106
    internal static unsafe char* SysAllocStringByteLen(sbyte* a0, uint a1) { throw Missing(); } // Module1.2.cs:1127
    internal static unsafe uint SysStringByteLen(char* a0) { throw Missing(); } // Module1.2.cs:1127
    internal static unsafe int VariantCopy(tagVARIANT* a0, tagVARIANT* a1) { throw Missing(); } // Module1.2.cs:1166
    internal static unsafe void pjz(ATL.CHandle* a0, void* a1) { throw Missing(); } // Module1.2.cs:1194
    internal static unsafe void pki(ATL.CRegKey* a0, HKEY__* a1) { throw Missing(); } // Module1.2.cs:1225
    internal static unsafe void pkp(ATL.ta* a0, IUnknown* a1) { throw Missing(); } // Module1.2.cs:1254
    internal static unsafe void pkq(uh* a0) { throw Missing(); } // Module1.2.cs:1264
    internal static unsafe void pkr(uh* a0) { throw Missing(); } // Module1.2.cs:1270
    internal static unsafe void pwc(CmxString* a0, int a1, sbyte* a2) { throw Missing(); } // Module1.2.cs:1317
}
