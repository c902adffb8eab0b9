using System.Runtime.InteropServices;

// Stand-in for the Win32 type font handle HFONT__: opaque, only pointers to it are passed or it is read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct HFONT__
{
}
