using System.Runtime.InteropServices;

// Stand-in for the native SDK's CqxClusterDeviceItem: opaque, with only the members that the code names.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct CqxClusterDeviceItem
{
}
