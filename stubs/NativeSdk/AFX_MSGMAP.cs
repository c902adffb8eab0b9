using System.Collections.Generic;
using System.Runtime.InteropServices;

// Stand-in for MFC's message map AFX_MSGMAP: the base class's map (+0, where MFC keeps pfnGetBaseMap) and the
// entries (+4, here the number of a managed entry list). A part builds each class's map once with Create and
// answers it from the class's GetMessageMap (CWnd.Vtbl); CWnd's WindowProc looks messages up with Find.
[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct AFX_MSGMAP
{
    int pBaseMap;
    int lpEntries;

    static readonly List<AFX_MSGMAP_ENTRY[]> s_entries = new List<AFX_MSGMAP_ENTRY[]>();

    public static AFX_MSGMAP* Create(AFX_MSGMAP* pBaseMap, params AFX_MSGMAP_ENTRY[] entries)
    {
        AFX_MSGMAP* map = (AFX_MSGMAP*)NativeArena.Alloc(sizeof(AFX_MSGMAP));
        map->pBaseMap = (int)pBaseMap;
        lock (s_entries)
        {
            s_entries.Add(entries);
            map->lpEntries = s_entries.Count;
        }
        return map;
    }

    /// <summary>The first entry of the map, or else of its bases, that takes the message.</summary>
    public static AFX_MSGMAP_ENTRY Find(AFX_MSGMAP* map, uint nMessage, uint nCode, uint nID)
    {
        for (; map != null; map = (AFX_MSGMAP*)map->pBaseMap)
        {
            AFX_MSGMAP_ENTRY[] entries;
            lock (s_entries) entries = map->lpEntries > 0 && map->lpEntries <= s_entries.Count ? s_entries[map->lpEntries - 1] : null;
            if (entries != null)
                foreach (AFX_MSGMAP_ENTRY entry in entries)
                    if (entry.nMessage == nMessage && entry.nCode == nCode && entry.nID <= nID && nID <= entry.nLastID)
                        return entry;
        }
        return null;
    }
}
