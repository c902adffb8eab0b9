using System.Runtime.InteropServices;

// Stand-in for the native SDK's site connection object: connection status (at +24, where the
// code reads it) and the site's address.
[StructLayout(LayoutKind.Explicit, Size = 40)]
public struct CqSite
{
    public enum Status
    {
        Off = 0,
        Starting,
        On,
        Stopping,
    }

    [FieldOffset(24)] public Status eStatus;
    [FieldOffset(28)] public s_QS_SiteAddress site;
}
