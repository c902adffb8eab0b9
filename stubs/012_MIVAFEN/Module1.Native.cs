// Stand-ins for the native functions of 012's global Module1 (MFC, Win32 and the tool's C++ half) that the
// managed code calls and that are not in this tree. Each throws NotSupportedException: the MFC program
// that would run them is missing.
using System;

internal partial class Module1
{
    static Exception Missing() { return new NotSupportedException("012: the MFC half of the tool is not in this tree"); }

    internal static unsafe CWnd* bgt(HWND__* a0) { throw Missing(); } // Module1.3.cs:184
    internal static unsafe HWND__* GetWindow(HWND__* a0, uint a1) { throw Missing(); } // Module1.3.cs:184
    internal static unsafe uint anm(CGdiObject* a0) { throw Missing(); } // Module1.3.cs:190
    internal static unsafe void GetClientRect(HWND__* a0, tagRECT* a1) { throw Missing(); } // Module1.3.cs:200
    internal static unsafe void GetWindowRect(HWND__* a0, tagRECT* a1) { throw Missing(); } // Module1.3.cs:229
    internal static unsafe void AfxThrowInvalidArgException() { throw Missing(); } // Module1.3.cs:249
    internal static unsafe void bhb(CWnd* a0) { throw Missing(); } // Module1.3.cs:290
    internal static unsafe CRuntimeClass* bhc() { throw Missing(); } // Module1.3.cs:324
    internal static unsafe AFX_MSGMAP* awc() { throw Missing(); } // Module1.3.cs:329
    internal static unsafe int bgw(Microsoft.VisualC.MFC.CWinFormsView* a0, tagCREATESTRUCTW* a1) { throw Missing(); } // Module1.3.cs:334
    internal static unsafe void bgx(CView* a0) { throw Missing(); } // Module1.3.cs:350
    internal static unsafe System.Collections.Hashtable aky(CLTUVMWDoc* a0, int a1) { throw Missing(); } // Module1.3.cs:453
    internal static unsafe AFX_MSGMAP* axx() { throw Missing(); } // Module1.3.cs:649
    internal static unsafe int bdl(ATL.bd* a0) { throw Missing(); } // Module1.3.cs:705
    internal static unsafe char* bcw(ATL.bd* a0) { throw Missing(); } // Module1.3.cs:706
    internal static unsafe int MessageBoxW(HWND__* a0, char* a1, char* a2, uint a3) { throw Missing(); } // Module1.3.cs:751
    internal static unsafe AFX_MSGMAP* ayv() { throw Missing(); } // Module1.3.cs:756
    internal static unsafe void bcx(ATL.bc* a0) { throw Missing(); } // Module1.3.cs:761
    internal static unsafe AFX_MSGMAP* azd() { throw Missing(); } // Module1.3.cs:766
    internal static unsafe void InvalidateRect(HWND__* a0, tagRECT* a1, int a2) { throw Missing(); } // Module1.3.cs:807
    internal static unsafe HWND__* GetCapture() { throw Missing(); } // Module1.3.cs:815
    internal static unsafe void ReleaseCapture() { throw Missing(); } // Module1.3.cs:817
    internal static unsafe int bdi(CWnd* a0) { throw Missing(); } // Module1.3.cs:820
    internal static unsafe void bht(CToolTipCtrl* a0, char* a1, CWnd* a2, uint a3) { throw Missing(); } // Module1.3.cs:832
    internal static unsafe HWND__* GetParent(HWND__* a0) { throw Missing(); } // Module1.3.cs:864
    internal static unsafe HWND__* GetNextDlgGroupItem(HWND__* a0, HWND__* a1, int a2) { throw Missing(); } // Module1.3.cs:874
    internal static unsafe int SendMessageW(HWND__* a0, uint a1, uint a2, int a3) { throw Missing(); } // Module1.3.cs:892
    internal static unsafe bool bda(ATL.bd* a0) { throw Missing(); } // Module1.3.cs:910
    internal static unsafe int BitBlt(HDC__* a0, int a1, int a2, int a3, int a4, HDC__* a5, int a6, int a7, uint a8) { throw Missing(); } // Module1.3.cs:946
    internal static unsafe int GetWindowRgn(HWND__* a0, HRGN__* a1) { throw Missing(); } // Module1.3.cs:951
    internal static unsafe int bhg(CGdiObject* a0, void* a1) { throw Missing(); } // Module1.3.cs:956
    internal static unsafe void* CreateRectRgn(int a0, int a1, int a2, int a3) { throw Missing(); } // Module1.3.cs:956
    internal static unsafe CBitmap* bhn(HDC__* a0, void* a1) { throw Missing(); } // Module1.3.cs:980
    internal static unsafe void ata(CPreview* a0, object a1, System.EventArgs a2) { throw Missing(); } // SELMEVIA-VELLATRO.cs:38
    internal static unsafe int GetObjectW(void* a0, int a1, void* a2) { throw Missing(); } // Module1.2.cs:134
    internal static unsafe void beo(CPtrArray* a0, int a1, void* a2) { throw Missing(); } // Module1.2.cs:159
    internal static unsafe void bex(CPtrArray* a0, int a1, int a2) { throw Missing(); } // Module1.2.cs:189
    internal static unsafe void bgi(CSplitterWnd* a0) { throw Missing(); } // Module1.2.cs:204
    internal static unsafe CResourceList* bgh(CSplitterWnd* a0, int a1, int a2) { throw Missing(); } // Module1.2.cs:212
    internal static unsafe CRuntimeClass* bgg() { throw Missing(); } // Module1.2.cs:298
    internal static unsafe AFX_MSGMAP* aov() { throw Missing(); } // Module1.2.cs:303
    internal static unsafe void bfx(CControlBar* a0) { throw Missing(); } // Module1.2.cs:308
    internal static unsafe void ayh(int a0, object a1) { throw Missing(); } // Module1.2.cs:313
    internal static unsafe int bfm(CFrameWnd* a0, tagCREATESTRUCTW* a1) { throw Missing(); } // Module1.2.cs:318
    internal static unsafe void apo(CMainFrame* a0, int a1) { throw Missing(); } // Module1.2.cs:329
    internal static unsafe void apr(CMainFrame* a0) { throw Missing(); } // Module1.2.cs:342
    internal static unsafe int apw(CMainFrame* a0) { throw Missing(); } // Module1.2.cs:351
    internal static unsafe void awr(int a0) { throw Missing(); } // Module1.2.cs:382
    internal static unsafe void aws(int a0) { throw Missing(); } // Module1.2.cs:387
    internal static unsafe void aqj(CMainFrame* a0, int a1) { throw Missing(); } // Module1.2.cs:394
    internal static unsafe void aqk(CMainFrame* a0) { throw Missing(); } // Module1.2.cs:405
    internal static unsafe void ayx(CmxDynamicSplitter* a0) { throw Missing(); } // Module1.2.cs:422
    internal static unsafe void ayy(CmxDynamicSplitter* a0) { throw Missing(); } // Module1.2.cs:426
    internal static unsafe void aww(int a0, int a1, SortingType a2) { throw Missing(); } // Module1.2.cs:463
    internal static unsafe int awt(int a0) { throw Missing(); } // Module1.2.cs:464
    internal static unsafe byte* AfxGetModuleState() { throw Missing(); } // Module1.2.cs:602
    internal static unsafe int PostThreadMessageW(uint a0, uint a1, uint a2, int a3) { throw Missing(); } // Module1.2.cs:609
    internal static unsafe int bfk(CWnd* a0, char* a1, char* a2, uint a3) { throw Missing(); } // Module1.2.cs:624
    internal static unsafe int IsWindowVisible(HWND__* a0) { throw Missing(); } // Module1.2.cs:650
    internal static unsafe int PostMessageW(HWND__* a0, uint a1, uint a2, int a3) { throw Missing(); } // Module1.2.cs:655
    internal static unsafe void bft(CControlBar* a0, int a1, int a2, int a3, int a4) { throw Missing(); } // Module1.2.cs:667
    internal static unsafe int ary(CToolBar* a0, char* a1) { throw Missing(); } // Module1.2.cs:678
    internal static unsafe AFX_MSGMAP* asi() { throw Missing(); } // Module1.2.cs:710
    internal static unsafe void ass(CPreview* a0) { throw Missing(); } // Module1.2.cs:747
    internal static unsafe void DestroyIcon(HICON__* a0) { throw Missing(); } // Module1.2.cs:805
    internal static unsafe void DeleteObject(void* a0) { throw Missing(); } // Module1.2.cs:809
    internal static unsafe void @delete(void* a0) { throw Missing(); } // Module1.2.cs:812
    internal static unsafe CWnd* bgs(CWnd* a0, int a1) { throw Missing(); } // Module1.2.cs:819
    internal static unsafe void bgo(CWnd* a0, char* a1) { throw Missing(); } // Module1.2.cs:825
    internal static unsafe void ayp(CmxFont* a0, CFont* a1) { throw Missing(); } // Module1.2.cs:903
    internal static unsafe void atp(CPreview.CPreviewDlg* a0, CPreview.CPreviewDlg.ControlType a1) { throw Missing(); } // Module1.2.cs:908
    internal static unsafe AFX_MSGMAP* atr() { throw Missing(); } // Module1.2.cs:915
    internal static unsafe void bgn(CDialog* a0) { throw Missing(); } // Module1.2.cs:920
    internal static unsafe void bgp(int a0, CDC* a1) { throw Missing(); } // Module1.2.cs:924
    internal static unsafe void bgm(CDialog* a0) { throw Missing(); } // Module1.2.cs:930
    internal static unsafe CWnd* auw(CWnd* a0, uint a1) { throw Missing(); } // Module1.2.cs:933
    internal static unsafe void auu(CStatic* a0, HICON__* a1) { throw Missing(); } // Module1.2.cs:956
    internal static unsafe void auv(CStatic* a0, HBITMAP__* a1) { throw Missing(); } // Module1.2.cs:960
    internal static unsafe void AssignBuffer(NativeInterop.NativeValue* a0, NativeInterop.NativeValue* a1) { throw Missing(); } // SELMEVIA-VELLATRO.Designer.cs:545
    internal static unsafe void ReleaseBuffer(NativeInterop.NativeValue* a0) { throw Missing(); } // SELMEVIA-VELLATRO.Designer.cs:549
    internal static unsafe void MessageError(CWnd* pParent, uint uIDString, uint nTypeIcon) { throw Missing(); } // Module1.3.cs:695
}
