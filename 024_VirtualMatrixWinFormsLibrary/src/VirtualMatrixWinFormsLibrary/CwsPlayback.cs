using System.Threading;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The VMC's playback service, in process: play, pause and frame moves of a playback stream (named
    /// by its context), and its frames for a local preview, through 023's CqsVmcManager. A Begin call
    /// answers at once whether it was sent; the reply comes on the callback as a CqsResult.
    /// </summary>
    public class CwsPlayback
    {
        public MQS_RESULT BeginStartGettingFrames(uint nStreamContext, WaitCallback pCallback, object pState)
        {
            return CqsVmcManager.Instance().StartGettingFrames(nStreamContext, CwsVirtualMatrix.Request(pCallback, pState));
        }

        public MQS_RESULT BeginStopGettingFrames(uint nStreamContext, WaitCallback pCallback, object pState)
        {
            return CqsVmcManager.Instance().StopGettingFrames(nStreamContext, CwsVirtualMatrix.Request(pCallback, pState));
        }

        public MQS_RESULT BeginPlay(uint nStreamContext, int nPlayStep, uint nSpeedPercent, WaitCallback pCallback, object pState)
        {
            return CqsVmcManager.Instance().Play(nStreamContext, nPlayStep, nSpeedPercent, CwsVirtualMatrix.Request(pCallback, pState));
        }

        public MQS_RESULT BeginPause(uint nStreamContext, WaitCallback pCallback, object pState)
        {
            return CqsVmcManager.Instance().Pause(nStreamContext, CwsVirtualMatrix.Request(pCallback, pState));
        }

        public MQS_RESULT BeginNextFrame(uint nStreamContext, MQS_MoveType eMoveType, WaitCallback pCallback, object pState)
        {
            return CqsVmcManager.Instance().NextFrame(nStreamContext, eMoveType, CwsVirtualMatrix.Request(pCallback, pState));
        }

        public unsafe MQS_RESULT GetFrame(uint nStreamContext, PlaybackFrame* pFrame)
        {
            return CqsVmcManager.Instance().GetFrame(nStreamContext, pFrame);
        }
    }
}
