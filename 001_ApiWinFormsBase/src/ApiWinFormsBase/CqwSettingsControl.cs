/*
 * A base user control for settings pages: it holds a recorder pointer and a native settings
 * object, and it implements the settings callback interface. Every reply and event handler has an
 * empty virtual body, so a derived class overrides only the replies it handles; the rest are
 * ignored. OnActivated and OnDeactivated events are offered through protected raise helpers, which
 * the base itself never calls, so derived classes decide when to raise them. The settings pointer
 * starts null and is deleted through ApiExternalSettings.DeleteSettings when Dispose(true) runs.
 */
using System;

using System.Windows.Forms;

namespace ApiWinFormsBase
{
    /// <summary>
    /// Derived pages supply the actual settings requests and the UI; this class only keeps native
    /// ownership and the callback defaults.
    /// </summary>
    public class CqwSettingsControl : WinFormEx.VelverioUserControl, CqxSettings.ISettings
    {
        /// <summary>
        /// Protected so that derived classes can create and assign it. Once assigned, this control
        /// owns it, and DisposeNative deletes it.
        /// </summary>
        protected unsafe CqxSettings* m_pCqxSettings;
        /// <summary>
        /// The recorder is supplied by the creator and is never freed by this class.
        /// </summary>
        protected unsafe CqRecorder* m_pRecorder;

        public unsafe CqwSettingsControl( CqRecorder* pRecorder,
                                                            WinFormEx.VelverioAttributes hAttributes ) : base( hAttributes )
        {
            // Starting from null means disposing a control that never created settings skips the
            // delete call.
            m_pCqxSettings = null;
            m_pRecorder = pRecorder;
        }

        /// <summary>
        /// Each raise helper copies the delegate to a local first, so an unsubscribe on another
        /// thread between the check and the call cannot produce a null invocation. The pointer
        /// argument is an IntPtr, so callers without extra data can pass a zero pointer.
        /// </summary>
        public event ResultDelegateWithPtr OnActivated;
        protected void raise_OnActivated( e_CQ_RESULT v0, IntPtr v1)
        {
            ResultDelegateWithPtr copy = OnActivated;
            if( copy != null) copy( v0, v1);
        }
        public event ResultDelegateWithPtr OnDeactivated;
        protected void raise_OnDeactivated( e_CQ_RESULT v0, IntPtr v1 )
        {
            ResultDelegateWithPtr copy = OnDeactivated;
            if( copy != null) copy( v0, v1);
        }

        /// <summary>
        /// Its signature, taking only a result, matches OnActivate and OnDeactivate, so derived
        /// classes can wrap those handlers in it.
        /// </summary>
        protected delegate void ResultDelegate( e_CQ_RESULT e_CQ_RESULT );

