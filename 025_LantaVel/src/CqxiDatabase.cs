/*
 * Declares a 1104-byte value type with no managed fields, plus a listener for database activation,
 * Tx and device listing, and bookmark operations. The bookmark operations use the same payload
 * types as the bookmark-database listener. Two callbacks are events rather than replies:
 * OnDBListOfDevicesChangedEvent and OnDatabaseDownEvent, which takes no arguments.
 */
using System.Runtime.InteropServices;

using VirtualMatrixWinFormsLibrary;

[StructLayout(LayoutKind.Sequential, Size = 1104)]
[System.Runtime.CompilerServices.UnsafeValueType]
public struct CqxiDatabase
{
	public interface IDatabaseListener
	{
		void OnActivateDatabaseReply(e_CQ_RESULT result);
		
		void OnDeactivateDatabaseReply(e_CQ_RESULT result);
		
		unsafe void OnGetListOfDbTxsReply(e_CQ_RESULT result, s_QS_MoreInfoDBGetListOfTxs* pMoreInfo);
		
		/// <summary>
		/// Like the site listener's drive reply, this carries a request context id next to the
		/// device list.
		/// </summary>
		unsafe void OnGetListOfDbDevicesReply(e_CQ_RESULT result, s_QS_MoreInfoDBGetListOfDevices* pMoreInfo, uint nRequestContextId);
		
		unsafe void OnGetBookmarkDatabaseConfigurationReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo);
		
		void OnSetBookmarkDatabaseConfigurationReply(e_CQ_RESULT eResult);
		
		void OnDeleteBookmarksReply(e_CQ_RESULT eResult);
		
		unsafe void OnAddBookmarkReply(e_CQ_RESULT eResult, s_QS_MoreInfoAddBookmark* pMoreInfo);
		
		unsafe void OnGetBookmarkCurrentFieldsReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields* pMoreInfo);
		
		void OnModifyBookmarksReply(e_CQ_RESULT eResult);
		
		void OnBackupBookmarksDBReply(e_CQ_RESULT eResult);
		
		void OnRestoreBookmarksDBReply(e_CQ_RESULT eResult);
		
		unsafe void OnDBListOfDevicesChangedEvent(e_CQ_RESULT result, s_QS_MoreInfoDBListOfDevicesChanged* pMoreInfo);
		
		void OnDatabaseDownEvent();
	}
}
