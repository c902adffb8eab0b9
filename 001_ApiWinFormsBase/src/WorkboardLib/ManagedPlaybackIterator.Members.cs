using System;
using System.Runtime.InteropServices;

namespace WorkboardLib
{
    /// <summary>
    /// Walks the native iterator over a playback group's playbacks for managed callers.
    /// </summary>
    internal partial class ManagedPlaybackIterator
    {
        public unsafe ManagedPlaybackIterator(PlaybackIterator* pIter)
        {
            m_pMyIter = pIter;
        }

        ~ManagedPlaybackIterator()
        {
            Dispose(false);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MoveNext()
        {
            // Advances only while a further element exists, so at the end the index stays on the
            // last element. A released iterator always returns false.
            if (m_pMyIter == null || m_pMyIter->m_nIndex + 1 >= m_pMyIter->m_nCount)
                return false;
            m_pMyIter->m_nIndex++;
            return true;
        }

        public unsafe uint GetPlaybackId()
        {
            // No bounds or null check here, so call only after MoveNext has returned true.
            return m_pMyIter->m_pIds[m_pMyIter->m_nIndex];
        }

        public unsafe CqxAVPlayback* GetPlaybackPtr()
        {
            return m_pMyIter->m_pPlaybacks[m_pMyIter->m_nIndex];
        }

        private unsafe void FreeNativeIterator()
        {
            PlaybackIterator.Release(m_pMyIter);
            // Cleared so that later MoveNext calls return false instead of reading released
            // memory.
            m_pMyIter = null;
        }
    }
}
