using System.Runtime.InteropServices;

// Stand-in for the control-driver host's colour set s_QSC_ColorInformation (colours at +4 to +52), written by offset.
[StructLayout(LayoutKind.Sequential, Size = 56)]
public struct s_QSC_ColorInformation
{
}
