using System.Runtime.InteropServices;

// Stand-in for the native SDK's device address: site address, device type, device ID.
[StructLayout(LayoutKind.Sequential, Size = 20)]
public struct s_QS_DeviceAddress
{
    public s_QS_SiteAddress site;
    public int eDeviceType;
    public int nDeviceID;
}
