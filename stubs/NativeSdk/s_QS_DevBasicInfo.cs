using System.Runtime.InteropServices;

// Stand-in for the native SDK's device record of a database list (472 bytes): address @4, name @24.
[StructLayout(LayoutKind.Explicit, Size = 472)]
public struct s_QS_DevBasicInfo
{
    [FieldOffset(4)] public s_QS_DeviceAddress DeviceAddress;
    [FieldOffset(24)] public sbyte szDeviceIdentifier;
}
