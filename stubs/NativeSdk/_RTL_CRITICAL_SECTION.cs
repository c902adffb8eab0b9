using System.Runtime.InteropServices;

// Stand-in for the Win32 type _RTL_CRITICAL_SECTION: opaque, only pointers to it are passed or it is read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct _RTL_CRITICAL_SECTION
{
}
