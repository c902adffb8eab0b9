using System;
using System.Windows.Forms;

using WinFormEx;
using ApiWinFormsBase;
using VirtualMatrixControl;
using LorraVel.ManagedUtil;
using LorraVel.PcrxSiteProvider;

namespace VirtualMatrixWinFormsLibrary
{
    partial class LayoutSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseManagedResources();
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
                    ReleaseComponents();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        private void ReleaseComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutSettingsForm));
            this.settingsControl = new VirtualMatrixWinFormsLibrary.LayoutSettingsControl();
            this.btnDelete = new WinFormEx.VelverioShadeButton();
            this.btnOk = new WinFormEx.VelverioShadeButton();
            this.btnCancel = new WinFormEx.VelverioShadeButton();
            this.chkAutoQuadSwitch = new System.Windows.Forms.CheckBox();
            this.chkAutoAlarmSwitch = new System.Windows.Forms.CheckBox();
            this.chkMonitorForAlarm = new System.Windows.Forms.CheckBox();
            this.chkLocalAccess = new System.Windows.Forms.CheckBox();
            this.m_chkGridToggle = new WinFormEx.VelverioCheckBox();
            this.chkAllowStreamOverMacro = new System.Windows.Forms.CheckBox();
            this.chkDisplayMonitorName = new System.Windows.Forms.CheckBox();
            this.chkDisplayMonitor2ndId = new System.Windows.Forms.CheckBox();
            this.btnApplyDisplay = new WinFormEx.VelverioShadeButton();
            this.groupRx = new System.Windows.Forms.GroupBox();
            this.siteTree = new ApiWinFormsBase.CqwSiteTree();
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
            this.btnDeleteAll = new WinFormEx.VelverioShadeButton();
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

        private void OnTxtMonitorNameChanged(object o, EventArgs e)
        {
            if (m_selectedMonitor == null)
            {
                return;
            }
            VirtualMatrixMonitor.MonitorData md = m_selectedMonitor.Data;
            md.monitorName = txtMonitorName.Text;
            m_selectedMonitor.Data = md;
            m_selectedMonitor.RefreshMonitorName();
        }

        private void txtMonitorName_KeyDown(object sender, KeyEventArgs e)
        {
            DataHasBeenModified(false);
        }

        //-------------------------------------------------------------------------------------------
        private void OnTxtSecondaryIdChanged(object o, EventArgs e)
        {
            if (m_selectedMonitor == null)
            {
                return;
            }
            VirtualMatrixMonitor.MonitorData md = m_selectedMonitor.Data;
            if (txtSecondaryID.Text == "")
            {
                md.secondaryId = 0;
                m_selectedMonitor.Data = md;
                m_selectedMonitor.RefreshMonitorName();
                DataHasBeenModified(false);
                settingsControl.ResetDraggingState();
                return;
            }
            int tmp;
            if (!Int32.TryParse(txtSecondaryID.Text, out tmp))
            {
                tmp = 0;
            }
            uint id = (uint)tmp;
            string s;
            string sCaption;
            if (id == 0)
            {
                s = StringTable.LoadString("IDS_SECONDARY_ID_ZERO");
                sCaption = StringTable.LoadString("IDS_VELLATRO_CAPTION");
                WinFormEx.VelverioMsgBox.Show(s, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
                if (md.secondaryId != 0)
                {
                    txtSecondaryID.Text = md.secondaryId.ToString();
                }
                else
                {
                    txtSecondaryID.Text = "";
                }
                settingsControl.ResetDraggingState();
            }
            else if (settingsControl.DoesSecondaryIdExistsInMonitor(id, m_selectedMonitor))
            {
                s = String.Format(StringTable.LoadString("IDS_SECONDARY_ID_EXISTS"), id);
                sCaption = StringTable.LoadString("IDS_VELLATRO_CAPTION");
                WinFormEx.VelverioMsgBox.Show(s, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, this);
                if (md.secondaryId != 0)
                {
                    txtSecondaryID.Text = md.secondaryId.ToString();
                }
                else
                {
                    txtSecondaryID.Text = "";
                }
                settingsControl.ResetDraggingState();
            }
            else
            {
                md.secondaryId = id;
                m_selectedMonitor.Data = md;
                m_selectedMonitor.RefreshMonitorName();

                DataHasBeenModified(false);
            }
        }

        private void comboMonitorsSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnApplyDisplay.Enabled = true;
            btnOk       .Invalidate();
        }

        private void txtSecondaryID_KeyDown(object sender, KeyEventArgs e)
        {
            // allowing digits, Backspace, Del, Enter and the left/right arrows
            switch(e.KeyData)
            {
                case Keys.Back:
                case Keys.Return:
                case Keys.Left:
                case Keys.Right:
                case Keys.Delete:
                case Keys.D0:
                case Keys.D1:
                case Keys.D2:
                case Keys.D3:
                case Keys.D4:
                case Keys.D5:
                case Keys.D6:
                case Keys.D7:
                case Keys.D8:
                case Keys.D9:
                case Keys.NumPad0:
                case Keys.NumPad1:
                case Keys.NumPad2:
                case Keys.NumPad3:
                case Keys.NumPad4:
                case Keys.NumPad5:
                case Keys.NumPad6:
                case Keys.NumPad7:
                case Keys.NumPad8:
                case Keys.NumPad9:
                {
                    // okay
                    break;
                }

                default :
                {
                    // suppress the other keys
                    e.SuppressKeyPress = true;
                    break;
                }
            }
        }

        private void AdjustButtonsToDisplayFlags()
        {
            m_chkGridToggle          .Checked = settingsControl.ShowGrid;
            chkDisplayMonitorName    .Checked = settingsControl.DisplayMonitorName;
            chkDisplayMonitor2ndId   .Checked = settingsControl.DisplayMonitor2ndId;
        }

        private void FillModesCombo(e_QS_SiteType eMonitorSiteType)
        {
            // the first mode is always available
            m_comboChangeMode.Items.Add(new ComboBoxItem(MQS_MonitorMode.MM_None));
            // the other modes are available only for version >= 3.0.0
            if (m_nSiteVersion >= (uint)e_QS_SiteVersion.SITE_VERSION_3_0_0 && eMonitorSiteType == e_QS_SiteType.ST_Valnebex)
            {
                // available only for version >= 3.1.0
                if(m_nSiteVersion >= (uint)e_QS_SiteVersion.SITE_VERSION_3_1_0)
                    m_comboChangeMode.Items.Add(new ComboBoxItem(MQS_MonitorMode.MM_PresetNoBorders ));
                m_comboChangeMode.Items.Add(new ComboBoxItem(MQS_MonitorMode.MM_Preset           ));
                // available only for version >= 3.1.0
                if(m_nSiteVersion >= (uint)e_QS_SiteVersion.SITE_VERSION_3_1_0)
                    m_comboChangeMode.Items.Add(new ComboBoxItem(MQS_MonitorMode.MM_PIP              ));
                m_comboChangeMode.Items.Add(new ComboBoxItem(MQS_MonitorMode.MM_Sequence         ));
                m_comboChangeMode.Items.Add(new ComboBoxItem(MQS_MonitorMode.MM_WorkspaceSequence));
                m_comboChangeMode.Items.Add(new ComboBoxItem(MQS_MonitorMode.MM_Combined         ));
                m_comboChangeMode.Items.Add(new ComboBoxItem(MQS_MonitorMode.MM_GridAutoSequence ));
            }
        }

        private void OnTreeInitialized(CqwSiteTree pSiteTree, MQS_RESULT eResult)
        {
        }

        private void OnTreeTerminated(CqwSiteTree pSiteTree, MQS_RESULT eResult)
        {
            Close();
        }

        private void OnTextSentToScreen(Object obj)
        {
        }

        private void GetMonitorsDataFromService()
        {
            settingsControl.LoadLayout();
        }

        private void ResetGroupBox()
        {
            EnableMonitorDetailsGroupBox(false);
            txtMonitorName.Text         = "";
            txtSecondaryID.Text         = "";
            chkLocalAccess.Checked      = false;
            chkMonitorForAlarm.Checked  = false;
            chkAllowStreamOverMacro.Checked = false;
            chkAutoAlarmSwitch.Checked  = false;
            chkAutoQuadSwitch.Checked   = false;
        }

        private void OnSettingsControlDataModified()
        {
            DataHasBeenModified(false);
        }

        private void SelectMonitor(VirtualMatrixMonitor pMonitor)
        {
            if (m_selectedMonitor != null)
            {
                m_selectedMonitor.DeselectMonitor();
            }
            m_selectedMonitor = pMonitor;
            m_selectedMonitor.SelectMonitor();
            FillSettingsToGroupBox(m_selectedMonitor.Data);
        }

        private void OnReplyGetMonitorSettings(e_CQ_RESULT eResult)
        {
            OnGetList(eResult);
        }

        private void OnReplySetMonitorSettings(e_CQ_RESULT eResult)
        {
            OnSetRecord(eResult);
        }

        private void OnMonitorDeleted(VirtualMatrixMonitor pMonitor)
        {
            DataHasBeenModified(false);
            if (pMonitor != m_selectedMonitor)
            {
                return;
            }
            m_selectedMonitor = null;

            EnableMonitorDetailsGroupBox(false);
            txtMonitorName.Text          = "";
            txtSecondaryID.Text          = "";
            chkLocalAccess.Checked       = false;
            chkMonitorForAlarm.Checked   = false;
            chkAutoAlarmSwitch.Checked   = false;
            chkAutoQuadSwitch.Checked    = false;
        }

        private void OnChangeModeToSelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_selectedMonitor == null)
            {
                return;
            }
            VirtualMatrixMonitor.MonitorData md = m_selectedMonitor.Data;
            ComboBoxItem pCurrentItem = (ComboBoxItem)(m_comboChangeMode.SelectedItem);
            if(pCurrentItem != null)
            {
                md.nChangeModeTo = (uint)pCurrentItem.GetMonitorMode();
            }
            else
            {
                md.nChangeModeTo = 0;
            }
            m_selectedMonitor.Data = md;
            DataHasBeenModified(false);
        }

        private void OnPostToGetList()
        {
            settingsControl.ReadDisplayFlags();
            e_CQ_RESULT cqResult = settingsControl.LoadLayout();
            if (cqResult != e_CQ_RESULT.CE_ECode_Success)
            {
                OnGetList(cqResult);
            }
        }

        private void OnPostToSetRecord()
        {
            bool bDeleteAll = (m_eSetRequest == e_QS_SetRequest.QSR_Delete_All);

            // Saving DispalyFlags, if it is not DeleteAll, because in this case it was already saved
            if (!bDeleteAll)
            {
                SaveDisplayFlags();
            }
            // This is asynchronous command. The answer to this command will come through OnReplySetMonitorSettings event
            e_CQ_RESULT cqResult = settingsControl.SaveLayout(bDeleteAll);
            if (cqResult != e_CQ_RESULT.CE_ECode_Success)
            {
                OnSetRecord(cqResult);
            }
        }

        private void EnableMonitorDetailsGroupBox(bool bEnable)
        {
            grpMonitorDetails.Enabled = true;
            foreach (Control ctlChild in grpMonitorDetails.Controls)
            {
                if (ctlChild != btnDeleteAll)
                {
                    ctlChild.Enabled = bEnable;
                }
            }
            btnDeleteAll.Enabled = (settingsControl.Controls.Count != 0);
        }
    }
}
