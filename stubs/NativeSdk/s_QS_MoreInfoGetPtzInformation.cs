using System.Runtime.InteropServices;

// Stand-in for the native SDK's PTZ information reply: the number of presets, then of auxiliaries.
[StructLayout(LayoutKind.Sequential)]
public struct s_QS_MoreInfoGetPtzInformation
{
    public uint numOfPresets;
    public uint numAuxilliaries;
}
