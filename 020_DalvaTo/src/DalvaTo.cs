/*
 * Wraps recorder, settings, site and tree-controller objects in disposable classes, several of
 * which turn callback-based requests into calls that return their reply directly. CvnSyncRecorder0
 * builds a CvnRecorder and a SyncCallPerformer over that recorder's reply manager.
 * CvnSyncRecorder2 wraps it and creates a CvnSyncNet only after a successful Initialize; its
 * Login, Logout and GetListOfSites go through that object. CvnSyncSite hands each request to a
 * SyncDoer with a reply callback that stores the reply in a field and calls SetReplyHandled, and
 * the public method then reads that field. Each class releases what it created through the same
 * Dispose(bool) pattern.
 */
namespace DalvaTo
{
    public partial class CvnSyncRecorder0 : global::DalvaTo.ICvnRecorder, System.IDisposable 
    {
        /// <summary>
        /// The recorder that every getter and DoPong forward to. It is created first in the
        /// constructor and disposed last in ReleaseMembers.
        /// </summary>
        private global::DalvaTo.CvnRecorder m_recorder;
        /// <summary>
        /// Built over the recorder's reply manager. OnSyncActionReply passes replies to it as
        /// object arrays.
        /// </summary>
        private global::DalvaTo.SyncCallPerformer m_syncPerformer;
        /// <summary>
        /// This getter and the three after it forward straight to m_recorder and cache nothing, so
        /// each call reads the recorder's current value.
        /// </summary>
        public virtual global::System.IntPtr GetRecorderPtr() 
        {
            global::System.IntPtr recorderPtr;
            recorderPtr = m_recorder.GetRecorderPtr();
            return recorderPtr;
        }
    
        public virtual global::System.IntPtr GetDebugEntityPtr() 
        {
            global::System.IntPtr debugEntityPtr;
            debugEntityPtr = m_recorder.GetDebugEntityPtr();
            return debugEntityPtr;
        }
    
        public virtual global::DalvaTo.MqsMySiteInfo GetMySiteInfo() 
        {
            global::DalvaTo.MqsMySiteInfo siteInfo = default(global::DalvaTo.MqsMySiteInfo);
            siteInfo = m_recorder.GetMySiteInfo();
            return siteInfo;
        }
    
        public global::DalvaTo.MqsNucleusInfo GetNucleusInfo() 
        {
            global::DalvaTo.MqsNucleusInfo nucleusInfo = default(global::DalvaTo.MqsNucleusInfo);
            nucleusInfo = m_recorder.GetNucleusInfo();
            return nucleusInfo;
        }
    
        public CvnSyncRecorder0() 
        {
            global::DalvaTo.ReplyManager replyManager = null;
            // The recorder must exist before the sync performer, because the performer is
            // constructed from the reply manager that only the recorder supplies.
            m_recorder = new global::DalvaTo.CvnRecorder(false);
            replyManager = m_recorder.GetReplyManager();
            m_syncPerformer = new global::DalvaTo.SyncCallPerformer(replyManager);
        }
    
        private void Cleanup() 
        {
            ReleaseMembers();
        }
    
        /// <summary>
        /// Releases in reverse order of construction: the performer goes before the recorder whose
        /// reply manager it was given, so it never outlives that source.
        /// </summary>
        private void ReleaseMembers() 
        {
            global::System.IDisposable recorder;
            global::System.IDisposable syncPerformer;
            // Casting through object and testing with as means the performer is disposed only when
            // its runtime type implements IDisposable. Otherwise as yields null and this step is
            // skipped without error.
            syncPerformer = (object)m_syncPerformer as global::System.IDisposable;
            if (syncPerformer != null)
            {
                syncPerformer.Dispose();
            }
            // The recorder is released last. A null field is skipped rather than dereferenced.
            recorder = m_recorder;
            if (recorder != null)
            {
                recorder.Dispose();
            }
        }
    
        /// <summary>
        /// U1 marshals the return value as a one-byte boolean when it crosses into unmanaged code.
        /// The true or false value itself comes from the recorder's DoPong.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] 
        public bool DoPong(global::System.IntPtr sessionID, uint pingValue) 
        {
            System.Boolean ponged;
            ponged = m_recorder.DoPong(sessionID, pingValue);
            return ponged;
        }
        /// <summary>
        /// Six events follow, each with a protected raise_ method. Each raise_ method copies the
        /// delegate field into a local, tests the copy for null and invokes the copy. Because the
        /// field is read only once, the test and the call use the same invocation list even if a
        /// handler is removed in between. Raising an event with no subscribers does nothing.
        /// </summary>
        public event global::DalvaTo.UserNotifyCallback UserNotifyEvent;
        protected void raise_UserNotifyEvent(global::DalvaTo.MqsUserNotification value0) 
        {
            global::DalvaTo.UserNotifyCallback handler;
            handler = UserNotifyEvent;
            if (!(handler == null)) {
                handler(value0);
            }
        }
        public event global::DalvaTo.NewAlarmCallback NewAlarmEvent;
        protected void raise_NewAlarmEvent(global::DalvaTo.MqsAlarm value0) 
        {
            global::DalvaTo.NewAlarmCallback handler;
            handler = NewAlarmEvent;
            if (!(handler == null)) {
                handler(value0);
            }
        }
        /// <summary>
        /// Unlike the other five events, this one carries no payload and uses System.Action.
        /// </summary>
        public event global::System.Action NucleusStateChangedEvent;
        protected void raise_NucleusStateChangedEvent() 
        {
            global::System.Action handler;
            handler = NucleusStateChangedEvent;
            if (!(handler == null)) {
                handler();
            }
        }
        public event global::DalvaTo.NeedsRestartCallback NeedsRestartApplicationEvent;
        protected void raise_NeedsRestartApplicationEvent(global::DalvaTo.MqsRestartReason value0) 
        {
            global::DalvaTo.NeedsRestartCallback handler;
            handler = NeedsRestartApplicationEvent;
            if (!(handler == null)) {
                handler(value0);
            }
        }
        public event global::DalvaTo.NeedsRestartCallback NeedsRestartComputerEvent;
        protected void raise_NeedsRestartComputerEvent(global::DalvaTo.MqsRestartReason value0) 
        {
            global::DalvaTo.NeedsRestartCallback handler;
            handler = NeedsRestartComputerEvent;
            if (!(handler == null)) {
                handler(value0);
            }
        }
        /// <summary>
        /// The session ID and ping value reach handlers unchanged. DoPong accepts the same pair of
        /// types.
        /// </summary>
        public event global::DalvaTo.PingEventCallback PingEvent;
        protected void raise_PingEvent(global::System.IntPtr value0, uint value1) 
        {
            global::DalvaTo.PingEventCallback handler;
            handler = PingEvent;
            if (!(handler == null)) {
                handler(value0, value1);
            }
        }
    
