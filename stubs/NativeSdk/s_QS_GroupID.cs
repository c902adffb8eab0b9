using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_GroupID: an authorization group's number, with only the members that the code names.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_GroupID
{
    public int iGroupNr;
    public int iGroupSubNr;
}
