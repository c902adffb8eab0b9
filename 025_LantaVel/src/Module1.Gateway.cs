/*
 * Turns each gateway callback into either a call on its owner's listener interface or a log line.
 * Owner resolves the int handle to its target object, Heard<T> narrows that object to the
 * interface the callback expects, and Unheard writes the callback's name, its result as an int and
 * the owner's type name. Callbacks with a listener member go through Heard and use ?. so that a
 * null from Heard skips the call. The rest go straight to Unheard whatever the owner is. The
 * more-info pointers are handed on as they came and are not read here.
 */
using System;
using System.Runtime.InteropServices;

// The SDK gateway's replies (the Cgw* callbacks of Module1.GatewayCallbacks.cs) handed on to the managed object that owns the
// gateway: hClassPointer is the GCHandle of that owner, a settings dialog (CqxSettings.ISettings), a Nucleus
// listener (CqiNucleus.INucleusListener) or a status listener (CqiGettingStatus.IGettingStatusListener). A
// reply that the owner's listener has no member for, or that comes for no owner, is written to the SDK's log.
internal unsafe partial class Module1
{
    /// <summary>
    /// Resolves a callback's int handle to the object it was allocated for. A handle of 0 maps to
    /// null, so a callback that arrives without an owner is logged rather than dispatched.
    /// </summary>
    private static object Owner(int hClassPointer)
    {
        // The int is widened to IntPtr before GCHandle.FromIntPtr. So the handle must be one made
        // by GCHandle.ToIntPtr and still allocated when the gateway calls back.
        return hClassPointer == 0 ? null : GCHandle.FromIntPtr((IntPtr)hClassPointer).Target;
    }

    // The reply's owner when it takes replies of type T; else the reply is logged as unheard and null is returned.
    private static T Heard<T>(int hClassPointer, string reply, int result) where T : class
    {
        // The as-cast yields null both when there is no owner and when the owner is of another
        // kind. For example, a settings dialog receiving a Nucleus reply gets null here, not an
        // exception.
        T owner = Owner(hClassPointer) as T;
        // Logging happens here, inside Heard, so callers only need ?. on the result; they never
        // log a miss themselves.
        if (owner == null) Unheard(hClassPointer, reply, result);
        return owner;
    }

    /// <summary>
    /// Writes the line that marks a reply as dropped. It is used both for replies no listener
    /// interface has a member for and for replies whose owner is missing or of the wrong type.
    /// </summary>
    private static void Unheard(int hClassPointer, string reply, int result)
    {
        // The owner is looked up again rather than passed in, because the direct callers of
        // Unheard never resolved it. This keeps one signature for both paths.
        object owner = Owner(hClassPointer);
        // Example: CgwSettings_OnSetMacro with result 5 and a status listener as owner gives
        // "CgwSettings_OnSetMacro (result 5) for <that listener's type name>, which does not take
        // it". With handle 0 it reads "for no owner".
        QsLog.Write(3, reply + " (result " + result + ") for " + (owner == null ? "no owner" : owner.GetType().Name) + ", which does not take it", 0, 0, 0, "VirtualMatrixWorkstation");
    }

    /// <summary>
    /// The third-party site replies from here down to CgwSettings_OnGetListOfNonUPNPSites have no
    /// ISettings member. They are logged even when the owner is a settings dialog, and their
    /// more-info is dropped.
    /// </summary>
    internal static void CgwSettings_OnGetListOfThirdPartySites(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetListOfThirdPartySites* pMoreInfo)
    {
        Unheard(hClassPointer, "CgwSettings_OnGetListOfThirdPartySites", (int)result);
    }

    internal static void CgwSettings_OnSetThirdPartySiteSettings(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoSetThirdPartySiteSettings* pMoreInfo)
    {
        Unheard(hClassPointer, "CgwSettings_OnSetThirdPartySiteSettings", (int)result);
    }

    internal static void CgwSettings_OnGetThirdPartySiteSettings(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetThirdPartySiteSettings* pMoreInfo)
    {
        Unheard(hClassPointer, "CgwSettings_OnGetThirdPartySiteSettings", (int)result);
    }

    internal static void CgwSettings_OnGetThirdPartyFrameFormat(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetThirdPartyFrameFormat* pMoreInfo)
    {
        Unheard(hClassPointer, "CgwSettings_OnGetThirdPartyFrameFormat", (int)result);
    }

