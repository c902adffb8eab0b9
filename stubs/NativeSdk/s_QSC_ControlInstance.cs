using System.Runtime.InteropServices;

// Stand-in for the control-driver host's instance s_QSC_ControlInstance, one per controller that the
// host drives through the driver. The driver reads it by offset (window handle at +376, monitor and rect
// numbers at +408/+412) and by the names below: the host gives the parameters and the command to send;
// the driver keeps its connection to the controller here.
[StructLayout(LayoutKind.Explicit, Size = 416)]
public unsafe struct s_QSC_ControlInstance
{
    // The driver's parameters from the host's setup, comma-separated: the controller's address and port.
    [FieldOffset(0)] public fixed sbyte szParameters[64];
    // The PLC command block (the driver's CPlcCommand: command code, parameter, reply) the host asks to send.
    [FieldOffset(64)] public fixed int aCommand[3];
    // The last command from the controller, for the host.
    [FieldOffset(76)] public s_QSC_MoreInfoCommandFromControl sCommandFromControl;
    // The driver's connection: socket, its network event (0: none), when the command was sent (0: no
    // reply awaited), and the bytes received and not yet parsed.
    [FieldOffset(100)] public uint hSocket;
    [FieldOffset(104)] public int hNetEvent;
    [FieldOffset(108)] public uint nSentTick;
    [FieldOffset(112)] public uint nReceived;
    [FieldOffset(116)] public fixed byte abReceived[256];
    [FieldOffset(376)] public int hWnd;
    [FieldOffset(408)] public int nMonitorNumber;
    [FieldOffset(412)] public int nRectNumber;
}
