using System.Runtime.InteropServices;

// Stand-in for the native client SDK's s_QS_DBQuery: opaque, only pointers to it are passed or it is read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct s_QS_DBQuery
{
}
