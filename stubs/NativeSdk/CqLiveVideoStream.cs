using System.Runtime.InteropServices;

// Stand-in for the native SDK's live video stream: picture settings and the last frame's details.
[StructLayout(LayoutKind.Sequential)]
public struct CqLiveVideoStream
{
    public s_QS_PictureSettings pictureSettings;
    public s_QS_FrameDetails lastFrameDetails;
}
