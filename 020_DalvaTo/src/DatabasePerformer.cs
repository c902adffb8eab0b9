/*
 * Binds a native CqxiDatabase object to managed code: it holds the native pointer, reports its
 * state, and receives its listener callbacks. The activation and list reply callbacks turn the
 * native e_CQ_RESULT into an MqsResult. They copy any accompanying native data into managed arrays
 * and pass the outcome to the replier for that operation. Device-list replies are passed to their
 * replier with the request ID as key. The native object is destroyed through Dispose or the
 * finalizer, and the pointer is then cleared.
 */
using System;

namespace DalvaTo
{
    internal unsafe partial class DatabasePerformer : CqxiDatabase.IDatabaseListener, IDisposable
    {
        /// <summary>
        /// Native object owned by this instance; null before creation and after disposal, which
        /// GetActivationStatus reports as Off.
        /// </summary>
        private unsafe CqxiDatabase* m_pDatabase;
        private readonly CbkReplier<MqsResult> m_activateReplier;
        private readonly CbkReplier<MqsResult> m_deactivateReplier;

        private readonly CbkReplier<DataReply<SiteIdentity[]>> m_getListOfDbTxsReplier;
        /// <summary>
        /// Keyed by the uint request ID that comes with each device-list reply, so a reply can be
        /// routed by that ID.
        /// </summary>
        private readonly CbkKeyReplier<uint, ContextDataReply<DeviceIdentity[], uint>> m_getListOfDbDevicesReplier;





