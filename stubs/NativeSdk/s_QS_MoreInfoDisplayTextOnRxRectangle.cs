using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoDisplayTextOnRxRectangle: opaque, with only the members that the code names.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct s_QS_MoreInfoDisplayTextOnRxRectangle
{
    public uint nMonitorDeviceID;
    public uint nRectIndex;
    public e_QS_DisplayedText eDisplayedText;
    public uint nDuration;
    public sbyte* szText;
}
