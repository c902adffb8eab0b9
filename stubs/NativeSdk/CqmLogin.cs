using System.Runtime.InteropServices;

// Stand-in for the Cqm MFC control kit's login dialog CqmLogin (not in the tree): a dialog block whose user name
// and password strings sit at +3100 and +3096, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 3104)]
public struct CqmLogin
{
}
