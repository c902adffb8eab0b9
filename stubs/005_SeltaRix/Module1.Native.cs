// Stand-ins for the native functions of 005's Module1 that are outside code: the C runtime, MFC (the WinForms-backed
// stand-in of stubs/NativeSdk: CWnd, CDialog, CDC, CClientDC), Win32's message box, the SDK (CqRecorder's ping answer,
// CqxStream's teardown) and the bases of the Cmx/Cqm control kits that 005's classes derive from (their shade button,
// dialog box and string), which add nothing here to what MFC's bases do. STL and ATL: Module1.Stl.cs.
using System;
using System.Windows.Forms;

internal unsafe partial class Module1
{
    // C runtime.
    internal static unsafe sbyte* memcpy(sbyte* a0, sbyte* a1, uint a2) { Buffer.MemoryCopy(a1, a0, a2, a2); return a0; }
    internal static unsafe sbyte* memmove(sbyte* a0, sbyte* a1, uint a2)
    {
        if (a0 < a1) for (uint i = 0; i < a2; i++) a0[i] = a1[i];
        else for (uint i = a2; i > 0; i--) a0[i - 1] = a1[i - 1];
        return a0;
    }
    internal static unsafe sbyte* utu(sbyte* a0, int a1) // strchr
    {
        for (; ; a0++) { if (*a0 == (sbyte)a1) return a0; if (*a0 == 0) return null; }
    }
    internal static unsafe sbyte* utv(sbyte* a0, int a1) // strrchr
    {
        sbyte* found = null;
        for (; ; a0++) { if (*a0 == (sbyte)a1) found = a0; if (*a0 == 0) return found; }
    }
    internal static unsafe sbyte* utw(sbyte* a0, sbyte* a1) // strstr
    {
        for (; *a0 != 0 || *a1 == 0; a0++)
        {
            int i = 0;
            while (a1[i] != 0 && a0[i] == a1[i]) i++;
            if (a1[i] == 0) return a0;
            if (*a0 == 0) break;
        }
        return null;
    }

    // MFC: windows and dialogs.
    internal static unsafe void ugm(CButton* a0) { if (((CWnd*)a0)->m_hWnd != null) CWnd.DestroyWindow((CWnd*)a0); } // ~CButton
    internal static unsafe void uir(CDialog* a0) { if (((CWnd*)a0)->m_hWnd != null) CWnd.DestroyWindow((CWnd*)a0); } // ~CDialog
    internal static unsafe void uiq(CWnd* a0, CDataExchange* a1) { } // CWnd::DoDataExchange: no control of its own
    internal static unsafe void DDX_Control(CDataExchange* a0, int a1, CWnd* a2) { CDataExchange.DDX_Control(a0, a1, a2); }
    internal static unsafe int uhe(CWinApp* a0) { return 0; } // CWinApp::ExitInstance: the exit code
    internal static unsafe void uho(CWnd* a0, int a1) { if (a0 != null) CWnd.EnableWindow(a0, a1); }
    internal static unsafe CWnd* uij(CWnd* a0, int a1) { return CWnd.GetDlgItem(a0, a1); }
    internal static unsafe void uhl(CWnd* a0, uint a1) { CWnd.KillTimer(a0, a1); }
    internal static unsafe void uhk(CDialog* a0) { CDialog.EndDialog(a0, CDialog.IDCANCEL); } // CDialog::OnCancel
    internal static unsafe void uhc(CWnd* a0, uint a1, SolvetorPlayback* a2, uint a3) { CWnd.PostMessage(a0->m_hWnd, a1, (uint)a2, (int)a3); }
    internal static unsafe void ujl(CWnd* a0) { } // CWnd::OnPaint: the control has painted itself
    internal static unsafe void ujk(CWnd* a0, uint a1, CPoint a2) { } // CWnd::OnLButtonUp: nothing more
    internal static unsafe void ujj(CWnd* a0, int a1, int a2, int a3) { CWnd.RedrawWindow(a0, (tagRECT*)a1, (void*)a2, (uint)a3); }

