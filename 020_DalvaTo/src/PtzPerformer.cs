/*
 * Routes native PTZ replies to one CbkReplier per request kind: activation, deactivation, command
 * start and information. Each handler converts the native result with ResultBuilder. The
 * information reply also reads two counts from the native block and always produces a PtzInfo,
 * even on failure. Disposal cleans up the native PTZ object and clears the pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace DalvaTo
{
    internal partial class PtzPerformer
      : CqxiPtz.IPtzListener
      , IDisposable
    {
        private unsafe CqxiPtz* m_pPtz;
        private readonly CbkReplier<MqsResult> m_activateReplier;
        private readonly CbkReplier<MqsResult> m_deactivateReplier;
        private readonly CbkReplier<MqsResult> m_performPtzCommandReplier;
        private readonly CbkReplier<DataReply<PtzInfo>> m_getPtzInformationReplier;

        private void Destroy()
        {
            this.ReleaseNative();
        }
        /// <summary>
        /// Nulling the pointer after CleanUp makes a second release a no-op.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            if (m_pPtz != null)
            {
                NativeBridge.CqxiPtz_CleanUp(m_pPtz);
                m_pPtz = null;
            }
        }

        /// <summary>
        /// Called when the PTZ request to activate has finished.
        /// </summary>
        public virtual void OnActivatePtzReply(e_CQ_RESULT eResult)
        {
            MqsResult result = ResultBuilder.ToManaged(eResult);
            m_activateReplier.HandleReply(result);
        }

        /// <summary>
        /// Called when the Ptz request to deactivate has finished.
        /// </summary>
        public virtual void OnDeactivatePtzReply(e_CQ_RESULT eResult)
        {
            MqsResult result = ResultBuilder.ToManaged(eResult);
            m_deactivateReplier.HandleReply(result);
        }

        /// <summary>
        /// Called when the request to perform a PTZ command has finished.
        /// </summary>
        public virtual void OnStartPtzActionReply(e_CQ_RESULT eResult)
        {
            // A command-start reply completes the perform-command request through its replier.
            MqsResult result = ResultBuilder.ToManaged(eResult);
            m_performPtzCommandReplier.HandleReply(result);
        }

        public virtual unsafe void OnGetPtzInformationReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetPtzInformation* pMoreInfo)
        {
            PtzInfo ptzInfo = null;
            uint numStreams, numSubStreams;
            MqsResult simpleResult = ResultBuilder.ToManaged(eResult);

            // The two counts are read as uints at byte offsets 0 and 4 of the more-info block: the
            // first is the sub-stream count and the second the stream count. A null block gives 0
            // for both.
            numSubStreams = pMoreInfo != null ? *(uint*)((byte*)pMoreInfo + 0) : 0;
            numStreams = pMoreInfo != null ? *(uint*)((byte*)pMoreInfo + 4) : 0;

            // PtzInfo takes the sub-stream count first, so with 2 at offset 0 and 5 at offset 4
            // the result is PtzInfo(2, 5).
            ptzInfo = new PtzInfo(numSubStreams, numStreams);
            m_getPtzInformationReplier.HandleReply(new DataReply<PtzInfo>(simpleResult, ptzInfo));
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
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
