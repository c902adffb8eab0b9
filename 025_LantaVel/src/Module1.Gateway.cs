using System;
using System.Runtime.InteropServices;

// The SDK gateway's replies (the Cgw* callbacks of Module1.6.cs) handed on to the managed object that owns the
// gateway: hClassPointer is the GCHandle of that owner, a settings dialog (CqxSettings.ISettings), a Nucleus
// listener (CqiNucleus.INucleusListener) or a status listener (CqiGettingStatus.IGettingStatusListener). A
// reply that the owner's listener has no member for, or that comes for no owner, is written to the SDK's log.
internal unsafe partial class Module1
{
    private static object Owner(int hClassPointer)
    {
        return hClassPointer == 0 ? null : GCHandle.FromIntPtr((IntPtr)hClassPointer).Target;
    }

    private static void Unheard(int hClassPointer, string reply, int result)
    {
        object owner = Owner(hClassPointer);
        QsLog.Write(3, reply + " (result " + result + ") for " + (owner == null ? "no owner" : owner.GetType().Name) + ", which does not take it", 0, 0, 0, "VirtualMatrixWorkstation");
    }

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

    internal static void CgwSettings_OnGetListOfNetworkAdapters(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetListOfNetworkAdapters* pMoreInfo)
    {
        CqxSettings.ISettings owner = Owner(hClassPointer) as CqxSettings.ISettings;
        if (owner != null) owner.OnReplyGetListOfNetworkAdapters(result, pMoreInfo);
        else Unheard(hClassPointer, "CgwSettings_OnGetListOfNetworkAdapters", (int)result);
    }

    internal static void CgwSettings_OnSetNetworkAdapter(int hClassPointer, e_CQ_RESULT result)
    {
        Unheard(hClassPointer, "CgwSettings_OnSetNetworkAdapter", (int)result);
    }