    // MFC: drawing.
    internal static unsafe void uje(CDC* a0, tagRECT* a1, int a2) { CDC.FillSolidRect(a0, a1, (uint)a2); }
    internal static unsafe void ugd(CDC* a0, sbyte* a1, int a2, tagRECT* a3, int a4) { CDC.DrawText(a0, a1, a2, a3, (uint)a4); }
    internal static unsafe void ujc(CDC* a0, tagRECT* a1, int a2, int a3) { CDC.Draw3dRect(a0, a1, (uint)a2, (uint)a3); }
    internal static unsafe void ujd(CRect* a0, int a1, int a2) { a0->left += a1; a0->top += a2; a0->right -= a1; a0->bottom -= a2; } // DeflateRect
    internal static unsafe tagRECT* ufv(CRect* a0) { return (tagRECT*)a0; }
    internal static unsafe HBRUSH__* uit(CBrush* a0) { return a0 == null ? null : (HBRUSH__*)*(int*)((byte*)a0 + 4); } // GetSafeHandle

    // Win32: a modal message box; the type's low bits choose the buttons (MB_OK ... MB_RETRYCANCEL) and the icon
    // (MB_ICONHAND ... MB_ICONASTERISK); the answer is the button's ID (IDOK 1 ... IDNO 7).
    internal static unsafe int MessageBoxA(HWND__* a0, sbyte* a1, sbyte* a2, uint a3)
    {
        MessageBoxButtons[] buttons = { MessageBoxButtons.OK, MessageBoxButtons.OKCancel, MessageBoxButtons.AbortRetryIgnore,
            MessageBoxButtons.YesNoCancel, MessageBoxButtons.YesNo, MessageBoxButtons.RetryCancel };
        MessageBoxIcon[] icons = { MessageBoxIcon.None, MessageBoxIcon.Error, MessageBoxIcon.Question, MessageBoxIcon.Warning, MessageBoxIcon.Information };
        Control owner = CWnd.GetControl(a0);
        string text = a1 == null ? "" : new string(a1), caption = a2 == null ? "Error" : new string(a2);
        MessageBoxButtons b = buttons[Math.Min(a3 & 0xF, 5u)];
        MessageBoxIcon icon = icons[Math.Min((a3 >> 4) & 0xF, 4u)];
        return (int)(owner != null && owner.Visible ? System.Windows.Forms.MessageBox.Show(owner, text, caption, b, icon) : System.Windows.Forms.MessageBox.Show(text, caption, b, icon));
    }

    // The SDK: the recorder answers the Nucleus's ping on its session; a stream's teardown leaves it off.
    internal static unsafe void sdm(CqRecorder* a0, s_QS_Session* a1, uint a2) { a0->OnPingReport((uint)a1, a2); }
    internal static unsafe void ono(CqxStream* a0) { a0->eStatus = CqxStream.e_Status.Status_Off; }

    // The control kits' bases: the shade button is a push button, the dialog boxes are dialogs with the face brush
    // (COLOR_BTNFACE + 1, as Windows numbers system-colour brushes), CmxString holds a copy of its text at +0.
    internal static unsafe void pna(CmxShadeButton* a0) { }
    internal static unsafe void poc(CmxShadeButton* a0, uint a1, CPoint a2) { }
    internal static unsafe void pod(CmxShadeButton* a0, uint a1, CPoint a2) { }
    internal static unsafe HBRUSH__* pqs(CmxDialogBox* a0, CDC* a1, CWnd* a2, uint a3) { return (HBRUSH__*)16; }
    internal static unsafe void tpv(CqmDialogBox* a0, CDataExchange* a1) { uiq((CWnd*)a0, a1); }
    internal static unsafe void pwc(CmxString* a0, int a1, sbyte* a2)
    {
        sbyte* copy = (sbyte*)NativeArena.Alloc(a1 + 1);
        memcpy(copy, a2, (uint)a1);
        NativeArena.Free((void*)*(int*)a0);
        *(int*)a0 = (int)copy;
    }
}
