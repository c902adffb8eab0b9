/*
 * Asynchronous network requests whose callbacks go through ContextDispatcher, built either with a
 * given SynchronizationContext or with a postCallbacks flag; the work is handed to a
 * CvnNetRequester created from the recorder, which both Dispose and the finalizer release.
 */
using System;
using System.Threading;

namespace DalvaTo
{
    public partial class CvnAsyncNet : ContextDispatcher, IDisposable
    {
        private CvnNetRequester m_base;

        internal CvnAsyncNet(ICvnRecorder hRecorder, SynchronizationContext cxt) : base(cxt)
        {
            m_base = new CvnNetRequester(hRecorder);
        }

        public CvnAsyncNet(ICvnRecorder hRecorder, bool postCallbacks) : base(postCallbacks)
        {
            m_base = new CvnNetRequester(hRecorder);
        }

        ~CvnAsyncNet()
        {
            Dispose(false);
        }

        public bool RequestGetListOfSites(ReplyCbk<DataReply<MqsSite[]>> callback)
        {
            return RequestGetListOfSites(MqsDeviceTypeFlag.AllTypes, callback);
        }

        /// <summary>
        /// The disposing flag is not checked, so the finalizer also disposes the requester.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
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
