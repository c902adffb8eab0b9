/*
 * Asynchronous site access dispatched through ContextDispatcher; status queries are answered
 * synchronously by the wrapped CvnSiteRequester, which both Dispose and the finalizer dispose.
 */
using System;

namespace DalvaTo
{
    public class CvnAsyncSite : ContextDispatcher, IDisposable
    {
        private CvnSiteRequester m_base;

        public CvnAsyncSite(ICvnRecorder hRecorder, bool postCallbacks) : base(postCallbacks)
        {
            m_base = new CvnSiteRequester(hRecorder);
        }

        ~CvnAsyncSite()
        {
            Dispose(false);
        }

        public Status GetConnectionStatus()
        {
            return m_base.GetConnectionStatus();
        }

        protected virtual void Dispose(bool disposing)
        {
            // Runs regardless of disposing, so finalization also disposes the requester.
            IDisposable requester = m_base;
            if (requester != null)
                requester.Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
