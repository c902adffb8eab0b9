/*
 * Drives the control-settings form through three modes (ready, add and edit) by switching which
 * group boxes, check boxes and combos are enabled, and keeps the current mode in
 * m_eOperationStatus, which the handlers read. SetAddMode sets the mode before it picks the first
 * driver. This lets SetInformationToolbarStatus, which acts only in add mode, enable the serial or
 * network fields from that driver's capability bits. SetControlInfo turns one SControlSettings
 * into a row of the list. Most event handlers report edits through DataHasBeenModified, passing
 * true only in add mode and only while the touched control is enabled. ReleaseResources hands back
 * the native driver list and COM-port buffer when the form is disposed.
 */
#region

using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ApiWinFormsBase;
using WinFormEx;

#endregion

namespace VirtualMatrixWinFormsLibrary {
    /// <summary>
    /// Manages the virtual control settings
    /// </summary>
    public partial class ControlSettings : CqwSettings {

        // Driver hardware capability flags
        private const int CONTROLCAPABILITY_COM_CONTROL = 1;
        /// <summary>
        /// The flags are separate bits, so a capability value can combine them: 6 means network
        /// client plus server, and 3 means serial plus client. SetInformationToolbarStatus treats a
        /// value of 0 as serial only.
        /// </summary>
        private const int CONTROLCAPABILITY_NET_CLIENT_CONTROL = 2;
        private const int CONTROLCAPABILITY_NET_SERVER_CONTROL = 4;

        #region Dispose / Constructors / Destructors

        // Dispose of unmanaged resources. Then call base class
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool A_0) {
            // Only Dispose(true) releases the native buffers. The finally makes base.Dispose(true)
            // run even if ReleaseResources throws.
            if (A_0) {
                try {
                    ReleaseResources();
                }
                finally {
                    base.Dispose(true);
                }
                return;
            }
            // With A_0 false only the base class is called, and ReleaseResources does not run on
            // this path.
            base.Dispose(false);
        }

        /// <summary>
        /// Each pointer is set to null after it is handed back, so a second call finds null and
        /// skips that step instead of releasing the same block again.
        /// </summary>
        private unsafe void ReleaseResources() {
            if (components != null) {
                ((IDisposable)components).Dispose();
            }
            if (m_pMoreInfoGetListOfControlDrivers != null) {
                // The driver list goes back through Module1.gze together with m_pRecorder and
                // 6000u, not through QSSYS_FreeBasic like the COM-port buffer.
                Module1.gze(m_pRecorder, 6000u, m_pMoreInfoGetListOfControlDrivers);
                m_pMoreInfoGetListOfControlDrivers = null;
            }
            if (m_pComPorts != null) {
                Module1.QSSYS_FreeBasic(m_pComPorts);
                m_pComPorts = null;
            }
        }

        #endregion

        #region Settings

        /// <summary>
        /// Writes the four dotted-quad parts into bytes 12 to 15 of the buffer and leaves bytes 0
        /// to 11 as they were. For example, {"192","168","1","20"} stores 192, 168, 1, 20. Iparr
        /// needs at least four entries. Convert.ToByte throws FormatException for non-numeric text
        /// and OverflowException for values above 255.
        /// </summary>
        protected unsafe void ConvertStringIPToCharIP(string[] Iparr, byte* pIPArray) {
            *(byte*)(pIPArray + 12) = Convert.ToByte(Iparr[0]);
            *(byte*)(pIPArray + 13) = Convert.ToByte(Iparr[1]);
            *(byte*)(pIPArray + 14) = Convert.ToByte(Iparr[2]);
            *(byte*)(pIPArray + 15) = Convert.ToByte(Iparr[3]);
        }

        // Controls Ready mode
        void SetReadyMode() {
            m_listControls.Enabled = true;
            m_grpControlButtons.Enabled = true;
            // Unchecking all three mode check boxes shows that no add, edit or delete is in
            // progress.
            m_chkEditControl.Checked = false;
            m_chkDeleteControl.Checked = false;
            m_chkAddControl.Checked = false;
            // The information group and its sub-groups are disabled, so nothing can be edited
            // until add or edit mode is entered.
            m_grpControlInformation.Enabled = false;
            m_grpInformationButtons.Enabled = false;
            EnableCommInformation(false);
            EnableNetworkInformation(false);
            EnableInterfaceSelection(false);
            m_eOperationStatus = eOperationStatus.eReady;
        }

