using System.Runtime.InteropServices;

// Stand-in for the native SDK's drive information reply.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetDriveInformation
{
    public uint numDrives;
    public s_QS_DriveInformation* pDrives;
}
