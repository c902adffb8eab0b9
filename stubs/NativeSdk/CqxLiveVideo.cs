using System.Runtime.InteropServices;

// Stand-in for the native SDK's live video object (status, device, video format and frame rate); its stream object sits at offset 1060 and
// its status at 1340, as the code reads them. The Size is CqxiLiveVideo's.
[StructLayout(LayoutKind.Explicit, Size = 1360)]
public struct CqxLiveVideo
{
    public enum Status
    {
        Status_Off = 0,
        Status_Starting,
        Status_On,
        Status_Stopping,
    }

    [FieldOffset(1340)] public Status eStatus;
    [FieldOffset(4)] public s_QS_DeviceAddress devAddr;
    [FieldOffset(24)] public s_QS_VideoFormat videoFormat;
    [FieldOffset(64)] public s_QS_FpsRequest fpsRequest;
    [FieldOffset(1060)] public CqLiveVideoStream stream;
}
