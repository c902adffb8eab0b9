/*
 * Runs the control-settings dialog: a list of installed controls, add/edit/delete mode switches,
 * and an information panel whose groups are enabled according to the selected driver's
 * communication modes. The field m_eOperationStatus holds the current mode (ready, add or edit),
 * and SetReadyMode, SetAddMode and SetEditMode each set it along with which groups are enabled.
 * Nearly every input handler reads that mode to decide whether a change counts as a modification,
 * passing the result to DataHasBeenModified. SetControlInfo writes one stored control's settings
 * into the text columns of its list row.
 */
using System;
using System.Windows.Forms;
using WinFormEx;
using ApiWinFormsBase;

namespace VirtualMatrixWinFormsLibrary
{
	public partial class ControlSettings : CqwSettings
	{

        partial class SControlSettings
        {
        }

        class SControlID
        {
        }

        partial class SComboControl
        {
            /// <summary>
            /// The combo box shows an item by calling ToString, so each entry appears under its
            /// controlName.
            /// </summary>
            override public string ToString()
            {
                string str = controlName;
                return str;
            }
        }



        /// <summary>
        /// Writes the four parsed octets into bytes 12 to 15 of the target buffer, so the buffer
        /// must hold at least 16 bytes and Iparr at least four entries. Convert.ToByte throws for
        /// text that is not a number or is above 255, and in that case earlier octets may already
        /// have been written.
        /// </summary>
        protected unsafe void ConvertStringIPToCharIP(string[] Iparr, byte* pIPArray)
        {
            *(pIPArray + 8 + 4) = Convert.ToByte(Iparr[0]);
            *(pIPArray + 8 + 5) = Convert.ToByte(Iparr[1]);
            *(pIPArray + 8 + 6) = Convert.ToByte(Iparr[2]);
            *(pIPArray + 8 + 7) = Convert.ToByte(Iparr[3]);
        }

        /// <summary>
        /// Returns the dialog to its idle state: the list and the add/edit/delete buttons are
        /// usable, all three mode check boxes are cleared, and every information group is disabled
        /// until a mode is chosen again.
        /// </summary>
        private void SetReadyMode()
        {

            m_listControls.Enabled = true;
            m_grpControlButtons.Enabled = true;

            m_chkEditControl.Checked = false;
            m_chkDeleteControl.Checked = false;
            m_chkAddControl.Checked = false;

            m_grpControlInformation.Enabled = false;
            m_grpInformationButtons.Enabled = false;

            EnableCommInformation(false);
            EnableNetworkInformation(false);
            EnableInterfaceSelection(false);

            m_eOperationStatus = eOperationStatus.eReady;
        }

        private void SetAddMode()
        {

            // The mode is set first, so selection-change handlers raised further down already see
            // add mode and report the change as a modification.
            m_eOperationStatus = eOperationStatus.eAddControl;

            // Clearing the list selection raises OnControlSelectedIndexChanged, which blanks the
            // displayed fields and disables the edit and delete buttons.
            if (m_listControls.SelectedItems.Count != 0)
            {
                m_listControls.SelectedItems[0].Selected = false;
            }

            m_listControls.Enabled = false;
            m_grpControlButtons.Enabled = false;

            m_chkEditControl.Checked = false;
            m_chkDeleteControl.Checked = false;
            m_chkAddControl.Checked = true;

            m_grpInformationButtons.Enabled = true;
            

            // The combos and their group are enabled before their indexes are set. Control.Enabled
            // also reflects parent groups, so a combo inside a group that is still disabled
            // reports false, and its selection handler returns early.
            m_comboControls.Enabled = true;
            m_comboInternalCOM.Enabled = true;
            m_comboPorts.Enabled = true;
            m_grpControlInformation.Enabled = true;

            // Setting SelectedIndex raises a change event only when the index actually changes, so
            // the driver items and toolbar state are refreshed explicitly below as well.
            if (m_comboControls.Items.Count != 0)
            {
                m_comboControls.SelectedIndex = 0;
            }
            if (m_comboPorts.Items.Count != 0)
            {
                m_comboPorts.SelectedIndex = 0;
            }

            InitiateDriverItems(0);
            SetInformationToolbarStatus();
        }

