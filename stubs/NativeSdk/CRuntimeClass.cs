using System.Runtime.InteropServices;

// Stand-in for MFC's run-time class information CRuntimeClass: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 24)]
public struct CRuntimeClass
{
}
