using System.Runtime.InteropServices;

// Stand-in for the Win32 window handle type HWND__: opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct HWND__
{
}
