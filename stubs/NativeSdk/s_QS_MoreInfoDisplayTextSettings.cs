using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoDisplayTextSettings: opaque, with only the members that the code names.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct s_QS_MoreInfoDisplayTextSettings
{
    public uint nMonitorDeviceID;
    public e_QS_SendTextIn eOnWhichText;
    public int nOnOrOff;
    public int nDuration;
}
