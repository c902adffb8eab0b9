using System.Runtime.InteropServices;

// Stand-in for the native SDK's live audio object: it begins with its stream.
[StructLayout(LayoutKind.Sequential)]
public struct CqxLiveAudio
{
    public CqxStream stream;
    public s_QS_DeviceAddress devAddr;
}
