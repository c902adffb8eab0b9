using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoGetSchedulerState: the state of the site's macro scheduler.
[StructLayout(LayoutKind.Sequential)]
public struct s_QS_MoreInfoGetSchedulerState
{
    public e_QS_SchedulerState eState;
}
