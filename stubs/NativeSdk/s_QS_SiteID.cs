using System.Runtime.InteropServices;

// Stand-in for the native client SDK's struct s_QS_SiteID: an opaque block of the size that
// LorraVel.ManagedUtil's MQS_*Buffer copies (8 bytes); no field is read by name.
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct s_QS_SiteID
{
    public int part1;
    public int part2;
}
