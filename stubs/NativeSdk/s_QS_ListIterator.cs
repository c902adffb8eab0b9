using System.Runtime.InteropServices;

// Stand-in for the native SDK's list iterator s_QS_ListIterator (QSSYS): opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct s_QS_ListIterator
{
}
