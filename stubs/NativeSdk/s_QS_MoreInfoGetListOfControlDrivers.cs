using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoGetListOfControlDrivers: the control drivers the site can run.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetListOfControlDrivers
{
    public uint nDrivers;
    public s_QS_ControlDriver* pDrivers;
}
