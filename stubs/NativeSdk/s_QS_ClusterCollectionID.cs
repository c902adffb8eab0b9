using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_ClusterCollectionID: a 16-byte identifier, the collection's number first.
[StructLayout(LayoutKind.Sequential, Size = 16)]
public unsafe struct s_QS_ClusterCollectionID
{
    public uint nId;
}
