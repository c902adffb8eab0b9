using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoGetListOfGroups: the site's authorization groups.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetListOfGroups
{
    public uint nGroups;
    public s_QS_GroupSettings* pGroups;
}
