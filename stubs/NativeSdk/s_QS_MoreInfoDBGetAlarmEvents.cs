using System.Runtime.InteropServices;

// Stand-in for the native SDK's alarm list reply: the alarm records and whether the list reached
// the beginning and the end of the asked interval.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoDBGetAlarmEvents
{
    public uint numAlarms;
    public s_QS_Alarm* pAlarms;
    public int reachedBeginningOfInterval;
    public int reachedEndOfInterval;
}
