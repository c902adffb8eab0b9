using System.Runtime.InteropServices;

// Stand-in for the native SDK's log record: logical @4 and physical @8 position, time @12, tabs
// @20, site type @24, site ID @28, log type @36, and the type's payload as a 32-bit pointer @44.
[StructLayout(LayoutKind.Sequential, Size = 48)]
public struct s_QS_LogRecord
{
}
