using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_DriveInformation: read by offset: type @4, free size @8 (high) and @12 (low), path @16, label @272, folder list pointer @528.
[StructLayout(LayoutKind.Sequential, Size = 532)]
public unsafe struct s_QS_DriveInformation
{
}
