using System.Runtime.InteropServices;

// Stand-in for the native SDK's device address: site address, device type, device ID.
[StructLayout(LayoutKind.Sequential, Size = 20)]
public struct s_QS_DeviceAddress
{
    public s_QS_SiteAddress site;
    public int eDeviceType;
    public int nDeviceID;
    // 015's SDK version names its 20 bytes DeviceId, IPv4, Port, Random1, Random2.
    public int DeviceId;
    public int IPv4;
    public int Port;
    public int Random1;
    public int Random2;
}
