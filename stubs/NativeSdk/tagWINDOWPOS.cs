using System.Runtime.InteropServices;

// Stand-in for Win32's WINDOWPOS: the window, its z-order neighbour, place, size and flags, as 32-bit Windows lays them out.
[StructLayout(LayoutKind.Sequential)]
public struct tagWINDOWPOS
{
    public int hwnd, hwndInsertAfter, x, y, cx, cy;
    public uint flags;
}
