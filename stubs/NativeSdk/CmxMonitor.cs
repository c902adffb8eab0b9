using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's CmxMonitor (not in the tree): opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct CmxMonitor
{
}
