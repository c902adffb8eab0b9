using System.Runtime.InteropServices;

// Stand-in for the native SDK's playback object CqPlayback: opaque, handed around by pointer.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct CqPlayback
{
    // 005 reads these by name; 025 compares the status with ePlay.
    public enum Status { ePlay = 1 }

    public s_QS_DBQuery* _playbackInfo;
    public int _nPlaybackDir;
    public int _nPlaybackSpeedPercent;
    public int _eGetFrameData;
    public int _bEpisodesOnly;
}
