using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

// Stand-ins for what the LTU helpers call and the tree does not hold: the C runtime, Win32 (GDI,
// resources, INI files, messages), ATL's CString under its obfuscated names and the MFC base-class
// members under their obfuscated names. Window calls go to the WinForms-backed MFC stand-in in
// stubs/NativeSdk (CWnd, CButton); the base-class handlers of MFC's defaults, the tooltip, fonts and
// DIB output do nothing. Resource modules do not exist here (none is loaded), nor a main window: the
// program's app and frame are not in the tree.
internal unsafe partial class Module1
{
    // The Cmx scale and its half.
    internal static double dub = 1.0, dtz = 0.5;

    // Windows and GDI.
    internal static CWnd* AfxGetMainWnd() => null;
    internal static int SendMessageA(HWND__* hWnd, uint msg, uint wParam, int lParam) => CWnd.SendMessage(hWnd, msg, wParam, lParam);
    internal static int SetStretchBltMode(HDC__* hdc, int mode) => 1;
    internal static int SetDIBitsToDevice(HDC__* hdc, int x, int y, uint w, uint h, int xSrc, int ySrc, uint startScan, uint lines, void* bits, tagBITMAPINFO* bmi, uint colorUse) => (int)lines;
    internal static int StretchDIBits(HDC__* hdc, int x, int y, int w, int h, int xSrc, int ySrc, int wSrc, int hSrc, void* bits, tagBITMAPINFO* bmi, uint colorUse, uint rop) => hSrc;
    // A DIB's pixel bits follow its header (+52: size first) and its palette.
    internal static void* fza(CmxDib* b)
    {
        int header = *(int*)((byte*)b + 52);
        return (void*)(header + *(int*)header + Dib_GetPaletteSize(b));
    }

    // ATL CString under its obfuscated names fi (and gv for its base), over the buffer table in
    // stubs/Win32/Module1.Shared.cs.
    static string CStringText(int slot) => slot > 0 && slot < s_strings.Count && s_strings[slot] != IntPtr.Zero ? new string((sbyte*)s_strings[slot]) : "";
    internal static void gcj(ATL.fi* s) { s->m_pszData = 0; CStringSet(&s->m_pszData, ""); }
    internal static void gcj(ATL.fi* s, ATL.fi* src) { s->m_pszData = 0; CStringSet(&s->m_pszData, CStringText(src->m_pszData)); }
    internal static void gcj(ATL.fi* s, sbyte ch, int nRepeat) { s->m_pszData = 0; CStringSet(&s->m_pszData, new string((char)(byte)ch, Math.Max(nRepeat, 0))); }
    internal static void gcj(ATL.fi* s, sbyte* lpch, int nLength) { s->m_pszData = 0; CStringSet(&s->m_pszData, new string(lpch, 0, nLength)); }
    internal static void gcj(ATL.fi* s, byte* psz) => gcj(s, (sbyte*)psz);
    internal static void gcj(ATL.fi* s, char* lpsz) { s->m_pszData = 0; CStringSet(&s->m_pszData, lpsz == null ? "" : new string(lpsz)); }
    internal static void gcj(ATL.fi* s, sbyte* lpsz) { s->m_pszData = 0; CStringSet(&s->m_pszData, lpsz == null ? "" : new string(lpsz)); }
    internal static void gck(ATL.fi* s)
    {
        if (s->m_pszData > 0 && s->m_pszData < s_strings.Count) { Marshal.FreeHGlobal(s_strings[s->m_pszData]); s_strings[s->m_pszData] = IntPtr.Zero; }
        s->m_pszData = 0;
    }
    internal static void gcv(ATL.fi* s, sbyte* psz) => CStringSet(&s->m_pszData, psz == null ? "" : new string(psz));
    internal static sbyte* gci(ATL.gv* s)
    {
        if (s->m_pszData <= 0 || s->m_pszData >= s_strings.Count || s_strings[s->m_pszData] == IntPtr.Zero) CStringSet(&s->m_pszData, "");
        return (sbyte*)s_strings[s->m_pszData];
    }
    internal static int gdd(ATL.fi* s, sbyte* psz) => string.CompareOrdinal(CStringText(s->m_pszData), new string(psz));
    internal static sbyte* ggm(ATL.gv* s, int minLength) => CStringBuffer(&s->m_pszData, minLength);
    internal static void gfx(ATL.gv* s, int newLength) { if (newLength >= 0) gci(s)[newLength] = 0; }

