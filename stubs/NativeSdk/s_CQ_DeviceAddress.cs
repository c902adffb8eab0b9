using System.Runtime.InteropServices;

// Stand-in for the native SDK's older device-address spelling; same layout as s_QS_DeviceAddress.
[StructLayout(LayoutKind.Sequential, Size = 20)]
public struct s_CQ_DeviceAddress
{
}