        /// <summary>
        /// These handlers do nothing here and do not raise OnActivated or OnDeactivated; a derived
        /// class that needs those events must raise them from its override.
        /// </summary>
        public virtual unsafe void OnActivate( e_CQ_RESULT e_CQ_RESULT ) { }
        public virtual unsafe void OnDeactivate( e_CQ_RESULT e_CQ_RESULT ) { }
        /// <summary>
        /// From here on, each Get reply receives a result and a pointer to the matching reply data.
        /// The base neither reads, keeps nor frees those pointers, so any handling belongs entirely
        /// to the override.
        /// </summary>
        public virtual unsafe void OnReplyGetListOfSites( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetListOfSites* s_QS_MoreInfoGetListOfSites ) { }
        public virtual unsafe void OnReplyGetManualRecordingSettings( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetManualRecordingSettings* s_QS_MoreInfoGetManualRecordingSettings ) { }
        public virtual unsafe void OnReplyGetTxDeviceMap( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetTxDeviceMap* s_QS_MoreInfoGetTxDeviceMap ) { }
        public virtual unsafe void OnReplyGetNetworkSettings( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetNetworkSettings* s_QS_MoreInfoGetNetworkSettings ) { }
        /// <summary>
        /// Set replies such as this one carry only the result code, with no reply data to inspect.
        /// </summary>
        public virtual unsafe void OnReplySetNetworkSettings( e_CQ_RESULT e_CQ_RESULT ) { }
        public virtual unsafe void OnReplyCheckNetworkSettings( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoCheckNetworkSettings* s_QS_MoreInfoCheckNetworkSettings ) { }
        public virtual unsafe void OnReplyGetListOfNetworkAdapters( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetListOfNetworkAdapters* s_QS_MoreInfoGetListOfNetworkAdapters ) { }
        public virtual unsafe void OnReplyGetSELMEVIASettings( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetSELMEVIASettings* s_QS_MoreInfoGetSELMEVIASettings ) { }
        public virtual unsafe void OnReplySetSELMEVIASettings( e_CQ_RESULT e_CQ_RESULT ) { }
        public virtual unsafe void OnReplyGetTimeSettings( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetTimeSettings* s_QS_MoreInfoGetTimeSettings ) { }
        public virtual unsafe void OnReplySetTimeSettings( e_CQ_RESULT e_CQ_RESULT ) { }
        public virtual unsafe void OnReplyGetRegistrationDetails( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetRegistrationDetails* s_QS_MoreInfoGetRegistrationDetails ) { }
        /// <summary>
        /// Unlike most Set replies, this one also delivers reply data alongside the result.
        /// </summary>
        public virtual unsafe void OnReplySetRegistrationDetails( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoSetRegistrationDetails* s_QS_MoreInfoSetRegistrationDetails ) { }
        public virtual unsafe void OnReplyGetListOfMacros( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetListOfMacros* s_QS_MoreInfoGetListOfMacros ) { }
        public virtual unsafe void OnReplyGetMacro( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetMacro* s_QS_MoreInfoGetMacro ) { }
        public virtual unsafe void OnReplySetMacro( e_CQ_RESULT e_CQ_RESULT ) { }
        public virtual unsafe void OnReplyGetCurrentUserDetails( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetCurrentUserDetails* s_QS_MoreInfoGetCurrentUserDetails ) { }
        public virtual unsafe void OnReplyGetListOfAlarmSettings( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetListOfAlarmSettings* s_QS_MoreInfoGetListOfAlarmSettings ) { }
        public virtual unsafe void OnReplyGetAlarmSettings( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetAlarmSettings* s_QS_MoreInfoGetAlarmSettings ) { }
        /// <summary>
        /// This reply is the only one in the interface that also identifies a device address, so an
        /// override can tell which device the alarm settings apply to.
        /// </summary>
        public virtual unsafe void OnReplySetAlarmSettings( e_CQ_RESULT e_CQ_RESULT, s_QS_DeviceAddress* s_QS_DeviceAddress, s_QS_MoreInfoSetAlarmSettings* s_QS_MoreInfoSetAlarmSettings ) { }
        public virtual unsafe void OnReplyGetAlarmDistribution( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetAlarmDistribution* s_QS_MoreInfoGetAlarmDistribution ) { }
        public virtual unsafe void OnReplySetAlarmDistribution( e_CQ_RESULT e_CQ_RESULT ) { }
        public virtual unsafe void OnReplyGetListOfSchedules( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetListOfSchedules* s_QS_MoreInfoGetListOfSchedules ) { }
        public virtual unsafe void OnReplyGetSchedule( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetSchedule* s_QS_MoreInfoGetSchedule ) { }
        public virtual unsafe void OnReplySetSchedule( e_CQ_RESULT e_CQ_RESULT ) { }
        public virtual unsafe void OnReplyGetSchedulerState( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetSchedulerState* s_QS_MoreInfoGetSchedulerState ) { }
        public virtual unsafe void OnReplySetSchedulerState( e_CQ_RESULT e_CQ_RESULT ) { }
        public virtual unsafe void OnReplyGetListOfAuthorizationGroups( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetListOfGroups* s_QS_MoreInfoGetListOfGroups ) { }
        public virtual unsafe void OnReplyGetAuthorizationGroupActions( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetGroupAuthorization* s_QS_MoreInfoGetGroupAuthorization ) { }
        public virtual unsafe void OnReplySetAuthorizationGroupActions( e_CQ_RESULT e_CQ_RESULT ) { }
        public virtual unsafe void OnReplyGetListOfControls( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetListOfControls* s_QS_MoreInfoGetListOfControls ) { }
        public virtual unsafe void OnReplyGetListOfControlDrivers( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetListOfControlDrivers* s_QS_MoreInfoGetListOfControlDrivers ) { }
        public virtual unsafe void OnReplyGetControlSettings( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetControlSettings* s_QS_MoreInfoGetControlSettings ) { }
        public virtual unsafe void OnReplySetControlSettings( e_CQ_RESULT e_CQ_RESULT ) { }
        public virtual unsafe void OnReplyGetClusterSettings( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetClusterSettings* s_QS_MoreInfoGetClusterSettings ) { }
        public virtual unsafe void OnReplySetClusterSettings( e_CQ_RESULT e_CQ_RESULT ) { }
        public virtual unsafe void OnReplyGetClusterCollection( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetClusterCollection* s_QS_MoreInfoGetClusterCollection ) { }
        /// <summary>
        /// This Set reply also carries reply data, like the registration and alarm Set replies.
        /// </summary>
        public virtual unsafe void OnReplySetClusterCollection( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoSetClusterCollection* s_QS_MoreInfoSetClusterCollection ) { }
        public virtual unsafe void OnReplyGetUserInterfaceSettings( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetUserInterfaceSettings* s_QS_MoreInfoGetUserInterfaceSettings ) { }
        public virtual unsafe void OnReplySetUserInterfaceSettings( e_CQ_RESULT e_CQ_RESULT ) { }
        public virtual unsafe void OnReplyGetAutoLoginSettings( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetAutoLoginSettings* s_QS_MoreInfoGetAutoLoginSettings ) { }
        public virtual unsafe void OnReplySetAutoLoginSettings( e_CQ_RESULT e_CQ_RESULT ) { }
        public virtual unsafe void OnReplyGetSSOSettings( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetSSOSettings* s_QS_MoreInfoGetSSOSettings ) { }
        public virtual unsafe void OnReplySetSSOSettings( e_CQ_RESULT e_CQ_RESULT ) { }
        public virtual unsafe void OnReplyGetVideoAnalyticsEngineSettings( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetVideoAnalyticsSettings* s_QS_MoreInfoGetVideoAnalyticsSettings ) { }
        public virtual unsafe void OnReplySetVideoAnalyticsEngineSettings( e_CQ_RESULT e_CQ_RESULT ) { }
        public virtual unsafe void OnReplyGetCameraMaskingSettings( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetCameraMaskingSettings* s_QS_MoreInfoGetCameraMaskingSettings ) { }
        public virtual unsafe void OnReplySetCameraMaskingSettings( e_CQ_RESULT e_CQ_RESULT ) { }
        /// <summary>
        /// This event takes no arguments at all; an override can only react to the fact that it
        /// happened.
        /// </summary>
        public virtual unsafe void OnEventSiteConnectionDown() { }
        /// <summary>
        /// The OnEvent handlers, like the OnReply handlers, default to doing nothing.
        /// </summary>
        public virtual unsafe void OnEventSchedulerStatus( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoSchedulerStatus* s_QS_MoreInfoSchedulerStatus ) { }
        public virtual unsafe void OnEventActionListChanged( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoActionListChanged* s_QS_MoreInfoActionListChanged ) { }
        public virtual unsafe void OnReplyGetBookmarkSettings( e_CQ_RESULT e_CQ_RESULT, s_QS_MoreInfoGetBookmarkSettings* s_QS_MoreInfoGetBookmarkSettings ) { }
        public virtual unsafe void OnReplySetBookmarkSettings( e_CQ_RESULT e_CQ_RESULT ) { }
        /// <summary>
        /// The parameter names differ from the pattern above, but the shape is the same: a result
        /// plus reply data for Get, and a result only for Set.
        /// </summary>
        public virtual unsafe void OnReplyGetVmcConfiguration( e_CQ_RESULT eResult, s_QS_MoreInfoGetVmcConfiguration* pMoreInfo ) { }
        public virtual unsafe void OnReplySetVmcConfiguration( e_CQ_RESULT e_CQ_RESULT ) { }
        public virtual unsafe void OnReplyGetListOfClustersInCollection( e_CQ_RESULT result, s_QS_MoreInfoGetListOfClustersInCollection* pMoreInfoClustersInCollection ) { }
        public virtual unsafe void OnReplyGetMotionRecordingSettings( e_CQ_RESULT eResult, s_QS_MoreInfoGetMotionRecordingSettings* pMoreInfo ) { }
        public virtual unsafe void OnReplySetMotionRecordingSettings( e_CQ_RESULT eResult ) { }

        /// <summary>
        /// The same disposal pattern as other native-backed controls: the attribute keeps the
        /// finally running even if native cleanup raises a corrupted-state exception. MarshalAs U1
        /// declares the flag as a one-byte boolean for interop.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Only an explicit Dispose(true) touches native memory. The finalizer path (false)
            // goes straight to the base.
            if( disposing)
            {
                try
                {
                    DisposeNative();
                }
                finally
                {
                    base.Dispose( disposing );
                }
            }
            else
            {
                base.Dispose( disposing );
            }
        }

        /// <summary>
        /// Deletes the settings object only if one was assigned. The pointer is then cleared
        /// unconditionally, so a second call finds null and does nothing.
        /// </summary>
        unsafe void DisposeNative()
        {
            if( m_pCqxSettings != null)
            {
                ApiExternalSettings.DeleteSettings( m_pCqxSettings );
            }
            m_pCqxSettings = null;
        }
    }
}
