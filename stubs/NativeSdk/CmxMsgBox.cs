using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's message box CmxMsgBox (not in the tree): opaque, read
// by offset, with its factory of cascaded boxes and its dialog layout.
[StructLayout(LayoutKind.Sequential, Size = 3256)]
public struct CmxMsgBox
{
    [StructLayout(LayoutKind.Sequential, Size = 104)]
    public struct CMsgBoxFactory { }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct s_DlgLayout { }
}