        /// <summary>
        /// Puts the result at index 0 of a one-element object array, the argument form
        /// OnReplyReceived takes. Replies of any arity can then reach the performer through that
        /// one method.
        /// </summary>
        internal void OnSyncActionReply(global::DalvaTo.MqsResult result) 
        {
            global::System.Object[] replyParams;
            replyParams = new global::System.Object[1];
            replyParams[0] = result;
            m_syncPerformer.OnReplyReceived(replyParams);
        }
    
        /// <summary>
        /// Each FireEvent_ method below forwards its arguments unchanged to the matching raise_
        /// method, so handlers see exactly what the caller passed.
        /// </summary>
        private void FireEvent_UserNotify(global::DalvaTo.MqsUserNotification notif) 
        {
            raise_UserNotifyEvent(notif);
        }
    
        private void FireEvent_NewAlarm(global::DalvaTo.MqsAlarm alarm) 
        {
            raise_NewAlarmEvent(alarm);
        }
    
        private void FireEvent_NucleusStateChanged() 
        {
            raise_NucleusStateChangedEvent();
        }
    
        private void FireEvent_NeedsRestartApplication(global::DalvaTo.MqsRestartReason reason) 
        {
            raise_NeedsRestartApplicationEvent(reason);
        }
    
        private void FireEvent_NeedsRestartComputer(global::DalvaTo.MqsRestartReason reason) 
        {
            raise_NeedsRestartComputerEvent(reason);
        }
    
        private void FireEvent_Ping(global::System.IntPtr sessionID, uint pingValue) 
        {
            raise_PingEvent(sessionID, pingValue);
        }
    
        /// <summary>
        /// Both branches end in ReleaseMembers, because Cleanup does nothing but call it. An
        /// explicit Dispose and a call with false therefore release the performer and the recorder
        /// the same way.
        /// </summary>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute()] 
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) 
        {
            if (disposing)
            {
                Cleanup();
            }
            else
            {
                ReleaseMembers();
            }
        }
    
        /// <summary>
        /// Runs the release with disposing set to true, then calls SuppressFinalize so the garbage
        /// collector no longer needs to finalize this object afterwards.
        /// </summary>
        public void Dispose() 
        {
            this.Dispose(true);
            global::System.GC.SuppressFinalize(this);
        }
    
    }
}

namespace DalvaTo
{
    /// <summary>
    /// Wraps a CvnSyncRecorder0 and adds a network layer over it. Calls must come in the order
    /// Initialize, then Login, Logout or GetListOfSites, then Terminate. m_net stays null until
    /// Initialize returns OK, and the network calls use it without a check.
    /// </summary>
    public class CvnSyncRecorder2 : global::DalvaTo.ICvnRecorder, System.IDisposable 
    {
        /// <summary>
        /// Created in the constructor and owned here. ReleaseMembers disposes it.
        /// </summary>
        private global::DalvaTo.CvnSyncRecorder0 m_base;
        /// <summary>
        /// Null until Initialize returns OK. Terminate disposes it; ReleaseMembers does not.
        /// </summary>
        private global::DalvaTo.CvnSyncNet m_net;
        /// <summary>
        /// This getter and the next two forward to the wrapped recorder without caching.
        /// </summary>
        public virtual global::System.IntPtr GetRecorderPtr() 
        {
            global::System.IntPtr recorderPtr;
            recorderPtr = m_base.GetRecorderPtr();
            return recorderPtr;
        }
    
        public virtual global::System.IntPtr GetDebugEntityPtr() 
        {
            global::System.IntPtr debugEntityPtr;
            debugEntityPtr = m_base.GetDebugEntityPtr();
            return debugEntityPtr;
        }
    
        public virtual global::DalvaTo.MqsMySiteInfo GetMySiteInfo() 
        {
            global::DalvaTo.MqsMySiteInfo siteInfo = default(global::DalvaTo.MqsMySiteInfo);
            siteInfo = m_base.GetMySiteInfo();
            return siteInfo;
        }
    
        /// <summary>
        /// Only the base recorder is created here. The network layer waits for Initialize, which
        /// supplies the root directory and the two addresses.
        /// </summary>
        public CvnSyncRecorder2() 
        {
            m_base = new global::DalvaTo.CvnSyncRecorder0();
        }
    
        private void Cleanup() 
        {
            ReleaseMembers();
        }
    
        /// <summary>
        /// Only m_base is released here. m_net is released by Terminate.
        /// </summary>
        private void ReleaseMembers() 
        {
            global::System.IDisposable baseRecorder;
            baseRecorder = m_base;
            if (baseRecorder != null)
            {
                baseRecorder.Dispose();
            }
        }
    
        /// <summary>
        /// All three arguments go unchanged to the base recorder's Initialize. The network layer is
        /// built over m_base itself, and only when that call returns OK. Example: a non-OK result
        /// leaves m_net as it was (null after construction) and is returned unchanged, so the
        /// caller must check it before calling Login.
        /// </summary>
        public global::DalvaTo.MqsResult Initialize(string sLorraVelRootDir, global::System.Net.IPAddress ipMe, global::System.Net.IPAddress ipNucleus) 
        {
            global::DalvaTo.MqsResult initResult = default(global::DalvaTo.MqsResult);
            initResult = m_base.Initialize(sLorraVelRootDir, ipMe, ipNucleus);
            if ((initResult == global::DalvaTo.MqsResult.OK))
            {
                m_net = new global::DalvaTo.CvnSyncNet(m_base);
            }
            global::DalvaTo.MqsResult result = default(global::DalvaTo.MqsResult);
            result = initResult;
            return result;
        }
    
