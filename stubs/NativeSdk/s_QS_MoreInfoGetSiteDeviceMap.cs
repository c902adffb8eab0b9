using System.Runtime.InteropServices;

// Stand-in for the native SDK's device-map reply: the device map.
[StructLayout(LayoutKind.Sequential)]
public struct s_QS_MoreInfoGetSiteDeviceMap
{
    public s_QS_DeviceMap deviceMap;
}
