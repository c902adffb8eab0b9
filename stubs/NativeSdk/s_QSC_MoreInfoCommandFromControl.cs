using System.Runtime.InteropServices;

// Stand-in for the control-driver host's command block s_QSC_MoreInfoCommandFromControl, written by offset.
[StructLayout(LayoutKind.Sequential, Size = 24)]
public struct s_QSC_MoreInfoCommandFromControl
{
}
