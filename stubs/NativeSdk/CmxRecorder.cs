using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's CmxRecorder (not in the tree): opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 268)]
public struct CmxRecorder
{
}
