using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// Stand-in for MFC's client-area device context CClientDC: a CDC (stubs/NativeSdk/CDC.cs) that draws on the
// window's client area, from Create (MFC's constructor) until Delete (its destructor).
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct CClientDC
{
    /// <summary>A device context on the window's client area; null when the block has no window.</summary>
    public static CClientDC* Create(CWnd* pWnd)
    {
        Control c = CWnd.GetControl(pWnd);
        return c == null || c.IsDisposed ? null : (CClientDC*)CDC.FromGraphics(c.CreateGraphics());
    }

    public static void Delete(CClientDC* dc)
    {
        if (dc == null) return;
        Graphics g = CDC.GetGraphics((CDC*)dc);
        CDC.DeleteDC((CDC*)dc);
        if (g != null) g.Dispose();
    }
}
