/*
 * Declares a 1424-byte value type with no managed fields for settings management, together with a
 * state enum and a large listener interface. Most callbacks come in get and set pairs per settings
 * area, such as network, time, SELMEVIA, registration, macros, alarms, schedules, bookmarks,
 * authorization groups, controls, clusters, login, user interface, analytics, masking, VMC and
 * motion recording. A get reply delivers a more-info pointer, while a set reply usually carries
 * just an e_CQ_RESULT. The last three callbacks are named as events rather than replies.
 * CLSCompliant(false) is needed because the public interface exposes pointer types.
 */
using System;
using System.Runtime.InteropServices;

using VirtualMatrixWinFormsLibrary;

[StructLayout(LayoutKind.Sequential, Size = 1424)]
[System.Runtime.CompilerServices.UnsafeValueType]
[CLSCompliant(false)]
public struct CqxSettings
{
    /// <summary>
    /// The states have no explicit values, so they are numbered 0 through 3 in the order given.
    /// This makes not_ready the default value of an uninitialized field of this type.
    /// </summary>
    public enum eCurrentState { not_ready, ready, ready_and_active, stopping }

    /// <summary>
    /// An implementer must supply every member, and those that take pointers must be compiled with
    /// unsafe code enabled.
    /// </summary>
    public interface ISettings
    {
        /// <summary>
        /// Activation and deactivation replies carry only a result code, so success or failure has
        /// to be judged from e_CQ_RESULT alone.
        /// </summary>
        void OnActivate(e_CQ_RESULT result);

        void OnDeactivate(e_CQ_RESULT result);

        /// <summary>
        /// The site list and Tx device map replies use the same more-info types as the nucleus and
        /// site listeners, so code that reads those payloads can be shared.
        /// </summary>
        unsafe void OnReplyGetListOfSites(e_CQ_RESULT result, s_QS_MoreInfoGetListOfSites* pMoreInfo);
		
        unsafe void OnReplyGetTxDeviceMap(e_CQ_RESULT eResult, s_QS_MoreInfoGetTxDeviceMap* pMoreInfoTxDeviceMap);
		
        unsafe void OnReplyGetNetworkSettings(e_CQ_RESULT result, s_QS_MoreInfoGetNetworkSettings* pMoreInfo);
		
        void OnReplySetNetworkSettings(e_CQ_RESULT result);
		
        unsafe void OnReplyGetListOfNetworkAdapters(e_CQ_RESULT result, s_QS_MoreInfoGetListOfNetworkAdapters* pMoreInfo);
		
        /// <summary>
        /// Checking network settings returns a more-info payload, whereas setting them reports only
        /// a result code.
        /// </summary>
        unsafe void OnReplyCheckNetworkSettings(e_CQ_RESULT result, s_QS_MoreInfoCheckNetworkSettings* pMoreInfo);
		
        unsafe void OnReplyGetTimeSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetTimeSettings* pMoreInfoGetTimeSettings);
		
        void OnReplySetTimeSettings(e_CQ_RESULT eResult);
		
        unsafe void OnReplyGetSELMEVIASettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetSELMEVIASettings* pMoreInfoGetSELMEVIASettings);
		
        void OnReplySetSELMEVIASettings(e_CQ_RESULT eResult);
		
        unsafe void OnReplyGetRegistrationDetails(e_CQ_RESULT eResult, s_QS_MoreInfoGetRegistrationDetails* pMoreInfoGetRegistrationDetails);
		
        /// <summary>
        /// Together with alarm settings and the cluster collection, this is one of only three set
        /// replies that also carry a more-info pointer. Every other set reply in this interface
        /// reports just e_CQ_RESULT.
        /// </summary>
        unsafe void OnReplySetRegistrationDetails(e_CQ_RESULT eResult, s_QS_MoreInfoSetRegistrationDetails* pMoreInfoSetRegistrationDetails);
		
        unsafe void OnReplyGetListOfMacros(e_CQ_RESULT result, s_QS_MoreInfoGetListOfMacros* pMoreInfo);
		
        unsafe void OnReplyGetMacro(e_CQ_RESULT result, s_QS_MoreInfoGetMacro* pMoreInfo);
		
        void OnReplySetMacro(e_CQ_RESULT result);
		
        /// <summary>
        /// This uses the same more-info type as the login listener's current-user-details reply.
        /// </summary>
        unsafe void OnReplyGetCurrentUserDetails(e_CQ_RESULT result, s_QS_MoreInfoGetCurrentUserDetails* pMoreInfo);
		
        unsafe void OnReplyGetListOfAlarmSettings(e_CQ_RESULT result, s_QS_MoreInfoGetListOfAlarmSettings* pMoreInfo);
		
        unsafe void OnReplyGetAlarmSettings(e_CQ_RESULT result, s_QS_MoreInfoGetAlarmSettings* pMoreInfo);
		
        /// <summary>
        /// The set reply for alarm settings also passes a device address pointer next to its
        /// more-info.
        /// </summary>
        unsafe void OnReplySetAlarmSettings(e_CQ_RESULT result, s_QS_DeviceAddress* pDeviceAddress, s_QS_MoreInfoSetAlarmSettings* pMoreInfo);
		
        unsafe void OnReplyGetAlarmDistribution(e_CQ_RESULT result, s_QS_MoreInfoGetAlarmDistribution* pMoreInfo);
		
        void OnReplySetAlarmDistribution(e_CQ_RESULT result);
		
        unsafe void OnReplyGetListOfSchedules(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfSchedules* pMoreInfoGetListOfSchedules);
		
        unsafe void OnReplyGetSchedule(e_CQ_RESULT eResult, s_QS_MoreInfoGetSchedule* pMoreInfoSchedule);
		
        void OnReplySetSchedule(e_CQ_RESULT eResult);
		
        unsafe void OnReplyGetSchedulerState(e_CQ_RESULT eResult, s_QS_MoreInfoGetSchedulerState* pMoreInfoSchedulerState);
		
        void OnReplySetSchedulerState(e_CQ_RESULT eResult);
		
        unsafe void OnReplyGetBookmarkSettings(e_CQ_RESULT result, s_QS_MoreInfoGetBookmarkSettings* pMoreInfo);
		
        void OnReplySetBookmarkSettings(e_CQ_RESULT result);
		
        unsafe void OnReplyGetListOfAuthorizationGroups(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfGroups* pMoreInfo);
		
        unsafe void OnReplyGetAuthorizationGroupActions(e_CQ_RESULT eResult, s_QS_MoreInfoGetGroupAuthorization* pMoreInfoGroupActions);
		
        void OnReplySetAuthorizationGroupActions(e_CQ_RESULT eResult);
		
        unsafe void OnReplyGetListOfControls(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfControls* pMoreInfo);
		
        unsafe void OnReplyGetListOfControlDrivers(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfControlDrivers* pMoreInfoGetListOfControlDrivers);
		
        unsafe void OnReplyGetControlSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetControlSettings* pMoreInfo);
		
        void OnReplySetControlSettings(e_CQ_RESULT eResult);
		
        unsafe void OnReplyGetClusterSettings(e_CQ_RESULT result, s_QS_MoreInfoGetClusterSettings* pMoreInfoGetMapSettings);
		
        void OnReplySetClusterSettings(e_CQ_RESULT result);
		
        unsafe void OnReplyGetClusterCollection(e_CQ_RESULT eResult, s_QS_MoreInfoGetClusterCollection* pMoreInfo);
		
        unsafe void OnReplySetClusterCollection(e_CQ_RESULT eResult, s_QS_MoreInfoSetClusterCollection* pMoreInfo);
		
        unsafe void OnReplyGetListOfClustersInCollection(e_CQ_RESULT result, s_QS_MoreInfoGetListOfClustersInCollection* pMoreInfoClustersInCollection);
		
        unsafe void OnReplyGetAutoLoginSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetAutoLoginSettings* pMoreInfoAutoLogin);
		
        void OnReplySetAutoLoginSettings(e_CQ_RESULT eResult);
		
        unsafe void OnReplyGetSSOSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetSSOSettings* pMoreInfoSSO);
		
        void OnReplySetSSOSettings(e_CQ_RESULT eResult);
		
        /// <summary>
        /// Manual recording settings have only a get reply here; this interface has no matching set
        /// callback.
        /// </summary>
        unsafe void OnReplyGetManualRecordingSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetManualRecordingSettings* pMoreInfo);
		
        unsafe void OnReplyGetUserInterfaceSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetUserInterfaceSettings* pMoreInfo);
		
        void OnReplySetUserInterfaceSettings(e_CQ_RESULT eResult);
		
        unsafe void OnReplyGetVideoAnalyticsEngineSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetVideoAnalyticsSettings* pMoreInfoVideoAnalyticsEngine);
		
        void OnReplySetVideoAnalyticsEngineSettings(e_CQ_RESULT eResult);
		
        unsafe void OnReplyGetCameraMaskingSettings(e_CQ_RESULT result, s_QS_MoreInfoGetCameraMaskingSettings* pMoreInfo);
		
        void OnReplySetCameraMaskingSettings(e_CQ_RESULT result);
		
        unsafe void OnReplyGetVmcConfiguration(e_CQ_RESULT eResult, s_QS_MoreInfoGetVmcConfiguration* pMoreInfo);
		
        void OnReplySetVmcConfiguration(e_CQ_RESULT result);
		
        unsafe void OnReplyGetMotionRecordingSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetMotionRecordingSettings* pMoreInfo);
		
        void OnReplySetMotionRecordingSettings(e_CQ_RESULT eResult);
		
        /// <summary>
        /// This callback takes no arguments, so the loss of the site connection is signalled by the
        /// call itself.
        /// </summary>
        void OnEventSiteConnectionDown();
		
        /// <summary>
        /// The payload type matches the scheduler status event in the getting-status listener.
        /// </summary>
        unsafe void OnEventSchedulerStatus(e_CQ_RESULT result, s_QS_MoreInfoSchedulerStatus* pMoreInfoSchedulerStatus);
		
        unsafe void OnEventActionListChanged(e_CQ_RESULT result, s_QS_MoreInfoActionListChanged* pMoreInfo);
    }
}