    internal static void CgwSettings_OnSetThirdPartyFrameFormat(int hClassPointer, e_CQ_RESULT result)
    {
        Unheard(hClassPointer, "CgwSettings_OnSetThirdPartyFrameFormat", (int)result);
    }

    internal static void CgwSettings_OnGetThirdPartySiteAuthorization(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetThirdPartySiteAuthorization* pMoreInfo)
    {
        Unheard(hClassPointer, "CgwSettings_OnGetThirdPartySiteAuthorization", (int)result);
    }

    internal static void CgwSettings_OnSetThirdPartySiteAuthorization(int hClassPointer, e_CQ_RESULT result)
    {
        Unheard(hClassPointer, "CgwSettings_OnSetThirdPartySiteAuthorization", (int)result);
    }

    internal static void CgwSettings_OnGetListOfNonUPNPSites(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetListOfNonUPNPSites* pMoreInfo)
    {
        Unheard(hClassPointer, "CgwSettings_OnGetListOfNonUPNPSites", (int)result);
    }

    internal static void CgwSettings_OnGetListOfAssistants(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetListOfAssistants* pMoreInfo)
    {
        Unheard(hClassPointer, "CgwSettings_OnGetListOfAssistants", (int)result);
    }

    internal static void CgwSettings_OnGetListOfURLs(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetListOfURLs* pMoreInfo)
    {
        Unheard(hClassPointer, "CgwSettings_OnGetListOfURLs", (int)result);
    }

    internal static void CgwSettings_OnSetListOfURLs(int hClassPointer, e_CQ_RESULT result)
    {
        Unheard(hClassPointer, "CgwSettings_OnSetListOfURLs", (int)result);
    }

    internal static void CgwSettings_OnGetArchiveSettings(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetArchiveSettings* pMoreInfo)
    {
        Unheard(hClassPointer, "CgwSettings_OnGetArchiveSettings", (int)result);
    }

    internal static void CgwSettings_OnSetArchiveSettings(int hClassPointer, e_CQ_RESULT result)
    {
        Unheard(hClassPointer, "CgwSettings_OnSetArchiveSettings", (int)result);
    }

    /// <summary>
    /// First of the settings replies that reach CqxSettings.ISettings. The e_CQ_RESULT goes to the
    /// listener unchanged, while the log path would see it as an int.
    /// </summary>
    internal static void CgwSettings_OnGetListOfNetworkAdapters(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetListOfNetworkAdapters* pMoreInfo)
    {
        Heard<CqxSettings.ISettings>(hClassPointer, "CgwSettings_OnGetListOfNetworkAdapters", (int)result)?.OnReplyGetListOfNetworkAdapters(result, pMoreInfo);
    }

    /// <summary>
    /// Setting a network adapter has no reply member, unlike getting the list of adapters above, so
    /// only the get side reaches the dialog.
    /// </summary>
    internal static void CgwSettings_OnSetNetworkAdapter(int hClassPointer, e_CQ_RESULT result)
    {
        Unheard(hClassPointer, "CgwSettings_OnSetNetworkAdapter", (int)result);
    }

    internal static void CgwSettings_OnGetListOfSites(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetListOfSites* pMoreInfo)
    {
        Heard<CqxSettings.ISettings>(hClassPointer, "CgwSettings_OnGetListOfSites", (int)result)?.OnReplyGetListOfSites(result, pMoreInfo);
    }

    internal static void CgwSettings_OnGetCentralNotificationSettings(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetCentralNotificationSettings* pMoreInfo)
    {
        Unheard(hClassPointer, "CgwSettings_OnGetCentralNotificationSettings", (int)result);
    }

    internal static void CgwSettings_OnSetCentralNotificationSettings(int hClassPointer, e_CQ_RESULT result)
    {
        Unheard(hClassPointer, "CgwSettings_OnSetCentralNotificationSettings", (int)result);
    }

    internal static void CgwSettings_OnGetRVSSettings(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetRVSSettings* pMoreInfo)
    {
        Unheard(hClassPointer, "CgwSettings_OnGetRVSSettings", (int)result);
    }

    internal static void CgwSettings_OnSetRVSSettings(int hClassPointer, e_CQ_RESULT result)
    {
        Unheard(hClassPointer, "CgwSettings_OnSetRVSSettings", (int)result);
    }

