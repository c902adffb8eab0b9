using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_Schedule: a scheduled macro (its ID, the macro's name, how it runs and its
// value: seconds between launches or the number of cycles), its activity time, and up to 16 extra dates (DateTime ticks).
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_Schedule
{
    public uint nScheduleID;
    public fixed sbyte szMacroName[64];
    public e_QS_SchedulerType eType;
    public int nData;
    public s_QS_ActivationTime activationTime;
    public uint nDates;
    public fixed long aDates[16];
}
