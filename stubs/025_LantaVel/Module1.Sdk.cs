using System.Runtime.InteropServices;

// The native SDK's gateway requests that 025's Cgw* wrappers send (Module1.GatewayCallbacks.cs), forwarded to the SDK stand-in's
// gateway (QsApi.Gateway.cs); the SDK's helpers for site IDs, device addresses and device maps; its result
// conversion; its log (ODS) with the workstation's debug entity.
internal unsafe partial class Module1
{
    internal static e_QS_RESULT CqGatewayGetStatus(CqGateway* g, s_QS_LinkToConductor* hLinkToConductor, uint nFlags) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayAddClusterToCollection(CqGateway* g, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterID* pMapID, e_QS_ClusterType eClusterType) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayAddClusterBitmapToCollection(CqGateway* g, s_QS_LinkToConductor* hLinkToConductor, e_QS_ClusterType eClusterType, s_QS_ClusterID* pClusterID, e_QS_MapBitmapType eBitmapType) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayAddClusterBitmapToCollection(CqGateway* g, s_QS_LinkToConductor* hLinkToConductor, sbyte* pszBitmapFullPath) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayCreateCluster(CqGateway* g, s_QS_LinkToConductor* hLinkToConductor, e_QS_ClusterType eMapType, bool bReadOnly) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewaySetClusterSettings(CqGateway* g, s_QS_LinkToConductor* hLinkToConductor, e_QS_ClusterType eMapType, s_QS_ClusterSettings* pSettings, e_QS_SetRequest eRequest) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayCreateClusterCollection(CqGateway* g, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterCollectionID* pCollectionID, bool bReadOnly) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewaySetClusterCollection(CqGateway* g, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterCollection* pCollection, e_QS_SetRequest eRequest) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayGetListOfClustersInCollection(CqGateway* g, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterCollectionID* pMapCollectionID, bool bRootsOnly) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayGetListOfClustersInCollection(CqGateway* g, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterCollectionID* pMapCollectionID, bool bRootsOnly, bool bIgnoreAuthorization) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayGetClusterInCollection(CqGateway* g, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterCollectionID* pMapCollectionID, s_QS_ClusterID* pMapID) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayGetClusterInCollection(CqGateway* g, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterCollectionID* pMapCollectionID, s_QS_ClusterID* pMapID, bool bIgnoreAuthorization) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewaySetClusterInCollection(CqGateway* g, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterCollectionID* pMapCollectionID, s_QS_Cluster* pCluster, s_QS_ClusterItem** apClusterItems, sbyte* pszBitmapFullPath, e_QS_SetRequest eRequest) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayGetClusterBitmapInCollection(CqGateway* g, s_QS_LinkToConductor* hLinkToConductor, s_QS_ClusterCollectionID* pMapCollectionID, s_QS_ClusterID* pMapID, e_QS_MapBitmapType eBitmapType) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayGetCluster(CqGateway* g, s_QS_LinkToConductor* hLinkToConductorHandle, e_QS_ClusterType eMapType, bool bRootOnly) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayGetListOfConductors(CqGateway* g, uint nDeviceTypeBits) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayGetListOfTxs(CqGateway* g) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayGetListOfSites(CqGateway* g) { return QsApi.Gateway_GetListOfSites(g); }
    internal static e_QS_RESULT CqGatewayGetListOfAssistants(CqGateway* g) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayGetListOfWorkstations(CqGateway* g) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayGetConductorPortsForTx(CqGateway* g, e_QS_SiteType eTxType, s_QS_SiteID* pTxID, byte* ipTx) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayGetListOfRecordings(CqGateway* g) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayGetRecordingRange(CqGateway* g, s_QS_DeviceAddress* pDevAddr, s_QS_Time *RecordingTime, uint nRecordingDurationSeconds, e_QS_GetRecordingMode eGetRecordingMode, s_QS_UserID *pUserID) { return QsApi.Gateway_Unserved(g); }
    internal static e_QS_RESULT CqGatewayGetRecordingSite(CqGateway* g, s_QS_DeviceAddress* pDevAddr) { return QsApi.Gateway_GetRecordingSite(g, pDevAddr); }

    internal static void QSR_ClearSiteID(s_QS_SiteID* p) { p->part1 = 0; p->part2 = 0; }
    internal static void QSR_CopySiteID(s_QS_SiteID* dst, s_QS_SiteID* src) { *dst = *src; }
    internal static void QSR_ClearDevAddr(s_QS_DeviceAddress* p) { memset(p, 0, (uint)sizeof(s_QS_DeviceAddress)); }
    internal static void QSR_CopyDevAddr(s_QS_DeviceAddress* dst, s_QS_DeviceAddress* src) { *dst = *src; }

    /// <summary>1 when the two addresses name the same device (site type, site ID, device type and ID), else 0.</summary>
    internal static int QSR_IsDevAddrEqual(s_QS_DeviceAddress* a, s_QS_DeviceAddress* b)
    {
        if (a == null || b == null) return 0;
        return a->site.eSiteType == b->site.eSiteType && a->SiteID.part1 == b->SiteID.part1 && a->SiteID.part2 == b->SiteID.part2
            && a->eDeviceType == b->eDeviceType && a->nDeviceID == b->nDeviceID ? 1 : 0;
    }

