using System.Runtime.InteropServices;

// Stand-in for the Win32 module handle type HINSTANCE__: opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct HINSTANCE__
{
}
