using System.Runtime.InteropServices;

// Stand-in for the native SDK's list (walked with QsList's QSR_List* functions): its first node and its count.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_List
{
    public s_QS_ListNode* pFirst;
    public uint nCount;
}
