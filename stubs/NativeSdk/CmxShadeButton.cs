using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's CmxShadeButton (not in the tree): opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 784)]
public struct CmxShadeButton
{
}
