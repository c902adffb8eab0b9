using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace DalvaTo
{
    /// <summary>
    /// Implements the native live-audio listener. Each activate or deactivate reply is converted
    /// with ResultBuilder and handed to its own replier. New frames are passed to m_owner.
    /// </summary>
    internal partial class LiveAudioPerformer
      : CqxiLiveAudio.ILiveAudioListener
      , IDisposable
    {
        private CvnLiveAudioRequester m_owner;
        private unsafe CqxiLiveAudio* m_pLiveAudio;
        private readonly CbkReplier<MqsResult> m_activateReplier;
        private readonly CbkReplier<MqsResult> m_deactivateReplier;

        private void Destroy()
        {
            this.ReleaseNative();
        }
        private unsafe void ReleaseNative()
        {
            // Does nothing when no native object was attached, so disposing before one exists is a
            // no-op.
            if (m_pLiveAudio != null)
            {
                Module1.CqxiLiveAudio_Destroy(m_pLiveAudio);
            }
        }

        /// <summary>
        /// Returns the status of the LiveAudioStream, on (recieving), off (not), or
        /// starting (to receive), or stopping (recieve).
        /// </summary>
        public unsafe Status GetActivationStatus()
        {
            Status status;
            if (m_pLiveAudio != null)
            {
                switch (Module1.CqxLiveAudio_GetStatus((CqxLiveAudio*)m_pLiveAudio))
                {
                case CqxStream.e_Status.Status_Starting:
                    status = Status.Starting;
                    break;
                case CqxStream.e_Status.Status_On:
                    status = Status.On;
                    break;
                case CqxStream.e_Status.Status_Stopping:
                    status = Status.Stopping;
                    break;
                // Any native status not listed here reads as Off, and so does a missing native
                // object.
                default:
                    status = Status.Off;
                    break;
                }
            }
            else
            {
                status = Status.Off;
            }
            return status;
        }

        /// <summary>
        /// Called when the LiveAudio request to activate has finished.
        ///
        /// Do not call code that might take a while and/or block inside this function.
        /// </summary>
        public virtual void OnActivateLiveAudioReply(e_CQ_RESULT cqResult)
        {
            MqsResult result = ResultBuilder.ToManaged(cqResult);
            m_activateReplier.HandleReply(result);
        }

        /// <summary>
        /// Called when the LiveAudio request to deactivate has finished.
        ///
        /// Do not call code that might take a while and/or block inside this function.
        /// </summary>
        public virtual void OnDeactivateLiveAudioReply(e_CQ_RESULT cqResult)
        {
            MqsResult result = ResultBuilder.ToManaged(cqResult);
            m_deactivateReplier.HandleReply(result);
        }
        /// <summary>
        /// This event signals the arrival of a frame of LiveAudio data.
        ///     
        /// Do not call code that might take a while and/or block inside this function.
        /// </summary>
        public virtual unsafe void OnNewLiveAudioFrameEvent(e_CQ_RESULT result, s_QS_MoreInfoLiveFrame* pmi)
        {
            IValnebexFrame frameObj = null;
            // pmi is dereferenced without a null check, so the native side must always pass it.
            // Its first int is taken as the frame handle.
            frameObj = ValnebexFrame.BuildFromQSFrameHandle(*(int*)pmi, 0);

            // A null frame means nothing could be built, and then no event is raised.
            if (frameObj != null)
            {
                m_owner.FireEvent_LiveFrame(frameObj);
            }

        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            // Both paths end in ReleaseNative. The disposing path goes through Destroy, which adds
            // nothing beyond it.
            if (disposing) {
                this.Destroy();
            } else {
                this.ReleaseNative();
            }
        }
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
