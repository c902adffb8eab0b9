using System.Runtime.InteropServices;

// Stand-in for MFC's control view class CCtrlView: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 68)]
public struct CCtrlView
{
}
