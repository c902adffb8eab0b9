using System.Runtime.InteropServices;

// Stand-in for the native SDK's time-limits reply: the first and the last recorded time.
[StructLayout(LayoutKind.Sequential)]
public struct s_QS_MoreInfoDBGetTimeLimits
{
    public s_QS_Time firstTime;
    public s_QS_Time lastTime;
}
