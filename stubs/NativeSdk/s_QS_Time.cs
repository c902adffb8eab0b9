using System.Runtime.InteropServices;

// Stand-in for the native client SDK's time stamp s_QS_Time: 8 bytes (MQS_TimeBuffer), a 64-bit
// value in two 32-bit halves, low half first.
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct s_QS_Time
{
    public uint u_lo;
    public uint u_hi;
}
