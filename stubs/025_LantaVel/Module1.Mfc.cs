using System;
using System.Drawing;
using System.Windows.Forms;

// Stand-ins for the MFC members that 025's files call under their own short names, forwarded to the MFC stand-in
// in NativeSdk (CWnd, CDialog, CButton, CDC, CListCtrl). A window is passed as its block or as the block's
// address kept in an int. The base handlers that a class's handler passes a message on to (MFC's CWnd::OnX,
// which run Default) have nothing left to do once WinForms has handled the message, as in MFC.
internal unsafe partial class Module1
{
    // Enable, show, messages, parent.
    internal static int bkme(CWnd* w, int bEnable) { return CWnd.EnableWindow(w, bEnable); }
    internal static int bkme(int w, int bEnable) { return CWnd.EnableWindow((CWnd*)w, bEnable); }
    internal static int bkkp(CWnd* w, int nCmdShow) { return CWnd.ShowWindow(w, nCmdShow); }
    internal static int bkkp(int w, int nCmdShow) { return CWnd.ShowWindow((CWnd*)w, nCmdShow); }
    internal static int bkko(CWnd* w, uint message, uint wParam, int lParam) { return w == null ? 0 : CWnd.SendMessage(w, message, wParam, lParam); }
    internal static int bkko(int w, uint message, uint wParam, int lParam) { return bkko((CWnd*)w, message, wParam, lParam); }
    internal static int bkko(CWnd* w, int message, uint wParam, int lParam) { return bkko(w, (uint)message, wParam, lParam); }
    internal static int bkmb(CWnd* w, uint message, uint wParam, int lParam) { return CWnd.PostMessage(w, message, wParam, lParam); }
    internal static int SendMessage(HWND__* h, uint message, uint wParam, int lParam)
    {
        // BM_CLICK: the button is clicked as a user clicks it.
        if (message == CWnd.BM_CLICK) { CWnd.Click(CWnd.FromHandle(h)); return 0; }
        return CWnd.SendMessage(h, message, wParam, lParam);
    }
    internal static CWnd* bklq(CWnd* w) { return CWnd.GetParent(w); }
    internal static void bklw(int w, int parent) { CWnd.SetParent((CWnd*)w, (CWnd*)parent); }

    /// <summary>SetOwner: a top-level window follows its owner's form.</summary>
    internal static void bklv(int w, int owner)
    {
        Form form = CWnd.GetControl((CWnd*)w) as Form;
        Control c = CWnd.GetControl((CWnd*)owner);
        if (form != null && form.TopLevel) form.Owner = c == null ? null : c.FindForm();
    }

    internal static int bkky(int w, int pWndInsertAfter, int x, int y, int cx, int cy, uint nFlags) { return CWnd.SetWindowPos((CWnd*)w, (CWnd*)pWndInsertAfter, x, y, cx, cy, nFlags); }
    internal static void bkor(CWnd* w, tagRECT* r, int bRepaint) { CWnd.MoveWindow(w, r, bRepaint); }
    internal static void bkom(CWnd* w, int bErase) { CWnd.Invalidate(w, bErase); }
    internal static int bkni(CWnd* w) { return CWnd.DestroyWindow(w); }
    internal static int bkpx(CWnd* w) { return CWnd.IsWindowEnabled(w); }
    internal static CWnd* bkpz() { return CWnd.GetFocus(); }
    internal static CWnd* bkrx(CWnd* w) { return CWnd.SetFocus(w); }
    internal static int bkqa(CWnd* w, uint nIDEvent) { return CWnd.KillTimer(w, nIDEvent); }
    internal static uint bkqb(CWnd* w, uint nIDEvent, uint nElapse, int lpfnTimer) { return CWnd.SetTimer(w, nIDEvent, nElapse); }

    // Buttons.
    internal static int bknj(CButton* b) { return CButton.GetCheck(b); }
    internal static void bknk(CButton* b, int nCheck) { CButton.SetCheck(b, nCheck); }

    // Dialogs: CDialog::OnOK, EndDialog, PreTranslateMessage.
    internal static void bkle(CDialog* d) { CDialog.UpdateData(d, 1); CDialog.EndDialog(d, CDialog.IDOK); }
    internal static void bkqt(CmxDialogBox* d, int nResult) { CDialog.EndDialog((CDialog*)d, nResult); }
    internal static int bkpn(CDialog* d, tagMSG* pMsg) { return 0; }
    internal static void CDialog_DoDataExchange(CWnd* w, CDataExchange* pDX) { }
    internal static CRuntimeClass* CDialog_GetThisClass() { return null; }

