using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WinFormEx;
using ApiWinFormsBase;

namespace VirtualMatrixWinFormsLibrary
{
	public partial class ControlSettings : CqwSettings
	{
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlSettings));
            this.m_grpInstalledControls = new System.Windows.Forms.GroupBox();
            this.m_listControls = new WinFormEx.VelverioReportCtrl();
            this.m_grpControlButtons = new System.Windows.Forms.GroupBox();
            this.m_chkDeleteControl = new WinFormEx.VelverioCheckBox();
            this.m_chkEditControl = new WinFormEx.VelverioCheckBox();
            this.m_chkAddControl = new WinFormEx.VelverioCheckBox();
            this.m_btnClose = new WinFormEx.VelverioShadeButton();
            this.m_chkActivateAuto = new WinFormEx.VelverioCheckBox();
            this.m_btnUndo = new WinFormEx.VelverioShadeButton();
            this.m_btnSave = new WinFormEx.VelverioShadeButton();
            this.m_grpSelectInterface = new System.Windows.Forms.GroupBox();
            this.m_radioComInterface = new System.Windows.Forms.RadioButton();
            this.m_radioNetworkInterface = new System.Windows.Forms.RadioButton();
            this.m_grpControlInformation = new System.Windows.Forms.GroupBox();
            this.m_grpNetworkInfo = new System.Windows.Forms.GroupBox();
            this.m_txtPortNumber = new System.Windows.Forms.TextBox();
            this.m_lblServerIp = new System.Windows.Forms.Label();
            this.m_lblNetPort = new System.Windows.Forms.Label();
            this.m_radioNetClient = new System.Windows.Forms.RadioButton();
            this.m_radioNetServer = new System.Windows.Forms.RadioButton();
            this.m_IpControl = new WinFormEx.VelverioIpControl();
            this.m_grpCommInfo = new System.Windows.Forms.GroupBox();
            this.m_lblPortNumber = new System.Windows.Forms.Label();
            this.m_comboBaudRate = new System.Windows.Forms.ComboBox();
            this.m_comboPorts = new System.Windows.Forms.ComboBox();
            this.m_lblBaudRate = new System.Windows.Forms.Label();
            this.m_lblInternalComAddress = new System.Windows.Forms.Label();
            this.m_comboInternalCOM = new System.Windows.Forms.ComboBox();
            this.m_txtControlVersion = new System.Windows.Forms.TextBox();
            this.m_lblControlVer = new System.Windows.Forms.Label();
            this.m_grpAutoStart = new System.Windows.Forms.GroupBox();
            this.m_comboControls = new System.Windows.Forms.ComboBox();
            this.m_lblControlDriver = new System.Windows.Forms.Label();
            this.m_grpInformationButtons = new System.Windows.Forms.GroupBox();
            this.m_grpInstalledControls.SuspendLayout();
            this.m_grpControlButtons.SuspendLayout();
            this.m_grpSelectInterface.SuspendLayout();
            this.m_grpControlInformation.SuspendLayout();
            this.m_grpNetworkInfo.SuspendLayout();
            this.m_grpCommInfo.SuspendLayout();
            this.m_grpAutoStart.SuspendLayout();
            this.m_grpInformationButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpInstalledControls
            // 
            this.m_grpInstalledControls.Controls.Add(this.m_listControls);
            resources.ApplyResources(this.m_grpInstalledControls, "m_grpInstalledControls");
            this.m_grpInstalledControls.Name = "m_grpInstalledControls";
            this.m_grpInstalledControls.TabStop = false;
            // 
            // m_listControls
            // 
            this.m_listControls.FullRowSelect = true;
            this.m_listControls.GridLines = true;
            this.m_listControls.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_listControls.HideSelection = false;
            resources.ApplyResources(this.m_listControls, "m_listControls");
            this.m_listControls.MaxLabelEditLength = ((int)(256));
            this.m_listControls.Name = "m_listControls";
            this.m_listControls.OwnerDraw = true;
            this.m_listControls.UseCompatibleStateImageBehavior = false;
            this.m_listControls.View = System.Windows.Forms.View.Details;
            this.m_listControls.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnListDoubleClick);
            this.m_listControls.SelectedIndexChanged += new System.EventHandler(this.OnControlSelectedIndexChanged);
            // 
            // m_grpControlButtons
            // 
            this.m_grpControlButtons.Controls.Add(this.m_chkDeleteControl);
            this.m_grpControlButtons.Controls.Add(this.m_chkEditControl);
            this.m_grpControlButtons.Controls.Add(this.m_chkAddControl);
            this.m_grpControlButtons.Controls.Add(this.m_btnClose);
            resources.ApplyResources(this.m_grpControlButtons, "m_grpControlButtons");
            this.m_grpControlButtons.Name = "m_grpControlButtons";
            this.m_grpControlButtons.TabStop = false;
            // 
            // m_chkDeleteControl
            // 
            resources.ApplyResources(this.m_chkDeleteControl, "m_chkDeleteControl");
            this.m_chkDeleteControl.Name = "m_chkDeleteControl";
            this.m_chkDeleteControl.UseVisualStyleBackColor = true;
            this.m_chkDeleteControl.Click += new System.EventHandler(this.OnButtonDeleteControl);
            // 
            // m_chkEditControl
            // 
            resources.ApplyResources(this.m_chkEditControl, "m_chkEditControl");
            this.m_chkEditControl.Name = "m_chkEditControl";
            this.m_chkEditControl.UseVisualStyleBackColor = true;
            this.m_chkEditControl.Click += new System.EventHandler(this.OnButtonEditControl);
            // 
            // m_chkAddControl
            // 
            resources.ApplyResources(this.m_chkAddControl, "m_chkAddControl");
            this.m_chkAddControl.Name = "m_chkAddControl";
            this.m_chkAddControl.UseVisualStyleBackColor = true;
            this.m_chkAddControl.Click += new System.EventHandler(this.OnButtonAddControl);
            // 
            // m_btnClose
            // 
            resources.ApplyResources(this.m_btnClose, "m_btnClose");
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.UseVisualStyleBackColor = true;
            this.m_btnClose.Click += new System.EventHandler(this.OnButtonClose);
            // 
            // m_chkActivateAuto
            // 
            resources.ApplyResources(this.m_chkActivateAuto, "m_chkActivateAuto");
            this.m_chkActivateAuto.Name = "m_chkActivateAuto";
            this.m_chkActivateAuto.UseVisualStyleBackColor = true;
            this.m_chkActivateAuto.Click += new System.EventHandler(this.OnAutoStartClick);
            // 
            // m_btnUndo
            // 
            resources.ApplyResources(this.m_btnUndo, "m_btnUndo");
            this.m_btnUndo.Name = "m_btnUndo";
            this.m_btnUndo.UseVisualStyleBackColor = true;
            this.m_btnUndo.Click += new System.EventHandler(this.OnButtonUndo);
            // 
            // m_btnSave
            // 
            resources.ApplyResources(this.m_btnSave, "m_btnSave");
            this.m_btnSave.Name = "m_btnSave";
            this.m_btnSave.UseVisualStyleBackColor = true;
            this.m_btnSave.Click += new System.EventHandler(this.OnButtonSave);
            // 
            // m_grpSelectInterface
            // 
            this.m_grpSelectInterface.Controls.Add(this.m_radioNetworkInterface);
            this.m_grpSelectInterface.Controls.Add(this.m_radioComInterface);
            resources.ApplyResources(this.m_grpSelectInterface, "m_grpSelectInterface");
            this.m_grpSelectInterface.Name = "m_grpSelectInterface";
            this.m_grpSelectInterface.TabStop = false;
            // 
            // m_radioComInterface
            // 
            resources.ApplyResources(this.m_radioComInterface, "m_radioComInterface");
            this.m_radioComInterface.Name = "m_radioComInterface";
            this.m_radioComInterface.TabStop = true;
            this.m_radioComInterface.UseVisualStyleBackColor = true;
            this.m_radioComInterface.Click += new System.EventHandler(this.OnRadioCommInterface);
            // 
            // m_radioNetworkInterface
            // 
            resources.ApplyResources(this.m_radioNetworkInterface, "m_radioNetworkInterface");
            this.m_radioNetworkInterface.Name = "m_radioNetworkInterface";
            this.m_radioNetworkInterface.TabStop = true;
            this.m_radioNetworkInterface.UseVisualStyleBackColor = true;
            this.m_radioNetworkInterface.Click += new System.EventHandler(this.OnRadioNetworkInterface);
            // 
            // m_grpControlInformation
            // 
            this.m_grpControlInformation.Controls.Add(this.m_grpNetworkInfo);
            this.m_grpControlInformation.Controls.Add(this.m_grpCommInfo);
            this.m_grpControlInformation.Controls.Add(this.m_txtControlVersion);
            this.m_grpControlInformation.Controls.Add(this.m_lblControlVer);
            this.m_grpControlInformation.Controls.Add(this.m_grpAutoStart);
            this.m_grpControlInformation.Controls.Add(this.m_comboControls);
            this.m_grpControlInformation.Controls.Add(this.m_lblControlDriver);
            resources.ApplyResources(this.m_grpControlInformation, "m_grpControlInformation");
            this.m_grpControlInformation.Name = "m_grpControlInformation";
            this.m_grpControlInformation.TabStop = false;
            // 
            // m_grpNetworkInfo
            // 
            this.m_grpNetworkInfo.Controls.Add(this.m_IpControl);
            this.m_grpNetworkInfo.Controls.Add(this.m_lblServerIp);
            this.m_grpNetworkInfo.Controls.Add(this.m_txtPortNumber);
            this.m_grpNetworkInfo.Controls.Add(this.m_lblNetPort);
            this.m_grpNetworkInfo.Controls.Add(this.m_radioNetClient);
            this.m_grpNetworkInfo.Controls.Add(this.m_radioNetServer);
            resources.ApplyResources(this.m_grpNetworkInfo, "m_grpNetworkInfo");
            this.m_grpNetworkInfo.Name = "m_grpNetworkInfo";
            this.m_grpNetworkInfo.TabStop = false;
            // 
            // m_IpControl
            // 
            this.m_IpControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.m_IpControl, "m_IpControl");
            this.m_IpControl.Name = "m_IpControl";
            // 
            // m_lblServerIp
            // 
            resources.ApplyResources(this.m_lblServerIp, "m_lblServerIp");
            this.m_lblServerIp.Name = "m_lblServerIp";
            // 
            // m_txtPortNumber
            // 
            resources.ApplyResources(this.m_txtPortNumber, "m_txtPortNumber");
            this.m_txtPortNumber.Name = "m_txtPortNumber";
            this.m_txtPortNumber.TextChanged += new System.EventHandler(this.OnPortNumberChange);
            this.m_txtPortNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnPortNumberKeyPress);
            // 
            // m_lblNetPort
            // 
            resources.ApplyResources(this.m_lblNetPort, "m_lblNetPort");
            this.m_lblNetPort.Name = "m_lblNetPort";
            // 
            // m_radioNetClient
            // 
            resources.ApplyResources(this.m_radioNetClient, "m_radioNetClient");
            this.m_radioNetClient.Name = "m_radioNetClient";
            this.m_radioNetClient.TabStop = true;
            this.m_radioNetClient.UseVisualStyleBackColor = true;
            this.m_radioNetClient.Click += new System.EventHandler(this.OnRadioNetworkClient);
            // 
            // m_radioNetServer
            // 
            resources.ApplyResources(this.m_radioNetServer, "m_radioNetServer");
            this.m_radioNetServer.Name = "m_radioNetServer";
            this.m_radioNetServer.TabStop = true;
            this.m_radioNetServer.UseVisualStyleBackColor = true;
            this.m_radioNetServer.Click += new System.EventHandler(this.OnRadioNetworkServer);
            // 
            // m_grpCommInfo
            // 
            this.m_grpCommInfo.Controls.Add(this.m_lblPortNumber);
            this.m_grpCommInfo.Controls.Add(this.m_comboBaudRate);
            this.m_grpCommInfo.Controls.Add(this.m_comboPorts);
            this.m_grpCommInfo.Controls.Add(this.m_lblBaudRate);
            this.m_grpCommInfo.Controls.Add(this.m_lblInternalComAddress);
            this.m_grpCommInfo.Controls.Add(this.m_comboInternalCOM);
            resources.ApplyResources(this.m_grpCommInfo, "m_grpCommInfo");
            this.m_grpCommInfo.Name = "m_grpCommInfo";
            this.m_grpCommInfo.TabStop = false;
            // 
            // m_lblPortNumber
            // 
            resources.ApplyResources(this.m_lblPortNumber, "m_lblPortNumber");
            this.m_lblPortNumber.Name = "m_lblPortNumber";
            // 
            // m_comboBaudRate
            // 
            this.m_comboBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_comboBaudRate, "m_comboBaudRate");
            this.m_comboBaudRate.Name = "m_comboBaudRate";
            this.m_comboBaudRate.SelectedIndexChanged += new System.EventHandler(this.OnBaudRateSelectionChanged);
            this.m_comboBaudRate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnComboKeyDown);
            // 
            // m_comboPorts
            // 
            resources.ApplyResources(this.m_comboPorts, "m_comboPorts");
            this.m_comboPorts.Name = "m_comboPorts";
            this.m_comboPorts.SelectedIndexChanged += new System.EventHandler(this.OnPortNumberSelectionChanged);
            this.m_comboPorts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnComboKeyDown);
            // 
            // m_lblBaudRate
            // 
            resources.ApplyResources(this.m_lblBaudRate, "m_lblBaudRate");
            this.m_lblBaudRate.Name = "m_lblBaudRate";
            // 
            // m_lblInternalComAddress
            // 
            resources.ApplyResources(this.m_lblInternalComAddress, "m_lblInternalComAddress");
            this.m_lblInternalComAddress.Name = "m_lblInternalComAddress";
            // 
            // m_comboInternalCOM
            // 
            this.m_comboInternalCOM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_comboInternalCOM, "m_comboInternalCOM");
            this.m_comboInternalCOM.Name = "m_comboInternalCOM";
            this.m_comboInternalCOM.SelectedIndexChanged += new System.EventHandler(this.OnCOMAddressSelectionChanged);
            this.m_comboInternalCOM.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnComboKeyDown);
            // 
            // m_txtControlVersion
            // 
            resources.ApplyResources(this.m_txtControlVersion, "m_txtControlVersion");
            this.m_txtControlVersion.Name = "m_txtControlVersion";
            // 
            // m_lblControlVer
            // 
            resources.ApplyResources(this.m_lblControlVer, "m_lblControlVer");
            this.m_lblControlVer.Name = "m_lblControlVer";
            // 
            // m_grpAutoStart
            // 
            this.m_grpAutoStart.Controls.Add(this.m_chkActivateAuto);
            resources.ApplyResources(this.m_grpAutoStart, "m_grpAutoStart");
            this.m_grpAutoStart.Name = "m_grpAutoStart";
            this.m_grpAutoStart.TabStop = false;
            // 
            // m_comboControls
            // 
            this.m_comboControls.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_comboControls, "m_comboControls");
            this.m_comboControls.Name = "m_comboControls";
            this.m_comboControls.SelectedIndexChanged += new System.EventHandler(this.OnControlNameSelectionChanged);
            this.m_comboControls.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnComboKeyDown);
            // 
            // m_lblControlDriver
            // 
            resources.ApplyResources(this.m_lblControlDriver, "m_lblControlDriver");
            this.m_lblControlDriver.Name = "m_lblControlDriver";
            // 
            // m_grpInformationButtons
            // 
            this.m_grpInformationButtons.Controls.Add(this.m_btnUndo);
            this.m_grpInformationButtons.Controls.Add(this.m_btnSave);
            resources.ApplyResources(this.m_grpInformationButtons, "m_grpInformationButtons");
            this.m_grpInformationButtons.Name = "m_grpInformationButtons";
            this.m_grpInformationButtons.TabStop = false;
            // 
            // ControlSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_grpInformationButtons);
            this.Controls.Add(this.m_grpControlInformation);
            this.Controls.Add(this.m_grpSelectInterface);
            this.Controls.Add(this.m_grpControlButtons);
            this.Controls.Add(this.m_grpInstalledControls);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ControlSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ControlSettings_Load);
            this.m_grpInstalledControls.ResumeLayout(false);
            this.m_grpControlButtons.ResumeLayout(false);
            this.m_grpSelectInterface.ResumeLayout(false);
            this.m_grpSelectInterface.PerformLayout();
            this.m_grpControlInformation.ResumeLayout(false);
            this.m_grpControlInformation.PerformLayout();
            this.m_grpNetworkInfo.ResumeLayout(false);
            this.m_grpNetworkInfo.PerformLayout();
            this.m_grpCommInfo.ResumeLayout(false);
            this.m_grpCommInfo.PerformLayout();
            this.m_grpAutoStart.ResumeLayout(false);
            this.m_grpInformationButtons.ResumeLayout(false);
            this.ResumeLayout(false);

		}
	}
}
