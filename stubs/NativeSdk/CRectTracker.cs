using System.Runtime.InteropServices;

// Stand-in for MFC's tracker rectangle CRectTracker: opaque, handed around by pointer.
[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct CRectTracker
{
}
