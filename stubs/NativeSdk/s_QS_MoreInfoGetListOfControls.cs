using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoGetListOfControls: the site's installed controls.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetListOfControls
{
    public uint nControls;
    public s_QS_ControlSettings* pControls;
}
