using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's polygon editor CmxPolygon (not in the tree): opaque; the position
// record of each point that its vectors hold is 28 bytes.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CmxPolygon
{
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    public struct PointPositionInfo { }
}
