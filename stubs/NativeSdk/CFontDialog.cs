using System.Runtime.InteropServices;

// Stand-in for MFC's font dialog class CFontDialog: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 400)]
public struct CFontDialog
{
}
