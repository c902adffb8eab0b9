// Stand-in for the native SDK's enum e_QS_SchedulerState: the state of the site's macro scheduler.
public enum e_QS_SchedulerState
{
    eSchedDisabled = 0,
    eSchedEnabled = 1,
    eSchedSuspended = 2,
}
