using System.Runtime.InteropServices;

// Stand-in for the native window handle (HWND) as the code names it: opaque; its address is the handle.
[StructLayout(LayoutKind.Sequential, Size = 1)]
public struct WindowHandle
{
}
