using System.Runtime.InteropServices;

// Stand-in for MFC's diagnostic dump context CDumpContext: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct CDumpContext
{
}
