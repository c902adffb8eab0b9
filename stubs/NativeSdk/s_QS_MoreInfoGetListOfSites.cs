using System.Runtime.InteropServices;

// Stand-in for the native SDK's list-of-sites reply info.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetListOfSites
{
    public uint numSites;
    public s_QS_Site* pSites;
}
