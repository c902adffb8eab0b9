using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_PictureSettings: opaque, sized for the fields that the code reads by offset.
[StructLayout(LayoutKind.Sequential, Size = 20)]
public unsafe struct s_QS_PictureSettings
{
}
