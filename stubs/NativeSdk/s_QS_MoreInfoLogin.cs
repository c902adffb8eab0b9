using System.Runtime.InteropServices;

// Stand-in for the native SDK's login reply info: the user's permitted actions, their count, the
// user's priority and whether the user may need converting to a new Nucleus ID.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoLogin
{
    public s_QS_Action* userPermissions;
    public uint userID;
    public uint userCategory;
    public int userPermissionMode;
}
