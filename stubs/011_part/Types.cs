using System.Runtime.InteropServices;

// Stand-ins for the LTU program's own MFC classes, whose C++ definitions are not in the tree:
// opaque blocks that Module1 reads at byte offsets. CResourceList (a CListView) reaches its tooltip
// at +536, a CWnd of 116 bytes.
[StructLayout(LayoutKind.Sequential, Size = 652)]
public struct CResourceList { }
[StructLayout(LayoutKind.Sequential, Size = 436)]
public struct CResourceView { }
[StructLayout(LayoutKind.Sequential, Size = 120)]
public struct CLTUDoc { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CControlResource { }

// Obfuscated ATL types: fi and gv are CString forms (one 32-bit slot).
namespace ATL
{
    public struct fi { public int m_pszData; }
    public struct gv { public int m_pszData; }
}
