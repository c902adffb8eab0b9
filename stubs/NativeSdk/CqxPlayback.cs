using System.Runtime.InteropServices;

// Stand-in for the native SDK's playback of one device from a database: the database site and
// its IP, the database, the device, the start time, the current position and frame, the play
// state (numbered as MqsPlaybackState), and at +1084 the playback core (status, last start's
// parameters), where the code reads it.
[StructLayout(LayoutKind.Explicit, Size = 1236)]
public struct CqxPlayback
{
    [FieldOffset(28)] public s_QS_SiteAddress dbSite;
    [FieldOffset(40)] public uint dbSiteIPv4;
    [FieldOffset(44)] public s_QS_DBInformation dbInfo;
    [FieldOffset(820)] public s_QS_DeviceAddress devAddr;
    [FieldOffset(840)] public s_QS_Time initTime;
    [FieldOffset(848)] public s_QS_DBPosition position;
    [FieldOffset(864)] public s_QS_FrameDetails frameDetails;
    [FieldOffset(1000)] public int eState;
    [FieldOffset(1084)] public CqPlayback core;
}
