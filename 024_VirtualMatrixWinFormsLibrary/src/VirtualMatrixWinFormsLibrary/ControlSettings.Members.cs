/*
 * A settings dialog for the site's controls. The drivers come first, then the installed controls.
 * RequestGetList asks for the drivers, and the drivers' reply fills the driver combo and asks for
 * the controls. The controls' reply fills m_aListOfControls and the list view together, row by
 * row, and ends the list with OnGetList. Add and Edit switch the information group's mode; Save
 * copies that group into m_pControlSettings before ModifyCurrentRecord, and Delete first sets
 * m_bDeleting. RequestSetRecord turns m_pControlSettings into the native structure it sends, and
 * OnModifyCurrentRecord returns to ready mode and asks for the list again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using LorraVel;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields, constructor, handlers and requests of the control settings dialog: the list is the site's control
	/// drivers and installed controls; a control is added, edited or deleted as the record, saved by Save (the dialog
	/// stays open) and the list is got again.
	/// </summary>
	public partial class ControlSettings
	{
		/// <summary>
		/// The dialog's mode: in eReady, Save does nothing, and IsValidData applies its keypad
		/// limit only in eAddControl.
		/// </summary>
		private enum eOperationStatus { eReady, eAddControl, eEditControl }

		/// <summary>An installed control as the list shows it.</summary>
		partial class SControlSettings
		{
			public string controlName;
			/// <summary>
			/// In this dialog, 0 and 1 mean a COM connection whose value is also the port combo's
			/// index; 4 means a network server, and any other value a network client
			/// (ReadControlData writes 2).
			/// </summary>
			public uint nInterface;
			public uint nControlComBaudRate;
			public uint nControlComPortNum;
			public uint nControlAddress;
			/// <summary>
			/// IPv4 bytes in written order, copied to and from bytes 12 to 15 of the native address
			/// array.
			/// </summary>
			public byte[] IpOfControl = new byte[4];
			public uint PortNumber;
			public int bAutoStart;
			public uint nControlVersionNumber;
			public e_QS_ControlType eControlType;
		}

		/// <summary>A driver of the drivers' combo.</summary>
		partial class SComboControl
		{
			public string controlName;
		}

		/// <summary>
		/// A combo index i stands for s_aBaudRates[i]; a stored rate not in this table shows no
		/// selection.
		/// </summary>
		private static readonly uint[] s_aBaudRates = { 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
		/// <summary>
		/// The address combo lists 0 to 15, so its index equals the address.
		/// </summary>
		private const int NUMBER_OF_CONTROL_ADDRESSES = 16;

		private IContainer components = null;
		private eOperationStatus m_eOperationStatus;
		/// <summary>
		/// Kept after the reply because GetSelectedDriver reads it later; the next drivers' reply
		/// passes the old block to Module1.gze before replacing it.
		/// </summary>
		private unsafe s_QS_MoreInfoGetListOfControlDrivers* m_pMoreInfoGetListOfControlDrivers;
		/// <summary>
		/// The port numbers behind m_comboPorts, index for index.
		/// </summary>
		private unsafe uint* m_pComPorts;
		/// <summary>
		/// The control that RequestSetRecord sends: a fresh copy of the form on Save, or the
		/// selected list entry on Delete.
		/// </summary>
		private SControlSettings m_pControlSettings;
		/// <summary>
		/// Row i of m_listControls is entry i here; both are cleared and filled together.
		/// </summary>
		private List<SControlSettings> m_aListOfControls = new List<SControlSettings>();
		/// <summary>
		/// Set only by Delete; RequestSetRecord reads it and clears it, and IsValidData skips its
		/// check while it is set.
		/// </summary>
		private bool m_bDeleting;

		public unsafe ControlSettings(CqRecorder* pRecorder, bool bReadOnly, VelverioAttributes hAttributes)
			: base(pRecorder, true, bReadOnly, hAttributes, StringTable.LoadString("IDS_CONTROL_SETTINGS"))
		{
			InitializeComponent();
		}

		/// <summary>Sets up the list's columns and the fixed choices (the site's COM ports, baud rates, addresses), then opens the settings.</summary>
		private unsafe void ControlSettings_Load(object sender, EventArgs e)
		{
			foreach (string strColumn in new[] { "IDS_CONTROL_NAME", "IDS_BAUD_RATE", "IDS_PORT", "IDS_ADDRESS", "IDS_AUTO_START", "IDS_VERSION", "IDS_INTERFACE", "IDS_IP_ADDRESS" })
				m_listControls.Columns.Add(StringTable.LoadString(strColumn), 80);
			m_pComPorts = (uint*)Module1.QSSYS_AllocBasic(2 * sizeof(uint));
			for (uint i = 0; i < 2; i++)
			{
				// Port numbers start at 1, so index 0 shows "COMM1" and stores 1.
				m_pComPorts[i] = i + 1;
				m_comboPorts.Items.Add(string.Format("COMM{0}", m_pComPorts[i]));
			}
			foreach (uint nRate in s_aBaudRates)
				m_comboBaudRate.Items.Add(nRate.ToString());
			for (int i = 0; i < NUMBER_OF_CONTROL_ADDRESSES; i++)
				m_comboInternalCOM.Items.Add(i.ToString());
			SetReadyMode();
			m_chkEditControl.Enabled = false;
			m_chkDeleteControl.Enabled = false;
			// Activation starts only after every combo is filled, so the list's replies and
			// DisplayControlData find their choices in place.
			ActivateEx();
		}

		private unsafe s_QS_ControlDriver* GetSelectedDriver(int iDriver)
		{
			// With no drivers yet or an index out of range, the result is null, and callers fall
			// back to an empty version or zero.
			if (m_pMoreInfoGetListOfControlDrivers == null || iDriver < 0 || iDriver >= m_pMoreInfoGetListOfControlDrivers->nDrivers)
				return null;
			return m_pMoreInfoGetListOfControlDrivers->pDrivers + iDriver;
		}

		/// <summary>A driver's own item: its version.</summary>
		private unsafe void InitiateDriverItems(int iDriver)
		{
			s_QS_ControlDriver* pDriver = GetSelectedDriver(iDriver);
			m_txtControlVersion.Text = pDriver == null ? "" : pDriver->nVersion.ToString();
		}

		/// <summary>Shows an installed control in the information group.</summary>
		private void DisplayControlData(int iControl)
		{
			SControlSettings pControl = m_aListOfControls[iControl];
			// A control whose driver name is not among the drivers gets -1, which clears the combo
			// and blanks the version.
			m_comboControls.SelectedIndex = FindDriver(pControl.controlName);
			InitiateDriverItems(m_comboControls.SelectedIndex);
			// Example: nInterface 1 gives a COM control on port index 1, shown as "COMM2"; the
			// stored nControlComPortNum is not read here.
			bool bCom = pControl.nInterface <= 1;
			m_radioComInterface.Checked = bCom;
			m_radioNetworkInterface.Checked = !bCom;
			m_comboPorts.SelectedIndex = bCom ? (int)pControl.nInterface : -1;
			m_comboBaudRate.SelectedIndex = Array.IndexOf(s_aBaudRates, pControl.nControlComBaudRate);
			// The address is shown only for COM controls with an address below 16.
			m_comboInternalCOM.SelectedIndex = bCom && pControl.nControlAddress < NUMBER_OF_CONTROL_ADDRESSES ? (int)pControl.nControlAddress : -1;
			m_radioNetServer.Checked = pControl.nInterface == 4;
			m_radioNetClient.Checked = !bCom && pControl.nInterface != 4;
			m_IpControl.SetIpAddress(string.Join(".", Array.ConvertAll(pControl.IpOfControl, b => b.ToString())));
			m_txtPortNumber.Text = bCom ? "" : pControl.PortNumber.ToString();
			m_chkActivateAuto.Checked = pControl.bAutoStart != 0;
		}

		private int FindDriver(string strName)
		{
			for (int i = 0; i < m_comboControls.Items.Count; i++)
			{
				if (((SComboControl)m_comboControls.Items[i]).controlName == strName)
					return i;
			}
			return -1;
		}

		private void EditSelectedControl()
		{
			// Editing needs a selected row and a dialog that is not read-only; the first selected
			// row is used.
			if (m_listControls.SelectedIndices.Count == 0 || IsReadOnly())
				return;
			m_pControlSettings = m_aListOfControls[m_listControls.SelectedIndices[0]];
			SetEditMode();
		}

		private void OnButtonAddControl(object sender, EventArgs e)
		{
			SetAddMode();
		}

		private void OnButtonEditControl(object sender, EventArgs e)
		{
			EditSelectedControl();
		}

		/// <summary>Deletes the selected control once the user agrees.</summary>
		private void OnButtonDeleteControl(object sender, EventArgs e)
		{
			// The delete check button is reset at once, whether or not anything is deleted.
			m_chkDeleteControl.Checked = false;
			if (m_listControls.SelectedIndices.Count == 0)
				return;
			m_pControlSettings = m_aListOfControls[m_listControls.SelectedIndices[0]];
			if (VelverioMsgBox.Show(StringTable.LoadString("IDS_DELETE_CONTROL"), m_dialogTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) != DialogResult.Yes)
				return;
			// Set before ModifyCurrentRecord so that RequestSetRecord sends a deletion rather than
			// the usual request.
			m_bDeleting = true;
			DataHasBeenModified(false);
			ModifyCurrentRecord(true);
		}

		/// <summary>Saves the control being added or edited.</summary>
		private void OnButtonSave(object sender, EventArgs e)
		{
			if (m_eOperationStatus == eOperationStatus.eReady)
				return;
			// A new object replaces m_pControlSettings; an edited list entry is not changed in
			// place.
			m_pControlSettings = ReadControlData();
			ModifyCurrentRecord(true);
		}

		/// <summary>Drops the change and shows the list again.</summary>
		private void OnButtonUndo(object sender, EventArgs e)
		{
			DropModification();
			SetReadyMode();
			// Re-running the selection handler shows the selected control again, in place of the
			// dropped edits.
			OnControlSelectedIndexChanged(sender, e);
		}

		private void OnButtonClose(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>The control the information group describes (the driver's name, how it connects, auto start).</summary>
		private unsafe SControlSettings ReadControlData()
		{
			SComboControl pDriverItem = (SComboControl)m_comboControls.SelectedItem;
			s_QS_ControlDriver* pDriver = GetSelectedDriver(m_comboControls.SelectedIndex);
			SControlSettings pControl = new SControlSettings();
			pControl.controlName = pDriverItem == null ? "" : pDriverItem.controlName;
			pControl.eControlType = pDriver == null ? 0 : pDriver->eControlType;
			pControl.nControlVersionNumber = pDriver == null ? 0 : pDriver->nVersion;
			// COM uses the port's index (none gives 0); network uses 4 for server and 2 for
			// client. Example: COM on "COMM2" gives 1.
			pControl.nInterface = m_radioComInterface.Checked ? (uint)Math.Max(0, m_comboPorts.SelectedIndex) : m_radioNetServer.Checked ? 4u : 2u;
			// The selected port's number, e.g. "COMM2" gives 2; with no port the value is 0.
			pControl.nControlComPortNum = m_comboPorts.SelectedIndex < 0 ? 0 : m_pComPorts[m_comboPorts.SelectedIndex];
			pControl.nControlComBaudRate = m_comboBaudRate.SelectedIndex < 0 ? 0 : s_aBaudRates[m_comboBaudRate.SelectedIndex];
			pControl.nControlAddress = (uint)Math.Max(0, m_comboInternalCOM.SelectedIndex);
			// Each dotted part is parsed on its own; a part that is not a byte, such as "300",
			// becomes 0.
			string[] aIp = m_IpControl.Text.Split('.');
			for (int i = 0; i < 4; i++)
				byte.TryParse(aIp[i], out pControl.IpOfControl[i]);
			// Text that is not a number gives port 0.
			uint.TryParse(m_txtPortNumber.Text, out pControl.PortNumber);
			pControl.bAutoStart = m_chkActivateAuto.Checked ? 1 : 0;
			return pControl;
		}

		/// <summary>Only one keypad may be installed.</summary>
		protected override bool IsValidData()
		{
			// The count comes from GetNumberOfKeypadsDefined, so editing or deleting a keypad
			// always passes, and only adding a second one is refused.
			if (!m_bDeleting && m_eOperationStatus == eOperationStatus.eAddControl && m_pControlSettings.eControlType == e_QS_ControlType.CTYPE_KEYPAD && GetNumberOfKeypadsDefined() > 0)
			{
				VelverioMsgBox.Show(StringTable.LoadString("IDS_ONE_KEYPAD"), m_dialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
				return false;
			}
			return true;
		}

		/// <summary>The drivers, then the installed controls.</summary>
		protected override unsafe e_CQ_RESULT RequestGetList()
		{
			// Only the drivers are asked for here; the controls follow from their reply, so the
			// combo already holds the driver names when the controls arrive.
			return QsApi.Settings_GetListOfControlDrivers(m_pCqxSettings, OnReplyGetListOfControlDrivers) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		public override unsafe void OnReplyGetListOfControlDrivers(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfControlDrivers* pMoreInfo)
		{
			// The reply is handled on the dialog's own thread through BeginInvoke.
			BeginInvoke(new MethodInvoker(() =>
			{
				// On failure, the list ends with the error and the controls are not asked for.
				if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
				{
					OnGetList(eResult);
					return;
				}
				if (m_pMoreInfoGetListOfControlDrivers != null)
					Module1.gze(m_pRecorder, 6000u, m_pMoreInfoGetListOfControlDrivers);
				m_pMoreInfoGetListOfControlDrivers = pMoreInfo;
				m_comboControls.Items.Clear();
				for (uint i = 0; i < pMoreInfo->nDrivers; i++)
					m_comboControls.Items.Add(new SComboControl { controlName = new string(pMoreInfo->pDrivers[i].szName) });
				// If the controls' request cannot be sent, the list ends as not valid.
				if (!QsApi.Settings_GetListOfControls(m_pCqxSettings, OnReplyGetListOfControls))
					OnGetList(e_CQ_RESULT.eCQ_NOT_VALID);
			}));
		}

		public override unsafe void OnReplyGetListOfControls(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfControls* pMoreInfo)
		{
			BeginInvoke(new MethodInvoker(() =>
			{
				if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
				{
					m_aListOfControls.Clear();
					m_listControls.Items.Clear();
					for (uint i = 0; i < pMoreInfo->nControls; i++)
					{
						s_QS_ControlSettings* pNative = pMoreInfo->pControls + i;
						SControlSettings pControl = new SControlSettings
						{
							controlName = new string(pNative->szName), nInterface = pNative->nInterface, nControlComBaudRate = pNative->nBaudRate,
							nControlComPortNum = pNative->nComPort, nControlAddress = pNative->nAddress, PortNumber = pNative->nPort,
							bAutoStart = pNative->bAutoStart, nControlVersionNumber = pNative->nVersion, eControlType = pNative->eControlType,
						};
						for (int b = 0; b < 4; b++)
							pControl.IpOfControl[b] = pNative->ip.aIp[12 + b];
						m_aListOfControls.Add(pControl);
						// The other seven columns start empty; SetControlInfo fills them for the
						// new row's index.
						m_listControls.Items.Add(new ListViewItem(new[] { pControl.controlName, "", "", "", "", "", "", "" }));
						SetControlInfo(pControl, m_listControls.Items.Count - 1);
					}
					// The controls are copied into managed objects first, so this block is not
					// kept, unlike the drivers' block.
					Module1.gze(m_pRecorder, 0, pMoreInfo);
				}
				// Reached on failure as well; the list and m_aListOfControls then keep their
				// previous rows.
				OnGetList(eResult);
			}));
		}

		/// <summary>The list is the whole record: it is there at once.</summary>
		protected override e_CQ_RESULT RequestGetRecord(bool bReadOnly)
		{
			OnGetRecord(e_CQ_RESULT.eCQ_SUCCEED);
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		/// <summary>Adds, changes or deletes m_pControlSettings.</summary>
		protected override unsafe e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			// Starts zeroed, so any field not set below is sent as zero.
			s_QS_ControlSettings control = default(s_QS_ControlSettings);
			// The name is copied into the 256-length szName buffer.
			NativeArena.PutString(control.szName, m_pControlSettings.controlName, 256);
			control.eControlType = m_pControlSettings.eControlType;
			control.nVersion = m_pControlSettings.nControlVersionNumber;
			control.bAutoStart = m_pControlSettings.bAutoStart;
			control.nBaudRate = m_pControlSettings.nControlComBaudRate;
			control.nComPort = m_pControlSettings.nControlComPortNum;
			control.nAddress = m_pControlSettings.nControlAddress;
			for (int b = 0; b < 4; b++)
				control.ip.aIp[12 + b] = m_pControlSettings.IpOfControl[b];
			control.nPort = m_pControlSettings.PortNumber;
			control.nInterface = m_pControlSettings.nInterface;
			// The deletion overrides the request kind passed in, and the flag is cleared whatever
			// the send's result, so the next Save is a plain add or change.
			if (m_bDeleting)
				eSetRequest = e_QS_SetRequest.CQ_QS_SetRequest_DeletionOfCurrentRecord;
			m_bDeleting = false;
			return QsApi.Settings_SetControlSettings(m_pCqxSettings, &control, eSetRequest, OnReplySetControlSettings) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		public override void OnReplySetControlSettings(e_CQ_RESULT eResult)
		{
			OnSetRecord(eResult);
		}

		/// <summary>Saved: back to the list, got again.</summary>
		protected override void OnModifyCurrentRecord()
		{
			// After a save or deletion, the information group closes and both lists are fetched
			// again.
			SetReadyMode();
			GetList();
		}
	}
}