        /// <summary>
        /// Locks the driver combo so the control type cannot change while editing, and disables the
        /// interface, COM and network groups. For a control on COM1 or COM2, the baud-rate combo's
        /// own Enabled flag is then set back on.
        /// </summary>
        private void SetEditMode()
        {

            m_eOperationStatus = eOperationStatus.eEditControl;
            m_listControls.Enabled = false;
            m_comboControls.Enabled = false;
            m_grpControlButtons.Enabled = false;

            m_chkEditControl.Checked = true;
            m_chkDeleteControl.Checked = false;
            m_chkAddControl.Checked = false;

            m_grpInformationButtons.Enabled = true;
            m_grpControlInformation.Enabled = true;
            EnableCommInformation(false);
            EnableNetworkInformation(false);
            EnableInterfaceSelection(false);

            if (m_pControlSettings.nInterface == (uint)e_QS_Interface.QS_COM1 ||  
                m_pControlSettings.nInterface == (uint)e_QS_Interface.QS_COM2) // Baud rate selection.
            {
                m_comboBaudRate.Enabled = true;
            }

            // Serial-device controls keep the auto-start box disabled, matching the forced state
            // set in add mode.
            if (m_pControlSettings.eControlType == e_QS_ControlType.QS_CONTROL_TYPE_SERIAL_DEVICE)
            {
                m_chkActivateAuto.Enabled = false;
            }
            else
            {
                m_chkActivateAuto.Enabled = true;
            }

        }

        /// <summary>
        /// Reads the driver for the current combo index and does nothing when none is found. An
        /// eDeviceMode of zero counts as COM only. The panel is changed only in add mode. Example:
        /// a driver with both the COMPORT and NETWORK_CLIENT flags gives bComMode and bNetworkMode
        /// true. That enables interface selection, clears bComMode so the network radio is checked,
        /// and enables the network group while the COM group stays disabled.
        /// </summary>
        unsafe private void SetInformationToolbarStatus()
        {


            s_QS_ControlDriver* pDriver;
            bool bComMode;
            bool bNetworkMode;
            bComMode = false;
            bNetworkMode = false;

            pDriver = GetSelectedDriver(m_comboControls.SelectedIndex);

            if (pDriver == null )
            {
                return;
            }

            if (pDriver->eDeviceMode != 0 )
            {
                bComMode = (pDriver->eDeviceMode & e_QS_DeviceCommType.QS_COMM_MODE_COMPORT) == 
                                e_QS_DeviceCommType.QS_COMM_MODE_COMPORT;

                bNetworkMode = ((pDriver->eDeviceMode & e_QS_DeviceCommType.QS_COMM_MODE_NETWORK_CLIENT) ==
                                e_QS_DeviceCommType.QS_COMM_MODE_NETWORK_CLIENT) ||
                                ((pDriver->eDeviceMode & e_QS_DeviceCommType.QS_COMM_MODE_NETWORK_SERVER) == 
                                e_QS_DeviceCommType.QS_COMM_MODE_NETWORK_SERVER);
            }
            else
            {
                bComMode = true;
            }

            if (m_eOperationStatus == eOperationStatus.eAddControl)
            {
                EnableInterfaceSelection(((bComMode) && (bNetworkMode)));

                // When the driver supports both interfaces, network is the default, and the user
                // can still switch with the now-enabled radios.
                if ((bComMode) && (bNetworkMode))
                {
                    bComMode = false;
                }

                if (bComMode)
                {
                    m_radioComInterface.Checked = true;
                    m_radioNetworkInterface.Checked = false;
                }
                else
                {
                    m_radioComInterface.Checked = false;
                    m_radioNetworkInterface.Checked = true;
                }

                EnableCommInformation(bComMode);
                EnableNetworkInformation(bNetworkMode);
                if (bNetworkMode)
                {
                    string[] strIpAddress = new string[ 4 ] { "0", "0", "0", "0" };
                    m_IpControl.SetIpAddress(strIpAddress);
                    m_txtPortNumber.Text = "";

                    m_radioNetClient.Enabled = true;
                    m_radioNetServer.Enabled = true;
                    // Client plus server flags: client is preselected and both radios stay
                    // enabled. Server only: the client radio is disabled and the IP field is off.
                    // Client only: the server radio is disabled.
                    if (((pDriver->eDeviceMode & e_QS_DeviceCommType.QS_COMM_MODE_NETWORK_CLIENT) == e_QS_DeviceCommType.QS_COMM_MODE_NETWORK_CLIENT)
                       && ((pDriver->eDeviceMode & e_QS_DeviceCommType.QS_COMM_MODE_NETWORK_SERVER) == e_QS_DeviceCommType.QS_COMM_MODE_NETWORK_SERVER))
                    {
                        m_radioNetClient.Checked = true;
                        m_IpControl.Enabled = true;
                    }
                    else if ((pDriver->eDeviceMode & e_QS_DeviceCommType.QS_COMM_MODE_NETWORK_SERVER) == e_QS_DeviceCommType.QS_COMM_MODE_NETWORK_SERVER)
                    {
                        m_radioNetClient.Enabled = false;                       
                        m_radioNetServer.Checked = true;
                        m_IpControl.Enabled = false;
                    }
                    else
                    {
                        m_radioNetServer.Enabled = false;
                        m_radioNetClient.Checked = true;
                        m_IpControl.Enabled = true;
                    }
                }

                // Serial-device drivers are forced to auto-start, and the box is disabled so the
                // user cannot clear it.
                if (pDriver->ControlType == e_QS_ControlType.QS_CONTROL_TYPE_SERIAL_DEVICE)
                {
                    m_chkActivateAuto.Checked = true;
                }

                m_chkActivateAuto.Enabled = (pDriver->ControlType != e_QS_ControlType.QS_CONTROL_TYPE_SERIAL_DEVICE);

            }
           
        }

