using System.Runtime.InteropServices;

// Stand-in for the Win32 device-independent bitmap header tagBITMAPINFO (BITMAPINFO): opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 44)]
public struct tagBITMAPINFO
{
}
