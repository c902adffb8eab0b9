using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_GroupID: a group of a site, led by the site's ID (the code reads it as an s_QS_SiteID).
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct s_QS_GroupID
{
    public s_QS_SiteID rxSiteID;
    public int iGroupNr;
    public int iGroupSubNr;
}
