/*
 * Serializes commands to the VMC. Each Request* method fills a typed request object and passes it
 * to Queue. Queue stamps the type, callback and user data, sets the return code to MQS_NOTVALID,
 * enqueues the request under the m_pRequests lock and signals m_pRequestsEvent. The requests
 * thread, started once by Initialize, drains the queue through RemoveAndProccessRequest. Each
 * request ends in Complete, either from the VMC's reply or at once on refusal. Complete takes it
 * out of m_pProccessingRequests, calls the caller's callback and signals the event again so a held
 * switch can proceed. The m_pRequests lock guards both the queue and the processing list.
 */
using System;
using System.Threading;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The request queue's intake and its replies. A Request* call queues its request and wakes the
    /// requests thread, which sends each to its service call; switches (the requests that are not
    /// stand-alone) go one at a time, the next once the previous has its reply. The reply reaches the
    /// caller's callback as a CqsResult holding the caller's object; a request that the service refuses
    /// is answered at once with the refusal.
    /// </summary>
    public partial class CqwRequestsManager
    {
        /// <summary>
        /// Repeat calls replace the recorder and debug pointers but start no second thread.
        /// </summary>
        public unsafe void Initialize(CqRecorder* pRecorder, s_DebugEntity* pDebugEntity)
        {
            m_pRecorder = pRecorder;
            m_pDebugEntity = pDebugEntity;
            if (m_pRequestsThread == null)
            {
                // Flags are set before Start so the new thread sees a running, non-terminating
                // state from its first check.
                m_bRunning = true;
                m_bTerminating = false;
                m_pRequestsThread = new Thread(RequestsThread);
                m_pRequestsThread.IsBackground = true;
                m_pRequestsThread.Start();
            }
        }

        /// <summary>
        /// Terminate runs only if Initialize started the thread.
        /// </summary>
        private void ReleaseResources()
        {
            if (m_pRequestsThread != null)
            {
                Terminate();
            }
        }

        /// <summary>
        /// Empty virtual hook for the recording-site reply; a derived class overrides it to use the
        /// data.
        /// </summary>
        public virtual unsafe void OnGetRecordingSiteReply(e_CQ_RESULT result, s_QS_MoreInfoGetRecordingSite* pMoreInfo)
        {
        }

        private MQS_RESULT Queue(CqwVellatroRequest pRequest, VmcRequestType eType, WaitCallback pCallback, object pUserData)
        {
            // Refused before Initialize and once termination has begun. The caller gets
            // MQS_NOTREADY, and its callback is not called.
            if (m_pRequestsThread == null || m_bTerminating)
            {
                return MQS_RESULT.MQS_NOTREADY;
            }
            pRequest.eRequestType = eType;
            pRequest.pReturnCallback = pCallback;
            pRequest.pUserData = pUserData;
            // MQS_NOTVALID marks a request with no answer yet; Complete overwrites it.
            pRequest.eReturnCode = MQS_RESULT.MQS_NOTVALID;
            lock (m_pRequests)
            {
                m_pRequests.Enqueue(pRequest);
            }
            // Signalled after the lock is released, to wake the requests thread for the new entry.
            m_pRequestsEvent.Set();
            return MQS_RESULT.MQS_OK;
        }

        public MQS_RESULT RequestChangeMode(MQS_DeviceAddressBuffer pDeviceAddress, MQS_MonitorMode eMode, MQS_MonitorRect eRect, WaitCallback pCallback, object pUserData)
        {
            CqwChangeModeRequest pRequest = new CqwChangeModeRequest();
            pRequest.pDeviceAddress = pDeviceAddress;
            pRequest.eMonitorMode = eMode;
            pRequest.eRectangle = eRect;
            return Queue(pRequest, VmcRequestType.eChangeMode, pCallback, pUserData);
        }

        public MQS_RESULT RequestStopSwitch(MQS_MonitorAndRectBuffer pMonitorAndRect, WaitCallback pCallback, object pUserData)
        {
            CqwStopSwitchRequest pRequest = new CqwStopSwitchRequest();
            pRequest.pMonitorAndRect = pMonitorAndRect;
            return Queue(pRequest, VmcRequestType.eStopSwitch, pCallback, pUserData);
        }

        public MQS_RESULT RequestStopAllSwitches(WaitCallback pCallback, object pUserData)
        {
            // Stop-all carries no parameters, so the base request type is enough.
            return Queue(new CqwVellatroRequest(), VmcRequestType.eStopAllSwitches, pCallback, pUserData);
        }

        public MQS_RESULT RequestSwitchLive(MQS_DeviceAddressBuffer pCameraDeviceAddress, MQS_MonitorAndRectBuffer pMonitorAndRect, uint nQuality, uint nMode, WaitCallback pCallback, object pUserData)
        {
            CqwLiveSwitchRequest pRequest = new CqwLiveSwitchRequest();
            pRequest.pCameraDeviceAddress = pCameraDeviceAddress;
            pRequest.pMonitorAndRect = pMonitorAndRect;
            pRequest.nQuality = nQuality;
            pRequest.nMode = nMode;
            return Queue(pRequest, VmcRequestType.eLiveSwitch, pCallback, pUserData);
        }

        public MQS_RESULT RequestChangeLiveCameraParams(uint nStream, uint nQuality, uint nMode, WaitCallback pCallback, object pUserData)
        {
            CqwChangeLiveCameraParamsRequest pRequest = new CqwChangeLiveCameraParamsRequest();
            pRequest.nStream = nStream;
            pRequest.nQuality = nQuality;
            pRequest.nMode = nMode;
            return Queue(pRequest, VmcRequestType.eChangeLiveCameraParamsSwitch, pCallback, pUserData);
        }

        public MQS_RESULT RequestChangeMaskingState(MQS_MonitorAndRectBuffer pMonitorAndRect, bool bMask, WaitCallback pCallback, object pUserData)
        {
            CqwChangeMaskingStateRequest pRequest = new CqwChangeMaskingStateRequest();
            pRequest.pMonitorAndRect = pMonitorAndRect;
            pRequest.bMask = bMask;
            return Queue(pRequest, VmcRequestType.eChangeMaskingState, pCallback, pUserData);
        }

        public MQS_RESULT RequestSwitchPlayback(CwsPlaybackItem pItem, MQS_TimeBuffer pStartTime, MQS_TimeBuffer pEndTime, MQS_TimeBuffer pInitTime, WaitCallback pCallback, object pUserData)
        {
            CqwPlaybackSwitchRequest pRequest = new CqwPlaybackSwitchRequest();
            pRequest.pPlaybackItem = pItem;
            pRequest.pStartTime = pStartTime;
            pRequest.pEndTime = pEndTime;
            pRequest.pInitTime = pInitTime;
            return Queue(pRequest, VmcRequestType.ePlaybackSwitch, pCallback, pUserData);
        }

        public MQS_RESULT RequestStartGettingFrames(uint nStreamContext, WaitCallback pCallback, object pUserData)
        {
            CqwGettingFramesRequest pRequest = new CqwGettingFramesRequest();
            pRequest.nStreamContext = nStreamContext;
            return Queue(pRequest, VmcRequestType.eStartGettingFrames, pCallback, pUserData);
        }

        public MQS_RESULT RequestStopGettingFrames(uint nStreamContext, WaitCallback pCallback, object pUserData)
        {
            CqwGettingFramesRequest pRequest = new CqwGettingFramesRequest();
            pRequest.nStreamContext = nStreamContext;
            // Start and stop use the same request class; only the request type tells them apart.
            return Queue(pRequest, VmcRequestType.eStopGettingFrames, pCallback, pUserData);
        }

        public MQS_RESULT RequestPlay(uint nStreamContext, int nPlayStep, uint nSpeedPercent, WaitCallback pCallback, object pUserData)
        {
            CqwPlayRequest pRequest = new CqwPlayRequest();
            pRequest.nStreamContext = nStreamContext;
            pRequest.nPlayStep = nPlayStep;
            pRequest.nSpeedPrecent = nSpeedPercent;
            return Queue(pRequest, VmcRequestType.ePlay, pCallback, pUserData);
        }

        public MQS_RESULT RequestPause(uint nStreamContext, WaitCallback pCallback, object pUserData)
        {
            CqwPauseRequest pRequest = new CqwPauseRequest();
            pRequest.nStreamContext = nStreamContext;
            return Queue(pRequest, VmcRequestType.ePause, pCallback, pUserData);
        }

        public MQS_RESULT RequestNextFrame(uint nStreamContext, MQS_MoveType eMoveType, WaitCallback pCallback, object pUserData)
        {
            CqwNextFrameRequest pRequest = new CqwNextFrameRequest();
            pRequest.nStreamContext = nStreamContext;
            pRequest.eMoveType = eMoveType;
            return Queue(pRequest, VmcRequestType.eNextFrame, pCallback, pUserData);
        }

        // Takes the queued requests in order: a stand-alone request goes at once, a switch waits while
        // another switch has no reply yet.
        private void RemoveAndProccessRequest()
        {
            // Ends on shutdown, on an empty queue, or when the request at the head must wait.
            while (m_bRunning && !m_bTerminating)
            {
                CqwVellatroRequest pRequest;
                lock (m_pRequests)
                {
                    if (m_pRequests.Count == 0)
                    {
                        return;
                    }
                    pRequest = m_pRequests.Peek();
                    // Head-of-line rule. With switch A still processing and the queue holding
                    // [switch B, stand-alone C], B must wait, and C behind it waits too until A
                    // completes.
                    if (!pRequest.bIsStandAloneRequest && m_pProccessingRequests.Exists(r => !r.bIsStandAloneRequest))
                    {
                        return;
                    }
                    m_pRequests.Dequeue();
                    // The check, dequeue and add happen under one lock, so two passes cannot both
                    // let a switch through.
                    m_pProccessingRequests.Add(pRequest);
                }
                // Processed outside the lock, so other threads can queue while the service call
                // runs.
                ProccessRequest(pRequest);
            }
        }

        // The service's reply to a request (the request is the reply's user object).
        private void OnVmcCallback(object o)
        {
            CqsResult pResult = (CqsResult)o;
            // The request itself travels as the service reply's user object, which maps the reply
            // back to its entry.
            Complete((CqwVellatroRequest)pResult.pUserObject, pResult.eReturnValue);
        }

        // A request that the service refused gets its reply at once.
        private void HandleReturnCode(MQS_RESULT eRes, CqwVellatroRequest pRequest)
        {
            // MQS_OK means the reply will come later through OnVmcCallback; any other code is
            // final and completes the request now.
            if (eRes != MQS_RESULT.MQS_OK)
            {
                Complete(pRequest, eRes);
            }
        }

        private void Complete(CqwVellatroRequest pRequest, MQS_RESULT eResult)
        {
            lock (m_pRequests)
            {
                // Uses the same lock as the queue, because RemoveAndProccessRequest checks this
                // list under it.
                m_pProccessingRequests.Remove(pRequest);
            }
            pRequest.eReturnCode = eResult;
            if (pRequest.pReturnCallback != null)
            {
                CqsResult pReply = new CqsResult();
                pReply.eReturnValue = eResult;
                pReply.pUserObject = pRequest.pUserData;
                // Runs on the completing thread with no lock held. The caller receives its own
                // pUserData, not the internal request.
                pRequest.pReturnCallback(pReply);
            }
            // A switch that waited for this one may go now.
            m_pRequestsEvent.Set();
        }
    }
}
