using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's dialog header bar CDialogHeader (not in the tree): a CWnd block
// (116 bytes), then the icon size (+124, +132), the title and description strings (+160, +164) and the fields
// that the header's setters name.
[StructLayout(LayoutKind.Explicit, Size = 200)]
public struct CDialogHeader
{
    [FieldOffset(168)] public uint m_colorHeader;
    [FieldOffset(172)] public int m_nHeight;
    [FieldOffset(176)] public int m_nIconOffset;
    [FieldOffset(180)] public int m_nTextOffset;
    [FieldOffset(184)] public int m_nAttrOffset;
    [FieldOffset(192)] public int m_nAttrAlign;
    [FieldOffset(196)] public int m_nAttrBlank;
    [FieldOffset(120)] public int m_nAttrIcon;
}
