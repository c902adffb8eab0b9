using System.Runtime.InteropServices;

// Stand-in for the Win32 message tagMSG (MSG): the window, the message and its parameters, as 32-bit Windows
// lays them out, then the time and the point.
[StructLayout(LayoutKind.Sequential, Size = 28)]
public struct tagMSG
{
    public int hwnd;
    public uint message;
    public uint wParam;
    public int lParam;
}
