using System.Runtime.InteropServices;

// Stand-ins for the C++ library types that 001's files name under their own short names.
public static partial class std
{
    /// <summary>A native string (std::string): the text is kept as a zero-terminated ANSI buffer.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    public unsafe struct dl
    {
        public sbyte* m_pText;
    }

    /// <summary>A native list of tree items (std::list of CxTreeItem*), kept as an arena array.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    public unsafe struct TreeItemList
    {
        public CxTreeItem** m_pItems;
        public int m_nCount;
        public int m_nCapacity;
    }
}
