using System;
using System.ComponentModel;
using System.Windows.Forms;
using LorraVel;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields, constructor and handlers of the network dialog (site name, Nucleus address or DNS name,
	/// time synchronisation, the adapter's addresses), and its CqwSettings requests. The SDK stand-in serves no
	/// network settings, so the requests answer unsupported.
	/// </summary>
	public partial class NetWorkSettings
	{
		private IContainer components = null;
		private bool m_bWasTheChangeDoneByTheUser = true;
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

		private void ReleaseUnmanagedResources()
		{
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
			using (SiteName dialog = new SiteName(m_pRecorder, m_hAttributes))
				dialog.ShowDialog(this);
		}

		/// <summary>Sets the date, time and time zone in the time dialog.</summary>
		private unsafe void OnChangeTime(object sender, EventArgs e)
		{
			using (TimeSettings dialog = new TimeSettings(m_pRecorder, IsReadOnly(), m_hAttributes, m_dialogTitle))
				dialog.ShowDialog(this);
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

		private void OnSelectedAdapterChange(object sender, EventArgs e)
		{
			if (m_bWasTheChangeDoneByTheUser)
				DataHasBeenModified(false);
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

		protected override e_CQ_RESULT RequestGetList() { return e_CQ_RESULT.eCQ_UNSUPPORTED; }
		protected override e_CQ_RESULT RequestGetRecord(bool bReadOnly) { return e_CQ_RESULT.eCQ_UNSUPPORTED; }
		protected override e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest) { return e_CQ_RESULT.eCQ_UNSUPPORTED; }
	}
}
