using System;

// The ON_* entries that 025's message maps add: commands and command ranges (menu and button ids), and the
// size, close, destroy and activation messages.
public sealed partial class AFX_MSGMAP_ENTRY
{
    public static AFX_MSGMAP_ENTRY ON_COMMAND(uint id, Action<IntPtr> pfn)
    {
        return ON_COMMAND_RANGE(id, id, (p, nID) => pfn(p));
    }

    /// <summary>A command of any id from first to last; the handler is given the id.</summary>
    public static AFX_MSGMAP_ENTRY ON_COMMAND_RANGE(uint first, uint last, Action<IntPtr, uint> pfn)
    {
        return new AFX_MSGMAP_ENTRY { nMessage = CWnd.WM_COMMAND, nCode = CWnd.BN_CLICKED, nID = first, nLastID = last, pfn = (p, w, l) => { pfn(p, w & 0xFFFF); return 0; } };
    }

    public static AFX_MSGMAP_ENTRY ON_WM_SIZE(Action<IntPtr, uint, int, int> pfn)
    {
        return ON_MESSAGE(CWnd.WM_SIZE, (p, w, l) => { pfn(p, w, (short)l, (short)(l >> 16)); return 0; });
    }

    public static AFX_MSGMAP_ENTRY ON_WM_CLOSE(Action<IntPtr> pfn)
    {
        return ON_MESSAGE(CWnd.WM_CLOSE, (p, w, l) => { pfn(p); return 0; });
    }
}
