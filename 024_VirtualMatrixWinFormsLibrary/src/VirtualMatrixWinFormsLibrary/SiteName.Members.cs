using System;
using System.Windows.Forms;
using LorraVel;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields and constructor of the site-naming dialog, and its CqwSettings requests: the record is the site's
	/// network settings, whose name the dialog shows and OK saves.
	/// </summary>
	public partial class SiteName
	{
		private GroupBox m_grbNewSiteName;
		private TextBox m_txtboxSiteName;
		private VelverioShadeButton m_btnOK;
		private VelverioShadeButton m_btnCancel;
		private unsafe s_QS_MoreInfoGetNetworkSettings* m_pMoreInfo;

		public unsafe SiteName(CqRecorder* pRecorder, VelverioAttributes hAttributes)
			: base(pRecorder, false, false, hAttributes, StringTable.LoadString("IDS_SITE_NAME"))
		{
			InitializeComponent();
			Load += delegate { ActivateEx(); };
			m_txtboxSiteName.TextChanged += delegate { DataHasBeenModified(false); };
			FormClosed += delegate { FreeRecord(); };
		}

		private unsafe void FreeRecord()
		{
			Module1.DmcgFree(m_pRecorder, 0, m_pMoreInfo);
			m_pMoreInfo = null;
		}

		/// <summary>The name is saved: the dialog says so and closes.</summary>
		protected override void OnModifyCurrentRecord()
		{
			VelverioMsgBox.Show(StringTable.LoadString("IDS_SAVE_SITE_NAME"), StringTable.LoadString("IDS_SITE_NAME"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>Enter in the name box is the OK button.</summary>
		private void EventHandler_OnKeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Return)
			{
				e.Handled = true;
				m_btnOK.PerformClick();
			}
		}

		/// <summary>The dialog has no list: it is there at once, and the record follows.</summary>
		protected override e_CQ_RESULT RequestGetList()
		{
			OnGetList(e_CQ_RESULT.eCQ_SUCCEED);
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		protected override unsafe e_CQ_RESULT RequestGetRecord(bool bReadOnly)
		{
			return QsApi.Settings_GetNetworkSettings(m_pCqxSettings, OnReplyGetNetworkSettings) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		/// <summary>Writes the network settings as got, with the new name.</summary>
		protected override unsafe e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			s_QS_NetworkSettings settings = m_pMoreInfo->networkSettings;
			NativeArena.PutString(settings.szComputerName, m_txtboxSiteName.Text, 256);
			return QsApi.Settings_SetNetworkSettings(m_pCqxSettings, &settings, OnReplySetNetworkSettings) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		public override unsafe void OnReplyGetNetworkSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetNetworkSettings* pMoreInfo)
		{
			BeginInvoke(new MethodInvoker(() =>
			{
				if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
				{
					FreeRecord();
					m_pMoreInfo = pMoreInfo;
					m_txtboxSiteName.Text = new string(pMoreInfo->networkSettings.szComputerName);
				}
				OnGetRecord(eResult);
			}));
		}

		public override void OnReplySetNetworkSettings(e_CQ_RESULT eResult)
		{
			OnSetRecord(eResult);
		}
	}
}
