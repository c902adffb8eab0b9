using System.Runtime.InteropServices;

// Stand-in for the native SDK's audio/video playback interface object CqxiAVPlayback: opaque,
// handed around by pointer.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct CqxiAVPlayback
{
    /// <summary>Where a playback stands: nothing open, stopped, or moving one way.</summary>
    public enum PlaybackCurrentState
    {
        PLAYBACK_INVALID = 0,
        PLAYBACK_STOPPED,
        PLAYBACK_MOVING_FORWARD,
        PLAYBACK_MOVING_BACKWARDS,
    }
}
