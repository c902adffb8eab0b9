using System.Drawing;
using System.Windows.Forms;

// The part of the MFC stand-in's CWnd that 005 adds: the paint and left-button-press messages (the window table
// sends them to the class's message map when its control paints or is pressed) and RedrawWindow.
public unsafe partial struct CWnd
{
    public const uint WM_PAINT = 0x000F, WM_LBUTTONDOWN = 0x0201;
    public const uint RDW_INVALIDATE = 0x0001, RDW_UPDATENOW = 0x0100;

    /// <summary>Invalidates the rectangle (the whole client area when null) and, with RDW_UPDATENOW, repaints at once.</summary>
    public static int RedrawWindow(CWnd* w, tagRECT* lpRectUpdate, void* prgnUpdate, uint flags)
    {
        Control c = GetControl(w);
        if (c == null) return 0;
        if ((flags & RDW_INVALIDATE) != 0)
        {
            if (lpRectUpdate == null) c.Invalidate();
            else c.Invalidate(Rectangle.FromLTRB(lpRectUpdate->left, lpRectUpdate->top, lpRectUpdate->right, lpRectUpdate->bottom));
        }
        if ((flags & RDW_UPDATENOW) != 0) c.Update();
        return 1;
    }

    /// <summary>The window's client area, from (0, 0).</summary>
    public static void GetClientRect(CWnd* w, tagRECT* r)
    {
        Control c = GetControl(w);
        Size size = c == null ? Size.Empty : c.ClientSize;
        r->left = 0; r->top = 0; r->right = size.Width; r->bottom = size.Height;
    }
}
