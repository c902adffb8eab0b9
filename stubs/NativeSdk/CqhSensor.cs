using System.Runtime.InteropServices;

// Stand-in for the native driver framework's sensor: opaque.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CqhSensor
{
}