        private void EnableCommInformation(bool bEnable)
        {
            m_grpCommInfo.Enabled = bEnable;
        }

        private void EnableNetworkInformation(bool bEnable)
        {
            m_grpNetworkInfo.Enabled = bEnable;
        }

        private void EnableInterfaceSelection(bool bEnable)
        {
            m_grpSelectInterface.Enabled = bEnable;
        }       

        /// <summary>
        /// Fills row iIdx in place. The row must already have at least eight subitems, or indexing
        /// throws. Columns: 1 baud, 2 port, 3 address, 4 auto-start, 5 version, 6 interface kind, 7
        /// IP. Any interface other than COM1 or COM2 is shown as network. Example: COM port 3 at
        /// 9600 gives "9600", "COMM3" and IP "NA".
        /// </summary>
        unsafe private void SetControlInfo(SControlSettings pControl, int iIdx)
        {
            string str = null;
            ListViewItem ControlItem = null;

            ControlItem = m_listControls.Items[iIdx];

            if (pControl.nInterface == (uint)e_QS_Interface.QS_COM1 ||
                pControl.nInterface == (uint)e_QS_Interface.QS_COM2)
            {
                ControlItem.SubItems[6].Text = "COMM";
                ControlItem.SubItems[1].Text = pControl.nControlComBaudRate.ToString();
                str = String.Format("COMM{0}", pControl.nControlComPortNum);
                ControlItem.SubItems[2].Text = str;
                ControlItem.SubItems[3].Text = pControl.nControlAddress.ToString();
                ControlItem.SubItems[7].Text = "NA";

            }
            else
            {
                ControlItem.SubItems[6].Text = "Network";

                // A network server has no remote address to show, so its IP column reads "NA". A
                // client shows its four IpOfControl bytes in dotted form.
                if (pControl.nInterface == (uint)e_QS_Interface.QS_NET_SERVER )
                {
                    ControlItem.SubItems[7].Text = "NA";
                }
                else
                {
                    str = String.Format("{0}.{1}.{2}.{3}",
                                        pControl.IpOfControl[0], pControl.IpOfControl[1],
                                        pControl.IpOfControl[2], pControl.IpOfControl[3]);

                    ControlItem.SubItems[7].Text = str;
                }

                ControlItem.SubItems[2].Text = pControl.PortNumber.ToString();
                ControlItem.SubItems[1].Text = "NA";
                ControlItem.SubItems[3].Text = "NA";
            }

            if (pControl.bAutoStart != 0)
            {
                str = "On";
            }
            else
            {
                str = "Off";
            }

            ControlItem.SubItems[4].Text = str;
            ControlItem.SubItems[5].Text = pControl.nControlVersionNumber.ToString();
        }

