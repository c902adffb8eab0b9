using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoChangeMaskStateOnRxRectangle: opaque, with only the members that the code names.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct s_QS_MoreInfoChangeMaskStateOnRxRectangle
{
    public uint nMonitorDeviceID;
    public uint nRectIndex;
    public int nState;
}
