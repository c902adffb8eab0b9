/*
 * A partial network settings dialog that builds its controls from resources, wires their events,
 * and converts IP addresses between four-part strings and native byte buffers. In those buffers,
 * bytes 12 to 15 hold the four octets. Radio-button handlers keep either the nucleus IP field or
 * the DNS name field enabled. IP control edits mark the form modified only while the user-change
 * flag is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ApiWinFormsBase;
using LorraVel.ManagedUtil;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
    public partial class NetWorkSettings : CqwSettings
    {
        private void DisposeManagedResources()
        {
            // Both branches of Dispose end up here, so unmanaged release runs whether or not
            // disposing is true.
            ReleaseUnmanagedResources();
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(NetWorkSettings));
            lblChangeName = new Label();
            m_btnChangeName = new VelverioShadeButton(this.m_hAttributes);
            this.m_grbNucleusSettings = new GroupBox();
            this.m_IPControlNucleusIP = new VelverioIpControl();
            this.m_txtboxMasterNucleusDNSName = new TextBox();
            this.m_rbtnMasterNucleusDnsName = new RadioButton();
            this.m_rbtnNucleusIP = new RadioButton();
            this.m_grbSynchronizeTime = new GroupBox();
            this.m_btnChangeTime = new VelverioShadeButton(this.m_hAttributes);
            this.m_chkboxSynchronizeTime = new VelverioCheckBox(this.m_hAttributes);
            this.m_grbIPAdressSettings = new GroupBox();
            this.m_flpIpType = new FlowLayoutPanel();
            this.m_rbtnObtainIPAdressAuto = new RadioButton();
            this.m_rbtnSpecifyIPAddress = new RadioButton();
            this.groupBox5 = new GroupBox();
            this.m_IPControlDefaultGateway = new VelverioIpControl();
            this.m_IPControlSubnetMask = new VelverioIpControl();
            this.m_IPControlLocalIP = new VelverioIpControl();
            this.m_lblDefaultGateway = new Label();
            this.m_lblSubnetMask = new Label();
            this.m_lblLocalIP = new Label();
            this.m_CmboCurrentNetworkAdapter = new ComboBox();
            this.m_lblCurrentNetworkAdapter = new Label();
            this.m_btnOK = new VelverioShadeButton(this.m_hAttributes);
            this.m_btnCancel = new VelverioShadeButton(this.m_hAttributes);
            this.m_grbNucleusSettings.SuspendLayout();
            this.m_grbSynchronizeTime.SuspendLayout();
            this.m_grbIPAdressSettings.SuspendLayout();
            this.m_flpIpType.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();

            // 
            // lblChangeName
            // 
            resources.ApplyResources(this.lblChangeName, "lblChangeName");
            this.lblChangeName.Name = "lblChangeName";
            // 
            // m_btnChangeName
            // 
            resources.ApplyResources(this.m_btnChangeName, "m_btnChangeName");

            this.m_btnChangeName.Name = "m_btnChangeName";
            this.m_btnChangeName.UseVisualStyleBackColor = true;
            this.m_btnChangeName.Click += new System.EventHandler(this.OnChangeName);
            // 
            // m_grbNucleusSettings
            // 
            this.m_grbNucleusSettings.Controls.Add(this.m_IPControlNucleusIP);
            this.m_grbNucleusSettings.Controls.Add(this.m_txtboxMasterNucleusDNSName);
            this.m_grbNucleusSettings.Controls.Add(this.m_rbtnMasterNucleusDnsName);
            this.m_grbNucleusSettings.Controls.Add(this.m_rbtnNucleusIP);
            resources.ApplyResources(this.m_grbNucleusSettings, "m_grbNucleusSettings");
            this.m_grbNucleusSettings.Name = "m_grbNucleusSettings";
            this.m_grbNucleusSettings.TabStop = false;
            // 
            // m_IPControlNucleusIP
            // 
            this.m_IPControlNucleusIP.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.m_IPControlNucleusIP, "m_IPControlNucleusIP");
            this.m_IPControlNucleusIP.Name = "m_IPControlNucleusIP";
            this.m_IPControlNucleusIP.IpChanged += this.EventHandler_DataModifiedInIPControl;
            // 
            // m_txtboxMasterNucleusDNSName
            // 
            resources.ApplyResources(this.m_txtboxMasterNucleusDNSName, "m_txtboxMasterNucleusDNSName");
            this.m_txtboxMasterNucleusDNSName.Name = "m_txtboxMasterNucleusDNSName";
            this.m_txtboxMasterNucleusDNSName.TextChanged += new System.EventHandler(this.OnNucleusDNSChanged);
            // 
            // m_rbtnMasterNucleusDnsName
            // 
            resources.ApplyResources(this.m_rbtnMasterNucleusDnsName, "m_rbtnMasterNucleusDnsName");
            this.m_rbtnMasterNucleusDnsName.Name = "m_rbtnMasterNucleusDnsName";
            this.m_rbtnMasterNucleusDnsName.TabStop = true;
            this.m_rbtnMasterNucleusDnsName.UseVisualStyleBackColor = true;
            this.m_rbtnMasterNucleusDnsName.Click += new System.EventHandler(this.OnCheckNucleusDNS);
            // 
            // m_rbtnNucleusIP
            // 
            resources.ApplyResources(this.m_rbtnNucleusIP, "m_rbtnNucleusIP");
            this.m_rbtnNucleusIP.Name = "m_rbtnNucleusIP";
            this.m_rbtnNucleusIP.TabStop = true;
            this.m_rbtnNucleusIP.UseVisualStyleBackColor = true;
            this.m_rbtnNucleusIP.Click += new System.EventHandler(this.OnCheckNucleusIP);
            // 
            // m_grbSynchronizeTime
            // 
            this.m_grbSynchronizeTime.Controls.Add(this.m_btnChangeTime);
            this.m_grbSynchronizeTime.Controls.Add(this.m_chkboxSynchronizeTime);
            resources.ApplyResources(this.m_grbSynchronizeTime, "m_grbSynchronizeTime");
            this.m_grbSynchronizeTime.Name = "m_grbSynchronizeTime";
            this.m_grbSynchronizeTime.TabStop = false;
            // 
            // m_btnChangeTime
            // 
            resources.ApplyResources(this.m_btnChangeTime, "m_btnChangeTime");

            this.m_btnChangeTime.Name = "m_btnChangeTime";
            this.m_btnChangeTime.UseVisualStyleBackColor = true;
            this.m_btnChangeTime.Click += new System.EventHandler(this.OnChangeTime);
            // 
            // m_chkboxSynchronizeTime
            // 
            resources.ApplyResources(this.m_chkboxSynchronizeTime, "m_chkboxSynchronizeTime");
            this.m_chkboxSynchronizeTime.Name = "m_chkboxSynchronizeTime";
            this.m_chkboxSynchronizeTime.UseVisualStyleBackColor = true;
            this.m_chkboxSynchronizeTime.CheckedChanged += new System.EventHandler(this.OnCheckChangeSynchronizeTime);
            // 
            // m_grbIPAdressSettings
            // 
            this.m_grbIPAdressSettings.Controls.Add(this.m_flpIpType);
            this.m_grbIPAdressSettings.Controls.Add(this.groupBox5);
            this.m_grbIPAdressSettings.Controls.Add(this.m_CmboCurrentNetworkAdapter);
            this.m_grbIPAdressSettings.Controls.Add(this.m_lblCurrentNetworkAdapter);
            resources.ApplyResources(this.m_grbIPAdressSettings, "m_grbIPAdressSettings");
            this.m_grbIPAdressSettings.Name = "m_grbIPAdressSettings";
            this.m_grbIPAdressSettings.TabStop = false;
            // 
            // m_flpIpType
            // 
            this.m_flpIpType.BackColor = Color.Transparent;
            this.m_flpIpType.Controls.Add(this.m_rbtnObtainIPAdressAuto);
            this.m_flpIpType.Controls.Add(this.m_rbtnSpecifyIPAddress);
            resources.ApplyResources(this.m_flpIpType, "m_flpIpType");
            this.m_flpIpType.Name = "m_flpIpType";
            // 
            // m_rbtnObtainIPAdressAuto
            // 
            resources.ApplyResources(this.m_rbtnObtainIPAdressAuto, "m_rbtnObtainIPAdressAuto");
            this.m_rbtnObtainIPAdressAuto.Checked = true;
            this.m_rbtnObtainIPAdressAuto.Name = "m_rbtnObtainIPAdressAuto";
            this.m_rbtnObtainIPAdressAuto.TabStop = true;
            this.m_rbtnObtainIPAdressAuto.UseVisualStyleBackColor = true;
            this.m_rbtnObtainIPAdressAuto.Click += new System.EventHandler(this.OnCheckObtainIPAddressAuto);
            // 
            // m_rbtnSpecifyIPAddress
            // 
            resources.ApplyResources(this.m_rbtnSpecifyIPAddress, "m_rbtnSpecifyIPAddress");
            this.m_rbtnSpecifyIPAddress.Name = "m_rbtnSpecifyIPAddress";
            this.m_rbtnSpecifyIPAddress.TabStop = true;
            this.m_rbtnSpecifyIPAddress.UseVisualStyleBackColor = true;
            this.m_rbtnSpecifyIPAddress.Click += new System.EventHandler(this.OnCheckSpecifyIPAddress);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.m_IPControlDefaultGateway);
            this.groupBox5.Controls.Add(this.m_IPControlSubnetMask);
            this.groupBox5.Controls.Add(this.m_IPControlLocalIP);
            this.groupBox5.Controls.Add(this.m_lblDefaultGateway);
            this.groupBox5.Controls.Add(this.m_lblSubnetMask);
            this.groupBox5.Controls.Add(this.m_lblLocalIP);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // m_IPControlDefaultGateway
            // 
            this.m_IPControlDefaultGateway.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.m_IPControlDefaultGateway, "m_IPControlDefaultGateway");
            this.m_IPControlDefaultGateway.Name = "m_IPControlDefaultGateway";
            this.m_IPControlDefaultGateway.IpChanged += this.EventHandler_DataModifiedInIPControl;
            // 
            // m_IPControlSubnetMask
            // 
            this.m_IPControlSubnetMask.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.m_IPControlSubnetMask, "m_IPControlSubnetMask");
            this.m_IPControlSubnetMask.Name = "m_IPControlSubnetMask";
            this.m_IPControlSubnetMask.IpChanged += this.EventHandler_DataModifiedInIPControl;
            // 
            // m_IPControlLocalIP
            // 
            this.m_IPControlLocalIP.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.m_IPControlLocalIP, "m_IPControlLocalIP");
            this.m_IPControlLocalIP.Name = "m_IPControlLocalIP";
            this.m_IPControlLocalIP.IpChanged += this.EventHandler_DataModifiedInIPControl;
            // 
            // m_lblDefaultGateway
            // 
            resources.ApplyResources(this.m_lblDefaultGateway, "m_lblDefaultGateway");
            this.m_lblDefaultGateway.Name = "m_lblDefaultGateway";
            // 
            // m_lblSubnetMask
            // 
            resources.ApplyResources(this.m_lblSubnetMask, "m_lblSubnetMask");
            this.m_lblSubnetMask.Name = "m_lblSubnetMask";
            // 
            // m_lblLocalIP
            // 
            resources.ApplyResources(this.m_lblLocalIP, "m_lblLocalIP");
            this.m_lblLocalIP.Name = "m_lblLocalIP";
            // 
            // m_CmboCurrentNetworkAdapter
            // 
            this.m_CmboCurrentNetworkAdapter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_CmboCurrentNetworkAdapter.FormattingEnabled = true;
            resources.ApplyResources(this.m_CmboCurrentNetworkAdapter, "m_CmboCurrentNetworkAdapter");
            this.m_CmboCurrentNetworkAdapter.Name = "m_CmboCurrentNetworkAdapter";
            this.m_CmboCurrentNetworkAdapter.SelectedIndexChanged += new System.EventHandler(this.OnSelectedAdapterChange);
            // 
            // m_lblCurrentNetworkAdapter
            // 
            resources.ApplyResources(this.m_lblCurrentNetworkAdapter, "m_lblCurrentNetworkAdapter");
            this.m_lblCurrentNetworkAdapter.Name = "m_lblCurrentNetworkAdapter";
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.OnButtonOK);
            this.AcceptButton = this.m_btnOK;
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
            // 
            // NetWorkSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_grbIPAdressSettings);
            this.Controls.Add(this.m_grbSynchronizeTime);
            this.Controls.Add(this.m_grbNucleusSettings);
            this.Controls.Add(this.m_btnChangeName);
            this.Controls.Add(this.lblChangeName);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "NetWorkSettings";
            this.Load += new EventHandler(this.EventHandler_NetWorkSettings_OnLoad);
            this.m_grbNucleusSettings.ResumeLayout(false);
            this.m_grbNucleusSettings.PerformLayout();
            this.m_grbSynchronizeTime.ResumeLayout(false);
            this.m_grbSynchronizeTime.PerformLayout();
            this.m_grbIPAdressSettings.ResumeLayout(false);
            this.m_grbIPAdressSettings.PerformLayout();
            this.m_flpIpType.ResumeLayout(false);
            this.m_flpIpType.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Each branch wraps its release in try/finally, so base.Dispose still runs if the
            // release throws.
            if (disposing)
            {
                try
                {
                    DisposeManagedResources();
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
                    ReleaseUnmanagedResources();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }


        protected unsafe void ConvertStringIPToCharIP(string[] Iparr, byte* pIPArray)
        {
            // Convert.ToByte throws on text outside 0 to 255, so Iparr must hold four valid
            // octets; {"192","168","1","10"} fills bytes 12 to 15 with 192, 168, 1 and 10.
            pIPArray[12] = Convert.ToByte(Iparr[0]);
            pIPArray[13] = Convert.ToByte(Iparr[1]);
            pIPArray[14] = Convert.ToByte(Iparr[2]);
            pIPArray[15] = Convert.ToByte(Iparr[3]);
        }

        private void UpdateDetectIp([MarshalAs(UnmanagedType.U1)] bool bEnable)
        {
            this.m_IPControlLocalIP.Enabled = bEnable;
            this.m_IPControlSubnetMask.Enabled = bEnable;
            this.m_IPControlDefaultGateway.Enabled = bEnable;
        }

        /// <summary>
        /// Callers pass aIp + 12, so pIP[0..3] are the same bytes ConvertStringIPToCharIP writes.
        /// </summary>
        private unsafe string[] ConvertCharIPToManagedString(byte* pIP)
        {
            string[] strIPInfo = null;

            strIPInfo = new string[4] { Convert.ToString(pIP[0]), Convert.ToString(pIP[1]), Convert.ToString(pIP[2]), Convert.ToString(pIP[3]) };

            return strIPInfo;
        }

        

        private void UpdateDnsIsUsed(int bDnsIsUsed) 
        {
            // Only the value 1 selects DNS mode; 0 or any other value selects IP mode, and exactly
            // one of the two inputs stays enabled.
            if (bDnsIsUsed == 1)
            {
                this.m_rbtnMasterNucleusDnsName.Checked = true;
                this.m_rbtnNucleusIP.Checked = false;
                this.m_IPControlNucleusIP.Enabled = false;
                this.m_txtboxMasterNucleusDNSName.Enabled = true;
            }
            else
            {
                this.m_rbtnMasterNucleusDnsName.Checked = false;
                this.m_rbtnNucleusIP.Checked = true;
                this.m_IPControlNucleusIP.Enabled = true;
                this.m_txtboxMasterNucleusDNSName.Enabled = false;
            }
        }

        private unsafe void SetNetworkAdapterIps(s_QS_NetworkAdapter* pAdapterInfo)
        {
            string[] IPInfo = null;

            s_QS_NetworkAdapter* pAdapter = pAdapterInfo;
            IPInfo = ConvertCharIPToManagedString(pAdapter->iPAddr.aIp + 12);
            this.m_IPControlLocalIP.SetIpAddress(string.Join(".", IPInfo));

            IPInfo = ConvertCharIPToManagedString(pAdapter->iSubNetMask.aIp + 12);
            this.m_IPControlSubnetMask.SetIpAddress(string.Join(".", IPInfo));


            IPInfo = ConvertCharIPToManagedString(pAdapter->iDefaultGateway.aIp + 12);
            this.m_IPControlDefaultGateway.SetIpAddress(string.Join(".", IPInfo));
        }

        // Fonctions évènementielles

        private void OnCheckNucleusIP(object sender, EventArgs e)
        {
            // Passing 0 makes UpdateDnsIsUsed switch to IP mode.
            int bDnsIsUsed = 0;

            UpdateDnsIsUsed(bDnsIsUsed);
        }

        // Fonctions évènementielles
        private void EventHandler_DataModifiedInIPControl()
        {
            // Changes made while m_bWasTheChangeDoneByTheUser is false do not mark the data as
            // modified.
            if (m_bWasTheChangeDoneByTheUser == true)
                DataHasBeenModified(false);
        }
    }
}
