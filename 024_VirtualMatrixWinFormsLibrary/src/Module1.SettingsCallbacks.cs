internal unsafe partial class Module1
{
    /// <summary>
    /// Reads the 32-bit word at byte offset 0x304 of the site object and reinterprets it as a
    /// pointer, so the layout assumes 4-byte pointers. There is no null check on the site, and a
    /// zero word comes back as a null pointer.
    /// </summary>
    internal static s_QS_LinkToTx* GetSiteLinkToTx(CqSite* a)
    {
        s_QS_LinkToTx* returnValue = (s_QS_LinkToTx*)(*((int*)((byte*)a+0x304)));
        return returnValue;
    }

    /// <summary>
    /// Same pattern as GetSiteLinkToTx, but the pointer is read from the word at byte offset 0xc of
    /// the site.
    /// </summary>
    internal static CqRecorder* GetSiteRecorder(CqSite* a)
    {
        CqRecorder* returnValue = (CqRecorder*)(*((int*)((byte*)a+0xc)));
        return returnValue;
    }
    
    /// <summary>
    /// This and every following CqSettings callback down to OnSetSoundCardSpeakerVolume has an
    /// empty body. Each takes the settings object, a result code and, for the Get variants, a
    /// details pointer, and returns without reading any of them. Calling one has no effect on the
    /// object or on the details.
    /// </summary>
    internal static void OnGetPrioritySettings(CqSettings* a, e_CQ_RESULT A_0, s_QS_MoreInfoGetPrioritySettings* A_1)
    {
    }

    internal static void OnSetPrioritySettings(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnCameraSettingsResult(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnGetCameraSettings(CqSettings* a, e_CQ_RESULT A_0, s_QS_MoreInfoGetCameraSettings* A_1)
    {
    }

    internal static void OnSetCameraSettings(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnGetTxSettings(CqSettings* a, e_CQ_RESULT A_0, s_QS_MoreInfoGetTxSettings* A_1)
    {
    }

    internal static void OnSetTxSettings(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnTxSettingsResult(CqSettings* a, e_CQ_RESULT result)
    {
    }

    internal static void OnGetBitRateOfAllCameras(CqSettings* a, e_CQ_RESULT A_0, s_QS_MoreInfoGetBitRateOfAllCameras* A_1)
    {
    }

    internal static void OnSetBitRate(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnGetGroupSettings(CqSettings* a, e_CQ_RESULT A_0, s_QS_MoreInfoGetGroupSettings* A_1)
    {
    }

    internal static void OnSetGroupSettings(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnGetListOfUsers(CqSettings* a, e_CQ_RESULT A_0, s_QS_MoreInfoGetListOfUsers* A_1)
    {
    }

    internal static void OnGetUserSettings(CqSettings* a, e_CQ_RESULT A_0, s_QS_MoreInfoGetUserSettings* A_1)
    {
    }

    internal static void OnSetUserSettings(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnGetActiveDirectorySettings(CqSettings* a, e_CQ_RESULT A_0, s_QS_MoreInfoGetActiveDirectorySettings* A_1)
    {
    }

    internal static void OnSetActiveDirectorySettings(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnGetDBDiskMaxUtilization(CqSettings* a, e_CQ_RESULT A_0, s_QS_MoreInfoGetDBDiskMaxUtilization* A_1)
    {
    }

    internal static void OnSetDBDiskMaxUtilization(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnGetAuthenticationSettings(CqSettings* a, e_CQ_RESULT A_0, s_QS_MoreInfoGetAuthenticationSettings* A_1)
    {
    }

    internal static void OnSetAuthenticationSettings(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnGetPrealarmSettings(CqSettings* a, e_CQ_RESULT A_0, s_QS_MoreInfoGetPrealarmSettings* A_1)
    {
    }

    internal static void OnSetPrealarmSettings(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnGetAutoRecordingSettings(CqSettings* a, e_CQ_RESULT A_0, s_QS_MoreInfoGetAutoRecordingSettings* A_1)
    {
    }

    internal static void OnSetAutoRecordingSettings(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnAutoRecordingResult(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnSettingsResult(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnGetListOfThirdPartySites(CqSettings* a, e_CQ_RESULT __unnamed000, s_QS_MoreInfoGetListOfThirdPartySites* pMoreInfoGetListOfThirdPartySites)
    {
    }

    internal static void OnSetThirdPartySiteSettings(CqSettings* a, e_CQ_RESULT A_0, s_QS_MoreInfoSetThirdPartySiteSettings* A_1)
    {
    }

    internal static void OnGetThirdPartySiteSettings(CqSettings* a, e_CQ_RESULT __unnamed000, s_QS_MoreInfoGetThirdPartySiteSettings* pMoreInfo)
    {
    }

    internal static void OnGetThirdPartyFrameFormat(CqSettings* a, e_CQ_RESULT __unnamed000, s_QS_MoreInfoGetThirdPartyFrameFormat* pMoreInfo)
    {
    }

    internal static void OnThirdPartySiteResult(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnGetListOfNonUPNPSites(CqSettings* a, e_CQ_RESULT __unnamed000, s_QS_MoreInfoGetListOfNonUPNPSites* pMoreInfoGetListOfThirdPartySites)
    {
    }

    internal static void OnGetThirdPartySiteAuthorization(CqSettings* a, e_CQ_RESULT __unnamed000, s_QS_MoreInfoGetThirdPartySiteAuthorization* pMoreInfo)
    {
    }

    internal static void OnSetThirdPartySiteAuthorization(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnGetListOfAssistants(CqSettings* a, e_CQ_RESULT Result, s_QS_MoreInfoGetListOfAssistants* pMoreInfo)
    {
    }

    internal static void OnGetListOfURLs(CqSettings* a, e_CQ_RESULT __unnamed000, s_QS_MoreInfoGetListOfURLs* pMoreInfo)
    {
    }

    internal static void OnSetListOfURLs(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnGetArchiveSettings(CqSettings* a, e_CQ_RESULT A_0, s_QS_MoreInfoGetArchiveSettings* A_1)
    {
    }

    internal static void OnSetArchiveSettings(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnArchiveResult(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    internal static void OnGetCentralNotificationSettings(CqSettings* a, e_CQ_RESULT eResult, s_QS_MoreInfoGetCentralNotificationSettings* pMoreInfoCentralNotificationSettings)
    {
    }

    internal static void OnSetCentralNotificationSettings(CqSettings* a, e_CQ_RESULT eResult)
    {
    }

    internal static void OnGetRVSSettings(CqSettings* a, e_CQ_RESULT eResult, s_QS_MoreInfoGetRVSSettings* pMoreInfoGetRVSSettings)
    {
    }

    internal static void OnSetRVSSettings(CqSettings* a, e_CQ_RESULT eResult)
    {
    }

    internal static void OnGetFPSSettings(CqSettings* a, e_CQ_RESULT eResult, s_QS_MoreInfoGetFPSSettings* pMoreInfoGetFPSSettings)
    {
    }

    internal static void OnSetFPSSettings(CqSettings* a, e_CQ_RESULT eResult)
    {
    }

    internal static void OnGetSwitcherSettings(CqSettings* a, e_CQ_RESULT eResult, s_QS_MoreInfoGetSwitcherSettings* pMoreInfoGetRearPanelSettings)
    {
    }

    internal static void OnSetSwitcherSettings(CqSettings* a, e_CQ_RESULT eResult)
    {
    }

    internal static void OnGetSoundCardSpeakerVolume(CqSettings* a, e_CQ_RESULT A_0, s_QS_MoreInfoGetSoundCardSpeakerVolume* A_1)
    {
    }

    internal static void OnSetSoundCardSpeakerVolume(CqSettings* a, e_CQ_RESULT A_0)
    {
    }

    /// <summary>
    /// The cluster callbacks below also have empty bodies. Result codes and details pointers are
    /// accepted and ignored.
    /// </summary>
    internal static void OnGetCluster(CqCluster* a, e_CQ_RESULT result, s_QS_MoreInfoGetCluster* pMoreInfoGetMap)
    {
    }

    internal static void OnGetListOfClusters(CqCluster* a, e_CQ_RESULT result, s_QS_MoreInfoGetListOfClusters* pMoreInfo)
    {
    }

    internal static void OnMapGetBitmap(CqCluster* a, e_CQ_RESULT result, s_QS_MoreInfoMapGetBitmap* pMoreInfoMapGetBitmap)
    {
    }

    internal static void OnMapGetBitmapInCollection(CqCluster* a, e_CQ_RESULT eResult, s_QS_MoreInfoMapGetBitmapInCollection* pMoreInfo)
    {
    }

    internal static void OnClusterResult(CqCluster* a, e_CQ_RESULT result)
    {
    }

    internal static void OnGetClusterInCollection(CqCluster* a, e_CQ_RESULT eResult, s_QS_MoreInfoGetClusterInCollection* pMoreInfo)
    {
    }

    internal static void OnSetClusterInCollection(CqCluster* a, e_CQ_RESULT eResult, s_QS_MoreInfoSetClusterInCollection* pMoreInfo)
    {
    }

    /// <summary>
    /// The status callbacks below have empty bodies too. OnDeviceStatus also receives the device
    /// address, and OnConnectionStatus receives only the details, with no result code; none of them
    /// are read.
    /// </summary>
    internal static void OnRecordingStatus(CqGettingStatus* a, e_CQ_RESULT result, s_QS_MoreInfoRecordingStatus* pMoreInfoRecordingStatus)
    {
    }

    internal static void OnSiteStatus(CqGettingStatus* a, e_CQ_RESULT result, s_QS_MoreInfoSiteStatus* pMoreInfoSiteStatus)
    {
    }

    internal static void OnDeviceStatus(CqGettingStatus* a, e_CQ_RESULT result, s_QS_DeviceAddress* pDeviceAddress, s_QS_MoreInfoDeviceStatus* pMoreInfoDeviceStatus)
    {
    }

    internal static void OnClusterStatus(CqGettingStatus* a, e_CQ_RESULT result, s_QS_MoreInfoClusterStatus* pMoreInfo)
    {
    }

    internal static void OnClusterCollectionStatus(CqGettingStatus* a, e_CQ_RESULT result, s_QS_MoreInfoClusterCollectionStatus* pMoreInfo)
    {
    }

    internal static void OnControlStatus(CqGettingStatus* a, e_CQ_RESULT result, s_QS_MoreInfoControlStatus* pMoreInfoControlStatus)
    {
    }

    internal static void OnAlarmStatus(CqGettingStatus* a, e_CQ_RESULT result, s_QS_MoreInfoAlarmStatus* pMoreInfo)
    {
    }

    internal static void OnSwitcherStatus(CqGettingStatus* a, e_CQ_RESULT result, s_QS_MoreInfoSwitcherStatus* pMoreInfoSwitcherStatus)
    {
    }

    internal static void OnThirdPartyStatus(CqGettingStatus* a, e_CQ_RESULT result, s_QS_MoreInfoThirdPartyStatus* pMoreInfoThirdPartyStatus)
    {
    }

    internal static void OnConnectionStatus(CqGettingStatus* a, s_QS_MoreInfoConnectionStatus* pConnectioStatus)
    {
    }

    /// <summary>
    /// The site fields of a CqxSettings block sit at fixed byte offsets: type at 0x460, ID at
    /// 0x464, subtype at 0x46c, a 16-byte IP at 0x470, a 256-byte name at 0x480 and the version at
    /// 0x580. The ranges fit end to end: 0x470 + 0x10 = 0x480 and 0x480 + 0x100 = 0x580. The enum
    /// is stored as its int value.
    /// </summary>
    internal static void SetSettingsSiteType(CqxSettings* a, e_QS_SiteType eSiteType)
    {
        *((int*)((byte*)a+0x460)) = (int)(eSiteType);
    }

    /// <summary>
    /// Stores the subtype's int value at offset 0x46c, right after the ID slot that starts at
    /// 0x464.
    /// </summary>
    internal static void SetSettingsSiteSubType(CqxSettings* a, e_QS_SiteSubType eSiteType)
    {
        *((int*)((byte*)a+0x46c)) = (int)(eSiteType);
    }

    /// <summary>
    /// A null ID leaves the previously stored ID untouched. This differs from SetSettingsSiteIP,
    /// which clears its field on null.
    /// </summary>
    internal static void SetSettingsSiteID(CqxSettings* a, s_QS_SiteID* pSiteID)
    {
        if(pSiteID !=  null)
        {
            QSR_CopySiteID((s_QS_SiteID*)((byte*)a+0x464), pSiteID);
        }
    }

    /// <summary>
    /// Copies exactly 16 bytes, so a non-null source must have at least 16 readable bytes. A null
    /// source zeroes the field so that no earlier address stays behind.
    /// </summary>
    internal static void SetSettingsSiteIP(CqxSettings* a, byte* ipSite)
    {
        if(ipSite !=  null)
        {
            memcpy((void*)((byte*)a+0x470), ipSite, 0x10u);
        }
        else
        {
            memset((void*)((byte*)a+0x470), 0, 0x10u);
        }
    }

    /// <summary>
    /// strncpy copies at most 256 bytes into the name buffer at 0x480 and pads shorter names with
    /// zero bytes up to 256. A null name leaves the old name in place.
    /// </summary>
    internal static void SetSettingsSiteName(CqxSettings* a, sbyte* szName)
    {
        if(szName !=  null)
        {
            strncpy((sbyte*)((byte*)a+0x480), szName, 0x100u);
        }
    }

    /// <summary>
    /// The uint is stored bit for bit in an int slot. For example, 0x80000000 is kept as
    /// -2147483648 with the same bits.
    /// </summary>
    internal static void SetSettingsSiteVersion(CqxSettings* a, uint nSiteVersion)
    {
        *((int*)((byte*)a+0x580)) = (int)(nSiteVersion);
    }

    /// <summary>
    /// Calls the five single-field setters in order: type, subtype, ID, IP, name. The version field
    /// is not touched. Because of the setters' null rules, a null ID or name keeps the old value,
    /// while a null IP clears the 16 IP bytes.
    /// </summary>
    internal static void SetSettingsSite(CqxSettings* a, e_QS_SiteType eSiteType, e_QS_SiteSubType eSiteSubType, 
            s_QS_SiteID* pSiteID, byte* ipSite, sbyte* szSiteName)
    {
        SetSettingsSiteType(a, eSiteType);
        SetSettingsSiteSubType(a, eSiteSubType);
        SetSettingsSiteID(a, pSiteID);
        SetSettingsSiteIP(a, ipSite);
        SetSettingsSiteName(a, szSiteName);
    }

    /// <summary>
    /// Allocates a normal GCHandle with no target and stores its value as a 32-bit int in the first
    /// word of the given slot. Lifecycle: create, then SettingsHandleAssign to set the target, then
    /// SettingsHandleValue or SettingsHandleMember to read it, and finally SettingsHandleFree.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static ej* SettingsHandleCreate(ej* a)
    {
        *((int*)a) = (int)System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));
        // Returns the same slot pointer so the caller can chain on it.
        return a;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the stored int, frees it, and writes zero back into the slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void SettingsHandleFree(ej* a)
    {
        // Converting a zero IntPtr to a GCHandle throws InvalidOperationException. Calling Free a
        // second time, or any Value, Member or Assign call after Free, therefore throws instead of
        // touching a released handle.
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)a));
        handle.Free();
        *((int*)a) = 0;
    }

    /// <summary>
    /// Replaces the handle's target without allocating a new handle. Through the handle, the object
    /// stays reachable by the garbage collector until the next assignment or until
    /// SettingsHandleFree.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static ej* SettingsHandleAssign(ej* a, CqxSettings.ISettings t)
    {
        ej* returnValue;
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)a));
        handle.Target = t;
        returnValue = a;
        return returnValue;
    }

    /// <summary>
    /// Reads the handle's current target and casts it to ISettings. Before any Assign the target is
    /// null, so null is returned. A target of another type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static CqxSettings.ISettings SettingsHandleValue(ej* a)
    {
        CqxSettings.ISettings returnValue;
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)a));
        returnValue = ((CqxSettings.ISettings)(handle.Target));
        return returnValue;
    }

    /// <summary>
    /// Same body as SettingsHandleValue; both return the handle's target cast to ISettings.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static CqxSettings.ISettings SettingsHandleMember(ej* a)
    {
        CqxSettings.ISettings returnValue;
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)a));
        returnValue = ((CqxSettings.ISettings)(handle.Target));
        return returnValue;
    }

    /// <summary>
    /// Reads the int at offset 0x18 of the site as a Status. There is no range check, so a value
    /// that matches no enum member is returned as is.
    /// </summary>
    internal static CqSite.Status GetSiteStatus(CqSite* a)
    {
        CqSite.Status returnValue = (CqSite.Status)(*((int*)((byte*)a+0x18)));
        return returnValue;
    }

    /// <summary>
    /// Writes the same five site fields as SetSettingsSite, but at the CqxBackupRestore offsets:
    /// type 0x434, subtype 0x438, ID 0x43c, IP 0x444 and name 0x454 (0x444 + 0x10 = 0x454). Type
    /// and subtype are always written.
    /// </summary>
    internal static void SetBackupRestoreSite(CqxBackupRestore* a, e_QS_SiteType eSiteType, e_QS_SiteSubType eSiteSubType, 
            s_QS_SiteID* pSiteID, byte* ipSite, sbyte* szSiteName)
    {
        *((int*)((byte*)a+0x434)) = (int)(eSiteType);
        *((int*)((byte*)a+0x438)) = (int)(eSiteSubType);
        // A null ID keeps the stored one.
        if(pSiteID !=  null)
        {
            QSR_CopySiteID((s_QS_SiteID*)((byte*)a+0x43c), pSiteID);
        }
        // Unlike SetSettingsSiteIP, a null IP here leaves the old 16 bytes in place rather than
        // zeroing them.
        if(ipSite !=  null)
        {
            memcpy((void*)((byte*)a+0x444), ipSite, 0x10u);
        }
        // The name is copied with memcpy of exactly 256 bytes, not strncpy. All 256 bytes are read
        // from the source whatever its terminator, so a non-null name must point to 256 readable
        // bytes.
        if(szSiteName !=  null)
        {
            memcpy((void*)((byte*)a+0x454), szSiteName, 0x100u);
        }
    }

    /// <summary>
    /// Same handle pattern as SettingsHandleCreate: a normal GCHandle with no target, stored as an
    /// int in the slot's first word. It is paired with BackupRestoreHandleFree.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static jn* BackupRestoreHandleCreate(jn* a)
    {
        *((int*)a) = (int)System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));
        return a;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. Later conversions of that zero value throw
    /// InvalidOperationException.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void BackupRestoreHandleFree(jn* a)
    {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)a));
        handle.Free();
        *((int*)a) = 0;
    }

    /// <summary>
    /// Returns the target cast to IBackupRestore. This is null while no target has been set.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static IBackupRestore BackupRestoreHandleValue(jn* a)
    {
        IBackupRestore returnValue;
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)a));
        returnValue = ((IBackupRestore)(handle.Target));
        return returnValue;
    }

    /// <summary>
    /// Same body as BackupRestoreHandleValue.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static IBackupRestore BackupRestoreHandleMember(jn* a)
    {
        IBackupRestore returnValue;
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)a));
        returnValue = ((IBackupRestore)(handle.Target));
        return returnValue;
    }

    /// <summary>
    /// Reads a pointer from the word at offset 0x14 of the video output object. A zero word yields
    /// null.
    /// </summary>
    internal static s_QS_VideoOutput* GetVideoOutput(CqVideoOutput* a)
    {
        s_QS_VideoOutput* returnValue = (s_QS_VideoOutput*)(*((int*)((byte*)a+0x14)));
        return returnValue;
    }

    /// <summary>
    /// The four video output result callbacks have empty bodies and ignore their result codes.
    /// </summary>
    internal static void OnVideoOutputResult1(CqxVideoOutput* a, e_CQ_RESULT result)
    {
    }

    internal static void OnVideoOutputResult2(CqxVideoOutput* a, e_CQ_RESULT result)
    {
    }

    internal static void OnVideoOutputResult3(CqxVideoOutput* a, e_CQ_RESULT result)
    {
    }

    internal static void OnVideoOutputResult4(CqxVideoOutput* a, e_CQ_RESULT result)
    {
    }

    /// <summary>
    /// Same GCHandle slot pattern as the settings and backup-restore handles, typed for
    /// IVideoOutput.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static lc* VideoOutputHandleCreate(lc* a)
    {
        *((int*)a) = (int)System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));
        return a;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot, so a second free throws InvalidOperationException.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void VideoOutputHandleFree(lc* a)
    {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)a));
        handle.Free();
        *((int*)a) = 0;
    }

    /// <summary>
    /// Returns the target cast to IVideoOutput, or null if none has been set.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static CqxVideoOutput.IVideoOutput VideoOutputHandleValue(lc* a)
    {
        CqxVideoOutput.IVideoOutput returnValue;
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)a));
        returnValue = ((CqxVideoOutput.IVideoOutput)(handle.Target));
        return returnValue;
    }

    /// <summary>
    /// Same body as VideoOutputHandleValue.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static CqxVideoOutput.IVideoOutput VideoOutputHandleMember(lc* a)
    {
        CqxVideoOutput.IVideoOutput returnValue;
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)a));
        returnValue = ((CqxVideoOutput.IVideoOutput)(handle.Target));
        return returnValue;
    }

    /// <summary>
    /// A count of zero returns 0 without calling memcmp, so the pointers are not read in that case.
    /// Otherwise memcmp's sign is returned, set by the first differing byte taken as unsigned. For
    /// example, "abc" against "abd" with count 3 gives a negative value.
    /// </summary>
    internal static int CompareChars(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        int returnValue;
        if(_Count == 0u)
        {
            returnValue = 0;
        }
        else
        {
            returnValue = memcmp(_First1, _First2, _Count);
        }
        return returnValue;
    }

    /// <summary>
    /// Only the string is forwarded to lyx; the tree item pointer is not used.
    /// </summary>
    internal static void TreeItemPrepareText(CxTreeItem* a, std.ct* str)
    {
        lyx(str);
    }

    /// <summary>
    /// Reads the controller pointer from the word at offset 0x20 of the tree item.
    /// </summary>
    internal static CxTreeController* GetTreeItemController(CxTreeItem* a)
    {
        CxTreeController* returnValue = (CxTreeController*)(*((int*)((byte*)a+0x20)));
        return returnValue;
    }

    /// <summary>
    /// Empty body; the changed item is ignored.
    /// </summary>
    internal static void OnTreeItemChanged(CxTreeItem* a, CxTreeItem* pItem)
    {
    }

    /// <summary>
    /// The four cluster settings and collection callbacks below have empty bodies.
    /// </summary>
    internal static void OnGetClusterSettings(CqCluster* a, e_CQ_RESULT result, s_QS_MoreInfoGetClusterSettings* pMoreInfoGetMapSettings)
    {
    }

    internal static void OnSetClusterSettings(CqCluster* a, e_CQ_RESULT result)
    {
    }

    internal static void OnGetClusterCollection(CqCluster* a, e_CQ_RESULT eResult, s_QS_MoreInfoGetClusterCollection* pMoreInfo)
    {
    }

    internal static void OnSetClusterCollection(CqCluster* a, e_CQ_RESULT eResult, s_QS_MoreInfoSetClusterCollection* pMoreInfo)
    {
    }

    /// <summary>
    /// Returns the address of an ID embedded at offset 0x49c, not a pointer loaded from there. The
    /// result is only valid while the item itself is alive.
    /// </summary>
    internal static s_QS_ClusterCollectionID*  GetClusterCollectionID(CqxClusterCollectionItem* a)
    {
        return (s_QS_ClusterCollectionID*)((byte*)a+0x49c);
    }

    /// <summary>
    /// Reads the int at offset 0x4c8 as the cluster type, with no range check.
    /// </summary>
    internal static e_QS_ClusterType GetClusterType(CqxClusterCollectionItem* a)
    {
        return (e_QS_ClusterType)(*((int*)((byte*)a+0x4c8)));
    }

    /// <summary>
    /// Reads the int at offset 0x4cc as the display style, with no range check.
    /// </summary>
    internal static CqxClusterCollectionItem.EDeviceDispalyStyle GetDeviceDisplayStyle(CqxClusterCollectionItem* a)
    {
        return (CqxClusterCollectionItem.EDeviceDispalyStyle)(*((int*)((byte*)a+0x4cc)));
    }

    /// <summary>
    /// Two IDs are equal only if all 16 bytes match, including any padding bytes inside the struct.
    /// </summary>
    internal static bool IsSameClusterCollectionID(s_QS_ClusterCollectionID* lhs, s_QS_ClusterCollectionID* rhs)
    {
        return (memcmp(lhs, rhs, 0x10u) ==  0);
    }

    /// <summary>
    /// Destruction passes down the layers IteratorDestroy, ConstIteratorDestroy,
    /// IteratorBaseDestroy and IteratorBase12Destroy to lxd. Each layer casts the same pointer, so
    /// every layer lives at the same address.
    /// </summary>
    internal static void IteratorDestroy(std.uo* a)
    {
        ConstIteratorDestroy((std.up*)a);
    }

    /// <summary>
    /// Assignment follows the same layer chain as destruction and returns the destination for
    /// chaining.
    /// </summary>
    internal static std.uo* IteratorAssign(std.uo* a, std.uo* A_0)
    {
        ConstIteratorAssign((std.up*)a, (std.up*)A_0);
        return a;
    }

    internal static void ConstIteratorDestroy(std.up* a)
    {
        IteratorBaseDestroy((std.uq*)a);
    }

    internal static std.up* ConstIteratorAssign(std.up* a, std.up* A_0)
    {
        IteratorBaseAssign((std.uq*)a, (std.uq*)A_0);
        return a;
    }

    internal static void IteratorBaseDestroy(std.uq* a)
    {
        IteratorBase12Destroy((std.ur*)a);
    }

    /// <summary>
    /// The base part is assigned through IteratorBase12Assign. Then the 32-bit word at offset 8 is
    /// copied from the source, so both iterators end up holding the same value there.
    /// </summary>
    internal static std.uq* IteratorBaseAssign(std.uq* a, std.uq* A_0)
    {
        IteratorBase12Assign((std.ur*)a, (std.ur*)A_0);
        *((int*)((byte*)a+8)) = *((int*)((byte*)A_0+8));
        return a;
    }

    internal static void IteratorBase12Destroy(std.ur* a)
    {
        lxd((std._Iterator_base12*)a);
    }

    internal static std.ur* IteratorBase12Assign(std.ur* a, std.ur* A_0)
    {
        lxc((std._Iterator_base12*)a, (std._Iterator_base12*)A_0);
        return a;
    }

    /// <summary>
    /// Compares a, starting at position 0, over the length held in the int at its offset 0x14,
    /// against the data and length that lzf and lyz take from _Right. puu's int result is returned
    /// unchanged.
    /// </summary>
    internal static int StringCompare(std.ct* a, std.ct* _Right)
    {
        int returnValue = puu(a, 0u, (uint)(*((int*)((byte*)a+0x14))), lzf((std.er*)_Right), lyz(_Right));
        return returnValue;
    }

    /// <summary>
    /// The list is circular and doubly linked around a head node whose pointer is at offset 4, with
    /// the element count at offset 8. siq runs on the container base before any node is touched.
    /// </summary>
    internal static void ListClear(std.us* a)
    {
        siq((std._Container_base12*)a);
        // The first real node is saved before the head is relinked to itself, because the relink
        // overwrites head.next.
        std.uw* pNode = (*(NextNode((std.uw*)(*((int*)((byte*)a+4))))));
        (*(NextNode((std.uw*)(*((int*)((byte*)a+4)))))) = (std.uw*)(*((int*)((byte*)a+4)));
        (*(PrevNode((std.uw*)(*((int*)((byte*)a+4)))))) = (std.uw*)(*((int*)((byte*)a+4)));
        *((int*)((byte*)a+8)) = 0;
        // An empty list has head.next equal to head, so the loop does not run. With nodes A and B
        // (head→A→B→head), pNode starts at A: A is freed, then B, then pNode reaches head and the
        // loop stops. The head node itself is not freed here.
        while(pNode !=  (std.uw*)(*((int*)((byte*)a+4))))
        {
            // The next pointer is read before the current node is passed to pvn, because freeing
            // it makes its links unusable.
            std.uw* currentNode = pNode;
            pNode = (*(NextNode(pNode)));
            pvn((std.ut*)a, currentNode);
        }
    }

    /// <summary>
    /// Default construction goes through ConstIteratorConstruct to pvi. The same address is used at
    /// every layer.
    /// </summary>
    internal static std.uo* IteratorConstruct(std.uo* a)
    {
        ConstIteratorConstruct((std.up*)a);
        return a;
    }

    /// <summary>
    /// Returns the element pointer that pvv yields for the iterator's current position.
    /// </summary>
    internal static s_QS_DeviceAddress* IteratorValue(std.uo* a)
    {
        s_QS_DeviceAddress* returnValue = pvv((std.up*)a);
        return returnValue;
    }

    /// <summary>
    /// Returns the logical negation of pvw, so this is true exactly when pvw reports false.
    /// </summary>
    internal static bool ConstIteratorNotEqual(std.up* a, std.up* _Right)
    {
        bool returnValue;
        if(!pvw(a, _Right))
        {
            returnValue = true;
        }
        else
        {
            returnValue = false;
        }
        return returnValue;
    }

    /// <summary>
    /// Forwards destruction of the list's value part to pvp.
    /// </summary>
    internal static void ListValDestroy(std.ut* a)
    {
        pvp((std.ux*)a);
    }

    /// <summary>
    /// Copy construction goes through ConstIteratorConstruct to pvi with the source iterator.
    /// </summary>
    internal static std.uo* IteratorConstruct(std.uo* a, std.uo* A_0)
    {
        ConstIteratorConstruct((std.up*)a, (std.up*)A_0);
        return a;
    }

    internal static std.up* ConstIteratorConstruct(std.up* a, std.up* A_0)
    {
        pvi((std.uq*)a, (std.uq*)A_0);
        return a;
    }

    /// <summary>
    /// Forwards copy construction of the base12 part to lxb.
    /// </summary>
    internal static std.ur* IteratorBase12Construct(std.ur* a, std.ur* A_0)
    {
        lxb((std._Iterator_base12*)a, (std._Iterator_base12*)A_0);
        return a;
    }

    /// <summary>
    /// Builds in the caller's buffer b an iterator on the head node at offset 4. In a list with a
    /// head node, the end position is the head itself. b is returned.
    /// </summary>
    internal static std.uu* ListEnd(std.us* a, std.uu* b)
    {
        ListIteratorConstruct(b, (std.uw*)(*((int*)((byte*)a+4))), (std.uy*)a);
        return b;
    }

    /// <summary>
    /// Only clears the nodes; releasing the head node is not done here.
    /// </summary>
    internal static void ListDestroy(std.us* a)
    {
        ListClear(a);
    }

    internal static std.ut* ListValConstruct(std.ut* a, std.uv* _Al)
    {
        pvy((std.ux*)a, _Al);
        return a;
    }

    /// <summary>
    /// Holds no state, so construction returns the pointer unchanged.
    /// </summary>
    internal static std.uv* ValueAllocatorConstruct(std.uv* a)
    {
        return a;
    }

    /// <summary>
    /// A node keeps its next link at offset 0, its previous link at offset 4 and its value at
    /// offset 8. With the 28-byte node size used by AllocateNodes, this leaves 20 bytes for the
    /// value.
    /// </summary>
    internal static std.uw** NextNode(std.uw* _Pnode)
    {
        std.uw** returnValue = ((std.uw**)_Pnode);
        return returnValue;
    }

    /// <summary>
    /// Returns the address of the previous link at offset 4 of the node, so callers can write
    /// through it.
    /// </summary>
    internal static std.uw** PrevNode(std.uw* _Pnode)
    {
        std.uw** returnValue = ((std.uw**)((byte*)_Pnode+4));
        return returnValue;
    }

    /// <summary>
    /// Reads a pointer from the word at offset 8 of the object.
    /// </summary>
    internal static std.pf* GetDataPointer(std.od* a)
    {
        std.pf* returnValue = (std.pf*)(*((int*)((byte*)a+8)));
        return returnValue;
    }

    /// <summary>
    /// Builds an iterator on a given node of a given list through ConstIteratorConstruct and pvi.
    /// </summary>
    internal static std.uo* IteratorConstruct(std.uo* a, std.uw* _Pnode, std.uy* _Plist)
    {
        ConstIteratorConstruct((std.up*)a, _Pnode, _Plist);
        return a;
    }

    /// <summary>
    /// Advances through pwe and returns the same iterator, so it behaves as a prefix increment.
    /// </summary>
    internal static std.uo* IteratorIncrement(std.uo* a)
    {
        pwe((std.up*)a);
        return a;
    }

    /// <summary>
    /// Forwards default construction of the base part to pvi.
    /// </summary>
    internal static std.up* ConstIteratorConstruct(std.up* a)
    {
        pvi((std.uq*)a);
        return a;
    }

    /// <summary>
    /// Forwards to sip on the container base.
    /// </summary>
    internal static void ContainerDestroy(std.uy* a)
    {
        sip((std._Container_base12*)a);
    }

    /// <summary>
    /// The source a is not read; b is set up through a construct chain that does nothing and is
    /// then returned.
    /// </summary>
    internal static std.uz* GetNodeAllocator(std.ux* a, std.uz* b)
    {
        NodeAllocatorConstruct(b);
        return b;
    }

    /// <summary>
    /// The count is passed along but ends up unused in AllocatorDeallocate, which frees the block
    /// with delete.
    /// </summary>
    internal static void NodeDeallocate(std.uz* a, std.uw* _Ptr, uint _Count)
    {
        AllocatorDeallocate((std.vb*)a, _Ptr, _Count);
    }

    /// <summary>
    /// Returns the address of the value at offset 8 of the node, matching the node layout used by
    /// NextNode and PrevNode.
    /// </summary>
    internal static s_QS_DeviceAddress* NodeValue(std.uw* _Pnode)
    {
        s_QS_DeviceAddress* returnValue = ((s_QS_DeviceAddress*)((byte*)_Pnode+8));
        return returnValue;
    }

    /// <summary>
    /// Forwards to pvi with the node and owning list.
    /// </summary>
    internal static std.up* ConstIteratorConstruct(std.up* a, std.uw* _Pnode, std.uy* _Plist)
    {
        pvi((std.uq*)a, _Pnode, _Plist);
        return a;
    }

    /// <summary>
    /// Forwards to UncheckedIteratorConstruct on the same buffer.
    /// </summary>
    internal static std.uu* ListIteratorConstruct(std.uu* a, std.uw* _Pnode, std.uy* _Plist)
    {
        UncheckedIteratorConstruct((std.ul*)a, _Pnode, _Plist);
        return a;
    }

    /// <summary>
    /// Forwards default construction of the base12 part to lxb.
    /// </summary>
    internal static std.ur* IteratorBase12Construct(std.ur* a)
    {
        lxb((std._Iterator_base12*)a);
        return a;
    }

    /// <summary>
    /// Returns what pwm gives when called with two zero arguments.
    /// </summary>
    internal static std.uw* BuyHeadNode(std.ux* a)
    {
        std.uw* returnValue = pwm(a, 0, 0);
        return returnValue;
    }

    /// <summary>
    /// AllocatorInit does nothing, so this returns a unchanged.
    /// </summary>
    internal static std.uz* NodeAllocatorConstruct(std.uz* a)
    {
        AllocatorInit((std.vb*)a);
        return a;
    }

    /// <summary>
    /// The count is ignored; the whole block is released with delete.
    /// </summary>
    internal static void AllocatorDeallocate(std.vb* a, std.uw* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Stores the node pointer as a 32-bit int in the first word, then mna records the list as the
    /// iterator's container. UncheckedIteratorNode reads the same first word back.
    /// </summary>
    internal static std.ul* UncheckedIteratorConstruct(std.ul* a, std.uw* _Pnode, std.uy* _Plist)
    {
        (*((int*)a)) = (int)(_Pnode);
        mna(((std._Iterator_base0*)a), (void*)_Plist);
        return a;
    }

    /// <summary>
    /// Holds no state and returns a as is.
    /// </summary>
    internal static std.vb* AllocatorInit(std.vb* a)
    {
        return a;
    }

    /// <summary>
    /// Allocation passes through AllocatorAllocate to AllocateNodes with a null hint.
    /// </summary>
    internal static std.uw* NodeAllocate(std.uz* a, uint _Count)
    {
        std.uw* returnValue = AllocatorAllocate((std.vb*)a, _Count);
        return returnValue;
    }

    internal static std.uw* AllocatorAllocate(std.vb* a, uint _Count)
    {
        std.uw* returnValue = AllocateNodes(_Count, null);
        return returnValue;
    }

    /// <summary>
    /// Identity function; returns the same address it was given.
    /// </summary>
    internal static std.uw** NodePointerAddressOf(std.uw** _Val)
    {
        std.uw** returnValue = _Val;
        return returnValue;
    }

    /// <summary>
    /// Goes through AllocatorTraitsDestroyPointer down to an empty body, so no work is done.
    /// </summary>
    internal static void NodeAllocatorDestroyPointer(std.uz* a, std.uw** _Ptr)
    {
        AllocatorTraitsDestroyPointer((std.vb*)a, _Ptr);
    }

    /// <summary>
    /// Identity function; returns its argument.
    /// </summary>
    internal static s_QS_DeviceAddress*  DeviceAddressAddressOf(s_QS_DeviceAddress* _Val)
    {
        s_QS_DeviceAddress* returnValue = _Val;
        return returnValue;
    }

    /// <summary>
    /// Goes through AllocatorTraitsDestroyAddress down to an empty body.
    /// </summary>
    internal static void NodeAllocatorDestroyAddress(std.uz* a, s_QS_DeviceAddress* _Ptr)
    {
        AllocatorTraitsDestroyAddress((std.vb*)a, _Ptr);
    }

    /// <summary>
    /// Passes the value through NodePointerForward and then AllocatorTraitsConstructPointer to pxu.
    /// </summary>
    internal static void NodeAllocatorConstructPointer(std.uz* a, std.uw** _Ptr, std.uw** _V0)
    {
        AllocatorTraitsConstructPointer((std.vb*)a, _Ptr, (NodePointerForward(_V0)));
    }

    /// <summary>
    /// A count of zero returns null without allocating and without calling sis. A count up to
    /// 0x9249249 allocates count × 28 bytes, for example 10 nodes take 280 bytes. The limit keeps
    /// the product inside 32 bits: 0x9249249 × 0x1c = 0xFFFFFFFC, while one more node would
    /// overflow. A larger count leaves memory null, which leads to the sis call.
    /// </summary>
    internal static std.uw* AllocateNodes(uint _Count, std.uw* __unnamed001)
    {
        void* memory = null;
        if(_Count != 0u)
        {
            if(_Count <= 0x9249249u)
            {
                memory = @new(_Count * 0x1cu);
            }
            // Reached both for an over-limit count and for a failed allocation; either case calls
            // sis.
            if(memory == null)
            {
                sis();
            }
        }
        return (std.uw*)memory;
    }

    /// <summary>
    /// Reads back the node pointer that UncheckedIteratorConstruct stored in the first word.
    /// </summary>
    internal static std.uw* UncheckedIteratorNode(std.ul* a)
    {
        std.uw* returnValue = (std.uw*)(*((int*)a));
        return returnValue;
    }

    /// <summary>
    /// Passes through AllocatorTraitsMaxSize to the constant limit in AllocatorMaxSize.
    /// </summary>
    internal static uint NodeAllocatorMaxSize(std.uz* a)
    {
        uint returnValue = AllocatorTraitsMaxSize((std.vb*)a);
        return returnValue;
    }

    internal static uint AllocatorTraitsMaxSize(std.vb* _Al)
    {
        uint returnValue = AllocatorMaxSize(_Al);
        return returnValue;
    }

    /// <summary>
    /// The same limit that AllocateNodes checks, so the reported maximum size and the allocation
    /// guard agree.
    /// </summary>
    internal static uint AllocatorMaxSize(std.vb* a)
    {
        uint returnValue = 0x9249249u;
        return returnValue;
    }

    /// <summary>
    /// Identity forward; returns its argument unchanged.
    /// </summary>
    internal static s_QS_DeviceAddress*  DeviceAddressForward(s_QS_DeviceAddress* _Arg)
    {
        s_QS_DeviceAddress* returnValue = _Arg;
        return returnValue;
    }

    /// <summary>
    /// Ends in AllocatorDestroyPointer, whose body is empty.
    /// </summary>
    internal static void AllocatorTraitsDestroyPointer(std.vb* _Al, std.uw** _Ptr)
    {
        AllocatorDestroyPointer(_Al, _Ptr);
    }

    /// <summary>
    /// Ends in AllocatorDestroyAddress, whose body is empty.
    /// </summary>
    internal static void AllocatorTraitsDestroyAddress(std.vb* _Al, s_QS_DeviceAddress* _Ptr)
    {
        AllocatorDestroyAddress(_Al, _Ptr);
    }

    /// <summary>
    /// Identity forward for node pointers.
    /// </summary>
    internal static std.uw** NodePointerForward(std.uw** _Arg)
    {
        std.uw** returnValue = _Arg;
        return returnValue;
    }

    /// <summary>
    /// Construction of a node pointer slot is done by pxu.
    /// </summary>
    internal static void AllocatorTraitsConstructPointer(std.vb* _Al, std.uw** _Ptr, std.uw** _V0)
    {
        pxu(_Al, _Ptr, (NodePointerForward(_V0)));
    }

    /// <summary>
    /// Passes the value through DeviceAddressForward into AllocatorTraitsConstructAddress, which
    /// ends in pxw.
    /// </summary>
    internal static void NodeAllocatorConstructAddress(std.uz* a, s_QS_DeviceAddress* _Ptr, s_QS_DeviceAddress* _V0)
    {
        AllocatorTraitsConstructAddress((std.vb*)a, _Ptr, (DeviceAddressForward(_V0)));
    }

    internal static void AllocatorDestroyPointer(std.vb* a, std.uw** _Ptr)
    {
    }

    internal static void AllocatorDestroyAddress(std.vb* a, s_QS_DeviceAddress* _Ptr)
    {
    }

    /// <summary>
    /// Construction of a device address in place is done by pxw.
    /// </summary>
    internal static void AllocatorTraitsConstructAddress(std.vb* _Al, s_QS_DeviceAddress* _Ptr, s_QS_DeviceAddress* _V0)
    {
        pxw(_Al, _Ptr, (DeviceAddressForward(_V0)));
    }

    /// <summary>
    /// Zeroes six consecutive ints, 24 bytes at offsets 0 through 0x14, and returns the same
    /// pointer.
    /// </summary>
    internal static CxTreeItem.s_Position* InitPosition(CxTreeItem.s_Position* a)
    {
        *((int*)a) = 0;
        *((int*)((byte*)a+4)) = 0;
        *((int*)((byte*)a+8)) = 0;
        *((int*)((byte*)a+0xc)) = 0;
        *((int*)((byte*)a+0x10)) = 0;
        *((int*)((byte*)a+0x14)) = 0;
        return a;
    }

    /// <summary>
    /// Forwards to qag with the item.
    /// </summary>
    internal static void TreeItemApply(CxTreeItem* a)
    {
        qag(a);
    }

    /// <summary>
    /// Returns true only when the flags are exactly -1, with all 32 bits set. For example,
    /// 0x7FFFFFFF returns false. The item pointer is not used.
    /// </summary>
    internal static bool IsAllTypesDisplayed(CxTreeItem* a, int lTypeDisplayFlags)
    {
        bool returnValue;
        if( -1 ==  lTypeDisplayFlags)
        {
            returnValue = true;
        }
        else
        {
            returnValue = false;
        }
        return returnValue;
    }

    /// <summary>
    /// The int at offset 4 is used as the comparison function for qsort. When it is zero, the
    /// children keep their order.
    /// </summary>
    internal static void SortTreeItemChildren(CxTreeItem* a)
    {
        if(*((int*)((byte*)a+4)) !=  0)
        {
            // Sorts the array whose address is at offset 0x1c, with the element count at offset
            // 0x18, in 4-byte entries.
            qsort(*((int*)((byte*)a+0x1c)), (uint)(*((int*)((byte*)a+0x18))), 4u, *((int*)((byte*)a+4)));
        }
    }

    /// <summary>
    /// Writes six ints at offsets 0x44 through 0x58 in the order X, Y, Z, width, height, angle.
    /// Width and height are stored bit for bit, so 0xFFFFFFFF becomes -1.
    /// </summary>
    internal static void SetTreeItemPosition(CxTreeItem* a, int lItemX, int lItemY, int lItemZ, uint nWidth, uint nHeight, 
            int lAngle)
    {
        *((int*)((byte*)a+0x44)) = (lItemX);
        *((int*)((byte*)a+0x48)) = (lItemY);
        *((int*)((byte*)a+0x4c)) = (lItemZ);
        *((int*)((byte*)a+0x50)) = ((int)nWidth);
        *((int*)((byte*)a+0x54)) = ((int)nHeight);
        *((int*)((byte*)a+0x58)) = (lAngle);
    }

    /// <summary>
    /// The secondary ID is a string embedded at offset 0x28 of the item. oiv is called with that
    /// string and the new value.
    /// </summary>
    internal static void SetTreeItemSecondaryID(CxTreeItem* a, std.ct* sSecondaryID)
    {
        oiv((std.ct*)((byte*)a+0x28), sSecondaryID);
    }

}
