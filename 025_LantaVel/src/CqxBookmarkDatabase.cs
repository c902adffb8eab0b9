/*
 * Declares a 2472-byte value type with no managed fields, marked UnsafeValueType, with a listener
 * that receives one reply per bookmark-database operation: activation, configuration get and set,
 * adding, modifying and deleting bookmarks, current fields, bitmaps, listing, backup and restore,
 * and accessibility checks. Operations that only change state report just an e_CQ_RESULT; those
 * that return data also hand over a pointer to a more-info structure.
 */
using System.Runtime.InteropServices;

using VirtualMatrixWinFormsLibrary;

[StructLayout(LayoutKind.Sequential, Size = 2472)]
[System.Runtime.CompilerServices.UnsafeValueType]
public struct CqxBookmarkDatabase
{
	public interface IBookmarkDatabase
	{
		void OnReplyActivateBookmarkDatabase(e_CQ_RESULT result);

        void OnReplyDeactivateBookmarkDatabase(e_CQ_RESULT result);

		unsafe void OnReplyGetBookmarkDatabaseConfiguration(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo);
		
		void OnReplySetBookmarkDatabaseConfiguration(e_CQ_RESULT eResult);
		
		void OnReplyDeleteBookmarks(e_CQ_RESULT eResult);
		
		unsafe void OnReplyAddBookmark(e_CQ_RESULT eResult, s_QS_MoreInfoAddBookmark* pMoreInfoAddBookmark);
		
		unsafe void OnReplyGetBookmarkCurrentFields(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields* pMoreInfoGetBookmarkCurrentFields);
		
		void OnReplyModifyBookmarks(e_CQ_RESULT eResult);
		
		unsafe void OnReplyGetCurrentBitmap(e_CQ_RESULT eResult, s_QS_MoreInfoGetCurrentBitmap* pMoreInfo);
		
		unsafe void OnReplyGetBookmarkList(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfBookmarks* pMoreinfoGetListOfBookmarks);
		
		void OnReplyBackupBookmarksDB(e_CQ_RESULT eResult);
		
		void OnReplyRestoreBookmarksDB(e_CQ_RESULT eResult);
		
		unsafe void OnReplyIsBookmarkDbAccessible(e_CQ_RESULT eResult, s_QS_MoreInfoIsBookmarkDBAccessible* pMoreInfoIsBookmarkDBAccessible);
	}
}
