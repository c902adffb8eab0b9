using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's tracker CmxRectTracker (not in the tree): opaque, a CRectTracker first.
[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct CmxRectTracker
{
}
