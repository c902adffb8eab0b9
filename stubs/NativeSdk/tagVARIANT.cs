using System.Runtime.InteropServices;

// Stand-in for the COM variant tagVARIANT (VARIANT): opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct tagVARIANT
{
}
