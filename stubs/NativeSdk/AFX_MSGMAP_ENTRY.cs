using System;

/// <summary>A message handler: the window block it runs on, and the message's wParam and lParam.</summary>
public delegate int AFX_PMSG(IntPtr pThis, uint wParam, int lParam);

// Stand-in for MFC's message-map entry AFX_MSGMAP_ENTRY: the message, notification code and control-id range
// it takes, and its handler, a delegate over the window block where MFC has a member-function pointer and a
// signature number. The ON_* members build the entries of MFC's macros of those names.
public sealed partial class AFX_MSGMAP_ENTRY
{
    public uint nMessage, nCode, nID, nLastID;
    public AFX_PMSG pfn;

    public static AFX_MSGMAP_ENTRY ON_MESSAGE(uint message, AFX_PMSG pfn)
    {
        return new AFX_MSGMAP_ENTRY { nMessage = message, pfn = pfn };
    }

    public static AFX_MSGMAP_ENTRY ON_BN_CLICKED(uint id, Action<IntPtr> pfn)
    {
        return new AFX_MSGMAP_ENTRY { nMessage = CWnd.WM_COMMAND, nCode = CWnd.BN_CLICKED, nID = id, nLastID = id, pfn = (p, w, l) => { pfn(p); return 0; } };
    }

    public static AFX_MSGMAP_ENTRY ON_WM_TIMER(Action<IntPtr, uint> pfn)
    {
        return ON_MESSAGE(CWnd.WM_TIMER, (p, w, l) => { pfn(p, w); return 0; });
    }

    public static AFX_MSGMAP_ENTRY ON_WM_LBUTTONUP(Action<IntPtr, uint, CPoint> pfn)
    {
        return ON_MESSAGE(CWnd.WM_LBUTTONUP, (p, w, l) => { pfn(p, w, new CPoint { x = (short)l, y = (short)(l >> 16) }); return 0; });
    }
}
