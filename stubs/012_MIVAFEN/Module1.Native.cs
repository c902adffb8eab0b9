// Stand-ins for the native functions of 012's global Module1 (MFC, ATL, Win32) that the managed code calls and
// that are not in this tree. Those that the tool's jobs reach forward to the MFC stand-in in stubs/NativeSdk
// (windows, messages, splitter panes, the frame, CStringW, CPtrArray, message boxes). Those that no job here
// reaches throw NotSupportedException: the MFC preview dialog and the MFC pages (Win32 resources), the find view
// and the panes it hides, the shade button's drawing, and the tool's C++ members that only they call.
using System;

internal partial class Module1
{
    static unsafe byte* s_moduleState;

    // MFC's CWnd::FromHandle: the block of a window of the stand-in's table, or a temporary one for another WinForms window.
    static unsafe CWnd* CWndFromHandle(HWND__* hWnd)
    {
        CWnd* w = CWnd.FromHandle(hWnd);
        System.Windows.Forms.Control control = w == null ? System.Windows.Forms.Control.FromHandle((IntPtr)hWnd) : null;
        if (control != null)
        {
            w = (CWnd*)NativeArena.Alloc(sizeof(CWnd));
            CWnd.Attach(w, control);
        }
        return w;
    }

    // Win32's MessageBox over a window: the text and caption, the buttons and icon of the MB_ style.
    static unsafe int MessageBoxOver(System.Windows.Forms.Control owner, char* lpText, char* lpCaption, uint uType)
    {
        // Only the button and icon nibbles of uType are read, so MB_DEFBUTTON, modality and the
        // other MB_ flags that Win32's MessageBox honours have no effect here. The values carry
        // over as they are: MB_YESNO|MB_ICONQUESTION (0x24) gives YesNo (4) and Question (0x20).
        System.Windows.Forms.MessageBoxButtons buttons = (System.Windows.Forms.MessageBoxButtons)(uType & 0xF);
        System.Windows.Forms.MessageBoxIcon icon = (System.Windows.Forms.MessageBoxIcon)(uType & 0xF0);
        string text = lpText == null ? "" : new string(lpText), caption = lpCaption == null ? "" : new string(lpCaption);
        System.Windows.Forms.DialogResult result = owner == null ? System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon)
            : System.Windows.Forms.MessageBox.Show(owner, text, caption, buttons, icon);
        return (int)result;
    }

    static Exception Missing() { return new NotSupportedException("012: the MFC half of the tool is not in this tree"); }

    internal static unsafe CWnd* bgt(HWND__* a0) { return CWndFromHandle(a0); }
    /// <summary>
    /// Where Windows would return a value or an error code for GetWindow and the other Win32
    /// functions below that throw, these raise an exception instead.
    /// </summary>
    internal static unsafe HWND__* GetWindow(HWND__* a0, uint a1) { throw Missing(); } // Module1.ResourceViews.cs:184
    internal static unsafe uint anm(CGdiObject* a0) { throw Missing(); } // Module1.ResourceViews.cs:190
    internal static unsafe void GetClientRect(HWND__* a0, tagRECT* a1) { throw Missing(); } // Module1.ResourceViews.cs:200
    internal static unsafe void GetWindowRect(HWND__* a0, tagRECT* a1) { throw Missing(); } // Module1.ResourceViews.cs:229
    /// <summary>
    /// MFC throws a CInvalidArgException object, which a catch for CException* would take; here it
    /// is a .NET ArgumentException that carries only that name.
    /// </summary>
    internal static unsafe void AfxThrowInvalidArgException() { throw new ArgumentException("CInvalidArgException"); }
    internal static unsafe void bhb(CWnd* a0) { throw Missing(); } // Module1.ResourceViews.cs:290
    internal static unsafe CRuntimeClass* bhc() { throw Missing(); } // Module1.ResourceViews.cs:324
    internal static unsafe int bgw(Microsoft.VisualC.MFC.CWinFormsView* a0, tagCREATESTRUCTW* a1) { throw Missing(); } // Module1.ResourceViews.cs:334
    internal static unsafe void bgx(CView* a0) { Microsoft.VisualC.MFC.CWinFormsView.OnInitialUpdate((Microsoft.VisualC.MFC.CWinFormsView*)a0); }
    internal static unsafe int bdl(ATL.bd* a0) { return ATL.CStringW.GetLength((int*)a0); }
    internal static unsafe char* bcw(ATL.bd* a0) { return ATL.CStringW.GetString((int*)a0); }
    internal static unsafe int MessageBoxW(HWND__* a0, char* a1, char* a2, uint a3) { return MessageBoxOver(CWnd.GetControl(a0), a1, a2, a3); }
    internal static unsafe AFX_MSGMAP* ayv() { throw Missing(); } // Module1.ResourceViews.cs:756
    internal static unsafe void bcx(ATL.bc* a0) { ATL.CStringW.Destruct((int*)a0); }
    internal static unsafe AFX_MSGMAP* azd() { throw Missing(); } // Module1.ResourceViews.cs:766
    internal static unsafe void InvalidateRect(HWND__* a0, tagRECT* a1, int a2) { throw Missing(); } // Module1.ResourceViews.cs:807
    internal static unsafe HWND__* GetCapture() { throw Missing(); } // Module1.ResourceViews.cs:815
    internal static unsafe void ReleaseCapture() { throw Missing(); } // Module1.ResourceViews.cs:817
    internal static unsafe int bdi(CWnd* a0) { throw Missing(); } // Module1.ResourceViews.cs:820
    internal static unsafe void bht(CToolTipCtrl* a0, char* a1, CWnd* a2, uint a3) { throw Missing(); } // Module1.ResourceViews.cs:832
    internal static unsafe HWND__* GetParent(HWND__* a0) { throw Missing(); } // Module1.ResourceViews.cs:864
    internal static unsafe HWND__* GetNextDlgGroupItem(HWND__* a0, HWND__* a1, int a2) { throw Missing(); } // Module1.ResourceViews.cs:874
    internal static unsafe int SendMessageW(HWND__* a0, uint a1, uint a2, int a3) { return CWnd.SendMessage(a0, a1, a2, a3); }
    internal static unsafe bool bda(ATL.bd* a0) { return ATL.CStringW.GetLength((int*)a0) == 0; }
    internal static unsafe int BitBlt(HDC__* a0, int a1, int a2, int a3, int a4, HDC__* a5, int a6, int a7, uint a8) { throw Missing(); } // Module1.ResourceViews.cs:946
    internal static unsafe int GetWindowRgn(HWND__* a0, HRGN__* a1) { throw Missing(); } // Module1.ResourceViews.cs:951
    internal static unsafe int bhg(CGdiObject* a0, void* a1) { throw Missing(); } // Module1.ResourceViews.cs:956
    internal static unsafe void* CreateRectRgn(int a0, int a1, int a2, int a3) { throw Missing(); } // Module1.ResourceViews.cs:956
    internal static unsafe CBitmap* bhn(HDC__* a0, void* a1) { throw Missing(); } // Module1.ResourceViews.cs:980
    internal static unsafe void ata(CPreview* a0, object a1, System.EventArgs a2) { throw Missing(); } // SELMEVIA-VELLATRO.cs:38
    internal static unsafe int GetObjectW(void* a0, int a1, void* a2) { throw Missing(); } // Module1.FramePreview.cs:134
    internal static unsafe void beo(CPtrArray* a0, int a1, void* a2) { CPtrArray.SetAtGrow(a0, a1, a2); }
    internal static unsafe void bex(CPtrArray* a0, int a1, int a2) { CPtrArray.SetSize(a0, a1, a2); }
    internal static unsafe void bgi(CSplitterWnd* a0) { throw Missing(); } // Module1.FramePreview.cs:204
    internal static unsafe CResourceList* bgh(CSplitterWnd* a0, int a1, int a2) { return (CResourceList*)CSplitterWnd.GetPane(a0, a1, a2); }
    internal static unsafe CRuntimeClass* bgg() { throw Missing(); } // Module1.FramePreview.cs:298
    internal static unsafe void bfx(CControlBar* a0) { throw Missing(); } // Module1.FramePreview.cs:308
    internal static unsafe int bfm(CFrameWnd* a0, tagCREATESTRUCTW* a1) { return CFrameWnd.PreCreateWindow(a0, a1); }
    internal static unsafe void apo(CMainFrame* a0, int a1) { throw Missing(); } // Module1.FramePreview.cs:329
    internal static unsafe void apr(CMainFrame* a0) { throw Missing(); } // Module1.FramePreview.cs:342
    internal static unsafe int apw(CMainFrame* a0) { throw Missing(); } // Module1.FramePreview.cs:351
    internal static unsafe void aqj(CMainFrame* a0, int a1) { throw Missing(); } // Module1.FramePreview.cs:394
    internal static unsafe void aqk(CMainFrame* a0) { throw Missing(); } // Module1.FramePreview.cs:405
    internal static unsafe void ayx(CmxDynamicSplitter* a0) { throw Missing(); } // Module1.FramePreview.cs:422
    internal static unsafe void ayy(CmxDynamicSplitter* a0) { throw Missing(); } // Module1.FramePreview.cs:426
    /// <summary>
    /// MFC's AfxGetModuleState returns the module's AFX_MODULE_STATE, a large structure. Here it is
    /// one 8-byte block from NativeArena, made on the first call and returned on every later one,
    /// so only those bytes exist.
    /// </summary>
    internal static unsafe byte* AfxGetModuleState() { if (s_moduleState == null) s_moduleState = (byte*)NativeArena.Alloc(8); return s_moduleState; }
    internal static unsafe int PostThreadMessageW(uint a0, uint a1, uint a2, int a3) { throw Missing(); } // Module1.FramePreview.cs:609
    internal static unsafe int bfk(CWnd* a0, char* a1, char* a2, uint a3) { return MessageBoxOver(CWnd.GetControl(a0), a1, a2, a3); }
    internal static unsafe int IsWindowVisible(HWND__* a0) { System.Windows.Forms.Control c = CWnd.GetControl(a0); return c != null && c.Visible ? 1 : 0; }
    internal static unsafe int PostMessageW(HWND__* a0, uint a1, uint a2, int a3) { return CWnd.PostMessage(a0, a1, a2, a3); }
    internal static unsafe void bft(CControlBar* a0, int a1, int a2, int a3, int a4) { System.Windows.Forms.Control c = CWnd.GetControl((CWnd*)a0); if (c != null) c.Padding = new System.Windows.Forms.Padding(a1, a2, a3, a4); }
    internal static unsafe int ary(CToolBar* a0, char* a1) { throw Missing(); } // Module1.FramePreview.cs:678
    internal static unsafe void ass(CPreview* a0) { throw Missing(); } // Module1.FramePreview.cs:747
    internal static unsafe void DestroyIcon(HICON__* a0) { throw Missing(); } // Module1.FramePreview.cs:805
    internal static unsafe void DeleteObject(void* a0) { throw Missing(); } // Module1.FramePreview.cs:809
    internal static unsafe void @delete(void* a0) { NativeArena.Free(a0); }
    internal static unsafe CWnd* bgs(CWnd* a0, int a1) { throw Missing(); } // Module1.FramePreview.cs:819
    internal static unsafe void bgo(CWnd* a0, char* a1) { throw Missing(); } // Module1.FramePreview.cs:825
    internal static unsafe void ayp(CmxFont* a0, CFont* a1) { throw Missing(); } // Module1.FramePreview.cs:903
    internal static unsafe void atp(CPreview.CPreviewDlg* a0, CPreview.CPreviewDlg.ControlType a1) { throw Missing(); } // Module1.FramePreview.cs:908
    internal static unsafe AFX_MSGMAP* atr() { throw Missing(); } // Module1.FramePreview.cs:915
    internal static unsafe void bgn(CDialog* a0) { throw Missing(); } // Module1.FramePreview.cs:920
    internal static unsafe void bgp(int a0, CDC* a1) { throw Missing(); } // Module1.FramePreview.cs:924
    internal static unsafe void bgm(CDialog* a0) { throw Missing(); } // Module1.FramePreview.cs:930
    internal static unsafe CWnd* auw(CWnd* a0, uint a1) { throw Missing(); } // Module1.FramePreview.cs:933
    internal static unsafe void auu(CStatic* a0, HICON__* a1) { throw Missing(); } // Module1.FramePreview.cs:956
    internal static unsafe void auv(CStatic* a0, HBITMAP__* a1) { throw Missing(); } // Module1.FramePreview.cs:960
    internal static unsafe void AssignBuffer(NativeInterop.NativeValue* a0, NativeInterop.NativeValue* a1) { throw Missing(); } // SELMEVIA-VELLATRO.Designer.cs:545
    internal static unsafe void ReleaseBuffer(NativeInterop.NativeValue* a0) { throw Missing(); } // SELMEVIA-VELLATRO.Designer.cs:549
}
