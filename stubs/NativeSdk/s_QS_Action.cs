using System.Runtime.InteropServices;

// Stand-in for the native SDK's action: size (28) @0, action type @4, device address @8.
[StructLayout(LayoutKind.Explicit, Size = 28)]
public struct s_QS_Action
{
    [FieldOffset(4)] public e_QS_ActionType eActionType;
}
