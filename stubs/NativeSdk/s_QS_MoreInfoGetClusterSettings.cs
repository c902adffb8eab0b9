using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoGetClusterSettings: the site's cluster collections.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetClusterSettings
{
    public uint nCollections;
    public s_QS_ClusterCollection* pCollections;
}
