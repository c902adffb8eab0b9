using System;
using System.ComponentModel;
using System.Runtime.Remoting.Channels.Tcp;
using System.Windows.Forms;
using LorraVel;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields, constructor, handlers and requests of the manual-recording dialog. The record is the VMC's
	/// recording-site settings, got for update (locked under a key) and set or cancelled with that key through
	/// the VMC's database settings; the calls run asynchronously and their callbacks hand the replies to the UI
	/// thread. The sites to pick among (the Nucleus and the sites) are the list, asked of the site's settings.
	/// </summary>
	public partial class ManualRecord
	{
		private partial class ManualRecordSite
		{
			private string m_strSiteName;
			private e_QS_SiteType m_SiteType;
			private unsafe s_QS_SiteID* m_pSiteID;
		}

		private delegate MQS_RESULT GetRecordingSiteDelegate(ref CwsRecordingSiteSettings pSettings, ref int nKey);
		private delegate MQS_RESULT SetRecordingSiteDelegate(CwsRecordingSiteSettings pSettings, int nKey);
		private delegate MQS_RESULT CancelRecordingSiteDelegate(int nKey);

		private TcpClientChannel m_pTcpChannel;
		private unsafe s_QS_MoreInfoGetListOfSites* m_pMoreInfo;
		private GetRecordingSiteDelegate m_delegateGet;
		private SetRecordingSiteDelegate m_delegateSet;
		private CancelRecordingSiteDelegate m_delegateCancel;
		private int m_nLockKey;
		private CwsRecordingSiteSettings m_pSettings;
		private bool m_bErrorNucleusIsSelectedAndThereAreOtherSitesToChoose;
		private int m_nIndexOfNucleusInTheCombo = -1;
		private ComboBox m_comboSiteName;
		private VelverioShadeButton m_btnOK;
		private VelverioShadeButton m_btnCancel;
		private Label label1;

		public unsafe ManualRecord(CqRecorder* pRecorder, bool bReadOnly, VelverioAttributes hAttributes, string strTitle)
			: base(pRecorder, false, bReadOnly, hAttributes, strTitle)
		{
			InitializeComponent();
			CqsDBSettingsManager pSettings = CqsVmcManager.Instance().DBSettingsManager;
			m_delegateGet = pSettings.GetRecordingSiteSettingsForUpdate;
			m_delegateSet = pSettings.SetRecordingSiteSettings;
			m_delegateCancel = pSettings.CancelRecordingSiteSettingsUpdate;
		}

		private static unsafe void* QSSYS_AllocBasic(uint nSize)
		{
			return NativeArena.Alloc((int)nSize);
		}

		private static unsafe void QSSYS_FreeBasic(void* p)
		{
			NativeArena.Free(p);
		}

		private static unsafe void QSR_CopySiteID(s_QS_SiteID* pTarget, s_QS_SiteID* pSource)
		{
			*pTarget = *pSource;
		}

		/// <summary>Gives a reply's block back to the recorder that handed it out.</summary>
		private static unsafe void GetFromRecorder(CqRecorder* pRecorder, e_CqRecorderMsgType eMsg, void* pMoreInfo)
		{
			Module1.DmcgFree(pRecorder, (uint)eMsg, pMoreInfo);
		}

		private static e_CQ_RESULT ToResult(MQS_RESULT eResult)
		{
			return eResult == MQS_RESULT.MQS_OK ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_ERROR;
		}

		private void EventHandler_OnLoad(object sender, EventArgs e)
		{
			ActivateEx();
		}

		private void OnReplyGetRecordingSiteSettings(object state)
		{
			CqsDBRecordingSiteSettings pReply = (CqsDBRecordingSiteSettings)state;
			if (pReply.eReturnValue == MQS_RESULT.MQS_OK)
			{
				m_pSettings = pReply.pSettings;
				SelectRecordingSite();
			}
			ReplyGetRecord(ToResult(pReply.eReturnValue));
		}

		/// <summary>Shows the record's site in the combo (none when the VMC records from no site yet).</summary>
		private unsafe void SelectRecordingSite()
		{
			if (m_pSettings == null || m_pSettings.siteId == null || m_pSettings.siteId.pManagedBuffer == null)
				return;
			s_QS_SiteID siteID;
			m_pSettings.siteId.Extract(&siteID);
			foreach (ManualRecordSite site in m_comboSiteName.Items)
			{
				if ((int)site.GetSiteTypeAddress() == (int)m_pSettings.siteType && Module1.QSR_IsSiteIDEqual(site.GetSiteIDAddress(), &siteID) != 0)
					m_comboSiteName.SelectedItem = site;
			}
		}

		/// <summary>The sites have come: the Nucleus and each site go into the combo.</summary>
		public override unsafe void OnReplyGetListOfSites(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfSites* pMoreInfo)
		{
			BeginInvoke(new MethodInvoker(() =>
			{
				if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
				{
					m_pMoreInfo = pMoreInfo;
					for (uint i = 0; i < pMoreInfo->numSites; i++)
					{
						s_QS_SiteInfo* pInfo = (s_QS_SiteInfo*)((byte*)(pMoreInfo->pSites + i) + 4);
						int nIndex = m_comboSiteName.Items.Add(new ManualRecordSite(new string((sbyte*)pInfo + 12), &pInfo->istaTxID, pInfo->eType));
						if (QsSystem.Nucleus.Type == (int)pInfo->eType && QsSystem.Nucleus.Part1 == pInfo->istaTxID.part1)
							m_nIndexOfNucleusInTheCombo = nIndex;
					}
				}
				OnGetList(eResult);
			}));
		}

		/// <summary>The VMC records from a site: the Nucleus is refused while there are sites to choose.</summary>
		protected override bool IsValidData()
		{
			m_bErrorNucleusIsSelectedAndThereAreOtherSitesToChoose = m_comboSiteName.SelectedIndex == m_nIndexOfNucleusInTheCombo && m_comboSiteName.Items.Count > 1;
			if (m_bErrorNucleusIsSelectedAndThereAreOtherSitesToChoose)
				VelverioMsgBox.Show(StringTable.LoadString("IDS_NUCLEUS_NOT_RECORDING_SITE"), m_dialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
			return !m_bErrorNucleusIsSelectedAndThereAreOtherSitesToChoose;
		}

		private void OnReplySetRecordingSiteSettings(object state)
		{
			MQS_RESULT eResult = ((CqsDBRecordingSiteSettings)state).eReturnValue;
			if (eResult == MQS_RESULT.MQS_OK)
				m_nLockKey = 0;
			ReplySetRecord(ToResult(eResult));
		}

		protected override unsafe e_CQ_RESULT RequestGetList()
		{
			return QsApi.Settings_GetListOfSites(m_pCqxSettings, OnReplyGetListOfSites) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		protected override e_CQ_RESULT RequestGetRecord(bool bReadOnly)
		{
			CwsRecordingSiteSettings pSettings = null;
			m_delegateGet.BeginInvoke(ref pSettings, ref m_nLockKey, OnRemoteGetSettingsCallback, null);
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		/// <summary>Saves the record under the lock's key, or (for the previous record) gives the lock back.</summary>
		protected override unsafe e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			if (bPreviousRecord)
				m_delegateCancel.BeginInvoke(m_nLockKey, OnRemoteCancelSettingsCallback, null);
			else
			{
				ManualRecordSite site = (ManualRecordSite)m_comboSiteName.SelectedItem;
				m_pSettings = new CwsRecordingSiteSettings { siteName = site.ToString(), siteType = (MQS_SiteType)(int)site.GetSiteTypeAddress(), siteId = new MQS_SiteIDBuffer() };
				m_pSettings.siteId.Fill(site.GetSiteIDAddress());
				m_delegateSet.BeginInvoke(m_pSettings, m_nLockKey, OnRemoteSetSettingsCallback, null);
			}
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		/// <summary>Starts recording from the chosen site: the record is saved.</summary>
		private void OnBtnOk(object sender, EventArgs e)
		{
			ModifyCurrentRecord(false);
		}

		/// <summary>A record got for update and not saved gives its lock back.</summary>
		private void ReleaseLock()
		{
			if (m_nLockKey != 0)
			{
				m_delegateCancel(m_nLockKey);
				m_nLockKey = 0;
			}
		}

		/// <summary>Closes without saving.</summary>
		protected override void OnButtonCancel(object sender, EventArgs e)
		{
			ReleaseLock();
			Close();
		}

		/// <summary>Saved (the set gave the lock back) or nothing to save (the lock is given back here): the dialog closes.</summary>
		protected override void OnModifyCurrentRecord()
		{
			ReleaseLock();
			Close();
		}
	}
}
