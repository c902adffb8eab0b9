using System;
using System.ComponentModel;
using System.Windows.Forms;
using ApiWinFormsBase;
using LorraVel;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields, constructor, handlers and requests of the monitors layout dialog. Its record is the VMC's
	/// monitors layout, which settingsControl gets locked (LoadLayout) and writes back with the lock's key
	/// (SaveLayout); the display flags (grid, names, secondary IDs, monitor size) are kept in the registry.
	/// </summary>
	public partial class LayoutSettingsForm
	{
		private IContainer components = null;
		private unsafe s_QS_DeviceAddress* m_pLastSentTextDeviceAddress = null;
		private VirtualMatrixMonitor m_selectedMonitor;
		private e_QS_SetRequest m_eSetRequest;

		public unsafe LayoutSettingsForm(CqRecorder* pRecorder, bool bReadOnly, VelverioAttributes hAttributes)
			: base(pRecorder, false, bReadOnly, hAttributes, StringTable.LoadString("IDS_LAYOUT_SETTINGS"))
		{
			InitializeComponent();
			settingsControl.OnDataHasBeenModifed += OnSettingsControlDataModified;
			settingsControl.OnReplyGetMonitorSettings += OnReplyGetMonitorSettings;
			settingsControl.OnReplySetMonitorSettings += OnReplySetMonitorSettings;
			settingsControl.OnMonitorDeleted += OnMonitorDeleted;
			settingsControl.MouseDown += OnSettingsControlMouseDown;
			settingsControl.AssignDelegateForMonitorWasDropped(OnMonitorWasDropped);
			siteTree.OnSiteTreeInitialized += OnTreeInitialized;
			siteTree.OnSiteTreeTerminated += OnTreeTerminated;
			siteTree.OnItemBeginDrag += OnTreeItemBeginDrag;
			ResetGroupBox();
		}

		// A monitor dragged from the PC-RX sites travels as its tree item (an IntPtr) to the layout.
		private unsafe void OnTreeItemBeginDrag(CqwSiteTree pSiteTree, CxTreeItem* pItem)
		{
			siteTree.DoDragDrop(new IntPtr(pItem), DragDropEffects.Link);
		}

		// A monitor dropped on the layout (or placed there again) becomes the selected one.
		private void OnMonitorWasDropped(VirtualMatrixMonitor pMonitor, System.Drawing.Point point)
		{
			SelectMonitor(pMonitor);
		}

		/// <summary>The display flags are shown, then the settings of the site are opened (the layout follows).</summary>
		private unsafe void LayoutSettingsForm_Load(object sender, EventArgs e)
		{
			settingsControl.ReadDisplayFlags();
			AdjustButtonsToDisplayFlags();
			comboMonitorsSize.SelectedIndex = (int)settingsControl.MonitorsSize;
			btnApplyDisplay.Enabled = false;
			siteTree.Initialize(m_pRecorder, false, "Monitors");
			ActivateEx();
		}

		// A monitor clicked in the layout becomes the selected one.
		private void OnSettingsControlMouseDown(object sender, MouseEventArgs e)
		{
			VirtualMatrixMonitor pMonitor = settingsControl.GetChildAtPoint(e.Location) as VirtualMatrixMonitor;
			if (pMonitor != null)
				SelectMonitor(pMonitor);
		}

		private void FillSettingsToGroupBox(VirtualMatrixMonitor.MonitorData data)
		{
			EnableMonitorDetailsGroupBox(true);
			txtMonitorName.Text = data.monitorName;
			txtSecondaryID.Text = data.secondaryId != 0 ? data.secondaryId.ToString() : "";
			chkLocalAccess.Checked = data.bLocalAccess;
			chkMonitorForAlarm.Checked = data.bIsForAlarmDisplay;
			chkAllowStreamOverMacro.Checked = data.bAllowStreamOverMacro;
			chkAutoAlarmSwitch.Checked = data.bAutoAlarmSwitch;
			chkAutoQuadSwitch.Checked = data.bAllowAutoQuadSwitch;
			m_comboChangeMode.Items.Clear();
			FillModesCombo((e_QS_SiteType)(int)m_siteParams.eSiteType);
			foreach (ComboBoxItem item in m_comboChangeMode.Items)
			{
				if (item.GetMonitorMode() == data.nChangeModeTo)
					m_comboChangeMode.SelectedItem = item;
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			ModifyCurrentRecord(false);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			settingsControl.CancelLayout();
			CloseAfterTree();
		}

		protected override void OnModifyCurrentRecord()
		{
			CloseAfterTree();
		}

		// The PC-RX sites' tree is ended first; its end closes the dialog (OnTreeTerminated).
		private void CloseAfterTree()
		{
			if (!siteTree.TerminateStarted())
				Close();
		}

		/// <summary>Deletes the selected monitor once the VMC says it is not in use (OnMonitorDeleted follows).</summary>
		private void btnDeleteClick(object sender, EventArgs e)
		{
			if (m_selectedMonitor != null)
				settingsControl.DeleteMonitor(m_selectedMonitor);
		}

		private void btnDeleteAllClick(object sender, EventArgs e)
		{
			settingsControl.DeleteAllMonitors();
		}

		// Each flag box of the details group writes its flag into the selected monitor's data.
		private VirtualMatrixMonitor.MonitorData SelectedData()
		{
			DataHasBeenModified(false);
			return m_selectedMonitor.Data;
		}

		private void AutoQuadSwitchCheckChanged(object sender, EventArgs e)
		{
			if (m_selectedMonitor != null)
				SelectedData().bAllowAutoQuadSwitch = chkAutoQuadSwitch.Checked;
		}

		private void AutoAlarmSwitchCheckChanged(object sender, EventArgs e)
		{
			if (m_selectedMonitor != null)
				SelectedData().bAutoAlarmSwitch = chkAutoAlarmSwitch.Checked;
		}

		private void chkMonitorForAlarm_CheckChanged(object sender, EventArgs e)
		{
			if (m_selectedMonitor != null)
				SelectedData().bIsForAlarmDisplay = chkMonitorForAlarm.Checked;
		}

		private void chkLocalAccess_CheckedChanged(object sender, EventArgs e)
		{
			if (m_selectedMonitor != null)
				SelectedData().bLocalAccess = chkLocalAccess.Checked;
		}

		private void chkAllowStreamOverMacro_Click(object sender, EventArgs e)
		{
			if (m_selectedMonitor != null)
				SelectedData().bAllowStreamOverMacro = chkAllowStreamOverMacro.Checked;
		}

		private void m_chkGridToggle_Click(object sender, EventArgs e)
		{
			settingsControl.ShowGrid = m_chkGridToggle.Checked;
			DataHasBeenModified(false);
		}

		private void chkDisplayMonitorName_Click(object sender, EventArgs e)
		{
			settingsControl.DisplayMonitorName = chkDisplayMonitorName.Checked;
			DataHasBeenModified(false);
		}

		private void chkDisplayMonitor2ndId_Click(object sender, EventArgs e)
		{
			settingsControl.DisplayMonitor2ndId = chkDisplayMonitor2ndId.Checked;
			DataHasBeenModified(false);
		}

		private void btnApplyDisplay_Click(object sender, EventArgs e)
		{
			settingsControl.MonitorsSize = (VirtualMatrixMonitor.MonitorSize)comboMonitorsSize.SelectedIndex;
			btnApplyDisplay.Enabled = false;
			DataHasBeenModified(false);
		}

		/// <summary>Writes the display flags where LayoutSettingsControl.ReadDisplayFlags reads them.</summary>
		private void SaveDisplayFlags()
		{
			CqwDataRegistry registry = new CqwDataRegistry(LayoutSettingsControl.DisplayFlagsKey);
			registry.WriteData("ShowGrid", settingsControl.ShowGrid.ToString());
			registry.WriteData("DisplayMonitorName", settingsControl.DisplayMonitorName.ToString());
			registry.WriteData("DisplayMonitor2ndId", settingsControl.DisplayMonitor2ndId.ToString());
			registry.WriteData("MonitorsSize", ((int)settingsControl.MonitorsSize).ToString());
		}

		/// <summary>The dialog has no list: it is there at once, and the record follows.</summary>
		protected override e_CQ_RESULT RequestGetList()
		{
			OnGetList(e_CQ_RESULT.eCQ_SUCCEED);
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		protected override e_CQ_RESULT RequestGetRecord(bool bReadOnly)
		{
			OnPostToGetList();
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		protected override e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			m_eSetRequest = eSetRequest;
			OnPostToSetRecord();
			return e_CQ_RESULT.eCQ_SUCCEED;
		}
	}
}
