using System.Runtime.InteropServices;

// Stand-in for the native SDK's remote-video-server log record.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_LogRecordRVS
{
    public s_QS_Time eventTime;
    public int errorType;
    public fixed sbyte senderIP[16];
    public fixed sbyte senderSiteName[64];
    public s_QS_SiteAddress senderSite;
    public fixed sbyte monitoredSiteName[64];
    public s_QS_SiteAddress monitoredSite;
    public fixed sbyte txName[64];
    public fixed sbyte devName[64];
    public s_QS_SiteAddress recordingSite;
    public fixed sbyte recordingSiteName[64];
    public int rvsType;
    public fixed sbyte macroName[64];
}
