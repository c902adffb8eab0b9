using System.Runtime.InteropServices;

// Stand-in for the Cqm MFC control kit's interface of a window that hosts movable children: opaque.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct IMovableParentWindow
{
}
