/*
 * Wraps native video-matrix and playback services for WinForms in three classes. CqwPlayback is a
 * control that holds raw pointers to a native video output, its target rectangle and its window,
 * and tracks a list of frame-polling threads. PlaybackCommands unpacks the asynchronous results of
 * play, pause and next-frame commands and republishes them as events. CqwRequestsManager is a
 * process-wide singleton: a worker thread waits on an event, takes queued requests and routes each
 * one by type to a Begin* call on one of two services. Every Begin* call passes one shared
 * callback, with the request itself as state.
 */
using System;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.ExceptionServices;

namespace VirtualMatrixWinFormsLibrary
{
    public partial class CqwPlayback : UserControl, CqxVideoOutput.IVideoOutput
    {
        public delegate void VideoOutputResizedEventHandler(e_CQ_RESULT eResult, IntPtr ptrNotUsed);
        public event VideoOutputResizedEventHandler OnVideoOutputResized;
        public delegate void EndOfFileEventHandler(uint nPlaybackHandle, IntPtr ptrNotUsed);
        public event EndOfFileEventHandler OnEndOfFile;
        public unsafe delegate void FrameDetailsRecievedEventHandler(s_QS_FrameDetails* pDetails, IntPtr ptrNotUsed);
        public event FrameDetailsRecievedEventHandler OnFrameDetails;
        public delegate void PlaybackActivatedEventHandler(e_CQ_RESULT eResult, IntPtr ptrNotUsed);
        public event PlaybackActivatedEventHandler OnPlaybackActivated;
        public delegate void PlaybackDeactivatedEventHandler(e_CQ_RESULT eResult, IntPtr ptrNotUsed);
        public event PlaybackDeactivatedEventHandler OnPlaybackDeactivated;

        private delegate void ResultDelegate(MQS_RESULT eResult);

        /// <summary>
        /// Numbering starts at 1, so a field of this type that has never been assigned holds 0,
        /// which matches none of the named states.
        /// </summary>
        public enum Status
        {
            Activating = 1,
            Activated,
            Deactivating,
            Deactivated
        }

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed by another
        /// thread between the check and the call cannot cause a NullReferenceException.
        /// </summary>
        protected void raise_OnEndOfFile(uint nPlaybackHandle, IntPtr ptrNotUsed)
        {
            EndOfFileEventHandler pHandler = OnEndOfFile;
            if (pHandler != null)
            {
                pHandler(nPlaybackHandle, ptrNotUsed);
            }
        }

        /// <summary>
        /// Uses the same copy-then-invoke pattern as raise_OnEndOfFile. The details pointer is
        /// passed on unchanged, so handlers must not keep it beyond the call.
        /// </summary>
        protected unsafe void raise_OnFrameDetails(s_QS_FrameDetails* pDetails, IntPtr ptrNotUsed)
        {
            FrameDetailsRecievedEventHandler pHandler = OnFrameDetails;
            if (pHandler != null)
            {
                pHandler(pDetails, ptrNotUsed);
            }
        }

        /// <summary>
        /// Read-only view of m_eStatus. Nothing in this class shown here changes that field.
        /// </summary>
        public CqwPlayback.Status CurrentState
        {
            get 
            {
                return m_eStatus; 
            }
        }
        public uint GetPlaybackHandle()
        {
            return m_nPlaybackHandle;
        }
        /// <summary>
        /// Does nothing while no native video output is attached. Otherwise it reinterprets the
        /// stored CqxVideoOutput pointer as a CqVideoOutput pointer and hands it to Module1 with
        /// the flag. This is a local call, separate from the queued masking request that
        /// CqwRequestsManager sends to the command service.
        /// </summary>
        public unsafe void ChangeMaskingState(Boolean bMask)
        {
            if (m_pVideoOutput != null)
            {
                Module1.ChangeMaskingState((CqVideoOutput*)m_pVideoOutput, bMask);
            }
        }
        /// <summary>
        /// Copies sizeof(s_QS_WinRect) bytes from the caller's rectangle into the buffer behind
        /// m_pRect. Both pointers must reference valid rectangles, and m_pRect must already point
        /// to allocated memory. The caller keeps ownership of pNewRect.
        /// </summary>
        public unsafe void SetTargetRect(s_QS_WinRect* pNewRect)
        {
            Module1.memcpy(m_pRect, pNewRect, (UInt32)sizeof(s_QS_WinRect));
        }

