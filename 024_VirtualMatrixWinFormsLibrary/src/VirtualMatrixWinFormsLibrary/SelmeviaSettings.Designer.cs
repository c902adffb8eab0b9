using ApiWinFormsBase;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace VirtualMatrixWinFormsLibrary
{
	public partial class SelmeviaSettings : ApiWinFormsBase.CqwSettings
	{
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
				base.Dispose(false);
			}
		}

		private void DisposeManaged()
		{
		}
	
		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = null;
			resources = new System.ComponentModel.ComponentResourceManager(typeof(SelmeviaSettings));
			m_SELMEVIAListView = new WinFormEx.VelverioReportCtrl(m_hAttributes);
			m_lblCurrentSelected = new System.Windows.Forms.Label();
			m_txtCurrentSelected = new System.Windows.Forms.Label();
			this.m_btnOK = new WinFormEx.VelverioShadeButton(m_hAttributes);
			this.m_btnCancel = new WinFormEx.VelverioShadeButton(m_hAttributes);
			this.SuspendLayout();
			// 
			// m_SELMEVIAListView
			// 
			this.m_SELMEVIAListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_SELMEVIAListView.FullRowSelect = true;
			this.m_SELMEVIAListView.GridLines = true;
			this.m_SELMEVIAListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.m_SELMEVIAListView.HideSelection = false;
			resources.ApplyResources(this.m_SELMEVIAListView, "m_SELMEVIAListView");
			this.m_SELMEVIAListView.MultiSelect = false;
			this.m_SELMEVIAListView.Name = "m_SELMEVIAListView";
			this.m_SELMEVIAListView.OwnerDraw = true;
			this.m_SELMEVIAListView.UseCompatibleStateImageBehavior = false;
			this.m_SELMEVIAListView.View = System.Windows.Forms.View.Details;
			this.m_SELMEVIAListView.SelectedIndexChanged += new System.EventHandler(EventHandler_OnSelectedIndexChanged);
			// 
			// m_lblCurrentSelected
			// 
			resources.ApplyResources(this.m_lblCurrentSelected, "m_lblCurrentSelected");
			this.m_lblCurrentSelected.Name = "m_lblCurrentSelected";
			// 
			// m_txtCurrentSelected
			// 
			this.m_txtCurrentSelected.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.m_txtCurrentSelected, "m_txtCurrentSelected");
			this.m_txtCurrentSelected.Name = "m_txtCurrentSelected";
			// 
			// m_btnOK
			// 
			resources.ApplyResources(m_btnOK, "m_btnOK");
			m_btnOK.Name = "m_btnOK";
			m_btnOK.UseVisualStyleBackColor = true;
			m_btnOK.Click += OnBtnOK;
			// 
			// m_btnCancel
			// 
			resources.ApplyResources(m_btnCancel, "m_btnCancel");
			m_btnCancel.Name = "m_btnCancel";
			m_btnCancel.UseVisualStyleBackColor = true;
			m_btnCancel.Click += this.OnButtonCancel;
			// 
			// Me
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(m_btnCancel);
			this.Controls.Add(m_btnOK);
			this.Controls.Add(this.m_txtCurrentSelected);
			this.Controls.Add(this.m_lblCurrentSelected);
			this.Controls.Add(this.m_SELMEVIAListView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "SelmeviaSettings";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.EventHandler_OnSELMEVIALoad);
			this.ResumeLayout(false);
			this.PerformLayout();
			
		}
		private void EventHandler_OnSelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nSelectedIndex = 0;
			if ((m_SELMEVIAListView.SelectedIndices.Count > 0)) {
				nSelectedIndex = m_SELMEVIAListView.SelectedIndices[0];
				this.m_nSelectedSELMEVIAIndex = nSelectedIndex;
				DataHasBeenModified(false);
			}
		}
		private void OnBtnOK(object sender, System.EventArgs e)
		{
			ModifyCurrentRecord(false);
		}
	}
}
