using System.ComponentModel;

using VirtualMatrixWinFormsLibrary.Properties;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
    partial class VmcConfiguration
    {
        #region Classes
        private partial class MonitorTargetComboBoxItem
        {
            public MonitorTargetComboBoxItem(MonitorTarget target)
            {
                eMonitorTarget = target;
            }
        }
        #endregion

        #region Methods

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
                    if (components != null)
                        {
                        components.Dispose();
                        }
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
		#region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VmcConfiguration));

            components = new System.ComponentModel.Container();

            this.m_grpApplicationTarget = new System.Windows.Forms.GroupBox();
            this.m_radioPcrx = new System.Windows.Forms.RadioButton();
            this.m_radioVmcPcrx = new System.Windows.Forms.RadioButton();
            this.m_radioVMC = new System.Windows.Forms.RadioButton();
            this.m_grpGeneral = new System.Windows.Forms.GroupBox();
            this.m_chkShowLogo = new System.Windows.Forms.CheckBox();
            this.m_grpMonitors = new System.Windows.Forms.GroupBox();
            this.m_MonitorsList = new WinFormEx.VelverioListViewEx();
            this.m_colMonitorID = new System.Windows.Forms.ColumnHeader();
            this.m_colMonitorTarget = new System.Windows.Forms.ColumnHeader();
            this.m_colResolution = new System.Windows.Forms.ColumnHeader();
            this.m_colFontSize = new System.Windows.Forms.ColumnHeader();
            this.m_colAspectRatio = new System.Windows.Forms.ColumnHeader();
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_btnOK = new WinFormEx.VelverioShadeButton();
            this.m_btnCancel = new WinFormEx.VelverioShadeButton();
            this.m_btnIdentify = new WinFormEx.VelverioShadeButton();
            this.m_grpApplicationTarget.SuspendLayout();
            this.m_grpGeneral.SuspendLayout();
            this.m_grpMonitors.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpApplicationTarget
            // 
            this.m_grpApplicationTarget.Controls.Add(this.m_radioPcrx);
            this.m_grpApplicationTarget.Controls.Add(this.m_radioVmcPcrx);
            this.m_grpApplicationTarget.Controls.Add(this.m_radioVMC);
            resources.ApplyResources(this.m_grpApplicationTarget, "m_grpApplicationTarget");
            this.m_grpApplicationTarget.Name = "m_grpApplicationTarget";
            this.m_grpApplicationTarget.TabStop = false;
            // 
            // m_radioPcrx
            // 
            resources.ApplyResources(this.m_radioPcrx, "m_radioPcrx");
            this.m_radioPcrx.Name = "m_radioPcrx";
            this.m_radioPcrx.TabStop = true;
            this.m_radioPcrx.UseVisualStyleBackColor = true;
            this.m_radioPcrx.Click += new System.EventHandler(this.OnRadioPcrx);
            // 
            // m_radioVmcPcrx
            // 
            resources.ApplyResources(this.m_radioVmcPcrx, "m_radioVmcPcrx");
            this.m_radioVmcPcrx.Name = "m_radioVmcPcrx";
            this.m_radioVmcPcrx.TabStop = true;
            this.m_radioVmcPcrx.UseVisualStyleBackColor = true;
            this.m_radioVmcPcrx.Click += new System.EventHandler(this.OnRadioVmcPcrx);
            // 
            // m_radioVMC
            // 
            resources.ApplyResources(this.m_radioVMC, "m_radioVMC");
            this.m_radioVMC.Name = "m_radioVMC";
            this.m_radioVMC.TabStop = true;
            this.m_radioVMC.UseVisualStyleBackColor = true;
            this.m_radioVMC.Click += new System.EventHandler(this.OnRadioVmc);
            // 
            // m_grpGeneral
            // 
            this.m_grpGeneral.Controls.Add(this.m_btnIdentify);
            this.m_grpGeneral.Controls.Add(this.m_chkShowLogo);
            this.m_grpGeneral.Controls.Add(this.m_grpMonitors);
            this.m_grpGeneral.Controls.Add(this.m_grpApplicationTarget);
            resources.ApplyResources(this.m_grpGeneral, "m_grpGeneral");
            this.m_grpGeneral.Name = "m_grpGeneral";
            this.m_grpGeneral.TabStop = false;
            // 
            // m_chkShowLogo
            // 
            resources.ApplyResources(this.m_chkShowLogo, "m_chkShowLogo");
            this.m_chkShowLogo.Name = "m_chkShowLogo";
            this.m_chkShowLogo.UseVisualStyleBackColor = true;
            this.m_chkShowLogo.Click += new System.EventHandler(this.OnCheckShowLogo);
            // 
            // m_grpMonitors
            // 
            this.m_grpMonitors.Controls.Add(this.m_MonitorsList);
            resources.ApplyResources(this.m_grpMonitors, "m_grpMonitors");
            this.m_grpMonitors.Name = "m_grpMonitors";
            this.m_grpMonitors.TabStop = false;
            // 
            // m_MonitorsList
            // 
            this.m_MonitorsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_colMonitorID,
            this.m_colMonitorTarget,
            this.m_colResolution,
            this.m_colFontSize,
            this.m_colAspectRatio});
            resources.ApplyResources(this.m_MonitorsList, "m_MonitorsList");
            this.m_MonitorsList.FullRowSelect = true;
            this.m_MonitorsList.GridLines = true;
            this.m_MonitorsList.HideSelection = false;
            this.m_MonitorsList.MaxLabelEditLength = 256;
            this.m_MonitorsList.Name = "m_MonitorsList";
            this.m_MonitorsList.OwnerDraw = true;
            this.m_MonitorsList.SmallImageList = this.m_ImageList;
            this.m_MonitorsList.UseCompatibleStateImageBehavior = false;
            this.m_MonitorsList.View = System.Windows.Forms.View.Details;
            // 
            // m_colMonitorID
            // 
            resources.ApplyResources(this.m_colMonitorID, "m_colMonitorID");
            // 
            // m_colMonitorTarget
            // 
            resources.ApplyResources(this.m_colMonitorTarget, "m_colMonitorTarget");
            // 
            // m_colResolution
            // 
            resources.ApplyResources(this.m_colResolution, "m_colResolution");
            // 
            // m_colFontSize
            // 
            resources.ApplyResources(this.m_colFontSize, "m_colFontSize");
            // 
            // m_colAspectRatio
            // 
            resources.ApplyResources(this.m_colAspectRatio, "m_colAspectRatio");
            // 
            // m_ImageList
            // 
            this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ImageList.Images.SetKeyName(0, "Monitor");
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.OnButtonOk);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
            // 
            // m_btnIdentify
            // 
            resources.ApplyResources(this.m_btnIdentify, "m_btnIdentify");
            this.m_btnIdentify.Name = "m_btnIdentify";
            this.m_btnIdentify.UseVisualStyleBackColor = true;
            this.m_btnIdentify.Click += new System.EventHandler(this.OnButtonIdentify);
            // 
            // VmcConfiguration
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_grpGeneral);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "VmcConfiguration";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.VmcConfiguration_Load);
            this.m_grpApplicationTarget.ResumeLayout(false);
            this.m_grpApplicationTarget.PerformLayout();
            this.m_grpGeneral.ResumeLayout(false);
            this.m_grpGeneral.PerformLayout();
            this.m_grpMonitors.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion

        #endregion
    }
}
