using System.Runtime.InteropServices;

// Stand-in for the native SDK's stream base: its activation status.
[StructLayout(LayoutKind.Sequential)]
public struct CqxStream
{
    public enum e_Status
    {
        Status_Off = 0,
        Status_Starting,
        Status_On,
        Status_Stopping,
    }

    public e_Status eStatus;

    // 025 names the playback stream type.
    public enum e_QS_StreamType { Playback }
}
