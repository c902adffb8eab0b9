using System.Runtime.InteropServices;

// Stand-in for the native SDK's device address, 20 bytes: site address, device type, device ID.
// 015's SDK version names the same 20 bytes DeviceId, IPv4, Port, Random1, Random2.
[StructLayout(LayoutKind.Explicit, Size = 20)]
public struct s_QS_DeviceAddress
{
    [FieldOffset(0)] public s_QS_SiteAddress site;
    [FieldOffset(12)] public int eDeviceType;
    [FieldOffset(16)] public int nDeviceID;
    [FieldOffset(0)] public int DeviceId;
    [FieldOffset(4)] public int IPv4;
    [FieldOffset(8)] public int Port;
    [FieldOffset(12)] public int Random1;
    [FieldOffset(16)] public int Random2;
    // The names the PC-RX monitor layer uses: the site ID inside the site address, the device
    // type, and the network-address type, which shares the site-type slot.
    [FieldOffset(4)] public s_QS_SiteID SiteID;
    [FieldOffset(12)] public e_QS_DeviceType eDeviceTypeID;
    [FieldOffset(0)] public e_QS_NetworkAddressType eNetworkAddressType;
    // 024's macro text editor reads the device type's low byte (a monitor of type 5 has the single modes only).
    [FieldOffset(12)] public byte byType;
}
