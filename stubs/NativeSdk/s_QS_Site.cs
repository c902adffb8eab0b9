using System.Runtime.InteropServices;

// Stand-in for the native SDK's site record: site info @4, sub type @304, device type flags @308,
// number of controls @312, access port @316, property flags @320, media writer version @324,
// access user @328 (32 chars), playback site
// address @360, access password @584 (256 chars).
[StructLayout(LayoutKind.Sequential, Size = 840)]
public struct s_QS_Site
{
}
