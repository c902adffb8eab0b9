using System.Runtime.InteropServices;

// Stand-in for the native SDK's list-of-databases reply.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetListOfDBs
{
    public uint numDbs;
    public s_QS_DBInformation* pDbs;
}