        public Boolean IsMinimized
        {
            get { return m_bIsMinimized; }
            set { m_bIsMinimized = value; }
        }

        /// <summary>
        /// Returns the stored native window pointer as it is, with no copy and no check.
        /// </summary>
        public unsafe void* GetDisplayWindow()
        {
            return m_hWnd;
        }

        /// <summary>
        /// Poller threads are identified only by their Name, which must equal the decimal text of
        /// the playback handle. For example, handle 42 matches a thread named "42". The list stays
        /// locked for the whole scan, so it cannot change while it is being searched. The result is
        /// true as soon as one match is found.
        /// </summary>
        private Boolean IsPoolingFramesForHandle(uint nPlaybackHandle)
        {
            Boolean bRes = false;
            Thread pPoller = null;
            lock (m_pListOfPollers)
            {
                foreach (Thread poller in m_pListOfPollers)
                {
                    pPoller = poller;
                    uint myNum = nPlaybackHandle;
                    if (pPoller.Name.Equals(myNum.ToString()))
                    {
                        bRes = true;
                        break;
                    }
                }
            }
            return bRes;
        }

        /// <summary>
        /// The attribute lets this method on .NET Framework deal with corrupted-state exceptions,
        /// such as access violations, that come out of native releases. The finally block makes
        /// base.Dispose(true) run even when ReleaseResources throws. On the finalizer path
        /// (bDisposing false) ReleaseResources is skipped and only the base class is disposed.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean bDisposing)
        {
            if (bDisposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Native pointers and flags shared by the control's members. The unsafe fields point at
        /// unmanaged memory rather than managed objects, so the garbage collector does not free
        /// them.
        /// </summary>
        private Thread m_pPollingThread;
        private object m_pVideoLock;
        private unsafe CqxVideoOutput* m_pVideoOutput;
        private unsafe void* m_pLockObject;
        private unsafe s_QS_WinRect* m_pRect;
        private UInt32 m_nPlaybackHandle;
        private unsafe void* m_hWnd;
        private unsafe void* m_hParentWnd;
        private unsafe CqRecorder* m_pRecorder;
        private unsafe PlaybackFrame* m_pLastFrame;
        private Boolean m_bRunning;
        private Boolean m_bFramesInfo;
        private Boolean m_bIsMinimized;
        private Boolean m_bVideoOutputExists;
        private Boolean m_bChangingSize;
        private unsafe s_DebugEntity* m_pDebugEntity;
        private Status m_eStatus;
        /// <summary>
        /// Polling threads, each named after the playback handle it serves.
        /// IsPoolingFramesForHandle looks them up by that name while holding this list's lock.
        /// </summary>
        private List<Thread> m_pListOfPollers = new List<Thread>();
        private List<uint> m_pListOfPending = new List<uint>();
        private CqwRequestsManager m_pRequestsManager;
    }

    public partial class PlaybackCommands : IDisposable
    {
        public delegate void ReplyPlayDelegate(MQS_RESULT eResult, UInt32 nPlaybackHandle, Int32 nPlayStep, UInt32 nSpeedPrecent);
        public event ReplyPlayDelegate OnReplyPlay;
        public delegate void ReplyPauseDelegate(MQS_RESULT eResult, UInt32 nPlaybackHandle);
        public event ReplyPauseDelegate OnReplyPause;
        public delegate void ReplyNextFrameDelegate(MQS_RESULT eResult, UInt32 nPlaybackHandle, MQS_MoveType eMoveType);
        public event ReplyNextFrameDelegate OnReplyNextFrame;

        /// <summary>
        /// Gets the shared CqwRequestsManager singleton. The recorder pointer is accepted but not
        /// stored.
        /// </summary>
        public unsafe PlaybackCommands(CqRecorder* pRecorder)
        {
            m_pRequestsManager = CqwRequestsManager.GetRequestsManager();
        }

        private void ReleaseResources()
        {
        }

        #region IDispose Implementation
        
        /// <summary>
        /// Standard dispose pattern: managed cleanup runs only when called through Dispose(), not
        /// from a finalizer.
        /// </summary>
        protected virtual void Dispose(Boolean bDisposing)
        {
            if (bDisposing)
            {
                this.ReleaseResources();
            }
        }

        /// <summary>
        /// Releases resources, then tells the runtime not to run a finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// The state object must be a CqsResult. Any other type makes the cast throw, while null
        /// takes the error branch. pUserObject is expected to be an object array of exactly three
        /// boxed values: uint handle, int step and uint speed percent. Each must match its type
        /// exactly, or unboxing throws. For example, {7u, 1, 100u} raises OnReplyPlay(result, 7, 1,
        /// 100). If the array is missing or has another length, the service's result is still
        /// reported, but with a handle, step and speed of 0.
        /// </summary>
        protected void OnPlayCallback(object obj)
        {
            object[] pUserObjs = null;
            CqsResult pRes = null;
            UInt32 nPlaybackHandle = 0;
            Int32 nPlayStep = 0;
            UInt32 nSpeedPercent = 0;

            pRes = (CqsResult)obj;
            if (pRes != null)
            {
                pUserObjs = (Object[])pRes.pUserObject;
                if (pUserObjs != null && pUserObjs.Length == 3)
                {
                    nPlaybackHandle = (uint)pUserObjs[0];
                    nPlayStep = (int)pUserObjs[1];
                    nSpeedPercent = (uint)pUserObjs[2];
                }
                raise_OnReplyPlay(pRes.eReturnValue, nPlaybackHandle, nPlayStep, nSpeedPercent);
            }
            else
            {
                // With no result object at all, the reply is reported as MQS_ERROR with zeroed
                // arguments, so subscribers still get exactly one reply.
                raise_OnReplyPlay(MQS_RESULT.MQS_ERROR, nPlaybackHandle, nPlayStep, nSpeedPercent);
            }
        }

        /// <summary>
        /// Same unpacking as OnPlayCallback, but the user array must hold exactly one boxed uint
        /// handle. Otherwise the handle is reported as 0.
        /// </summary>
        protected void OnPauseCallback(object obj)
        {
            Object[] pUserObjs = null;
            CqsResult pRes = null;
            UInt32 nPlaybackHandle = 0;
            pRes = (CqsResult)obj;
            if (pRes != null)
            {
                pUserObjs = (Object[])pRes.pUserObject;
                if (pUserObjs != null && pUserObjs.Length == 1)
                {
                    nPlaybackHandle = (uint)pUserObjs[0];
                }
                raise_OnReplyPause(pRes.eReturnValue, nPlaybackHandle);
            }
            else
            {
                raise_OnReplyPause(MQS_RESULT.MQS_ERROR, nPlaybackHandle);
            }
        }

        /// <summary>
        /// The user array must hold exactly two values, a boxed uint handle and a boxed
        /// MQS_MoveType. If it does not, the reply carries handle 0 and MOVETYPE_NEXT, the preset
        /// default.
        /// </summary>
        protected void OnNextFrameCallback(object obj)
        {
            Object[] pUserObjs = null;
            CqsResult pRes = null;
            MQS_MoveType eMove = MQS_MoveType.MOVETYPE_NEXT;
            UInt32 nPlaybackHandle = 0;
            pRes = (CqsResult)obj;
            if (pRes != null)
            {
                pUserObjs = (Object[])pRes.pUserObject;
                if (pUserObjs != null && pUserObjs.Length == 2)
                {
                    nPlaybackHandle = (uint)pUserObjs[0];
                    eMove = (MQS_MoveType)pUserObjs[1];
                }
                raise_OnReplyNextFrame(pRes.eReturnValue, nPlaybackHandle, eMove);
            }
            else
            {
                raise_OnReplyNextFrame(MQS_RESULT.MQS_ERROR, nPlaybackHandle, eMove);
            }
        }
        private CqwRequestsManager m_pRequestsManager;
    }

    public partial class CqwRequestsManager : CqiNucleus.INucleusListener, IDisposable
    {
        /// <summary>
        /// Clears m_bRunning so the worker loop ends after its current pass. Sets m_bTerminating so
        /// that the wake-up caused here does not process another request. The Set wakes the worker
        /// at once instead of after its 10 s timeout. It then waits up to 10000 ms for the worker
        /// to signal that it has left its loop.
        /// </summary>
        public Boolean Terminate()
        {
            m_bRunning = false;
            m_bTerminating = true;
            m_pRequestsEvent.Set();
            if (m_pThreadEvent.WaitOne(10000, false))
            {
                // WaitOne consumed the auto-reset signal. Setting it again leaves the event
                // signaled, so any later wait on it returns immediately.
                m_pThreadEvent.Set();
                m_pRequestsThread = null;
                return true;
            }
            // Timeout path: the worker has not confirmed its exit, so m_pRequestsThread is left as
            // it was.
            return false;
        }

        /// <summary>
        /// Returns the single instance created by the static field initializer. The runtime
        /// guarantees that this initializer has run before the first access, so the result is never
        /// null.
        /// </summary>
        public static CqwRequestsManager GetRequestsManager()
        {
            CqwRequestsManager pInstance = m_pInstance;
            return pInstance;
        }

        #region INucleusListener Implementation

        /// <summary>
        /// These listener replies are ignored here: every body is empty, and they exist only to
        /// satisfy CqiNucleus.INucleusListener.
        /// </summary>
        public virtual unsafe void OnGetListOfSitesReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfSites* pMoreInfo) { }

        public virtual unsafe void OnGetListOfConductorsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfConductors* pMoreInfo) { }

