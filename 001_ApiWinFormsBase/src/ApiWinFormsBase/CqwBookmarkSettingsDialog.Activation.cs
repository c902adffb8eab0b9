using System;
using System.Windows.Forms;
using System.Xml;
using WinFormEx;

namespace ApiWinFormsBase
{
	/// <summary>
	/// The steps of the bookmark settings dialog: when the form loads it opens the settings of its
	/// site and gets the bookmark settings record, then opens the bookmark database that the
	/// settings name (or the site's own), then reads the database configuration when the dialog
	/// asked for it (m_bGetBookmarkDbConfig). OnActivateBookmarkSettingsDialog tells the result.
	/// Replies come on the SDK's thread and each step runs on the UI thread.
	/// </summary>
	public partial class CqwBookmarkSettingsDialog
	{
		private e_CQ_RESULT m_eDeactivationResult;

		private void OnFormLoad(object sender, EventArgs e)
		{
			m_eStatus = Status.eActivating;
			m_eActivationState = ActivationState.eActivateSettings;
			e_CQ_RESULT eResult = ActivateEx();
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
			{
				OnActivationStep(eResult);
			}
		}

		protected override void OnActivateEx(e_CQ_RESULT eResult)
		{
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
			{
				OnActivationStep(eResult);
			}
		}

		public override unsafe void OnReplyGetBookmarkSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkSettings* pMoreInfo)
		{
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED && pMoreInfo != null)
			{
				if (m_pMoreInfoGetBookmarkSettings != null)
				{
					ManagedUtil.Module1.qna(m_pRecorder, 8050u, m_pMoreInfoGetBookmarkSettings);
				}
				m_pMoreInfoGetBookmarkSettings = pMoreInfo;
			}
			BeginInvoke(new ResultDelegate(this.OnPostGetBookmarkSettings), eResult);
		}

		private unsafe void OnPostGetBookmarkSettings(e_CQ_RESULT eResult)
		{
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
			{
				m_xDocument = new XmlDocument();
				m_xDocument.LoadXml(m_pMoreInfoGetBookmarkSettings == null || m_pMoreInfoGetBookmarkSettings->pszXml == null
					? "<BookmarkSettings/>" : new string(m_pMoreInfoGetBookmarkSettings->pszXml));
			}
			OnGetRecord(eResult);
			if (m_eStatus == Status.eActivating && m_eActivationState == ActivationState.eActivateSettings)
			{
				OnActivationStep(eResult);
			}
		}

		/// <summary>The next activation step after a step ended with eResult; a failed step ends the activation.</summary>
		private unsafe void OnActivationStep(e_CQ_RESULT eResult)
		{
			if (m_eStatus != Status.eActivating)
			{
				return;
			}
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
			{
				switch (m_eActivationState)
				{
					case ActivationState.eActivateSettings:
						m_eActivationState = ActivationState.eActivateBookmarksDb;
						eResult = ActivateBookmarkDatabase();
						break;
					case ActivationState.eActivateBookmarksDb when m_bGetBookmarkDbConfig:
						m_eActivationState = ActivationState.eGetBookmarksDbConfig;
						eResult = Module1.CqxBookmarkDatabase_GetConfiguration(m_pCqxBookmarkDatabase);
						break;
					default:
						m_eActivationState = ActivationState.eDone;
						m_eStatus = Status.eActivated;
						OnActivateBookmarkSettingsDialog(eResult);
						return;
				}
				// A request that started is answered through its reply; the step waits for it.
				if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
				{
					return;
				}
			}
			m_eActivationState = ActivationState.eActivatingError;
			m_eStatus = Status.eActivated;
			OnActivateBookmarkSettingsDialog(eResult);
		}

		/// <summary>Opens the bookmark database that the bookmark settings name, or else the one of the dialog's site.</summary>
		private unsafe e_CQ_RESULT ActivateBookmarkDatabase()
		{
			e_QS_SiteType eSiteType;
			s_QS_SiteID siteID;
			if (m_xDocument == null || !CqwBookmarkUtil.ReadBookmarkDbFromSettings(m_xDocument.OuterXml, &eSiteType, &siteID, null, null))
			{
				if (m_siteParams == null)
				{
					return e_CQ_RESULT.E_CQ_INVALID_PARAM;
				}
				eSiteType = (e_QS_SiteType)m_siteParams.eSiteType;
				m_siteParams.siteID.Extract((IntPtr)(&siteID), sizeof(s_QS_SiteID));
			}
			if (m_pCqxBookmarkDatabase == null)
			{
				m_pCqxBookmarkDatabase = Module1.CqxBookmarkDatabase_Create(m_pRecorder, this);
			}
			return Module1.CqxBookmarkDatabase_Activate(m_pCqxBookmarkDatabase, eSiteType, siteID.part1, siteID.part2);
		}

		public void OnReplyActivateBookmarkDatabase(e_CQ_RESULT eResult)
		{
			BeginInvoke(new ResultDelegate(this.OnPostActivateBookmarkDatabase), eResult);
		}

		private void OnPostActivateBookmarkDatabase(e_CQ_RESULT eResult)
		{
			if (m_eStatus == Status.eActivating && m_eActivationState == ActivationState.eActivateBookmarksDb)
			{
				OnActivationStep(eResult);
			}
		}

		public unsafe void OnReplyGetBookmarkDatabaseConfiguration(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo)
		{
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED && pMoreInfo != null)
			{
				if (m_pMoreInfoGetBookmarkDatabaseConfiguration != null)
				{
					ManagedUtil.Module1.qna(m_pRecorder, 8060u, m_pMoreInfoGetBookmarkDatabaseConfiguration);
				}
				m_pMoreInfoGetBookmarkDatabaseConfiguration = pMoreInfo;
			}
			BeginInvoke(new ResultDelegate(this.OnPostGetBookmarkDatabaseConfiguration), eResult);
		}

		private void OnPostGetBookmarkDatabaseConfiguration(e_CQ_RESULT eResult)
		{
			if (m_eStatus == Status.eActivating && m_eActivationState == ActivationState.eGetBookmarksDbConfig)
			{
				OnActivationStep(eResult);
			}
		}

		/// <summary>
		/// The next deactivation step: the settings close first (OnDeactivateEx follows), then the
		/// bookmark database (OnReplyDeactivateBookmarkDatabase follows). False when nothing could start.
		/// </summary>
		private unsafe bool GoOnDectivate()
		{
			switch (m_eDeactivationState)
			{
				case DeactivationState.eDeactivateSettings:
					if (base.DeactivateEx() == e_CQ_RESULT.eCQ_SUCCEED)
					{
						return true;
					}
					m_eDeactivationState = DeactivationState.eDeactivateBookmarksDb;
					return GoOnDectivate();
				case DeactivationState.eDeactivateBookmarksDb:
					if (m_pCqxBookmarkDatabase != null && Module1.nug(m_pCqxBookmarkDatabase) == 0)
					{
						return true;
					}
					m_eDeactivationState = DeactivationState.eDone;
					BeginInvoke(new ResultDelegate(this.OnDeactivationDone), m_eDeactivationResult);
					return true;
			}
			return false;
		}

		protected override void OnDeactivateEx(e_CQ_RESULT eResult)
		{
			if (m_eStatus == Status.eDeactivating && m_eDeactivationState == DeactivationState.eDeactivateSettings)
			{
				m_eDeactivationResult = eResult;
				m_eDeactivationState = DeactivationState.eDeactivateBookmarksDb;
				GoOnDectivate();
			}
		}

		private void OnPostDeactivateBookmarkDatabase(e_CQ_RESULT eResult)
		{
			if (m_eStatus == Status.eDeactivating && m_eDeactivationState == DeactivationState.eDeactivateBookmarksDb)
			{
				m_eDeactivationState = DeactivationState.eDone;
				OnDeactivationDone(eResult);
			}
		}

		private void OnDeactivationDone(e_CQ_RESULT eResult)
		{
			m_eStatus = Status.eDeactivated;
			m_eActivationState = ActivationState.eNotStarted;
			m_eDeactivationState = DeactivationState.eNotStarted;
			OnPostDeactivate(eResult);
		}

		protected override void OnModifyCurrentRecord()
		{
			OnModifyCurrentRecord(e_CQ_RESULT.eCQ_SUCCEED);
		}
	}
}

namespace ApiWinFormsBase
{
	public partial class CqwBookmarkSettingsDialog
	{
		/// <summary>OK saves the changed settings (the dialog closes once they are saved) or, with no change, closes at once.</summary>
		protected void OnButtonOk(object sender, EventArgs e)
		{
			if (IsDataModified())
			{
				e_CQ_RESULT eResult = SaveRecord();
				if (eResult == e_CQ_RESULT.eCQ_SUCCEED || eResult == e_CQ_RESULT.E_CQ_INVALID_PARAM)
				{
					return;
				}
			}
			CloseDialog();
		}

		protected override void OnButtonCancel(object sender, EventArgs e)
		{
			DropModification();
			CloseDialog();
		}

		/// <summary>Closes the dialog after its settings and database are closed, or at once when they are not open.</summary>
		protected void CloseDialog()
		{
			if (DeactivateEx() != e_CQ_RESULT.eCQ_SUCCEED)
			{
				Close();
			}
		}
	}
}
