using System.Runtime.InteropServices;

// Stand-in for the Win32 device-context handle type HDC__: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct HDC__
{
}