        #region IDisposable Members 
        // ring the automatic disposal alarm
        ~DatabasePerformer()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            // Tell the garbage collector not to bring
            // this object into the old generation
            // and keep it out of the finalizer queue.
            GC.SuppressFinalize(this);
        }
        // dispose the object
        // parameter disposing
        // - true if called from Dispose()
        // - false if called from ~DatabasePerformer()
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both paths end in PVT_DisposeRecorder, so the native destructor runs from Dispose or
            // from the finalizer.
            if (disposing)
            {
                PVT_DisposeManagedObjects();
            }
            else
            {
                PVT_DisposeRecorder();
            }
        }
        private void PVT_DisposeManagedObjects()
        {
            PVT_DisposeRecorder();
        }
        private void PVT_DisposeRecorder()
        {
            // Clearing the pointer after destruction makes later calls skip the destructor, so the
            // native object is destroyed only once.
            if (m_pDatabase != null) Native.CqDatabase_dtor(m_pDatabase);
            m_pDatabase = null;
        }
        #endregion

        //
        // Implementation information of CqxiDatabase.IDatabaseListener
        // 
        public Status GetActivationStatus()
        {
            Status staStatus;
            // Without a native object the status is Off.
            if (m_pDatabase != null)
            {
                // The pointer is reinterpreted as CqxDatabase* to query the native status.
                var status = Module1.CqxDatabase_GetStatus((CqxDatabase*)m_pDatabase);
                switch (status)
                {
                    case CqxDatabase.Status.Starting:
                        staStatus = Status.Starting;
                        break;
                    case CqxDatabase.Status.On:
                        staStatus = Status.On;
                        break;
                    case CqxDatabase.Status.Stopping:
                        staStatus = Status.Stopping;
                        break;
                    // Any native status other than Starting, On or Stopping, including Off and
                    // unlisted values, maps to Off.
                    default:
                        staStatus = Status.Off;
                        break;
                }
            }
            else
            {
                staStatus = Status.Off;
            }
            return staStatus;
        }
        public virtual void OnActivateDatabaseReply(e_CQ_RESULT eResult)
        {
            // The native result is converted through ResultBuilder before the activation replier
            // sees it, so repliers only deal with MqsResult.
            MqsResult sta = ResultBuilder.ToManaged(eResult);
            m_activateReplier.HandleReply(sta);
        }
        public virtual void OnDeactivateDatabaseReply(e_CQ_RESULT eResult)
        {
            MqsResult sta = ResultBuilder.ToManaged(eResult);
            m_deactivateReplier.HandleReply(sta);
        }
        public virtual void OnGetListOfDbTxsReply(e_CQ_RESULT eResult, s_QS_MoreInfoDBGetListOfTxs* pmi)
        {
            MqsResult status = ResultBuilder.ToManaged(eResult);

            SiteIdentity[] sistaIdentities = null;
            // With no extra info the array stays null and the reply carries only the status.
            if (pmi != null)
            {
                // Array length comes from the native count uwTxCnt; a count of zero gives an empty
                // array, not null.
                sistaIdentities = new SiteIdentity[pmi->uwTxCnt];
                for (uint i = 0; i < pmi->uwTxCnt; i++)
                {
                    // Pointer addition advances by whole s_QS_Tx elements, so i = 2 reads the
                    // third entry.
                    s_QS_Tx* info = pmi->pSpecTxsInfo + i;
                    var identity = new SiteIdentity();
                    identity.siteType = new MqsSiteType(info->eType);
                    identity.siteID = new MqsSiteID(&info->istaTxID);
                    // The name is copied into a managed string up to the first null character.
                    identity.name = new string(info->cTxName);
                    sistaIdentities[i] = identity;
                }
            }

            // Status and array travel together, so a receiver must handle a null array alongside
            // any status.
            var reply = new DataReply<SiteIdentity[]>(status, sistaIdentities);

            m_getListOfDbTxsReplier.HandleReply(reply);
        }
        public virtual void OnGetListOfDbDevicesReply(e_CQ_RESULT eResult, s_QS_MoreInfoDBGetListOfDevices* pMoreInfo, uint requestID)
        {
            MqsResult status = ResultBuilder.ToManaged(eResult);
            // create a list of identities from the semi-managed structure given in pMoreInfo
            DeviceIdentity[] identities = null;
            if (pMoreInfo != null)
            {
                identities = new DeviceIdentity[pMoreInfo->uwDeviceCnt];
                for (uint i = 0; i < pMoreInfo->uwDeviceCnt; i++)
                {
                    var identity = new DeviceIdentity();
                    // pSpecDeviceInfo points to s_CQ_DeviceInfo elements which are 472 byte wide
                    //                    array start                          +element i
                    byte* pDevice = (byte*)pMoreInfo->pSpecDeviceInfo + i * 472;
                    // The device address is read at byte offset 4 within the element, e.g. byte
                    // 948 from the array start for i = 2.
                    identity.deviceAddress = new MqsDeviceAddress((s_CQ_DeviceAddress*)(pDevice + 4));
                    // The name is read as a null-terminated 8-bit string starting at byte offset
                    // 24 of the element, e.g. byte 968 for i = 2.
                    identity.name = new string((sbyte*)(pDevice + 24));
                    identities[i] = identity;
                }
            }

            // The request ID is carried both inside the reply and as the key passed to the
            // replier.
            var reply = new ContextDataReply<DeviceIdentity[], uint>(status, requestID, identities);
            m_getListOfDbDevicesReplier.HandleReply(requestID, reply);
        }
        public virtual void OnGetBookmarkDatabaseConfigurationReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo)
        {
        }
        public virtual void OnSetBookmarkDatabaseConfigurationReply(e_CQ_RESULT eResult)
        {
        }
        public virtual void OnDeleteBookmarksReply(e_CQ_RESULT eResult)
        {
        }
        public virtual void OnAddBookmarkReply(e_CQ_RESULT eResult, s_QS_MoreInfoAddBookmark* pMoreInfo)
        {
        }
        public virtual void OnGetBookmarkCurrentFieldsReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields* pmi)
        {
        }
        public virtual void OnModifyBookmarksReply(e_CQ_RESULT eResult)
        {
        }
        public virtual void OnBackupBookmarksDBReply(e_CQ_RESULT eResult)
        {
        }
        public virtual void OnRestoreBookmarksDBReply(e_CQ_RESULT eResult)
        {
        }
        public virtual void OnDBListOfDevicesChangedEvent(e_CQ_RESULT result, s_QS_MoreInfoDBListOfDevicesChanged* pmi)
        {
        }
        public virtual void OnDatabaseDownEvent()
        {
        }
    }
}