        /// <summary>
        /// The network layer is disposed before the base recorder is terminated, the reverse of the
        /// order Initialize sets them up in. If m_net is null, only the base is terminated. Either
        /// way the base's Terminate result is returned.
        /// </summary>
        public global::DalvaTo.MqsResult Terminate() 
        {
            global::DalvaTo.MqsResult result = default(global::DalvaTo.MqsResult);
            global::System.IDisposable net;
            if (!(m_net == null)) {
                net = m_net;
                if (net != null)
                {
                    net.Dispose();
                }
            }
            result = m_base.Terminate();
            return result;
        }
    
        /// <summary>
        /// Login, Logout and GetListOfSites forward to m_net and return its reply as is. Each one
        /// needs an earlier Initialize that returned OK; before that m_net is null and the call
        /// throws NullReferenceException.
        /// </summary>
        public global::DalvaTo.DataReply<global::DalvaTo.MqsAuthorizationInfo> Login(string sUserName, string sPassword) 
        {
            global::DalvaTo.DataReply<global::DalvaTo.MqsAuthorizationInfo> reply = default(global::DalvaTo.DataReply<global::DalvaTo.MqsAuthorizationInfo>);
            reply = m_net.Login(sUserName, sPassword);
            return reply;
        }
    
        public global::DalvaTo.MqsResult Logout() 
        {
            global::DalvaTo.MqsResult result = default(global::DalvaTo.MqsResult);
            result = m_net.Logout();
            return result;
        }
    
        public global::DalvaTo.DataReply<global::DalvaTo.MqsSite[]> GetListOfSites(global::DalvaTo.MqsDeviceTypeFlag deviceTypes) 
        {
            global::DalvaTo.DataReply<global::DalvaTo.MqsSite[]> reply = default(global::DalvaTo.DataReply<global::DalvaTo.MqsSite[]>);
            reply = m_net.GetListOfSites(deviceTypes);
            return reply;
        }
    
        /// <summary>
        /// Both branches reach ReleaseMembers, which disposes only m_base.
        /// </summary>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute()] 
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) 
        {
            if (disposing)
            {
                Cleanup();
            }
            else
            {
                ReleaseMembers();
            }
        }
    
        public void Dispose() 
        {
            this.Dispose(true);
            global::System.GC.SuppressFinalize(this);
        }
    }
}

namespace DalvaTo
{
    public partial class CvnSettings : System.IDisposable 
    {
        /// <summary>
        /// The listener that receives callbacks. GetReplyManager also returns it, typed as
        /// ReplyManager, and the two Use… methods set its InvokingTarget.
        /// </summary>
        private global::DalvaTo.SettingsListener m_hListener;
        /// <summary>
        /// Pointer to the native settings object. When it is null, GetActivationStatus reports Off
        /// and ReleaseNativeSettings does nothing.
        /// </summary>
        private unsafe CqxiSettings * m_pSettings;
        /// <summary>
        /// The listener is disposed before the native settings are released. A listener whose
        /// runtime type does not implement IDisposable fails the as-test and is skipped.
        /// </summary>
        private void Cleanup() 
        {
            global::System.IDisposable listener;
            listener = (object)m_hListener as global::System.IDisposable;
            if (listener != null)
            {
                listener.Dispose();
            }
            ReleaseNativeSettings();
        }
    
        /// <summary>
        /// Called from both disposal paths. The native release runs only for a non-null pointer.
        /// </summary>
        private unsafe void ReleaseNativeSettings() 
        {
            if (!((void *)m_pSettings == null))
            {
                NativeMethods.ReleaseSettings(m_pSettings);
            }
        }
    
        /// <summary>
        /// Captures the SynchronizationContext of the thread that calls this method, so call it
        /// from the thread whose context should receive callbacks. On a thread with no context,
        /// Current is null and the effect equals UseCallbacksDirectly.
        /// </summary>
        public void UseCurrentSynchroContextForPostingCallbacks() 
        {
            m_hListener.InvokingTarget = global::System.Threading.SynchronizationContext.Current;
        }
    
        /// <summary>
        /// Clears the target set by the method above, assigning the same null that a thread without
        /// a context would give.
        /// </summary>
        public void UseCallbacksDirectly() 
        {
            m_hListener.InvokingTarget = null;
        }
    
        /// <summary>
        /// Maps the native state to Status: ready becomes Starting, ready_and_active becomes On,
        /// and stopping becomes Stopping. Any other state, or a null settings pointer, becomes Off.
        /// Example: an unlisted state yields Off rather than an error.
        /// </summary>
        public unsafe global::DalvaTo.Status GetActivationStatus() 
        {
            global::DalvaTo.Status status = default(global::DalvaTo.Status);
            CqxSettings.eCurrentState state = default(CqxSettings.eCurrentState);
            if (!((void *)m_pSettings == null))
            {
                state = Module1.GetSettingsCurrentState((CqxSettings *)m_pSettings);
                if ((state == CqxSettings.eCurrentState.ready))
                {
                    status = global::DalvaTo.Status.Starting;
                }
                else
                {
                    if ((state == CqxSettings.eCurrentState.ready_and_active))
                    {
                        status = global::DalvaTo.Status.On;
                    }
                    else
                    {
                        if ((state == CqxSettings.eCurrentState.stopping))
                        {
                            status = global::DalvaTo.Status.Stopping;
                        }
                        else
                        {
                            status = global::DalvaTo.Status.Off;
                        }
                    }
                }
            }
            else
            {
                status = global::DalvaTo.Status.Off;
            }
            return status;
        }
    
        /// <summary>
        /// Returns the listener typed as ReplyManager. CvnSyncSettings0 builds its
        /// SyncCallPerformer from this value.
        /// </summary>
        internal global::DalvaTo.ReplyManager GetReplyManager() 
        {
            global::DalvaTo.ReplyManager replyManager = default(global::DalvaTo.ReplyManager);
            replyManager = m_hListener;
            return replyManager;
        }
    
