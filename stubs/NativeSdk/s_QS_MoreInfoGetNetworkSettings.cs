using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoGetNetworkSettings: the site's network settings.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetNetworkSettings
{
    public s_QS_NetworkSettings networkSettings;
}
