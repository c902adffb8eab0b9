using System.Runtime.InteropServices;

// Stand-in for the native SDK's database object: activation status, the assistant site through
// which it is reached, and the database it opens.
[StructLayout(LayoutKind.Sequential)]
public struct CqxDatabase
{
    public enum Status
    {
        Off = 0,
        Starting,
        On,
        Stopping,
    }

    public Status eStatus;
    public s_QS_SiteAddress assistantSite;
    public s_QS_DBInformation dbInfo;
}