    internal static void CgwSettings_OnGetListOfSites(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetListOfSites* pMoreInfo)
    {
        CqxSettings.ISettings owner = Owner(hClassPointer) as CqxSettings.ISettings;
        if (owner != null) owner.OnReplyGetListOfSites(result, pMoreInfo);
        else Unheard(hClassPointer, "CgwSettings_OnGetListOfSites", (int)result);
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

    internal static void CgwSettings_OnGetListOfMacros(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetListOfMacros* pMoreInfoListOfMacro)
    {
        CqxSettings.ISettings owner = Owner(hClassPointer) as CqxSettings.ISettings;
        if (owner != null) owner.OnReplyGetListOfMacros(result, pMoreInfoListOfMacro);
        else Unheard(hClassPointer, "CgwSettings_OnGetListOfMacros", (int)result);
    }

    internal static void CgwSettings_OnGetMacro(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetMacro* pMoreInfoMacro)
    {
        CqxSettings.ISettings owner = Owner(hClassPointer) as CqxSettings.ISettings;
        if (owner != null) owner.OnReplyGetMacro(result, pMoreInfoMacro);
        else Unheard(hClassPointer, "CgwSettings_OnGetMacro", (int)result);
    }

    internal static void CgwSettings_OnSetMacro(int hClassPointer, e_CQ_RESULT result)
    {
        CqxSettings.ISettings owner = Owner(hClassPointer) as CqxSettings.ISettings;
        if (owner != null) owner.OnReplySetMacro(result);
        else Unheard(hClassPointer, "CgwSettings_OnSetMacro", (int)result);
    }

    internal static void CgwSettings_OnGetCurrentUserDetails(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetCurrentUserDetails* pMoreInfo)
    {
        CqxSettings.ISettings owner = Owner(hClassPointer) as CqxSettings.ISettings;
        if (owner != null) owner.OnReplyGetCurrentUserDetails(result, pMoreInfo);
        else Unheard(hClassPointer, "CgwSettings_OnGetCurrentUserDetails", (int)result);
    }

    internal static void CgwSettings_OnGetListOfSchedules(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetListOfSchedules* pMoreInfoListOfSchedules)
    {
        CqxSettings.ISettings owner = Owner(hClassPointer) as CqxSettings.ISettings;
        if (owner != null) owner.OnReplyGetListOfSchedules(result, pMoreInfoListOfSchedules);
        else Unheard(hClassPointer, "CgwSettings_OnGetListOfSchedules", (int)result);
    }

    internal static void CgwSettings_OnGetSchedule(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetSchedule* pMoreInfoSchedule)
    {
        CqxSettings.ISettings owner = Owner(hClassPointer) as CqxSettings.ISettings;
        if (owner != null) owner.OnReplyGetSchedule(result, pMoreInfoSchedule);
        else Unheard(hClassPointer, "CgwSettings_OnGetSchedule", (int)result);
    }

    internal static void CgwSettings_OnSetSchedule(int hClassPointer, e_CQ_RESULT result)
    {
        CqxSettings.ISettings owner = Owner(hClassPointer) as CqxSettings.ISettings;
        if (owner != null) owner.OnReplySetSchedule(result);
        else Unheard(hClassPointer, "CgwSettings_OnSetSchedule", (int)result);
    }

    internal static void CgwSettings_OnGetSchedulerState(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetSchedulerState* pMoreInfoSchedulerState)
    {
        CqxSettings.ISettings owner = Owner(hClassPointer) as CqxSettings.ISettings;
        if (owner != null) owner.OnReplyGetSchedulerState(result, pMoreInfoSchedulerState);
        else Unheard(hClassPointer, "CgwSettings_OnGetSchedulerState", (int)result);
    }

    internal static void CgwSettings_OnSetSchedulerState(int hClassPointer, e_CQ_RESULT result)
    {
        CqxSettings.ISettings owner = Owner(hClassPointer) as CqxSettings.ISettings;
        if (owner != null) owner.OnReplySetSchedulerState(result);
        else Unheard(hClassPointer, "CgwSettings_OnSetSchedulerState", (int)result);
    }

    internal static void CgwSettings_OnGetSoundCardSpeakerVolume(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetSoundCardSpeakerVolume* pMoreInfoVolume)
    {
        Unheard(hClassPointer, "CgwSettings_OnGetSoundCardSpeakerVolume", (int)result);
    }

    internal static void CgwSettings_OnSetSoundCardSpeakerVolume(int hClassPointer, e_CQ_RESULT result)
    {
        Unheard(hClassPointer, "CgwSettings_OnSetSoundCardSpeakerVolume", (int)result);
    }

    internal static void CgwGetStatus_OnGettingStatus(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoGettingStatus* pMoreInfoGettingStatus)
    {
        CqiGettingStatus.IGettingStatusListener owner = Owner(hClassPointer) as CqiGettingStatus.IGettingStatusListener;
        if (owner != null) owner.OnGettingStatusReply((e_CQ_RESULT)result, pMoreInfoGettingStatus);
        else Unheard(hClassPointer, "CgwGetStatus_OnGettingStatus", (int)result);
    }

    internal static void CgwGetStatus_OnRecordingStatus(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoRecordingStatus* pMoreInfoRecordingStatus)
    {
        CqiGettingStatus.IGettingStatusListener owner = Owner(hClassPointer) as CqiGettingStatus.IGettingStatusListener;
        if (owner != null) owner.OnRecordingStatusEvent((e_CQ_RESULT)result, pMoreInfoRecordingStatus);
        else Unheard(hClassPointer, "CgwGetStatus_OnRecordingStatus", (int)result);
    }

    internal static void CgwGetStatus_OnSchedulerStatus(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoSchedulerStatus* pMoreInfoSchedulerStatus)
    {
        CqiGettingStatus.IGettingStatusListener owner = Owner(hClassPointer) as CqiGettingStatus.IGettingStatusListener;
        if (owner != null) owner.OnSchedulerStatusEvent((e_CQ_RESULT)result, pMoreInfoSchedulerStatus);
        else Unheard(hClassPointer, "CgwGetStatus_OnSchedulerStatus", (int)result);
    }

    internal static void CgwGetStatus_OnThirdPartyStatus(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoThirdPartyStatus* pMoreInfoThirdPartyStatus)
    {
        CqiGettingStatus.IGettingStatusListener owner = Owner(hClassPointer) as CqiGettingStatus.IGettingStatusListener;
        if (owner != null) owner.OnThirdPartyStatusEvent((e_CQ_RESULT)result, pMoreInfoThirdPartyStatus);
        else Unheard(hClassPointer, "CgwGetStatus_OnThirdPartyStatus", (int)result);
    }

    internal static void CgwGetStatus_OnDeviceStatus(int hClassPointer, e_QS_RESULT result, s_QS_DeviceAddress* pDeviceAddress, s_QS_MoreInfoDeviceStatus* pMoreInfoDeviceStatus)
    {
        CqiGettingStatus.IGettingStatusListener owner = Owner(hClassPointer) as CqiGettingStatus.IGettingStatusListener;
        if (owner != null) owner.OnDeviceStatusEvent((e_CQ_RESULT)result, pDeviceAddress, pMoreInfoDeviceStatus);
        else Unheard(hClassPointer, "CgwGetStatus_OnDeviceStatus", (int)result);
    }

    internal static void CgwGetStatus_OnClusterStatus(int hClassPointer, e_QS_RESULT eResult, s_QS_MoreInfoClusterStatus* pMoreInfo)
    {
        CqiGettingStatus.IGettingStatusListener owner = Owner(hClassPointer) as CqiGettingStatus.IGettingStatusListener;
        if (owner != null) owner.OnClusterStatusEvent((e_CQ_RESULT)eResult, pMoreInfo);
        else Unheard(hClassPointer, "CgwGetStatus_OnClusterStatus", (int)eResult);
    }

    internal static void CgwGetStatus_OnClusterCollectionStatus(int hClassPointer, e_QS_RESULT eResult, s_QS_MoreInfoClusterCollectionStatus* pMoreInfo)
    {
        CqiGettingStatus.IGettingStatusListener owner = Owner(hClassPointer) as CqiGettingStatus.IGettingStatusListener;
        if (owner != null) owner.OnClusterCollectionStatusEvent((e_CQ_RESULT)eResult, pMoreInfo);
        else Unheard(hClassPointer, "CgwGetStatus_OnClusterCollectionStatus", (int)eResult);
    }

    internal static void CgwGetStatus_OnSiteStatus(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoSiteStatus* pMoreInfoSiteStatus)
    {
        CqiGettingStatus.IGettingStatusListener owner = Owner(hClassPointer) as CqiGettingStatus.IGettingStatusListener;
        if (owner != null) owner.OnSiteStatusEvent((e_CQ_RESULT)result, pMoreInfoSiteStatus);
        else Unheard(hClassPointer, "CgwGetStatus_OnSiteStatus", (int)result);
    }

    internal static void CgwGetStatus_OnControlStatus(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoControlStatus* pMoreInfoControlStatus)
    {
        CqiGettingStatus.IGettingStatusListener owner = Owner(hClassPointer) as CqiGettingStatus.IGettingStatusListener;
        if (owner != null) owner.OnControlStatusEvent((e_CQ_RESULT)result, pMoreInfoControlStatus);
        else Unheard(hClassPointer, "CgwGetStatus_OnControlStatus", (int)result);
    }

    internal static void CgwGetStatus_OnAlarmStatus(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoAlarmStatus* pMoreInfo)
    {
        CqiGettingStatus.IGettingStatusListener owner = Owner(hClassPointer) as CqiGettingStatus.IGettingStatusListener;
        if (owner != null) owner.OnAlarmStatusEvent((e_CQ_RESULT)result, pMoreInfo);
        else Unheard(hClassPointer, "CgwGetStatus_OnAlarmStatus", (int)result);
    }

    internal static void CgwGetStatus_OnSwitcherStatus(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoSwitcherStatus* pMoreInfoStatus)
    {
        CqiGettingStatus.IGettingStatusListener owner = Owner(hClassPointer) as CqiGettingStatus.IGettingStatusListener;
        if (owner != null) owner.OnRearPanelSwitcherStatusEvent((e_CQ_RESULT)result, pMoreInfoStatus);
        else Unheard(hClassPointer, "CgwGetStatus_OnSwitcherStatus", (int)result);
    }

    internal static void CgwGetStatus_HandleMessage(int hClassPointer, void* hMessagingClass)
    {
        Unheard(hClassPointer, "CgwGetStatus_HandleMessage", 0);
    }

    internal static void CgwCluster_OnGetClusterSettings(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetClusterSettings* pMoreInfo)
    {
        CqxSettings.ISettings owner = Owner(hClassPointer) as CqxSettings.ISettings;
        if (owner != null) owner.OnReplyGetClusterSettings(result, pMoreInfo);
        else Unheard(hClassPointer, "CgwCluster_OnGetClusterSettings", (int)result);
    }

    internal static void CgwCluster_OnSetClusterSettings(int hClassPointer, e_CQ_RESULT result)
    {
        CqxSettings.ISettings owner = Owner(hClassPointer) as CqxSettings.ISettings;
        if (owner != null) owner.OnReplySetClusterSettings(result);
        else Unheard(hClassPointer, "CgwCluster_OnSetClusterSettings", (int)result);
    }

    internal static void CgwCluster_OnCreateClusterCollection(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetClusterCollection* pMoreInfo)
    {
        CqxSettings.ISettings owner = Owner(hClassPointer) as CqxSettings.ISettings;
        if (owner != null) owner.OnReplyGetClusterCollection(result, pMoreInfo);
        else Unheard(hClassPointer, "CgwCluster_OnCreateClusterCollection", (int)result);
    }

    internal static void CgwCluster_OnSetClusterCollection(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoSetClusterCollection* pMoreInfo)
    {
        CqxSettings.ISettings owner = Owner(hClassPointer) as CqxSettings.ISettings;
        if (owner != null) owner.OnReplySetClusterCollection(result, pMoreInfo);
        else Unheard(hClassPointer, "CgwCluster_OnSetClusterCollection", (int)result);
    }

    internal static void CgwCluster_OnGetListOfClustersInCollection(int hClassPointer, e_CQ_RESULT result, s_QS_MoreInfoGetListOfClustersInCollection* pMoreInfo)
    {
        CqxSettings.ISettings owner = Owner(hClassPointer) as CqxSettings.ISettings;
        if (owner != null) owner.OnReplyGetListOfClustersInCollection(result, pMoreInfo);
        else Unheard(hClassPointer, "CgwCluster_OnGetListOfClustersInCollection", (int)result);
    }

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

    internal static void CgwNucleus_OnGetListOfSites(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoGetListOfSites* pMoreInfo)
    {
        CqiNucleus.INucleusListener owner = Owner(hClassPointer) as CqiNucleus.INucleusListener;
        if (owner != null) owner.OnGetListOfSitesReply((e_CQ_RESULT)result, pMoreInfo);
        else Unheard(hClassPointer, "CgwNucleus_OnGetListOfSites", (int)result);
    }

    internal static void CgwNucleus_OnGetListOfConductors(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoGetListOfConductors* pMoreInfo)
    {
        CqiNucleus.INucleusListener owner = Owner(hClassPointer) as CqiNucleus.INucleusListener;
        if (owner != null) owner.OnGetListOfConductorsReply((e_CQ_RESULT)result, pMoreInfo);
        else Unheard(hClassPointer, "CgwNucleus_OnGetListOfConductors", (int)result);
    }

    internal static void CgwNucleus_OnGetListOfAssistants(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoGetListOfAssistants* pMoreInfo)
    {
        CqiNucleus.INucleusListener owner = Owner(hClassPointer) as CqiNucleus.INucleusListener;
        if (owner != null) owner.OnGetListOfAssistantsReply((e_CQ_RESULT)result, pMoreInfo);
        else Unheard(hClassPointer, "CgwNucleus_OnGetListOfAssistants", (int)result);
    }

    internal static void CgwNucleus_OnGetListOfWorkstations(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoGetListOfWorkstations* pMoreInfo)
    {
        CqiNucleus.INucleusListener owner = Owner(hClassPointer) as CqiNucleus.INucleusListener;
        if (owner != null) owner.OnGetListOfWorkstationsReply((e_CQ_RESULT)result, pMoreInfo);
        else Unheard(hClassPointer, "CgwNucleus_OnGetListOfWorkstations", (int)result);
    }

    internal static void CgwNucleus_OnGetListOfTxs(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoGetListOfTxs* pMoreInfo)
    {
        CqiNucleus.INucleusListener owner = Owner(hClassPointer) as CqiNucleus.INucleusListener;
        if (owner != null) owner.OnGetListOfTxsReply((e_CQ_RESULT)result, pMoreInfo);
        else Unheard(hClassPointer, "CgwNucleus_OnGetListOfTxs", (int)result);
    }

    internal static void CgwNucleus_OnGetConductorPortsForTx(int hClassPointer, e_QS_RESULT result, s_QS_MoreInfoGetConductorPortsForTx* pMoreInfo)
    {
        CqiNucleus.INucleusListener owner = Owner(hClassPointer) as CqiNucleus.INucleusListener;
        if (owner != null) owner.OnGetConductorPortsForTxReply((e_CQ_RESULT)result, pMoreInfo);
        else Unheard(hClassPointer, "CgwNucleus_OnGetConductorPortsForTx", (int)result);
    }

    internal static void CgwNucleus_HandleMessage(int hClassPointer, e_QS_RESULT result, void* hMessagingClass)
    {
        Unheard(hClassPointer, "CgwNucleus_HandleMessage", (int)result);
    }

    internal static void CgwNucleus_OnGetRecordingSite(int hClassPointer, e_QS_RESULT eResult, s_QS_MoreInfoGetRecordingSite* pMoreInfo)
    {
        CqiNucleus.INucleusListener owner = Owner(hClassPointer) as CqiNucleus.INucleusListener;
        if (owner != null) owner.OnGetRecordingSiteReply((e_CQ_RESULT)eResult, pMoreInfo);
        else Unheard(hClassPointer, "CgwNucleus_OnGetRecordingSite", (int)eResult);
    }

    internal static void CgwNucleus_OnGetDeviceAdditionalData(int hClassPointer, e_QS_RESULT eResult, s_QSI_MoreInfoGetDeviceAdditionalData* pMoreInfo)
    {
        CqiNucleus.INucleusListener owner = Owner(hClassPointer) as CqiNucleus.INucleusListener;
        if (owner != null) owner.OnGetDeviceAdditionalDataReply((e_CQ_RESULT)eResult, pMoreInfo);
        else Unheard(hClassPointer, "CgwNucleus_OnGetDeviceAdditionalData", (int)eResult);
    }
}
