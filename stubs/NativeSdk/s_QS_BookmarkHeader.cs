using System.Runtime.InteropServices;
// Stand-in for the native SDK's s_QS_BookmarkHeader: the fixed part of a bookmark (type, flags,
// device, times), opaque here; the bookmark's XML carries its fields.
[StructLayout(LayoutKind.Sequential, Size = 1024)]
public unsafe struct s_QS_BookmarkHeader
{
}
