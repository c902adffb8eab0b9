using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_ConvertToFrame (a live video's frame converter, 24 bytes as 025 copies it): opaque.
[StructLayout(LayoutKind.Sequential, Size = 24)]
public struct s_QS_ConvertToFrame
{
}