    internal static void CgwSettings_OnGetFPSSettings(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetFPSSettings* pMoreInfoGetFPSSettings)
    {
        Unheard(hClassPointer, "CgwSettings_OnGetFPSSettings", (int)result);
    }

    internal static void CgwSettings_OnSetFPSSettings(int hClassPointer, e_CQ_RESULT result)
    {
        Unheard(hClassPointer, "CgwSettings_OnSetFPSSettings", (int)result);
    }

    internal static void CgwSettings_OnGetSwitcherSettings(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetSwitcherSettings* pMoreInfoGetRearPanelSettings)
    {
        Unheard(hClassPointer, "CgwSettings_OnGetSwitcherSettings", (int)result);
    }

    internal static void CgwSettings_OnSetSwitcherSettings(int hClassPointer, e_CQ_RESULT result)
    {
        Unheard(hClassPointer, "CgwSettings_OnSetSwitcherSettings", (int)result);
    }

    /// <summary>
    /// Macro and schedule replies, both get and set, are all forwarded to the settings dialog. The
    /// scheduler state replies that follow are forwarded the same way.
    /// </summary>
    internal static void CgwSettings_OnGetListOfMacros(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetListOfMacros* pMoreInfoListOfMacro)
    {
        Heard<CqxSettings.ISettings>(hClassPointer, "CgwSettings_OnGetListOfMacros", (int)result)?.OnReplyGetListOfMacros(result, pMoreInfoListOfMacro);
    }

    internal static void CgwSettings_OnGetMacro(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetMacro* pMoreInfoMacro)
    {
        Heard<CqxSettings.ISettings>(hClassPointer, "CgwSettings_OnGetMacro", (int)result)?.OnReplyGetMacro(result, pMoreInfoMacro);
    }

    internal static void CgwSettings_OnSetMacro(int hClassPointer, e_CQ_RESULT result)
    {
        Heard<CqxSettings.ISettings>(hClassPointer, "CgwSettings_OnSetMacro", (int)result)?.OnReplySetMacro(result);
    }

    /// <summary>
    /// The current user's details also go to the settings dialog. The more-info pointer is passed
    /// as is, so its lifetime is whatever the gateway gives the callback.
    /// </summary>
    internal static void CgwSettings_OnGetCurrentUserDetails(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetCurrentUserDetails* pMoreInfo)
    {
        Heard<CqxSettings.ISettings>(hClassPointer, "CgwSettings_OnGetCurrentUserDetails", (int)result)?.OnReplyGetCurrentUserDetails(result, pMoreInfo);
    }

    internal static void CgwSettings_OnGetListOfSchedules(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetListOfSchedules* pMoreInfoListOfSchedules)
    {
        Heard<CqxSettings.ISettings>(hClassPointer, "CgwSettings_OnGetListOfSchedules", (int)result)?.OnReplyGetListOfSchedules(result, pMoreInfoListOfSchedules);
    }

    internal static void CgwSettings_OnGetSchedule(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetSchedule* pMoreInfoSchedule)
    {
        Heard<CqxSettings.ISettings>(hClassPointer, "CgwSettings_OnGetSchedule", (int)result)?.OnReplyGetSchedule(result, pMoreInfoSchedule);
    }

    internal static void CgwSettings_OnSetSchedule(int hClassPointer, e_CQ_RESULT result)
    {
        Heard<CqxSettings.ISettings>(hClassPointer, "CgwSettings_OnSetSchedule", (int)result)?.OnReplySetSchedule(result);
    }

    internal static void CgwSettings_OnGetSchedulerState(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetSchedulerState* pMoreInfoSchedulerState)
    {
        Heard<CqxSettings.ISettings>(hClassPointer, "CgwSettings_OnGetSchedulerState", (int)result)?.OnReplyGetSchedulerState(result, pMoreInfoSchedulerState);
    }

    internal static void CgwSettings_OnSetSchedulerState(int hClassPointer, e_CQ_RESULT result)
    {
        Heard<CqxSettings.ISettings>(hClassPointer, "CgwSettings_OnSetSchedulerState", (int)result)?.OnReplySetSchedulerState(result);
    }

    /// <summary>
    /// The speaker volume replies close the settings group and are only logged.
    /// </summary>
    internal static void CgwSettings_OnGetSoundCardSpeakerVolume(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetSoundCardSpeakerVolume* pMoreInfoVolume)
    {
        Unheard(hClassPointer, "CgwSettings_OnGetSoundCardSpeakerVolume", (int)result);
    }

