/*
 * Frees a native playback iterator through the standard dispose pattern; whether or not disposing
 * is set, the release ends in FreeNativeIterator.
 */
using System;
using System.Runtime.InteropServices;

namespace WorkboardLib
{
    internal partial class ManagedPlaybackIterator : IPlaybackEnumerator, IDisposable
    {
        /// <summary>
        /// Raw unmanaged pointer, so the garbage collector never frees what it points to.
        /// </summary>
        private unsafe PlaybackIterator* m_pMyIter;
        private void DeleteMyPlaybackIter()
        {
            this.FreeNativeIterator();
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
            {
                this.DeleteMyPlaybackIter();
            }
            else
            {
                this.FreeNativeIterator();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Runs after Dispose(true) so that any finalizer does not repeat the release.
            GC.SuppressFinalize(this);
        }
    }
}
