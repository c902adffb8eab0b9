using System.Runtime.InteropServices;

// Stand-in for the native SDK's recorded-device record of the recording status reply.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_RecordingDevice
{
    public s_QS_DeviceAddress devAddr;
    public fixed sbyte deviceName[64];
    public fixed sbyte siteName[64];
    public fixed sbyte userName[32];
    public fixed sbyte ip[16];
}
