using System.Runtime.InteropServices;

// Stand-in for the native SDK's video output of a playback: opaque, handed around by pointer.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct s_QS_VideoOutput
{
}
