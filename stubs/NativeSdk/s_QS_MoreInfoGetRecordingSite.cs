using System.Runtime.InteropServices;

// Stand-in for the native SDK's recording-site reply.
[StructLayout(LayoutKind.Sequential)]
public struct s_QS_MoreInfoGetRecordingSite
{
    public s_QS_SiteAddress site;
}
