using System.Runtime.InteropServices;

// Stand-in for the Cqm MFC control kit's application base CqmWinApp (not in the tree): a CWinApp block; the
// main window at +32, as MFC's CWinThread keeps m_pMainWnd.
[StructLayout(LayoutKind.Sequential, Size = 240)]
public struct CqmWinApp
{
}
