using System.Runtime.InteropServices;

// Stand-in for MFC's region class CRgn: opaque, only pointers to it are passed or it is read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CRgn
{
}
