using System.Runtime.InteropServices;

// Stand-in for the native SDK's live video stream: the last frame's details (at +4) and the
// picture settings (at +188), where the code reads them.
[StructLayout(LayoutKind.Explicit, Size = 208)]
public struct CqLiveVideoStream
{
    [FieldOffset(4)] public s_QS_FrameDetails lastFrameDetails;
    [FieldOffset(188)] public s_QS_PictureSettings pictureSettings;
}