        /// <summary>
        /// Setting each SelectedIndex to -1 clears the selection and can raise
        /// SelectedIndexChanged. Those handlers return early while their combo is disabled.
        /// </summary>
        private void ResetDisplayControlData()
        {
            String[] strIpAddress;
            m_comboControls.SelectedIndex = -1;
            m_comboBaudRate.SelectedIndex = -1;
            m_comboInternalCOM.SelectedIndex = -1;
            m_comboPorts.SelectedIndex = -1;
            m_txtControlVersion.Text = "";
            m_txtPortNumber.Text = "";
            strIpAddress = new String[4] { "0", "0", "0", "0" };
            m_IpControl.SetIpAddress(strIpAddress);
        }

        /// <summary>
        /// Counts the entries in m_aListOfControls whose type is keypad, and returns 0 for an empty
        /// list.
        /// </summary>
        private int GetNumberOfKeypadsDefined()
        {
            int iKeyPadCtrls;

            iKeyPadCtrls = 0;

            foreach (SControlSettings pItem in m_aListOfControls)
            {
                if (pItem.eControlType == e_QS_ControlType.QS_CONTROL_TYPE_KEYPAD)
                {
                    iKeyPadCtrls++;
                }
            }

            return iKeyPadCtrls;
        }



        /// <summary>
        /// Only a double-click that hits a row starts editing. Clicks on empty space in the list
        /// are ignored.
        /// </summary>
        private void OnListDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo info;
            info = m_listControls.HitTest(e.X, e.Y);

            if (info != null)
            {
                if (info.Item != null)
                {
                    EditSelectedControl();
                }
            }
        }

        private void OnRadioCommInterface(object sender, EventArgs e)
        {
            bool bModified;

            // Only edits made in add mode are reported as modifications. In the other modes false
            // is passed instead.
            bModified = (eOperationStatus.eAddControl == m_eOperationStatus);

            EnableCommInformation(true);
            EnableNetworkInformation(false);

            // A radio that is disabled at this point does not report anything, so changes made
            // from code while it is disabled leave the modified state alone.
            if (m_radioComInterface.Enabled == true)
            {
                DataHasBeenModified(bModified);
            }
        }

		

        private void OnRadioNetworkInterface(object sender, EventArgs e)
        {
            bool bModified;

            bModified = (eOperationStatus.eAddControl == m_eOperationStatus);

            EnableCommInformation(false);
            EnableNetworkInformation(true);
            if (m_radioNetworkInterface.Enabled == true)
            {
                DataHasBeenModified(bModified);
            }
        }

        private void OnRadioNetworkServer(object sender, EventArgs e)
        {
            bool bModified;

            bModified = (eOperationStatus.eAddControl == m_eOperationStatus);

            // Server mode takes no remote IP, which matches the "NA" shown for servers in
            // SetControlInfo.
            m_IpControl.Enabled = false;

            if (m_radioNetServer.Enabled == true)
            {
                DataHasBeenModified(bModified);
            }
        }

        private void OnRadioNetworkClient(object sender, EventArgs e)
        {
            bool bModified;

            bModified = (eOperationStatus.eAddControl == m_eOperationStatus);

            // Client mode needs a target address, so the IP field is enabled again.
            m_IpControl.Enabled = true;

            if (m_radioNetClient.Enabled == true)
            {
                DataHasBeenModified(bModified);
            }
        }

        private void OnPortNumberChange(object sender, EventArgs e)
        {
            bool bModified;

            bModified = (eOperationStatus.eAddControl == m_eOperationStatus);

            if (m_txtPortNumber.Enabled == true)
            {
                DataHasBeenModified(bModified);
            }
        }

