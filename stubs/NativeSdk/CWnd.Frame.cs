using System;
using System.Drawing;
using System.Windows.Forms;

// The part of the MFC stand-in's CWnd that 025 adds: parent and child windows, place and z-order (SetWindowPos),
// focus, the enabled and visible states, posting to a window block, and the base handlers that MFC's CWnd runs
// when a class's handler passes a message on (Default).
public unsafe partial struct CWnd
{
    public const uint SWP_NOSIZE = 0x0001, SWP_NOMOVE = 0x0002, SWP_NOZORDER = 0x0004, SWP_SHOWWINDOW = 0x0040, SWP_HIDEWINDOW = 0x0080;
    public const uint BM_CLICK = 0x00F5;
    public const uint WM_DESTROY = 0x0002, WM_SIZE = 0x0005, WM_ACTIVATE = 0x0006;

    /// <summary>The window's size changes reach its class's map as WM_SIZE (SIZE_RESTORED, client width and height).</summary>
    public static void ForwardSize(CWnd* w)
    {
        Control c = GetControl(w);
        if (c != null) c.Resize += delegate { Send(c, WM_SIZE, 0, (c.ClientSize.Height << 16) | (c.ClientSize.Width & 0xFFFF)); };
    }

    /// <summary>The parent window, or the owner of a top-level form.</summary>
    public static CWnd* GetParent(CWnd* w)
    {
        Control c = GetControl(w);
        if (c == null) return null;
        Control parent = c.Parent ?? (c is Form ? ((Form)c).Owner : null);
        return parent == null ? null : FromControl(parent);
    }

    /// <summary>Makes the window a child of the new parent (a top-level window when null); answers the old parent.</summary>
    public static CWnd* SetParent(CWnd* w, CWnd* pWndNewParent)
    {
        Control c = GetControl(w);
        if (c == null) return null;
        CWnd* old = GetParent(w);
        Control parent = GetControl(pWndNewParent);
        if (c is Form && parent != null) ((Form)c).TopLevel = false;
        c.Parent = parent;
        if (c is Form && parent == null) ((Form)c).TopLevel = true;
        return old;
    }

    /// <summary>Moves, sizes, shows or hides the window as the flags allow (no z-order but the top).</summary>
    public static int SetWindowPos(CWnd* w, CWnd* pWndInsertAfter, int x, int y, int cx, int cy, uint nFlags)
    {
        Control c = GetControl(w);
        if (c == null) return 0;
        Rectangle b = c.Bounds;
        if ((nFlags & SWP_NOMOVE) == 0) b.Location = new Point(x, y);
        if ((nFlags & SWP_NOSIZE) == 0) b.Size = new Size(cx, cy);
        c.Bounds = b;
        if ((nFlags & SWP_NOZORDER) == 0 && pWndInsertAfter == null) c.BringToFront();
        if ((nFlags & SWP_SHOWWINDOW) != 0) c.Visible = true;
        if ((nFlags & SWP_HIDEWINDOW) != 0) c.Visible = false;
        return 1;
    }

    public static void MoveWindow(CWnd* w, tagRECT* r, int bRepaint)
    {
        MoveWindow(w, r->left, r->top, r->right - r->left, r->bottom - r->top, bRepaint);
    }

    public static int IsWindow(HWND__* h) { return Find(h) != null ? 1 : 0; }
    public static int IsWindowEnabled(CWnd* w) { Control c = GetControl(w); return c != null && c.Enabled ? 1 : 0; }
    public static int IsWindowVisible(CWnd* w) { Control c = GetControl(w); return c != null && c.Visible ? 1 : 0; }

    /// <summary>The window that has the keyboard focus (in this program), or null.</summary>
    public static CWnd* GetFocus()
    {
        Form active = Form.ActiveForm;
        Control c = active;
        while (c is ContainerControl && ((ContainerControl)c).ActiveControl != null) c = ((ContainerControl)c).ActiveControl;
        return c == null ? null : FromControl(c);
    }

    public static CWnd* SetFocus(CWnd* w)
    {
        CWnd* old = GetFocus();
        Control c = GetControl(w);
        if (c != null) c.Focus();
        return old;
    }

    public static int PostMessage(CWnd* w, uint message, uint wParam, int lParam) { return w == null ? 0 : PostMessage(w->m_hWnd, message, wParam, lParam); }

    /// <summary>A button's click (BM_CLICK): what the user's click does.</summary>
    public static void Click(CWnd* w)
    {
        ButtonBase b = GetControl(w) as ButtonBase;
        if (b != null && b.Enabled)
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(b, new object[] { EventArgs.Empty });
    }

    /// <summary>A modeless dialog that EndDialog hid comes up again, to be ended again (MFC's ShowWindow(SW_SHOW) on it).</summary>
    public static void ShowModeless(CWnd* w)
    {
        Window win = Find(w->m_hWnd);
        if (win == null) return;
        win.Ended = false;
        win.Control.Show();
        win.Control.BringToFront();
    }

    /// <summary>The window's text as a managed string.</summary>
    public static string GetText(CWnd* w) { Control c = GetControl(w); return c == null ? "" : c.Text; }
}
