/*
 * Gives the live video object blocking Activate and Deactivate calls. Each builds the request
 * delegate and its inputs, ending with OnSyncActionReply as the reply callback. It then calls
 * SyncCallPerformer.PerformSyncCall and returns the MqsResult in slot 0 of the array it gets back.
 * OnSyncActionReply passes the reply's result to the same performer created in the constructor.
 */
using System;

namespace DalvaTo
{
    public class CvnLiveVideoEx : CvnLiveVideo
    {
        private SyncCallPerformer m_syncPerformer;

        public CvnLiveVideoEx(ICvnRecorder hRecorder)
            : base(hRecorder, false)
        {
            // Set only after the performer is built; if that throws, Dispose(true) releases what
            // the base constructor set up.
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

        public MqsResult ActivateSync(System.IntPtr targetWinHandle, MqsWinRect targetRectangle)
        {
            object[] ins = null;
            object[] results = null;
            ActionReplyCallback callback = null;

            Delegate theDelegate = new RequestActivateDelegate(RequestActivate);
            callback = OnSyncActionReply;

            ins = new object[3];
            ins[0] = targetWinHandle;
            ins[1] = targetRectangle;
            // The callback goes in as a plain ActionReplyCallback here, while DeactivateSync wraps
            // its callback in ReplyCbk<MqsResult>.
            ins[2] = callback;

            results = m_syncPerformer.PerformSyncCall(theDelegate, ins, 20000);

            // A null results array or a first element that is not an MqsResult makes this cast or
            // index throw.
            MqsResult retResult = (MqsResult)results[0];

            return retResult;
        }

        public MqsResult DeactivateSync()
        {
            object[] ins = null;
            object[] results = null;
            ActionReplyCallback callback = null;

            Delegate theDelegate = new RequestDeactivateDelegate(RequestDeactivate);
            callback = OnSyncActionReply;

            ins = new object[1];
            ins[0] = new ReplyCbk<MqsResult>(callback);

            results = m_syncPerformer.PerformSyncCall(theDelegate, ins, 20000);

            MqsResult retResult = (MqsResult)results[0];

            return retResult;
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

    }

}
