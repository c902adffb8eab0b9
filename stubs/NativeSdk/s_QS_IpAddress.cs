using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_IpAddress: a 16-byte address slot (an IPv4 address keeps its octets in bytes 12 to 15).
[StructLayout(LayoutKind.Sequential, Size = 16)]
public unsafe struct s_QS_IpAddress
{
    public fixed byte aIp[16];
}
