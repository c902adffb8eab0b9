// Stand-in for the native crash-report library's wrapper (VnCrashReportWrapper): opaque, only handled by pointer.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct VnCrashReportWrapper
{
}
