/*
 * Stands in for the C runtime, GDI, monitor, ATL string and MFC calls of the Cmx helpers on top of
 * WinForms, with monitors numbered from one in screen order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

// Stand-ins for what the Cmx helpers call and the tree does not hold: the C runtime, Win32 (GDI,
// monitors, resources, INI files), ATL's CString and MFC, whose windows are the WinForms-backed MFC
// stand-in in stubs/NativeSdk (CWnd, CDialog, ...). Resource modules do not exist on this machine: no
// module is loaded and no string table exists.
internal unsafe partial class Module1
{
    internal static double s_dScale = 1.0, s_dScaleHalf = 0.5;

    // C runtime.
    internal static byte* _mbsnbcpy(byte* dst, byte* src, uint count)
    {
        uint i = 0;
        for (; i < count && src[i] != 0; i++) dst[i] = src[i];
        for (; i < count; i++) dst[i] = 0;
        return dst;
    }
    internal static void* @new(uint size, void* where) => where;
    internal static void* QSSYS_RawAllocBasic(uint size, sbyte* desc) => (void*)Marshal.AllocHGlobal((int)size);

    // GDI.
    internal static int GetDeviceCaps(HDC__* hdc, int index) => index == 12 ? Screen.PrimaryScreen.BitsPerPixel : 1;
    /// <summary>
    /// Returns 1 without freeing anything, where Win32 deletes the device context.
    /// </summary>
    internal static int DeleteDC(HDC__* hdc) => 1;
    internal static int SetRect(tagRECT* r, int left, int top, int right, int bottom)
    {
        r->left = left; r->top = top; r->right = right; r->bottom = bottom;
        return 1;
    }
    internal static int GetSystemMetrics(int index)
    {
        switch (index)
        {
            case 76: return SystemInformation.VirtualScreen.X;
            case 77: return SystemInformation.VirtualScreen.Y;
            case 78: return SystemInformation.VirtualScreen.Width;
            case 79: return SystemInformation.VirtualScreen.Height;
            case 80: return SystemInformation.MonitorCount;
            case 81: return SystemInformation.MonitorsSameDisplayFormat ? 1 : 0;
        }
        // Any other index gives 0 here, unlike Windows, which answers for each defined metric.
        return 0;
    }

    // Monitors: a monitor handle is the screen's number plus one.
    static HMONITOR__* MonitorAt(Func<System.Drawing.Rectangle, bool> hit)
    {
        Screen[] screens = Screen.AllScreens;
        for (int i = 0; i < screens.Length; i++)
            if (hit(screens[i].Bounds)) return (HMONITOR__*)(i + 1);
        return null;
    }
    internal static HMONITOR__* MonitorFromRect(tagRECT* r, uint flags)
    {
        var rect = System.Drawing.Rectangle.FromLTRB(r->left, r->top, r->right, r->bottom);
        // The first screen the rectangle touches wins and the flags are ignored, so a miss gives
        // null; Windows picks the largest overlap and can fall back to the nearest monitor.
        return MonitorAt(b => b.IntersectsWith(rect));
    }
    internal static HMONITOR__* MonitorFromPoint(tagPOINT pt, uint flags) => MonitorAt(b => b.Contains(pt.x, pt.y));
    internal static HMONITOR__* MonitorFromWindow(HWND__* hwnd, uint flags) => hwnd != null ? (HMONITOR__*)1 : null;
    internal static int CmxMonitor_IsValid(HMONITOR__* h) => (int)h >= 1 && (int)h <= Screen.AllScreens.Length ? 1 : 0;
    internal static HDC__* CmxMonitor_CreatehDC(CmxMonitor* b) => CmxMonitor_IsValid(CmxMonitor_hMonitor(b)) != 0 ? (HDC__*)CmxMonitor_hMonitor(b) : null;
    // Appends a monitor while the caller's array (+0, capacity +4, count +8) has room.
    internal static void CmxMonitorsArrayBuilder_Add(CmxMonitorsArrayBuilder* b, HMONITOR__* h)
    {
        int count = *(int*)((byte*)b + 8);
        if (count < *(int*)((byte*)b + 4))
        {
            *(int*)((byte*)(*(int*)b) + count * sizeof(CmxMonitor) + 4) = (int)h;
            *(int*)((byte*)b + 8) = count + 1;
        }
    }

    internal static string CStringText(ATL.CStringT* s) => s->m_pszData > 0 && s->m_pszData < s_strings.Count ? new string((sbyte*)s_strings[s->m_pszData]) : "";
    internal static void CmxString_Init(ATL.CStringT* s) { s->m_pszData = 0; CStringSet(&s->m_pszData, ""); }
    internal static void CmxString_Init(ATL.CStringT* s, ATL.CStringT* src) { s->m_pszData = 0; CStringSet(&s->m_pszData, CStringText(src)); }
    internal static void CmxString_Init(ATL.CStringT* s, sbyte ch, int nRepeat) { s->m_pszData = 0; CStringSet(&s->m_pszData, new string((char)(byte)ch, Math.Max(nRepeat, 0))); }
    internal static void CmxString_Init(ATL.CStringT* s, sbyte* lpch, int nLength) { s->m_pszData = 0; CStringSet(&s->m_pszData, new string(lpch, 0, nLength)); }
    internal static void CmxString_Init(ATL.CStringT* s, byte* psz) => CmxString_Init(s, (sbyte*)psz);
    internal static void CmxString_Init(ATL.CStringT* s, char* lpsz) { s->m_pszData = 0; CStringSet(&s->m_pszData, lpsz == null ? "" : new string(lpsz)); }
    internal static void CmxString_Init(ATL.CStringT* s, sbyte* lpsz) { s->m_pszData = 0; CStringSet(&s->m_pszData, lpsz == null ? "" : new string(lpsz)); }
    internal static void CString_Assign(ATL.CStringT* s, sbyte* psz) => CStringSet(&s->m_pszData, psz == null ? "" : new string(psz));
    internal static sbyte* CSimpleStringT_GetBuffer(ATL.CSimpleStringT* s, int minLength) => CStringBuffer(&s->m_pszData, minLength);
    internal static void CSimpleStringT_ReleaseBuffer(ATL.CSimpleStringT* s, int newLength)
    {
        sbyte* p = (sbyte*)s_strings[s->m_pszData];
        if (newLength >= 0) p[newLength] = 0;
    }

    // MFC.
    internal static HWND__* CWnd_GetSafeHwnd(CWnd* w) => w == null ? null : w->m_hWnd;
    internal static void CWnd_Invalidate(CWnd* w, int bErase) => CWnd.Invalidate(w, bErase);
    internal static int CRect_Width(CRect* r) => r->right - r->left;
    internal static int CRect_Height(CRect* r) => r->bottom - r->top;
    internal static void CRect__CRect_void_(CRect* r) { }
    /// <summary>
    /// Returns 1 without releasing any mouse capture, unlike Win32.
    /// </summary>
    internal static int ReleaseCapture() => 1;
    // MFC's CWnd::DoDataExchange and the default handling of a left-button release (CWnd::Default, under the
    // names that the CmxDialogBox code moved from 025 gives them) do nothing.
    internal static void CDialog_DoDataExchange(CWnd* w, CDataExchange* pDX) { }
    internal static void bkqz(CmxDialogBox* b, uint nFlags, CPoint point) { }
    internal static void bkqy(CmxDialogBox* b, uint nFlags, CPoint point) { }
}
