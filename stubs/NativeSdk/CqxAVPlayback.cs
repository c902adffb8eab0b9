using System.Runtime.InteropServices;

// Stand-in for the native SDK's audio/video playback; it begins with the playback it extends.
[StructLayout(LayoutKind.Sequential)]
public struct CqxAVPlayback
{
    public CqxPlayback playback;
}
