/*
 * Connects gateway objects to the objects that own them by reading pointers at fixed byte offsets
 * and passing completion results on, and wraps a few Win32 calls for event handles and library
 * loading. Most Cgw* handlers read the owner pointer stored at offset 20 of the gateway object and
 * forward the result; only the login handlers convert it with ConvertToCqResult first. The
 * recorder helpers keep a nesting counter of descriptions and a flag-guarded debug entity inside
 * one large recorder block. The remaining methods are container plumbing over begin, end and
 * capacity-end pointers at offsets 4, 8 and 12, with 88-byte DbInfoBox and 104-byte DriveInfoBox
 * elements.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Classifies a message by its nType alone: every listed type code gives true and any other
    /// value gives false. The separate 2120 and 213 cases return the same result as the grouped
    /// ones, so adding a code to any branch has the same effect.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qup(CqRecorder* e, s_QS_MSG* Msg)
    {
        bool ret = default;
        switch (Msg->nType)
        {
            case 10215: 
            case 10216: 
            case 10009: 
            case 10006: 
            case 10000: 
            case 14000: 
            case 10202: 
            case 10203: 
            case 10204: 
            case 10210: 
            case 10212: 
            case 10209: 
                ret = true;
                break;

            case 2120: 
                ret = true;
                break;
            case 213: 
                ret = true;
                break;
            default: 
                ret = false;
                break;
        }
        return ret;
    }

    /// <summary>
    /// Returns the debug stream pointer stored inside the recorder block at offset 51600; the
    /// pointer is read as-is, so it is null if that slot was never filled.
    /// </summary>
    internal static unsafe s_DebugStream* qut(CqRecorder* e)
    {
        return *(s_DebugStream**)(((byte*)e) + 51600);
    }

    /// <summary>
    /// The native event handle sits at offset 4 of the wait-handle structure, and all three event
    /// helpers here read it from that offset.
    /// </summary>
    internal static unsafe void qva(s_QS_WaitHandle* handle)
    {
        SetEvent(*(void**)((byte*)handle + 4));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qvb(s_QS_WaitHandle* handle)
    {
        // Reports success only when ResetEvent returns exactly 1.
        return ResetEvent(*(void**)((byte*)handle + 4)) == 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qvd(s_QS_WaitHandle* handle, uint milSeconds)
    {
        bool ret = default;
        // WaitForSingleObject returns 0 when the object is signaled, so a timeout after milSeconds
        // or a failed wait both give false.
        if (WaitForSingleObject(*(void**)((byte*)handle + 4), milSeconds) == 0)
        {
            ret = true;
        }
        else
        {
            ret = false;
        }
        return ret;
    }

    internal static unsafe uint qvf(sbyte* pathToLib)
    {
        uint ret = default;
        // The module handle comes back as a uint; 0 means the load failed and is returned
        // unchanged to the caller.
        ret = LoadLibraryA(pathToLib);
        if (ret != 0)
            DisableThreadLibraryCalls(ret);
        return ret;
    }

    internal static unsafe void qvg(CqRecorder* e)
    {
        // Both loaders read the same DLL descriptor pointer from offset 51308; QS_LoadDLLFunctions
        // runs before QSI_LoadFunctions.
        QS_LoadDLLFunctions(*(s_CqrDLL**)(((byte*)e) + 51308));
        QSI_LoadFunctions(*(s_CqrDLL**)(((byte*)e) + 51308));
    }

    internal static unsafe void qvi(CqRecorder* e, sbyte* pszDescription)
    {
        // Opens one nesting level: the description goes through qvl first, then is kept in a
        // 50-slot table of 1024-byte entries starting at offset 20. The slot index is the depth
        // counter at 51224, so depth 3 writes to offset 20 + 3*1024 = 3092. The table ends at 20 +
        // 50*1024 = 51220, just below the counter.
        qvl(e, pszDescription);
        // Past 50 levels nothing is stored, but the counter below still increments, so qvj calls
        // stay balanced with qvi calls.
        if ((uint)(*(int*)((byte*)e + 51224)) < 50)
        {
            // strncpy copies at most 1024 bytes; a description of 1024 or more characters fills
            // the slot with no terminator.
            strncpy((sbyte*)((((byte*)e + 20) + (*(int*)((byte*)e + 51224) * 1024))), pszDescription, 1024);
        }
        *(int*)((byte*)e + 51224) = *(int*)((byte*)e + 51224) + 1;
    }

    internal static unsafe void qvj(CqRecorder* e, sbyte* pszDescription)
    {
        *(int*)((byte*)e + 51224) = *(int*)((byte*)e + 51224) - 1;
        qvl(e, pszDescription);
    }

    internal static unsafe void qvk(CqRecorder* e, sbyte* pszDescription)
    {
        // Logs a description without changing the nesting depth.
        qvl(e, pszDescription);
    }

    internal static unsafe void qwc(CqRecorder* e, e_QS_RESULT Result)
    {
    }

    internal static unsafe void qwd(CqRecorder* e, e_QS_RESULT Result)
    {
    }

    internal static unsafe s_DebugEntity* qwe(CqRecorder* e)
    {
        s_DebugEntity* ret = default;
        // The debug entity is embedded at offset 51604 rather than pointed to, and its address is
        // handed out only while the flag byte at 51274 is nonzero; otherwise callers get null.
        ret = *(byte*)((byte*)e + 51274) != 0 ? ((s_DebugEntity*)(((byte*)e) + 51604)) : null;
        return ret;
    }

    internal static unsafe int qwf(void* pItem, void* pKey)
    {
        int ret = default;
        // Match callback that tests equality only: 0 when the item's leading int equals the key
        // value carried in the pointer itself, 1 otherwise. It gives no ordering, so it suits only
        // searches that look for an equal entry.
        if ((uint)(*(int*)pItem) == ((uint)pKey))
        {
            ret = 0;
        }
        else
        {
            ret = 1;
        }
        return ret;
    }

    internal static unsafe int qwg(void* pItem, void* pKey)
    {
        int ret = default;
        s_LockThisDependant* item = default;
        item = ((s_LockThisDependant*)pItem);
        s_LockThisDependant* key = default;
        key = ((s_LockThisDependant*)pKey);
        // Treats both structures as unordered pairs of ints at offsets 0 and 4: item (5, 7)
        // matches key (5, 7) and also key (7, 5), while (5, 7) against (5, 8) returns 1.
        if (*(int*)((byte*)item + 4) == *(int*)((byte*)key + 4) && *(int*)item == *(int*)key || *(int*)((byte*)item + 4) == *(int*)key && *(int*)item == *(int*)((byte*)key + 4))
        {
            ret = 0;
        }
        else
        {
            ret = 1;
        }
        return ret;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qwj(CqLockThis* e)
    {
        // True when the 32-bit field at offset 4 of the lock object is nonzero.
        return *(uint*)((byte*)e + 4) != 0;
    }

    internal static unsafe void qwt(CqLockThis* e, s_LockThisInformation* pInformation, uint ThreadId)
    {
    }

    internal static unsafe void qxa(CgwLogin* e, e_QS_RESULT result, s_QS_MoreInfoLogin* pMoreInfoLogin)
    {
        // The login handlers forward to the user manager at offset 20 and are the only handlers
        // here that turn the QS result into a CQ result before passing it on.
        qxm(*(CqUserMgr**)((byte*)e + 20), ConvertToCqResult(result), pMoreInfoLogin);
    }

    internal static unsafe void qxb(CgwLogin* e, e_QS_RESULT result)
    {
        qxn(*(CqUserMgr**)((byte*)e + 20), ConvertToCqResult(result));
    }

    internal static unsafe void qxc(CgwLogin* e, e_QS_RESULT result)
    {
        qxr(*(CqUserMgr**)((byte*)e + 20), ConvertToCqResult(result));
    }

    internal static unsafe void qxd(CgwLogin* e, e_QS_RESULT result, s_QS_MoreInfoGetCurrentUserDetails* pUserDetails)
    {
        qxk(*(CqUserMgr**)((byte*)e + 20), ConvertToCqResult(result), pUserDetails);
    }

    internal static unsafe void rjy(CqGettingStatus* e, e_CQ_RESULT result, s_QS_MoreInfoGettingStatus* pMoreInfoGettingStatus)
    {
        // Receives a status result and ignores it.
        return;
    }

    internal static unsafe void rkc(CgwGettingStatus* e, e_QS_RESULT result, s_QS_MoreInfoGettingStatus* pMoreInfoGettingStatus)
    {
        // The status handlers below pass the QS result unchanged, together with their detail
        // structures, to the status object at offset 20.
        rks(*(CqGetStatus**)((byte*)e + 20),result, pMoreInfoGettingStatus);
    }

    internal static unsafe void rkd(CgwGettingStatus* e, e_QS_RESULT result, s_QS_MoreInfoRecordingStatus* pMoreInfoRecordingStatus)
    {
        rkt(*(CqGetStatus**)((byte*)e + 20),result, pMoreInfoRecordingStatus);
    }

    internal static unsafe void rke(CgwGettingStatus* e, e_QS_RESULT result, s_QS_MoreInfoSchedulerStatus* pMoreInfoSchedulerStatus)
    {
        rla(*(CqGetStatus**)((byte*)e + 20),result, pMoreInfoSchedulerStatus);
    }

    internal static unsafe void rkf(CgwGettingStatus* e, e_QS_RESULT result, s_QS_MoreInfoThirdPartyStatus* pMoreInfoThirdPartyStatus)
    {
        rlc(*(CqGetStatus**)((byte*)e + 20),result, pMoreInfoThirdPartyStatus);
    }

    internal static unsafe void rkg(CgwGettingStatus* e, e_QS_RESULT result, s_QS_DeviceAddress* pDeviceAddress, s_QS_MoreInfoDeviceStatus* pMoreInfoDeviceStatus)
    {
        rkx(*(CqGetStatus**)((byte*)e + 20),result, pDeviceAddress, pMoreInfoDeviceStatus);
    }

    internal static unsafe void rkh(CgwGettingStatus* e, e_QS_RESULT eResult, s_QS_MoreInfoClusterStatus* pMoreInfo)
    {
        rky(*(CqGetStatus**)((byte*)e + 20),eResult, pMoreInfo);
    }

    internal static unsafe void rki(CgwGettingStatus* e, e_QS_RESULT eResult, s_QS_MoreInfoClusterCollectionStatus* pMoreInfo)
    {
        rkz(*(CqGetStatus**)((byte*)e + 20), eResult, pMoreInfo);
    }

    internal static unsafe void rkj(CgwGettingStatus* e, e_QS_RESULT result, s_QS_MoreInfoSiteStatus* pMoreInfoSiteStatus)
    {
        rku(*(CqGetStatus**)((byte*)e + 20), result, pMoreInfoSiteStatus);
    }

    internal static unsafe void rkk(CgwGettingStatus* e, e_QS_RESULT result, s_QS_MoreInfoControlStatus* pMoreInfoControlStatus)
    {
        rkv(*(CqGetStatus**)((byte*)e + 20), result, pMoreInfoControlStatus);
    }

    internal static unsafe void rkl(CgwGettingStatus* e, e_QS_RESULT result, s_QS_MoreInfoAlarmStatus* pMoreInfo)
    {
        rkw(*(CqGetStatus**)((byte*)e + 20),result, pMoreInfo);
    }

    internal static unsafe void rkm(CgwGettingStatus* e, e_QS_RESULT result, s_QS_MoreInfoSwitcherStatus* pMoreInfoStatus)
    {
        rlb(*(CqGetStatus**)((byte*)e + 20),result, pMoreInfoStatus);
    }

    internal static unsafe void rkn(CgwGettingStatus* e, s_QS_MSG* msg)
    {
        // Only the request context ID from the message is forwarded; the message result is not
        // read.
        rld(*(CqGetStatus**)((byte*)e + 20), msg->nRequestContextID);
    }

    internal static unsafe s_QS_LinkToConductor* rlf(CqSite* e)
    {
        s_QS_LinkToConductor* ret = default;
        // The conductor link is read from offset 768 of the site object.
        ret = *(s_QS_LinkToConductor**)((byte*)e + 768);
        return ret;
    }

    internal static unsafe s_QS_AudioOutput* rlk(CgwAudioOutput* e, s_QS_LinkToConductor* hLinkToRemoteSpeakerConductor, s_QS_DeviceAddress* pRemoteSpeakerDevAddr)
    {
        s_QS_AudioOutput* ret = default;
        // The audio gateway is reinterpreted as a CqGateway so the shared gateway routine tcv can
        // open the remote speaker output.
        ret = tcv(((CqGateway*)e), hLinkToRemoteSpeakerConductor, pRemoteSpeakerDevAddr);
        return ret;
    }

    internal static unsafe void rlo(CgwAudioOutput* e, e_QS_RESULT result)
    {
        // Each audio handler forwards its result to the audio output object stored at offset 20.
        rma(*(CqAudioOutput**)((byte*)e + 20), result);
    }

    internal static unsafe void rlp(CgwAudioOutput* e, e_QS_RESULT result)
    {
        rmb(*(CqAudioOutput**)((byte*)e + 20), result);
    }

    internal static unsafe void rlq(CgwAudioOutput* e, e_QS_RESULT result)
    {
        rmc(*(CqAudioOutput**)((byte*)e + 20), result);
    }

    internal static unsafe void rlr(CgwAudioOutput* e, e_QS_RESULT result)
    {
        rmd(*(CqAudioOutput**)((byte*)e + 20), result);
    }

    internal static unsafe void rnb(CgwRect* e, e_QS_RESULT result)
    {
        // The rectangle handlers forward to the object at offset 20; the ones that receive a whole
        // message take the result from pMsg->eResult and cast it back to e_QS_RESULT.
        rod(*(CqRect**)((byte*)e + 20), result);
    }

    internal static unsafe void rnc(CgwRect* e, e_QS_RESULT result)
    {
        roe(*(CqRect**)((byte*)e + 20), result);
    }

    internal static unsafe void rnd(CgwRect* e, e_QS_RESULT result)
    {
        rof(*(CqRect**)((byte*)e + 20), result);
    }

    internal static unsafe void rne(CgwRect* e, s_QS_MSG* pMsg)
    {
        roi(*(CqRect**)((byte*)e + 20), ((e_QS_RESULT)(pMsg->eResult)));
    }

    internal static unsafe void rnf(CgwRect* e, s_QS_MSG* pMsg)
    {
        rog(*(CqRect**)((byte*)e + 20), ((e_QS_RESULT)(pMsg->eResult)));
    }

    internal static unsafe void rng(CgwRect* e, s_QS_MSG* pMsg)
    {
        roh(*(CqRect**)((byte*)e + 20), ((e_QS_RESULT)(pMsg->eResult)));
    }

    internal static unsafe void rnh(CgwRect* e, e_QS_RESULT result)
    {
        roj(*(CqRect**)((byte*)e + 20), result);
    }

    internal static unsafe void rni(CgwRect* e, e_QS_RESULT result)
    {
        rok(*(CqRect**)((byte*)e + 20), result);
    }

    internal static unsafe void rnj(CgwRect* e, s_QS_MSG* pMsg)
    {
        rol(*(CqRect**)((byte*)e + 20), ((e_QS_RESULT)(pMsg->eResult)));
    }

    internal static unsafe void rnk(CgwRect* e, s_QS_MSG* pMsg)
    {
        roo(*(CqRect**)((byte*)e + 20), ((e_QS_RESULT)(pMsg->eResult)));
    }

    internal static unsafe void rnl(CgwRect* e, s_QS_MSG* pMsg)
    {
        rom(*(CqRect**)((byte*)e + 20), ((e_QS_RESULT)(pMsg->eResult)));
    }

    internal static unsafe void rnm(CgwRect* e, s_QS_MSG* pMsg)
    {
        ron(*(CqRect**)((byte*)e + 20), ((e_QS_RESULT)(pMsg->eResult)));
    }

    internal static unsafe s_DebugEntity* roq(CqSite* e)
    {
        s_DebugEntity* ret = default;
        // Returns the debug entity pointer stored at offset 20 of the site, unlike qwe, which
        // returns the address of an embedded entity.
        ret = *(s_DebugEntity**)((byte*)e + 20);
        return ret;
    }

    internal static unsafe s_QS_LinkToTx* rpe(CgwSite* e, e_QS_SiteType eSiteType, s_QS_SiteID* pSiteID, s_QS_ConductorPort* pConductorPort, s_QS_UserID* pUserID, uint nMacroContextID, sbyte* szCaller)
    {
        s_QS_LinkToTx* ret = default;
        // A user ID counts as given only when the pointer is non-null and its int at offset 8 is
        // nonzero; then the user-specific variant is used. Otherwise the anonymous variant is
        // used, which is also the only path that receives szCaller.
        if (pUserID != null && *(int*)((byte*)pUserID + 8) != 0)
        {
            ret = tfe(((CqGateway*)e), eSiteType, pSiteID, pConductorPort, pUserID, nMacroContextID);
        }
        else
        {
            ret = suu(((CqGateway*)e), eSiteType, pSiteID, pConductorPort, nMacroContextID, szCaller);
        }
        return ret;
    }

    internal static unsafe s_QS_LinkToAssistant* rpf(CgwSite* e, byte* ipSite, e_QS_SiteType eSiteType, s_QS_SiteID* pSiteId, s_QS_UserID* pUserID, uint nMacroContextID)
    {
        s_QS_LinkToAssistant* ret = default;
        // Same user-ID test as rpe, choosing between the user-specific and anonymous assistant
        // link.
        if (pUserID != null && *(int*)((byte*)pUserID + 8) != 0)
        {
            ret = tfg(((CqGateway*)e), ipSite, eSiteType, pSiteId, pUserID, nMacroContextID);
        }
        else
        {
            ret = swc(((CqGateway*)e), ipSite, eSiteType, pSiteId, nMacroContextID);
        }
        return ret;
    }

    internal static unsafe s_QS_LinkToConductor* rpg(CgwSite* e, byte* ipSite, e_QS_SiteType eSiteType, s_QS_SiteID* pSiteId, s_QS_UserID* pUserID, uint nMacroContextID)
    {
        s_QS_LinkToConductor* ret = default;
        // Same user-ID test, choosing how the conductor link is opened.
        if (pUserID != null && *(int*)((byte*)pUserID + 8) != 0)
        {
            ret = tff(((CqGateway*)e), ipSite, eSiteType, pSiteId, pUserID, nMacroContextID);
        }
        else
        {
            ret = syk(((CqGateway*)e), ipSite, eSiteType, pSiteId, nMacroContextID);
        }
        return ret;
    }

    internal static unsafe s_QS_LinkToSite* rph(CgwSite* e, e_QS_SiteType eSiteType, s_QS_SiteID* pSiteID, s_QS_UserID* pUserID, uint nMacroContextID)
    {
        s_QS_LinkToSite* ret = default;
        // Same user-ID test, choosing how the site link is opened.
        if (pUserID != null && *(int*)((byte*)pUserID + 8) != 0)
        {
            ret = tfh(((CqGateway*)e), eSiteType, pSiteID, pUserID, nMacroContextID);
        }
        else
        {
            ret = suw(((CqGateway*)e), eSiteType, pSiteID, nMacroContextID);
        }
        return ret;
    }

    internal static unsafe void rpt(CgwSite* e, e_QS_RESULT result)
    {
        // The site handlers below forward to the site object at offset 20, keeping the QS result
        // type.
        rrf(*(CqSiteSC**)((byte*)e + 20), result);
    }

    internal static unsafe void rpu(CgwSite* e, e_QS_RESULT result, s_QS_LinkToTx* hTxConnection)
    {
        rri(*(CqSiteSC**)((byte*)e + 20),result, hTxConnection);
    }

    internal static unsafe void rpv(CgwSite* e, s_QS_MSG* pMsg)
    {
        // Both the message result and its request context ID are forwarded, so the receiver can
        // match the reply to its request.
        rrj(*(CqSiteSC**)((byte*)e + 20),((e_QS_RESULT)(pMsg->eResult)), pMsg->nRequestContextID);
    }

    internal static unsafe void rpw(CgwSite* e, e_QS_RESULT result)
    {
        rrm(*(CqSiteSC**)((byte*)e + 20), result);
    }

    internal static unsafe void rpx(CgwSite* e, e_QS_RESULT result)
    {
        rrl(*(CqSiteSC**)((byte*)e + 20), result);
    }

    internal static unsafe void rpy(CgwSite* e, e_QS_RESULT result)
    {
        rrk(*(CqSiteSC**)((byte*)e + 20), result);
    }

    internal static unsafe void rpz(CgwSite* e, e_QS_RESULT result)
    {
        rrn(*(CqSiteSC**)((byte*)e + 20), result);
    }

    internal static unsafe void rqa(CgwSite* e, e_QS_RESULT result, s_QS_MoreInfoGetTxDeviceMap* pMoreInfo)
    {
        rrt(*(CqSiteSC**)((byte*)e + 20),result, pMoreInfo);
    }

    internal static unsafe void rqb(CgwSite* e, e_QS_RESULT result, s_QS_MoreInfoGetSiteDeviceMap* pMoreInfo)
    {
        rru(*(CqSiteSC**)((byte*)e + 20),result, pMoreInfo);
    }

    internal static unsafe void rqc(CgwSite* e, e_QS_RESULT result, s_QS_MoreInfoGetListOfControls* pMoreInfo)
    {
        rrv(*(CqSiteSC**)((byte*)e + 20),result, pMoreInfo);
    }

    internal static unsafe void rqd(CgwSite* e, e_QS_RESULT result, s_QS_MoreInfoGetListOfDBs* pMoreInfo)
    {
        rrw(*(CqSiteSC**)((byte*)e + 20),result, pMoreInfo);
    }

    internal static unsafe void rqe(CgwSite* e, e_QS_RESULT result, s_QS_MoreInfoGetDriveInformation* pMoreInfo, uint requestContextId)
    {
        rrx(*(CqSiteSC**)((byte*)e + 20),result, pMoreInfo, requestContextId);
    }

    internal static unsafe void rqf(CgwSite* e, e_QS_RESULT Result, s_QS_MoreInfoGetListOfMacros* pMoreInfo)
    {
        rry(*(CqSiteSC**)((byte*)e + 20),Result, pMoreInfo);
    }

    internal static unsafe void rqg(CgwSite* e, e_QS_RESULT result, s_QS_MoreInfoUserChanged* pMoreInfo)
    {
        rrz(*(CqSiteSC**)((byte*)e + 20), result, pMoreInfo);
    }

    internal static unsafe void rqh(CgwSite* e, e_QS_RESULT result, s_QS_MoreInfoGroupChanged* pMoreInfo)
    {
        rsa(*(CqSiteSC**)((byte*)e + 20), result, pMoreInfo);
    }

    internal static unsafe void rqi(CgwSite* e, e_QS_RESULT result, s_QS_MoreInfoActionListChanged* pMoreInfo)
    {
        rsb(*(CqSiteSC**)((byte*)e + 20), result, pMoreInfo);
    }

    internal static unsafe void rqj(CgwSite* e, e_QS_RESULT result, s_QS_MoreInfoGroupActionsChanged* pMoreInfo)
    {
        rsd(*(CqSiteSC**)((byte*)e + 20), result, pMoreInfo);
    }

    internal static unsafe void rqk(CgwSite* e, e_QS_RESULT result, s_QS_MoreInfoTxDeviceMapChanged* pMoreInfo, s_QS_DeviceAddress* pDeviceAddress)
    {
        rsc(*(CqSiteSC**)((byte*)e + 20), result, pMoreInfo, pDeviceAddress);
    }

    internal static unsafe void rql(CgwSite* e, e_QS_RESULT Result)
    {
        // These three handlers drop the result and only notify the site object.
        rro(*(CqSiteSC**)((byte*)e + 20));
    }

    internal static unsafe void rqm(CgwSite* e, e_QS_RESULT Result)
    {
        rrp(*(CqSiteSC**)((byte*)e + 20));
    }

    internal static unsafe void rqn(CgwSite* e, e_QS_RESULT Result)
    {
        rrq(*(CqSiteSC**)((byte*)e + 20));
    }

    internal static unsafe void rqo(CgwSite* e, e_QS_RESULT eResult, s_QS_MoreInfoDBStatusChanged* pMoreInfo)
    {
        rsl(*(CqSiteSC**)((byte*)e + 20),eResult, pMoreInfo);
    }

    internal static unsafe void rqp(CgwSite* e, e_QS_RESULT eResult, s_QS_MoreInfoGetTxInputSettings* pMoreInfoGetTxInputSettings)
    {
        rrr(*(CqSiteSC**)((byte*)e + 20),eResult, pMoreInfoGetTxInputSettings);
    }

    internal static unsafe void rqq(CgwSite* e, s_QS_MSG* pMsg)
    {
        // Only the request context ID is forwarded; the message result is not passed on.
        rsm(*(CqSiteSC**)((byte*)e + 20), pMsg->nRequestContextID);
    }

    internal static unsafe void rqs(CgwSite* e, e_QS_RESULT result, s_QS_LinkToConductor* hConductorConnection, s_QS_MoreInfoConnectToConductor* pMoreInfo)
    {
        rrg(*(CqSiteSC**)((byte*)e + 20), result, hConductorConnection, pMoreInfo);
    }

    internal static unsafe void rqt(CgwSite* e, e_QS_RESULT result, s_QS_MoreInfoGetConductorPortsForTx* pMoreInfo)
    {
        rrh(*(CqSiteSC**)((byte*)e + 20),result, pMoreInfo);
    }

    internal static unsafe s_QS_Action* rsg(CqSite* e, int nIndex)
    {
        s_QS_Action* ret = default;
        // Bounds-checked lookup into the action array: the count is at offset 32 and the array
        // pointer at offset 28, with 28-byte entries. Index 2 gives base + 56; a negative index or
        // one at or past the count gives null.
        ret = ((0 <= nIndex && nIndex < *(int*)((byte*)e + 32))) ? ((s_QS_Action*)((((sbyte*)(*(void**)((byte*)e + 28))) + (nIndex * 28)))) : null;
        return ret;
    }

    internal static unsafe void rsi(CqSite* e, s_QS_SiteInfo* pSiteInfo)
    {
        // A null destination is ignored; otherwise the structure is zeroed first so that any field
        // not copied below reads as zero.
        if (pSiteInfo != null)
        {
            memset(pSiteInfo, 0, (uint)sizeof(s_QS_SiteInfo));
            pSiteInfo->nType = *(e_QS_SiteType*)((byte*)e + 456);
            QSR_CopySiteID((s_QS_SiteID*)((((byte*)(pSiteInfo)) + 4)), ((s_QS_SiteID*)((((byte*)e) + 460))));
            memcpy((((sbyte*)(pSiteInfo)) + 12), (((byte*)e) + 468), 16);
            // strcpy has no length limit, so the destination field must hold the whole name stored
            // at offset 484.
            strcpy((((sbyte*)(pSiteInfo)) + 28), ((sbyte*)((((byte*)e) + 484))));
        }
    }

    internal static unsafe void rsr(CqSyncSite* e, CqaSite* __unnamed000, e_CQ_RESULT result)
    {
        *(e_CQ_RESULT*)((byte*)e + 16) = result;
        tfx(((RequestSyncer*)((byte*)e + 8)), ((uint)(1)));
    }

    internal static unsafe void rst(CqSyncSite* e, CqaSite* __unnamed000, e_CQ_RESULT result)
    {
        *(e_CQ_RESULT*)((byte*)e + 16) = result;
        // Same store-then-signal order as rsr, with completion code 2.
        tfx(((RequestSyncer*)((byte*)e + 8)), ((uint)(2)));
    }

    internal static unsafe void rtm(std.abf* e)
    {
        // Destructor chain: each layer casts to its base type and calls the base destructor, down
        // to mkh on the iterator base.
        rts(((std.abl*)e));
    }

    internal static unsafe void rtn(std.abg* e)
    {
        rtm(((std.abf*)e));
    }

    internal static unsafe void rto(std.abh* e)
    {
        rtn(((std.abg*)e));
    }

    internal static unsafe void rtp(std.abi* e)
    {
        // Second destructor chain of the same shape, ending in rtw and then mkh.
        rtw(((std.abm*)e));
    }

    internal static unsafe void rtq(std.abj* e)
    {
        rtp(((std.abi*)e));
    }

    internal static unsafe void rtr(std.abk* e)
    {
        rtq(((std.abj*)e));
    }

    internal static unsafe void rts(std.abl* e)
    {
        mkh(((std._Iterator_base12*)e));
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.abg* rtu(std.abg* e, std.abg* A_0)
    {
        // Assignment through the layers: each casts both operands to its base, delegates, and
        // returns the left operand so calls can be chained.
        rtt(((std.abf*)e), ((std.abf*)A_0));
        return e;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.abh* rtv(std.abh* e, std.abh* A_0)
    {
        rtu(((std.abg*)e), ((std.abg*)A_0));
        return e;
    }

    internal static unsafe void rtw(std.abm* e)
    {
        mkh(((std._Iterator_base12*)e));
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.abj* rty(std.abj* e, std.abj* A_0)
    {
        rtx(((std.abi*)e), ((std.abi*)A_0));
        return e;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.abk* rtz(std.abk* e, std.abk* A_0)
    {
        rty(((std.abj*)e), ((std.abj*)A_0));
        return e;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.abl* rua(std.abl* e, std.abl* A_0)
    {
        // Assignment at the iterator base is done by mkf; the two iterator kinds share it.
        mkf(((std._Iterator_base12*)e), ((std._Iterator_base12*)A_0));
        return e;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.abm* rub(std.abm* e, std.abm* A_0)
    {
        mkf(((std._Iterator_base12*)e), ((std._Iterator_base12*)A_0));
        return e;
    }

    internal static unsafe void ruc(std.abd* e, std.abd* _Right)
    {
        // Move construction: after the container base is handled by tji, the begin, end and
        // capacity-end pointers are taken over and the source's are nulled, so the source is left
        // empty and its teardown has no elements left to free.
        tji(((std._Container_base12*)e), ((std._Container_base12*)_Right));
        *(DbInfoBox**)((byte*)e + 4) = *(DbInfoBox**)((byte*)_Right + 4);
        *(DbInfoBox**)((byte*)e + 8) = *(DbInfoBox**)((byte*)_Right + 8);
        *(DbInfoBox**)((byte*)e + 12) = *(DbInfoBox**)((byte*)_Right + 12);
        *(DbInfoBox**)((byte*)_Right + 4) = default;
        *(DbInfoBox**)((byte*)_Right + 8) = default;
        *(DbInfoBox**)((byte*)_Right + 12) = default;
    }

    internal static unsafe uint rud(std.abd* e)
    {
        uint ret = default;
        // Capacity in elements: (capacity end - begin) / 88, e.g. a 440-byte block gives 5.
        ret = ((uint)((int)((*(byte**)((byte*)e + 12) - *(byte**)((byte*)e + 4)) / 88)));
        return ret;
    }

    internal static unsafe uint rug(std.abd* e)
    {
        uint ret = default;
        // Element count: (end - begin) / 88.
        ret = ((uint)((int)((*(byte**)((byte*)e + 8) - *(byte**)((byte*)e + 4)) / 88)));
        return ret;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ruh(std.abd* e)
    {
        // Empty exactly when begin equals end; null pointers on both sides also count as empty.
        return *(DbInfoBox**)((byte*)e + 4) == *(DbInfoBox**)((byte*)e + 8);
    }

    internal static unsafe void rui(std.abd* e)
    {
        // Destroys the element range through ruk, then sets end back to begin; the allocated block
        // is kept, so capacity does not change.
        tiq(((std._Container_base12*)e));
        ruk(e, *(DbInfoBox**)((byte*)e + 4), *(DbInfoBox**)((byte*)e + 8));
        *(DbInfoBox**)((byte*)e + 8) = *(DbInfoBox**)((byte*)e + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool rul(std.abd* e, DbInfoBox* _Ptr)
    {
        // Tests whether the pointer lies in the live range [begin, end); the end pointer itself is
        // outside.
        return ((void*)_Ptr) < *(void**)((byte*)e + 8) && *(void**)((byte*)e + 4) <= ((void*)_Ptr);
    }

    internal static unsafe void rum(std.abd* e, uint _Count)
    {
        // Grows only when the unused capacity is smaller than the request. For size 3, capacity 4
        // and a request of 2: unused 1 < 2, so rvw reallocates to rvv(5) = 6.
        if (rvt(e) < _Count)
        {
            // rvx is called when the request is larger than the room left under rvu's limit.
            if (rvu(e) - rug(e) < _Count)
                rvx(e);
            rvw(e, rvv(e, rug(e) + _Count));
        }
    }

    internal static unsafe std.abn* rup(std.abn* e)
    {
        return e;
    }

    internal static unsafe void rus(std.abp* e, std.abq* A_0)
    {
    }

    internal static unsafe std.abq* rut(std.abp* e, std.abq* m)
    {
        // Runs rwb on m and returns m as the result.
        rwb(m);
        var ret = m;
        return ret;
    }

    internal static unsafe void ruv(std.abq* e, DbInfoBox* _Ptr, uint _Count)
    {
        // Frees through the base allocator; the count is passed on but rvy does not use it.
        rvy(((std.abn*)e), _Ptr, _Count);
    }

    internal static unsafe void ruw(std.abe* e, std.abe* _Right)
    {
        // Same move construction as ruc, for 104-byte DriveInfoBox elements.
        tji(((std._Container_base12*)e), ((std._Container_base12*)_Right));
        *(DriveInfoBox**)((byte*)e + 4) = *(DriveInfoBox**)((byte*)_Right + 4);
        *(DriveInfoBox**)((byte*)e + 8) = *(DriveInfoBox**)((byte*)_Right + 8);
        *(DriveInfoBox**)((byte*)e + 12) = *(DriveInfoBox**)((byte*)_Right + 12);
        *(DriveInfoBox**)((byte*)_Right + 4) = default;
        *(DriveInfoBox**)((byte*)_Right + 8) = default;
        *(DriveInfoBox**)((byte*)_Right + 12) = default;
    }

    internal static unsafe uint rux(std.abe* e)
    {
        uint ret = default;
        // Capacity in elements with 104-byte entries: a 520-byte block gives 5.
        ret = ((uint)((int)((*(byte**)((byte*)e + 12) - *(byte**)((byte*)e + 4)) / 104)));
        return ret;
    }

    internal static unsafe uint rva(std.abe* e)
    {
        uint ret = default;
        ret = ((uint)((int)((*(byte**)((byte*)e + 8) - *(byte**)((byte*)e + 4)) / 104)));
        return ret;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool rvb(std.abe* e)
    {
        // Empty exactly when begin equals end.
        return *(DriveInfoBox**)((byte*)e + 4) == *(DriveInfoBox**)((byte*)e + 8);
    }

    internal static unsafe void rvc(std.abe* e)
    {
        // Destroys the elements and resets end to begin while keeping the block, as rui does.
        tiq(((std._Container_base12*)e));
        rve(e, *(DriveInfoBox**)((byte*)e + 4), *(DriveInfoBox**)((byte*)e + 8));
        *(DriveInfoBox**)((byte*)e + 8) = *(DriveInfoBox**)((byte*)e + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool rvf(std.abe* e, DriveInfoBox* _Ptr)
    {
        // Tests whether the pointer lies in [begin, end).
        return ((void*)_Ptr) < *(void**)((byte*)e + 8) && *(void**)((byte*)e + 4) <= ((void*)_Ptr);
    }

    internal static unsafe void rvg(std.abe* e, uint _Count)
    {
        // Same growth rule as rum, using rwf for unused capacity and rwh for the new size.
        if (rwf(e) < _Count)
        {
            if (rwg(e) - rva(e) < _Count)
                rwj(e);
            rwi(e, rwh(e, rva(e) + _Count));
        }
    }

    internal static unsafe std.abt* rvj(std.abt* e)
    {
        return e;
    }

    internal static unsafe void rvm(std.abv* e, std.abw* A_0)
    {
    }

    internal static unsafe std.abw* rvn(std.abv* e, std.abw* m)
    {
        // Runs rwn on m and returns m, as rut does.
        rwn(m);
        var ret = m;
        return ret;
    }

    internal static unsafe void rvp(std.abw* e, DriveInfoBox* _Ptr, uint _Count)
    {
        rwk(((std.abt*)e), _Ptr, _Count);
    }

    internal static unsafe void rvq(std.abz* e)
    {
        // Both calls hand only the container base to tip.
        tip(((std._Container_base12*)e));
    }

    internal static unsafe void rvr(std.aca* e)
    {
        tip(((std._Container_base12*)e));
    }

    internal static unsafe uint rvt(std.abd* e)
    {
        uint ret = default;
        // Unused capacity: (capacity end - end) / 88.
        ret = ((uint)((int)((*(byte**)((byte*)e + 12) - *(byte**)((byte*)e + 8)) / 88)));
        return ret;
    }

    internal static unsafe uint rvv(std.abd* e, uint _Count)
    {
        // Grows by half the current capacity: capacity 10 gives 15, so a request of 12 gets 15 and
        // a request of 20 gets 20. When capacity + half would pass the limit from rvu, the result
        // is 0 and the request itself is used.
        var _Ceiling = rud(e);
        _Ceiling = rvu(e) - _Ceiling / 2 < _Ceiling ? 0 : _Ceiling + _Ceiling / 2;
        if (_Ceiling < _Count)
            _Ceiling = _Count;
        return _Ceiling;
    }

    internal static unsafe void rvy(std.abn* e, DbInfoBox* _Ptr, uint __unnamed001)
    {
        // The count is ignored; the block is released with a single delete of the pointer.
        delete(((void*)_Ptr));
    }

    internal static unsafe std.abq* rwb(std.abq* e)
    {
        rup(((std.abn*)e));
        return e;
    }

    internal static unsafe std.abq* rwb(std.abq* e, std.abn* _Right)
    {
        rup(((std.abn*)e), _Right);
        return e;
    }

    internal static unsafe DbInfoBox* rwc(std.abq* e, uint _Count)
    {
        // Allocates room for _Count elements through rwt on the allocator base.
        var ret = rwt(((std.abn*)e), _Count);
        return ret;
    }

    internal static unsafe std.abn* rwd(std.abn* e, std.abn* _Al)
    {
        // rws is called with the operands swapped, _Al first, and e is returned.
        rws(_Al, e);
        var ret = e;
        return ret;
    }

    internal static unsafe uint rwf(std.abe* e)
    {
        uint ret = default;
        // Unused capacity with 104-byte entries: (capacity end - end) / 104.
        ret = ((uint)((int)((*(byte**)((byte*)e + 12) - *(byte**)((byte*)e + 8)) / 104)));
        return ret;
    }
}
