using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoDisplayMessageBox (a message that the Nucleus asks the workstation
// to show): its context id @0, caption @8 and text @264, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 520)]
public struct s_QS_MoreInfoDisplayMessageBox
{
}
