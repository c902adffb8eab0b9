using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QSR_VideoRequest: opaque, with only the members that the code names.
[StructLayout(LayoutKind.Sequential, Size = 84)]
public unsafe struct s_QSR_VideoRequest
{
}
