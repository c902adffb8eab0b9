using System.Runtime.InteropServices;

// Stand-in for the Cqm MFC control kit's site selection CqmSiteSelection (not in the tree): opaque.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CqmSiteSelection
{
}
