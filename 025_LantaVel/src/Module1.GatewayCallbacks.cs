/*
 * Static helpers that sit between a native gateway layer and the handler functions of settings,
 * status, cluster and nucleus objects. Request methods reinterpret their wrapper pointer as a
 * CqGateway* and return the gateway's e_QS_RESULT unchanged. Callback methods take a reply, read
 * hClassPointer from the wrapper and pass the result and its more-info block to a handler; some of
 * them run the result through ConvertToCqResult and others pass it on raw. The rest are
 * constructor and finalizer helpers: DeviceMapBox holds a device map handle, RequestSyncer holds a
 * Win32 event that is signaled when a matching request number arrives, and thin helpers cover ATL
 * database wrappers, a VARIANT_BOOL pair and a dialog box's color attributes. Each constructor
 * helper fills the storage it is given and returns the same pointer, and each finalizer releases
 * what its constructor acquired.
 */
using System;
using System.Runtime.InteropServices;

using S = System;

internal partial class Module1
{
    /// <summary>
    /// SetEvent returns nonzero on success. SetLastError = true lets a failed call's error code be
    /// read afterwards through Marshal.GetLastWin32Error. Here it is called only from
    /// RequestSyncer_awakenWaiter.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "SetEvent", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [S.Runtime.CompilerServices.MethodImpl(S.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [S.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetEvent(void* p0);

    /// <summary>
    /// CloseHandle releases a kernel handle. In this code it is called only from
    /// RequestSyncer_finalize, to close the event that the RequestSyncer constructor created.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [S.Runtime.CompilerServices.MethodImpl(S.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [S.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CloseHandle(void* p0);

    /// <summary>
    /// The CreateEventA arguments are, in order, the security attributes, the manual-reset flag,
    /// the initial state and the name. RequestSyncer passes null, 0, 0, null, which creates an
    /// unnamed auto-reset event that starts unsignaled. A failed call returns null.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "CreateEventA", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [S.Runtime.CompilerServices.MethodImpl(S.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [S.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CreateEventA(_SECURITY_ATTRIBUTES* p0, int p1, int p2, sbyte* p3);

