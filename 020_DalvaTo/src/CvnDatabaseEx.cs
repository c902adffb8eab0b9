/*
 * Adds blocking-call support to the database object. The constructor attaches a SyncCallPerformer
 * to the base listener. Each OnSync...Reply method packs a reply's values into an object array, in
 * parameter order, and passes it to that performer.
 */
namespace DalvaTo
{
    public class CvnDatabaseEx : CvnDatabase
    {
        private SyncCallPerformer m_syncPerformer;

        public CvnDatabaseEx(ICvnRecorder hRecorder)
            : base(hRecorder, false)
        {
            // Stays false until the performer exists, so a throw from its creation makes the
            // finally block dispose the half-built object before the exception propagates.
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

        internal void OnSyncGetListOfDbTxsReply(MqsResult result, SiteIdentity[] dbTxs)
        {
            object[] args = null;
            args = new object[2];
            {
                args[0] = result;
                args[1] = dbTxs;
            }

            m_syncPerformer.OnReplyReceived(args);
        }

        internal void OnSyncGetListOfDbDevicesReply(MqsResult result, uint requestContextID, DeviceIdentity[] devices)
        {
            object[] args = null;
            args = new object[3];
            {
                // The array keeps the callback's parameter order: result, then context ID, then
                // devices.
                args[0] = result;
                args[1] = requestContextID;
                args[2] = devices;
            }

            m_syncPerformer.OnReplyReceived(args);
        }

        public class DbDevicesReplyData
        {
            public DeviceIdentity[] devices;
            public uint requestContextID;
        }

    }

}
