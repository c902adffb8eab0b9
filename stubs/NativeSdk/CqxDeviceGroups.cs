using System.Runtime.InteropServices;

// Stand-in for the native SDK's device groups object: activation status and the found group.
[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct CqxDeviceGroups
{
    public CqxDatabase.Status eStatus;
    public uint numDevices;
}
