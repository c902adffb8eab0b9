using System.Runtime.InteropServices;

// Stand-in for the native client SDK's CqVideoOutput: opaque, only pointers to it are passed or it is read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CqVideoOutput
{
    // 025 reads the status by offset and names its type.
    public enum Status { }

}