        /// <summary>
        /// Returns the same listener under its own type, for derived classes.
        /// </summary>
        protected global::DalvaTo.SettingsListener GetListener() 
        {
            global::DalvaTo.SettingsListener listener = default(global::DalvaTo.SettingsListener);
            listener = m_hListener;
            return listener;
        }
    
        /// <summary>
        /// With disposing true, the listener is disposed and then the native settings are released.
        /// With false, only the native settings are released and the managed listener is left
        /// alone, following the usual rule that finalization touches only unmanaged state.
        /// </summary>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute()] 
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) 
        {
            if (disposing)
            {
                Cleanup();
            }
            else
            {
                ReleaseNativeSettings();
            }
        }
    
        public void Dispose() 
        {
            this.Dispose(true);
            global::System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Reply callback types for the asynchronous settings requests. Each receives the MqsResult
        /// first, followed by that reply's data.
        /// </summary>
        public delegate void GetBookmarkSettingsReplyCallback(global::DalvaTo.MqsResult result, string xmlBookmarkSettings);
        public delegate void GetCameraMaskingSettingsReplyCallback(global::DalvaTo.MqsResult result, string maskingSettingsXml);
        
        public delegate void GetClusterSettingsReplyCallback(global::DalvaTo.MqsResult result, global::DalvaTo.MqsClusterCollectionSettings clusterSettings);
        
        /// <summary>
        /// Delivers the third-party types and the third-party sites together in one reply, as two
        /// enumerables.
        /// </summary>
        public delegate void GetListOfThirdPartySitesCallback(global::DalvaTo.MqsResult result, global::System.Collections.Generic.IEnumerable<global::DalvaTo.MqsThirdPartyType> tpTypes, global::System.Collections.Generic.IEnumerable<global::DalvaTo.MqsThirdPartySite> tpSites);
        
        public delegate void GetListOfUrlsReplyCallback(global::DalvaTo.MqsResult result, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsOpenMultiWindows, global::System.Collections.Generic.IEnumerable<global::DalvaTo.MqsUrl> urls);
        
        public delegate void GetMotionRecordingSettingsCallback(global::DalvaTo.MqsResult r, LorraVel.ManagedUtil.Settings.MotionBasedRecordingConfig c);
        public delegate void GetNetworkSettingsReplyCallback(global::DalvaTo.MqsResult result, global::DalvaTo.MqsNetworkSettings ns);
        
        /// <summary>
        /// The data is the unique ID of the newly set third-party site.
        /// </summary>
        public delegate void SetThirdPartySiteCallback(global::DalvaTo.MqsResult result, uint newTPSiteUniqueID);
    }
}

namespace DalvaTo
{
    /// <summary>
    /// Owns a CvnSettings created over the given recorder, and a SyncCallPerformer fed by that
    /// settings object's reply manager.
    /// </summary>
    public class CvnSyncSettings0 : System.IDisposable 
    {
        private global::DalvaTo.CvnSettings m_settings;
        private global::DalvaTo.SyncCallPerformer m_syncPerformer;
        public CvnSyncSettings0(global::DalvaTo.ICvnRecorder hRecorder) 
        {
            // The settings object is created before the performer, because the performer is built
            // from its reply manager.
            m_settings = new global::DalvaTo.CvnSettings(hRecorder, global::DalvaTo.MqsStatusEventFlags.None, false);
            m_syncPerformer = new global::DalvaTo.SyncCallPerformer(m_settings.GetReplyManager());
        }
    
        private void Cleanup() 
        {
            ReleaseMembers();
        }
    
        /// <summary>
        /// The performer is disposed before the settings that supplied its reply manager, the
        /// reverse of construction order. The as-test skips a performer that is not IDisposable.
        /// </summary>
        private void ReleaseMembers() 
        {
            global::System.IDisposable settings;
            global::System.IDisposable syncPerformer;
            syncPerformer = (object)m_syncPerformer as global::System.IDisposable;
            if (syncPerformer != null)
            {
                syncPerformer.Dispose();
            }
            settings = m_settings;
            if (settings != null)
            {
                settings.Dispose();
            }
        }
    
        private void OnSyncActionReply(global::DalvaTo.MqsResult result) 
        {
            global::System.Object[] replyParams;
            replyParams = new global::System.Object[1];
            replyParams[0] = result;
            m_syncPerformer.OnReplyReceived(replyParams);
        }
    
        private void OnSyncGetNetworkSettingsReply(global::DalvaTo.MqsResult result, global::DalvaTo.MqsNetworkSettings ns) 
        {
            global::System.Object[] replyParams;
            replyParams = new global::System.Object[2];
            replyParams[0] = result;
            replyParams[1] = ns;
            m_syncPerformer.OnReplyReceived(replyParams);
        }
    
        private void OnSyncGetListOfThirdPartySitesReply(global::DalvaTo.MqsResult result, global::System.Collections.Generic.IEnumerable<global::DalvaTo.MqsThirdPartyType> tpTypes, global::System.Collections.Generic.IEnumerable<global::DalvaTo.MqsThirdPartySite> tpSites) 
        {
            global::System.Object[] replyParams;
            replyParams = new global::System.Object[3];
            replyParams[0] = result;
            replyParams[1] = tpTypes;
            replyParams[2] = tpSites;
            m_syncPerformer.OnReplyReceived(replyParams);
        }
    
        private void OnSyncSetThirdPartySiteReply(global::DalvaTo.MqsResult result, uint newTPSiteUniqueID) 
        {
            global::System.Object[] replyParams;
            replyParams = new global::System.Object[2];
            replyParams[0] = result;
            replyParams[1] = newTPSiteUniqueID;
            m_syncPerformer.OnReplyReceived(replyParams);
        }
    
        private void OnSyncGetMotionRecordingSettingsReply(global::DalvaTo.MqsResult res, LorraVel.ManagedUtil.Settings.MotionBasedRecordingConfig cfg) 
        {
            global::System.Object[] replyParams;
            replyParams = new global::System.Object[2];
            replyParams[0] = res;
            replyParams[1] = cfg;
            m_syncPerformer.OnReplyReceived(replyParams);
        }
    
