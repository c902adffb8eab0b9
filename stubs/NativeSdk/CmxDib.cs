using System.Runtime.InteropServices;

// Stand-in for the Cmx MFC control library's CmxDib (not in the tree): opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CmxDib
{
    // 005 reads these by name.
    public int _Width;
    public int _Height;
    public int _SizeImage;
}
