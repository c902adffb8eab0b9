using System.Runtime.InteropServices;

// Stand-in for MFC's message map AFX_MSGMAP: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct AFX_MSGMAP
{
}
