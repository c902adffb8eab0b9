using System.Runtime.InteropServices;

// Stand-in for the native client SDK's struct s_QS_DeviceAddress: an opaque block of the size that
// LorraVel.ManagedUtil's MQS_*Buffer copies (20 bytes); no field is read by name.
[StructLayout(LayoutKind.Sequential, Size = 20)]
public struct s_QS_DeviceAddress
{
    // 015's names for the 20 bytes.
    public int DeviceId;
    public int IPv4;
    public int Port;
    public int Random1;
    public int Random2;
}
