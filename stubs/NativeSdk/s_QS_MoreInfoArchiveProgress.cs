using System.Runtime.InteropServices;

// Stand-in for the native SDK's archiving progress event: device and site name, then the counts.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoArchiveProgress
{
    public fixed sbyte deviceName[256];
    public fixed sbyte siteName[256];
    public e_QS_ArchiveStage stage;
    public uint numDevices;
    public uint currentDeviceIndex;
    public uint percentForDevice;
    public uint percentForArchive;
    public uint numBytesTotalForDevice_Lo;
    public uint numBytesTotalForDevice_Hi;
    public uint numBytesCompletedForDevice_Lo;
    public uint numBytesCompletedForDevice_Hi;
    public uint numBytesTotalForArchive_Lo;
    public uint numBytesTotalForArchive_Hi;
    public uint numBytesCompletedForArchive_Lo;
    public uint numBytesCompletedForArchive_Hi;
    public int isNeroBurnLibUsed;
}
