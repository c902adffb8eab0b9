/*
 * Activates the bookmark search control in reply-driven steps. Activate opens the site's settings.
 * OnActivate then asks for the bookmark settings record, and its reply parses that XML and opens
 * the bookmark database of the site it names, or of the activation site. The accessibility check
 * and the configuration read follow. Each step either starts the next one or posts
 * OnPostFinalActivation with the error, and the configuration reply always posts it. Deactivate
 * releases the database and then the settings, and OnPostSettingsDeactivated is posted at the end.
 * The search button builds the XPath query from the radio buttons and date-time pickers and raises
 * OnNewQuery.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace ApiWinFormsBase
{
	/// <summary>
	/// The search control's activation: the settings of the site give the bookmark settings (the
	/// saved queries), then the bookmark database of the site is opened and its fields read;
	/// Activated tells the result. Search turns the chosen query and time range into an XPath
	/// query (Query) and raises OnNewQuery, on which the host runs it.
	/// </summary>
	public partial class CqwSearchBookmark
	{
		/// <summary>
		/// These keep the activation site, which is the fallback when the bookmark settings name no
		/// database site.
		/// </summary>
		private e_QS_SiteType m_eSiteType;
		private s_QS_SiteID m_siteID;

		/// <summary>The XPath query of the last search.</summary>
		public string Query
		{
			get { return m_strQuery; }
		}

		public unsafe e_CQ_RESULT Activate(e_QS_SiteType eSiteType, s_QS_SiteID siteID)
		{
			// Activation starts only from eDeactivated; any other state, including eActivated,
			// returns eCQ_ALREADY_PENDING.
			if (m_eCurrentState != CurrentState.eDeactivated)
			{
				return e_CQ_RESULT.eCQ_ALREADY_PENDING;
			}
			if (!IsHandleCreated)
			{
				// Later steps reach the UI thread through BeginInvoke, which needs the control's
				// window handle.
				CreateControl();
			}
			m_eSiteType = eSiteType;
			m_siteID = siteID;
			m_eCurrentState = CurrentState.eActivating;
			m_pCqxSettings = Module1.CreateSettings(m_pRecorder, this);
			if (!Module1.ActivateSettings(m_pCqxSettings, (int)eSiteType, siteID.part1, siteID.part2))
			{
				// A failed start returns the state to eDeactivated so that Activate can be called
				// again.
				m_eCurrentState = CurrentState.eDeactivated;
				return e_CQ_RESULT.eCQ_ERROR;
			}
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		public unsafe e_CQ_RESULT Deactivate()
		{
			if (m_eCurrentState != CurrentState.eActivated)
			{
				return e_CQ_RESULT.eCQ_NOT_VALID;
			}
			m_eCurrentState = CurrentState.eDeactivating;
			// When there is no database, or Module1.nug returns nonzero, the database step is
			// finished here by calling its reply handler directly; on zero that reply is awaited.
			if (m_pCqxBookmarkDatabase == null || Module1.nug(m_pCqxBookmarkDatabase) != 0)
			{
				OnReplyDeactivateBookmarkDatabase(e_CQ_RESULT.eCQ_SUCCEED);
			}
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		/// <summary>A step that failed while activating ends the activation.</summary>
		private void FailActivation(e_CQ_RESULT eResult)
		{
			// Posting moves the ending onto the UI thread, since replies may arrive on another
			// thread.
			BeginInvoke(new ResultDelegate(OnPostFinalActivation), eResult);
		}

		public virtual unsafe void OnActivate(e_CQ_RESULT eResult)
		{
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
			{
				eResult = Module1.GetBookmarkSettingsRecord(m_pCqxSettings, true);
			}
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
			{
				FailActivation(eResult);
			}
		}

		public virtual unsafe void OnReplyGetBookmarkSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkSettings* pMoreInfo)
		{
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED && pMoreInfo != null)
			{
				// The reply's block is kept in m_pMoreInfoGetBookmarkSettings.
				m_pMoreInfoGetBookmarkSettings = pMoreInfo;
				m_xDocument = new XmlDocument();
				// A null XML pointer becomes an empty BookmarkSettings document, so the lookup
				// below falls back to the activation site.
				m_xDocument.LoadXml(pMoreInfo->pszXml == null ? "<BookmarkSettings/>" : new string(pMoreInfo->pszXml));
				e_QS_SiteType eSiteType;
				s_QS_SiteID siteID;
				if (!CqwBookmarkUtil.ReadBookmarkDbFromSettings(m_xDocument.OuterXml, &eSiteType, &siteID, null, null))
				{
					eSiteType = m_eSiteType;
					siteID = m_siteID;
				}
				m_pCqxBookmarkDatabase = Module1.CqxBookmarkDatabase_Create(m_pRecorder, this);
				eResult = Module1.CqxBookmarkDatabase_Activate(m_pCqxBookmarkDatabase, eSiteType, siteID.part1, siteID.part2);
			}
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
			{
				FailActivation(eResult);
			}
		}

		public virtual unsafe void OnReplyActivateBookmarkDatabase(e_CQ_RESULT eResult)
		{
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
			{
				eResult = Module1.nut(m_pCqxBookmarkDatabase);
			}
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
			{
				FailActivation(eResult);
			}
		}

		public virtual unsafe void OnReplyIsBookmarkDbAccessible(e_CQ_RESULT eResult, s_QS_MoreInfoIsBookmarkDBAccessible* pMoreInfo)
		{
			// The first int of the info block is the accessibility flag; a null block or a failed
			// result counts as not accessible.
			m_bDbAccessible = eResult == e_CQ_RESULT.eCQ_SUCCEED && pMoreInfo != null && *(int*)pMoreInfo != 0;
			// When the database is not accessible, activation fails with
			// CQ_FAILURE_DB_NOT_ACCESSIBLE and the configuration is never requested.
			eResult = m_bDbAccessible ? Module1.CqxBookmarkDatabase_GetConfiguration(m_pCqxBookmarkDatabase) : e_CQ_RESULT.CQ_FAILURE_DB_NOT_ACCESSIBLE;
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
			{
				FailActivation(eResult);
			}
		}

		public virtual unsafe void OnReplyGetBookmarkDatabaseConfiguration(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo)
		{
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
			{
				m_ListOfDbFields = CqwBookmarkUtil.ReadDbFieldsFromMoreInfo(pMoreInfo);
			}
			// The block goes to Module1.qna only after the fields have been read from it, and it
			// does so whether or not the request succeeded.
			if (pMoreInfo != null)
			{
				Module1.qna(m_pRecorder, 8060u, pMoreInfo);
			}
			// Activation ends here on success and on failure alike.
			BeginInvoke(new ResultDelegate(OnPostFinalActivation), eResult);
		}

		public virtual unsafe void OnReplyDeactivateBookmarkDatabase(e_CQ_RESULT eResult)
		{
			if (m_pCqxBookmarkDatabase != null)
			{
				Module1.lrl(m_pCqxBookmarkDatabase);
				m_pCqxBookmarkDatabase = null;
			}
			// If there are no settings, or DeactivateSettings returns false, deactivation ends at
			// once; otherwise the settings' reply ends it.
			if (m_pCqxSettings == null || !Module1.DeactivateSettings(m_pCqxSettings))
			{
				OnDeactivate(e_CQ_RESULT.eCQ_SUCCEED);
			}
		}

		public virtual void OnDeactivate(e_CQ_RESULT eResult)
		{
			BeginInvoke(new ResultDelegate(OnPostSettingsDeactivated), eResult);
		}

		private ValueType GetStartTime()
		{
			// The date comes from the date picker and the time of day from the time picker; for
			// example, a chosen day plus 14:30 gives that day at 14:30. The result is returned as
			// a boxed DateTime.
			return m_PickerStartDate.Value.Date + m_PickerStartTime.Value.TimeOfDay;
		}

		private ValueType GetEndTime()
		{
			return m_PickerEndDate.Value.Date + m_PickerEndTime.Value.TimeOfDay;
		}

		private void OnCheckFromTime(object sender, EventArgs e)
		{
			// The start pickers are enabled only while the start-time radio button is checked, so
			// the first-bookmark handler reuses this handler.
			m_PickerStartDate.Enabled = m_PickerStartTime.Enabled = m_RadioStartTime.Checked;
		}

		private void OnCheckFirstBookmark(object sender, EventArgs e)
		{
			OnCheckFromTime(sender, e);
		}

		private void OnCheckToTime(object sender, EventArgs e)
		{
			m_PickerEndDate.Enabled = m_PickerEndTime.Enabled = m_RadioEndTime.Checked;
		}

		private void OnCheckLastBookmark(object sender, EventArgs e)
		{
			OnCheckToTime(sender, e);
		}

		private void OnButtonSearch(object sender, EventArgs e)
		{
			// The query is generated before the event is raised, so a handler reading Query gets
			// the new XPath.
			GenerateQuery();
			raise_OnNewQuery(this, IntPtr.Zero);
		}
	}
}