    // A font copy: the handle that the CFont holds.
    internal static void fsi(CmxFont* dst, CFont* src) { if (src != null) *(CFont*)dst = *src; }

    // MFC base-class members.
    static AFX_MSGMAP s_viewMap, s_shadeButtonMap;
    static CRuntimeClass s_formViewClass;
    internal static AFX_MSGMAP* fpp() { fixed (AFX_MSGMAP* p = &s_viewMap) return p; }
    internal static AFX_MSGMAP* fsk() { fixed (AFX_MSGMAP* p = &s_viewMap) return p; }
    internal static AFX_MSGMAP* fvk() { fixed (AFX_MSGMAP* p = &s_shadeButtonMap) return p; }
    internal static CRuntimeClass* gna() { fixed (CRuntimeClass* p = &s_formViewClass) return p; }
    internal static void gcn(CWnd* w, CDataExchange* pDX) { }
    internal static CWnd* gcl(CWnd* w, int nID) => CWnd.GetDlgItem(w, nID);
    internal static int gde(CWnd* w) => CWnd.GetDlgCtrlID(w);
    internal static int gdi(CWnd* w, int nCmdShow) => CWnd.ShowWindow(w, nCmdShow);
    internal static int gdj(CWnd* w, int bEnable) => CWnd.EnableWindow(w, bEnable);
    internal static HBRUSH__* gdk(CWnd* w, CDC* pDC, CWnd* pWnd, uint nCtlColor) => null;
    internal static void geu(CWnd* w, int bErase) => CWnd.Invalidate(w, bErase);
    internal static void gey(CWnd* w, uint nType, int cx, int cy) { }
    internal static void gfz(CWnd* w) => CWnd.UpdateWindow(w);
    internal static void gjj(CWnd* w, CFont* pFont, int bRedraw) { }
    internal static CWnd* gjm(CWnd* w, uint nCmd) => CWnd.GetWindow(w, nCmd);
    internal static CFont* gkk(CWnd* w) => null;
    internal static void gkn(CWnd* w, uint nFlags, CPoint point) { }
    internal static int gkp(CWnd* w, tagMSG* pMsg) => 0;
    internal static uint gnn(CWnd* w) => 0;
    internal static void gnq(CWnd* w, uint nChar, uint nRepCnt, uint nFlags) { }
    // Accessibility: no accessible object exists (E_NOTIMPL), with no children.
    internal static int gms(CWnd* w, tagVARIANT varChild, IDispatch** ppdispChild) => unchecked((int)0x80004001);
    internal static int gmr(CWnd* w) => 0;
    internal static int gmt(CWnd* w, tagVARIANT varChild, char** pszName) => unchecked((int)0x80004001);
    internal static int gmu(CWnd* w, tagVARIANT varChild, int* pxLeft, int* pyTop, int* pcxWidth, int* pcyHeight) => unchecked((int)0x80004001);
    internal static int gmv(CWnd* w, int xLeft, int yTop, tagVARIANT* pvarChild) => unchecked((int)0x80004001);
    internal static void gmd(CToolTipCtrl* t, int bActivate) { }
    internal static void gmf(CToolTipCtrl* t, tagMSG* pMsg) { }
    internal static void gmh(CToolTipCtrl* t) { }
    internal static void gmg(CToolTipCtrl* t, sbyte* text, CWnd* w, uint nIDTool) { }
    internal static void gmk(CCtrlView* v, CDumpContext* dc) { }
    internal static void gml(CCtrlView* v) { }
    internal static void gnd(CFormView* v) { }
    internal static void gne(CFormView* v, CDumpContext* dc) { }
    internal static void gnf(CFormView* v) { }
    internal static void gng(CFormView* v) { }
    internal static void gnj(CEdit* e, int nChars) { }
    internal static int gkf(CView* v, tagCREATESTRUCTA* cs) => 1;
    internal static int gjx(CDC* dc, int nBkMode) => 0;
    internal static void gns(CButton* b, int nCheck) => CButton.SetCheck(b, nCheck);
    internal static void foz(CCommonDialog* d) { }
}
