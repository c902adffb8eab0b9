using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoGetAlarmDistribution: opaque, with only the members that the code names.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct s_QS_MoreInfoGetAlarmDistribution
{
    // The mail server that alarms and event reports are sent through, and the sender's address.
    public sbyte* pszSmtpServer;
    public int nSmtpPort;
    public sbyte* pszSender;
}
