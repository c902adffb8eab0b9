using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's file dialog child window CmxFileDialogChild (not in the tree): opaque.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CmxFileDialogChild
{
}