        // Controls Add mode
        void SetAddMode() {
            // The mode is set first because SetInformationToolbarStatus only updates the interface
            // fields in add mode. The handlers fired by the SelectedIndex changes below also read
            // the mode to pass true to DataHasBeenModified.
            m_eOperationStatus = eOperationStatus.eAddControl;
            // Clearing the list selection raises OnControlSelectedIndexChanged, which blanks the
            // information fields before the defaults below are chosen.
            if (m_listControls.SelectedItems.Count != 0) {
                m_listControls.SelectedItems[0].Selected = false;
            }
            m_listControls.Enabled = false;
            m_grpControlButtons.Enabled = false;
            m_chkEditControl.Checked = false;
            m_chkDeleteControl.Checked = false;
            m_chkAddControl.Checked = true;
            m_grpInformationButtons.Enabled = true;
            m_comboControls.Enabled = true;
            m_comboInternalCOM.Enabled = true;
            m_comboPorts.Enabled = true;
            m_grpControlInformation.Enabled = true;
            // Index 0 is set only when the combo has items, because setting it on an empty combo
            // throws ArgumentOutOfRangeException.
            if (m_comboControls.Items.Count != 0) {
                m_comboControls.SelectedIndex = 0;
            }
            if (m_comboPorts.Items.Count != 0) {
                m_comboPorts.SelectedIndex = 0;
            }
            // InitiateDriverItems(0) is called directly because SelectedIndexChanged does not fire
            // when the index was already 0.
            InitiateDriverItems(0);
            SetInformationToolbarStatus();
        }

        // Controls Edit mode
        void SetEditMode() {
            // The driver combo stays disabled in edit mode, so an existing control keeps its
            // driver and only its settings change.
            m_eOperationStatus = eOperationStatus.eEditControl;
            m_listControls.Enabled = false;
            m_comboControls.Enabled = false;
            m_grpControlButtons.Enabled = false;
            m_chkEditControl.Checked = true;
            m_chkDeleteControl.Checked = false;
            m_chkAddControl.Checked = false;
            m_grpInformationButtons.Enabled = true;
            m_grpControlInformation.Enabled = true;
            // All interface groups are disabled first. Only the baud-rate combo is re-enabled, and
            // only for serial interfaces 0 and 1.
            EnableCommInformation(false);
            EnableNetworkInformation(false);
            EnableInterfaceSelection(false);

            var selectedInterface = m_pControlSettings.nInterface;
            switch (selectedInterface) {
                case 0:
                case 1:
                    m_comboBaudRate.Enabled = true;
                    break;
            }

            // Key-touch controls get the auto-start box disabled, which matches the forced check
            // in SetInformationToolbarStatus.
            if (m_pControlSettings.eControlType == e_QS_ControlType.CTYPE_KEYTOUCH) {
                m_chkActivateAuto.Enabled = false;
            }
            else {
                m_chkActivateAuto.Enabled = true;
            }
        }