    internal static void CgwSettings_OnSetSoundCardSpeakerVolume(int hClassPointer, e_CQ_RESULT result)
    {
        Unheard(hClassPointer, "CgwSettings_OnSetSoundCardSpeakerVolume", (int)result);
    }

    /// <summary>
    /// Status replies carry e_QS_RESULT. They are cast to e_CQ_RESULT for the listener; the cast
    /// keeps the numeric value, so a logged result matches what the listener would have received.
    /// </summary>
    internal static void CgwGetStatus_OnGettingStatus(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoGettingStatus* pMoreInfoGettingStatus)
    {
        Heard<CqiGettingStatus.IGettingStatusListener>(hClassPointer, "CgwGetStatus_OnGettingStatus", (int)result)?.OnGettingStatusReply((e_CQ_RESULT)result, pMoreInfoGettingStatus);
    }

    internal static void CgwGetStatus_OnRecordingStatus(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoRecordingStatus* pMoreInfoRecordingStatus)
    {
        Heard<CqiGettingStatus.IGettingStatusListener>(hClassPointer, "CgwGetStatus_OnRecordingStatus", (int)result)?.OnRecordingStatusEvent((e_CQ_RESULT)result, pMoreInfoRecordingStatus);
    }

    internal static void CgwGetStatus_OnSchedulerStatus(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoSchedulerStatus* pMoreInfoSchedulerStatus)
    {
        Heard<CqiGettingStatus.IGettingStatusListener>(hClassPointer, "CgwGetStatus_OnSchedulerStatus", (int)result)?.OnSchedulerStatusEvent((e_CQ_RESULT)result, pMoreInfoSchedulerStatus);
    }

    internal static void CgwGetStatus_OnThirdPartyStatus(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoThirdPartyStatus* pMoreInfoThirdPartyStatus)
    {
        Heard<CqiGettingStatus.IGettingStatusListener>(hClassPointer, "CgwGetStatus_OnThirdPartyStatus", (int)result)?.OnThirdPartyStatusEvent((e_CQ_RESULT)result, pMoreInfoThirdPartyStatus);
    }

    /// <summary>
    /// The only status reply that also passes a device address, handed on beside the more-info
    /// pointer.
    /// </summary>
    internal static void CgwGetStatus_OnDeviceStatus(int hClassPointer, e_QS_RESULT result, s_QS_DeviceAddress* pDeviceAddress, s_QS_MoreInfoDeviceStatus* pMoreInfoDeviceStatus)
    {
        Heard<CqiGettingStatus.IGettingStatusListener>(hClassPointer, "CgwGetStatus_OnDeviceStatus", (int)result)?.OnDeviceStatusEvent((e_CQ_RESULT)result, pDeviceAddress, pMoreInfoDeviceStatus);
    }

    internal static void CgwGetStatus_OnClusterStatus(int hClassPointer, e_QS_RESULT eResult, s_QS_MoreInfoClusterStatus* pMoreInfo)
    {
        Heard<CqiGettingStatus.IGettingStatusListener>(hClassPointer, "CgwGetStatus_OnClusterStatus", (int)eResult)?.OnClusterStatusEvent((e_CQ_RESULT)eResult, pMoreInfo);
    }

    internal static void CgwGetStatus_OnClusterCollectionStatus(int hClassPointer, e_QS_RESULT eResult, s_QS_MoreInfoClusterCollectionStatus* pMoreInfo)
    {
        Heard<CqiGettingStatus.IGettingStatusListener>(hClassPointer, "CgwGetStatus_OnClusterCollectionStatus", (int)eResult)?.OnClusterCollectionStatusEvent((e_CQ_RESULT)eResult, pMoreInfo);
    }

    internal static void CgwGetStatus_OnSiteStatus(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoSiteStatus* pMoreInfoSiteStatus)
    {
        Heard<CqiGettingStatus.IGettingStatusListener>(hClassPointer, "CgwGetStatus_OnSiteStatus", (int)result)?.OnSiteStatusEvent((e_CQ_RESULT)result, pMoreInfoSiteStatus);
    }

    internal static void CgwGetStatus_OnControlStatus(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoControlStatus* pMoreInfoControlStatus)
    {
        Heard<CqiGettingStatus.IGettingStatusListener>(hClassPointer, "CgwGetStatus_OnControlStatus", (int)result)?.OnControlStatusEvent((e_CQ_RESULT)result, pMoreInfoControlStatus);
    }

