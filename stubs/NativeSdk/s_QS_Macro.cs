using System.Runtime.InteropServices;

// Stand-in for the native SDK's macro record s_QS_Macro, at the offsets that 024's MacroCommand
// reads: name, description, user name, priority, then the number of commands and the commands.
// The 32-bit record is 360 bytes; 4 more hold the commands pointer's upper half on 64-bit.
[StructLayout(LayoutKind.Explicit, Size = 364)]
public unsafe struct s_QS_Macro
{
    [FieldOffset(8)] public fixed sbyte szName[32];
    [FieldOffset(40)] public fixed sbyte szDescription[256];
    [FieldOffset(296)] public fixed sbyte szUserName[32];
    [FieldOffset(328)] public int nPriority;
    [FieldOffset(352)] public int nCommands;
    [FieldOffset(356)] public s_QS_MacroCmd* pCommands;
}