        // Based on the driver capability set the toolbar status
        unsafe void SetInformationToolbarStatus() {
            // Reads the selected driver's capability bits and, in add mode only, enables the
            // matching interface groups and picks defaults. In other modes, or when
            // GetSelectedDriver returns null, nothing changes.
            int nCapability = 0;
            string[] ipAddress;
            bool bSerialComControl = false;
            bool bNetworkControl = false;

            var driver = GetSelectedDriver(m_comboControls.SelectedIndex);
            if (driver != null) {
                nCapability = (int)driver->iHardwareCapabilities;
                // A driver reporting 0 is treated as serial-only.
                if (nCapability == 0) {
                    bSerialComControl = true;
                }
                else {
                    // Example: 5 gives serial plus network through the server bit, and 2 gives
                    // network only.
                    bSerialComControl = (nCapability & CONTROLCAPABILITY_COM_CONTROL) != 0;
                    bNetworkControl =
                        ((nCapability & CONTROLCAPABILITY_NET_CLIENT_CONTROL) != 0)
                        || ((nCapability & CONTROLCAPABILITY_NET_SERVER_CONTROL) != 0);
                }
                if (m_eOperationStatus == eOperationStatus.eAddControl) {
                    // The interface radio buttons are offered only when the driver supports both
                    // serial and network.
                    EnableInterfaceSelection(bSerialComControl && bNetworkControl);

                    // Network interface is the default when both interfaces are supported
                    if (bSerialComControl && !bNetworkControl) {
                        m_radioComInterface.Checked = true;
                        m_radioNetworkInterface.Checked = false;
                    }
                    else {
                        // This branch also runs when both interfaces are supported, so network
                        // becomes the default and the comm group is disabled. If no known bit is
                        // set, both flags stay false: the network radio is checked but both groups
                        // stay disabled.
                        bSerialComControl = false;
                        m_radioComInterface.Checked = false;
                        m_radioNetworkInterface.Checked = true;
                    }
                    EnableCommInformation(bSerialComControl);
                    EnableNetworkInformation(bNetworkControl);

                    if (bNetworkControl) {
                        // Clear IP & Port
                        ipAddress = new string[4];
                        ipAddress[0] = "0";
                        ipAddress[1] = "0";
                        ipAddress[2] = "0";
                        ipAddress[3] = "0";
                        m_IpControl.SetIpAddress(ipAddress);
                        m_txtPortNumber.Text = "";

                        nCapability = (int)driver->iHardwareCapabilities;
                        // With both client and server bits (6) the user may choose, and client is
                        // the default. Server-only (4) disables client and the IP box. Any other
                        // network driver gets client only, with the IP box enabled.
                        if (((nCapability & CONTROLCAPABILITY_NET_CLIENT_CONTROL) != 0)
                            && ((nCapability & CONTROLCAPABILITY_NET_SERVER_CONTROL) != 0)) {
                            m_radioNetClient.Enabled = true;
                            m_radioNetServer.Enabled = true;
                            m_radioNetClient.Checked = true;
                            m_IpControl.Enabled = true;
                        }
                        else if ((nCapability & CONTROLCAPABILITY_NET_SERVER_CONTROL) != 0) {
                            m_radioNetClient.Enabled = false;
                            m_radioNetServer.Enabled = true;
                            m_radioNetServer.Checked = true;
                            m_IpControl.Enabled = false;
                        }
                        else {
                            m_radioNetServer.Enabled = false;
                            m_radioNetClient.Enabled = true;
                            m_radioNetClient.Checked = true;
                            m_IpControl.Enabled = true;
                        }
                    }

                    // Key-touch drivers get auto-start checked and the box locked. Other drivers
                    // get the box enabled but keep its current check state.
                    if (driver->eControlType == e_QS_ControlType.CTYPE_KEYTOUCH) {
                        m_chkActivateAuto.Checked = true;
                    }
                    m_chkActivateAuto.Enabled = (driver->eControlType != e_QS_ControlType.CTYPE_KEYTOUCH);
                }
            }
        }

        /// <summary>
        /// Disabling a group box disables all of its child controls as well, such as the combos
        /// inside m_grpCommInfo.
        /// </summary>
        void EnableCommInformation([MarshalAs(UnmanagedType.U1)] bool bEnable) {
            m_grpCommInfo.Enabled = bEnable;
        }

        void EnableNetworkInformation([MarshalAs(UnmanagedType.U1)] bool bEnable) {
            m_grpNetworkInfo.Enabled = bEnable;
        }

        void EnableInterfaceSelection([MarshalAs(UnmanagedType.U1)] bool bEnable) {
            m_grpSelectInterface.Enabled = bEnable;
        }

