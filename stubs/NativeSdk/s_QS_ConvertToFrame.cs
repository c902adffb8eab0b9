using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_ConvertToFrame (a frame converter handed to a live video or a playback, 24 bytes
// as 025 copies it): the style, numbered as 020's MqsConverterStyle, and the converted frame's width and height.
[StructLayout(LayoutKind.Sequential, Size = 24)]
public struct s_QS_ConvertToFrame
{
    public int eStyle;
    public uint nWidth;
    public uint nHeight;
}
