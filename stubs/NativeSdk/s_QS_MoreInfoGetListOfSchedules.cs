using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoGetListOfSchedules: the site's schedules and the macros they can run.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetListOfSchedules
{
    public s_QS_List* pSchedules;
    public s_QS_List* pMacros;
}
