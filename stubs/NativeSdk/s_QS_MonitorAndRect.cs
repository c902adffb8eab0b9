using System.Runtime.InteropServices;

// Stand-in for the native client SDK's struct s_QS_MonitorAndRect, 24 bytes as LorraVel.ManagedUtil's
// MQS_MonitorAndRectBuffer copies it: the monitor's device address, then the rectangle.
[StructLayout(LayoutKind.Explicit, Size = 24)]
public struct s_QS_MonitorAndRect
{
    [FieldOffset(0)] public s_QS_DeviceAddress monitor;
    [FieldOffset(20)] public uint nRectIndex;
}
