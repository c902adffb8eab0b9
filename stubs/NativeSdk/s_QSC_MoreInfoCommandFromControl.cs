using System.Runtime.InteropServices;

// Stand-in for the control-driver host's command block s_QSC_MoreInfoCommandFromControl, written by offset:
// the command code first (6: start monitoring), the rest zero.
[StructLayout(LayoutKind.Explicit, Size = 24)]
public struct s_QSC_MoreInfoCommandFromControl
{
    [FieldOffset(0)] public int nCommand;
}
