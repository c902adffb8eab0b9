namespace VirtualMatrixWinFormsLibrary
{
    partial class ManualRecord
    {

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualRecord));
            this.m_comboSiteName = new System.Windows.Forms.ComboBox();
            this.m_btnOK = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_btnCancel = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_comboSiteName
            // 
            this.m_comboSiteName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboSiteName.FormattingEnabled = true;
            resources.ApplyResources(this.m_comboSiteName, "m_comboSiteName");
            this.m_comboSiteName.Name = "m_comboSiteName";
            this.m_comboSiteName.SelectedIndexChanged += new System.EventHandler(this.OnSelectedChangeSite);
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.OnBtnOk);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel"); 
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ManualRecord
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_comboSiteName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ManualRecord";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.EventHandler_OnLoad);
            this.ResumeLayout(false);
        }

        #endregion


    }
}