        /// <summary>
        /// Both branches reach ReleaseMembers.
        /// </summary>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute()] 
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) 
        {
            if (disposing)
            {
                Cleanup();
            }
            else
            {
                ReleaseMembers();
            }
        }
    
        public void Dispose() 
        {
            this.Dispose(true);
            global::System.GC.SuppressFinalize(this);
        }
    }
}

namespace DalvaTo
{
    /// <summary>
    /// Presents CvnSiteRequester synchronously. Each public request goes to SyncDoer with a reply
    /// callback, and when the doer returns OK the method reads the field that callback stored.
    /// </summary>
    public class CvnSyncSite : System.IDisposable 
    {
        private global::DalvaTo.CvnSiteRequester m_requester;
        private global::DalvaTo.SyncDoer m_doer;
        /// <summary>
        /// Each of these fields holds the last reply delivered to its callback. The matching public
        /// method reads it, and the next reply overwrites it.
        /// </summary>
        private global::DalvaTo.MqsResult m_connectResult;
        private global::DalvaTo.MqsResult m_disconnectResult;
        private global::DalvaTo.DataReply<global::DalvaTo.MqsDBInformation[]> m_listOfDbsResult;
        /// <summary>
        /// Written by both GetListOfDrives and GetSingleDriveInfo, which share
        /// OnGetListOfDrivesReply.
        /// </summary>
        private global::DalvaTo.ContextDataReply<global::DalvaTo.MqsDriveInformation[],uint> m_listOfDrivesResult;
        private global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap> m_siteDeviceMapResult;
        private global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap> m_txDeviceMapResult;
        public CvnSyncSite(global::DalvaTo.ICvnRecorder hRecorder) 
        {
            // The doer is created before the requester. ReleaseMembers releases them in the
            // opposite order.
            m_doer = new global::DalvaTo.SyncDoer();
            m_requester = new global::DalvaTo.CvnSiteRequester(hRecorder);
        }
    
        private void Cleanup() 
        {
            ReleaseMembers();
        }
    
        /// <summary>
        /// The requester is released first, then the doer, reversing construction. Null fields are
        /// skipped.
        /// </summary>
        private void ReleaseMembers() 
        {
            global::System.IDisposable doer;
            global::System.IDisposable requester;
            requester = m_requester;
            if (requester != null)
            {
                requester.Dispose();
            }
            doer = m_doer;
            if (doer != null)
            {
                doer.Dispose();
            }
        }
    
        /// <summary>
        /// Asks the requester directly, with no round trip through the doer.
        /// </summary>
        public global::DalvaTo.Status GetConnectionStatus() 
        {
            global::DalvaTo.Status status = default(global::DalvaTo.Status);
            status = m_requester.GetConnectionStatus();
            return status;
        }
    
        public global::DalvaTo.MqsResult Connect(global::DalvaTo.MqsSiteType siteType, global::DalvaTo.MqsSiteID siteID, global::System.Net.IPAddress siteIP) 
        {
            global::DalvaTo.MqsResult requestResult = default(global::DalvaTo.MqsResult);
            global::DalvaTo.MqsResult replyResult = default(global::DalvaTo.MqsResult);
            global::DalvaTo.MqsResult result = default(global::DalvaTo.MqsResult);
            // DoRequest4 receives RequestConnect, the three arguments and OnConnectReply as the
            // callback. Its MqsResult tells whether the request went through.
            requestResult = m_doer.DoRequest4<global::DalvaTo.MqsSiteType, global::DalvaTo.MqsSiteID, global::System.Net.IPAddress, global::DalvaTo.ReplyCbk<global::DalvaTo.MqsResult>>(new Func4<global::DalvaTo.MqsSiteType, global::DalvaTo.MqsSiteID, global::System.Net.IPAddress, global::DalvaTo.ReplyCbk<global::DalvaTo.MqsResult>, bool>(m_requester.RequestConnect), siteType, siteID, siteIP, new global::DalvaTo.ReplyCbk<global::DalvaTo.MqsResult>(OnConnectReply));
            // On OK the value OnConnectReply stored is returned; otherwise the request's own code
            // is returned. Example: a non-OK request code comes back as is, and m_connectResult is
            // not read.
            if ((requestResult == global::DalvaTo.MqsResult.OK))
            {
                replyResult = m_connectResult;
            }
            else
            {
                replyResult = requestResult;
            }
            result = replyResult;
            return result;
        }
    
        /// <summary>
        /// Connects by site type and ID alone, passing null as the IP address.
        /// </summary>
        public global::DalvaTo.MqsResult Connect(global::DalvaTo.MqsSiteAddress sd) 
        {
            global::DalvaTo.MqsResult result = default(global::DalvaTo.MqsResult);
            result = Connect(sd.siteType, sd.siteID, null);
            return result;
        }
    
        public global::DalvaTo.MqsResult Disconnect() 
        {
            global::DalvaTo.MqsResult requestResult = default(global::DalvaTo.MqsResult);
            global::DalvaTo.MqsResult replyResult = default(global::DalvaTo.MqsResult);
            global::DalvaTo.MqsResult result = default(global::DalvaTo.MqsResult);
            // Follows the same pattern as Connect, with the callback as the only argument.
            requestResult = m_doer.DoRequest1<global::DalvaTo.ReplyCbk<global::DalvaTo.MqsResult>>(new Func1<global::DalvaTo.ReplyCbk<global::DalvaTo.MqsResult>, bool>(m_requester.RequestDisconnect), new global::DalvaTo.ReplyCbk<global::DalvaTo.MqsResult>(OnDisconnectReply));
            if ((requestResult == global::DalvaTo.MqsResult.OK))
            {
                replyResult = m_disconnectResult;
            }
            else
            {
                replyResult = requestResult;
            }
            result = replyResult;
            return result;
        }
    
