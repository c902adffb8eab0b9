using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's report control editor CmxReportCtrlEdit and its fixed-rectangle
// edit box (not in the tree): opaque, read by offset (the edit's fixed rectangle at +116).
[StructLayout(LayoutKind.Sequential, Size = 116)]
public struct CmxReportCtrlEdit
{
    [StructLayout(LayoutKind.Sequential, Size = 132)]
    public struct CFixedRectEdit { }
}
