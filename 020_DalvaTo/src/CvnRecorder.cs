/*
 * Holds a native recorder and a small native debug block, and sends every recorder request through
 * a RecorderListener. Each Request method passes SendRequest a reply kind, the caller's callback
 * and a lambda. That lambda starts the native call with one of the listener's On...Reply methods
 * as the SDK callback. When the SDK answers, the listener converts the native result and data and
 * calls PerformReply with the same kind number, which pairs the reply with the request sent under
 * it. Dispose, or the finalizer, releases the recorder and frees the debug block.
 */
using System;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace DalvaTo
{
    /// <summary>
    /// The client's session with the system: initialize and terminate the SDK's recorder, log in
    /// and out, and list the sites. Replies come through the recorder's listener, which also serves
    /// as the reply manager for requests made on it; with postCallbacks they are posted to the
    /// synchronization context that was current at construction.
    /// </summary>
    public class CvnRecorder : ICvnRecorder, IDisposable
    {
        /// <summary>
        /// The native recorder is created in the constructor, and Dispose releases and nulls it.
        /// </summary>
        private unsafe CqRecorder* m_pRecorder;
        /// <summary>
        /// This block holds sizeof(s_DebugEntity) bytes from NativeArena; it is exposed through
        /// GetDebugEntityPtr and freed in Dispose.
        /// </summary>
        private unsafe s_DebugEntity* m_pDebugEntity;
        /// <summary>
        /// This listener receives every native reply for this recorder, and GetReplyManager and
        /// GetListener both return it.
        /// </summary>
        private RecorderListener m_hListener;

        public unsafe CvnRecorder([MarshalAs(UnmanagedType.U1)] bool postCallbacks)
        {
            m_hListener = new RecorderListener(this);
            // With postCallbacks, replies are posted to the context current on the constructing
            // thread; null has the listener call them directly.
            // UseCurrentSynchroContextForPostingCallbacks and UseCallbacksDirectly change this
            // choice later.
            m_hListener.InvokingTarget = postCallbacks ? SynchronizationContext.Current : null;
            m_pRecorder = QsApi.CqRecorder_Create();
            m_pDebugEntity = (s_DebugEntity*)NativeArena.Alloc(sizeof(s_DebugEntity));
        }

        /// <summary>
        /// Runs Dispose(false) only when Dispose() was never called, because Dispose() suppresses
        /// finalization.
        /// </summary>
        ~CvnRecorder()
        {
            Dispose(false);
        }

        public event UserNotifyCallback UserNotifyEvent;
        public event NewAlarmCallback NewAlarmEvent;
        public event Action NucleusStateChangedEvent;

        /// <summary>
        /// The ?.Invoke reads each event delegate once, so a raise with no handler attached does
        /// nothing.
        /// </summary>
        internal void FireEvent_NewAlarm(MqsAlarm alarm) { this.NewAlarmEvent?.Invoke(alarm); }
        internal void FireEvent_NucleusStateChanged() { this.NucleusStateChangedEvent?.Invoke(); }

        public bool RequestInitialize(ActionReplyCallback callback)
        {
            // This overload passes no addresses, so the SDK receives null for both IPs.
            return RequestInitialize(null, null, null, callback);
        }

        public unsafe bool RequestInitialize(string sLorraVelRootDir, IPAddress ipMe, IPAddress ipNucleus, ActionReplyCallback callback)
        {
            // The lambda is handed to SendRequest rather than run here; the native call gets the
            // app domain's friendly name and each IP as text, or null when that address is null.
            return m_hListener.SendRequest((int)RecorderListener.ReplyKind.Initialize, callback, () => QsApi.CqRecorder_Initialize(m_pRecorder, AppDomain.CurrentDomain.FriendlyName,
                ipMe == null ? null : ipMe.ToString(), ipNucleus == null ? null : ipNucleus.ToString(), m_hListener.OnInitializeReply));
        }

        public unsafe bool RequestTerminate(ActionReplyCallback callback)
        {
            return m_hListener.SendRequest((int)RecorderListener.ReplyKind.Terminate, callback, () => QsApi.CqRecorder_Terminate(m_pRecorder, m_hListener.OnTerminateReply));
        }

        public unsafe bool RequestLogin(string sUserName, string sPassword, LoginReplyCallback callback)
        {
            // The login reply carries the result and, when the SDK supplies extra login data, an
            // MqsAuthorizationInfo.
            return m_hListener.SendRequest((int)RecorderListener.ReplyKind.Login, callback, () => QsApi.CqLogin_Login(m_pRecorder, sUserName, sPassword, m_hListener.OnLoginReply));
        }

        public unsafe bool RequestLogout(ActionReplyCallback callback)
        {
            return m_hListener.SendRequest((int)RecorderListener.ReplyKind.Logout, callback, () => QsApi.CqLogin_Logout(m_pRecorder, m_hListener.OnLogoutReply));
        }

        public unsafe bool RequestGetListOfSites(MqsDeviceTypeFlag deviceTypes, GetListOfSitesReplyCallback callback)
        {
            // The managed device type flags are converted to their native form before the call.
            return m_hListener.SendRequest((int)RecorderListener.ReplyKind.GetListOfSites, callback, () => QsApi.CqNucleus_GetListOfSites(m_pRecorder, DeviceTypeFlagBuilder.ToNative(deviceTypes), m_hListener.OnGetListOfSitesReply));
        }

        public void UseCurrentSynchroContextForPostingCallbacks()
        {
            m_hListener.InvokingTarget = SynchronizationContext.Current;
        }

        public void UseCallbacksDirectly()
        {
            m_hListener.InvokingTarget = null;
        }

        /// <summary>
        /// Returns the same listener as GetListener: internal code gets it as a ReplyManager, and
        /// subclasses get it through the protected method.
        /// </summary>
        internal ReplyManager GetReplyManager()
        {
            return m_hListener;
        }

        protected ReplyManager GetListener()
        {
            return m_hListener;
        }

        /// <summary>
        /// CvnReport, CvnSettings, CvnSite and CvnSiteRequester build their native objects from
        /// GetRecorderPtr through ICvnRecorder.
        /// </summary>
        public virtual unsafe IntPtr GetRecorderPtr() { return (IntPtr)m_pRecorder; }
        public virtual unsafe IntPtr GetDebugEntityPtr() { return (IntPtr)m_pDebugEntity; }

        public virtual unsafe MqsMySiteInfo GetMySiteInfo()
        {
            return BuildMySiteInfo(m_pRecorder);
        }

        public unsafe MqsNucleusInfo GetNucleusInfo()
        {
            return BuildNucleusInfo(m_pRecorder);
        }

        public unsafe bool DoPong(IntPtr sessionID, uint pingValue)
        {
            // Reports whether the native recorder's state says it is initialized.
            return QsApi.CqRecorder_GetState(m_pRecorder).Initialized;
        }

        internal static unsafe MqsMySiteInfo BuildMySiteInfo(CqRecorder* p)
        {
            string name, ip;
            s_QS_SiteAddress site;
            // The SDK fills the name, the IP text and a stack site struct, whose fields are copied
            // into managed types below.
            QsApi.CqRecorder_GetMySite(p, out name, out ip, &site);
            MqsMySiteInfo info = new MqsMySiteInfo();
            info.siteName = name;
            // IPAddress.Parse throws on null or on text that is not an address.
            info.ipAddress = IPAddress.Parse(ip);
            info.siteType = new MqsSiteType(site.eSiteType);
            info.siteID = new MqsSiteID(&site.SiteID);
            return info;
        }

        internal static unsafe MqsNucleusInfo BuildNucleusInfo(CqRecorder* p)
        {
            string name, ip;
            bool up;
            QsApi.CqRecorder_GetNucleus(p, out name, out ip, out up);
            MqsNucleusInfo info = new MqsNucleusInfo();
            info.nucleusName = name;
            info.nucleusIP = IPAddress.Parse(ip);
            // A nucleus reported as up maps to Standalone, and any other maps to the enum's
            // default value.
            info.actualState = up ? MqsNucleusState.Standalone : default(MqsNucleusState);
            return info;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The recorder is released once and the field nulled, so a later call skips the
            // release.
            if (m_pRecorder != null)
            {
                QsApi.Release(m_pRecorder);
                m_pRecorder = null;
            }
            // Runs for both disposing values, because this method touches only native memory.
            NativeArena.Free(m_pDebugEntity);
            m_pDebugEntity = null;
        }

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose, the finalizer must not run Dispose(false) again.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// The recorder's listener: it turns the SDK's recorder, login and Nucleus replies into the
    /// managed replies that CvnRecorder's requests wait for.
    /// </summary>
    internal unsafe class RecorderListener : ReplyManager
    {
        /// <summary>
        /// A request and its reply must use the same number, which CvnRecorder passes to
        /// SendRequest and the methods below pass to PerformReply.
        /// </summary>
        public enum ReplyKind
        {
            Initialize = 1,
            Terminate = 2,
            Login = 3,
            Logout = 4,
            GetListOfSites = 5,
        }

        private readonly CvnRecorder m_owner;

        public RecorderListener(CvnRecorder owner)
        {
            m_owner = owner;
        }

        public void OnInitializeReply(e_QS_RESULT eResult)
        {
            // Every reply here uses DefaultContextID and an object array whose first element is
            // the managed result.
            PerformReply((int)ReplyKind.Initialize, DefaultContextID, new object[] { ResultBuilder.ToManaged(eResult) });
        }

        public void OnTerminateReply(e_QS_RESULT eResult)
        {
            PerformReply((int)ReplyKind.Terminate, DefaultContextID, new object[] { ResultBuilder.ToManaged(eResult) });
        }

        public void OnLoginReply(e_CQ_RESULT result, s_QS_MoreInfoLogin* pMoreInfoLogin)
        {
            // authInfo stays null when the SDK passes no extra login data, so the reply's second
            // element is then null.
            MqsAuthorizationInfo authInfo = null;
            if (pMoreInfoLogin != null)
                authInfo = new MqsAuthorizationInfo(pMoreInfoLogin->userPermissions, pMoreInfoLogin->userID, pMoreInfoLogin->userCategory, pMoreInfoLogin->userPermissionMode);
            PerformReply((int)ReplyKind.Login, DefaultContextID, new object[] { ResultBuilder.ToManaged(result), authInfo });
        }

        public void OnLogoutReply(e_CQ_RESULT result)
        {
            PerformReply((int)ReplyKind.Logout, DefaultContextID, new object[] { ResultBuilder.ToManaged(result) });
        }

        public void OnGetListOfSitesReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfSites* pListOfSites)
        {
            MqsSite[] sites = null;
            if (pListOfSites != null)
            {
                // Each native entry is copied into an MqsSite. A numSites of 0 gives an empty
                // array, unlike the null sent when no list pointer arrived.
                sites = new MqsSite[pListOfSites->numSites];
                for (uint ii = 0; ii < pListOfSites->numSites; ++ii)
                    sites[ii] = new MqsSite(&pListOfSites->pSites[ii]);
            }
            PerformReply((int)ReplyKind.GetListOfSites, DefaultContextID, new object[] { ResultBuilder.ToManaged(result), sites });
        }
    }
}
