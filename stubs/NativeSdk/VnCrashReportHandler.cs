using System.Runtime.InteropServices;

// Stand-in for the crash reporter's handler (the object that the wrapper at VnCrashReportWrapper+60 points to):
// opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct VnCrashReportHandler
{
}
