using System;

// The ON_* entries that 005's message maps add: paint and left-button press.
public sealed partial class AFX_MSGMAP_ENTRY
{
    public static AFX_MSGMAP_ENTRY ON_WM_PAINT(Action<IntPtr> pfn)
    {
        return ON_MESSAGE(CWnd.WM_PAINT, (p, w, l) => { pfn(p); return 0; });
    }

    public static AFX_MSGMAP_ENTRY ON_WM_LBUTTONDOWN(Action<IntPtr, uint, CPoint> pfn)
    {
        return ON_MESSAGE(CWnd.WM_LBUTTONDOWN, (p, w, l) => { pfn(p, w, new CPoint { x = (short)l, y = (short)(l >> 16) }); return 0; });
    }
}
