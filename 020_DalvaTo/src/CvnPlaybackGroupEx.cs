/*
 * Turns the playback group's asynchronous move request into a blocking call. MoveSync gives
 * RequestMove and a reply callback to a SyncCallPerformer built on the group's reply manager.
 * OnSyncActionReply hands the result back so the waiting call can return it.
 */
namespace DalvaTo
{
    /// <summary>
    /// Adds blocking calls to CvnPlaybackGroup, each waiting up to twenty seconds for the group's
    /// reply.
    /// </summary>
    public partial class CvnPlaybackGroupEx : CvnPlaybackGroup
    {
        private readonly SyncCallPerformer m_syncPerformer;

        public CvnPlaybackGroupEx(ICvnRecorder hRecorder)
            : base(hRecorder, false)
        {
            m_syncPerformer = new SyncCallPerformer(GetReplyManager());
        }

        public MqsResult MoveSync(MqsMoveType moveType)
        {
            var request = new System.Func<MqsMoveType, System.Delegate, bool>(RequestMove);
            object[] reply = m_syncPerformer.PerformSyncCall(request, new object[] { moveType, new ActionReplyCallback(OnSyncActionReply) }, 20000);
            // The first element of the reply array is the MqsResult that OnSyncActionReply packed.
            return (MqsResult)reply[0];
        }

        internal void OnSyncActionReply(MqsResult result)
        {
            m_syncPerformer.OnReplyReceived(new object[] { result });
        }
    }
}
