using System.Runtime.InteropServices;

// Stand-in for the C runtime's exception record (_EXCEPTION_POINTERS): opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct _EXCEPTION_POINTERS
{
}
