using System.Runtime.InteropServices;

// Stand-in for the native SDK's playback of one device from a database: the database site and
// its IP, the database, the device, the start time, the current position and frame, the play
// state (numbered as MqsPlaybackState) with the last start's parameters, and the activation status.
[StructLayout(LayoutKind.Sequential)]
public struct CqxPlayback
{
    /// <summary>The parameters of a playback's activation, as 025's accessors lay them out (592 bytes): the
    /// database site's ID @4 and IP @12, two names @28 and @284, the device @544 and three times @564..@580.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 592)]
    public struct ActivateParams { }

    public s_QS_SiteAddress dbSite;
    public uint dbSiteIPv4;
    public s_QS_DBInformation dbInfo;
    public s_QS_DeviceAddress devAddr;
    public s_QS_Time initTime;
    public s_QS_DBPosition position;
    public s_QS_FrameDetails frameDetails;
    public int eState;
    public int playStep;
    public uint speedPercent;
    public int getFrameData;
    public int episodesOnly;
    public CqxDatabase.Status eStatus;
}
