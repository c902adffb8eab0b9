using System.Runtime.InteropServices;

// Stand-in for the native SDK's list s_QS_List (QSSYS): opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct s_QS_List
{
}
