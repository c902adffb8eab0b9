using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_VideoFormat: sized for the fields that the code reads by offset; the stream's quality first.
[StructLayout(LayoutKind.Sequential, Size = 40)]
public unsafe struct s_QS_VideoFormat
{
    // 025 reads the stream's quality by name.
    public uint nStreamQuality;
}
