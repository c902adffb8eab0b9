using System.Runtime.InteropServices;

// Stand-in for the native SDK's live audio object: its device, and its stream, whose status the
// code reads at +1124. The Size is CqxiLiveAudio's.
[StructLayout(LayoutKind.Explicit, Size = 1160)]
public struct CqxLiveAudio
{
    [FieldOffset(4)] public s_QS_DeviceAddress devAddr;
    [FieldOffset(1124)] public CqxStream stream;
}
