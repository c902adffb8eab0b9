/*
 * Thin static wrappers that pass a bookmark database pointer and site arguments to Module1 calls
 * and return their result codes. CqwBookmarkDatabase uses the same calls in the order create,
 * activate, then get configuration.
 */
namespace ApiWinFormsBase
{
	/// <summary>
	/// Helpers over the SDK's bookmark database object for the library's bookmark controls.
	/// </summary>
	public static class ApiBookmarkDatabase
	{
		public static unsafe CqxBookmarkDatabase* CreateBookmarkDatabase(CqRecorder* pRecorder, CqxBookmarkDatabase.IBookmarkDatabase listener)
		{
			return Module1.CqxBookmarkDatabase_Create(pRecorder, listener);
		}

		public static unsafe e_CQ_RESULT ActivateBookmarkDatabase(CqxBookmarkDatabase* pDatabase, e_QS_SiteType eSiteType, s_QS_SiteID siteID)
		{
			// The site ID is passed to Module1 as its two parts, part1 and part2, not as one
			// struct.
			return Module1.CqxBookmarkDatabase_Activate(pDatabase, eSiteType, siteID.part1, siteID.part2);
		}

		public static unsafe e_CQ_RESULT GetBookmarkDatabaseConfiguration(CqxBookmarkDatabase* pDatabase)
		{
			return Module1.CqxBookmarkDatabase_GetConfiguration(pDatabase);
		}

		public static unsafe e_CQ_RESULT DeactivateBookmarkDatabase(CqxBookmarkDatabase* pDatabase)
		{
			// A null pointer and a nonzero return from Module1.nug both give eCQ_NOT_VALID; only a
			// zero return gives eCQ_SUCCEED.
			return pDatabase == null || Module1.nug(pDatabase) != 0 ? e_CQ_RESULT.eCQ_NOT_VALID : e_CQ_RESULT.eCQ_SUCCEED;
		}

		public static unsafe void DeleteBookmarkDatabase(CqxBookmarkDatabase* pDatabase)
		{
			Module1.lrl(pDatabase);
		}
	}
}
