using System.Runtime.InteropServices;

// Stand-in for MFC's view class CView: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct CView
{
}
