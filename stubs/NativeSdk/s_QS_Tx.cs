using System.Runtime.InteropServices;

// Stand-in for the native SDK's transmitter (site) record of a database: type @0, ID @4, name @12.
// Two SDK versions name the fields differently; both names are kept at the same offsets.
[StructLayout(LayoutKind.Explicit, Size = 268)]
public unsafe struct s_QS_Tx
{
    [FieldOffset(0)] public e_QS_SiteType eSiteType;
    [FieldOffset(0)] public e_QS_SiteType eType;
    [FieldOffset(4)] public s_QS_SiteID SiteID;
    [FieldOffset(4)] public s_QS_SiteID istaTxID;
    [FieldOffset(12)] public sbyte szSiteIdentifier;
    [FieldOffset(12)] public fixed sbyte cTxName[256];
}
