/*
 * Adds blocking-call plumbing to the recorder. The constructor ties a SyncCallPerformer to the
 * base listener. The reply handlers for plain actions, login and site listing each forward their
 * values to that performer, packed into an object array in parameter order.
 */
namespace DalvaTo
{
    public class CvnRecorderEx : CvnRecorder
    {
        private SyncCallPerformer m_syncPerformer;

        public CvnRecorderEx()
            : base(false)
        {
            // If creating the performer throws, this stays false and the object is disposed before
            // the exception leaves the constructor.
            bool bSuccess = false;

            try
            {
                // setup the object only after the base class constructor has finished
                m_syncPerformer = new SyncCallPerformer(GetListener());

                bSuccess = true;
            }
            finally
            {
                if (!bSuccess)
                {
                    Dispose(true);
                }
            }
        }

        internal void OnSyncActionReply(MqsResult result)
        {
            object[] args = null;
            args = new object[1];
            {
                args[0] = result;
            }

            m_syncPerformer.OnReplyReceived(args);
        }

        internal void OnSyncLoginReply(MqsResult result, MqsAuthorizationInfo info)
        {
            object[] args = null;
            args = new object[2];
            {
                args[0] = result;
                // As in every handler here, slot 0 holds the result, and the extra reply data
                // follows in the order the callback receives it.
                args[1] = info;
            }

            m_syncPerformer.OnReplyReceived(args);
        }

        internal void OnSyncGetListOfSitesReply(MqsResult result, MqsSite[] sites)
        {
            object[] args = null;
            args = new object[2];
            {
                args[0] = result;
                args[1] = sites;
            }

            m_syncPerformer.OnReplyReceived(args);
        }

        public class LoginReplyData
        {
            public MqsResult result;
            public MqsAuthorizationInfo authorizationInfo;
        }
        public class GetListOfSitesReplyData
        {
            public MqsResult result;
            public MqsSite[] sites;
        }

    }

}
