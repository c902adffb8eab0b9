using System.Runtime.InteropServices;

// Stand-in for the native SDK's CqxClusterDeviceItem: opaque, with only the members that the code names.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct CqxClusterDeviceItem
{
    // The status of a cluster device that the site tree asks its owner for; no field is read by name.
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct SClusterDeviceStatus
    {
    }
}
