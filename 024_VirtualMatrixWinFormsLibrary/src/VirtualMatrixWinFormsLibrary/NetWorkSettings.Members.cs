/*
 * Edits a site's network settings: two asynchronous requests fetch the adapter list and the
 * current settings, and their reply callbacks move onto the UI thread, keep the native reply
 * blocks and fill the controls. The adapter block supplies the combo's names and each adapter's
 * addresses. The settings block is the base that RequestSetRecord copies and overwrites with the
 * controls' values before sending. The shared flag m_bWasTheChangeDoneByTheUser is cleared while
 * code fills controls, so the change handlers mark the data modified only for user edits. The kept
 * blocks are given back to the recorder when a newer reply replaces them and in
 * ReleaseUnmanagedResources.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LorraVel;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields, constructor and handlers of the network dialog (site name, Nucleus address or DNS name,
	/// time synchronisation, the adapter's addresses), and its CqwSettings requests: the list is the site's
	/// network adapters, the record its network settings.
	/// </summary>
	public partial class NetWorkSettings
	{
		private IContainer components = null;
		/// <summary>
		/// True except while replies are being shown; the change handlers test it before calling
		/// DataHasBeenModified, so loading a reply does not count as an edit.
		/// </summary>
		private bool m_bWasTheChangeDoneByTheUser = true;
		/// <summary>
		/// Reply blocks from the recorder: each is kept until a newer reply replaces it or the
		/// dialog releases it, and both the controls and RequestSetRecord read from them.
		/// </summary>
		private unsafe s_QS_MoreInfoGetListOfNetworkAdapters* m_pMoreInfoAdapters;
		private unsafe s_QS_MoreInfoGetNetworkSettings* m_pMoreInfo;
		private Label lblChangeName;
		private VelverioShadeButton m_btnChangeName;
		private GroupBox m_grbNucleusSettings;
		private VelverioIpControl m_IPControlNucleusIP;
		private TextBox m_txtboxMasterNucleusDNSName;
		private RadioButton m_rbtnMasterNucleusDnsName;
		private RadioButton m_rbtnNucleusIP;
		private GroupBox m_grbSynchronizeTime;
		private VelverioShadeButton m_btnChangeTime;
		private VelverioCheckBox m_chkboxSynchronizeTime;
		private GroupBox m_grbIPAdressSettings;
		private FlowLayoutPanel m_flpIpType;
		private RadioButton m_rbtnObtainIPAdressAuto;
		private RadioButton m_rbtnSpecifyIPAddress;
		private GroupBox groupBox5;
		private VelverioIpControl m_IPControlDefaultGateway;
		private VelverioIpControl m_IPControlSubnetMask;
		private VelverioIpControl m_IPControlLocalIP;
		private Label m_lblDefaultGateway;
		private Label m_lblSubnetMask;
		private Label m_lblLocalIP;
		private ComboBox m_CmboCurrentNetworkAdapter;
		private Label m_lblCurrentNetworkAdapter;
		private VelverioShadeButton m_btnOK;
		private VelverioShadeButton m_btnCancel;

		public unsafe NetWorkSettings(CqRecorder* pRecorder, bool bReadOnly, VelverioAttributes hAttributes, string strTitle)
			: base(pRecorder, true, bReadOnly, hAttributes, strTitle)
		{
			InitializeComponent();
		}

		private unsafe void ReleaseUnmanagedResources()
		{
			// Both blocks go back with message type 0, the same call the reply handlers use when a
			// newer block replaces one.
			Module1.DmcgFree(m_pRecorder, 0, m_pMoreInfoAdapters);
			Module1.DmcgFree(m_pRecorder, 0, m_pMoreInfo);
			if (components != null)
				components.Dispose();
		}

		private void EventHandler_NetWorkSettings_OnLoad(object sender, EventArgs e)
		{
			ActivateEx();
		}

		/// <summary>Names the site in the site-naming dialog.</summary>
		private unsafe void OnChangeName(object sender, EventArgs e)
		{
			// The child dialog gets this dialog's site parameters and is disposed when it closes;
			// its dialog result is not read here.
			using (SiteName dialog = new SiteName(m_pRecorder, m_hAttributes))
			{
				dialog.SetSiteRegularParameters(m_siteParams.eSiteType, m_siteParams.eSubType, m_siteParams.siteID, m_siteParams.siteIP, m_siteParams.siteName);
				dialog.ShowDialog(this);
			}
		}

		/// <summary>Sets the date, time and time zone in the time dialog.</summary>
		private unsafe void OnChangeTime(object sender, EventArgs e)
		{
			using (TimeSettings dialog = new TimeSettings(m_pRecorder, IsReadOnly(), m_hAttributes, m_dialogTitle))
			{
				dialog.SetSiteRegularParameters(m_siteParams.eSiteType, m_siteParams.eSubType, m_siteParams.siteID, m_siteParams.siteIP, m_siteParams.siteName);
				dialog.ShowDialog(this);
			}
		}

		private void OnNucleusDNSChanged(object sender, EventArgs e)
		{
			if (m_bWasTheChangeDoneByTheUser)
				DataHasBeenModified(false);
		}

		private void OnCheckNucleusDNS(object sender, EventArgs e)
		{
			UpdateDnsIsUsed(1);
			DataHasBeenModified(false);
		}

		private void OnCheckChangeSynchronizeTime(object sender, EventArgs e)
		{
			if (m_bWasTheChangeDoneByTheUser)
				DataHasBeenModified(false);
		}

		/// <summary>An address got automatically leaves the address, mask and gateway fields closed.</summary>
		private void OnCheckObtainIPAddressAuto(object sender, EventArgs e)
		{
			UpdateDetectIp(false);
			DataHasBeenModified(false);
		}

		private void OnCheckSpecifyIPAddress(object sender, EventArgs e)
		{
			UpdateDetectIp(true);
			DataHasBeenModified(false);
		}

		/// <summary>A picked adapter shows its addresses.</summary>
		private unsafe void OnSelectedAdapterChange(object sender, EventArgs e)
		{
			int nIndex = m_CmboCurrentNetworkAdapter.SelectedIndex;
			// Guards against no selection (-1) and against having no adapter block yet, so the
			// index never reads past the kept adapter count.
			if (m_pMoreInfoAdapters != null && nIndex >= 0 && nIndex < m_pMoreInfoAdapters->nAdapters)
				ShowAdapter(m_pMoreInfoAdapters->pAdapters + nIndex);
			if (m_bWasTheChangeDoneByTheUser)
				DataHasBeenModified(false);
		}

		private unsafe void ShowAdapter(s_QS_NetworkAdapter* pAdapter)
		{
			// The caller's flag is saved and restored rather than set back to true. A call from
			// OnReplyGetNetworkSettings, where the flag is already false, therefore leaves it
			// false until that reply finishes.
			bool bWasUser = m_bWasTheChangeDoneByTheUser;
			m_bWasTheChangeDoneByTheUser = false;
			// A nonzero int at this offset of the adapter checks the automatic-address button;
			// zero checks the specify button and opens the address fields through
			// UpdateDetectIp(true).
			bool bDhcp = *(int*)((byte*)pAdapter + 4) != 0;
			m_rbtnObtainIPAdressAuto.Checked = bDhcp;
			m_rbtnSpecifyIPAddress.Checked = !bDhcp;
			UpdateDetectIp(!bDhcp);
			SetNetworkAdapterIps(pAdapter);
			m_bWasTheChangeDoneByTheUser = bWasUser;
		}

		private void OnButtonOK(object sender, EventArgs e)
		{
			ModifyCurrentRecord(false);
		}

		protected override void OnButtonCancel(object sender, EventArgs e)
		{
			Close();
		}

		protected override void OnModifyCurrentRecord()
		{
			Close();
		}

		protected override unsafe e_CQ_RESULT RequestGetList()
		{
			// QsApi returns whether the request went out; false gives eCQ_NOT_VALID, and the list
			// itself arrives later in OnReplyGetListOfNetworkAdapters.
			return QsApi.Settings_GetListOfNetworkAdapters(m_pCqxSettings, OnReplyGetListOfNetworkAdapters) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		protected override unsafe e_CQ_RESULT RequestGetRecord(bool bReadOnly)
		{
			return QsApi.Settings_GetNetworkSettings(m_pCqxSettings, OnReplyGetNetworkSettings) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		/// <summary>
		/// Writes the site's network settings (its name as got) with the Nucleus address or DNS name, time
		/// synchronisation and the picked adapter's addresses; an address that is not four numbers 0..255 is
		/// answered as a parameter error.
		/// </summary>
		protected override unsafe e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			// Copies of the kept settings and of the selected adapter are edited, so the reply
			// blocks keep the values last got. With no adapter selected (index -1), a zeroed
			// adapter is used and a null adapter pointer is sent.
			s_QS_NetworkSettings settings = m_pMoreInfo->networkSettings;
			int nAdapter = m_CmboCurrentNetworkAdapter.SelectedIndex;
			s_QS_NetworkAdapter adapter = nAdapter >= 0 ? m_pMoreInfoAdapters->pAdapters[nAdapter] : default(s_QS_NetworkAdapter);
			try
			{
				// Each address is split on dots before conversion; a bad part throws
				// FormatException or OverflowException, which the catch below turns into a
				// parameter error.
				ConvertStringIPToCharIP(m_IPControlNucleusIP.Text.Split('.'), (byte*)&settings.masterNucleusIP);
				*(int*)((byte*)&adapter + 4) = m_rbtnObtainIPAdressAuto.Checked ? 1 : 0;
				// Local address, mask and gateway are read only when specifying is checked;
				// otherwise the copied adapter's own values are sent unchanged.
				if (m_rbtnSpecifyIPAddress.Checked)
				{
					ConvertStringIPToCharIP(m_IPControlLocalIP.Text.Split('.'), (byte*)&adapter.iPAddr);
					ConvertStringIPToCharIP(m_IPControlSubnetMask.Text.Split('.'), (byte*)&adapter.iSubNetMask);
					ConvertStringIPToCharIP(m_IPControlDefaultGateway.Text.Split('.'), (byte*)&adapter.iDefaultGateway);
				}
			}
			catch (Exception ex) when (ex is FormatException || ex is OverflowException)
			{
				// The error is already reported through OnSetRecord, so the method then returns
				// eCQ_SUCCEED, as it does when a request is sent.
				OnSetRecord(e_CQ_RESULT.eCQ_PARAMERROR);
				return e_CQ_RESULT.eCQ_SUCCEED;
			}
			settings.bMasterNucleusDnsUsed = m_rbtnMasterNucleusDnsName.Checked ? 1 : 0;
			settings.bTimeSynchronization = m_chkboxSynchronizeTime.Checked ? 1 : 0;
			// The DNS name goes into the copy's buffer with a limit of 256.
			NativeArena.PutString(settings.szMasterNucleusDnsName, m_txtboxMasterNucleusDNSName.Text, 256);
			// The adapter goes as a separate native block whose address is stored in the settings;
			// the block is freed as soon as the send call returns, whether or not it was sent.
			s_QS_NetworkAdapter* pAdapter = nAdapter >= 0 ? (s_QS_NetworkAdapter*)NativeArena.Alloc(sizeof(s_QS_NetworkAdapter)) : null;
			if (pAdapter != null)
				*pAdapter = adapter;
			settings.pAdapter = (int)pAdapter;
			bool bSent = QsApi.Settings_SetNetworkSettings(m_pCqxSettings, &settings, OnReplySetNetworkSettings);
			NativeArena.Free(pAdapter);
			return bSent ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		public override unsafe void OnReplyGetListOfNetworkAdapters(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfNetworkAdapters* pMoreInfo)
		{
			BeginInvoke(new MethodInvoker(() =>
			{
				if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
				{
					// The previous adapter block is given back before the new one is kept, so
					// repeated list replies hold only one block.
					Module1.DmcgFree(m_pRecorder, 0, m_pMoreInfoAdapters);
					m_pMoreInfoAdapters = pMoreInfo;
					// Clearing and refilling the combo can fire its selection handler; with the
					// flag false, those calls do not mark the dialog modified.
					m_bWasTheChangeDoneByTheUser = false;
					m_CmboCurrentNetworkAdapter.Items.Clear();
					for (uint i = 0; i < pMoreInfo->nAdapters; i++)
						m_CmboCurrentNetworkAdapter.Items.Add(new string((sbyte*)(pMoreInfo->pAdapters + i) + 8));
					m_bWasTheChangeDoneByTheUser = true;
				}
				// OnGetList is called whether or not the request succeeded, after the combo has
				// been filled on success.
				OnGetList(eResult);
			}));
		}

		/// <summary>Shows the Nucleus address or DNS name, time synchronisation and the adapter in use with its addresses.</summary>
		public override unsafe void OnReplyGetNetworkSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetNetworkSettings* pMoreInfo)
		{
			BeginInvoke(new MethodInvoker(() =>
			{
				if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
				{
					// As with the adapter list, the previous settings block is given back before
					// the new one replaces it.
					Module1.DmcgFree(m_pRecorder, 0, m_pMoreInfo);
					m_pMoreInfo = pMoreInfo;
					s_QS_NetworkSettings* pSettings = &pMoreInfo->networkSettings;
					m_bWasTheChangeDoneByTheUser = false;
					m_IPControlNucleusIP.SetIpAddress(ConvertCharIPToManagedString(pSettings->masterNucleusIP.aIp + 12));
					m_txtboxMasterNucleusDNSName.Text = new string(pSettings->szMasterNucleusDnsName);
					UpdateDnsIsUsed(pSettings->bMasterNucleusDnsUsed);
					m_chkboxSynchronizeTime.Checked = pSettings->bTimeSynchronization != 0;
					if (pSettings->pAdapter != 0)
					{
						// Selecting the item with this name fires OnSelectedAdapterChange, which
						// shows the list's entry; ShowAdapter then shows the adapter from the
						// settings reply.
						m_CmboCurrentNetworkAdapter.SelectedItem = new string((sbyte*)pSettings->pAdapter + 8);
						ShowAdapter((s_QS_NetworkAdapter*)pSettings->pAdapter);
					}
					m_bWasTheChangeDoneByTheUser = true;
				}
				OnGetRecord(eResult);
			}));
		}

		public override void OnReplySetNetworkSettings(e_CQ_RESULT eResult)
		{
			// The set reply goes straight to OnSetRecord; no control is touched here.
			OnSetRecord(eResult);
		}
	}
}
