using System.Runtime.InteropServices;

// Stand-in for the native client SDK's CqPlayback: opaque, only pointers to it are passed or it is read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct CqPlayback
{
    public enum Status { }

    public s_QS_DBQuery* _playbackInfo;
    public int _nPlaybackDir;
    public int _nPlaybackSpeedPercent;
    public int _eGetFrameData;
    public int _bEpisodesOnly;
}
