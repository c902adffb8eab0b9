/*
 * Holds the database listener contract inside a struct fixed at 1104 bytes, which is internal to
 * the assembly because it has no access modifier. Each reply carries a result and, where data
 * comes back, a pointer to a more-info struct. OnGetListOfDbDevicesReply also carries a request
 * context ID, and OnDatabaseDownEvent takes no arguments.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 1104)]
unsafe struct CqxiDatabase
{
	unsafe public interface IDatabaseListener
	{
		void OnActivateDatabaseReply(e_CQ_RESULT result);
		void OnDeactivateDatabaseReply(e_CQ_RESULT result);
		void OnGetListOfDbTxsReply(e_CQ_RESULT result, s_QS_MoreInfoDBGetListOfTxs* pMoreInfo);
		void OnGetListOfDbDevicesReply(e_CQ_RESULT result, s_QS_MoreInfoDBGetListOfDevices* pMoreInfo, uint nRequestContextId);
		void OnGetBookmarkDatabaseConfigurationReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo);
		void OnSetBookmarkDatabaseConfigurationReply(e_CQ_RESULT eResult);
		void OnDeleteBookmarksReply(e_CQ_RESULT eResult);
		void OnAddBookmarkReply(e_CQ_RESULT eResult, s_QS_MoreInfoAddBookmark* pMoreInfo);
		void OnGetBookmarkCurrentFieldsReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields* pMoreInfo);
		void OnModifyBookmarksReply(e_CQ_RESULT eResult);
		void OnBackupBookmarksDBReply(e_CQ_RESULT eResult);
		void OnRestoreBookmarksDBReply(e_CQ_RESULT eResult);
		void OnDBListOfDevicesChangedEvent(e_CQ_RESULT result, s_QS_MoreInfoDBListOfDevicesChanged* pMoreInfo);
		void OnDatabaseDownEvent();
	} // IDatabaseListener
}; // CqxiDatabase
