using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoGetThirdPartySiteSettings: a third-party site's settings reply; opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct s_QS_MoreInfoGetThirdPartySiteSettings
{
}
