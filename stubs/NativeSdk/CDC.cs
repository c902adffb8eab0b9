using System.Runtime.InteropServices;

// Stand-in for MFC's device context class CDC: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct CDC
{
}
