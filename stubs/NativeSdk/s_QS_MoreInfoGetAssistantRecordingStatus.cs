using System.Runtime.InteropServices;

// Stand-in for the native SDK's recording status reply: the capacity left in seconds and the
// devices being recorded, each a device address, device and site name (64 chars each), user name
// (32 chars) and IP text (16 chars).
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetAssistantRecordingStatus
{
    public uint estimatedCapacityRemainingInSeconds;
    public uint numDevices;
    public s_QS_RecordingDevice* pDevices;
}
