using System.Runtime.InteropServices;

// Stand-in for MFC's dialog data exchange CDataExchange: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct CDataExchange
{
}
