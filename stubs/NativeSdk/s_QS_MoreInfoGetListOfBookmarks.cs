using System.Runtime.InteropServices;

// Stand-in for the native SDK's bookmark list reply: the number of bookmarks, whether the list
// reached the end, and the bookmarks as one XML text.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetListOfBookmarks
{
    public uint numBookmarks;
    public int isEof;
    public sbyte* pszXml;
}
