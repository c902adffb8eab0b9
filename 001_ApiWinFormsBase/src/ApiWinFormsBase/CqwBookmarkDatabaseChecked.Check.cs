using LorraVel.ManagedUtil;

namespace ApiWinFormsBase
{
	/// <summary>
	/// Checks whether the bookmark database of a site can be reached: activate it, ask whether it is
	/// accessible, deactivate it, and raise OnReplyCheckBookmarkDatabase with the outcome.
	/// </summary>
	unsafe partial class CqwBookmarkDatabaseChecked
	{
		public e_CQ_RESULT CheckBookmarkDatabase(e_QS_SiteType eSiteType, s_QS_SiteID siteID)
		{
			if (m_pCqxBookmarkDatabase != null)
			{
				return e_CQ_RESULT.eCQ_ALREADY_PENDING;
			}
			if (!IsHandleCreated)
			{
				CreateControl();
			}
			m_eCheckResult = e_CQ_RESULT.eCQ_UNAVAILABLE;
			m_pCqxBookmarkDatabase = Module1.CqxBookmarkDatabase_Create(m_pRecorder, this);
			e_CQ_RESULT eResult = Module1.CqxBookmarkDatabase_Activate(m_pCqxBookmarkDatabase, eSiteType, siteID.part1, siteID.part2);
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
			{
				Module1.lrl(m_pCqxBookmarkDatabase);
				m_pCqxBookmarkDatabase = null;
			}
			return eResult;
		}

		/// <summary>Once open, the database is asked whether it is accessible; a refused opening ends the check.</summary>
		private void OnPostActivate(e_CQ_RESULT eResult)
		{
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED || Module1.nut(m_pCqxBookmarkDatabase) != e_CQ_RESULT.eCQ_SUCCEED)
			{
				m_eCheckResult = eResult != e_CQ_RESULT.eCQ_SUCCEED ? eResult : e_CQ_RESULT.eCQ_UNAVAILABLE;
				RaiseReplyEvent();
			}
		}

		private void OnPostDeactivate(e_CQ_RESULT eResult)
		{
			m_eCheckResult = eResult;
			RaiseReplyEvent();
		}
	}
}
