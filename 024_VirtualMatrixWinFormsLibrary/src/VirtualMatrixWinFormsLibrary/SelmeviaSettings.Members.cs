using System;
using System.Windows.Forms;
using LorraVel;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields and constructor of the language-file (SELMEVIA) pick-list dialog, and its CqwSettings
	/// requests: the record is the site's language files and the one picked.
	/// </summary>
	public partial class SelmeviaSettings
	{
		private VelverioReportCtrl m_SELMEVIAListView;
		private Label m_lblCurrentSelected;
		private Label m_txtCurrentSelected;
		private VelverioShadeButton m_btnOK;
		private VelverioShadeButton m_btnCancel;
		private int m_nSelectedSELMEVIAIndex = -1;

		public unsafe SelmeviaSettings(CqRecorder* pRecorder, bool bReadOnly, VelverioAttributes hAttributes, string strTitle)
			: base(pRecorder, true, bReadOnly, hAttributes, strTitle)
		{
			InitializeComponent();
		}

		/// <summary>Opens the dialog's settings of its site (the record follows).</summary>
		private void EventHandler_OnSELMEVIALoad(object sender, EventArgs e)
		{
			ActivateEx();
		}

		protected override void OnButtonCancel(object sender, EventArgs e)
		{
			Close();
		}

		protected override void OnModifyCurrentRecord()
		{
			Close();
		}

		/// <summary>The files come with the record: the list is there at once.</summary>
		protected override e_CQ_RESULT RequestGetList()
		{
			OnGetList(e_CQ_RESULT.eCQ_SUCCEED);
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		protected override unsafe e_CQ_RESULT RequestGetRecord(bool bReadOnly)
		{
			return QsApi.Settings_GetSELMEVIASettings(m_pCqxSettings, OnReplyGetSELMEVIASettings) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		protected override unsafe e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			return QsApi.Settings_SetSELMEVIASettings(m_pCqxSettings, m_nSelectedSELMEVIAIndex, OnReplySetSELMEVIASettings) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		/// <summary>Lists the language files and shows the picked one.</summary>
		public override unsafe void OnReplyGetSELMEVIASettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetSELMEVIASettings* pMoreInfo)
		{
			BeginInvoke(new MethodInvoker(() =>
			{
				if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
				{
					if (m_SELMEVIAListView.Columns.Count == 0)
						m_SELMEVIAListView.Columns.Add(m_lblCurrentSelected.Text, m_SELMEVIAListView.ClientSize.Width - 4);
					m_SELMEVIAListView.Items.Clear();
					for (uint i = 0; i < pMoreInfo->nFiles; i++)
						m_SELMEVIAListView.Items.Add(new string(pMoreInfo->pszFiles[i]));
					m_nSelectedSELMEVIAIndex = pMoreInfo->nSelected;
					m_txtCurrentSelected.Text = m_nSelectedSELMEVIAIndex >= 0 && m_nSelectedSELMEVIAIndex < m_SELMEVIAListView.Items.Count
						? m_SELMEVIAListView.Items[m_nSelectedSELMEVIAIndex].Text : "";
					Module1.DmcgFree(m_pRecorder, 0, pMoreInfo);
				}
				OnGetRecord(eResult);
			}));
		}

		public override void OnReplySetSELMEVIASettings(e_CQ_RESULT eResult)
		{
			OnSetRecord(eResult);
		}
	}
}
