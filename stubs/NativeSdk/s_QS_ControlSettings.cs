using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_ControlSettings: an installed control, at the offsets 024's glue compares
// (name @8, COM port @612, address @628, IP @632, port @648, interface @652: 0 COM1, 1 COM2, 2 network client,
// 4 network server).
[StructLayout(LayoutKind.Explicit, Size = 656)]
public unsafe struct s_QS_ControlSettings
{
    [FieldOffset(8)] public fixed sbyte szName[256];
    [FieldOffset(520)] public e_QS_ControlType eControlType;
    [FieldOffset(524)] public uint nVersion;
    [FieldOffset(528)] public int bAutoStart;
    [FieldOffset(608)] public uint nBaudRate;
    [FieldOffset(612)] public uint nComPort;
    [FieldOffset(628)] public uint nAddress;
    [FieldOffset(632)] public s_QS_IpAddress ip;
    [FieldOffset(648)] public uint nPort;
    [FieldOffset(652)] public uint nInterface;
}
