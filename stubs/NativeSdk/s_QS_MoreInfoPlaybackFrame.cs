using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoPlaybackFrame: the frame's handle (a 32-bit address)
// and, at +4, the frame's position in the database.
[StructLayout(LayoutKind.Explicit, Size = 20)]
public struct s_QS_MoreInfoPlaybackFrame
{
    [FieldOffset(0)] public int hFrame;
    [FieldOffset(4)] public s_QS_DBPosition position;
}