    // Base handlers (CWnd::OnX through Default).
    internal static void bklu(CWnd* w, uint nType, int cx, int cy) { }
    internal static int bknn(CWnd* w, uint wParam, int lParam) { return 0; }
    internal static int bkog(CWnd* w, uint nFlags, short zDelta, CPoint pt) { return 0; }
    internal static void bkoh(CWnd* w, uint nFlags, CPoint point) { }
    internal static void bkok(CWnd* w, uint nFlags, CPoint point) { }
    internal static void bkol(CWnd* w, tagWINDOWPOS* lpwndpos) { }
    internal static void bkou(CWnd* w, int bShow, uint nStatus) { }
    internal static void bkpe(CWnd* w, uint nState, CWnd* pWndOther, int bMinimized) { }
    internal static void bkpr(CWnd* w, uint nID, int lParam) { }
    internal static void bkue(CWnd* w, uint nChar, uint nRepCnt, uint nFlags) { }
    internal static void bkuf(CWnd* w, CWnd* pNewWnd) { }
    internal static int bkrz(CWnd* w) { return 0; }

    // CRect.
    internal static int bkkw(CRect* r) { return r->right - r->left; }
    internal static int bkkx(CRect* r) { return r->bottom - r->top; }

    // Edit, list, tracker.
    internal static void bkwd(CEdit* e) { CWnd.DestroyWindow((CWnd*)e); }
    internal static int bkyh(CListCtrl* l) { return CListCtrl.GetItemCount(l); }

    /// <summary>SetItemState(nItem, state, mask): LVIS_FOCUSED (1) and LVIS_SELECTED (2).</summary>
    internal static int bkyj(CListCtrl* l, int nItem, uint nState, uint nMask)
    {
        ListView view = CWnd.GetControl((CWnd*)l) as ListView;
        if (view == null || nItem < 0 || nItem >= view.Items.Count) return 0;
        if ((nMask & 2) != 0) view.Items[nItem].Selected = (nState & 2) != 0;
        if ((nMask & 1) != 0) view.Items[nItem].Focused = (nState & 1) != 0;
        return 1;
    }

    internal static void blks(CRectTracker* t) { }

    // CString (ATL.fd / ATL.fe): the slot holds the text's NativeArena address, 0 when empty.
    private static sbyte* s_pEmpty;

    internal static sbyte* bklj(ATL.fe* s)
    {
        int p = *(int*)s;
        if (p != 0) return (sbyte*)p;
        if (s_pEmpty == null) s_pEmpty = NewAnsi("");
        return s_pEmpty;
    }

    internal static ATL.fd* bkmm(ATL.fd* s, sbyte* text)
    {
        int old = *(int*)s;
        *(int*)s = text == null || text[0] == 0 ? 0 : (int)NewAnsi(Ansi(text));
        if (old != 0) NativeArena.Free((void*)old);
        return s;
    }

    internal static int bkpc(ATL.fd* s, sbyte* text) { return string.CompareOrdinal(Ansi(bklj((ATL.fe*)s)), Ansi(text) ?? ""); }
}

internal unsafe partial class Module1
{
    // The mouse capture (WinForms releases it itself when the button comes up) and the base left-button handlers
    // of the Cmx dialog (CDialog::OnLButtonUp through Default).
    internal static int ReleaseCapture() { return 1; }
    internal static void bkqz(CmxDialogBox* b, uint nFlags, CPoint point) { }
    internal static void bkqy(CmxDialogBox* b, uint nFlags, CPoint point) { }
}

internal unsafe partial class Module1
{
    internal static int bkmb(int w, uint message, uint wParam, int lParam) { return CWnd.PostMessage((CWnd*)w, message, wParam, lParam); }

    // Handles kept in ints (the application's quit event): the Win32 handle is closed.
    internal static int CloseHandle(int h) { return CloseHandle((void*)h); }

    // The crash reporter (VnCrashReport, not on this machine): its wrapper's teardown and its handler's report.
    internal static void bhtz(VnCrashReportWrapper* w) { }
    internal static void bhqs(VnCrashReportHandler* h, _EXCEPTION_POINTERS* exp) { }
}
