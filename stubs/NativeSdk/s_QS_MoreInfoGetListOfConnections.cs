using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoGetListOfConnections: what the receivers' monitors show,
// one s_QS_DisplayOnMonitor record per displaying rectangle (an idle monitor has one with no source).
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetListOfConnections
{
    public uint nConnections;
    public s_QS_DisplayOnMonitor* pConnections;
}
