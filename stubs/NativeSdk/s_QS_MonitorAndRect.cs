using System.Runtime.InteropServices;

// Stand-in for the native client SDK's struct s_QS_MonitorAndRect: an opaque block of the size that
// LorraVel.ManagedUtil's MQS_*Buffer copies (24 bytes); no field is read by name.
[StructLayout(LayoutKind.Sequential, Size = 24)]
public struct s_QS_MonitorAndRect
{
    public uint nRectIndex;
}
