/*
 * Handles disposal, designer layout and event handling for a settings form that edits the monitors
 * of a layout. Most edit handlers read the selected monitor's Data into a local, change one field,
 * assign it back and call DataHasBeenModified. The selected monitor is the state these handlers
 * share: SelectMonitor sets it and fills the detail group, and OnMonitorDeleted clears it. Loading
 * runs through OnPostToGetList, which reads the display flags before LoadLayout. Saving runs
 * through OnPostToSetRecord, which writes the display flags only when the request is not a delete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using ApiWinFormsBase;
using LorraVel.ManagedUtil;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// Summary description for LayoutSettingsForm.
    /// </summary>
    public partial class LayoutSettingsForm : CqwSettings
    {
        #region construction
        /// <summary>
        /// Called only from the disposing branch of Dispose. A non-null
        /// m_pLastSentTextDeviceAddress is passed to Module1.QSSYS_FreeBasic before the designer
        /// components are disposed.
        /// </summary>
        private unsafe void DisposeResources()
        {
            if (m_pLastSentTextDeviceAddress != null)
            {
                Module1.QSSYS_FreeBasic(m_pLastSentTextDeviceAddress);
            }

            DisposeComponents();
        }

        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// With disposing true, both the pointer and the components are released; otherwise only
        /// the components are. In both branches the finally block makes sure the base form is
        /// disposed even if the local cleanup throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        /// <remarks>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </remarks>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LayoutSettingsForm));
            this.settingsControl = new LayoutSettingsControl();
            this.btnDelete = new VelverioShadeButton();
            this.btnOk = new VelverioShadeButton();
            this.btnCancel = new VelverioShadeButton();
            this.chkAutoQuadSwitch = new CheckBox();
            this.chkAutoAlarmSwitch = new CheckBox();
            this.chkMonitorForAlarm = new CheckBox();
            this.chkLocalAccess = new CheckBox();
            this.m_chkGridToggle = new VelverioCheckBox();
            this.chkAllowStreamOverMacro = new CheckBox();
            this.chkDisplayMonitorName = new CheckBox();
            this.chkDisplayMonitor2ndId = new CheckBox();
            this.btnApplyDisplay = new VelverioShadeButton();
            this.groupRx = new System.Windows.Forms.GroupBox();
            this.siteTree = new CqwSiteTree();
            this.grpMonitorDetails = new System.Windows.Forms.GroupBox();
            this.txtSecondaryID = new System.Windows.Forms.TextBox();
            this.grpAlarmDisplay = new System.Windows.Forms.GroupBox();
            this.grpAutomatic = new System.Windows.Forms.GroupBox();
            this.m_comboChangeMode = new System.Windows.Forms.ComboBox();
            this.txtMonitorName = new System.Windows.Forms.TextBox();
            this.lblMonitorName = new System.Windows.Forms.Label();
            this.lblSecondaryId = new System.Windows.Forms.Label();
            this.m_lblShowGrid = new System.Windows.Forms.Label();
            this.grpMonitorsDisplaySettings = new System.Windows.Forms.GroupBox();
            this.comboMonitorsSize = new System.Windows.Forms.ComboBox();
            this.btnDeleteAll = new VelverioShadeButton();
            this.groupRx.SuspendLayout();
            this.grpMonitorDetails.SuspendLayout();
            this.grpAlarmDisplay.SuspendLayout();
            this.grpAutomatic.SuspendLayout();
            this.grpMonitorsDisplaySettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // settingsControl
            // 
            this.settingsControl.AllowDrop = true;
            resources.ApplyResources(this.settingsControl, "settingsControl");
            this.settingsControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.settingsControl.DisplayMonitor2ndId = true;
            this.settingsControl.DisplayMonitorName = true;
            this.settingsControl.MonitorsSize = VirtualMatrixMonitor.MonitorSize.Regular;
            this.settingsControl.Name = "settingsControl";
            this.settingsControl.ShowGrid = true;
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDeleteClick);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkAutoQuadSwitch
            // 
            resources.ApplyResources(this.chkAutoQuadSwitch, "chkAutoQuadSwitch");
            this.chkAutoQuadSwitch.Name = "chkAutoQuadSwitch";
            this.chkAutoQuadSwitch.Click += new System.EventHandler(this.AutoQuadSwitchCheckChanged);
            // 
            // chkAutoAlarmSwitch
            // 
            resources.ApplyResources(this.chkAutoAlarmSwitch, "chkAutoAlarmSwitch");
            this.chkAutoAlarmSwitch.Name = "chkAutoAlarmSwitch";
            this.chkAutoAlarmSwitch.Click += new System.EventHandler(this.AutoAlarmSwitchCheckChanged);
            // 
            // chkMonitorForAlarm
            // 
            resources.ApplyResources(this.chkMonitorForAlarm, "chkMonitorForAlarm");
            this.chkMonitorForAlarm.Name = "chkMonitorForAlarm";
            this.chkMonitorForAlarm.Click += new System.EventHandler(this.chkMonitorForAlarm_CheckChanged);
            // 
            // chkLocalAccess
            // 
            resources.ApplyResources(this.chkLocalAccess, "chkLocalAccess");
            this.chkLocalAccess.Name = "chkLocalAccess";
            this.chkLocalAccess.Click += new System.EventHandler(this.chkLocalAccess_CheckedChanged);
            // 
            // m_chkGridToggle
            // 
            resources.ApplyResources(this.m_chkGridToggle, "m_chkGridToggle");
            this.m_chkGridToggle.Checked = true;
            this.m_chkGridToggle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chkGridToggle.Name = "m_chkGridToggle";
            this.m_chkGridToggle.UseVisualStyleBackColor = true;
            this.m_chkGridToggle.Click += new System.EventHandler(this.m_chkGridToggle_Click);
            // 
            // chkAllowStreamOverMacro
            // 
            resources.ApplyResources(this.chkAllowStreamOverMacro, "chkAllowStreamOverMacro");
            this.chkAllowStreamOverMacro.Name = "chkAllowStreamOverMacro";
            this.chkAllowStreamOverMacro.UseVisualStyleBackColor = true;
            this.chkAllowStreamOverMacro.Click += new System.EventHandler(this.chkAllowStreamOverMacro_Click);
            // 
            // chkDisplayMonitorName
            // 
            resources.ApplyResources(this.chkDisplayMonitorName, "chkDisplayMonitorName");
            this.chkDisplayMonitorName.Checked = true;
            this.chkDisplayMonitorName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDisplayMonitorName.Name = "chkDisplayMonitorName";
            this.chkDisplayMonitorName.UseVisualStyleBackColor = true;
            this.chkDisplayMonitorName.Click += new System.EventHandler(this.chkDisplayMonitorName_Click);
            // 
            // chkDisplayMonitor2ndId
            // 
            resources.ApplyResources(this.chkDisplayMonitor2ndId, "chkDisplayMonitor2ndId");
            this.chkDisplayMonitor2ndId.Checked = true;
            this.chkDisplayMonitor2ndId.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDisplayMonitor2ndId.Name = "chkDisplayMonitor2ndId";
            this.chkDisplayMonitor2ndId.UseVisualStyleBackColor = true;
            this.chkDisplayMonitor2ndId.Click += new System.EventHandler(this.chkDisplayMonitor2ndId_Click);
            // 
            // btnApplyDisplay
            // 
            resources.ApplyResources(this.btnApplyDisplay, "btnApplyDisplay");
            this.btnApplyDisplay.Name = "btnApplyDisplay";
            this.btnApplyDisplay.UseVisualStyleBackColor = true;
            this.btnApplyDisplay.Click += new System.EventHandler(this.btnApplyDisplay_Click);
            // 
            // groupRx
            // 
            this.groupRx.Controls.Add(this.siteTree);
            resources.ApplyResources(this.groupRx, "groupRx");
            this.groupRx.Name = "groupRx";
            this.groupRx.TabStop = false;
            // 
            // siteTree
            // 
            this.siteTree.AllowDrop = true;
            resources.ApplyResources(this.siteTree, "siteTree");
            this.siteTree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.siteTree.CameraCursor = null;
            this.siteTree.Name = "siteTree";
            // 
            // grpMonitorDetails
            // 
            this.grpMonitorDetails.Controls.Add(this.btnDeleteAll);
            this.grpMonitorDetails.Controls.Add(this.txtSecondaryID);
            this.grpMonitorDetails.Controls.Add(this.chkAllowStreamOverMacro);
            this.grpMonitorDetails.Controls.Add(this.btnDelete);
            this.grpMonitorDetails.Controls.Add(this.grpAlarmDisplay);
            this.grpMonitorDetails.Controls.Add(this.txtMonitorName);
            this.grpMonitorDetails.Controls.Add(this.lblMonitorName);
            this.grpMonitorDetails.Controls.Add(this.lblSecondaryId);
            this.grpMonitorDetails.Controls.Add(this.chkLocalAccess);
            resources.ApplyResources(this.grpMonitorDetails, "grpMonitorDetails");
            this.grpMonitorDetails.Name = "grpMonitorDetails";
            this.grpMonitorDetails.TabStop = false;
            this.grpMonitorDetails.Leave += new System.EventHandler(this.OnTxtSecondaryIdChanged);
            // 
            // txtSecondaryID
            // 
            resources.ApplyResources(this.txtSecondaryID, "txtSecondaryID");
            this.txtSecondaryID.Name = "txtSecondaryID";
            this.txtSecondaryID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSecondaryID_KeyDown);
            this.txtSecondaryID.Leave += new System.EventHandler(this.OnTxtSecondaryIdChanged);
            // 
            // grpAlarmDisplay
            // 
            this.grpAlarmDisplay.Controls.Add(this.grpAutomatic);
            this.grpAlarmDisplay.Controls.Add(this.chkMonitorForAlarm);
            resources.ApplyResources(this.grpAlarmDisplay, "grpAlarmDisplay");
            this.grpAlarmDisplay.Name = "grpAlarmDisplay";
            this.grpAlarmDisplay.TabStop = false;
            // 
            // grpAutomatic
            // 
            this.grpAutomatic.Controls.Add(this.m_comboChangeMode);
            this.grpAutomatic.Controls.Add(this.chkAutoQuadSwitch);
            this.grpAutomatic.Controls.Add(this.chkAutoAlarmSwitch);
            resources.ApplyResources(this.grpAutomatic, "grpAutomatic");
            this.grpAutomatic.Name = "grpAutomatic";
            this.grpAutomatic.TabStop = false;
            // 
            // m_comboChangeMode
            // 
            this.m_comboChangeMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboChangeMode.FormattingEnabled = true;
            resources.ApplyResources(this.m_comboChangeMode, "m_comboChangeMode");
            this.m_comboChangeMode.Name = "m_comboChangeMode";
            // 
            // txtMonitorName
            // 
            resources.ApplyResources(this.txtMonitorName, "txtMonitorName");
            this.txtMonitorName.Name = "txtMonitorName";
            this.txtMonitorName.TextChanged += new System.EventHandler(this.OnTxtMonitorNameChanged);
            this.txtMonitorName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMonitorName_KeyDown);
            // 
            // lblMonitorName
            // 
            resources.ApplyResources(this.lblMonitorName, "lblMonitorName");
            this.lblMonitorName.Name = "lblMonitorName";
            // 
            // lblSecondaryId
            // 
            resources.ApplyResources(this.lblSecondaryId, "lblSecondaryId");
            this.lblSecondaryId.Name = "lblSecondaryId";
            // 
            // m_lblShowGrid
            // 
            resources.ApplyResources(this.m_lblShowGrid, "m_lblShowGrid");
            this.m_lblShowGrid.Name = "m_lblShowGrid";
            // 
            // grpMonitorsDisplaySettings
            // 
            this.grpMonitorsDisplaySettings.Controls.Add(this.btnApplyDisplay);
            this.grpMonitorsDisplaySettings.Controls.Add(this.m_lblShowGrid);
            this.grpMonitorsDisplaySettings.Controls.Add(this.chkDisplayMonitor2ndId);
            this.grpMonitorsDisplaySettings.Controls.Add(this.m_chkGridToggle);
            this.grpMonitorsDisplaySettings.Controls.Add(this.comboMonitorsSize);
            this.grpMonitorsDisplaySettings.Controls.Add(this.chkDisplayMonitorName);
            resources.ApplyResources(this.grpMonitorsDisplaySettings, "grpMonitorsDisplaySettings");
            this.grpMonitorsDisplaySettings.Name = "grpMonitorsDisplaySettings";
            this.grpMonitorsDisplaySettings.TabStop = false;
            // 
            // comboMonitorsSize
            // 
            this.comboMonitorsSize.FormattingEnabled = true;
            this.comboMonitorsSize.Items.AddRange(new object[] {
            resources.GetString("comboMonitorsSize.Items"),
            resources.GetString("comboMonitorsSize.Items1"),
            resources.GetString("comboMonitorsSize.Items2"),
            resources.GetString("comboMonitorsSize.Items3")});
            resources.ApplyResources(this.comboMonitorsSize, "comboMonitorsSize");
            this.comboMonitorsSize.Name = "comboMonitorsSize";
            this.comboMonitorsSize.SelectedIndexChanged += new System.EventHandler(this.comboMonitorsSize_SelectedIndexChanged);
            // 
            // btnDeleteAll
            // 
            resources.ApplyResources(this.btnDeleteAll, "btnDeleteAll");
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.UseVisualStyleBackColor = false;
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAllClick);
            // 
            // LayoutSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ControlBox = false;
            this.Controls.Add(this.grpMonitorsDisplaySettings);
            this.Controls.Add(this.settingsControl);
            this.Controls.Add(this.grpMonitorDetails);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupRx);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "LayoutSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.LayoutSettingsForm_Load);
            this.groupRx.ResumeLayout(false);
            this.grpMonitorDetails.ResumeLayout(false);
            this.grpMonitorDetails.PerformLayout();
            this.grpAlarmDisplay.ResumeLayout(false);
            this.grpAlarmDisplay.PerformLayout();
            this.grpAutomatic.ResumeLayout(false);
            this.grpAutomatic.PerformLayout();
            this.grpMonitorsDisplaySettings.ResumeLayout(false);
            this.grpMonitorsDisplaySettings.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region controls modification
        /// <summary>
        /// Runs on every text change, so the monitor's label follows each keystroke. With no
        /// monitor selected, the edit is ignored. The Data value is copied, the name is changed,
        /// the whole value is assigned back, and the monitor then refreshes its shown name.
        /// </summary>
        private void OnTxtMonitorNameChanged(Object o, System.EventArgs e)
        {
            if (null != m_selectedMonitor)
            {
                VirtualMatrixMonitor.MonitorData currentData = m_selectedMonitor.Data;
                currentData.monitorName = txtMonitorName.Text;
                m_selectedMonitor.Data = currentData;
                m_selectedMonitor.RefreshMonitorName();
            }
        }

        /// <summary>
        /// Marks the form modified on any key press in the name box, even a key that leaves the
        /// text unchanged, such as an arrow key.
        /// </summary>
        private void txtMonitorName_KeyDown(object sender, KeyEventArgs e)
        {
            DataHasBeenModified(false);
        }

        /// <summary>
        /// Wired to Leave on both this text box and its group box, so it runs when focus leaves
        /// either one. An empty box clears the id to 0. Unparsable text, zero, or an id already in
        /// use restores the stored value and changes nothing. Only a non-zero, unused id is stored
        /// and marks the form modified.
        /// </summary>
        private void OnTxtSecondaryIdChanged(Object o, System.EventArgs e)
        {
            if (null != m_selectedMonitor)
            {
                VirtualMatrixMonitor.MonitorData currentData = m_selectedMonitor.Data;

                // Empty text is taken as no secondary id: 0 is stored, the label is refreshed, and
                // the form counts as modified.
                if (txtSecondaryID.Text == "")
                {
                    currentData.secondaryId = 0;
                    m_selectedMonitor.Data = currentData;
                    m_selectedMonitor.RefreshMonitorName();
                    DataHasBeenModified(false);
                    settingsControl.ResetDraggingState();
                    return;
                }
                int nParsed;
                if (!Int32.TryParse(txtSecondaryID.Text, out nParsed))
                {
                    uint storedValue = currentData.secondaryId;
                    // A stored 0 is shown as an empty box, the same convention the empty case
                    // writes. Example: stored id 7 and text that fails to parse puts "7" back.
                    txtSecondaryID.Text = (storedValue != 0) ? storedValue.ToString() : "";
                    settingsControl.ResetDraggingState();
                    return;
                }
                // Parsing as Int32 and casting to uint turns a negative result into a large
                // unsigned value. Digits that overflow Int32 are refused and the box is restored,
                // because the key filter does not limit length.
                uint nValue = (uint)nParsed;

                // Text such as "000" parses to 0 and is refused with a warning, because 0 is the
                // value that stands for an empty box.
                if (0 == nValue)
                {
                    String pString = StringTable.LoadString("IDS_SECONDARY_ID_ZERO");
                    String pCaptionString = StringTable.LoadString("IDS_VELLATRO_CAPTION");
                    VelverioMsgBox.Show(pString, pCaptionString, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
                    uint previousValue = currentData.secondaryId;
                    if (previousValue != 0)
                    {
                        txtSecondaryID.Text = previousValue.ToString();
                    }
                    else
                    {
                        txtSecondaryID.Text = "";
                    }
                    settingsControl.ResetDraggingState();
                    return;
                }
                // The settings control receives the selected monitor along with the candidate id.
                // If it reports the id as taken, a message is shown and the earlier value is
                // restored.
                if (settingsControl.DoesSecondaryIdExistsInMonitor(nValue, m_selectedMonitor))
                {
                    String pString = String.Format(StringTable.LoadString("IDS_SECONDARY_ID_EXISTS"), nValue);
                    String pCaptionString = StringTable.LoadString("IDS_VELLATRO_CAPTION");
                    VelverioMsgBox.Show(pString, pCaptionString, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, this);
                    uint previousValue = currentData.secondaryId;
                    if (previousValue != 0)
                    {
                        txtSecondaryID.Text = previousValue.ToString();
                    }
                    else
                    {
                        txtSecondaryID.Text = "";
                    }
                    settingsControl.ResetDraggingState();
                    return;
                }

                // Reached only with a non-zero id the settings control did not report as taken.
                // That is the one path here that commits a typed id.
                currentData.secondaryId = nValue;
                m_selectedMonitor.Data = currentData;
                m_selectedMonitor.RefreshMonitorName();
                DataHasBeenModified(false);
            }
        }
        #endregion

        #region Buttons Modifications

        /// <summary>
        /// handle the monitors size combo box selected index change event
        /// </summary>
        private void comboMonitorsSize_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            // A new size is not applied immediately. It only enables the apply button, and the OK
            // button is invalidated so it repaints.
            btnApplyDisplay.Enabled = true;
            btnOk.Invalidate();
        }

        /// <summary>
        /// Allow only digit chars.
        /// </summary>
        private void txtSecondaryID_KeyDown(Object sender, KeyEventArgs e)
        {
            // The switch compares KeyData, which includes modifier bits. A digit held with Shift
            // or Ctrl matches no case and is suppressed; for example, Shift+D1 never reaches the
            // box.
            switch (e.KeyData)
            {
                case Keys.D1:      // The '1' key.
                case Keys.D2:      // The '2' key.
                case Keys.D3:      // The '3' key.
                case Keys.D4:      // The '4' key.
                case Keys.D5:      // The '5' key.
                case Keys.D6:      // The '6' key.
                case Keys.D7:      // The '7' key.
                case Keys.D8:      // The '8' key.
                case Keys.D9:      // The '9' key.
                case Keys.D0:      // The '0' key.
                case Keys.NumPad0: // The '0' key on the numeric keypad.
                case Keys.NumPad1: // The '1' key on the numeric keypad.
                case Keys.NumPad2: // The '2' key on the numeric keypad.
                case Keys.NumPad3: // The '3' key on the numeric keypad.
                case Keys.NumPad4: // The '4' key on the numeric keypad.
                case Keys.NumPad5: // The '5' key on the numeric keypad.
                case Keys.NumPad6: // The '6' key on the numeric keypad.
                case Keys.NumPad7: // The '7' key on the numeric keypad.
                case Keys.NumPad8: // The '8' key on the numeric keypad.
                case Keys.NumPad9: // The '9' key on the numeric keypad.
                case Keys.Back:    // The BACKSPACE key. 
                case Keys.Enter:   // The ENTER key.
                case Keys.Delete:  // The Delete key. 
                case Keys.Left:    // The Left arrow key. 
                case Keys.Right:   // The Right arrow key. 
                    break;
                default:
                    e.SuppressKeyPress = true;
                    break;
            }
        }
        #endregion
        /// <summary>
        /// activate the display flags on the buttons 
        /// </summary>
        private void AdjustButtonsToDisplayFlags()
        {
            //Set Grid check box
            m_chkGridToggle.Checked = settingsControl.ShowGrid;
            //Set display monitor name check box
            chkDisplayMonitorName.Checked = settingsControl.DisplayMonitorName;
            //Set display monitor second id check box
            chkDisplayMonitor2ndId.Checked = settingsControl.DisplayMonitor2ndId;
        }


        /// <summary> 
        /// Fill Change Mode Combo
        /// </summary>
        private void FillModesCombo(e_QS_SiteType eMonitorSiteType)
        {
            // Control is always offered. Further modes need both a monitor site type and
            // m_nSiteVersion at or above the lower threshold, and the higher threshold inserts two
            // more entries, one after control and one after live. Example: a monitor site between
            // the thresholds gets six items, one at or above the higher threshold gets eight, and
            // any other site gets one. Items are only appended, so the combo must be emptied
            // before a repeat call.
            m_comboChangeMode.Items.Add(new ComboBoxItem(LorraVel.ManagedUtil.MQS_MonitorMode.QSMM_CONTROL));

            if ((m_nSiteVersion >= 0x06000000u) &&
                 (eMonitorSiteType == e_QS_SiteType.QS_MONITOR))
            {
                if (m_nSiteVersion >= 0x08000000u)
                {
                    m_comboChangeMode.Items.Add(new ComboBoxItem(LorraVel.ManagedUtil.MQS_MonitorMode.QSMM_QS_PLAYBACK));
                }

                m_comboChangeMode.Items.Add(new ComboBoxItem(LorraVel.ManagedUtil.MQS_MonitorMode.QSMM_LIVE));

                if (m_nSiteVersion >= 0x08000000u)
                {
                    m_comboChangeMode.Items.Add(new ComboBoxItem(LorraVel.ManagedUtil.MQS_MonitorMode.QSMM_YOUTUBE_LIVE));
                }

                m_comboChangeMode.Items.Add(new ComboBoxItem(LorraVel.ManagedUtil.MQS_MonitorMode.QSMM_QS_STREAM));
                m_comboChangeMode.Items.Add(new ComboBoxItem(LorraVel.ManagedUtil.MQS_MonitorMode.QSMM_SDP_STREAM));
                m_comboChangeMode.Items.Add(new ComboBoxItem(LorraVel.ManagedUtil.MQS_MonitorMode.QSMM_CONNECT_MESSAGE));
                m_comboChangeMode.Items.Add(new ComboBoxItem(LorraVel.ManagedUtil.MQS_MonitorMode.QSMM_CONNECT_ERROR));
            }
        }

        #region CQwSiteTree Events Handlers
        /// <summary>
        /// General Tree initialize handler
        /// </summary>
        private void OnTreeInitialized(CqwSiteTree pSiteTree, LorraVel.ManagedUtil.MQS_RESULT eResult)
        {
        }
        /// <summary>
        /// General Tree terminate handler
        /// </summary>
        private void OnTreeTerminated(CqwSiteTree pSiteTree, LorraVel.ManagedUtil.MQS_RESULT eResult)
        {
            // The form closes whenever the site tree reports termination, whatever result code
            // arrives.
            this.Close();
        }
        #endregion

        #region Tree Modification
        private void OnTextSentToScreen(Object obj)
        {
        }
        #endregion

        #region Get\Set Data from application
        /// <remarks>
        /// This function is responsible to the timing of getting data from the matrix
        /// </remarks>
        private void GetMonitorsDataFromService()
        {
            // Loads the layout into the settings control. The returned result is not checked here,
            // unlike in OnPostToGetList.
            settingsControl.LoadLayout();
        }

        #endregion

        /// <summary>
        /// Disables the detail controls and blanks each text box and check box in the group,
        /// returning the group to its no-selection look.
        /// </summary>
        private void ResetGroupBox()
        {
            EnableMonitorDetailsGroupBox(false);
            txtMonitorName.Text = "";
            txtSecondaryID.Text = "";
            chkLocalAccess.Checked = false;
            chkMonitorForAlarm.Checked = false;
            chkAllowStreamOverMacro.Checked = false;
            chkAutoAlarmSwitch.Checked = false;
            chkAutoQuadSwitch.Checked = false;
        }

        private void OnSettingsControlDataModified()
        {
            DataHasBeenModified(false);
        }

        private void SelectMonitor(VirtualMatrixMonitor pMonitor)
        {
            // The earlier monitor is told to deselect before the new one is selected. The group
            // box is then filled from the new monitor's Data.
            if (null != m_selectedMonitor)
        {
                m_selectedMonitor.DeselectMonitor();
        }
            m_selectedMonitor = pMonitor;
            pMonitor.SelectMonitor();
            FillSettingsToGroupBox(m_selectedMonitor.Data);
        }

        private void OnReplyGetMonitorSettings(e_CQ_RESULT eResult)
        {
            // Passes the reply result on to ReplyGetRecord unchanged.
            ReplyGetRecord(eResult);
        }

        private void OnReplySetMonitorSettings(e_CQ_RESULT eResult)
        {
            // Passes the reply result on to ReplySetRecord unchanged.
            ReplySetRecord(eResult);
        }

        private void OnMonitorDeleted(VirtualMatrixMonitor pMonitor)
        {
            // Any deletion marks the form modified. Only when the deleted monitor was the selected
            // one is the selection dropped and the detail group disabled and blanked.
            DataHasBeenModified(false);

            if (pMonitor == m_selectedMonitor)
            {
                m_selectedMonitor = null;
                EnableMonitorDetailsGroupBox(false);
                txtMonitorName.Text = "";
                txtSecondaryID.Text = "";
                chkLocalAccess.Checked = false;
                chkMonitorForAlarm.Checked = false;
                chkAutoAlarmSwitch.Checked = false;
                chkAutoQuadSwitch.Checked = false;
                return;
            }
        }

        private void OnChangeModeToSelectedIndexChanged(System.Object sender,
                                                  System.EventArgs e)
        {
            if (null != m_selectedMonitor)
            {
                VirtualMatrixMonitor.MonitorData currentData = m_selectedMonitor.Data;
                // With no item selected in the combo, mode 0 is stored instead of a monitor mode.
                ComboBoxItem item = (ComboBoxItem)m_comboChangeMode.SelectedItem;
                if (null != item)
                {
                    currentData.nChangeModeTo = item.GetMonitorMode();
                }
                else
                {
                    currentData.nChangeModeTo = 0;
                }

                m_selectedMonitor.Data = currentData;

                DataHasBeenModified(false);
            }
        }

        private void OnPostToGetList()
        {
            // read display settings and set buttons and controls to these values
            settingsControl.ReadDisplayFlags();

            // Display flags are read first so the check boxes can reflect them. A non-default
            // result from LoadLayout is forwarded to ReplyGetRecord; the default value skips that
            // call here.
            e_CQ_RESULT eResult = settingsControl.LoadLayout();
            if (eResult != default(e_CQ_RESULT))
            {
                ReplyGetRecord(eResult);
            }
        }

        private void OnPostToSetRecord()
        {
            Boolean bDelete;

            // A delete request saves the layout with the delete flag and skips writing the display
            // flags. Any other request writes the flags first, then saves.
            if (m_eSetRequest == e_QS_SetRequest.DELETE_MONITOR)
            {
                bDelete = true;
            }
            else
            {
                bDelete = false;
                //write display settings
                SaveDisplayFlags();
            }

            settingsControl.SaveLayout(bDelete);
        }

        private void EnableMonitorDetailsGroupBox(Boolean bEnable)
        {
            // The group itself stays enabled so btnDeleteAll remains reachable, while its other
            // children follow bEnable. btnDeleteAll depends only on whether settingsControl holds
            // any child control. Example: with bEnable false and three children in
            // settingsControl, the details are greyed but Delete All stays usable.
            grpMonitorDetails.Enabled = true;
            foreach (Control ctrl in grpMonitorDetails.Controls)
            {
                if (ctrl != btnDeleteAll)
                {
                    ctrl.Enabled = bEnable;
                }
            }
            btnDeleteAll.Enabled = settingsControl.Controls.Count > 0;
        }
    }
}
