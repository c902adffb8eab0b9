using System.Runtime.InteropServices;

// Stand-in for the native SDK's alarm record: device address @4, device name @24 and site name
// @280 (256 chars each), type @536, value @540, local time @544, GMT @552, time zone @560.
[StructLayout(LayoutKind.Sequential, Size = 564)]
public struct s_QS_Alarm
{
}
