using System.Runtime.InteropServices;

// Stand-in for MFC's button class CButton: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 32)]
public struct CButton
{
}
