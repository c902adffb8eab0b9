using System.Runtime.InteropServices;

// Stand-in for the native SDK's macro command s_QS_MacroCmd, 12 bytes (commands stand in an
// array): the kind at 0 and, at 8, the 32-bit pointer to the command's data block (NativeArena
// memory, below 2 GB).
[StructLayout(LayoutKind.Explicit, Size = 12)]
public struct s_QS_MacroCmd
{
    [FieldOffset(0)] public e_QS_MacroCmdType eType;
    [FieldOffset(8)] public int pData;
}
