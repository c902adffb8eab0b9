using System.Runtime.InteropServices;

// Stand-in for MFC's client-area device context CClientDC: opaque, only pointers to it are passed or it is read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CClientDC
{
}
