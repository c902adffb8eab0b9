using System.Runtime.InteropServices;

// Stand-in for the Cqm MFC control kit's dialog base CqmDialogBox (not in the tree): opaque, only pointers to it are passed or it is read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CqmDialogBox
{
}
