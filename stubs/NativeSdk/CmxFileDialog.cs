using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's file dialog CmxFileDialog (not in the tree): opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CmxFileDialog
{
}
