using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's selection frame CmxSelectionRect (not in the tree): opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct CmxSelectionRect
{
}
