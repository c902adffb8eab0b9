using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace DalvaTo
{
    /// <summary>
    /// Asks the SDK for status events (old style): the reply tells the status flags now in force.
    /// Replies go through the listener, posted to the synchronization context that was current at
    /// construction when postCallbacks is set.
    /// </summary>
    public class CvnGettingStatus : IDisposable
    {
        private readonly GettingStatusListener m_hListener;
        private unsafe CqiGettingStatus* m_pGettingStatus;
        private MqsStatusEventFlags m_currentStatus;

        public unsafe CvnGettingStatus(ICvnRecorder hRecorder, [MarshalAs(UnmanagedType.U1)] bool postCallbacks)
        {
            m_hListener = new GettingStatusListener(this);
            m_hListener.InvokingTarget = postCallbacks ? SynchronizationContext.Current : null;
            m_pGettingStatus = (CqiGettingStatus*)QsApi.Device_Create(hRecorder.GetRecorderPtr().ToPointer(), 64);
        }

        /// <summary>The status event flags in force, as the last reply told them.</summary>
        public MqsStatusEventFlags CurrentStatus { get { return m_currentStatus; } }

        internal void HandleSetGettingStatusReply(MqsStatusEventFlags currentStatus)
        {
            m_currentStatus = currentStatus;
        }

        public unsafe bool RequestSetGettingStatus(MqsStatusEventFlags eventFlags, ActionReplyCallback callback)
        {
            if (!m_hListener.PrepareReply(GettingStatusListener.ReplyKind.SetGettingStatus, callback))
                return false;
            return QsApi.GettingStatus_Set(m_pGettingStatus, (uint)eventFlags, m_hListener.OnGettingStatusReply, m_hListener.OnSiteStatusEvent);
        }

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (m_pGettingStatus != null)
            {
                QsApi.Release(m_pGettingStatus);
                m_pGettingStatus = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
