using System;
using System.Linq;




namespace DalvaTo
{
    /// <summary>
    /// This is our internal implementation of the mqsHwDatabaseIf interface.  We use it to construct manage
    /// replies and events from callbacks from the IP engine so as to present a managed interface to
    /// our client code.
    /// </summary>
    /// 
    internal unsafe class DatabaseListener : ReplyManager, CqxiDatabase.IDatabaseListener 
    {
        public enum ReplyKind
        {
            /// <summary>
            /// The values are cast to int and used as reply keys, so each must be unique within
            /// this enum.
            /// </summary>
            Activate = 1,
            Deactivate = 2,
            GetListOfDbTxs = 3,
            GetListOfDbDevices = 4,
            GetBookmarkDatabaseConfiguration = 5,
            SetBookmarkDatabaseConfiguration = 6,
            DeleteBookmarks = 7,
            AddBookmark = 8,
            GetBookmarkCurrentFields = 9,
            ModifyBookmarks = 10,
            BackupBookmarksDB = 11,
            RestoreBookmarksDB = 12,
        }

        public DatabaseListener()
        {
        }
    
        /// Prepare a new reply to wait for.
        public bool PrepareReply(ReplyKind kind, Delegate replyCallback)
        {
            return RegisterNewReply((int)kind, (uint)DefaultContextID, replyCallback);
        }

        /// Prepare a new reply to wait for.
        public bool PrepgarneLioextReply(ReplyKind kind, uint requestContext, Delegate replyCallback)
        {
            // Unlike PrepareReply, this keys the reply by the caller's context, so several
            // requests of one kind can be pending at once if their contexts differ.
            return RegisterNewReply((int)kind, (uint)requestContext, replyCallback);
        }

        /// <summary>
        /// This is the implementation of the mqsHwDatabaseActivateDatabaseProcessed function of the
        ///	CqxiDatabase.IDatabaseListener interface.
        /// </summary>
        public virtual void OnActivateDatabaseReply(e_CQ_RESULT eResult)
        {
            object[] parms = null;
            MqsResult result = ResultBuilder.ToManaged(eResult);
            parms = new object[1];
            // Database replies carry no owner; callbacks receive only the result.
            parms[0] = result;
            PerformReply((int)ReplyKind.Activate, ReplyManager.DefaultContextID, parms);
        }
    
        /// <summary>
        /// This is the implementation of the mqsHwDatabaseDeactivateDatabaseProcessed function of the
        ///	CqxiDatabase.IDatabaseListener interface.
        /// </summary>
        public virtual void OnDeactivateDatabaseReply(e_CQ_RESULT eResult)
        {
            object[] parms = null;
            MqsResult result = ResultBuilder.ToManaged(eResult);
            parms = new object[1];
            parms[0] = result;
            PerformReply((int)ReplyKind.Deactivate, ReplyManager.DefaultContextID, parms);
        }

        /// <summary>
        /// This is the implementation of the mqsHwDatabaseGetListOfDbTxsProcessed function of the
        ///	CqxiDatabase.IDatabaseListener interface.
        /// </summary>
        public virtual void OnGetListOfDbTxsReply(e_CQ_RESULT eResult, s_QS_MoreInfoDBGetListOfTxs* pMoreInfo)
        {
	        uint nIndex = 0;
	        SiteIdentity sIdTemp = null;
            object[] parms = null;
	        SiteIdentity[] listTemp = null;

	        MqsResult result = ResultBuilder.ToManaged(eResult);
            // The list stays null when the native side supplies no extra info, so callbacks must
            // accept a null array alongside the result.
            listTemp = null;
	        if (pMoreInfo != null)
	        {
		        // The array length follows the native count; a count of zero gives an empty array
		        // rather than null.
		        listTemp = new SiteIdentity[pMoreInfo->nCount];
                sIdTemp = null;

		        for (nIndex = 0; nIndex < pMoreInfo->nCount; nIndex++)
		        {
                    // Pointer arithmetic steps by whole s_QS_Tx entries, so entry nIndex is read
                    // from pList without any further size scaling.
                    s_QS_Tx* temp = pMoreInfo->pList + nIndex;

			        sIdTemp = new SiteIdentity();
			        sIdTemp.siteType = new MqsSiteType((e_QS_SiteType) temp->eSiteType);
			        sIdTemp.siteID = new MqsSiteID(&temp->SiteID);
                    // The identifier is read as a null-terminated string starting at the first
                    // character of the fixed field.
                    sIdTemp.name = new string(&temp->szSiteIdentifier);	
			        listTemp[nIndex] = sIdTemp;
		        }
	        }
            
            parms = new object[2];
            parms[0] = result;
            // Callbacks receive (result, SiteIdentity[] or null).
            parms[1] = listTemp;
            PerformReply((int)ReplyKind.GetListOfDbTxs, ReplyManager.DefaultContextID, parms);
        }
    
    
        /// <summary>
        /// This is the implementation of the GetListOfDbDevicesProcessed function of the
        ///	CqxiDatabase.IDatabaseListener interface.
        /// </summary>
        public virtual void OnGetListOfDbDevicesReply(e_CQ_RESULT eResult, s_QS_MoreInfoDBGetListOfDevices* pMoreInfo, uint nRequestContextID)
        {
	        uint nIndex = 0;
	        object[] parms = null;
	        DeviceIdentity dIdTemp = null;

	        MqsResult result = ResultBuilder.ToManaged(eResult);
	        // Stays null when pMoreInfo is null; callbacks must handle a null list.
	        DeviceIdentity[] listTemp = null;
	        if (null != pMoreInfo)
	        {
		        listTemp = new DeviceIdentity[pMoreInfo->nCount];
                dIdTemp = null;

                for (nIndex = 0; nIndex < pMoreInfo->nCount; nIndex += 1)
                {
			        dIdTemp = new DeviceIdentity();
			        // Each entry is copied into managed objects, so the native buffer is not
			        // referenced after this method returns.
			        dIdTemp.deviceAddress = new MqsDeviceAddress(&pMoreInfo->DevBasicInfo[nIndex].DeviceAddress);
                    dIdTemp.name = new string(&pMoreInfo->DevBasicInfo[nIndex].szDeviceIdentifier);
			        listTemp[nIndex] = dIdTemp;
		        }
	        }
	        parms = new object[3];
            parms[0] = result;
            // The context ID is passed to the callback as well as being used to pick which pending
            // reply runs.
            parms[1] = nRequestContextID;
            parms[2] = listTemp;
            // This reply is matched by the native request context rather than the default, so it
            // pairs with PrepgarneLioextReply.
            PerformReply((int)ReplyKind.GetListOfDbDevices, (uint)nRequestContextID, parms);
        }    

