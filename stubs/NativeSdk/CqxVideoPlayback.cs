using System.Runtime.InteropServices;

// Stand-in for the native SDK's video playback: a CqxAVPlayback seen as video (see there).
[StructLayout(LayoutKind.Sequential, Size = 1256)]
public struct CqxVideoPlayback
{
}
