/*
 * Adds blocking-call plumbing to the site object. A SyncCallPerformer bound to the base listener
 * is created in the constructor. Each reply handler forwards its result and any payload, such as
 * database infos or the device map, to that performer as an object array.
 */
namespace DalvaTo
{
    public class CvnSiteEx : CvnSite
    {
        private SyncCallPerformer m_syncPerformer;

        public CvnSiteEx(ICvnRecorder hRecorder)
            : base(hRecorder, false)
        {
            // False until the performer is created; a throw there reaches the finally block with
            // this still false, so Dispose(true) cleans up the base part.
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

        internal void OnSyncGetListOfDbsReply(MqsResult result, MqsDBInformation[] dbInfos)
        {
            object[] args = null;
            args = new object[2];
            {
                args[0] = result;
                args[1] = dbInfos;
            }

            m_syncPerformer.OnReplyReceived(args);
        }

        internal void OnSyncGetSiteDeviceMapReply(MqsResult result, MqsDeviceMap deviceMap)
        {
            object[] args = null;
            args = new object[2];
            {
                args[0] = result;
                args[1] = deviceMap;
            }

            m_syncPerformer.OnReplyReceived(args);
        }

        /// <summary>
        /// Pairs a device map with its result as named fields instead of array slots.
        /// </summary>
        public class SiteDeviceMapReplyData
        {
            public MqsResult result;
            public MqsDeviceMap deviceMap;
        }

    }

}
