using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_NetworkAdapter: opaque, with only the members that the code names.
[StructLayout(LayoutKind.Sequential, Size = 364)]
public unsafe struct s_QS_NetworkAdapter
{
    // dwSize, bDhcp, the name, the adapter type and the MAC address come first (020 reads them by offset).
    public fixed byte abHead[284];
    public s_QS_IpAddress iPAddr;
    public s_QS_IpAddress iSubNetMask;
    public s_QS_IpAddress iDefaultGateway;
}
