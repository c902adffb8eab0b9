using System.Runtime.InteropServices;

// Stand-in for the native SDK's playback object CqPlayback: opaque, handed around by pointer.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct CqPlayback
{
}
