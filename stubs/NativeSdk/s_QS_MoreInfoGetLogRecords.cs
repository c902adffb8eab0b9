using System.Runtime.InteropServices;

// Stand-in for the native SDK's log records reply.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetLogRecords
{
    public uint numRecords;
    public s_QS_LogRecord* pRecords;
}
