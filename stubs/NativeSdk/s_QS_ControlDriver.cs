using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_ControlDriver: a control driver's name, what it can connect through (bits:
// 1 serial, 2 network client, 4 network server), the kind of control it drives and its version.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_ControlDriver
{
    public fixed sbyte szName[64];
    public uint iHardwareCapabilities;
    public e_QS_ControlType eControlType;
    public uint nVersion;
}