        public global::DalvaTo.DataReply<global::DalvaTo.MqsDBInformation[]> GetListOfDbs() 
        {
            global::DalvaTo.DataReply<global::DalvaTo.MqsDBInformation[]> result = default(global::DalvaTo.DataReply<global::DalvaTo.MqsDBInformation[]>);
            global::DalvaTo.MqsResult requestResult = default(global::DalvaTo.MqsResult);
            global::DalvaTo.DataReply<global::DalvaTo.MqsDBInformation[]> reply = default(global::DalvaTo.DataReply<global::DalvaTo.MqsDBInformation[]>);
            // On failure this returns null instead of a reply, so the request's error code does
            // not reach the caller.
            requestResult = m_doer.DoRequest1<global::DalvaTo.ReplyCbk<global::DalvaTo.DataReply<global::DalvaTo.MqsDBInformation[]>>>(new Func1<global::DalvaTo.ReplyCbk<global::DalvaTo.DataReply<global::DalvaTo.MqsDBInformation[]>>, bool>(m_requester.RequestGetListOfDbs), new global::DalvaTo.ReplyCbk<global::DalvaTo.DataReply<global::DalvaTo.MqsDBInformation[]>>(OnGetListOfDbsReply));
            if ((requestResult == global::DalvaTo.MqsResult.OK))
            {
                reply = m_listOfDbsResult;
            }
            else
            {
                reply = null;
            }
            result = reply;
            return result;
        }
    
        public global::DalvaTo.ContextDataReply<global::DalvaTo.MqsDriveInformation[],uint> GetListOfDrives([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool bGetDbFolders) 
        {
            global::DalvaTo.ContextDataReply<global::DalvaTo.MqsDriveInformation[],uint> reply = default(global::DalvaTo.ContextDataReply<global::DalvaTo.MqsDriveInformation[],uint>);
            global::DalvaTo.ContextDataReply<global::DalvaTo.MqsDriveInformation[],uint> result = default(global::DalvaTo.ContextDataReply<global::DalvaTo.MqsDriveInformation[],uint>);
            global::DalvaTo.MqsResult requestResult = default(global::DalvaTo.MqsResult);
            uint context = 0U;
            // The context value passed to the requester is always 0.
            requestResult = m_doer.DoRequest3<System.Boolean, uint, global::DalvaTo.ReplyCbk<global::DalvaTo.ContextDataReply<global::DalvaTo.MqsDriveInformation[],uint>>>(new Func3<System.Boolean, uint, global::DalvaTo.ReplyCbk<global::DalvaTo.ContextDataReply<global::DalvaTo.MqsDriveInformation[],uint>>, bool>(m_requester.RequestGetListOfDrives), bGetDbFolders, context, new global::DalvaTo.ReplyCbk<global::DalvaTo.ContextDataReply<global::DalvaTo.MqsDriveInformation[],uint>>(OnGetListOfDrivesReply));
            if ((requestResult == global::DalvaTo.MqsResult.OK))
            {
                reply = m_listOfDrivesResult;
            }
            else
            {
                reply = null;
            }
            result = reply;
            return result;
        }
    
        public global::DalvaTo.DataReply<global::DalvaTo.MqsDriveInformation> GetSingleDriveInfo(string drivePath, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool bGetDbFolders) 
        {
            global::DalvaTo.ContextDataReply<global::DalvaTo.MqsDriveInformation[],uint> reply = default(global::DalvaTo.ContextDataReply<global::DalvaTo.MqsDriveInformation[],uint>);
            global::DalvaTo.MqsDriveInformation driveInfo = default(global::DalvaTo.MqsDriveInformation);
            global::DalvaTo.MqsResult requestResult = default(global::DalvaTo.MqsResult);
            global::DalvaTo.DataReply<global::DalvaTo.MqsDriveInformation> result = default(global::DalvaTo.DataReply<global::DalvaTo.MqsDriveInformation>);
            uint context = 0U;
            // Reuses the list-of-drives callback and field. The single drive arrives as an array,
            // and the call overwrites m_listOfDrivesResult.
            requestResult = m_doer.DoRequest4<string, System.Boolean, uint, global::DalvaTo.ReplyCbk<global::DalvaTo.ContextDataReply<global::DalvaTo.MqsDriveInformation[],uint>>>(new Func4<string, System.Boolean, uint, global::DalvaTo.ReplyCbk<global::DalvaTo.ContextDataReply<global::DalvaTo.MqsDriveInformation[],uint>>, bool>(m_requester.RequestGetSingleDriveInfo), drivePath, bGetDbFolders, context, new global::DalvaTo.ReplyCbk<global::DalvaTo.ContextDataReply<global::DalvaTo.MqsDriveInformation[],uint>>(OnGetListOfDrivesReply));
            if ((requestResult == global::DalvaTo.MqsResult.OK))
            {
                reply = m_listOfDrivesResult;
            }
            else
            {
                reply = null;
            }
            driveInfo = null;
            // The first element is taken only when a reply exists and its array has at least one
            // entry. Example: an OK request whose array is empty yields OK with null data; a
            // failed request yields its failure code with null data.
            if (!(reply == null) && !(reply.Data == null) && reply.Data.Length >= 1L)
            {
                driveInfo = reply.Data[0L];
            }
            // The returned status is requestResult; only the drive data comes from the reply.
            result = new global::DalvaTo.DataReply<global::DalvaTo.MqsDriveInformation>(requestResult, driveInfo);
            return result;
        }
    
        public global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap> GetSiteDeviceMap() 
        {
            global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap> result = default(global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap>);
            global::DalvaTo.MqsResult requestResult = default(global::DalvaTo.MqsResult);
            global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap> reply = default(global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap>);
            requestResult = m_doer.DoRequest1<global::DalvaTo.ReplyCbk<global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap>>>(new Func1<global::DalvaTo.ReplyCbk<global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap>>, bool>(m_requester.RequestGetSiteDeviceMap), new global::DalvaTo.ReplyCbk<global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap>>(OnGetSiteDeviceMapReply));
            if ((requestResult == global::DalvaTo.MqsResult.OK))
            {
                reply = m_siteDeviceMapResult;
            }
            else
            {
                // On failure this returns a DataReply wrapping a null map rather than null, so the
                // returned object can always be dereferenced. GetListOfDbs and GetTxDeviceMap
                // return null instead.
                reply = new global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap>((global::DalvaTo.MqsDeviceMap)null);
            }
            result = reply;
            return result;
        }
    
        public global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap> GetTxDeviceMap() 
        {
            global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap> result = default(global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap>);
            global::DalvaTo.MqsResult requestResult = default(global::DalvaTo.MqsResult);
            global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap> reply = default(global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap>);
            requestResult = m_doer.DoRequest1<global::DalvaTo.ReplyCbk<global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap>>>(new Func1<global::DalvaTo.ReplyCbk<global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap>>, bool>(m_requester.RequestGetTxDeviceMap), new global::DalvaTo.ReplyCbk<global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap>>(OnGetTxDeviceMapReply));
            if ((requestResult == global::DalvaTo.MqsResult.OK))
            {
                reply = m_txDeviceMapResult;
            }
            else
            {
                // On failure this returns null, as GetListOfDbs does.
                reply = null;
            }
            result = reply;
            return result;
        }
    
        /// <summary>
        /// Each reply callback stores its value before calling SetReplyHandled, so the field
        /// already holds the reply when the doer is told it has arrived. Swapping the two lines
        /// would open a window in which the old value could be read.
        /// </summary>
        internal void OnConnectReply(global::DalvaTo.MqsResult result) 
        {
            m_connectResult = result;
            m_doer.SetReplyHandled();
        }
    
        internal void OnDisconnectReply(global::DalvaTo.MqsResult result) 
        {
            m_disconnectResult = result;
            m_doer.SetReplyHandled();
        }
    
        internal void OnGetListOfDbsReply(global::DalvaTo.DataReply<global::DalvaTo.MqsDBInformation[]> reply) 
        {
            m_listOfDbsResult = reply;
            m_doer.SetReplyHandled();
        }
    
        internal void OnGetListOfDrivesReply(global::DalvaTo.ContextDataReply<global::DalvaTo.MqsDriveInformation[],uint> reply) 
        {
            m_listOfDrivesResult = reply;
            m_doer.SetReplyHandled();
        }
    
        internal void OnGetSiteDeviceMapReply(global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap> reply) 
        {
            m_siteDeviceMapResult = reply;
            m_doer.SetReplyHandled();
        }
    
        internal void OnGetTxDeviceMapReply(global::DalvaTo.DataReply<global::DalvaTo.MqsDeviceMap> reply) 
        {
            m_txDeviceMapResult = reply;
            m_doer.SetReplyHandled();
        }
    
        /// <summary>
        /// Both branches reach ReleaseMembers.
        /// </summary>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute()] 
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) 
        {
            if (disposing)
            {
                Cleanup();
            }
            else
            {
                ReleaseMembers();
            }
        }
    
