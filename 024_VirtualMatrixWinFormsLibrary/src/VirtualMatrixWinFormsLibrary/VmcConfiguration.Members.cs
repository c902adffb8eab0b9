using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using LorraVel;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields, constructor, handlers and requests of the VMC configuration dialog: the record is the site's VMC
	/// configuration document (what each monitor shows, its resolution, font size and aspect ratio, the application
	/// suite and the logo), shown by LoadData and written back by SaveData when OK saves it.
	/// </summary>
	public partial class VmcConfiguration
	{
		private IContainer components;
		private XmlDocument m_xDocument = new XmlDocument();
		private GroupBox m_grpApplicationTarget;
		private RadioButton m_radioPcrx;
		private RadioButton m_radioVmcPcrx;
		private RadioButton m_radioVMC;
		private GroupBox m_grpGeneral;
		private CheckBox m_chkShowLogo;
		private GroupBox m_grpMonitors;
		private VelverioListViewEx m_MonitorsList;
		private ColumnHeader m_colMonitorID;
		private ColumnHeader m_colMonitorTarget;
		private ColumnHeader m_colResolution;
		private ColumnHeader m_colFontSize;
		private ColumnHeader m_colAspectRatio;
		private ImageList m_ImageList;
		private VelverioShadeButton m_btnOK;
		private VelverioShadeButton m_btnCancel;
		private VelverioShadeButton m_btnIdentify;

		public unsafe VmcConfiguration(CqRecorder* pRecorder, bool bReadOnly, VelverioAttributes hAttributes)
			: base(pRecorder, true, bReadOnly, hAttributes, StringTable.LoadString("IDS_VMC_CONFIGURATION"))
		{
			InitializeComponent();
		}

		private void VmcConfiguration_Load(object sender, EventArgs e)
		{
			ActivateEx();
		}

		private void OnRadioVmc(object sender, EventArgs e)
		{
			OnApplicationTargetChanged();
		}

		private void OnRadioVmcPcrx(object sender, EventArgs e)
		{
			OnApplicationTargetChanged();
		}

		private void OnRadioPcrx(object sender, EventArgs e)
		{
			OnApplicationTargetChanged();
		}

		/// <summary>Another suite offers other targets to each monitor.</summary>
		private void OnApplicationTargetChanged()
		{
			HandleRadioSelectionChanged();
			DataHasBeenModified(false);
		}

		private void OnCheckShowLogo(object sender, EventArgs e)
		{
			DataHasBeenModified(false);
		}

		private void OnButtonOk(object sender, EventArgs e)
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

		/// <summary>Shows each connected monitor's number on its screen for two seconds.</summary>
		private void OnButtonIdentify(object sender, EventArgs e)
		{
			Timer timer = new Timer { Interval = 2000 };
			foreach (ListViewItemEx item in m_MonitorsList.Items)
			{
				VmcMonitor monitor = (VmcMonitor)item.Tag;
				if (!monitor.bIsValid || monitor.nMonitorID >= Screen.AllScreens.Length)
					continue;
				Rectangle bounds = Screen.AllScreens[monitor.nMonitorID].Bounds;
				Form number = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, TopMost = true, StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(bounds.Left + 20, bounds.Top + 20, 120, 120) };
				number.Controls.Add(new Label { Dock = DockStyle.Fill, Text = (monitor.nMonitorID + 1).ToString(), TextAlign = ContentAlignment.MiddleCenter, Font = new Font(FontFamily.GenericSansSerif, 48) });
				timer.Tick += delegate { number.Close(); };
				number.Show(this);
			}
			timer.Tick += delegate { timer.Dispose(); };
			timer.Start();
		}

		/// <summary>The dialog has no list: it is there at once, and the record follows.</summary>
		protected override e_CQ_RESULT RequestGetList()
		{
			OnGetList(e_CQ_RESULT.eCQ_SUCCEED);
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		protected override unsafe e_CQ_RESULT RequestGetRecord(bool bReadOnly)
		{
			return QsApi.Settings_GetVmcConfiguration(m_pCqxSettings, OnReplyGetVmcConfiguration) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		protected override unsafe e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			SaveData();
			return QsApi.Settings_SetVmcConfiguration(m_pCqxSettings, m_xDocument.OuterXml, OnReplySetVmcConfiguration) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		/// <summary>The configuration document has come: its suite, monitors and logo are shown (a value LoadData corrected is a change).</summary>
		public override unsafe void OnReplyGetVmcConfiguration(e_CQ_RESULT eResult, s_QS_MoreInfoGetVmcConfiguration* pMoreInfo)
		{
			string xml = pMoreInfo == null ? null : new string(pMoreInfo->szXMLVmcConfiguration);
			Module1.DmcgFree(m_pRecorder, 0, pMoreInfo);
			BeginInvoke(new MethodInvoker(() =>
			{
				bool bDataChanged = false;
				if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
				{
					m_xDocument.LoadXml(xml);
					while (m_MonitorsList.Items.Count > 0)
						m_MonitorsList.RemoveItem(0);
					LoadData(&bDataChanged);
				}
				OnGetRecord(eResult);
				if (bDataChanged)
					DataHasBeenModified(false);
			}));
		}

		public override void OnReplySetVmcConfiguration(e_CQ_RESULT eResult)
		{
			OnSetRecord(eResult);
		}
	}
}
