using System.Runtime.InteropServices;

// Stand-in for MFC's tool tip control class CToolTipCtrl: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 40)]
public struct CToolTipCtrl
{
}
