using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CqxPtz;

namespace VirtualMatrixWinFormsLibrary
{
	public partial class MacroEditor : ApiWinFormsBase.CqwSettings, IPtzInformation
	{
		
		public virtual unsafe void OnReplyGetPtzInformation(e_CQ_RESULT Result, s_QS_MoreInfoGetPtzInformation* pMoreInfoGetPtzInformation)
		{
			object[] args = null;
			uint nAuxiliaries, nPresets;
			int nRes = (int)Result;
			nPresets = 0;
			nAuxiliaries = 0;
			if ((Result == 0 && pMoreInfoGetPtzInformation != null)) {
				nPresets = (uint)pMoreInfoGetPtzInformation->nPresets;
				nAuxiliaries = (uint)pMoreInfoGetPtzInformation->nAuxiliaries;
			}
			
			
			if (InvokeRequired) {
				args = new object[3];
				args[0] = nRes;
				args[1] = nPresets;
				args[2] = nAuxiliaries;
				this.BeginInvoke(m_getPtzInformationCallback, args);
			} else {
				OnReplyGetPtzInformationCallback(nRes, nPresets, nAuxiliaries);
			}
			
		}
	
		public void SetSiteVersion(uint nSiteVersion)
		{
			m_macroCommand.SetSiteVersion(nSiteVersion);
		}
		
		public override void ForceCloseDialog()
		{
			if ((m_hInputMacroName != null)) {
				m_hInputMacroName.Close();
			}
			base.ForceCloseDialog();
		}

		private void DisposeManaged()
		{
			DisposeUnmanaged();
		}
		
