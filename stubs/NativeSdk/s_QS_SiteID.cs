using System.Runtime.InteropServices;

// Stand-in for the native SDK's site ID: two 32-bit parts.
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct s_QS_SiteID
{
    public int part1;
    public int part2;
}
