using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_UpdateClusterCollection (a change to a cluster collection): the 280-byte
// block that 024's cluster sets dialog fills, with only the members that the code names.
[StructLayout(LayoutKind.Explicit, Size = 280)]
public unsafe struct s_QS_UpdateClusterCollection
{
    [FieldOffset(0)] public uint StructSize;
    [FieldOffset(4)] public uint UpdateMask;
    [FieldOffset(8)] public s_QS_ClusterCollectionID Identifier;
    [FieldOffset(24)] public fixed sbyte Name[256];
}
