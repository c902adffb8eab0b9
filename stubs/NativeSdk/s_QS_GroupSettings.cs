using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_GroupSettings: an authorization group and its site, with only the members that the code names.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_GroupSettings
{
    // The group's name, a zero-ended string.
    [StructLayout(LayoutKind.Sequential)]
    public struct GroupName
    {
        public fixed sbyte szName[64];
    }

    public int iGroupNr;
    public int iGroupSubNr;
    public s_QS_SiteID rxSiteID;
    public GroupName GroupName1;
}
