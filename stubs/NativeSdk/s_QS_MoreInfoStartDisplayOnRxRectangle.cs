using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoStartDisplayOnRxRectangle: which monitor and rectangle
// start showing which device, and into how many rectangles the monitor is split.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoStartDisplayOnRxRectangle
{
    public uint nMonitorDeviceID;
    public e_QS_MonitorRect eMonitorRect;
    public uint nNumberOfRects;
    public s_QS_DeviceAddress sourceDevice;
}
