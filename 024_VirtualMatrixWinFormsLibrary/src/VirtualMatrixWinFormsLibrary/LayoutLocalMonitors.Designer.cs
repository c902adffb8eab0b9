using VirtualMatrixControl;

namespace VirtualMatrixWinFormsLibrary
{
	public partial class LayoutLocalMonitors : ApiWinFormsBase.CqwSettings
	{
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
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
		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.


		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = null;
			resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutLocalMonitors));

			settingsControl = new LayoutSettingsControl(m_hAttributes);
			grpReceiver = new System.Windows.Forms.GroupBox();
			grpAspectRatio = new System.Windows.Forms.GroupBox();
			radioButton16On10 = new System.Windows.Forms.RadioButton();
			radioButton16On9 = new System.Windows.Forms.RadioButton();
			radioButton4On3 = new System.Windows.Forms.RadioButton();
			MaintainRatio = new System.Windows.Forms.CheckBox();
			grpMonitorDetails = new System.Windows.Forms.GroupBox();
			label2 = new System.Windows.Forms.Label();
			label1 = new System.Windows.Forms.Label();
			Resulotion = new System.Windows.Forms.ComboBox();
			chkEnable = new System.Windows.Forms.CheckBox();
			btnOk = new WinFormEx.VelverioShadeButton();
			btnCancel = new WinFormEx.VelverioShadeButton();
			grpReceiver.SuspendLayout();
			grpAspectRatio.SuspendLayout();
			grpMonitorDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// settingsControl
			// 
			this.settingsControl.AllowDrop = true;
			resources.ApplyResources(this.settingsControl, "settingsControl");
			this.settingsControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.settingsControl.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			this.settingsControl.DisplayMonitor2ndId = true;
			this.settingsControl.DisplayMonitorName = true;
			this.settingsControl.MonitorsSize = VirtualMatrixControl.VirtualMatrixMonitor.MonitorSize.Regular;
			this.settingsControl.Name = "settingsControl";
			this.settingsControl.ShowGrid = true;
			this.settingsControl.UseWaitCursor = true;
			// 
			// grpReceiver
			// 
			this.grpReceiver.Controls.Add(this.grpAspectRatio);
			resources.ApplyResources(this.grpReceiver, "grpReceiver");
			this.grpReceiver.Name = "grpReceiver";
			this.grpReceiver.TabStop = false;
			// 
			// grpAspectRatio
			// 
			this.grpAspectRatio.Controls.Add(this.radioButton16On10);
			this.grpAspectRatio.Controls.Add(this.MaintainRatio);
			this.grpAspectRatio.Controls.Add(this.radioButton16On9);
			this.grpAspectRatio.Controls.Add(this.radioButton4On3);
			resources.ApplyResources(this.grpAspectRatio, "grpAspectRatio");
			this.grpAspectRatio.Name = "grpAspectRatio";
			this.grpAspectRatio.TabStop = false;
			// 
			// radioButton16On10
			// 
			resources.ApplyResources(this.radioButton16On10, "radioButton16On10");
			this.radioButton16On10.Name = "radioButton16On10";
			this.radioButton16On10.TabStop = true;
			this.radioButton16On10.UseVisualStyleBackColor = true;
			
			//
			//radioButton16On9
			//
			resources.ApplyResources(this.radioButton16On9, "radioButton16On9");
			this.radioButton16On9.Name = "radioButton16On9";
			this.radioButton16On9.TabStop = true;
			this.radioButton16On9.UseVisualStyleBackColor = true;

			// 
			// radioButton4On3
			// 
			resources.ApplyResources(this.radioButton4On3, "radioButton4On3");
			this.radioButton4On3.Name = "radioButton4On3";
			this.radioButton4On3.TabStop = true;
			this.radioButton4On3.UseVisualStyleBackColor = true;
			this.radioButton4On3.CheckedChanged += new System.EventHandler(radioButton4On3_CheckedChanged);
			// 
			// MaintainRatio
			// 
			resources.ApplyResources(this.MaintainRatio, "MaintainRatio");
			this.MaintainRatio.Name = "MaintainRatio";
			this.MaintainRatio.UseVisualStyleBackColor = true;
			this.MaintainRatio.CheckedChanged += new System.EventHandler(MaintainRatio_CheckedChanged);
			// 
			// grpMonitorDetails
			// 
			this.grpMonitorDetails.Controls.Add(this.label2);
			this.grpMonitorDetails.Controls.Add(this.label1);
			this.grpMonitorDetails.Controls.Add(this.Resulotion);
			this.grpMonitorDetails.Controls.Add(this.chkEnable);
			resources.ApplyResources(this.grpMonitorDetails, "grpMonitorDetails");
			this.grpMonitorDetails.Name = "grpMonitorDetails";
			this.grpMonitorDetails.TabStop = false;
			this.grpMonitorDetails.Enter += new System.EventHandler(grpMonitorDetails_Enter);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";

			//
			// Resulotion
			//
			this.Resulotion.AllowDrop = true;
			this.Resulotion.FormattingEnabled = true;
			resources.ApplyResources(this.Resulotion, "Resulotion");
			this.Resulotion.Name = "Resulotion";
			this.Resulotion.Sorted = true;
			this.Resulotion.SelectedIndexChanged += new System.EventHandler(this.Resulotion_SelectedIndexChanged);

			// 
			// chkEnable
			// 
			resources.ApplyResources(this.chkEnable, "chkEnable");
			this.chkEnable.Name = "chkEnable";
			this.chkEnable.CheckedChanged += new System.EventHandler(this.chkLocalAccess_CheckedChanged);
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.Click += new System.EventHandler(btnOk_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// Me
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			System.Drawing.Color backColor = System.Drawing.SystemColors.Control;
			this.BackColor = backColor;
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.grpMonitorDetails);
			this.Controls.Add(this.grpReceiver);
			this.Controls.Add(this.settingsControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "LayoutLocalMonitors";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(LayoutLocalMonitors_Load);
			grpReceiver.ResumeLayout(false);
			grpAspectRatio.ResumeLayout(false);
			grpAspectRatio.PerformLayout();
			grpMonitorDetails.ResumeLayout(false);
			grpMonitorDetails.PerformLayout();
			this.ResumeLayout(false);
		}

		private void chkEnable_CheckedChanged(object sender, System.EventArgs e)
		{

		}

		private void grpMonitorDetails_Enter(object sender, System.EventArgs e)
		{

		}

		private void Resulotion_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void chkLocalAccess_CheckedChanged(object sender, System.EventArgs e)
		{

		}
		private void radioButton4On3_CheckedChanged(object sender, System.EventArgs e)
		{

		}
		private void MaintainRatio_CheckedChanged(object sender, System.EventArgs e)
		{
			if (MaintainRatio.Checked) {
				radioButton4On3.Enabled = false;
				radioButton16On9.Enabled = false;
				radioButton16On10.Enabled = false;
			} else {
				radioButton4On3.Enabled = true;
				radioButton16On9.Enabled = true;
				radioButton16On10.Enabled = true;

			}
		}
		private void DisposeManaged()
		{
		}
		private void DisposeUnmanaged()
		{
			if ((components != null)) {
				System.IDisposable tempVar = components;
				if ((object)tempVar != null) {
					tempVar.Dispose();
				}
			}
		}
		private void MonitorWasDropped(VirtualMatrixMonitor monitor, System.Drawing.Point location)
		{
		}
	}
}
