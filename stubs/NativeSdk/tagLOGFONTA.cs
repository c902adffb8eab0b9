using System.Runtime.InteropServices;

// Stand-in for the Win32 font description tagLOGFONTA (LOGFONTA): opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 60)]
public struct tagLOGFONTA
{
}