    internal static void CgwGetStatus_OnAlarmStatus(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoAlarmStatus* pMoreInfo)
    {
        Heard<CqiGettingStatus.IGettingStatusListener>(hClassPointer, "CgwGetStatus_OnAlarmStatus", (int)result)?.OnAlarmStatusEvent((e_CQ_RESULT)result, pMoreInfo);
    }

    /// <summary>
    /// The switcher status is delivered to the listener's rear-panel switcher member.
    /// </summary>
    internal static void CgwGetStatus_OnSwitcherStatus(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoSwitcherStatus* pMoreInfoStatus)
    {
        Heard<CqiGettingStatus.IGettingStatusListener>(hClassPointer, "CgwGetStatus_OnSwitcherStatus", (int)result)?.OnRearPanelSwitcherStatusEvent((e_CQ_RESULT)result, pMoreInfoStatus);
    }

    /// <summary>
    /// No result comes with this callback, so 0 is logged in its place, and the messaging-class
    /// pointer is not used.
    /// </summary>
    internal static void CgwGetStatus_HandleMessage(int hClassPointer, void* hMessagingClass)
    {
        Unheard(hClassPointer, "CgwGetStatus_HandleMessage", 0);
    }

    /// <summary>
    /// Cluster settings and cluster collection replies go to the settings dialog, not to the status
    /// listener, even though they share the CgwCluster prefix.
    /// </summary>
    internal static void CgwCluster_OnGetClusterSettings(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetClusterSettings* pMoreInfo)
    {
        Heard<CqxSettings.ISettings>(hClassPointer, "CgwCluster_OnGetClusterSettings", (int)result)?.OnReplyGetClusterSettings(result, pMoreInfo);
    }

    internal static void CgwCluster_OnSetClusterSettings(int hClassPointer, e_CQ_RESULT result)
    {
        Heard<CqxSettings.ISettings>(hClassPointer, "CgwCluster_OnSetClusterSettings", (int)result)?.OnReplySetClusterSettings(result);
    }

    /// <summary>
    /// The create-collection reply is delivered through the listener's get-collection member, with
    /// the same more-info type as a get.
    /// </summary>
    internal static void CgwCluster_OnCreateClusterCollection(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetClusterCollection* pMoreInfo)
    {
        Heard<CqxSettings.ISettings>(hClassPointer, "CgwCluster_OnCreateClusterCollection", (int)result)?.OnReplyGetClusterCollection(result, pMoreInfo);
    }

    internal static void CgwCluster_OnSetClusterCollection(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoSetClusterCollection* pMoreInfo)
    {
        Heard<CqxSettings.ISettings>(hClassPointer, "CgwCluster_OnSetClusterCollection", (int)result)?.OnReplySetClusterCollection(result, pMoreInfo);
    }

    internal static void CgwCluster_OnGetListOfClustersInCollection(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetListOfClustersInCollection* pMoreInfo)
    {
        Heard<CqxSettings.ISettings>(hClassPointer, "CgwCluster_OnGetListOfClustersInCollection", (int)result)?.OnReplyGetListOfClustersInCollection(result, pMoreInfo);
    }

    /// <summary>
    /// From here to the end of the cluster group, replies are only logged. The in-collection ones
    /// carry e_CQ_RESULT; the get-cluster and bitmap ones carry e_QS_RESULT, which is logged by its
    /// numeric value.
    /// </summary>
    internal static void CgwCluster_OnGetClusterInCollection(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetClusterInCollection* pMoreInfo)
    {
        Unheard(hClassPointer, "CgwCluster_OnGetClusterInCollection", (int)result);
    }

    internal static void CgwCluster_OnSetClusterInCollection(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoSetClusterInCollection* pMoreInfo)
    {
        Unheard(hClassPointer, "CgwCluster_OnSetClusterInCollection", (int)result);
    }

    internal static void CgwCluster_OnGetClusterBitmapInCollection(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoMapGetBitmapInCollection* pMoreInfo)
    {
        Unheard(hClassPointer, "CgwCluster_OnGetClusterBitmapInCollection", (int)result);
    }

    internal static void CgwCluster_OnGetCluster(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoGetCluster* pMoreInfo)
    {
        Unheard(hClassPointer, "CgwCluster_OnGetCluster", (int)result);
    }

