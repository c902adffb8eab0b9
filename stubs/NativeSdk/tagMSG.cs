using System.Runtime.InteropServices;

// Stand-in for the Win32 message tagMSG (MSG): opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 28)]
public struct tagMSG
{
}
