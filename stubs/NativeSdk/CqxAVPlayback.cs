using System.Runtime.InteropServices;

// Stand-in for the native SDK's audio/video playback; it begins with the playback it extends.
// A video playback keeps its target window (+1236) and rectangle (+1240), an audio playback its
// audio-output switch (+1236), where the code writes them.
[StructLayout(LayoutKind.Explicit, Size = 1256)]
public struct CqxAVPlayback
{
    [FieldOffset(0)] public CqxPlayback playback;
    [FieldOffset(1236)] public int hTargetWnd;
    [FieldOffset(1236)] public byte bEnableAudioOutput;
    [FieldOffset(1240)] public s_QS_WinRect targetRect;
}
