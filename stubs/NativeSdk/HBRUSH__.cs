using System.Runtime.InteropServices;

// Stand-in for the Win32 brush handle type HBRUSH__: opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct HBRUSH__
{
}
