using System.Runtime.InteropServices;

// Stand-in for the native SDK's list node: the next node and the item it holds.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_ListNode
{
    public s_QS_ListNode* pNext;
    public void* pItem;
}
