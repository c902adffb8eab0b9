using System.Runtime.InteropServices;

// Stand-in for the native SDK's time zone entry of the time settings: its name, ID and whether it has daylight saving.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_TimeZone
{
    public sbyte* szName;
    public int bDisableDaylightSavings;
    public int nTimeZoneID;
}
