using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoGetTimeSettings: the site's local time (DateTime ticks), its
// time zones, the current one and whether daylight saving is used.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetTimeSettings
{
    public long nLocalTime;
    public uint nTimeZones;
    public s_QS_TimeZone* pTimeZones;
    public int nCurrentTimeZoneID;
    public int bDaylightSavings;
}
