/*
 * Each request registers its callback with its own replier before calling the SDK, and cancels
 * that registration if the SDK does not send. The reply methods convert the result with
 * ResultBuilder and copy native data into managed objects only when the result is OK and a data
 * pointer came. Drive queries are keyed by the caller's context ID, which the SDK hands back with
 * its reply. Dispose releases the native site.
 */
using System;
using System.Net;

namespace DalvaTo
{
    /// <summary>
    /// A connection to one site for the recorder's session: connect and disconnect, and read the
    /// site's device maps, databases and drives. Each request registers its callback and goes to
    /// the SDK; the replies arrive at the ISiteListener methods.
    /// </summary>
    public unsafe class CvnSiteRequester : CqiSite.ISiteListener, IDisposable
    {
        /// <summary>
        /// Site_Create made this object, and Dispose nulls it.
        /// </summary>
        private CqSite* m_pSite;
        private readonly CbkReplier<MqsResult> m_connectReplier = new CbkReplier<MqsResult>();
        private readonly CbkReplier<MqsResult> m_disconnectReplier = new CbkReplier<MqsResult>();
        private readonly CbkReplier<DataReply<MqsDeviceMap>> m_siteDeviceMapReplier = new CbkReplier<DataReply<MqsDeviceMap>>();
        private readonly CbkReplier<DataReply<MqsDeviceMap>> m_txDeviceMapReplier = new CbkReplier<DataReply<MqsDeviceMap>>();
        private readonly CbkReplier<DataReply<MqsDBInformation[]>> m_listOfDbsReplier = new CbkReplier<DataReply<MqsDBInformation[]>>();
        /// <summary>
        /// Keyed by request context ID; when its Register refuses a key, RequestGetSingleDriveInfo
        /// returns false without calling the SDK.
        /// </summary>
        private readonly CbkKeyReplier<uint, ContextDataReply<MqsDriveInformation[], uint>> m_drivesReplier = new CbkKeyReplier<uint, ContextDataReply<MqsDriveInformation[], uint>>();

        public CvnSiteRequester(ICvnRecorder hRecorder)
        {
            m_pSite = QsApi.Site_Create(hRecorder.GetRecorderPtr().ToPointer());
        }

        /// <summary>
        /// Returns the SDK's send result unchanged, cancelling the registration first when nothing
        /// was sent.
        /// </summary>
        private static bool Sent<T>(CbkReplier<T> replier, bool sent)
        {
            if (!sent)
                replier.Cancel();
            return sent;
        }

        public Status GetConnectionStatus()
        {
            // Any native status other than Starting, On or Stopping reports Off.
            switch (Module1.mrb(m_pSite))
            {
                case CqSite.Status.Starting: return Status.Starting;
                case CqSite.Status.On: return Status.On;
                case CqSite.Status.Stopping: return Status.Stopping;
                default: return Status.Off;
            }
        }

        public bool RequestConnect(MqsSiteType siteType, MqsSiteID siteID, IPAddress siteIP, ReplyCbk<MqsResult> callback)
        {
            s_QS_SiteAddress site;
            new MqsSiteAddress(siteType, siteID).GetNative(&site);
            // The callback is registered before the native call, so the replier already holds it
            // when OnConnectToSiteReply runs.
            m_connectReplier.Register(callback);
            return Sent(m_connectReplier, QsApi.Site_Connect(m_pSite, &site, siteIP == null ? null : siteIP.ToString(), OnConnectToSiteReply));
        }

        public bool RequestDisconnect(ReplyCbk<MqsResult> callback)
        {
            m_disconnectReplier.Register(callback);
            return Sent(m_disconnectReplier, QsApi.Object_Deactivate(m_pSite, OnDisconnectFromSiteReply));
        }

        public bool RequestGetSiteDeviceMap(ReplyCbk<DataReply<MqsDeviceMap>> callback)
        {
            m_siteDeviceMapReplier.Register(callback);
            return Sent(m_siteDeviceMapReplier, QsApi.Site_GetDeviceMap(m_pSite, OnGetSiteDeviceMapReply));
        }

        public bool RequestGetTxDeviceMap(ReplyCbk<DataReply<MqsDeviceMap>> callback)
        {
            m_txDeviceMapReplier.Register(callback);
            return Sent(m_txDeviceMapReplier, QsApi.Site_GetTxDeviceMap(m_pSite, OnGetTxDeviceMapReply));
        }

