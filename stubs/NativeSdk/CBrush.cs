using System.Runtime.InteropServices;

// Stand-in for MFC's brush class CBrush: opaque, only pointers to it are passed or it is read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CBrush
{
}
