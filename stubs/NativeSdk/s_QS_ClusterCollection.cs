using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_ClusterCollection: a cluster set's identifier, name and whether it is the working set.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_ClusterCollection
{
    public s_QS_ClusterCollectionID Identifier;
    public fixed sbyte Name[256];
    public int bWorking;
}
