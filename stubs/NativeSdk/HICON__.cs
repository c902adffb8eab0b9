using System.Runtime.InteropServices;

// Stand-in for the Win32 type icon handle HICON__: opaque, only pointers to it are passed or it is read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct HICON__
{
}
