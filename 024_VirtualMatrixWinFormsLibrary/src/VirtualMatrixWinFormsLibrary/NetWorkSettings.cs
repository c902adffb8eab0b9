/*
 * Builds and drives a network settings dialog: adapter addresses, a master nucleus reached by IP
 * or DNS name, and time synchronisation. Native adapter records hold each address as four bytes,
 * which are turned into strings for the IP controls. Every IP control's IpChanged feeds one
 * handler, and both Dispose paths end in ReleaseResources.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using VirtualMatrixControl;
using System.Runtime.ExceptionServices;
using ApiWinFormsBase;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	public partial class NetWorkSettings: CqwSettings
	{
		private void DisposeManagedResources()
		{
			ReleaseResources();
		}
		unsafe protected void ConvertStringIPToCharIP(string[] Iparr, byte* pIPArray)
		{
			// Writes the four octets into bytes 12 to 15 of the buffer, not 0 to 3; Convert.ToByte
			// throws on text that is not a number from 0 to 255.
			pIPArray[12] = Convert.ToByte(Iparr[0]);
			pIPArray[13] = Convert.ToByte(Iparr[1]);
			pIPArray[14] = Convert.ToByte(Iparr[2]);
			pIPArray[15] = Convert.ToByte(Iparr[3]);
		}
		private void UpdateDetectIp([MarshalAs(UnmanagedType.U1)] bool bEnable)
		{
			m_IPControlLocalIP.Enabled = bEnable;
			m_IPControlSubnetMask.Enabled = bEnable;
			m_IPControlDefaultGateway.Enabled = bEnable;
		}
		unsafe private string[] ConvertCharIPToManagedString(byte* pIP)
		{
			string[] array = new string[4];
			// Reads four consecutive bytes, so bytes 10,0,0,1 give {"10","0","0","1"}.
			array[0] = Convert.ToString(*pIP);
			array[1] = Convert.ToString(pIP[1]);
			array[2] = Convert.ToString(pIP[2]);
			array[3] = Convert.ToString(pIP[3]);
			return array;
		}
		private void UpdateDnsIsUsed(int bDnsIsUsed)
		{
			// Only exactly 1 selects the DNS name; any other value selects the nucleus IP and
			// disables the name box.
			if (bDnsIsUsed == 1) {
				m_rbtnMasterNucleusDnsName.Checked = true;
				m_rbtnNucleusIP.Checked = false;
				m_IPControlNucleusIP.Enabled = false;
				m_txtboxMasterNucleusDNSName.Enabled = true;
			} else {
				m_rbtnMasterNucleusDnsName.Checked = false;
				m_rbtnNucleusIP.Checked = true;
				m_IPControlNucleusIP.Enabled = true;
				m_txtboxMasterNucleusDNSName.Enabled = false;
			}
		}
		unsafe private void SetNetworkAdapterIps(s_QS_NetworkAdapter* pAdapterInfo)
		{
			// Each field's address is the start of its four bytes.
			string[] array = ConvertCharIPToManagedString(&pAdapterInfo->BAIp);
			m_IPControlLocalIP.SetIpAddress(array);
			string[] array2 = ConvertCharIPToManagedString(&pAdapterInfo->wSubnetMask);
			m_IPControlSubnetMask.SetIpAddress(array2);
			string[] array3 = ConvertCharIPToManagedString(&pAdapterInfo->BDefGateway);
			m_IPControlDefaultGateway.SetIpAddress(array3);
		}
		private void OnCheckNucleusIP(object sender, EventArgs e)
		{
			UpdateDnsIsUsed(0);
		}
		private void EventHandler_DataModifiedInIPControl()
		{
			// Changes made while this flag is false do not mark the form modified.
			if (m_bWasTheChangeDoneByTheUser) {
				DataHasBeenModified(false);
			}
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VirtualMatrixWinFormsLibrary.NetWorkSettings));
			this.lblChangeName = new System.Windows.Forms.Label();
			this.m_btnChangeName = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
			this.m_grbNucleusSettings = new System.Windows.Forms.GroupBox();
			this.m_IPControlNucleusIP = new WinFormEx.VelverioIpControl();
			this.m_txtboxMasterNucleusDNSName = new System.Windows.Forms.TextBox();
			this.m_rbtnMasterNucleusDnsName = new System.Windows.Forms.RadioButton();
			this.m_rbtnNucleusIP = new System.Windows.Forms.RadioButton();
			this.m_grbSynchronizeTime = new System.Windows.Forms.GroupBox();
			this.m_btnChangeTime = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
			this.m_chkboxSynchronizeTime = new WinFormEx.VelverioCheckBox(this.m_hAttributes);
			this.m_grbIPAdressSettings = new System.Windows.Forms.GroupBox();
			this.m_flpIpType = new System.Windows.Forms.FlowLayoutPanel();
			this.m_rbtnObtainIPAdressAuto = new System.Windows.Forms.RadioButton();
			this.m_rbtnSpecifyIPAddress = new System.Windows.Forms.RadioButton();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.m_IPControlDefaultGateway = new WinFormEx.VelverioIpControl();
			this.m_IPControlSubnetMask = new WinFormEx.VelverioIpControl();
			this.m_IPControlLocalIP = new WinFormEx.VelverioIpControl();
			this.m_lblDefaultGateway = new System.Windows.Forms.Label();
			this.m_lblSubnetMask = new System.Windows.Forms.Label();
			this.m_lblLocalIP = new System.Windows.Forms.Label();
			this.m_CmboCurrentNetworkAdapter = new System.Windows.Forms.ComboBox();
			this.m_lblCurrentNetworkAdapter = new System.Windows.Forms.Label();
			this.m_btnOK = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
			this.m_btnCancel = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
			this.m_grbNucleusSettings.SuspendLayout();
			this.m_grbSynchronizeTime.SuspendLayout();
			this.m_grbIPAdressSettings.SuspendLayout();
			this.m_flpIpType.SuspendLayout();
			this.groupBox5.SuspendLayout();
			base.SuspendLayout();
			resources.ApplyResources(this.lblChangeName, "lblChangeName");
			this.lblChangeName.Name = "lblChangeName";
			resources.ApplyResources(this.m_btnChangeName, "m_btnChangeName");
			this.m_btnChangeName.Name = "m_btnChangeName";
			this.m_btnChangeName.UseVisualStyleBackColor = true;
			this.m_btnChangeName.Click += new System.EventHandler(this.OnChangeName);
			this.m_grbNucleusSettings.Controls.Add(this.m_IPControlNucleusIP);
			this.m_grbNucleusSettings.Controls.Add(this.m_txtboxMasterNucleusDNSName);
			this.m_grbNucleusSettings.Controls.Add(this.m_rbtnMasterNucleusDnsName);
			this.m_grbNucleusSettings.Controls.Add(this.m_rbtnNucleusIP);
			resources.ApplyResources(this.m_grbNucleusSettings, "m_grbNucleusSettings");
			this.m_grbNucleusSettings.Name = "m_grbNucleusSettings";
			this.m_grbNucleusSettings.TabStop = false;
			this.m_IPControlNucleusIP.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.m_IPControlNucleusIP, "m_IPControlNucleusIP");
			this.m_IPControlNucleusIP.Name = "m_IPControlNucleusIP";
			this.m_IPControlNucleusIP.IpChanged = (VelverioIpControl.IpHasBeenChangedDelegate)System.Delegate.Combine(this.m_IPControlNucleusIP.IpChanged, new VelverioIpControl.IpHasBeenChangedDelegate(this.EventHandler_DataModifiedInIPControl));
			resources.ApplyResources(this.m_txtboxMasterNucleusDNSName, "m_txtboxMasterNucleusDNSName");
			this.m_txtboxMasterNucleusDNSName.Name = "m_txtboxMasterNucleusDNSName";
			this.m_txtboxMasterNucleusDNSName.TextChanged += new System.EventHandler(this.OnNucleusDNSChanged);
			resources.ApplyResources(this.m_rbtnMasterNucleusDnsName, "m_rbtnMasterNucleusDnsName");
			this.m_rbtnMasterNucleusDnsName.Name = "m_rbtnMasterNucleusDnsName";
			this.m_rbtnMasterNucleusDnsName.TabStop = true;
			this.m_rbtnMasterNucleusDnsName.UseVisualStyleBackColor = true;
			this.m_rbtnMasterNucleusDnsName.Click += new System.EventHandler(this.OnCheckNucleusDNS);
			resources.ApplyResources(this.m_rbtnNucleusIP, "m_rbtnNucleusIP");
			this.m_rbtnNucleusIP.Name = "m_rbtnNucleusIP";
			this.m_rbtnNucleusIP.TabStop = true;
			this.m_rbtnNucleusIP.UseVisualStyleBackColor = true;
			this.m_rbtnNucleusIP.Click += new System.EventHandler(this.OnCheckNucleusIP);
			this.m_grbSynchronizeTime.Controls.Add(this.m_btnChangeTime);
			this.m_grbSynchronizeTime.Controls.Add(this.m_chkboxSynchronizeTime);
			resources.ApplyResources(this.m_grbSynchronizeTime, "m_grbSynchronizeTime");
			this.m_grbSynchronizeTime.Name = "m_grbSynchronizeTime";
			this.m_grbSynchronizeTime.TabStop = false;
			resources.ApplyResources(this.m_btnChangeTime, "m_btnChangeTime");
			this.m_btnChangeTime.Name = "m_btnChangeTime";
			this.m_btnChangeTime.UseVisualStyleBackColor = true;
			this.m_btnChangeTime.Click += new System.EventHandler(this.OnChangeTime);
			resources.ApplyResources(this.m_chkboxSynchronizeTime, "m_chkboxSynchronizeTime");
			this.m_chkboxSynchronizeTime.Name = "m_chkboxSynchronizeTime";
			this.m_chkboxSynchronizeTime.UseVisualStyleBackColor = true;
			this.m_chkboxSynchronizeTime.CheckedChanged += new System.EventHandler(this.OnCheckChangeSynchronizeTime);
			this.m_grbIPAdressSettings.Controls.Add(this.m_flpIpType);
			this.m_grbIPAdressSettings.Controls.Add(this.groupBox5);
			this.m_grbIPAdressSettings.Controls.Add(this.m_CmboCurrentNetworkAdapter);
			this.m_grbIPAdressSettings.Controls.Add(this.m_lblCurrentNetworkAdapter);
			resources.ApplyResources(this.m_grbIPAdressSettings, "m_grbIPAdressSettings");
			this.m_grbIPAdressSettings.Name = "m_grbIPAdressSettings";
			this.m_grbIPAdressSettings.TabStop = false;
			System.Drawing.Color backColor = System.Drawing.Color.Transparent;
			this.m_flpIpType.BackColor = backColor;
			this.m_flpIpType.Controls.Add(this.m_rbtnObtainIPAdressAuto);
			this.m_flpIpType.Controls.Add(this.m_rbtnSpecifyIPAddress);
			resources.ApplyResources(this.m_flpIpType, "m_flpIpType");
			this.m_flpIpType.Name = "m_flpIpType";
			resources.ApplyResources(this.m_rbtnObtainIPAdressAuto, "m_rbtnObtainIPAdressAuto");
			this.m_rbtnObtainIPAdressAuto.Checked = true;
			this.m_rbtnObtainIPAdressAuto.Name = "m_rbtnObtainIPAdressAuto";
			this.m_rbtnObtainIPAdressAuto.TabStop = true;
			this.m_rbtnObtainIPAdressAuto.UseVisualStyleBackColor = true;
			this.m_rbtnObtainIPAdressAuto.Click += new System.EventHandler(this.OnCheckObtainIPAddressAuto);
			resources.ApplyResources(this.m_rbtnSpecifyIPAddress, "m_rbtnSpecifyIPAddress");
			this.m_rbtnSpecifyIPAddress.Name = "m_rbtnSpecifyIPAddress";
			this.m_rbtnSpecifyIPAddress.TabStop = true;
			this.m_rbtnSpecifyIPAddress.UseVisualStyleBackColor = true;
			this.m_rbtnSpecifyIPAddress.Click += new System.EventHandler(this.OnCheckSpecifyIPAddress);
			this.groupBox5.Controls.Add(this.m_IPControlDefaultGateway);
			this.groupBox5.Controls.Add(this.m_IPControlSubnetMask);
			this.groupBox5.Controls.Add(this.m_IPControlLocalIP);
			this.groupBox5.Controls.Add(this.m_lblDefaultGateway);
			this.groupBox5.Controls.Add(this.m_lblSubnetMask);
			this.groupBox5.Controls.Add(this.m_lblLocalIP);
			resources.ApplyResources(this.groupBox5, "groupBox5");
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.TabStop = false;
			this.m_IPControlDefaultGateway.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.m_IPControlDefaultGateway, "m_IPControlDefaultGateway");
			this.m_IPControlDefaultGateway.Name = "m_IPControlDefaultGateway";
			this.m_IPControlDefaultGateway.IpChanged = (VelverioIpControl.IpHasBeenChangedDelegate)System.Delegate.Combine(this.m_IPControlDefaultGateway.IpChanged, new VelverioIpControl.IpHasBeenChangedDelegate(this.EventHandler_DataModifiedInIPControl));
			this.m_IPControlSubnetMask.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.m_IPControlSubnetMask, "m_IPControlSubnetMask");
			this.m_IPControlSubnetMask.Name = "m_IPControlSubnetMask";
			this.m_IPControlSubnetMask.IpChanged = (VelverioIpControl.IpHasBeenChangedDelegate)System.Delegate.Combine(this.m_IPControlSubnetMask.IpChanged, new VelverioIpControl.IpHasBeenChangedDelegate(this.EventHandler_DataModifiedInIPControl));
			this.m_IPControlLocalIP.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.m_IPControlLocalIP, "m_IPControlLocalIP");
			this.m_IPControlLocalIP.Name = "m_IPControlLocalIP";
			this.m_IPControlLocalIP.IpChanged = (VelverioIpControl.IpHasBeenChangedDelegate)System.Delegate.Combine(this.m_IPControlLocalIP.IpChanged, new VelverioIpControl.IpHasBeenChangedDelegate(this.EventHandler_DataModifiedInIPControl));
			resources.ApplyResources(this.m_lblDefaultGateway, "m_lblDefaultGateway");
			this.m_lblDefaultGateway.Name = "m_lblDefaultGateway";
			resources.ApplyResources(this.m_lblSubnetMask, "m_lblSubnetMask");
			this.m_lblSubnetMask.Name = "m_lblSubnetMask";
			resources.ApplyResources(this.m_lblLocalIP, "m_lblLocalIP");
			this.m_lblLocalIP.Name = "m_lblLocalIP";
			this.m_CmboCurrentNetworkAdapter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_CmboCurrentNetworkAdapter.FormattingEnabled = true;
			resources.ApplyResources(this.m_CmboCurrentNetworkAdapter, "m_CmboCurrentNetworkAdapter");
			this.m_CmboCurrentNetworkAdapter.Name = "m_CmboCurrentNetworkAdapter";
			this.m_CmboCurrentNetworkAdapter.SelectedIndexChanged += new System.EventHandler(this.OnSelectedAdapterChange);
			resources.ApplyResources(this.m_lblCurrentNetworkAdapter, "m_lblCurrentNetworkAdapter");
			this.m_lblCurrentNetworkAdapter.Name = "m_lblCurrentNetworkAdapter";
			resources.ApplyResources(this.m_btnOK, "m_btnOK");
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.UseVisualStyleBackColor = true;
			this.m_btnOK.Click += new System.EventHandler(this.OnButtonOK);
			base.AcceptButton = this.m_btnOK;
			resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ControlBox = false;
			base.Controls.Add(this.m_btnCancel);
			base.Controls.Add(this.m_btnOK);
			base.Controls.Add(this.m_grbIPAdressSettings);
			base.Controls.Add(this.m_grbSynchronizeTime);
			base.Controls.Add(this.m_grbNucleusSettings);
			base.Controls.Add(this.m_btnChangeName);
			base.Controls.Add(this.lblChangeName);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.Name = "NetWorkSettings";
			this.Load += new System.EventHandler(this.EventHandler_NetWorkSettings_OnLoad);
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
			base.ResumeLayout(false);
			base.PerformLayout();
		}
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Disposing goes through DisposeManagedResources, and the finalizer path calls
			// ReleaseResources directly; the finally blocks run base.Dispose even if releasing
			// throws.
			if (disposing) {
				try {
					DisposeManagedResources();
				} finally {
					base.Dispose(disposing);
				}
			} else {
				try {
					ReleaseResources();
				} finally {
					base.Dispose(disposing);
				}
			}
		}
	}
}