        /// <summary>
        /// Fills the sub-items of row iIdx from pControl, so the row needs sub-items up to index 7.
        /// The columns are: 1 baud rate, 2 port, 3 address, 4 auto start, 5 version, 6 interface, 7
        /// IP. Sub-item 0 is left alone.
        /// </summary>
        void SetControlInfo(SControlSettings pControl, int iIdx) {
            var item = m_listControls.Items[iIdx];
            string strTemp;
            uint iTemp;
            switch (pControl.nInterface) {
                // Interfaces 0 and 1 are serial. Port 3 shows as "COMM3", and column 1 shows the
                // raw nControlComBaudRate value.
                case 1:
                case 0:
                    item.SubItems[6].Text = "COMM";
                    uint baudRateIndex = pControl.nControlComBaudRate;
                    item.SubItems[1].Text = baudRateIndex.ToString();
                    strTemp = string.Format("COMM{0}", pControl.nControlComPortNum);
                    item.SubItems[2].Text = strTemp;
                    uint devAddress = pControl.nControlAddress;
                    item.SubItems[3].Text = devAddress.ToString();
                    item.SubItems[7].Text = "NA";
                    break;

                // Every interface value other than 0 and 1 is shown as network.
                default:
                    item.SubItems[6].Text = "Network";
                    if (pControl.nInterface != 4) {
                        strTemp = string.Format("{0}.{1}.{2}.{3}",
                            pControl.IpOfControl[0],
                            pControl.IpOfControl[1],
                            pControl.IpOfControl[2],
                            pControl.IpOfControl[3]);
                        item.SubItems[7].Text = strTemp;
                    }
                    else {
                        item.SubItems[7].Text = "NA";
                    }
                    uint portNumber = pControl.PortNumber;
                    item.SubItems[2].Text = portNumber.ToString();
                    item.SubItems[1].Text = "NA";
                    item.SubItems[3].Text = "NA";
                    break;
            }

            // Any non-zero bAutoStart counts as on.
            if (pControl.bAutoStart != 0) {
                strTemp = "On";
            }
            else {
                strTemp = "Off";
            }
            item.SubItems[4].Text = strTemp;

            iTemp = pControl.nControlVersionNumber;
            item.SubItems[5].Text = iTemp.ToString();
        }

        /// <summary>
        /// Setting the combo indexes to -1 can raise their SelectedIndexChanged handlers. The IP
        /// box is reset to 0.0.0.0.
        /// </summary>
        void ResetDisplayControlData() {
            m_comboControls.SelectedIndex = -1;
            m_comboBaudRate.SelectedIndex = -1;
            m_comboInternalCOM.SelectedIndex = -1;
            m_comboPorts.SelectedIndex = -1;
            m_txtControlVersion.Text = "";
            m_txtPortNumber.Text = "";
            var ipAddress = new string[4];
            ipAddress[0] = "0";
            ipAddress[1] = "0";
            ipAddress[2] = "0";
            ipAddress[3] = "0";
            m_IpControl.SetIpAddress(ipAddress);
        }

        /// <summary>
        /// Counts the entries of m_aListOfControls whose type is CTYPE_KEYPAD, and returns 0 for an
        /// empty list.
        /// </summary>
        private int GetNumberOfKeypadsDefined() {
            int iResult = 0;

            foreach (var current in m_aListOfControls) {
                if (current.eControlType == e_QS_ControlType.CTYPE_KEYPAD) {
                    iResult++;
                }
            }

            return iResult;
        }

        #region Event handlers

        /// <summary>
        /// HitTest yields an item only when the double-click lands on a row, so a double-click on
        /// empty space does not start editing.
        /// </summary>
        void OnListDoubleClick(object sender, MouseEventArgs e) {
            var itemClick = m_listControls.HitTest(e.X, e.Y);
            if (itemClick != null
                && itemClick.Item != null) {
                EditSelectedControl();
            }
        }

        void OnRadioCommInterface(object sender, EventArgs e) {
            // Handlers below share one rule: DataHasBeenModified gets true in add mode and false
            // in any other mode, and it is called only while the related control is enabled.
            int nDataModified = (m_eOperationStatus == eOperationStatus.eAddControl) ? 1 : 0;

            EnableCommInformation(true);
            EnableNetworkInformation(false);
            if (m_radioComInterface.Enabled) {
                DataHasBeenModified(nDataModified != 0);
            }
        }

        void OnRadioNetworkInterface(object sender, EventArgs e) {
            int nDataModified = (m_eOperationStatus == eOperationStatus.eAddControl) ? 1 : 0;

            EnableCommInformation(false);
            EnableNetworkInformation(true);
            if (m_radioNetworkInterface.Enabled) {
                DataHasBeenModified(nDataModified != 0);
            }
        }

        void OnRadioNetworkServer(object sender, EventArgs e) {
            int nDataModified = (m_eOperationStatus == eOperationStatus.eAddControl) ? 1 : 0;

            // Server mode disables the IP box and OnRadioNetworkClient re-enables it, the same
            // pairing that SetInformationToolbarStatus uses.
            m_IpControl.Enabled = false;
            if (m_radioNetServer.Enabled) {
                DataHasBeenModified(nDataModified != 0);
            }
        }

