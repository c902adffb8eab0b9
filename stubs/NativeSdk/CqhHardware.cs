using System.Runtime.InteropServices;

// Stand-in for the native driver framework's hardware base class CqhHardware. Offsets that the
// drivers read: +112 frame format, +376 user name, +632 password, +972 debug entity (010). The
// fields that 003 reads only by name (MAC address, host name, CPU id) follow those.
[StructLayout(LayoutKind.Explicit, Size = 1200)]
public unsafe struct CqhHardware
{
    [FieldOffset(112)] public e_QS_FrameFormat m_eFrameFormat;
    [FieldOffset(1056)] public fixed sbyte macAddress[20];
    [FieldOffset(1076)] public fixed sbyte szHostName[64];
    [FieldOffset(1140)] public fixed byte CpuID[16];

    // A request message of the hardware; its result at +40.
    [StructLayout(LayoutKind.Explicit, Size = 44)]
    public struct Message
    {
        [FieldOffset(40)] public e_QSR_RESULT m_eResult;
    }
}
