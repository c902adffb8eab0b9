using System.Runtime.InteropServices;

// Stand-in for the native SDK's iterator over a playback group's playbacks: their IDs and
// pointers, in NativeArena memory, and the current position (-1 before the first MoveNext).
[StructLayout(LayoutKind.Sequential)]
public unsafe struct PlaybackIterator
{
    public uint* m_pIds;
    public CqxAVPlayback** m_pPlaybacks;
    public int m_nCount;
    public int m_nIndex;

    public static PlaybackIterator* Create(uint[] ids, CqxAVPlayback*[] playbacks)
    {
        PlaybackIterator* p = (PlaybackIterator*)NativeArena.Alloc(sizeof(PlaybackIterator));
        p->m_nCount = ids.Length;
        p->m_nIndex = -1;
        p->m_pIds = (uint*)NativeArena.Alloc(4 * ids.Length);
        p->m_pPlaybacks = (CqxAVPlayback**)NativeArena.Alloc(8 * ids.Length);
        for (int i = 0; i < ids.Length; i++)
        {
            p->m_pIds[i] = ids[i];
            p->m_pPlaybacks[i] = playbacks[i];
        }
        return p;
    }

    public static void Release(PlaybackIterator* p)
    {
        if (p == null) return;
        NativeArena.Free(p->m_pIds);
        NativeArena.Free(p->m_pPlaybacks);
        NativeArena.Free(p);
    }
}
