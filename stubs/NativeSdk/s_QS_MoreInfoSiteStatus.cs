using System.Runtime.InteropServices;

// Stand-in for the native SDK's site status event: what happened @0, the site record's pointer @4
// (read there as a 32-bit value too, which holds for arena pointers).
[StructLayout(LayoutKind.Explicit, Size = 12)]
public unsafe struct s_QS_MoreInfoSiteStatus
{
    [FieldOffset(0)] public int eWhatHappened;
    [FieldOffset(4)] public s_QS_Site* SiteID;
}
