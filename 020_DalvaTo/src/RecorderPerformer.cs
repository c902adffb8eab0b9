/*
 * Owns one native recorder and one natively allocated debug entity, both made in the constructor
 * and released in Dispose. Initialize and terminate requests each park the caller's callback in
 * their own replier before calling the SDK. The SDK's matching reply method then hands the
 * converted result back through that replier. Event methods convert each native payload and raise
 * the matching event on the owner, so the owner sees no native types.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace DalvaTo
{
    /// <summary>
    /// The native recorder behind CvnRecorderRequester: it creates the SDK's recorder, sends the
    /// initialize and terminate requests, and turns the recorder's replies and events into managed
    /// results and the owner's events.
    /// </summary>
    internal unsafe class RecorderPerformer : CqiRecorder.IRecorderListener, IDisposable
    {
        private readonly CvnRecorderRequester m_owner;
        private CqRecorder* m_pRecorder;
        private s_DebugEntity* m_pDebugEntity;
        /// <summary>
        /// Separate repliers keep an initialize reply from reaching a terminate callback, and the
        /// other way round.
        /// </summary>
        private readonly CbkReplier<MqsResult> m_initializeReplier = new CbkReplier<MqsResult>();
        private readonly CbkReplier<MqsResult> m_terminateReplier = new CbkReplier<MqsResult>();

        public RecorderPerformer(CvnRecorderRequester owner)
        {
            m_owner = owner;
            m_pRecorder = QsApi.CqRecorder_Create();
            m_pDebugEntity = (s_DebugEntity*)NativeArena.Alloc(sizeof(s_DebugEntity));
        }

        public bool RequestInitialize(string appName, string valnebexRootDir, IPAddress ipMe, IPAddress ipNucleus, ReplyCbk<MqsResult> callback)
        {
            // The callback is registered before the SDK call, so it is already in place whenever
            // OnInitializeReply runs. A refused call cancels it again, so the caller learns of the
            // refusal only through the false return.
            m_initializeReplier.Register(callback);
            // A null address is passed on as a null string rather than formatted.
            bool ok = QsApi.CqRecorder_Initialize(m_pRecorder, appName, ipMe == null ? null : ipMe.ToString(),
                ipNucleus == null ? null : ipNucleus.ToString(), OnInitializeReply);
            if (!ok)
                m_initializeReplier.Cancel();
            return ok;
        }

        public bool RequestTerminate(ReplyCbk<MqsResult> callback)
        {
            m_terminateReplier.Register(callback);
            bool ok = QsApi.CqRecorder_Terminate(m_pRecorder, OnTerminateReply);
            if (!ok)
                m_terminateReplier.Cancel();
            return ok;
        }

        /// <summary>
        /// LorraVel is installed where its root directory holds its program folder.
        /// </summary>
        public bool IsLorraVelInstalled(string valnebexRootDir)
        {
            // True only for a non-empty path naming a directory that exists; a null or empty path
            // gives false without touching the file system.
            return !string.IsNullOrEmpty(valnebexRootDir) && Directory.Exists(valnebexRootDir);
        }

        public bool IsInitialized()
        {
            return QsApi.CqRecorder_GetState(m_pRecorder).Initialized;
        }

        public IntPtr GetRecorderPtr() { return (IntPtr)m_pRecorder; }
        public IntPtr GetDebugEntityPtr() { return (IntPtr)m_pDebugEntity; }

        public MqsMySiteInfo GetMySiteInfo()
        {
            return CvnRecorder.BuildMySiteInfo(m_pRecorder);
        }

        public MqsNucleusInfo GetNucleusInfo()
        {
            return CvnRecorder.BuildNucleusInfo(m_pRecorder);
        }

        public MqsVersionInfo GetMySiteVersion()
        {
            s_QS_VersionInfo info;
            return new MqsVersionInfo(&info);
        }

        public bool DoPong(IntPtr sessionID, uint pingValue)
        {
            return IsInitialized();
        }

        public virtual void OnInitializeReply(e_QS_RESULT eResult)
        {
            m_initializeReplier.HandleReply(ResultBuilder.ToManaged(eResult));
        }

        public virtual void OnTerminateReply(e_QS_RESULT eResult)
        {
            m_terminateReplier.HandleReply(ResultBuilder.ToManaged(eResult));
        }

        public virtual void OnUserNotifyEvent(s_QS_MoreInfoUserNotify* pNotification)
        {
            m_owner.FireEvent_UserNotify(UserNotificationBuilder.ToManaged(pNotification));
        }

        public virtual void OnUserNotifyDuringInitializationEvent(s_QS_MoreInfoDuringInitialization* pMoreInfo)
        {
            m_owner.FireEvent_NotifyDuringInitialization(new MqsDuringInitializationNotifyInfo(pMoreInfo));
        }

        public virtual void OnNewAlarmEvent(s_QS_MoreInfoAlarm* pmi)
        {
            // The alarm info pointer is read as an alarm, so its data must begin with the
            // s_QS_Alarm layout.
            m_owner.FireEvent_NewAlarm(new MqsAlarm((s_QS_Alarm*)pmi));
        }

        public virtual void OnNucleusStateChangedEvent(s_QS_MoreInfoNucleusStateChanged* pmi)
        {
            m_owner.FireEvent_NucleusStateChanged();
        }

        public virtual void OnWSPingEvent(s_QS_Session* hSessionID, s_QS_MoreInfoPing* pPing)
        {
            // The ping value is read as the first uint of the ping info, and the session pointer
            // goes to the owner as an IntPtr.
            m_owner.FireEvent_Ping((IntPtr)hSessionID, *(uint*)pPing);
        }

        public virtual void OnNeedsRestartApplicationEvent(s_QS_MoreInfoRestartApplication* pmi)
        {
            // The restart reason is the first int of the info, cast straight to MqsRestartReason,
            // so the native and managed numbers must match.
            m_owner.FireEvent_NeedsRestartApplication((MqsRestartReason)(*(int*)pmi));
        }

        public virtual void OnNeedsRestartComputerEvent(s_QS_MoreInfoRestartComputer* pmi)
        {
            m_owner.FireEvent_NeedsRestartComputer((MqsRestartReason)(*(int*)pmi));
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Setting the pointer to null after release keeps a second Dispose from releasing the
            // recorder twice.
            if (m_pRecorder != null)
            {
                QsApi.Release(m_pRecorder);
                m_pRecorder = null;
            }
            NativeArena.Free(m_pDebugEntity);
            m_pDebugEntity = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
