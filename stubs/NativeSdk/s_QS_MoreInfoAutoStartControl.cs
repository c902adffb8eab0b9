using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoAutoStartControl: the reply that a control driver starts automatically; opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct s_QS_MoreInfoAutoStartControl
{
}