        public bool RequestGetListOfDbs(ReplyCbk<DataReply<MqsDBInformation[]>> callback)
        {
            m_listOfDbsReplier.Register(callback);
            return Sent(m_listOfDbsReplier, QsApi.Site_GetListOfDbs(m_pSite, OnGetListOfDbsReply));
        }

        public bool RequestGetListOfDrives(bool bGetDbFolders, uint requestContextId, ReplyCbk<ContextDataReply<MqsDriveInformation[], uint>> callback)
        {
            // Same as RequestGetSingleDriveInfo with a null drive path, using the same keyed
            // replier and reply method.
            return RequestGetSingleDriveInfo(null, bGetDbFolders, requestContextId, callback);
        }

        public bool RequestGetSingleDriveInfo(string drivePath, bool bGetDbFolders, uint requestContextId, ReplyCbk<ContextDataReply<MqsDriveInformation[], uint>> callback)
        {
            // When the replier refuses this context ID, nothing is sent and the call returns
            // false.
            if (!m_drivesReplier.Register(requestContextId, callback))
                return false;
            bool sent = QsApi.Site_GetDrives(m_pSite, drivePath, bGetDbFolders, requestContextId, OnGetListOfDrivesReply);
            // A send the SDK refuses removes only this context ID's registration.
            if (!sent)
                m_drivesReplier.Cancel(requestContextId);
            return sent;
        }

        public virtual void OnConnectToSiteReply(e_CQ_RESULT result) { m_connectReplier.HandleReply(ResultBuilder.ToManaged(result)); }
        public virtual void OnDisconnectFromSiteReply(e_CQ_RESULT result) { m_disconnectReplier.HandleReply(ResultBuilder.ToManaged(result)); }

        public virtual void OnGetSiteDeviceMapReply(e_CQ_RESULT result, s_QS_MoreInfoGetSiteDeviceMap* pMoreInfo)
        {
            MqsResult res = ResultBuilder.ToManaged(result);
            // The map is built only for an OK result with extra data present; otherwise the reply
            // carries the result with null data.
            m_siteDeviceMapReplier.HandleReply(new DataReply<MqsDeviceMap>(res, res == MqsResult.OK && pMoreInfo != null ? new MqsDeviceMap(&pMoreInfo->deviceMap) : null));
        }

        public virtual void OnGetTxDeviceMapReply(e_CQ_RESULT result, s_QS_MoreInfoGetTxDeviceMap* pMoreInfo)
        {
            MqsResult res = ResultBuilder.ToManaged(result);
            m_txDeviceMapReplier.HandleReply(new DataReply<MqsDeviceMap>(res, res == MqsResult.OK && pMoreInfo != null ? new MqsDeviceMap(&pMoreInfo->deviceMap) : null));
        }

        public virtual void OnGetListOfDbsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfDBs* pMoreInfo)
        {
            MqsResult res = ResultBuilder.ToManaged(result);
            MqsDBInformation[] dbs = null;
            if (res == MqsResult.OK && pMoreInfo != null)
            {
                // Entries are read by pointer arithmetic; for example, numDbs of 3 reads pDbs,
                // pDbs+1 and pDbs+2. A failed result or a null pointer leaves dbs null.
                dbs = new MqsDBInformation[pMoreInfo->numDbs];
                for (uint i = 0; i < pMoreInfo->numDbs; i++)
                    dbs[i] = new MqsDBInformation(pMoreInfo->pDbs + i);
            }
            m_listOfDbsReplier.HandleReply(new DataReply<MqsDBInformation[]>(res, dbs));
        }

        public virtual void OnGetListOfDrivesReply(e_CQ_RESULT result, s_QS_MoreInfoGetDriveInformation* pmi, uint requestContextId)
        {
            MqsResult res = ResultBuilder.ToManaged(result);
            MqsDriveInformation[] drives = null;
            if (res == MqsResult.OK && pmi != null)
            {
                drives = new MqsDriveInformation[pmi->numDrives];
                for (uint i = 0; i < pmi->numDrives; i++)
                    drives[i] = new MqsDriveInformation(pmi->pDrives + i);
            }
            // The context ID both finds the waiting callback and travels inside the reply object.
            m_drivesReplier.HandleReply(requestContextId, new ContextDataReply<MqsDriveInformation[], uint>(res, requestContextId, drives));
        }

        public void Dispose()
        {
            // The native site is released once, and later calls see null and skip it.
            if (m_pSite != null)
            {
                QsApi.Release(m_pSite);
                m_pSite = null;
            }
            GC.SuppressFinalize(this);
        }
    }
}
