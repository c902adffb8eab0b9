namespace VirtualMatrixWinFormsLibrary
{
    using System;
    using System.ComponentModel;
    using LorraVel;
    using WinFormEx;
    using System.Windows.Forms;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    public partial class SelmeviaSettings : global::ApiWinFormsBase.CqwSettings
    {
        
        private void ReleaseManaged()
        {
        }
        
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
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
                base.Dispose(false);
            }
        }
        
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::VirtualMatrixWinFormsLibrary.SelmeviaSettings));
            this.m_SELMEVIAListView = new WinFormEx.VelverioReportCtrl(this.m_hAttributes);
            this.m_lblCurrentSelected = new System.Windows.Forms.Label();
            this.m_txtCurrentSelected = new System.Windows.Forms.Label();
            this.m_btnOK = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_btnCancel = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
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
            this.m_SELMEVIAListView.SelectedIndexChanged += new System.EventHandler(this.EventHandler_OnSelectedIndexChanged);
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
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.OnBtnOK);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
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
        
        /// <summary>
        /// on Item select, the index of the selected Item is stored and the data is marked as modified.
        /// </summary>
        private void EventHandler_OnSelectedIndexChanged(object sender, System.EventArgs e)
        {
            if ((this.m_SELMEVIAListView.SelectedIndices.Count > 0))
            {
                this.m_nSelectedSELMEVIAIndex = this.m_SELMEVIAListView.SelectedIndices[0];
                base.DataHasBeenModified(false);
            }
        }
        
        /// <summary>
        /// method handles the OK button click by calling 'ModifyCurrentRecord'.
        /// </summary>
        private void OnBtnOK(object sender, System.EventArgs e)
        {
            this.ModifyCurrentRecord(false);
        }
    }
}