		[HandleProcessCorruptedStateExceptions()]
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				try {
					DisposeManaged();
				} finally {
					base.Dispose(true);
				}
			} else {
				try {
					DisposeUnmanaged();
				} finally {
					base.Dispose(false);
				}
			}
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool IsValidData()
		{
			string strError = null;
			strError = m_macroCommand.CheckForIncorrectness();
			bool result = false;
			if (strError != null) {
				WinFormEx.VelverioMsgBox.Show(strError, ApiWinFormsBase.StringTable.LoadString("IDS_MACRO_EDITOR"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
				result = false;
			} else {
				result = true;
			}
			return result;
		}
		private void OnReplyGetPtzInformationCallback(int iRes, uint nPresets, uint nAuxiliaries)
		{
			
			LorraVel.ManagedUtil.MQS_RESULT iResult = (LorraVel.ManagedUtil.MQS_RESULT)iRes;
			m_macroCommand.OnReplyGetPtzInformation(iResult, nPresets, nAuxiliaries);
		}
		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = null;
			resources = new System.ComponentModel.ComponentResourceManager(typeof(MacroEditor));
			this.m_macroListView = new WinFormEx.VelverioReportCtrl(m_hAttributes);
			this.m_grpButtons = new System.Windows.Forms.GroupBox();
			this.m_btnDeleteMacro = new WinFormEx.VelverioShadeButton(m_hAttributes);
			this.m_btnEditMacro = new WinFormEx.VelverioCheckBox(m_hAttributes);
			this.m_btnAddMacro = new WinFormEx.VelverioCheckBox(m_hAttributes);
			this.m_btnCopyMacro = new WinFormEx.VelverioShadeButton(m_hAttributes);
			this.m_btnClose = new WinFormEx.VelverioShadeButton(m_hAttributes);
			
			this.m_macroCommand = new MacroCommand(m_hAttributes);
			this.m_grpButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_macroListView
			// 

			resources.ApplyResources(this.m_macroListView, "m_macroListView");
			this.m_macroListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_macroListView.FullRowSelect = true;
			this.m_macroListView.GridLines = true;
			this.m_macroListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.m_macroListView.HideSelection = false;
			this.m_macroListView.MultiSelect = false;
			this.m_macroListView.Name = "m_macroListView";
			this.m_macroListView.OwnerDraw = true;
			this.m_macroListView.UseCompatibleStateImageBehavior = false;
			this.m_macroListView.View = System.Windows.Forms.View.Details;
			this.m_macroListView.DoubleClick += new System.EventHandler(OnListDoubleClick);
			this.m_macroListView.SelectedIndexChanged += new System.EventHandler(OnListSelectionChanged);
			// 
			// m_grpButtons
			// 
			resources.ApplyResources(this.m_grpButtons, "m_grpButtons");
			this.m_grpButtons.Controls.Add(this.m_btnCopyMacro);
			this.m_grpButtons.Controls.Add(this.m_btnDeleteMacro);
			this.m_grpButtons.Controls.Add(this.m_btnEditMacro);
			this.m_grpButtons.Controls.Add(this.m_btnAddMacro);
			this.m_grpButtons.Controls.Add(this.m_btnClose);
			this.m_grpButtons.Name = "m_grpButtons";
			this.m_grpButtons.TabStop = false;
			// 
			// m_btnDeleteMacro
			// 
			resources.ApplyResources(this.m_btnDeleteMacro, "m_btnDeleteMacro");
			this.m_btnDeleteMacro.Name = "m_btnDeleteMacro";
			this.m_btnDeleteMacro.UseVisualStyleBackColor = false;
			this.m_btnDeleteMacro.Click += new System.EventHandler(this.OnDeleteMacro);
			// 
			// m_btnEditMacro
			// 
			resources.ApplyResources(this.m_btnEditMacro, "m_btnEditMacro");
			this.m_btnEditMacro.Name = "m_btnEditMacro";
			this.m_btnEditMacro.UseVisualStyleBackColor = true;
			this.m_btnEditMacro.Click += new System.EventHandler(this.OnEditMacro);
			// 
			// m_btnAddMacro
			// 
			resources.ApplyResources(this.m_btnAddMacro, "m_btnAddMacro");
			this.m_btnAddMacro.AutoCheck = false;
			this.m_btnAddMacro.Name = "m_btnAddMacro";
			this.m_btnAddMacro.UseVisualStyleBackColor = false;
			this.m_btnAddMacro.Click += new System.EventHandler(this.OnAddMacro);
			// 
			// m_btnClose
			// 
			resources.ApplyResources(this.m_btnClose, "m_btnClose");
			this.m_btnClose.Name = "m_btnClose";
			this.m_btnClose.UseVisualStyleBackColor = false;
			this.m_btnClose.Click += new System.EventHandler(this.OnClose);
			// 
			// m_macroCommand
			// 
			resources.ApplyResources(this.m_macroCommand, "m_macroCommand");
			this.m_macroCommand.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			System.Drawing.Color foreColor = System.Drawing.SystemColors.ControlText;
			this.m_macroCommand.ForeColor = foreColor;
			this.m_macroCommand.Name = "m_macroCommand";
			
			// 
			// m_btnCopyMacro
			// 
			resources.ApplyResources(this.m_btnCopyMacro, "m_btnCopyMacro");
			this.m_btnCopyMacro.Name = "m_btnCopyMacro";
			this.m_btnCopyMacro.UseVisualStyleBackColor = true;
			this.m_btnCopyMacro.Click += new System.EventHandler(this.OnCopyMacro);
			// 
			// Me
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.m_macroCommand);
			this.Controls.Add(this.m_grpButtons);
			this.Controls.Add(this.m_macroListView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MacroEditor";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Load += new System.EventHandler(this.MacroEditor_Load);
			this.m_grpButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			
		}
		private void OnListSelectionChanged(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ListView.SelectedListViewItemCollection selectedItems = null;
			selectedItems = m_macroListView.SelectedItems;
			if ((selectedItems.Count != 0)) {
				m_btnEditMacro.Enabled = true;
				m_btnDeleteMacro.Enabled = true;
				m_btnCopyMacro.Enabled = true;
			} else {
				m_btnEditMacro.Enabled = false;
				m_btnDeleteMacro.Enabled = false;
				m_btnCopyMacro.Enabled = false;
			}
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe bool RequestPtzInformation(s_QS_DeviceAddress* pDevAddr)
		{
			bool result = false;
			if ((m_pPtzRequester != null && pDevAddr != null)) {
				result = (Module1.oul(m_pPtzRequester, pDevAddr)==0);
			} else {
				result = false;
			}
			return result;
		}
		private void SaveMacro()
		{
			// Ok button
			if (!IsValidData()) {
				// An error has been produced by macro command, let's have a look to macro panel
				
				return;
			}
			
			// More warnings to display?
			bool bNeedRelatedDevice = m_macroCommand.IsHaveRelatetedDevices();
			if (bNeedRelatedDevice) {
				if (WinFormEx.VelverioMsgBox.Show(ApiWinFormsBase.StringTable.LoadString("IDS_ME_NEEDRELDEV"), ApiWinFormsBase.StringTable.LoadString("IDS_MACRO_EDITOR"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, this) == DialogResult.None) {
					return;
				}
			}
			
			// Apply modifications
			e_CQ_RESULT iResult;

			bool bModify = m_eDialogState == DialogState.eAdding;
			DataHasBeenModified(bModify);
			if (m_eDialogState == DialogState.eAdding) {
				
				iResult = AddRecord(false);
				if (iResult != 0) {
					// error
					DropModification();
					MessageBoxForError(iResult);
				}
			} else if (m_eDialogState == DialogState.eModifying) {
				iResult = ModifyCurrentRecord(false);
				if (iResult != 0) {
					// error
					DropModification();
					MessageBoxForError(iResult);
				}
			}
			
		}
	}
}
