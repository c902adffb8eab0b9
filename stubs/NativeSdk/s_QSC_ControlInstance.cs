using System.Runtime.InteropServices;

// Stand-in for the control-driver host's instance s_QSC_ControlInstance (window handle at +376, monitor and rect numbers at +408/+412), read by offset.
[StructLayout(LayoutKind.Sequential, Size = 416)]
public struct s_QSC_ControlInstance
{
}
