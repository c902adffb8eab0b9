using System.Runtime.InteropServices;

// Stand-in for Win32's list-view display info LVDISPINFO: opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 44)]
public struct tagLVDISPINFO
{
}
