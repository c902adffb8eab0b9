using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoLiveFrame: the live frame's handle (a 32-bit address).
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct s_QS_MoreInfoLiveFrame
{
    public int hFrame;
}
