using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoConnectToRectangle: opaque, with only the members that the code names.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct s_QS_MoreInfoConnectToRectangle
{
    public uint nMonitorDeviceID;
    public e_QS_MonitorRect eMonitorRect;
}
