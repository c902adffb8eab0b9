using System.Runtime.InteropServices;

// Stand-in for the Cqm MFC control kit's camera browser CqmCameraBrowser (not in the tree): opaque.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CqmCameraBrowser
{
}
