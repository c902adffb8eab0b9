using System.Runtime.InteropServices;

// Stand-in for the native client SDK's s_QS_ActivationTime: a start and an end s_QS_Time (8 bytes
// each, the end one beginning at wMonth) and the weekday mask wWeek at byte 16.
[StructLayout(LayoutKind.Explicit, Size = 20)]
public struct s_QS_ActivationTime
{
    [FieldOffset(8)] public ushort wMonth;
    [FieldOffset(16)] public int wWeek;
}
