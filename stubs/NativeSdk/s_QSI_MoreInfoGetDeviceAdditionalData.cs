using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QSI_MoreInfoGetDeviceAdditionalData: opaque, with only the members that the code names.
[StructLayout(LayoutKind.Sequential, Size = 28)]
public unsafe struct s_QSI_MoreInfoGetDeviceAdditionalData
{
}
