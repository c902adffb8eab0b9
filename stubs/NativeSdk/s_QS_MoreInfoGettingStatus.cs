using System.Runtime.InteropServices;

// Stand-in for the native SDK's getting-status reply: the status event flags now in force.
[StructLayout(LayoutKind.Sequential)]
public struct s_QS_MoreInfoGettingStatus
{
    public uint currentStatus;
}
