using System.Runtime.InteropServices;

// Stand-in for the native SDK's database object: the assistant site through which it is reached,
// the database it opens, and its activation status (at +1084, where the code reads it). The Size
// is CqxiDatabase's.
[StructLayout(LayoutKind.Explicit, Size = 1104)]
public struct CqxDatabase
{
    public enum Status
    {
        Off = 0,
        Starting,
        On,
        Stopping,
    }

    [FieldOffset(0)] public s_QS_SiteAddress assistantSite;
    [FieldOffset(12)] public s_QS_DBInformation dbInfo;
    [FieldOffset(1084)] public Status eStatus;
}
