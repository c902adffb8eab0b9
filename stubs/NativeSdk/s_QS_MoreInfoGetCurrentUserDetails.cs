using System.Runtime.InteropServices;

// Stand-in for the native SDK's current-user reply: name (32 chars) and permissions (priority).
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetCurrentUserDetails
{
    public fixed sbyte userName[32];
    public uint userPermissions;
}
