using System.Runtime.InteropServices;
using System.Windows.Forms;

// Stand-in for MFC's frame window class CFrameWnd, backed by a WinForms Form: a CWnd block (200 bytes, a derived
// frame's own fields after it) tied to the form. Its control bars dock at its edges (CToolBar, CStatusBar) and
// its client window (a splitter, CSplitterWnd) fills the rest.
[StructLayout(LayoutKind.Sequential, Size = 200)]
public unsafe struct CFrameWnd
{
    public const int WS_MAXIMIZE = 0x01000000;
    const uint WM_CREATE = 0x0001;

    /// <summary>MFC's base PreCreateWindow: the window's creation parameters stay as given.</summary>
    public static int PreCreateWindow(CFrameWnd* f, tagCREATESTRUCTW* cs)
    {
        return 1;
    }

    /// <summary>
    /// MFC's Create: the frame's window with its title and the size and style of cs (WS_MAXIMIZE maximizes it);
    /// it gets WM_CREATE through its class's message map, where a frame makes its bars and client windows.
    /// </summary>
    public static int Create(CFrameWnd* f, string lpszWindowName, tagCREATESTRUCTW* cs)
    {
        Form form = new Form { Text = lpszWindowName, StartPosition = FormStartPosition.WindowsDefaultLocation };
        if (cs->cx > 0 && cs->cy > 0) form.Size = new System.Drawing.Size(cs->cx, cs->cy);
        if ((cs->style & WS_MAXIMIZE) != 0) form.WindowState = FormWindowState.Maximized;
        CWnd.Attach((CWnd*)f, form);
        CWnd.SendMessage((CWnd*)f, WM_CREATE, 0, 0);
        return 1;
    }

    /// <summary>MFC's SetTitle with the caption it updates.</summary>
    public static void SetTitle(CFrameWnd* f, string lpszTitle)
    {
        Control form = CWnd.GetControl((CWnd*)f);
        if (form != null) form.Text = lpszTitle;
    }
}
