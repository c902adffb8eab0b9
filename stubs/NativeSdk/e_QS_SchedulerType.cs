// Stand-in for the native SDK's enum e_QS_SchedulerType: how a scheduled macro runs in its activity time.
public enum e_QS_SchedulerType
{
    eSchedulerContinuously = 0,
    eSchedulerLaunchEvery = 1,
    eSchedulerCycles = 2,
}
