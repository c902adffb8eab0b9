using System.Runtime.InteropServices;

// Stand-in for MFC's frame window class CFrameWnd: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 200)]
public struct CFrameWnd
{
}
