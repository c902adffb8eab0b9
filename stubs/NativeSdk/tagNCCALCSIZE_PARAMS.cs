using System.Runtime.InteropServices;

// Stand-in for Win32's NCCALCSIZE_PARAMS: its first rectangle is the one a window's non-client size shrinks.
[StructLayout(LayoutKind.Sequential, Size = 52)]
public struct tagNCCALCSIZE_PARAMS
{
}
