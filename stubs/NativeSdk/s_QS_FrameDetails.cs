using System.Runtime.InteropServices;

// Stand-in for the native SDK's frame details: time @24, height @52, width @54, flags @120,
// frame format @132.
[StructLayout(LayoutKind.Explicit, Size = 136)]
public struct s_QS_FrameDetails
{
    [FieldOffset(24)] public s_QS_Time time;
    [FieldOffset(52)] public ushort height;
    [FieldOffset(54)] public ushort width;
    [FieldOffset(120)] public uint flags;
    [FieldOffset(132)] public int eFrameFormat;
}
