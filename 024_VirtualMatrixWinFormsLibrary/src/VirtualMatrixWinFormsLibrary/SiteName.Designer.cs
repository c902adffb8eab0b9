using System;
using System.Windows.Forms;

using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
    partial class SiteName
    {

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteName));
            this.m_grbNewSiteName = new System.Windows.Forms.GroupBox();
            this.m_txtboxSiteName = new System.Windows.Forms.TextBox();
            this.m_btnOK = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_btnCancel = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_grbNewSiteName.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grbNewSiteName
            // 
            this.m_grbNewSiteName.Controls.Add(this.m_txtboxSiteName);
            resources.ApplyResources(this.m_grbNewSiteName, "m_grbNewSiteName");
            this.m_grbNewSiteName.Name = "m_grbNewSiteName";
            this.m_grbNewSiteName.TabStop = false;
            // 
            // m_txtboxSiteName
            // 
            resources.ApplyResources(this.m_txtboxSiteName, "m_txtboxSiteName");
            this.m_txtboxSiteName.Name = "m_txtboxSiteName";
            this.m_txtboxSiteName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EventHandler_OnKeyPress);
            // 
            // m_btnOK
            // 
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // SiteName
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_grbNewSiteName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SiteName";
            this.ShowInTaskbar = false;
            this.m_grbNewSiteName.ResumeLayout(false);
            this.m_grbNewSiteName.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion



        #region EventHandler
        // ----------------------------------------------------------
        void m_btnOK_Click(object sender, EventArgs e)
        // ----------------------------------------------------------
        {
            VelverioMsgBox.Show(StringTable.LoadString("IDS_SAVE_SITE_NAME"),
                            StringTable.LoadString("IDS_SITE_NAME"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation, this);

            Close();
        } // END - void m_btnOK_Click(object sender, EventArgs e)

        // ----------------------------------------------------------
        void m_btnCancel_Click(object sender, EventArgs e)
        // ----------------------------------------------------------
        {
            Close();
        } // END - void m_btnCancel_Click(object sender, EventArgs e)

        #endregion
    } // END - public partial class SiteName : ApiWinFormsBase.CqwSettings
} // END - namespace VirtualMatrixWinFormsLibrary
