using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoSetClusterInCollection: the reply to a map stored in a collection; opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct s_QS_MoreInfoSetClusterInCollection
{
}
