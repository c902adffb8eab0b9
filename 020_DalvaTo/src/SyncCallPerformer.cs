using System;
using System.Threading;

namespace DalvaTo
{
    /// <summary>
    /// Makes a callback request blocking: the request delegate is invoked with its arguments (the
    /// last one a reply callback that hands its arguments to OnReplyReceived), then the caller waits
    /// for the reply. While it waits, replies of the reply manager are not posted to the caller's
    /// synchronization context, which is blocked.
    /// </summary>
    internal class SyncCallPerformer : IDisposable
    {
        private readonly ReplyManager m_replyManager;
        private readonly SyncWaiter m_waiter = new SyncWaiter();
        private object[] m_reply;

        public SyncCallPerformer(ReplyManager replyManager)
        {
            m_replyManager = replyManager;
        }

        /// <summary>
        /// The reply's arguments; a refused request gives { MqsResult.Error }, a timeout { MqsResult.Timeout }.
        /// </summary>
        public object[] PerformSyncCall(Delegate request, object[] args, int timeoutMillis)
        {
            m_reply = null;
            if (m_replyManager != null)
                m_replyManager.PreventInvokingControl();
            try
            {
                object accepted = request.DynamicInvoke(args);
                if (accepted is bool && !(bool)accepted)
                    return new object[] { MqsResult.Error };
                if (!m_waiter.Wait(timeoutMillis))
                    return new object[] { MqsResult.Timeout };
                return m_reply;
            }
            finally
            {
                if (m_replyManager != null)
                    m_replyManager.AllowInvokingControl();
            }
        }

        /// <summary>
        /// For requests that return their MqsResult at once: anything but OK ends the call with it.
        /// </summary>
        public object[] PerformMqsSyncCall(Delegate request, object[] args, int timeoutMillis)
        {
            m_reply = null;
            object accepted = request.DynamicInvoke(args);
            if (accepted is MqsResult && (MqsResult)accepted != MqsResult.OK)
                return new object[] { accepted };
            if (!m_waiter.Wait(timeoutMillis))
                return new object[] { MqsResult.Timeout };
            return m_reply;
        }

        public void OnReplyReceived(object[] reply)
        {
            m_reply = reply;
            m_waiter.DropWaitingState();
        }

        public void Dispose()
        {
        }
    }
}
