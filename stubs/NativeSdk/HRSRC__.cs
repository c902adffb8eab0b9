using System.Runtime.InteropServices;

// Stand-in for the Win32 resource handle type HRSRC__: opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct HRSRC__
{
}
