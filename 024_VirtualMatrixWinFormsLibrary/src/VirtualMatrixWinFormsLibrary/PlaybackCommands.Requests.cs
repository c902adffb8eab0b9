using LorraVel.ManagedUtil;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The playback bar's commands on a VMC playback stream (named by its handle, the stream's context):
    /// play at a step and speed, pause, move one frame. Each goes through the requests manager with the
    /// user object its reply callback unpacks; the reply is raised as OnReply*.
    /// </summary>
    public partial class PlaybackCommands
    {
        public MQS_RESULT RequestPlay(uint nPlaybackHandle, int nPlayStep, uint nSpeedPercent)
        {
            return m_pRequestsManager.RequestPlay(nPlaybackHandle, nPlayStep, nSpeedPercent, OnPlayCallback, new object[] { nPlaybackHandle, nPlayStep, nSpeedPercent });
        }

        public MQS_RESULT RequestPause(uint nPlaybackHandle)
        {
            return m_pRequestsManager.RequestPause(nPlaybackHandle, OnPauseCallback, new object[] { nPlaybackHandle });
        }

        public MQS_RESULT RequestNextFrame(uint nPlaybackHandle, MQS_MoveType eMoveType)
        {
            return m_pRequestsManager.RequestNextFrame(nPlaybackHandle, eMoveType, OnNextFrameCallback, new object[] { nPlaybackHandle, eMoveType });
        }

        protected void raise_OnReplyPlay(MQS_RESULT eResult, uint nPlaybackHandle, int nPlayStep, uint nSpeedPrecent)
        {
            ReplyPlayDelegate pHandler = OnReplyPlay;
            if (pHandler != null)
            {
                pHandler(eResult, nPlaybackHandle, nPlayStep, nSpeedPrecent);
            }
        }

        protected void raise_OnReplyPause(MQS_RESULT eResult, uint nPlaybackHandle)
        {
            ReplyPauseDelegate pHandler = OnReplyPause;
            if (pHandler != null)
            {
                pHandler(eResult, nPlaybackHandle);
            }
        }

        protected void raise_OnReplyNextFrame(MQS_RESULT eResult, uint nPlaybackHandle, MQS_MoveType eMoveType)
        {
            ReplyNextFrameDelegate pHandler = OnReplyNextFrame;
            if (pHandler != null)
            {
                pHandler(eResult, nPlaybackHandle, eMoveType);
            }
        }
    }
}
