// Stand-in for the native SDK's struct s_QS_Macro (a stored macro: name, description, user, priority, commands).
// The code reads and writes it only at byte offsets (MacroCommand: 8, 40, 296, 328, 352, 356), so only its size is given.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 360)]
public struct s_QS_Macro
{
}
