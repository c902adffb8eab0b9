using System.Runtime.InteropServices;

// Stand-in for MFC's pointer array CPtrArray, as 32-bit MFC lays it out (20 bytes): m_pData (+4), m_nSize (+8),
// m_nMaxSize (+12), m_nGrowBy (+16). Its elements are pointers (void*, as the code that reads m_pData indexes
// them) in a NativeArena block.
[StructLayout(LayoutKind.Explicit, Size = 20)]
public unsafe struct CPtrArray
{
    [FieldOffset(4)] int m_pData;
    [FieldOffset(8)] int m_nSize;
    [FieldOffset(12)] int m_nMaxSize;
    [FieldOffset(16)] int m_nGrowBy;

    public static void Construct(CPtrArray* a)
    {
        a->m_pData = a->m_nSize = a->m_nMaxSize = a->m_nGrowBy = 0;
    }

    public static void Destruct(CPtrArray* a) { RemoveAll(a); }

    public static void** GetData(CPtrArray* a) { return (void**)a->m_pData; }

    public static int GetSize(CPtrArray* a) { return a->m_nSize; }

    /// <summary>MFC's SetSize: new elements are null; the block grows by nGrowBy (-1 keeps it) or by MFC's default.</summary>
    public static void SetSize(CPtrArray* a, int nNewSize, int nGrowBy)
    {
        if (nGrowBy >= 0) a->m_nGrowBy = nGrowBy;
        if (nNewSize <= 0)
        {
            NativeArena.Free((void*)a->m_pData);
            a->m_pData = a->m_nSize = a->m_nMaxSize = 0;
            return;
        }
        if (nNewSize > a->m_nMaxSize)
        {
            int grow = a->m_nGrowBy > 0 ? a->m_nGrowBy : System.Math.Min(1024, System.Math.Max(4, a->m_nSize / 8));
            int max = System.Math.Max(nNewSize, a->m_nMaxSize + grow);
            void** data = (void**)NativeArena.Alloc(max * sizeof(void*));
            for (int i = 0; i < a->m_nSize; i++) data[i] = ((void**)a->m_pData)[i];
            NativeArena.Free((void*)a->m_pData);
            a->m_pData = (int)data;
            a->m_nMaxSize = max;
        }
        for (int i = a->m_nSize; i < nNewSize; i++) ((void**)a->m_pData)[i] = null;
        a->m_nSize = nNewSize;
    }

    public static void SetAtGrow(CPtrArray* a, int nIndex, void* newElement)
    {
        if (nIndex >= a->m_nSize) SetSize(a, nIndex + 1, -1);
        ((void**)a->m_pData)[nIndex] = newElement;
    }

    public static int Add(CPtrArray* a, void* newElement)
    {
        int nIndex = a->m_nSize;
        SetAtGrow(a, nIndex, newElement);
        return nIndex;
    }

    public static void RemoveAll(CPtrArray* a) { SetSize(a, 0, -1); }
}
