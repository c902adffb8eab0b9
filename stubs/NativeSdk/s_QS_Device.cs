using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_Device: a 472-byte device record read by offset: address @4, name @24, state @284, PTZ flag @324.
[StructLayout(LayoutKind.Sequential, Size = 472)]
public unsafe struct s_QS_Device
{
}
