using System.Runtime.InteropServices;

// Stand-in for the native SDK's live video stream: picture settings and the last frame's details.
[StructLayout(LayoutKind.Sequential)]
public struct CqLiveVideoStream
{
    // 025 reads the status by offset and names its type.
    public enum Status { }

    public s_QS_PictureSettings pictureSettings;
    public s_QS_FrameDetails lastFrameDetails;
}
