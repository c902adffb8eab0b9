using System.Runtime.InteropServices;

// Stand-in for the Winsock socket address sockaddr: opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct sockaddr
{
}
