using System.Runtime.InteropServices;

// Stand-in for the native client SDK's CqSync: opaque, only pointers to it are passed or it is read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CqSync
{
    public enum Status { }

    public int _status;
}
