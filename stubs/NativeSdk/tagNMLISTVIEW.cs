using System.Runtime.InteropServices;

// Stand-in for the Win32 list-view notification tagNMLISTVIEW (NMLISTVIEW): opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 44)]
public struct tagNMLISTVIEW
{
}
