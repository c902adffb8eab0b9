/// <summary>
/// Stand-in for the native SDK's list functions (QSR_ListBegin/Next/GetItem/End) over s_QS_List, and the
/// building of a list whose items are copies of native records.
/// </summary>
public static unsafe class QsList
{
    public static s_QS_ListNode* Begin(s_QS_List* pList) { return pList == null ? null : pList->pFirst; }
    public static s_QS_ListNode* Next(s_QS_List* pList, s_QS_ListNode* pNode) { return pNode->pNext; }
    public static void* GetItem(s_QS_ListNode* pNode) { return pNode->pItem; }
    public static s_QS_ListNode* End(s_QS_List* pList) { return null; }

    /// <summary>Appends a copy of the nSize bytes at pItem.</summary>
    public static void Add(s_QS_List* pList, void* pItem, int nSize)
    {
        s_QS_ListNode* pNode = (s_QS_ListNode*)NativeArena.Alloc(sizeof(s_QS_ListNode));
        pNode->pItem = NativeArena.Alloc(nSize);
        System.Buffer.MemoryCopy(pItem, pNode->pItem, nSize, nSize);
        s_QS_ListNode** ppLast = &pList->pFirst;
        while (*ppLast != null)
            ppLast = &(*ppLast)->pNext;
        *ppLast = pNode;
        pList->nCount++;
    }
}
