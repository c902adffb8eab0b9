using System.Runtime.InteropServices;

// Stand-in for the Win32 struct _SECURITY_ATTRIBUTES: opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 12)]
public struct _SECURITY_ATTRIBUTES
{
}
