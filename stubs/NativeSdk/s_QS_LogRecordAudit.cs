using System.Runtime.InteropServices;

// Stand-in for the native SDK's audit log payload: dialog name @0 (32 chars), message @32.
[StructLayout(LayoutKind.Sequential, Size = 288)]
public struct s_QS_LogRecordAudit
{
}
