using System.Runtime.InteropServices;

// Stand-in for the native driver framework's simple sensor: opaque.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CqhSimpleSensor
{
}
