using System.Runtime.InteropServices;

// Stand-in for the native SDK's PTZ object CqPTZ: opaque, handed around by pointer; 025 reads its status by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CqPTZ
{
    public enum Status { }
}
