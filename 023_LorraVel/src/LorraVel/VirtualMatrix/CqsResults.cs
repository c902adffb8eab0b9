using System;
using System.Threading;
using LorraVel.ManagedUtil;

namespace LorraVel.VirtualMatrix
{
    // The reply that a request's callback receives: the result and the caller's own object.
    [Serializable]
    public class CqsResult
    {
        public MQS_RESULT eReturnValue;
        public object pUserObject;
    }

    // A reply handed on as an IAsyncResult; it exists only once the reply has come, so it is complete.
    public class CqsVMCAsyncResult : IAsyncResult
    {
        private object m_AsyncState;
        private ManualResetEvent m_pCompletedEvent = new ManualResetEvent(true);

        public object AsyncState
        {
            get { return m_AsyncState; }
            set { m_AsyncState = value; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get { return m_pCompletedEvent; }
        }

        public bool CompletedSynchronously
        {
            get { return false; }
        }

        public bool IsCompleted
        {
            get { return true; }
        }
    }

    // Replies of the database settings requests; nKey is the lock key of a get-for-update.
    [Serializable]
    public class CqsDBMonitorsSettings : CqsResult
    {
        public int nKey;
        public CwsMonitorSettings[] aMonitorsSettings;
    }

    [Serializable]
    public class CqsDBRecordingSiteSettings : CqsResult
    {
        public int nKey;
        public CwsRecordingSiteSettings pSettings;
    }

    [Serializable]
    public class CqsDBTextSettings : CqsResult
    {
        public int nKey;
        public CwsTextSettings[] aTextSettings;
    }
}