        private void OnPortNumberKeyPress(object sender, KeyPressEventArgs e)
        {

            // Backspace (character 8) passes through so digits can be deleted. Every other
            // non-digit key is marked handled and never reaches the text box.
            if (e.KeyChar == 8)
            {
                return;
            }
            else
                if (e.KeyChar < '0' || e.KeyChar > '9')
                {
                    e.Handled = true;
                }

        }
        /// <summary>
        /// The first selected row is shown in the panel. With no selection the fields are reset,
        /// and editing and deleting are disabled because there is no row to act on.
        /// </summary>
        private void OnControlSelectedIndexChanged(object sender, EventArgs e)
        {
            int iSelected;

            if (m_listControls.SelectedIndices.Count > 0)
            {
                iSelected = m_listControls.SelectedIndices[0];
                DisplayControlData(iSelected);
                m_chkEditControl.Enabled = true;
                m_chkDeleteControl.Enabled = true;
            }
            else
            {
                ResetDisplayControlData();
                m_chkEditControl.Enabled = false;
                m_chkDeleteControl.Enabled = false;
            }
        }

        private void OnBaudRateSelectionChanged(object sender, EventArgs e)
        {

            Control item;
            item = (Control)sender;

            // Checks the sender's effective enabled state, which is false whenever a parent group
            // is disabled. Loading values into a disabled combo therefore does not flag data as
            // modified.
            if ((item != null) && (!item.Enabled))
            {
                return;
            }

            bool bModified;
            bModified = (eOperationStatus.eAddControl == m_eOperationStatus);

            if (m_comboBaudRate.Enabled == true)
            {
                DataHasBeenModified(bModified);
            }
        }

        private void OnCOMAddressSelectionChanged(object sender, EventArgs e)
        {
            Control item;
            item = (Control)sender;

            if ((item != null) && (!item.Enabled))
            {
                return;
            }

            bool bModified;
            bModified = (eOperationStatus.eAddControl == m_eOperationStatus);

            if (m_comboInternalCOM.Enabled == true)
            {
                DataHasBeenModified(bModified);
            }
        }

        private void OnPortNumberSelectionChanged(object sender, EventArgs e)
        {
            Control item;
            item = (Control)sender;

            if ((item != null) && (!item.Enabled))
            {
                return;
            }

            bool bModified;
            bModified = (eOperationStatus.eAddControl == m_eOperationStatus);

            if (m_comboPorts.Enabled == true)
            {
                DataHasBeenModified(bModified);
            }
        }

        /// <summary>
        /// After reporting the modification, reloads the driver items for the newly chosen index
        /// and recomputes which interface groups apply to that driver.
        /// </summary>
        private void OnControlNameSelectionChanged(object sender, EventArgs e)
        {

            Control item;
            item = (Control)sender;

            if ((item != null) && (!item.Enabled))
            {
                return;
            }

            bool bModified;
            int iSelected;

            bModified = (eOperationStatus.eAddControl == m_eOperationStatus);

            if (m_comboControls.Enabled == true)
            {
                DataHasBeenModified(bModified);
            }

            iSelected = m_comboControls.SelectedIndex;
            InitiateDriverItems(iSelected);
            SetInformationToolbarStatus();
        }

        private void OnAutoStartClick(object sender, EventArgs e)
        {

            Control item;
            item = (Control)sender;

            if ((item != null) && (!item.Enabled))
            {
                return;
            }

            bool bModified;
            bModified = (eOperationStatus.eAddControl == m_eOperationStatus);

            if (m_chkActivateAuto.Enabled == true)
            {
                DataHasBeenModified(bModified);
            }
        }

        /// <summary>
        /// Every key is marked handled and its KeyPress is suppressed, so keystrokes do not reach
        /// the combo's own handling, and these combos change only through the mouse or code.
        /// </summary>
        private void OnComboKeyDown(object sender, KeyEventArgs e)
        {
            e.SuppressKeyPress = true;
        }
    }
}
