using System.Runtime.InteropServices;

// Stand-in for the native SDK's site address: site type, then site ID.
[StructLayout(LayoutKind.Sequential, Size = 12)]
public struct s_QS_SiteAddress
{
    public e_QS_SiteType eSiteType;
    public s_QS_SiteID SiteID;
}
