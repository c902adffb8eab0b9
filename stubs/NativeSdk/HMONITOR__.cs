using System.Runtime.InteropServices;

// Stand-in for the Win32 monitor handle type HMONITOR__: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct HMONITOR__
{
}