    internal static void CgwCluster_OnGetClusterBitmap(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoMapGetBitmap* pMoreInfo)
    {
        Unheard(hClassPointer, "CgwCluster_OnGetClusterBitmap", (int)result);
    }

    internal static void CgwCluster_OnClusterResult(int hClassPointer, e_QS_RESULT result)
    {
        Unheard(hClassPointer, "CgwCluster_OnClusterResult", (int)result);
    }

    internal static void CgwCluster_OnGetListOfClusters(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetListOfClusters* pMoreInfo)
    {
        Unheard(hClassPointer, "CgwCluster_OnGetListOfClusters", (int)result);
    }

    /// <summary>
    /// Nucleus replies go to CqiNucleus.INucleusListener, with the same e_QS_RESULT to e_CQ_RESULT
    /// cast as the status replies.
    /// </summary>
    internal static void CgwNucleus_OnGetListOfSites(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoGetListOfSites* pMoreInfo)
    {
        Heard<CqiNucleus.INucleusListener>(hClassPointer, "CgwNucleus_OnGetListOfSites", (int)result)?.OnGetListOfSitesReply((e_CQ_RESULT)result, pMoreInfo);
    }

    internal static void CgwNucleus_OnGetListOfConductors(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoGetListOfConductors* pMoreInfo)
    {
        Heard<CqiNucleus.INucleusListener>(hClassPointer, "CgwNucleus_OnGetListOfConductors", (int)result)?.OnGetListOfConductorsReply((e_CQ_RESULT)result, pMoreInfo);
    }

    internal static void CgwNucleus_OnGetListOfAssistants(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoGetListOfAssistants* pMoreInfo)
    {
        Heard<CqiNucleus.INucleusListener>(hClassPointer, "CgwNucleus_OnGetListOfAssistants", (int)result)?.OnGetListOfAssistantsReply((e_CQ_RESULT)result, pMoreInfo);
    }

    internal static void CgwNucleus_OnGetListOfWorkstations(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoGetListOfWorkstations* pMoreInfo)
    {
        Heard<CqiNucleus.INucleusListener>(hClassPointer, "CgwNucleus_OnGetListOfWorkstations", (int)result)?.OnGetListOfWorkstationsReply((e_CQ_RESULT)result, pMoreInfo);
    }

    internal static void CgwNucleus_OnGetListOfTxs(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoGetListOfTxs* pMoreInfo)
    {
        Heard<CqiNucleus.INucleusListener>(hClassPointer, "CgwNucleus_OnGetListOfTxs", (int)result)?.OnGetListOfTxsReply((e_CQ_RESULT)result, pMoreInfo);
    }

    internal static void CgwNucleus_OnGetConductorPortsForTx(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoGetConductorPortsForTx* pMoreInfo)
    {
        Heard<CqiNucleus.INucleusListener>(hClassPointer, "CgwNucleus_OnGetConductorPortsForTx", (int)result)?.OnGetConductorPortsForTxReply((e_CQ_RESULT)result, pMoreInfo);
    }

    /// <summary>
    /// Unlike the status HandleMessage, this one carries a result, and that result is what gets
    /// logged.
    /// </summary>
    internal static void CgwNucleus_HandleMessage(int hClassPointer, e_QS_RESULT result, void* hMessagingClass)
    {
        Unheard(hClassPointer, "CgwNucleus_HandleMessage", (int)result);
    }

    internal static void CgwNucleus_OnGetRecordingSite(int hClassPointer, e_QS_RESULT eResult, s_QS_MoreInfoGetRecordingSite* pMoreInfo)
    {
        Heard<CqiNucleus.INucleusListener>(hClassPointer, "CgwNucleus_OnGetRecordingSite", (int)eResult)?.OnGetRecordingSiteReply((e_CQ_RESULT)eResult, pMoreInfo);
    }

    /// <summary>
    /// The additional-data reply uses an s_QSI_ more-info type, not s_QS_. It is passed to the
    /// listener untouched.
    /// </summary>
    internal static void CgwNucleus_OnGetDeviceAdditionalData(int hClassPointer, e_QS_RESULT eResult, s_QSI_MoreInfoGetDeviceAdditionalData* pMoreInfo)
    {
        Heard<CqiNucleus.INucleusListener>(hClassPointer, "CgwNucleus_OnGetDeviceAdditionalData", (int)eResult)?.OnGetDeviceAdditionalDataReply((e_CQ_RESULT)eResult, pMoreInfo);
    }
}
