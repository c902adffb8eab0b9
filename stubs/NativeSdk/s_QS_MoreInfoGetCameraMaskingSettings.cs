using System.Runtime.InteropServices;

// Stand-in for the native SDK's camera masking reply: the camera and its masking as XML text.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetCameraMaskingSettings
{
    public s_QS_DeviceAddress devAddr;
    public sbyte* pszXml;
}
