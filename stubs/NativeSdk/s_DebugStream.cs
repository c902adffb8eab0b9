using System.Runtime.InteropServices;

// Stand-in for the native client SDK's debug output stream s_DebugStream: opaque, only pointers
// to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct s_DebugStream
{
}
