using System.Runtime.InteropServices;

// Stand-in for the native SDK's frame: its data buffer and size, encoding, time, full/empty flags,
// the video-sensor buffer, and the next frame of the same event.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_Frame
{
    public byte* pBuffer;
    public uint nBufferSize;
    public int eEncoding;
    public s_QS_Time time;
    public int isFullFrame;
    public int isEmptyFrame;
    public byte* pVideoSensorBuffer;
    public uint nVideoSensorBufferSize;
    public s_QS_Frame* pNext;
}