        /// <summary>
        /// This is the implementation of the Database GetBookmarkDatabaseConfigurationProcessed function of the
        ///	IDatabaseListener interface.
        /// </summary>
        public virtual void OnGetBookmarkDatabaseConfigurationReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo)
        {
            throw new ApplicationException("Not yet Implemented");
        }

        /// <summary>
        /// This is the implementation of the SetBookmarkDatabaseConfigurationProcessed function of the
        ///	IDatabaseListener interface.
        /// </summary>
        public virtual void OnSetBookmarkDatabaseConfigurationReply(e_CQ_RESULT eResult)
        {
            throw new ApplicationException("Not yet Implemented");
        }

        /// <summary>
        /// This is the implementation of the DeleteBookmarksProcessed function of the
        ///	IDatabaseListener interface.
        /// </summary>
        public virtual void OnDeleteBookmarksReply(e_CQ_RESULT eResult)
        {
            throw new ApplicationException("Not yet Implemented");
        }

        /// <summary>
        /// This is the implementation of the Database AddBookmarkProcessed function of the
        ///	IDatabaseListener interface.
        /// </summary>
        public virtual void OnAddBookmarkReply(e_CQ_RESULT eResult, s_QS_MoreInfoAddBookmark* pMoreInfo)
        {
            throw new ApplicationException("Not yet Implemented");
        }

        /// <summary>
        /// This is the implementation of the Database GetBookmarkCurrentFieldsProcessed function of the
        ///	IDatabaseListener interface.
        /// </summary>
        public virtual void OnGetBookmarkCurrentFieldsReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields* pMoreInfo)
        {
            throw new ApplicationException("Not yet Implemented");
        }

        /// <summary>
        /// This is the implementation of the Database ModifyBookmarksProcessed function of the
        ///	IDatabaseListener interface.
        /// </summary>
        public virtual void OnModifyBookmarksReply(e_CQ_RESULT eResult)
        {
            throw new ApplicationException("Not yet Implemented");
        }

        /// <summary>
        /// This is the implementation of the Database BackupBookmarksDBProcessed function of the
        ///	IDatabaseListener interface.
        /// </summary>
        public virtual void OnBackupBookmarksDBReply(e_CQ_RESULT eResult)
        {
            throw new ApplicationException("Not yet Implemented");
        }

        /// <summary>
        /// This is the implementation of the Database RestoreBookmarksDBProcessed function of the
        ///	IDatabaseListener interface.
        /// </summary>
        public virtual void OnRestoreBookmarksDBReply(e_CQ_RESULT eResult)
        {
            throw new ApplicationException("Not yet Implemented");
        }

        /// <summary>
        /// This is the implementation of the Database DBListOfDevicesChangedProcessed function of the
        ///	IDatabaseListener interface.
        /// </summary>
        public virtual void OnDBListOfDevicesChangedEvent(e_CQ_RESULT result, s_QS_MoreInfoDBListOfDevicesChanged* pMoreInfo)
        {
        }

        /// <summary>
        /// This is the implementation of the Database DatabaseDownProcessed function of the
        ///	IDatabaseListener interface.
        /// </summary>
        public virtual void OnDatabaseDownEvent()
        {
        }
    }
}
