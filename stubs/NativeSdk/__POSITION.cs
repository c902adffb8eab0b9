using System.Runtime.InteropServices;

// Stand-in for MFC's list position __POSITION: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct __POSITION
{
}
