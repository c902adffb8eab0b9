using System.Runtime.InteropServices;

// Stand-in for MFC's serialisation archive CArchive: opaque, only pointers to it are passed or it is read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CArchive
{
}
