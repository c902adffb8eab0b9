using System;
using System.Windows.Forms;

namespace ApiWinFormsBase
{
	/// <summary>
	/// The report's query control: Activate opens the bookmark database of the site and reads its
	/// fields for the condition designer (OnActivate tells the result); Generate raises OnNewQuery
	/// with the time range and conditions (Query holds the XPath query); Deactivate closes it.
	/// </summary>
	public partial class CqwBookmarkReportGenerator
	{
		private string m_strQuery = "";

		/// <summary>The XPath query of the last Generate.</summary>
		public string Query
		{
			get { return m_strQuery; }
		}

		public unsafe e_CQ_RESULT Activate(e_QS_SiteType eSiteType, s_QS_SiteID siteID)
		{
			if (!IsHandleCreated)
			{
				CreateControl();
			}
			if (m_pCqxBookmarkDatabase == null)
			{
				m_pCqxBookmarkDatabase = ApiBookmarkDatabase.CreateBookmarkDatabase(m_pRecorder, this);
			}
			return ApiBookmarkDatabase.ActivateBookmarkDatabase(m_pCqxBookmarkDatabase, eSiteType, siteID);
		}

		public virtual unsafe void OnReplyActivateBookmarkDatabase(e_CQ_RESULT eResult)
		{
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
			{
				eResult = ApiBookmarkDatabase.GetBookmarkDatabaseConfiguration(m_pCqxBookmarkDatabase);
			}
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
			{
				BeginInvoke(new ResultDelegate(OnPostActivate), eResult);
			}
		}

		public virtual unsafe void OnReplyGetBookmarkDatabaseConfiguration(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo)
		{
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED && pMoreInfo != null)
			{
				if (m_pMoreInfoGetBookmarkDatabaseConfiguration != null)
				{
					ApiRecorderCommands.FreeMoreInfo(m_pRecorder, 8060u, m_pMoreInfoGetBookmarkDatabaseConfiguration);
				}
				m_pMoreInfoGetBookmarkDatabaseConfiguration = pMoreInfo;
				m_ListDbFields = CqwBookmarkUtil.ReadDbFieldsFromMoreInfo(pMoreInfo);
			}
			BeginInvoke(new ResultDelegate(OnPostActivate), eResult);
		}

		private ValueType GetStartTime()
		{
			return m_PickerStartDate.Value.Date + m_PickerStartTime.Value.TimeOfDay;
		}

		private ValueType GetEndTime()
		{
			return m_PickerEndDate.Value.Date + m_PickerEndTime.Value.TimeOfDay;
		}

		private void OnCheckFromTime(object sender, EventArgs e)
		{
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
	}
}
