using System.Runtime.InteropServices;

// Stand-in for the native SDK's archive size estimate, a 64-bit byte count in two halves.
[StructLayout(LayoutKind.Sequential)]
public struct s_QS_MoreInfoGetEstimatedSize
{
    public uint bytes_lo_;
    public uint bytes_hi_;
}