    /// <summary>
    /// The CgwSettingsChangedCallBack overloads differ only in their more-info pointer type, so the
    /// compiler picks the handler for each Get reply from the type of that block.
    /// b-&gt;hClassPointer selects the object that receives the reply. ConvertToCqResult translates
    /// the gateway result before the handler sees it. The pMoreInfo pointer is passed along without
    /// being read or copied here.
    /// </summary>
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfThirdPartySites* pMoreInfo)
    {	// unmanaged callback to member function
        CgwSettings_OnGetListOfThirdPartySites(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoSetThirdPartySiteSettings* pMoreInfo)
    {	// unmanaged callback to member function
        CgwSettings_OnSetThirdPartySiteSettings(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetThirdPartySiteSettings* pMoreInfo)
    {	// unmanaged callback to member function
        CgwSettings_OnGetThirdPartySiteSettings(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetThirdPartyFrameFormat* pMoreInfo)
    {	// unmanaged callback to member function
        CgwSettings_OnGetThirdPartyFrameFormat(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    /// <summary>
    /// Set replies carry no more-info block, so each one gets its own method name. Two overloads
    /// with the identical (CgwSettings*, e_QS_RESULT) signature could not coexist in one class.
    /// </summary>
    internal static unsafe void CgwSetThirdPartyFrameFormatCallBack(CgwSettings* b, e_QS_RESULT eResult)
    {	// unmanaged callback to member function
        CgwSettings_OnSetThirdPartyFrameFormat(b->hClassPointer, ConvertToCqResult(eResult));
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetThirdPartySiteAuthorization* pMoreInfo)
    {	// unmanaged callback to member function
        CgwSettings_OnGetThirdPartySiteAuthorization(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    internal static unsafe void CgwSetThirdPartySiteAuthorizationCallBack(CgwSettings* b, e_QS_RESULT eResult)
    {	// unmanaged callback to member function
        CgwSettings_OnSetThirdPartySiteAuthorization(b->hClassPointer, ConvertToCqResult(eResult));
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfNonUPNPSites* pMoreInfo)
    {	// unmanaged callback to member function
        CgwSettings_OnGetListOfNonUPNPSites(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    /// <summary>
    /// This does the same forwarding as the other settings overloads; only the result parameter's
    /// name differs.
    /// </summary>
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT Result, s_QS_MoreInfoGetListOfAssistants* pMoreInfo)
    {	// unmanaged callback to member function
        CgwSettings_OnGetListOfAssistants(b->hClassPointer, ConvertToCqResult(Result), pMoreInfo);
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfURLs* pMoreInfo)
    {	// unmanaged callback to member function
        CgwSettings_OnGetListOfURLs(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    internal static unsafe void CgwSetListOfURLsCallBack(CgwSettings* b, e_QS_RESULT eResult)
    {	// unmanaged callback to member function
        CgwSettings_OnSetListOfURLs(b->hClassPointer, ConvertToCqResult(eResult));
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetArchiveSettings* pMoreInfo)
    {	// unmanaged callback to member function
        CgwSettings_OnGetArchiveSettings(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    internal static unsafe void CgwSetArchiveSettingsCallBack(CgwSettings* b, e_QS_RESULT eResult)
    {	// unmanaged callback to member function
        CgwSettings_OnSetArchiveSettings(b->hClassPointer, ConvertToCqResult(eResult));
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfNetworkAdapters* pMoreInfo)
    {	// unmanaged callback to member function
        CgwSettings_OnGetListOfNetworkAdapters(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    internal static unsafe void CgwSetNetworkAdapterCallBack(CgwSettings* b, e_QS_RESULT eResult)
    {	// unmanaged callback to member function
        CgwSettings_OnSetNetworkAdapter(b->hClassPointer, ConvertToCqResult(eResult));
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfSites* pMoreInfo)
    {	// unmanaged callback to member function
        CgwSettings_OnGetListOfSites(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetCentralNotificationSettings* pMoreInfo)
    {	// unmanaged callback to member function
        CgwSettings_OnGetCentralNotificationSettings(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    internal static unsafe void CgwSetCentralNotificationSettingsCallBack(CgwSettings* b, e_QS_RESULT eResult)
    {	// unmanaged callback to member function
        CgwSettings_OnSetCentralNotificationSettings(b->hClassPointer, ConvertToCqResult(eResult));
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetRVSSettings* pMoreInfo)
    {	// unmanaged callback to member function
        CgwSettings_OnGetRVSSettings(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    internal static unsafe void CgwSetRVSSettingsCallBack(CgwSettings* b, e_QS_RESULT eResult)
    {	// unmanaged callback to member function
        CgwSettings_OnSetRVSSettings(b->hClassPointer, ConvertToCqResult(eResult));
    }
    /// <summary>
    /// The FPS settings block goes to its handler with the converted result, like the other Get
    /// replies.
    /// </summary>
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetFPSSettings* pMoreInfoGetFPSSettings)
    {	// unmanaged callback to member function
        CgwSettings_OnGetFPSSettings(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfoGetFPSSettings);
    }
    internal static unsafe void CgwSetFPSSettingsCallBack(CgwSettings* b, e_QS_RESULT eResult)
    {	// unmanaged callback to member function
        CgwSettings_OnSetFPSSettings(b->hClassPointer, ConvertToCqResult(eResult));
    }
    /// <summary>
    /// The parameter name does not match the block type; the switcher settings block is forwarded
    /// as is to CgwSettings_OnGetSwitcherSettings.
    /// </summary>
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetSwitcherSettings* pMoreInfoGetRearPanelSettings)
    {	// unmanaged callback to member function
        CgwSettings_OnGetSwitcherSettings(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfoGetRearPanelSettings);
    }
    internal static unsafe void CgwSetSwitcherSettingsCallBack(CgwSettings* b, e_QS_RESULT eResult)
    {	// unmanaged callback to member function
        CgwSettings_OnSetSwitcherSettings(b->hClassPointer, ConvertToCqResult(eResult));
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfMacros* pMoreInfoListOfMacro)
    {	// unmanaged callback to member function
        CgwSettings_OnGetListOfMacros(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfoListOfMacro);
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetMacro* pMoreInfoMacro)
    {	// unmanaged callback to member function
        CgwSettings_OnGetMacro(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfoMacro);
    }
    internal static unsafe void CgwSetMacroCallBack(CgwSettings* b, e_QS_RESULT eResult)
    {	// unmanaged callback to member function
        CgwSettings_OnSetMacro(b->hClassPointer, ConvertToCqResult(eResult));
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetCurrentUserDetails* pMoreInfo)
    {	// unmanaged callback to member function
        CgwSettings_OnGetCurrentUserDetails(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfSchedules* pMoreInfoListOfSchedules)
    {	// unmanaged callback to member function
        CgwSettings_OnGetListOfSchedules(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfoListOfSchedules);
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetSchedule* pMoreInfoSchedule)
    {	// unmanaged callback to member function
        CgwSettings_OnGetSchedule(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfoSchedule);
    }
    internal static unsafe void CgwSetScheduleCallBack(CgwSettings* b, e_QS_RESULT eResult)
    {	// unmanaged callback to member function
        CgwSettings_OnSetSchedule(b->hClassPointer, ConvertToCqResult(eResult));
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetSchedulerState* pMoreInfoSchedulerState)
    {	// unmanaged callback to member function
        CgwSettings_OnGetSchedulerState(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfoSchedulerState);
    }
    internal static unsafe void CgwSetSchedulerStateCallBack(CgwSettings* b, e_QS_RESULT eResult)
    {	// unmanaged callback to member function
        CgwSettings_OnSetSchedulerState(b->hClassPointer, ConvertToCqResult(eResult));
    }
    internal static unsafe void CgwSettingsChangedCallBack(CgwSettings* b, e_QS_RESULT eResult, s_QS_MoreInfoGetSoundCardSpeakerVolume* pMoreInfoVolume)
    {	// unmanaged callback to member function
        CgwSettings_OnGetSoundCardSpeakerVolume(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfoVolume);
    }
    internal static unsafe void CgwSetSoundCardSpeakerVolumeCallBack(CgwSettings* b, e_QS_RESULT eResult)
    {	// unmanaged callback to member function
        CgwSettings_OnSetSoundCardSpeakerVolume(b->hClassPointer, ConvertToCqResult(eResult));
    }
    /// <summary>
    /// The pointer cast converts nothing. The native gateway function reads the CgwGettingStatus
    /// storage as a CqGateway. The returned e_QS_RESULT only reports whether the request was
    /// accepted. Status data for this wrapper type comes through the CgwGetStatusCallBack overloads
    /// below.
    /// </summary>
    internal static unsafe e_QS_RESULT CgwGetStatus(CgwGettingStatus* b, s_QS_LinkToConductor* hLinkToConductor, uint nFlags)
    {
        e_QS_RESULT result = CqGatewayGetStatus((CqGateway*)b, hLinkToConductor, nFlags);
        return result;
    }
    /// <summary>
    /// Unlike the settings callbacks, none of the status overloads calls ConvertToCqResult. Status
    /// handlers therefore receive the gateway's e_QS_RESULT unchanged.
    /// </summary>
    internal static unsafe void CgwGetStatusCallBack(CgwGettingStatus* b, e_QS_RESULT result, s_QS_MoreInfoGettingStatus* pMoreInfoGettingStatus)
    {	// unmanaged callback to member function
        CgwGetStatus_OnGettingStatus(b->hClassPointer, result, pMoreInfoGettingStatus);
    }
    internal static unsafe void CgwGetStatusCallBack(CgwGettingStatus* b, e_QS_RESULT result, s_QS_MoreInfoRecordingStatus* pMoreInfoRecordingStatus)
    {	// unmanaged callback to member function
        CgwGetStatus_OnRecordingStatus(b->hClassPointer, result, pMoreInfoRecordingStatus);
    }
    internal static unsafe void CgwGetStatusCallBack(CgwGettingStatus* b, e_QS_RESULT result, s_QS_MoreInfoSchedulerStatus* pMoreInfoSchedulerStatus)
    {	// unmanaged callback to member function
        CgwGetStatus_OnSchedulerStatus(b->hClassPointer, result, pMoreInfoSchedulerStatus);
    }
    internal static unsafe void CgwGetStatusCallBack(CgwGettingStatus* b, e_QS_RESULT result, s_QS_MoreInfoThirdPartyStatus* pMoreInfoThirdPartyStatus)
    {	// unmanaged callback to member function
        CgwGetStatus_OnThirdPartyStatus(b->hClassPointer, result, pMoreInfoThirdPartyStatus);
    }
    /// <summary>
    /// This is the only status overload with two data pointers. The device address identifies the
    /// device that pDeviceAddress's status block in pMoreInfoDeviceStatus describes, and both are
    /// forwarded together.
    /// </summary>
    internal static unsafe void CgwGetStatusCallBack(CgwGettingStatus* b, e_QS_RESULT result, s_QS_DeviceAddress* pDeviceAddress, s_QS_MoreInfoDeviceStatus* pMoreInfoDeviceStatus)
    {	// unmanaged callback to member function
        CgwGetStatus_OnDeviceStatus(b->hClassPointer, result, pDeviceAddress, pMoreInfoDeviceStatus);
    }
    /// <summary>
    /// Cluster and cluster-collection status use the same raw-result forwarding as the other status
    /// overloads.
    /// </summary>
    internal static unsafe void CgwGetStatusCallBack(CgwGettingStatus* b, e_QS_RESULT eResult, s_QS_MoreInfoClusterStatus* pMoreInfo)
    {	// unmanaged callback to member function
        CgwGetStatus_OnClusterStatus(b->hClassPointer, eResult, pMoreInfo);
    }
    internal static unsafe void CgwGetStatusCallBack(CgwGettingStatus* b, e_QS_RESULT eResult, s_QS_MoreInfoClusterCollectionStatus* pMoreInfo)
    {	// unmanaged callback to member function
        CgwGetStatus_OnClusterCollectionStatus(b->hClassPointer, eResult, pMoreInfo);
    }
    internal static unsafe void CgwGetStatusCallBack(CgwGettingStatus* b, e_QS_RESULT result, s_QS_MoreInfoSiteStatus* pMoreInfoSiteStatus)
    {	// unmanaged callback to member function
        CgwGetStatus_OnSiteStatus(b->hClassPointer, result, pMoreInfoSiteStatus);
    }
    internal static unsafe void CgwGetStatusCallBack(CgwGettingStatus* b, e_QS_RESULT result, s_QS_MoreInfoControlStatus* pMoreInfoControlStatus)
    {	// unmanaged callback to member function
        CgwGetStatus_OnControlStatus(b->hClassPointer, result, pMoreInfoControlStatus);
    }
    internal static unsafe void CgwGetStatusCallBack(CgwGettingStatus* b, e_QS_RESULT result, s_QS_MoreInfoAlarmStatus* pMoreInfo)
    {	// unmanaged callback to member function
        CgwGetStatus_OnAlarmStatus(b->hClassPointer, result, pMoreInfo);
    }
    internal static unsafe void CgwGetStatusCallBack(CgwGettingStatus* b, e_QS_RESULT result, s_QS_MoreInfoSwitcherStatus* pMoreInfoStatus)
    {	// unmanaged callback to member function
        CgwGetStatus_OnSwitcherStatus(b->hClassPointer, result, pMoreInfoStatus);
    }
    /// <summary>
    /// Messages are routed by msg-&gt;hMessagingClass alone. The message's eCallBack field is not
    /// passed on here, whereas CgwNucleus_OnMessage does pass it.
    /// </summary>
    internal static unsafe void CgwGetStatus_OnMessage(CgwGettingStatus* b, s_QS_MSG* msg)
    {	// unmanaged callback to member function
        CgwGetStatus_HandleMessage(b->hClassPointer, msg->hMessagingClass);
    }
    /// <summary>
    /// The cluster request wrappers follow the same pattern as CgwGetStatus: reinterpret the
    /// CgwCluster pointer as CqGateway*, call the native function with the remaining arguments
    /// unchanged, and return its result.
    /// </summary>
    internal static unsafe e_QS_RESULT CgwAddClusterToCollection(CgwCluster* b, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterID* pMapID, e_QS_ClusterType eClusterType)
    {
        e_QS_RESULT result = CqGatewayAddClusterToCollection((CqGateway*)b, hLinkToConductor, pMapID, eClusterType);
        return result;
    }
    internal static unsafe e_QS_RESULT CgwAddClusterBitmapToCollection(CgwCluster* b, s_QS_LinkToConductor* hLinkToConductor, e_QS_ClusterType eClusterType, s_QS_ClusterID* pClusterID, e_QS_MapBitmapType eBitmapType)
    {
        e_QS_RESULT result = CqGatewayAddClusterBitmapToCollection((CqGateway*)b, hLinkToConductor, eClusterType, pClusterID, eBitmapType);
        return result;
    }
    /// <summary>
    /// This overload takes a null-terminated path of sbyte characters in place of a cluster type,
    /// ID and bitmap type. The path pointer is passed through without being checked.
    /// </summary>
    internal static unsafe e_QS_RESULT CgwAddClusterBitmapToCollection(CgwCluster* b, s_QS_LinkToConductor* hLinkToConductor, sbyte* pszBitmapFullPath)
    {
        e_QS_RESULT result = CqGatewayAddClusterBitmapToCollection((CqGateway*)b, hLinkToConductor, pszBitmapFullPath);
        return result;
    }
    /// <summary>
    /// MarshalAs U1 marshals the bool as a single byte, so bReadOnly crosses into native code as
    /// one byte.
    /// </summary>
    internal static unsafe e_QS_RESULT CgwCreateCluster(CgwCluster* b, s_QS_LinkToConductor* hLinkToConductor, e_QS_ClusterType eMapType, [MarshalAs(UnmanagedType.U1)] bool bReadOnly)
    {
        e_QS_RESULT result = CqGatewayCreateCluster((CqGateway*)b, hLinkToConductor, eMapType, bReadOnly);
        return result;
    }
    /// <summary>
    /// CgwSetClusterCallBack is overloaded by arity. This three-argument form reports the settings
    /// read by a get. The two-argument form further down reports the outcome of
    /// CgwSetClusterSettings.
    /// </summary>
    internal static unsafe void CgwSetClusterCallBack(CgwCluster* b, e_QS_RESULT eResult, s_QS_MoreInfoGetClusterSettings* pMoreInfo)
    {	// unmanaged callback to member function
        CgwCluster_OnGetClusterSettings(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    /// <summary>
    /// eRequest tells the gateway what kind of set to perform. The settings struct is passed by
    /// pointer, so the caller must keep it alive for the call.
    /// </summary>
    internal static unsafe e_QS_RESULT CgwSetClusterSettings(CgwCluster* b, s_QS_LinkToConductor* hLinkToConductor, e_QS_ClusterType eMapType, s_QS_ClusterSettings* pSettings, e_QS_SetRequest eRequest)
    {
        e_QS_RESULT result = CqGatewaySetClusterSettings((CqGateway*)b, hLinkToConductor, eMapType, pSettings, eRequest);
        return result;
    }
    internal static unsafe void CgwSetClusterCallBack(CgwCluster* b, e_QS_RESULT eResult)
    {	// unmanaged callback to member function
        CgwCluster_OnSetClusterSettings(b->hClassPointer, ConvertToCqResult(eResult));
    }
    /// <summary>
    /// Collection replies come back through CgwCreateClusterCollectionCallBack with a more-info
    /// block describing the collection.
    /// </summary>
    internal static unsafe e_QS_RESULT CgwCreateClusterCollection(CgwCluster* b, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterCollectionID* pCollectionID, [MarshalAs(UnmanagedType.U1)] bool bReadOnly)
    {
        e_QS_RESULT result = CqGatewayCreateClusterCollection((CqGateway*)b, hLinkToConductor, pCollectionID, bReadOnly);
        return result;
    }
    internal static unsafe void CgwCreateClusterCollectionCallBack(CgwCluster* b, e_QS_RESULT eResult, s_QS_MoreInfoGetClusterCollection* pMoreInfo)
    {	// unmanaged callback to member function
        CgwCluster_OnCreateClusterCollection(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    internal static unsafe e_QS_RESULT CgwSetClusterCollection(CgwCluster* b, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterCollection* pCollection, e_QS_SetRequest eRequest)
    {
        e_QS_RESULT result = CqGatewaySetClusterCollection((CqGateway*)b, hLinkToConductor, pCollection, eRequest);
        return result;
    }
    /// <summary>
    /// The collection-set reply carries its own more-info block, unlike the cluster-settings set
    /// reply, which has only a result.
    /// </summary>
    internal static unsafe void CgwSetClusterCollectionCallBack(CgwCluster* b, e_QS_RESULT eResult, s_QS_MoreInfoSetClusterCollection* pMoreInfo)
    {	// unmanaged callback to member function
        CgwCluster_OnSetClusterCollection(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }

    /// <summary>
    /// This four-argument overload calls the native four-argument form. The overload below adds
    /// bIgnoreAuthorization, and the gateway receives that flag only when the caller uses the
    /// five-argument form.
    /// </summary>
    internal static unsafe e_QS_RESULT CgwGetListOfClustersInCollection(CgwCluster* b, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterCollectionID* pMapCollectionID, [MarshalAs(UnmanagedType.U1)] bool bRootsOnly)
    {
        e_QS_RESULT result = CqGatewayGetListOfClustersInCollection((CqGateway*)b, hLinkToConductor, pMapCollectionID, bRootsOnly);
        return result;
    }

    internal static unsafe e_QS_RESULT CgwGetListOfClustersInCollection(CgwCluster* b, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterCollectionID* pMapCollectionID, [MarshalAs(UnmanagedType.U1)] bool bRootsOnly, [MarshalAs(UnmanagedType.U1)] bool bIgnoreAuthorization)
    {
        e_QS_RESULT result = CqGatewayGetListOfClustersInCollection((CqGateway*)b, hLinkToConductor, pMapCollectionID, bRootsOnly, bIgnoreAuthorization);
        return result;
    }


    /// <summary>
    /// The list reply is delivered with a converted result and the list block to
    /// CgwCluster_OnGetListOfClustersInCollection.
    /// </summary>
    internal static unsafe void CgwGetListOfClustersInCollectionCallBack(CgwCluster* b, e_QS_RESULT eResult, s_QS_MoreInfoGetListOfClustersInCollection* pMoreInfo)
    {	// unmanaged callback to member function
        CgwCluster_OnGetListOfClustersInCollection(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    /// <summary>
    /// This pair mirrors the list overloads. The five-argument form forwards bIgnoreAuthorization,
    /// and this form calls the native overload without it.
    /// </summary>
    internal static unsafe e_QS_RESULT CgwGetClusterInCollection(CgwCluster* b, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterCollectionID* pMapCollectionID, s_QS_ClusterID* pMapID)
    {
        e_QS_RESULT result = CqGatewayGetClusterInCollection((CqGateway*)b, hLinkToConductor, pMapCollectionID, pMapID);
        return result;
    }

    internal static unsafe e_QS_RESULT CgwGetClusterInCollection(CgwCluster* b, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterCollectionID* pMapCollectionID, s_QS_ClusterID* pMapID, [MarshalAs(UnmanagedType.U1)] bool bIgnoreAuthorization)
    {
        e_QS_RESULT result = CqGatewayGetClusterInCollection((CqGateway*)b, hLinkToConductor, pMapCollectionID, pMapID, bIgnoreAuthorization);
        return result;
    }

    internal static unsafe void CgwGetClusterInCollectionCallBack(CgwCluster* b, e_QS_RESULT eResult, s_QS_MoreInfoGetClusterInCollection* pMoreInfo)
    {	// unmanaged callback to member function
        CgwCluster_OnGetClusterInCollection(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    /// <summary>
    /// apClusterItems is a pointer to an array of item pointers. It and the bitmap path are handed
    /// to the gateway unchanged, together with eRequest.
    /// </summary>
    internal static unsafe e_QS_RESULT CgwSetClusterInCollection(CgwCluster* b, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterCollectionID* pMapCollectionID, s_QS_Cluster* pCluster, s_QS_ClusterItem** apClusterItems, sbyte* pszBitmapFullPath, e_QS_SetRequest eRequest)
    {
        e_QS_RESULT result = CqGatewaySetClusterInCollection((CqGateway*)b, hLinkToConductor, pMapCollectionID, pCluster, apClusterItems, pszBitmapFullPath, eRequest);
        return result;
    }
    internal static unsafe void CgwSetClusterInCollectionCallBack(CgwCluster* b, e_QS_RESULT eResult, s_QS_MoreInfoSetClusterInCollection* pMoreInfo)
    {	// unmanaged callback to member function
        CgwCluster_OnSetClusterInCollection(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    /// <summary>
    /// Bitmap replies arrive through CgwGetClusterBitmapInCollectionCallBack, separate from the
    /// plain cluster reply.
    /// </summary>
    internal static unsafe e_QS_RESULT CgwGetClusterBitmapInCollection(CgwCluster* b, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterCollectionID* pMapCollectionID, s_QS_ClusterID* pMapID, e_QS_MapBitmapType eBitmapType)
    {
        e_QS_RESULT result = CqGatewayGetClusterBitmapInCollection((CqGateway*)b, hLinkToConductor, pMapCollectionID, pMapID, eBitmapType);
        return result;
    }
    internal static unsafe void CgwGetClusterBitmapInCollectionCallBack(CgwCluster* b, e_QS_RESULT eResult, s_QS_MoreInfoMapGetBitmapInCollection* pMoreInfo)
    {	// unmanaged callback to member function
        CgwCluster_OnGetClusterBitmapInCollection(b->hClassPointer, ConvertToCqResult(eResult), pMoreInfo);
    }
    /// <summary>
    /// The link handle parameter has a different name here, but it is passed the same way as
    /// hLinkToConductor in the other cluster requests.
    /// </summary>
    internal static unsafe e_QS_RESULT CgwGetCluster(CgwCluster* b, s_QS_LinkToConductor* hLinkToConductorHandle, e_QS_ClusterType eMapType, [MarshalAs(UnmanagedType.U1)] bool bRootOnly)
    {
        e_QS_RESULT result = CqGatewayGetCluster((CqGateway*)b, hLinkToConductorHandle, eMapType, bRootOnly);
        return result;
    }
    /// <summary>
    /// Of the four CgwGetClusterCallBack overloads, this one, the bitmap one and the result-only
    /// one pass result raw. Only the list-of-clusters overload below applies ConvertToCqResult.
    /// </summary>
    internal static unsafe void CgwGetClusterCallBack(CgwCluster* b, e_QS_RESULT result, s_QS_MoreInfoGetCluster* pMoreInfo)
    {	// unmanaged callback to member function
        CgwCluster_OnGetCluster(b->hClassPointer, result, pMoreInfo);
    }
    internal static unsafe void CgwGetClusterCallBack(CgwCluster* b, e_QS_RESULT result, s_QS_MoreInfoMapGetBitmap* pMoreInfo)
    {	// unmanaged callback to member function
        CgwCluster_OnGetClusterBitmap(b->hClassPointer, result, pMoreInfo);
    }
    /// <summary>
    /// The result-only overload carries no data block, so the handler learns only the outcome.
    /// </summary>
    internal static unsafe void CgwGetClusterCallBack(CgwCluster* b, e_QS_RESULT result)
    {	// unmanaged callback to member function
        CgwCluster_OnClusterResult(b->hClassPointer, result);
    }
    internal static unsafe void CgwGetClusterCallBack(CgwCluster* b, e_QS_RESULT result, s_QS_MoreInfoGetListOfClusters* pMoreInfo)
    {	// unmanaged callback to member function
        CgwCluster_OnGetListOfClusters(b->hClassPointer, ConvertToCqResult(result), pMoreInfo);
    }
    /// <summary>
    /// nDeviceTypeBits is a bit mask of device types, passed to the gateway unchanged. Its bit
    /// layout is defined by the native side.
    /// </summary>
    internal static unsafe e_QS_RESULT CgwNucleusGetListOfConductors(CgwNucleus* b, uint nDeviceTypeBits)
    {
        e_QS_RESULT result = CqGatewayGetListOfConductors((CqGateway*)b, nDeviceTypeBits);
        return result;
    }
    /// <summary>
    /// The parameterless nucleus list requests differ only in which native list function they call.
    /// Each reply comes back through its matching CgwNucleus...CallBack.
    /// </summary>
    internal static unsafe e_QS_RESULT CgwNucleusGetListOfTxs(CgwNucleus* b)
    {
        e_QS_RESULT result = CqGatewayGetListOfTxs((CqGateway*)b);
        return result;
    }
    internal static unsafe e_QS_RESULT CgwNucleusGetListOfSites(CgwNucleus* b)
    {
        e_QS_RESULT result = CqGatewayGetListOfSites((CqGateway*)b);
        return result;
    }
    internal static unsafe e_QS_RESULT CgwNucleusGetListOfAssistants(CgwNucleus* b)
    {
        e_QS_RESULT result = CqGatewayGetListOfAssistants((CqGateway*)b);
        return result;
    }
    internal static unsafe e_QS_RESULT CgwNucleusGetListOfWorkstations(CgwNucleus* b)
    {
        e_QS_RESULT result = CqGatewayGetListOfWorkstations((CqGateway*)b);
        return result;
    }
    /// <summary>
    /// eTxType and pTxID identify the transmitter. ipTx is a raw byte pointer that is passed
    /// through without a length.
    /// </summary>
    internal static unsafe e_QS_RESULT CgwNucleusGetConductorPortsForTx(CgwNucleus* b, e_QS_SiteType eTxType, s_QS_SiteID* pTxID, byte* ipTx)
    {
        e_QS_RESULT result = CqGatewayGetConductorPortsForTx((CqGateway*)b, eTxType, pTxID, ipTx);
        return result;
    }
    internal static unsafe e_QS_RESULT CgwNucleusGetListOfRecordings(CgwNucleus* b)
    {
        e_QS_RESULT result = CqGatewayGetListOfRecordings((CqGateway*)b);
        return result;
    }
    /// <summary>
    /// The recording range request passes the device address, a start-time pointer, a duration in
    /// seconds, a retrieval mode and a user ID straight to the gateway.
    /// </summary>
    internal static unsafe e_QS_RESULT CgwNucleusGetRecordingRange(CgwNucleus* b, s_QS_DeviceAddress* pDevAddr, s_QS_Time *RecordingTime, uint nRecordingDurationSeconds, e_QS_GetRecordingMode eGetRecordingMode, s_QS_UserID *pUserID)
    {
        e_QS_RESULT result = CqGatewayGetRecordingRange((CqGateway*)b, pDevAddr, RecordingTime, nRecordingDurationSeconds, eGetRecordingMode, pUserID);
        return result;
    }
    internal static unsafe e_QS_RESULT CgwNucleusGetRecordingSite(CgwNucleus* b, s_QS_DeviceAddress* pDevAddr)
    {
        e_QS_RESULT result = CqGatewayGetRecordingSite((CqGateway*)b, pDevAddr);
        return result;
    }

    /// <summary>
    /// All nucleus callbacks forward the gateway result unconverted, like the status callbacks.
    /// </summary>
    internal static unsafe void CgwNucleusGetListOfSitesCallBack(CgwNucleus* b, e_QS_RESULT result, s_QS_MoreInfoGetListOfSites* pMoreInfo)
    {	// unmanaged callback to member function
        CgwNucleus_OnGetListOfSites(b->hClassPointer, result, pMoreInfo);
    }
    internal static unsafe void CgwNucleusGetListOfConductorsCallBack(CgwNucleus* b, e_QS_RESULT result, s_QS_MoreInfoGetListOfConductors* pMoreInfo)
    {	// unmanaged callback to member function
        CgwNucleus_OnGetListOfConductors(b->hClassPointer, result, pMoreInfo);
    }
    internal static unsafe void CgwNucleusGetListOfAssistantsCallBack(CgwNucleus* b, e_QS_RESULT result, s_QS_MoreInfoGetListOfAssistants* pMoreInfo)
    {	// unmanaged callback to member function
        CgwNucleus_OnGetListOfAssistants(b->hClassPointer, result, pMoreInfo);
    }
    internal static unsafe void CgwNucleusGetListOfWorkstationsCallBack(CgwNucleus* b, e_QS_RESULT result, s_QS_MoreInfoGetListOfWorkstations* pMoreInfo)
    {	// unmanaged callback to member function
        CgwNucleus_OnGetListOfWorkstations(b->hClassPointer, result, pMoreInfo);
    }
    internal static unsafe void CgwNucleusGetListOfTxsCallBack(CgwNucleus* b, e_QS_RESULT result, s_QS_MoreInfoGetListOfTxs* pMoreInfo)
    {	// unmanaged callback to member function
        CgwNucleus_OnGetListOfTxs(b->hClassPointer, result, pMoreInfo);
    }
    internal static unsafe void CgwNucleusGetConductorPortsForTxCallBack(CgwNucleus* b, e_QS_RESULT result, s_QS_MoreInfoGetConductorPortsForTx* pMoreInfo)
    {	// unmanaged callback to member function
        CgwNucleus_OnGetConductorPortsForTx(b->hClassPointer, result, pMoreInfo);
    }
    /// <summary>
    /// The message's eCallBack field is cast to e_QS_RESULT. An enum cast keeps the numeric value,
    /// so the handler sees eCallBack's number as a result code. hMessagingClass goes with it.
    /// </summary>
    internal static unsafe void CgwNucleus_OnMessage(CgwNucleus* b, s_QS_MSG* pMsg)
    {	// unmanaged callback to member function
        CgwNucleus_HandleMessage(b->hClassPointer, (e_QS_RESULT)pMsg->eCallBack, pMsg->hMessagingClass);
    }
    /// <summary>
    /// The recording-site and device-data replies also skip ConvertToCqResult.
    /// </summary>
    internal static unsafe void CgwGetRecordingSiteCallBack(CgwNucleus* b, e_QS_RESULT eResult, s_QS_MoreInfoGetRecordingSite* pMoreInfo)
    {	// unmanaged callback to member function
        CgwNucleus_OnGetRecordingSite(b->hClassPointer, eResult, pMoreInfo);
    }
    internal static unsafe void CgwGetDeviceAdditionalDataCallBack(CgwNucleus* b, e_QS_RESULT eResult, s_QSI_MoreInfoGetDeviceAdditionalData* pMoreInfo)
    {	// unmanaged callback to member function
        CgwNucleus_OnGetDeviceAdditionalData(b->hClassPointer, eResult, pMoreInfo);
    }
    internal static void SetLogging([MarshalAs(UnmanagedType.U1)] bool bLogging)
    {
    }

    // q_m_DeviceMap<s_QS_Device>* DeviceMapBox[1] methods

    internal static unsafe DeviceMapBox* DeviceMapBox(DeviceMapBox* b)
    {
        // 0 means the box holds no map. DeviceMapBox_finalize checks for 0, so a
        // default-constructed box frees nothing.
        b->Unmanaged = 0;
        return b;
    }
    internal static unsafe DeviceMapBox* DeviceMapBox(DeviceMapBox* b, s_QS_DeviceMap* pDeviceMap)
    {
        // The box stores whatever handle CopyDeviceMap returns for pDeviceMap.
        // DeviceMapBox_finalize later passes that same handle to FreeDeviceMap.
        b->Unmanaged = CopyDeviceMap(pDeviceMap);
        return b;
    }
    internal static unsafe DeviceMapBox* DeviceMapBox(DeviceMapBox* b, DeviceMapBox* dmb)
    {
        // This transfers the handle: b takes dmb's handle and dmb is zeroed. If dmb holds handle
        // H, afterwards b holds H and dmb holds 0, so only b's finalizer frees H. Without the
        // zeroing, both finalizers would free the same handle.
        b->Unmanaged = dmb->Unmanaged;
        dmb->Unmanaged = 0;
        return b;
    }
    internal static unsafe void DeviceMapBox_finalize(DeviceMapBox* b)
    {
        // The non-zero check skips default-constructed and moved-from boxes, whose handle is 0.
        if (0 != b->Unmanaged)
        {
            FreeDeviceMap(b->Unmanaged);
        }
    }

    // end q_m_DeviceMap<s_QS_Device>* DeviceMapBox[1] methods






    // RequestSyncer methods

    internal static unsafe RequestSyncer* RequestSyncer(RequestSyncer* b)
    {
        // A _next_request of 0 means no request is being waited for. RequestSyncer_awakenWaiter
        // returns early while it is 0.
        b->_next_request = 0;
        // _hEvent is set to null first, so it stays null if CreateEventA fails.
        // RequestSyncer_finalize relies on that null to skip CloseHandle.
        b->_hEvent = null;
        // The event is auto-reset and starts unsignaled. Each SetEvent releases one waiting
        // thread, and then the event returns to unsignaled by itself.
        b->_hEvent = CreateEventA(null, 0, 0, null);
        return b;
    }
    internal static unsafe void RequestSyncer_finalize(RequestSyncer* b)
    {
        // A null handle means the event was never created, so there is nothing to close.
        if (null != b->_hEvent)
        {
            CloseHandle(b->_hEvent);
        }
    }
    internal static unsafe void RequestSyncer_awakenWaiter(RequestSyncer* b, uint requestNumber)
    {
        // A signal is sent only when a request is expected and the number matches. With
        // _next_request 7, requestNumber 7 signals and 6 returns. With _next_request 0, every
        // number returns. requestNumber is cast to int before the comparison, so 0x80000000
        // compares as int.MinValue.
        if (0 == b->_next_request || (int)(requestNumber) != b->_next_request)
        {
            return;
        }
        SetEvent(b->_hEvent);
    }

    // end RequestSyncer methods




    // ATL::CDBPropSet methods
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CDBPropSet* CDBPropSetCopyLater(ATL.CDBPropSet* b, ATL.CDBPropSet* propset)
    {
        // Copy-constructor-style helper: CDBPropSet_Copy fills b from propset, and b is returned
        // so the result can be used in place of a newly constructed object.
        CDBPropSet_Copy(b, propset);
        return b;
    }


    // ATL::CDBPropIDSet methods
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CDBPropIDSet* CDBPropIDSetCopyLater(ATL.CDBPropIDSet* b, ATL.CDBPropIDSet* propidset)
    {
        // This works the same way for property ID sets, through CDBPropIDSet_Copy.
        CDBPropIDSet_Copy(b, propidset);
        return b;
    }



    // ATL::CSession methods
    internal static unsafe void CSessionClose(ATL.CSession* b)
    {
        // Closing a session only clears its interface pointer. The CSession storage is
        // reinterpreted as an InterfacePointer for that call.
        CDBSessionClearInterface((ATL.InterfacePointer*)b);
    }

    // ATL::CDBCreateCommandClear methods
    internal static unsafe void CDBCreateCommandClearClose(ATL.SessionPointer* b)
    {
        // The same clear-interface step is applied to the command-creation pointer, reinterpreting
        // the SessionPointer as an InterfacePointer.
        CDBCreateCommandClearInterface((ATL.InterfacePointer*)b);
    }

    // ATL::CDataConnection methods
    internal static unsafe ATL.CDataConnection* CDataConnectionCopyLater(ATL.CDataConnection* b, ATL.CDataConnection* ds)
    {
        // Within a CDataConnection, the data-source part begins 4 bytes in and the SessionPointer
        // part at offset 0. The offset is counted on byte* pointers, so 4 means 4 bytes and is
        // applied equally to b and ds. The data source is copied first, then the session part.
        CCommonDataSourceCopyLater((ATL.CommonDataSource*)((byte*)b + 4), (ATL.CommonDataSource*)((byte*)ds + 4));
        CDBCreateCommandCopyLater((ATL.SessionPointer*)b, (ATL.SessionPointer*)ds);
        ATL.CDataConnection* model_return = (b);
        return model_return;
    }

    // ATL::CSession methods
    internal static unsafe ATL.CSession* CSessionDefault(ATL.CSession* b)
    {
        // Default-constructs the session by initializing its SessionPointer part in place.
        CDBSessionDefault((ATL.SessionPointer*)b);
        return b;
    }

    // ATL::CDataSource methods
    internal static unsafe ATL.CDataSource* CDataSourceDefault(ATL.CDataSource* b)
    {
        // The data source default-constructs its CommonDataSource part, which begins at offset 0.
        CCommonDataSourceDefault((ATL.CommonDataSource*)b);
        return b;
    }
    internal static unsafe void CDataSourceClose(ATL.CDataSource* b)
    {
        // Closing runs as a chain: CDataSource to CommonDataSource to DbInitializeSet. Each step
        // reinterprets the same pointer.
        CCommonDataSourceClose((ATL.CommonDataSource*)b);
    }
    internal static unsafe void CCommonDataSourceClose(ATL.CommonDataSource* b)
    {
        CCommonDbInitializeSetClose((ATL.DbInitializeSet*)b);
    }

    // VARIANT_BOOL pair methods
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe CVariantBoolPair* CVariantBoolPairCopyLaterPair(CVariantBoolPair* b, CVariantBoolPair* rhs)
    {
        // _p is taken through CVariantBoolPair_PointerMethod(rhs). When rhs->_false is nonzero,
        // that call also sets rhs->_p to null, so afterwards b holds the pointer and rhs does not.
        // When _false is 0, both keep it.
        b->_p = CVariantBoolPair_PointerMethod(rhs);
        // The two values are copied directly and rhs keeps them, unlike _p.
        b->_true = rhs->_true;
        b->_false = rhs->_false;
        return b;
    }
    internal static unsafe S.Int32* CVariantBoolPair_PointerMethod(CVariantBoolPair* b)
    {
        S.Int32* model_return;
        // The old _p is saved before any change, so it is returned whether or not the field is
        // cleared.
        S.Int32* last = b->_p;

        // Example: with _false 0, _p is left as is and returned. With _false 1, the old pointer is
        // returned and b->_p becomes null.
        if (b->_false != 0)
        {
            b->_p = null;
        }
        model_return = last;
        return model_return;
    }

    internal static unsafe void CmxAttributes_setTextColor(CmxAttributes* b, uint rgbColor)
    {
        // A uint-to-Int32 cast in the default unchecked context keeps the bits. Values above
        // 0x7FFFFFFF come out negative; for example, 0xFFFFFFFF is stored as -1.
        b->textcolorint = (S.Int32)rgbColor;
    }
    internal static unsafe CWnd* CmxDialogBox_CWnd(CmxDialogBox* b)
    {
        // The cast converts nothing, so it treats the start of the dialog box storage as its CWnd
        // part.
        CWnd* model_return = (CWnd*)b;
        return model_return;
    }
    internal static unsafe CRuntimeClass* CmxDialogBox_GetThisClass()
    {
        // Returns CDialog's runtime class; the dialog box reports no class of its own.
        CRuntimeClass* model_return = CDialog_GetThisClass();
        return model_return;
    }
    internal static unsafe AFX_MSGMAP* CmxDialogBox_GetMessageMap(CmxDialogBox* b)
    {
        // b is not used. The message map belongs to the class, so every instance gets the same
        // one.
        AFX_MSGMAP* model_return = (CmxDialogBox_GetThisMessageMap());
        return model_return;
    }
    internal static unsafe uint CmxDialogBox_GetGridColor(CmxDialogBox* b)
    {
        uint model_return;
        // Without an attributes object, a fixed default color is returned. Otherwise
        // CmxAttributes_getGridColor supplies the value.
        if (null == b->_p_attr_)
        {
            model_return = (0x2C2C2Cu);
        }
        else
        {
            model_return = CmxAttributes_getGridColor(b->_p_attr_);
        }
        return model_return;
    }
    internal static unsafe uint CmxDialogBox_GetBorderColor(CmxDialogBox* b, e_BorderColor eBorderColor)
    {
        uint model_return;
        if (null == b->_p_attr_)
        {
            // The default applies whatever eBorderColor is, so every border kind gets the same
            // color when _p_attr_ is null.
            model_return = (0xA9807Au);
        }
        else
        {
            model_return = CmxAttributes_getBorderColor(b->_p_attr_, eBorderColor);
        }
        return model_return;
    }
    internal static unsafe uint CmxDialogBox_GetBackgroundColor(CmxDialogBox* b)
    {
        uint model_return;
        if (null == b->_p_attr_)
        {
            // Same pattern as the other color getters: a constant when _p_attr_ is null, otherwise
            // the attributes object's background color.
            model_return = (0xFFFFFFu);
        }
        else
        {
            model_return = CmxAttributes_getBackColor(b->_p_attr_);
        }
        return model_return;
    }
    internal static unsafe S.Int32 CmxDialogBox_SetBackgroundColor(CmxDialogBox* b, uint bkColor)
    {
        S.Int32 model_return;
        if (null == b->_p_attr_)
        {
            // With no attributes object the call returns 0 and stores nothing. Otherwise it
            // returns whatever CmxAttributes_setBackColor returns.
            model_return = (0);
        }
        else
        {
            model_return = CmxAttributes_setBackColor(b->_p_attr_, bkColor);
        }
        return model_return;
    }
    internal static unsafe void CmxDialogBox_SetTextColor(CmxDialogBox* b, uint textColor)
    {
        // With no attributes object the text color is not stored anywhere, and the call returns
        // without effect.
        if (null != b->_p_attr_)
        {
            CmxAttributes_setTextColor(b->_p_attr_, textColor);
        }
    }

    internal static unsafe void CmxDialogBox_SetDropItem(CmxDialogBox* b, uint nID)
    {
    }
    internal static unsafe S.Int32 CmxDialogBox_SetActive(CmxDialogBox* b, S.Int32 bActive)
    {
        S.Int32 model_return = (1);
        return model_return;
    }
}
