/*
 * Base form that owns one native bookmark database object and acts as its listener. Activate
 * creates the object on first use, makes sure a window handle exists and starts activation. The
 * activation reply then requests the configuration, and the configuration reply stores the
 * returned block and posts OnActivateEx through BeginInvoke. Deactivate goes through Module1.nug
 * and clears the active flag; its reply posts OnDeactivateEx. Dispose releases the stored
 * configuration block and the database object.
 */
using System;
using System.Windows.Forms;
using WinFormEx;

namespace ApiWinFormsBase
{
	/// <summary>
	/// Base dialog over one bookmark database: Activate opens the database of a site and reads its
	/// configuration (m_pMoreInfoGetBookmarkDatabaseConfiguration), then OnActivateEx tells the
	/// result; Deactivate closes it and OnDeactivateEx follows. Both run on the UI thread. The reply
	/// handlers that a dialog does not use do nothing.
	/// </summary>
	public partial class CqwBookmarkDatabase : VelverioWinForm, CqxBookmarkDatabase.IBookmarkDatabase
	{
		protected unsafe CqRecorder* m_pRecorder;
		protected unsafe CqxBookmarkDatabase* m_pCqxBookmarkDatabase;
		/// <summary>
		/// This form owns the block: a block that gets replaced, and the last one in Dispose, are
		/// released with ReleaseBookmarkMoreInfo.
		/// </summary>
		protected unsafe s_QS_MoreInfoGetBookmarkDatabaseConfiguration* m_pMoreInfoGetBookmarkDatabaseConfiguration;
		/// <summary>
		/// Set only when the configuration request is accepted after a successful activation.
		/// Deactivate refuses while it is false.
		/// </summary>
		private bool m_bActive;

		public CqwBookmarkDatabase()
		{
		}

		public unsafe CqwBookmarkDatabase(CqRecorder* pRecorder, VelverioAttributes hAttributes) : base(hAttributes)
		{
			m_pRecorder = pRecorder;
		}

		/// <summary>Opens the bookmark database of the site; OnActivateEx tells the result.</summary>
		public unsafe e_CQ_RESULT Activate(e_QS_SiteType eSiteType, s_QS_SiteID siteID)
		{
			// The database object is created once and reused by later Activate calls.
			if (m_pCqxBookmarkDatabase == null)
			{
				m_pCqxBookmarkDatabase = Module1.CqxBookmarkDatabase_Create(m_pRecorder, this);
			}
			// The reply handlers call BeginInvoke, which needs a window handle, so the handle is
			// created before activation starts.
			if (!IsHandleCreated)
			{
				CreateControl();
			}
			return Module1.CqxBookmarkDatabase_Activate(m_pCqxBookmarkDatabase, eSiteType, siteID.part1, siteID.part2);
		}

		/// <summary>Closes the database; OnDeactivateEx follows. Not open: CQ_NOT_ACTIVATED_RESULT.</summary>
		public new unsafe e_CQ_RESULT Deactivate()
		{
			// Not active, no database object, or a nonzero Module1.nug result all give
			// eCQ_NOT_VALID. The flag is cleared only after a zero result.
			if (!m_bActive || m_pCqxBookmarkDatabase == null || Module1.nug(m_pCqxBookmarkDatabase) != 0)
			{
				return e_CQ_RESULT.eCQ_NOT_VALID;
			}
			m_bActive = false;
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		public virtual void OnActivateEx(e_CQ_RESULT eResult)
		{
		}

		public virtual void OnDeactivateEx(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyActivateBookmarkDatabase(e_CQ_RESULT eResult)
		{
			// On success the configuration is requested at once. If that request is accepted,
			// OnActivateEx waits for the configuration reply. A failed activation or a refused
			// request posts OnActivateEx now with that failure code.
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
			{
				eResult = Module1.CqxBookmarkDatabase_GetConfiguration(m_pCqxBookmarkDatabase);
				m_bActive = eResult == e_CQ_RESULT.eCQ_SUCCEED;
				if (m_bActive)
				{
					return;
				}
			}
			BeginInvoke(new ResultDelegate(this.OnActivateEx), eResult);
		}

		public virtual unsafe void OnReplyGetBookmarkDatabaseConfiguration(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo)
		{
			// The previous block is released before the new one is kept, so at most one is held. A
			// failed reply keeps the old block and still reports its code.
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED && pMoreInfo != null)
			{
				if (m_pMoreInfoGetBookmarkDatabaseConfiguration != null)
				{
					Module1.ReleaseBookmarkMoreInfo(8060u, m_pMoreInfoGetBookmarkDatabaseConfiguration);
				}
				m_pMoreInfoGetBookmarkDatabaseConfiguration = pMoreInfo;
			}
			BeginInvoke(new ResultDelegate(this.OnActivateEx), eResult);
		}

		public virtual void OnReplyDeactivateBookmarkDatabase(e_CQ_RESULT eResult)
		{
			BeginInvoke(new ResultDelegate(this.OnDeactivateEx), eResult);
		}

		/// <summary>
		/// These are empty virtual handlers for replies this base form does not act on; derived
		/// forms can override them.
		/// </summary>
		public virtual void OnReplySetBookmarkDatabaseConfiguration(e_CQ_RESULT eResult) { }
		public virtual void OnReplyDeleteBookmarks(e_CQ_RESULT eResult) { }
		public virtual unsafe void OnReplyAddBookmark(e_CQ_RESULT eResult, s_QS_MoreInfoAddBookmark* pMoreInfoAddBookmark) { }
		public virtual unsafe void OnReplyGetBookmarkCurrentFields(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields* pMoreInfoGetBookmarkCurrentFields) { }
		public virtual void OnReplyModifyBookmarks(e_CQ_RESULT eResult) { }
		public virtual unsafe void OnReplyGetCurrentBitmap(e_CQ_RESULT eResult, s_QS_MoreInfoGetCurrentBitmap* pMoreInfo) { }
		public virtual unsafe void OnReplyGetBookmarkList(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfBookmarks* pMoreinfoGetListOfBookmarks) { }
		public virtual void OnReplyBackupBookmarksDB(e_CQ_RESULT eResult) { }
		public virtual void OnReplyRestoreBookmarksDB(e_CQ_RESULT eResult) { }
		public virtual unsafe void OnReplyIsBookmarkDbAccessible(e_CQ_RESULT eResult, s_QS_MoreInfoIsBookmarkDBAccessible* pMoreInfoIsBookmarkDBAccessible) { }

		protected override unsafe void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The configuration block is released first, then the database object. Each
				// pointer is set to null, so a later Dispose call skips both.
				if (m_pMoreInfoGetBookmarkDatabaseConfiguration != null)
				{
					Module1.ReleaseBookmarkMoreInfo(8060u, m_pMoreInfoGetBookmarkDatabaseConfiguration);
					m_pMoreInfoGetBookmarkDatabaseConfiguration = null;
				}
				if (m_pCqxBookmarkDatabase != null)
				{
					Module1.lrl(m_pCqxBookmarkDatabase);
					m_pCqxBookmarkDatabase = null;
				}
			}
			base.Dispose(disposing);
		}
	}
}
