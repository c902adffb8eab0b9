using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoGetGroupAuthorization: a group and each action it may or may not do.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetGroupAuthorization
{
    public s_QS_GroupID groupID;
    public uint nActions;
    public s_QS_GroupAction* pActions;
}
