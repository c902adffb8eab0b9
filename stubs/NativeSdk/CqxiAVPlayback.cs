using System.Runtime.InteropServices;

// Stand-in for the native SDK's audio/video playback interface object CqxiAVPlayback: opaque,
// handed around by pointer.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct CqxiAVPlayback
{
}