        public void Dispose() 
        {
            this.Dispose(true);
            global::System.GC.SuppressFinalize(this);
        }
    }
}

namespace DalvaTo
{
    public partial class CvnTreeController : global::DalvaTo.ICvnTreeController, System.IDisposable 
    {
        /// <summary>
        /// The listener that receives tree callbacks. GetReplyManager also returns it, typed as
        /// ReplyManager, and it holds the InvokingTarget.
        /// </summary>
        private global::DalvaTo.TreeControllerListener m_hListener;
        /// <summary>
        /// Native root item. RootItem wraps it on each read, and ReleaseNativeObjects frees it when
        /// non-null.
        /// </summary>
        private unsafe CxTreeItem * m_pRootItem;
        /// <summary>
        /// Address of the native tree controller, held as an IntPtr. GetControllerPtr returns it,
        /// and ReleaseNativeObjects releases it when it is not zero.
        /// </summary>
        private global::System.IntPtr m_treeControllerPtr;
        /// <summary>
        /// Returned by GetAskerPool.
        /// </summary>
        private global::DalvaTo.CvnAskerPool m_hAskerPool;
        /// <summary>
        /// Captures the calling thread's SynchronizationContext as the listener's target for
        /// posting callbacks. On a thread without a context this sets null.
        /// </summary>
        public void UseCurrentSynchroContextForPostingCallbacks() 
        {
            m_hListener.InvokingTarget = global::System.Threading.SynchronizationContext.Current;
        }
    
        /// <summary>
        /// Disposes the listener first, then the native objects, in the same order CvnSettings
        /// uses.
        /// </summary>
        private void Cleanup() 
        {
            global::System.IDisposable listener;
            listener = (object)m_hListener as global::System.IDisposable;
            if (listener != null)
            {
                listener.Dispose();
            }
            ReleaseNativeObjects();
        }
    
        /// <summary>
        /// The root item is released before the controller, each only when its pointer is non-null.
        /// The IntPtr becomes a typed pointer just for the null test and the release call.
        /// </summary>
        private unsafe void ReleaseNativeObjects() 
        {
            if (!((void *)m_pRootItem == null))
            {
                NativeMethods.ReleaseTreeItem(m_pRootItem);
            }
            CxiTreeController * controller = default(CxiTreeController *);
            controller = (CxiTreeController *)m_treeControllerPtr.ToPointer();
            if (!((void *)controller == null))
            {
                NativeMethods.ReleaseTreeController(controller);
            }
        }
    
        public virtual global::System.IntPtr GetControllerPtr() 
        {
            global::System.IntPtr controllerPtr;
            controllerPtr = m_treeControllerPtr;
            return controllerPtr;
        }
    
        /// <summary>
        /// Each read calls BuildCvnTreeItemFromPtr on the current m_pRootItem, so the result
        /// follows whatever that pointer refers to at that moment.
        /// </summary>
        public virtual unsafe global::DalvaTo.CvnTreeItem RootItem 
        {
            get 
            {
                global::DalvaTo.CvnTreeItem rootItem = default(global::DalvaTo.CvnTreeItem);
                rootItem = global::DalvaTo.CvnTreeItem.BuildCvnTreeItemFromPtr(m_pRootItem);
                return rootItem;
            }
        }
        /// <summary>
        /// Starts from RootItem, so each search begins at the current native root.
        /// </summary>
        public virtual global::DalvaTo.CvnTreeItem SearchTreeItem(uint uniqueItemID) 
        {
            global::DalvaTo.CvnTreeItem treeItem = default(global::DalvaTo.CvnTreeItem);
            treeItem = Module1.SearchByUniqueID(RootItem, uniqueItemID);
            return treeItem;
        }
    
