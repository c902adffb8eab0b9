namespace VirtualMatrixWinFormsLibrary
{
    using System;
    using System.ComponentModel;
    using LorraVel;
    using WinFormEx;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    ///Form in makes changes to the Local Settings layout.
    ///allows user to add/remove monitors and Receiver tag.
    ///class is implemented in two shots using the UserControl 'LayoutSettingsControl'
    ///is inherited from CqwSettings form in order to implement Modal dialog capabilities.
    /// </summary>
    public partial class LayoutLocalMonitors : global::ApiWinFormsBase.CqwSettings
    {
        
        private void ReleaseManaged()
        {
        }
        
        /// <summary>
        /// Called only when disposing is false; it disposes the designer's component container.
        /// </summary>
        private void ReleaseUnmanaged()
        {
            System.ComponentModel.Container container = this.components;
            if ((container != null))
            {
                ((System.IDisposable)(container)).Dispose();
            }
        }
        
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // base.Dispose sits in finally, so the base always releases its resources even if
                // this release throws.
                try
                {
                    this.ReleaseManaged();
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
                    this.ReleaseUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        
        private void MonitorWasDropped(VirtualMatrixMonitor monitor, System.Drawing.Point location)
        {
        }
        
        /// <summary>
        /// settingsControl is built with m_hAttributes, so m_hAttributes must be set before this
        /// runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::VirtualMatrixWinFormsLibrary.LayoutLocalMonitors));
            this.settingsControl = new LayoutSettingsControl(this.m_hAttributes);
            this.grpReceiver = new System.Windows.Forms.GroupBox();
            this.grpAspectRatio = new System.Windows.Forms.GroupBox();
            this.radioButton16On10 = new System.Windows.Forms.RadioButton();
            this.radioButton16On9 = new System.Windows.Forms.RadioButton();
            this.radioButton4On3 = new System.Windows.Forms.RadioButton();
            this.MaintainRatio = new System.Windows.Forms.CheckBox();
            this.grpMonitorDetails = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.Resulotion = new System.Windows.Forms.ComboBox();
            this.chkEnable = new System.Windows.Forms.CheckBox();
            this.btnOk = new WinFormEx.VelverioShadeButton();
            this.btnCancel = new WinFormEx.VelverioShadeButton();
            this.grpReceiver.SuspendLayout();
            this.grpAspectRatio.SuspendLayout();
            this.grpMonitorDetails.SuspendLayout();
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
            this.settingsControl.MonitorsSize = VirtualMatrixMonitor.MonitorSize.Regular;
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
            // radioButton16On9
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
            this.radioButton4On3.CheckedChanged += new System.EventHandler(this.radioButton4On3_CheckedChanged);
            // 
            // MaintainRatio
            // 
            resources.ApplyResources(this.MaintainRatio, "MaintainRatio");
            this.MaintainRatio.Name = "MaintainRatio";
            this.MaintainRatio.UseVisualStyleBackColor = true;
            this.MaintainRatio.CheckedChanged += new System.EventHandler(this.MaintainRatio_CheckedChanged);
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
            this.grpMonitorDetails.Enter += new System.EventHandler(this.grpMonitorDetails_Enter);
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
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            System.Drawing.Color color = System.Drawing.SystemColors.Control;
            this.BackColor = color;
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
            this.Load += new System.EventHandler(this.LayoutLocalMonitors_Load);
            this.grpReceiver.ResumeLayout(false);
            this.grpAspectRatio.ResumeLayout(false);
            this.grpAspectRatio.PerformLayout();
            this.grpMonitorDetails.ResumeLayout(false);
            this.grpMonitorDetails.PerformLayout();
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
            // While the ratio is maintained, the three ratio buttons cannot be changed; which one
            // is checked stays as it was.
            if (this.MaintainRatio.Checked)
            {
                radioButton4On3.Enabled = false;
                radioButton16On9.Enabled = false;
                radioButton16On10.Enabled = false;
            }
            else
            {
                radioButton4On3.Enabled = true;
                radioButton16On9.Enabled = true;
                radioButton16On10.Enabled = true;
            }
        }
    }
}