        public virtual unsafe void OnGetListOfAssistantsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfAssistants* pMoreInfo) { }

        public virtual unsafe void OnGetListOfWorkstationsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfWorkstations* pMoreInfo) { }

        public virtual unsafe void OnGetListOfTxsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfTxs* pMoreInfo) {}

        public virtual unsafe void OnGetConductorPortsForTxReply(e_CQ_RESULT result, s_QS_MoreInfoGetConductorPortsForTx* pMoreInfo) { }

        public virtual unsafe void OnGetListOfConnectionsReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfConnections* pMoreInfo) { }

        public virtual unsafe void OnGetDeviceAdditionalDataReply(e_CQ_RESULT eResult, s_QSI_MoreInfoGetDeviceAdditionalData* pMoreInfo) { }

        #endregion

        /// <summary>
        /// Created eagerly when the type is initialized. With a private constructor, this is the
        /// only instance callers can obtain.
        /// </summary>
        private static CqwRequestsManager m_pInstance = new CqwRequestsManager();

        /// <summary>
        /// Sets up the queue, the in-progress list, both auto-reset events (initially unsignaled)
        /// and the two service objects. It does not start the worker thread.
        /// </summary>
        private CqwRequestsManager()
        {
            m_bRunning = true;
            m_bTerminating = false;
            m_pRequests = new Queue<CqwVellatroRequest>();
            m_pProccessingRequests = new List<CqwVellatroRequest>();
            m_pRequestsEvent = new AutoResetEvent(false);
            m_pThreadEvent = new AutoResetEvent(false);
            m_pCommandService = new CwsVirtualMatrix();
            m_pPlaybackService = new CwsPlayback();
            unsafe
            {
                // Allocates four bytes through Module1 and, if the allocation succeeds, writes the
                // int 1 into them. If it fails, the pointer stays null and nothing is written.
                m_pLockObject = Module1.@new(4u);
                if (m_pLockObject != null)
                {
                    *(int*)m_pLockObject = 1;
                }
            }
            // The WaitCallback is created once and cached, so every Begin* call passes the same
            // delegate instance.
            m_pVmcCallback = OnVmcCallback;
        }

        /// <summary>
        /// Worker loop. Each pass waits up to 10 s, so m_bRunning is checked again at least that
        /// often, even with no signal. A signal during termination is skipped. Because the event is
        /// auto-reset, one Set wakes exactly one wait and leads to one RemoveAndProccessRequest
        /// call. Before exiting, the loop signals m_pThreadEvent, which Terminate waits on.
        /// </summary>
        private void RequestsThread()
        {
            while (m_bRunning)
            {
                if (m_pRequestsEvent.WaitOne(10000, false) && !m_bTerminating)
                {
                    this.RemoveAndProccessRequest();
                }
            }
            m_pThreadEvent.Set();
        }

        private void ProccessRequest(CqwVellatroRequest pRequest)
        {
            unsafe
            {
                CqwChangeModeRequest pChangeModeRequest = null;
                CqwStopSwitchRequest pStopSwitchRequest = null;
                CqwLiveSwitchRequest pLiveSwitchRequest = null;
                CqwPlaybackSwitchRequest pPlaybackSwitchRequest = null;
                CqwPlaybackGroupSwitchRequest pPlaybackGroupSwitchRequest = null;
                CqwChangeLiveCameraParamsRequest pChangeLiveCameraParamsRequest = null;
                CqwGettingFramesRequest pGettingFramesRequest = null;
                CqwPlayRequest pPlayRequest = null;
                CqwPauseRequest pPauseRequest = null;
                CqwNextFrameRequest pNextFrameRequest = null;
                CqwDisplayFreeTextRequest pDisplayFreeTextRequest = null;
                CqwClearTextRequest pClearTextRequest = null;
                CqwChangeMaskingStateRequest pChangeMaskingStateRequest = null;

                // Logs the request type, passing debug-entity fields read at fixed byte offsets:
                // ints at 0, 4 and 8, and the address at offset 12 as a character pointer.
                Module1.ODS_BASIC(32u, string.Format("CqwRequestsManager::ProccessRequest: Proccessing request of Type:{0}\n", GetRequestName(pRequest.eRequestType)), *(int*)m_pDebugEntity, (uint)(*(int*)((byte*)m_pDebugEntity + 4)), *(int*)((byte*)m_pDebugEntity + 8), (sbyte*)((byte*)m_pDebugEntity + 12));
                // Routes by type tag. Each cast assumes the request object's class matches its
                // tag, and a mismatch throws InvalidCastException. Recording and stop-all requests
                // carry no parameters, so the base request is passed as it is. Start and stop of
                // frame delivery share CqwGettingFramesRequest. A tag without a case is logged and
                // then dropped.
                switch (pRequest.eRequestType)
                {
                    case VmcRequestType.eChangeMode: // ChangeMode
                        // Send Request
                        pChangeModeRequest = (CqwChangeModeRequest)pRequest;
                        ChangeMode(pChangeModeRequest);
                        break;
                    case VmcRequestType.eStartRecording: // StartRecording:
                        StartRecord(pRequest);
                        break;
                    case VmcRequestType.eStopRecording: // StopRecording:
                        StopRecord(pRequest);
                        break;
                    case VmcRequestType.eStopSwitch: // StopSwitch:
                        pStopSwitchRequest = (CqwStopSwitchRequest)pRequest;
                        StopSwitch(pStopSwitchRequest);
                        break;
                    case VmcRequestType.eStopAllSwitches: // StopAllSwitches:
                        StopAllSwitches(pRequest);
                        break;
                    case VmcRequestType.eLiveSwitch: // SwitchLive:
                        pLiveSwitchRequest = (CqwLiveSwitchRequest)pRequest;
                        SwitchLive(pLiveSwitchRequest);
                        break;
                    case VmcRequestType.ePlaybackSwitch: // SwitchPlayback:
                        pPlaybackSwitchRequest = (CqwPlaybackSwitchRequest)pRequest;
                        SwitchPlayback(pPlaybackSwitchRequest);
                        break;
                    case VmcRequestType.ePlaybackGroupSwitch: // SwitchPlaybackGroup:
                        pPlaybackGroupSwitchRequest = (CqwPlaybackGroupSwitchRequest)pRequest;
                        SwitchPlaybackGroup(pPlaybackGroupSwitchRequest);
                        break;
                    case VmcRequestType.eChangeLiveCameraParamsSwitch: // ChangeLiveCameraParams:
                        pChangeLiveCameraParamsRequest = (CqwChangeLiveCameraParamsRequest)pRequest;
                        ChangeLiveCameraParams(pChangeLiveCameraParamsRequest);
                        break;
                    case VmcRequestType.eStartGettingFrames: // StartGettingFrames:
                        pGettingFramesRequest = (CqwGettingFramesRequest)pRequest;
                        StartGettingFrames(pGettingFramesRequest);
                        break;
                    case VmcRequestType.eStopGettingFrames: // StopGettingFrames:
                        pGettingFramesRequest = (CqwGettingFramesRequest)pRequest;
                        StopGettingFrames(pGettingFramesRequest);
                        break;
                    case VmcRequestType.ePlay: // Play:
                        pPlayRequest = (CqwPlayRequest)pRequest;
                        Play(pPlayRequest);
                        break;
                    case VmcRequestType.ePause: // Pause:
                        pPauseRequest = (CqwPauseRequest)pRequest;
                        Pause(pPauseRequest);
                        break;
                    case VmcRequestType.eNextFrame: // NextFrame:
                        pNextFrameRequest = (CqwNextFrameRequest)pRequest;
                        NextFrame(pNextFrameRequest);
                        break;
                    case VmcRequestType.eDisplayFreeText: // DisplayFreeText:
                        pDisplayFreeTextRequest = (CqwDisplayFreeTextRequest)pRequest;
                        DisplayFreeText(pDisplayFreeTextRequest);
                        break;
                    case VmcRequestType.eClearText: // ClearText:
                        pClearTextRequest = (CqwClearTextRequest)pRequest;
                        ClearText(pClearTextRequest);
                        break;
                    case VmcRequestType.eChangeMaskingState: // ChangeMaskingState:
                        pChangeMaskingStateRequest = (CqwChangeMaskingStateRequest)pRequest;
                        ChangeMaskingState(pChangeMaskingStateRequest);
                        break;
                }
            }
        }

        /// <summary>
        /// Each handler below follows one shape. It issues an asynchronous Begin* call with the
        /// shared callback and the request as state, so the completion can be matched to its
        /// request. The immediate return code then goes to HandleReturnCode. Mode, recording,
        /// switching, text and masking go to the virtual-matrix command service.
        /// </summary>
        private void ChangeMode(CqwChangeModeRequest pChangeModeRequest)
        {
            MQS_RESULT eRes = m_pCommandService.BeginChangeMode(pChangeModeRequest.pDeviceAddress, pChangeModeRequest.eMonitorMode, pChangeModeRequest.eRectangle, m_pVmcCallback, pChangeModeRequest);
            HandleReturnCode(eRes, pChangeModeRequest);
        }

        private void StartRecord(CqwVellatroRequest pRequest)
        {
            MQS_RESULT eRes = m_pCommandService.BeginStartRecording(m_pVmcCallback, pRequest);
            HandleReturnCode(eRes, pRequest);
        }

        private void StopRecord(CqwVellatroRequest pRequest)
        {
            MQS_RESULT eRes = m_pCommandService.BeginStopRecording(m_pVmcCallback, pRequest);
            HandleReturnCode(eRes, pRequest);
        }

        private void StopSwitch(CqwStopSwitchRequest pStopSwitchRequest)
        {
            MQS_RESULT eRes = m_pCommandService.BeginStopSwitchByOutput(pStopSwitchRequest.pMonitorAndRect, m_pVmcCallback, pStopSwitchRequest);
            HandleReturnCode(eRes, pStopSwitchRequest);
        }

        private void StopAllSwitches(CqwVellatroRequest pRequest)
        {
            MQS_RESULT eRes = m_pCommandService.BeginStopAllSwitches(m_pVmcCallback, pRequest);
            HandleReturnCode(eRes, pRequest);
        }

        private void SwitchLive(CqwLiveSwitchRequest pLiveSwitchRequest)
        {
            MQS_RESULT eRes = m_pCommandService.BeginSwitchLive(pLiveSwitchRequest.pCameraDeviceAddress, pLiveSwitchRequest.pMonitorAndRect, pLiveSwitchRequest.nQuality, pLiveSwitchRequest.nMode, m_pVmcCallback, pLiveSwitchRequest);
            HandleReturnCode(eRes, pLiveSwitchRequest);
        }

        private void SwitchPlayback(CqwPlaybackSwitchRequest pPlaybackSwitchRequest)
        {
            MQS_RESULT eRes = m_pCommandService.BeginSwitchPlayback(pPlaybackSwitchRequest.pPlaybackItem, pPlaybackSwitchRequest.pStartTime, pPlaybackSwitchRequest.pEndTime, pPlaybackSwitchRequest.pInitTime, m_pVmcCallback, pPlaybackSwitchRequest);
            HandleReturnCode(eRes, pPlaybackSwitchRequest);
        }

        private void SwitchPlaybackGroup(CqwPlaybackGroupSwitchRequest pPlaybackGroupSwitchRequest)
        {
            MQS_RESULT eRes = m_pCommandService.BeginSwitchPlaybackGroup(pPlaybackGroupSwitchRequest.pPlaybackItems, pPlaybackGroupSwitchRequest.pStartTime, pPlaybackGroupSwitchRequest.pEndTime, pPlaybackGroupSwitchRequest.pInitTime, m_pVmcCallback, pPlaybackGroupSwitchRequest);
            HandleReturnCode(eRes, pPlaybackGroupSwitchRequest);
        }

        private void ChangeLiveCameraParams(CqwChangeLiveCameraParamsRequest pChangeLiveCameraParamsRequest)
        {
            MQS_RESULT eRes = m_pCommandService.BeginChangeLiveCameraParameters(pChangeLiveCameraParamsRequest.nStream, pChangeLiveCameraParamsRequest.nQuality, pChangeLiveCameraParamsRequest.nMode, m_pVmcCallback, pChangeLiveCameraParamsRequest);
            HandleReturnCode(eRes, pChangeLiveCameraParamsRequest);
        }

        /// <summary>
        /// Frame delivery, play, pause and next-frame go to the playback service and are keyed by
        /// the request's stream context rather than by a device address.
        /// </summary>
        private void StartGettingFrames(CqwGettingFramesRequest pGettingFramesRequest)
        {
            MQS_RESULT eRes = m_pPlaybackService.BeginStartGettingFrames(pGettingFramesRequest.nStreamContext, m_pVmcCallback, pGettingFramesRequest);
            HandleReturnCode(eRes, pGettingFramesRequest);
        }

        private void StopGettingFrames(CqwGettingFramesRequest pGettingFramesRequest)
        {
            MQS_RESULT eRes = m_pPlaybackService.BeginStopGettingFrames(pGettingFramesRequest.nStreamContext, m_pVmcCallback, pGettingFramesRequest);
            HandleReturnCode(eRes, pGettingFramesRequest);
        }

        private void Play(CqwPlayRequest pPlayRequest)
        {
            // Step and speed percent are passed through unchecked. Any range check is left to the
            // playback service.
            MQS_RESULT eRes = m_pPlaybackService.BeginPlay(pPlayRequest.nStreamContext, pPlayRequest.nPlayStep, pPlayRequest.nSpeedPrecent, m_pVmcCallback, pPlayRequest);
            HandleReturnCode(eRes, pPlayRequest);
        }

        private void Pause(CqwPauseRequest pPauseRequest)
        {
            MQS_RESULT eRes = m_pPlaybackService.BeginPause(pPauseRequest.nStreamContext, m_pVmcCallback, pPauseRequest);
            HandleReturnCode(eRes, pPauseRequest);
        }

        private void NextFrame(CqwNextFrameRequest pNextFrameRequest)
        {
            MQS_RESULT eRes = m_pPlaybackService.BeginNextFrame(pNextFrameRequest.nStreamContext, pNextFrameRequest.eMoveType, m_pVmcCallback, pNextFrameRequest);
            HandleReturnCode(eRes, pNextFrameRequest);
        }

        private void DisplayFreeText(CqwDisplayFreeTextRequest pDisplayFreeTextRequest)
        {
            MQS_RESULT eRes = m_pCommandService.BeginDisplayFreeText(pDisplayFreeTextRequest.pMonitorAndRect, pDisplayFreeTextRequest.sTextToDisplay, pDisplayFreeTextRequest.nDuration, m_pVmcCallback, pDisplayFreeTextRequest);
            HandleReturnCode(eRes, pDisplayFreeTextRequest);
        }

        private void ClearText(CqwClearTextRequest pClearTextRequest)
        {
            MQS_RESULT eRes = m_pCommandService.BeginClearTextOffMonitor(pClearTextRequest.pMonitorAndRect, pClearTextRequest.eTextType, m_pVmcCallback, pClearTextRequest);
            HandleReturnCode(eRes, pClearTextRequest);
        }

        private void ChangeMaskingState(CqwChangeMaskingStateRequest pChangeMaskingStateRequest)
        {
            MQS_RESULT eRes = m_pCommandService.BeginChangeMaskingState(pChangeMaskingStateRequest.pMonitorAndRect, pChangeMaskingStateRequest.bMask, m_pVmcCallback, pChangeMaskingStateRequest);
            HandleReturnCode(eRes, pChangeMaskingStateRequest);
        }

        /// <summary>
        /// Returns a name for the log line only. Any type without a case, including eClearText and
        /// eChangeMaskingState, returns an empty string, so its log line shows no type name.
        /// </summary>
        private static string GetRequestName(VmcRequestType eRequestType)
        {
            switch (eRequestType)
            {
                case VmcRequestType.eChangeMode:
                    return "eChangeMode";
                case VmcRequestType.eStartRecording:
                    return "eStartRecording";
                case VmcRequestType.eStopRecording:
                    return "eStopRecording";
                case VmcRequestType.eStopSwitch:
                    return "eStopSwitch";
                case VmcRequestType.eStopAllSwitches:
                    return "eStopAllSwitches";
                case VmcRequestType.eLiveSwitch:
                    return "eLiveSwitch";
                case VmcRequestType.ePlaybackSwitch:
                    return "ePlaybackSwitch";
                case VmcRequestType.ePlaybackGroupSwitch:
                    return "ePlaybackGroupSwitch";
                case VmcRequestType.eChangeLiveCameraParamsSwitch:
                    return "eChangeLiveCameraParamsSwitch";
                case VmcRequestType.eStartGettingFrames:
                    return "eStartGettingFrames";
                case VmcRequestType.eStopGettingFrames:
                    return "eStopGettingFrames";
                case VmcRequestType.ePlay:
                    return "ePlay";
                case VmcRequestType.ePause:
                    return "ePause";
                case VmcRequestType.eNextFrame:
                    return "eNextFrame";
                case VmcRequestType.eDisplayFreeText:
                    return "eDisplayFreeText";
                default:
                    return "";
            }
        }

        #region IDispose Implmentation

        /// <summary>
        /// Standard dispose pattern: resources are released only on an explicit Dispose, not on the
        /// finalizer path.
        /// </summary>
        protected virtual void Dispose(Boolean bDisposing)
        {
            if (bDisposing)
            {
                ReleaseResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        private unsafe void* m_pLockObject;
        private unsafe s_DebugEntity* m_pDebugEntity;
        private unsafe CqRecorder* m_pRecorder;

        /// <summary>
        /// Loop condition for RequestsThread. Set true in the constructor and cleared only by
        /// Terminate.
        /// </summary>
        private Boolean m_bRunning;
        /// <summary>
        /// Set by Terminate so that the worker does not process a request on the wake-up that shuts
        /// it down.
        /// </summary>
        private Boolean m_bTerminating = false;

        private Thread m_pRequestsThread;
        /// <summary>
        /// Auto-reset event that wakes the worker. Terminate sets it to force an immediate check of
        /// the loop flags.
        /// </summary>
        private AutoResetEvent m_pRequestsEvent;

        /// <summary>
        /// Signaled by the worker as it leaves its loop. Terminate waits on it for up to 10 s.
        /// </summary>
        private AutoResetEvent m_pThreadEvent;

        /// <summary>
        /// Requests waiting for the worker. Requests whose Begin* call has been issued are kept in
        /// m_pProccessingRequests.
        /// </summary>
        private Queue<CqwVellatroRequest> m_pRequests;
        private List<CqwVellatroRequest> m_pProccessingRequests;
        /// <summary>
        /// Two separate endpoints: the command service for matrix and monitor operations, and the
        /// playback service for stream control.
        /// </summary>
        private CwsVirtualMatrix m_pCommandService;
        private CwsPlayback m_pPlaybackService;

        private WaitCallback m_pVmcCallback;
        private unsafe CqiNucleus* m_pCqiNucleus;
        private Boolean m_bHandleRequestsDirectly = false;
    }
}
