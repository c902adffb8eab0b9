using System.Runtime.InteropServices;

// Stand-in for the native driver framework's RTSP client; its audio format at +1968: opaque.
[StructLayout(LayoutKind.Sequential, Size = 1972)]
public struct CqhRtspExClient
{
}
