using System.Runtime.InteropServices;

// Stand-in for MFC's common dialog class CCommonDialog: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 100)]
public struct CCommonDialog
{
}
