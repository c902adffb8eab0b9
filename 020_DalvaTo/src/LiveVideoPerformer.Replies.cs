/*
 * Gives the SDK a managed handler for each reply of the live-video, live-audio and net performers.
 * Every handler shown except the bitmap one has an empty body and reads none of its native
 * pointers, so those replies end here. The bitmap reply is turned into an MqsResult and handed to
 * the JPEG snapshot replier. All handlers are virtual, so a subclass can replace any of them.
 */
namespace DalvaTo
{
    /// <summary>
    /// Replies to the live-video requests that this performer never makes (recording, mastership,
    /// the PTZ dialog): nobody waits for them, so they are dropped. The current bitmap answers the
    /// JPEG snapshot request.
    /// </summary>
    internal partial class LiveVideoPerformer
    {
        /// <summary>
        /// The recording replies leave pVideo and hDb unread, so nothing about the database is
        /// kept.
        /// </summary>
        public virtual unsafe void OnStartLiveVideoRecordingReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_DB* hDb) { }
        public virtual unsafe void OnStopLiveVideoRecordingReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_DB* hDb) { }
        public virtual unsafe void OnStopAllLiveVideoRecordingsReply(CqxiLiveVideo* pVideo) { }
        /// <summary>
        /// Both mastership replies are dropped along with their result codes.
        /// </summary>
        public virtual unsafe void OnRequestToBeMasterReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result) { }
        public virtual unsafe void OnAcknowledgeRequestToBeMasterReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result) { }
        /// <summary>
        /// The PTZ dialog replies (open, close, start, stop, show, hide) all drop their result.
        /// </summary>
        public virtual unsafe void OnReplyOpenPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result) { }
        public virtual unsafe void OnReplyClosePtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result) { }
        public virtual unsafe void OnReplyStartPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result) { }
        public virtual unsafe void OnReplyStopPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result) { }
        public virtual unsafe void OnReplyShowPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result) { }
        public virtual unsafe void OnReplyHidePtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result) { }
        /// <summary>
        /// The PTZ action replies are dropped the same way.
        /// </summary>
        public virtual unsafe void OnReplyStartPtzAction(CqxiLiveVideo* pVideo, e_CQ_RESULT result) { }
        public virtual unsafe void OnReplyStopPtzAction(CqxiLiveVideo* pVideo, e_CQ_RESULT result) { }

        /// <summary>
        /// Only the result code is used. The extra bitmap info in pMoreInfo is never read here.
        /// </summary>
        public virtual unsafe void OnGetCurrentBitmapReply(CqxiLiveVideo* pVideo, e_CQ_RESULT cqResult, s_QS_MoreInfoGetCurrentBitmap* pMoreInfo)
        {
            // The native result code is turned into the managed MqsResult before the replier sees
            // it.
            MqsResult result = ResultBuilder.ToManaged(cqResult);
            // The snapshot replier gets only the result; whoever waits on it learns success or
            // failure from that value alone.
            m_getJpegSnapshotReplier.HandleReply(result);
        }
    }

    internal partial class LiveAudioPerformer
    {
        /// <summary>
        /// The live-audio recording replies are dropped as well, with their stream and more-info
        /// pointers unread.
        /// </summary>
        public virtual unsafe void OnStartRecordingLiveAudioStreamReply(e_CQ_RESULT result, s_QS_Stream* hStream, s_QS_MoreInfoStartRecording* pMoreInfo) { }
        public virtual unsafe void OnStopRecordingLiveAudioStreamReply(e_CQ_RESULT result, s_QS_Stream* hStream, s_QS_MoreInfoStopRecording* pMoreInfo) { }
    }

    internal partial class NetPerformer
    {
        // Nucleus lists that no request of this performer asks for.
        public virtual unsafe void OnGetListOfConductorsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfConductors* pMoreInfo) { }
        public virtual unsafe void OnGetListOfAssistantsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfAssistants* pMoreInfo) { }
        public virtual unsafe void OnGetListOfWorkstationsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfWorkstations* pMoreInfo) { }
        public virtual unsafe void OnGetListOfTxsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfTxs* pMoreInfo) { }
        public virtual unsafe void OnGetConductorPortsForTxReply(e_CQ_RESULT result, s_QS_MoreInfoGetConductorPortsForTx* pMoreInfo) { }
        public virtual unsafe void OnGetListOfConnectionsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfConnections* pMoreInfo) { }
        /// <summary>
        /// This reply brings only a result code, and that is ignored too.
        /// </summary>
        public virtual void OnConvertValnebexFilesToCurrentNucleusIDReply(e_CQ_RESULT result) { }
    }
}