    internal static void* QSSYS_RawAllocBasic(uint size, sbyte* desc) { return NativeArena.Alloc((int)size); }

    /// <summary>The SDK's two result enums share their values.</summary>
    internal static e_CQ_RESULT ConvertToCqResult(e_QS_RESULT res) { return (e_CQ_RESULT)res; }

    /// <summary>A copy of the device map (its 44 bytes and its 472-byte device records) that the caller owns; 0 for none.</summary>
    internal static int CopyDeviceMap(s_QS_DeviceMap* map)
    {
        if (map == null) return 0;
        byte* copy = (byte*)NativeArena.Alloc(44);
        memcpy(copy, map, 44u);
        int n = *(int*)(copy + 4);
        if (n > 0 && *(int*)(copy + 8) != 0)
        {
            byte* devices = (byte*)NativeArena.Alloc(472 * n);
            memcpy(devices, (void*)*(int*)(copy + 8), (uint)(472 * n));
            *(int*)(copy + 8) = (int)devices;
        }
        return (int)copy;
    }

    internal static void FreeDeviceMap(int map)
    {
        if (map == 0) return;
        if (*(int*)(map + 8) != 0) NativeArena.Free((void*)*(int*)(map + 8));
        NativeArena.Free((void*)map);
    }

    // The workstation's debug entity and its log: a numbered message with its argument.
    internal static s_DebugEntity* ojd;

    internal static void aykg(s_DebugEntity* entity, uint nMessage, int nArgument)
    {
        QsLog.Write(3, "message " + nMessage + " (" + nArgument + ")", 0, nMessage, 0, "VirtualMatrixWorkstation");
    }

    internal static void aykg(s_DebugEntity* entity, uint nMessage, void* pArgument) { aykg(entity, nMessage, (int)pArgument); }

    // The SDK's playback object as 025 embeds it (in the playback time selection, +432): the database site, its
    // IP, the database and the device of NativeSdk's CqxPlayback. Its stream part sits 1204 bytes in.
    internal static void avvm(CqxPlayback* p, e_QS_SiteType eSiteType) { p->dbSite.eSiteType = eSiteType; }
    internal static void avvn(CqxPlayback* p, s_QS_SiteID* pSiteID) { p->dbSite.SiteID = *pSiteID; }
    internal static void avvp(CqxPlayback* p, s_QS_DBInformation* pDbInfo) { p->dbInfo = *pDbInfo; }
    internal static void avvq(CqxPlayback* p, s_QS_DeviceAddress* pDevAddr) { p->devAddr = *pDevAddr; }
    internal static e_QS_SiteType avvx(CqxPlayback* p) { return p->dbSite.eSiteType; }
    internal static s_QS_SiteID* avvy(CqxPlayback* p) { return &p->dbSite.SiteID; }
    internal static s_QS_DBInformation* avwc(CqxPlayback* p) { return &p->dbInfo; }

    /// <summary>The site's IP (a 16-byte dotted string) is kept as the IPv4 number.</summary>
    internal static void avvo(CqxPlayback* p, byte* ipSite)
    {
        System.Net.IPAddress ip;
        p->dbSiteIPv4 = System.Net.IPAddress.TryParse(Ansi((sbyte*)ipSite), out ip) ? (uint)System.BitConverter.ToInt32(ip.GetAddressBytes(), 0) : 0;
    }

    private static readonly System.Collections.Generic.Dictionary<System.IntPtr, System.IntPtr> s_playbackIPs = new System.Collections.Generic.Dictionary<System.IntPtr, System.IntPtr>();

    internal static byte* avvz(CqxPlayback* p)
    {
        string text = new System.Net.IPAddress(p->dbSiteIPv4).ToString();
        System.IntPtr buffer;
        lock (s_playbackIPs)
            if (!s_playbackIPs.TryGetValue((System.IntPtr)p, out buffer))
                s_playbackIPs[(System.IntPtr)p] = buffer = (System.IntPtr)NativeArena.Alloc(16);
        NativeArena.PutString((byte*)buffer, text, 16);
        return (byte*)buffer;
    }

    /// <summary>The stream's device (CqxStream::GetDeviceAddress on the playback's stream part).</summary>
    internal static void avwg(CqxPlayback* pStream, s_QS_DeviceAddress* address)
    {
        *address = ((CqxPlayback*)((byte*)pStream - 1204))->devAddr;
    }

    internal static CqPlayback.Status attf(CqPlayback* p) { return CqPlayback_GetStatus(p); }

    // The SDK objects' destructors and the playback thread's frame notice: the stand-in's objects hold nothing to
    // free here (their states go with their owners), and no frame is drawn into 025's own playback object.
    internal static void atti(CqxStream* p) { }
    internal static void avvj(CqxPlayback* p) { }
    internal static void avvd(CqxPlayback.ActivateParams* p) { }
    internal static void avyf(CqxPlayback* p) { }
    internal static void awdo(CqxLiveVideo* p) { }
}
