using System.Runtime.InteropServices;

// Stand-in for MFC's font class CFont: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct CFont
{
}
