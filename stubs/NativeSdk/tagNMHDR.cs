using System.Runtime.InteropServices;

// Stand-in for the Win32 notification header tagNMHDR (NMHDR): opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 12)]
public struct tagNMHDR
{
}
