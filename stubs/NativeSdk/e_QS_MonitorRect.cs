// Stand-in for the native SDK's enum e_QS_MonitorRect (a rectangle of a monitor's split screen): the members that the code names.
public enum e_QS_MonitorRect
{
}
