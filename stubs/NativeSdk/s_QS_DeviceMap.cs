using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_DeviceMap: read by offset: device count @4, 32-bit pointer to the 472-byte device records @8, site ID @12, site type @20, site bits @24 to 40.
[StructLayout(LayoutKind.Sequential, Size = 44)]
public unsafe struct s_QS_DeviceMap
{
}
