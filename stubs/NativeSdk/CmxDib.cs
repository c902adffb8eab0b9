using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's CmxDib (not in the tree): read by offset; 005 and 025 name its sizes.
[StructLayout(LayoutKind.Explicit, Size = 16)]
public struct CmxDib
{
    // 005 reads these by name.
    [FieldOffset(0)] public int _Width;
    [FieldOffset(4)] public int _Height;
    [FieldOffset(8)] public int _SizeImage;
    // 025 reads these by name (the scan line is the row's byte width).
    [FieldOffset(0)] public int m_nWidth;
    [FieldOffset(4)] public int m_nHeight;
    [FieldOffset(12)] public int m_nScanline;
}
