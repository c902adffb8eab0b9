using System.Runtime.InteropServices;

// Stand-in for the native SDK's request gateway CqGateway: the object through which a client's Cgw* wrapper sends
// Nucleus, settings, status and map requests; its unique id (which the replies carry) first. Its requests are in
// QsApi.Gateway.cs.
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct CqGateway
{
    public int m_nUniqueId;
}
