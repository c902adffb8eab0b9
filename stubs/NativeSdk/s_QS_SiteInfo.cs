using System.Runtime.InteropServices;

// Stand-in for the native SDK's site info: type, ID, then the site name (256 chars) at 12, 292 bytes.
[StructLayout(LayoutKind.Sequential, Size = 292)]
public struct s_QS_SiteInfo
{
    public e_QS_SiteType eType;
    public s_QS_SiteID istaTxID;
}
