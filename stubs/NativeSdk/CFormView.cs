using System.Runtime.InteropServices;

// Stand-in for MFC's form view class CFormView: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 200)]
public struct CFormView
{
}
