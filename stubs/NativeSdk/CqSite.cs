using System.Runtime.InteropServices;

// Stand-in for the native SDK's site connection object: connection status and the site's address.
[StructLayout(LayoutKind.Sequential)]
public struct CqSite
{
    public enum Status
    {
        Off = 0,
        Starting,
        On,
        Stopping,
    }

    public Status eStatus;
    public s_QS_SiteAddress site;
}
