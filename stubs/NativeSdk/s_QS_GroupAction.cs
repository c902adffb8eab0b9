using System.Runtime.InteropServices;

// Stand-in for the native SDK's action of an authorization group: its e_QS_ActionType, its name and whether the group may do it.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_GroupAction
{
    public int eActionType;
    public int bIsActive;
    public fixed sbyte szName[64];
}
