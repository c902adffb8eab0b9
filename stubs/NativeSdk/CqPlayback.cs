using System.Runtime.InteropServices;

// Stand-in for the native SDK's playback core CqPlayback (embedded at +1084 of a CqxPlayback), at
// the offsets that the code reads: status +16 (Active is 4), the addresses of the current
// position (+20) and of the current frame's details (+24), and the last start's step, speed,
// frame-data mode and episodes-only flag (+40..+52). Addresses are kept as 32-bit values
// (native memory lies below 2 GB, see NativeArena).
[StructLayout(LayoutKind.Explicit, Size = 56)]
public unsafe struct CqPlayback
{
    public enum Status
    {
        Off = 0,
        Active = 4,
    }

    [FieldOffset(0)] public s_QS_DBQuery* _playbackInfo;
    [FieldOffset(16)] public Status eStatus;
    [FieldOffset(20)] public int pPosition;
    [FieldOffset(24)] public int pFrameDetails;
    [FieldOffset(40)] public int _nPlaybackDir;
    [FieldOffset(44)] public int _nPlaybackSpeedPercent;
    [FieldOffset(48)] public int _eGetFrameData;
    [FieldOffset(52)] public int _bEpisodesOnly;
}
