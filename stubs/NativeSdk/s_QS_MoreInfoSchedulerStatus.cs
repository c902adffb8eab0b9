using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoSchedulerStatus: the scheduler's state after it changed.
[StructLayout(LayoutKind.Sequential)]
public struct s_QS_MoreInfoSchedulerStatus
{
    public e_QS_SchedulerState eState;
}