        void OnRadioNetworkClient(object sender, EventArgs e) {
            int nDataModified = (m_eOperationStatus == eOperationStatus.eAddControl) ? 1 : 0;

            m_IpControl.Enabled = true;
            if (m_radioNetClient.Enabled) {
                DataHasBeenModified(nDataModified != 0);
            }
        }

        // In case of network interface, IP Address & port number
        void OnPortNumberChange(object sender, EventArgs e) {
            int nDataModified = (m_eOperationStatus == eOperationStatus.eAddControl) ? 1 : 0;

            if (m_txtPortNumber.Enabled) {
                DataHasBeenModified(nDataModified != 0);
            }
        }

        // Allow numbers only in Port number edit control
        void OnPortNumberKeyPress(object sender, KeyPressEventArgs e) {
            // Key char 8 is backspace and stays allowed. Every other non-digit character is
            // swallowed before it reaches the text.
            if (e.KeyChar != 8) // backspace
            {
                if (e.KeyChar < '0' || e.KeyChar > '9') {
                    e.Handled = true;
                }
            }
        }

        // Show the data of the selected control, or clear it when nothing is selected
        void OnControlSelectedIndexChanged(object sender, EventArgs e) {
            // This also fires when the selection is cleared, as in SetAddMode, so edit and delete
            // are disabled whenever no row is selected.
            if (m_listControls.SelectedIndices.Count <= 0) {
                ResetDisplayControlData();
                m_chkEditControl.Enabled = false;
                m_chkDeleteControl.Enabled = false;
            }
            else {
                // Only the first selected row is shown.
                int iSelected = m_listControls.SelectedIndices[0];
                DisplayControlData(iSelected);
                m_chkEditControl.Enabled = true;
                m_chkDeleteControl.Enabled = true;
            }
        }

        void OnBaudRateSelectionChanged(object sender, EventArgs e) {
            var control = (Control)sender;
            // A null sender passes this check, so the handler can be called directly with null.
            if (control == null || control.Enabled) {
                int nDataModified = (m_eOperationStatus == eOperationStatus.eAddControl) ? 1 : 0;

                if (m_comboBaudRate.Enabled) {
                    DataHasBeenModified(nDataModified != 0);
                }
            }
        }

        void OnCOMAddressSelectionChanged(object sender, EventArgs e) {
            var control = (Control)sender;
            if (control == null || control.Enabled) {
                int nDataModified = (m_eOperationStatus == eOperationStatus.eAddControl) ? 1 : 0;

                if (m_comboInternalCOM.Enabled) {
                    DataHasBeenModified(nDataModified != 0);
                }
            }
        }

        void OnPortNumberSelectionChanged(object sender, EventArgs e) {
            var control = (Control)sender;
            if (control == null || control.Enabled) {
                int nDataModified = (m_eOperationStatus == eOperationStatus.eAddControl) ? 1 : 0;

                if (m_comboPorts.Enabled) {
                    DataHasBeenModified(nDataModified != 0);
                }
            }
        }

        // A different driver was chosen: reload its items and interface settings
        void OnControlNameSelectionChanged(object sender, EventArgs e) {
            var control = (Control)sender;
            if (control == null || control.Enabled) {
                int nDataModified = (m_eOperationStatus == eOperationStatus.eAddControl) ? 1 : 0;

                if (m_comboControls.Enabled) {
                    DataHasBeenModified(nDataModified != 0);
                }
                // The driver items and the interface fields are reloaded on every accepted change,
                // so they always follow the selected driver.
                int iSelected = m_comboControls.SelectedIndex;
                InitiateDriverItems(iSelected);
                SetInformationToolbarStatus();
            }
        }

        void OnAutoStartClick(object sender, EventArgs e) {
            var control = (Control)sender;
            if (control == null || control.Enabled) {
                int nDataModified = (m_eOperationStatus == eOperationStatus.eAddControl) ? 1 : 0;

                if (m_chkActivateAuto.Enabled) {
                    DataHasBeenModified(nDataModified != 0);
                }
            }
        }

        // Combo boxes accept no keyboard input
        void OnComboKeyDown(object sender, KeyEventArgs e) {
            // Attached to all four combos in InitializeComponent.
            e.SuppressKeyPress = true;
        }

        #endregion

        #endregion
    }
}
