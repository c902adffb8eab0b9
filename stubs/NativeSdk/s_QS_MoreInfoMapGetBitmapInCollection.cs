using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoMapGetBitmapInCollection: the reply with a map's bitmap of a collection; opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct s_QS_MoreInfoMapGetBitmapInCollection
{
}
