using System.Runtime.InteropServices;

// Stand-in for the native client SDK's struct s_QS_DisplayOnMonitor: an opaque block of the size that
// LorraVel.ManagedUtil's MQS_*Buffer copies (1460 bytes); no field is read by name.
[StructLayout(LayoutKind.Sequential, Size = 1460)]
public struct s_QS_DisplayOnMonitor
{
}
