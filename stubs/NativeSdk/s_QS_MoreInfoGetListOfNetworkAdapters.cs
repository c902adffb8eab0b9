using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoGetListOfNetworkAdapters: the site's adapters.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetListOfNetworkAdapters
{
    public uint nAdapters;
    public s_QS_NetworkAdapter* pAdapters;
}