        /// <summary>
        /// Uses the same starting point as SearchTreeItem, but returns the item that has a child
        /// with the given ID.
        /// </summary>
        public virtual global::DalvaTo.CvnTreeItem SearchParentTreeItem(uint uniqueItemID) 
        {
            global::DalvaTo.CvnTreeItem parentItem = default(global::DalvaTo.CvnTreeItem);
            parentItem = Module1.SearchParentByChildUniqueID(RootItem, uniqueItemID);
            return parentItem;
        }
    
        internal global::DalvaTo.ReplyManager GetReplyManager() 
        {
            global::DalvaTo.ReplyManager replyManager = default(global::DalvaTo.ReplyManager);
            replyManager = m_hListener;
            return replyManager;
        }
    
        internal global::DalvaTo.CvnAskerPool GetAskerPool() 
        {
            global::DalvaTo.CvnAskerPool askerPool = default(global::DalvaTo.CvnAskerPool);
            askerPool = m_hAskerPool;
            return askerPool;
        }
    
        /// <summary>
        /// The stored address is read as the interface pointer and then cast to the concrete
        /// controller type. C# pointer casts keep the address unchanged, so PostTreeItemEvent gets
        /// that same address together with the item and the event data.
        /// </summary>
        internal unsafe void FirePostTreeItemEvent(CxTreeItem * pTreeItem, uint nEventData) 
        {
            CxiTreeController * controllerInterface = default(CxiTreeController *);
            CxTreeController * controller = default(CxTreeController *);
            controllerInterface = (CxiTreeController *)m_treeControllerPtr.ToPointer();
            controller = (CxTreeController *)controllerInterface;
            NativeMethods.PostTreeItemEvent(controller, pTreeItem, nEventData);
        }
        /// <summary>
        /// Reply callback types: a result plus the tree item, and for loading children, also the
        /// kind of children that was requested.
        /// </summary>
        public delegate void LoadChildrenCallback(global::DalvaTo.MqsResult result, global::DalvaTo.CvnTreeItem treeItem, global::DalvaTo.ChildrenKind request);
        
        public delegate void TreeItemCallback(global::DalvaTo.MqsResult result, global::DalvaTo.CvnTreeItem treeItem);
        
        /// <summary>
        /// With disposing true, the listener is also disposed. With false, only the native root
        /// item and controller are released.
        /// </summary>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute()] 
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) 
        {
            if (disposing)
            {
                Cleanup();
            }
            else
            {
                ReleaseNativeObjects();
            }
        }
    
        public void Dispose() 
        {
            this.Dispose(true);
            global::System.GC.SuppressFinalize(this);
        }
    }
}

namespace DalvaTo
{
    /// <summary>
    /// Wraps a CvnTreeController created with true, and forwards pointer access, the root item and
    /// the searches to it.
    /// </summary>
    public class CvnSyncTreeController : global::DalvaTo.ICvnTreeController, System.IDisposable 
    {
        private global::DalvaTo.CvnTreeController m_treeCtr;
        private object[] m_receivedReplyParams;
        private global::System.Threading.EventWaitHandle m_hSyncCallLocker;
        public CvnSyncTreeController() 
        {
            m_treeCtr = new global::DalvaTo.CvnTreeController(true);
            m_hSyncCallLocker = new global::System.Threading.AutoResetEvent(false);
        }
    
        private void Cleanup() 
        {
            ReleaseMembers();
        }
    
        /// <summary>
        /// Only the wrapped tree controller is disposed here.
        /// </summary>
        private void ReleaseMembers() 
        {
            global::System.IDisposable treeController;
            treeController = m_treeCtr;
            if (treeController != null)
            {
                treeController.Dispose();
            }
        }
    
        public virtual global::System.IntPtr GetControllerPtr() 
        {
            global::System.IntPtr controllerPtr;
            controllerPtr = m_treeCtr.GetControllerPtr();
            return controllerPtr;
        }
    
        /// <summary>
        /// Passes the new root to the wrapped controller and returns that controller's result.
        /// RootItem and the searches then read through the same controller.
        /// </summary>
        public virtual global::DalvaTo.MqsResult SetRootItem(global::DalvaTo.CvnTreeItem rootItem) 
        {
            global::DalvaTo.MqsResult result = default(global::DalvaTo.MqsResult);
            result = m_treeCtr.SetRootItem(rootItem);
            return result;
        }
    
        public virtual global::DalvaTo.CvnTreeItem RootItem 
        {
            get 
            {
                global::DalvaTo.CvnTreeItem rootItem = default(global::DalvaTo.CvnTreeItem);
                rootItem = m_treeCtr.RootItem;
                return rootItem;
            }
        }
        public virtual global::DalvaTo.CvnTreeItem SearchTreeItem(uint uniqueItemID) 
        {
            global::DalvaTo.CvnTreeItem treeItem = default(global::DalvaTo.CvnTreeItem);
            treeItem = m_treeCtr.SearchTreeItem(uniqueItemID);
            return treeItem;
        }
    
        public virtual global::DalvaTo.CvnTreeItem SearchParentTreeItem(uint uniqueItemID) 
        {
            global::DalvaTo.CvnTreeItem parentItem = default(global::DalvaTo.CvnTreeItem);
            parentItem = m_treeCtr.SearchParentTreeItem(uniqueItemID);
            return parentItem;
        }
    
        /// <summary>
        /// Both branches reach ReleaseMembers.
        /// </summary>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute()] 
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) 
        {
            if (disposing)
            {
                Cleanup();
            }
            else
            {
                ReleaseMembers();
            }
        }
    
        public void Dispose() 
        {
            this.Dispose(true);
            global::System.GC.SuppressFinalize(this);
        }
    }
}
