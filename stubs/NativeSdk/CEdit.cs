using System.Runtime.InteropServices;

// Stand-in for MFC's edit control class CEdit: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 32)]
public struct CEdit
{
}
