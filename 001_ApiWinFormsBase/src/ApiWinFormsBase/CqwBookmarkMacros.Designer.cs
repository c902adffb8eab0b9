namespace ApiWinFormsBase
{
    partial class CqwBookmarkMacros
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        public override void ForceCloseDialog()
        {
            SetForceClosingMode(true);
            if (m_pWizardManager != null)
            {
                m_pWizardManager.ForceCloseDialog();
            }
            else
            {
                base.ForceCloseDialog();
            }
        }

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
                    ReleaseNativeResources();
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CqwBookmarkMacros));
            this.m_grpDialog = new System.Windows.Forms.GroupBox();
            this.m_listBoxInfo = new System.Windows.Forms.ListBox();
            this.m_chkShowDetails = new WinFormEx.VelverioCheckBox();
            this.m_btnDuplicate = new WinFormEx.VelverioShadeButton();
            this.m_chkEdit = new WinFormEx.VelverioCheckBox();
            this.m_chkAdd = new WinFormEx.VelverioCheckBox();
            this.m_btnDeleteAll = new WinFormEx.VelverioShadeButton();
            this.m_btnDelete = new WinFormEx.VelverioShadeButton();
            this.m_listDefinitions = new WinFormEx.VelverioListView();
            this.m_ColTriggerName = new System.Windows.Forms.ColumnHeader();
            this.m_colCondition = new System.Windows.Forms.ColumnHeader();
            this.m_ColMacroName = new System.Windows.Forms.ColumnHeader();
            this.m_ColIsAlarm = new System.Windows.Forms.ColumnHeader();
            this.m_ColActivityTime = new System.Windows.Forms.ColumnHeader();
            this.m_btnOk = new WinFormEx.VelverioShadeButton();
            this.m_grpDialog.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpDialog
            // 
            this.m_grpDialog.Controls.Add(this.m_listBoxInfo);
            this.m_grpDialog.Controls.Add(this.m_chkShowDetails);
            this.m_grpDialog.Controls.Add(this.m_btnDuplicate);
            this.m_grpDialog.Controls.Add(this.m_chkEdit);
            this.m_grpDialog.Controls.Add(this.m_chkAdd);
            this.m_grpDialog.Controls.Add(this.m_btnDeleteAll);
            this.m_grpDialog.Controls.Add(this.m_btnDelete);
            this.m_grpDialog.Controls.Add(this.m_listDefinitions);
            resources.ApplyResources(this.m_grpDialog, "m_grpDialog");
            this.m_grpDialog.Name = "m_grpDialog";
            this.m_grpDialog.TabStop = false;
            // 
            // m_listBoxInfo
            // 
            this.m_listBoxInfo.FormattingEnabled = true;
            resources.ApplyResources(this.m_listBoxInfo, "m_listBoxInfo");
            this.m_listBoxInfo.Name = "m_listBoxInfo";
            // 
            // m_chkShowDetails
            // 
            resources.ApplyResources(this.m_chkShowDetails, "m_chkShowDetails");
            this.m_chkShowDetails.Name = "m_chkShowDetails";
            this.m_chkShowDetails.UseVisualStyleBackColor = true;
            this.m_chkShowDetails.Click += new System.EventHandler(this.OnButtonShowDetails);
            // 
            // m_btnDuplicate
            // 
            resources.ApplyResources(this.m_btnDuplicate, "m_btnDuplicate");
            this.m_btnDuplicate.Name = "m_btnDuplicate";
            this.m_btnDuplicate.UseVisualStyleBackColor = true;
            this.m_btnDuplicate.Click += new System.EventHandler(this.OnButtonDuplicate);
            // 
            // m_chkEdit
            // 
            resources.ApplyResources(this.m_chkEdit, "m_chkEdit");
            this.m_chkEdit.Name = "m_chkEdit";
            this.m_chkEdit.UseVisualStyleBackColor = true;
            this.m_chkEdit.Click += new System.EventHandler(this.OnCheckEdit);
            // 
            // m_chkAdd
            // 
            resources.ApplyResources(this.m_chkAdd, "m_chkAdd");
            this.m_chkAdd.Name = "m_chkAdd";
            this.m_chkAdd.UseVisualStyleBackColor = true;
            this.m_chkAdd.Click += new System.EventHandler(this.OnCheckAdd);
            // 
            // m_btnDeleteAll
            // 
            resources.ApplyResources(this.m_btnDeleteAll, "m_btnDeleteAll");
            this.m_btnDeleteAll.Name = "m_btnDeleteAll";
            this.m_btnDeleteAll.UseVisualStyleBackColor = true;
            this.m_btnDeleteAll.Click += new System.EventHandler(this.OnButtonDeleteAll);
            // 
            // m_btnDelete
            // 
            resources.ApplyResources(this.m_btnDelete, "m_btnDelete");
            this.m_btnDelete.Name = "m_btnDelete";
            this.m_btnDelete.UseVisualStyleBackColor = true;
            this.m_btnDelete.Click += new System.EventHandler(this.OnButtonDelete);
            // 
            // m_listDefinitions
            // 
            this.m_listDefinitions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ColTriggerName,
            this.m_colCondition,
            this.m_ColMacroName,
            this.m_ColIsAlarm,
            this.m_ColActivityTime});
            this.m_listDefinitions.FullRowSelect = true;
            this.m_listDefinitions.GridLines = true;
            this.m_listDefinitions.HideSelection = false;
            resources.ApplyResources(this.m_listDefinitions, "m_listDefinitions");
            this.m_listDefinitions.MaxLabelEditLength = 256;
            this.m_listDefinitions.MultiSelect = false;
            this.m_listDefinitions.Name = "m_listDefinitions";
            this.m_listDefinitions.OwnerDraw = true;
            this.m_listDefinitions.UseCompatibleStateImageBehavior = false;
            this.m_listDefinitions.View = System.Windows.Forms.View.Details;
            this.m_listDefinitions.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnListMouseDoubleClick);
            this.m_listDefinitions.SelectedIndexChanged += new System.EventHandler(this.OnListSelectionChanged);
            // 
            // m_ColTriggerName
            // 
            resources.ApplyResources(this.m_ColTriggerName, "m_ColTriggerName");
            // 
            // m_colCondition
            // 
            resources.ApplyResources(this.m_colCondition, "m_colCondition");
            // 
            // m_ColMacroName
            // 
            resources.ApplyResources(this.m_ColMacroName, "m_ColMacroName");
            // 
            // m_ColIsAlarm
            // 
            resources.ApplyResources(this.m_ColIsAlarm, "m_ColIsAlarm");
            // 
            // m_ColActivityTime
            // 
            resources.ApplyResources(this.m_ColActivityTime, "m_ColActivityTime");
            // 
            // m_btnOk
            // 
            resources.ApplyResources(this.m_btnOk, "m_btnOk");
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.OnButtonOk);
            // 
            // CqwBookmarkMacros
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_grpDialog);
            this.Controls.Add(this.m_btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "CqwBookmarkMacros";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.m_grpDialog.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox m_grpDialog;
        private WinFormEx.VelverioListView m_listDefinitions;
        private WinFormEx.VelverioShadeButton m_btnDelete;
        private WinFormEx.VelverioShadeButton m_btnDeleteAll;
        private WinFormEx.VelverioCheckBox m_chkAdd;
        private WinFormEx.VelverioCheckBox m_chkEdit;
        private WinFormEx.VelverioShadeButton m_btnOk;
        private WinFormEx.VelverioShadeButton m_btnDuplicate;
        private WinFormEx.VelverioCheckBox m_chkShowDetails;
        private System.Windows.Forms.ColumnHeader m_colCondition;
        private System.Windows.Forms.ColumnHeader m_ColMacroName;
        private System.Windows.Forms.ColumnHeader m_ColIsAlarm;
        private System.Windows.Forms.ColumnHeader m_ColActivityTime;
        private System.Windows.Forms.ColumnHeader m_ColTriggerName;
        private System.Windows.Forms.ListBox m_listBoxInfo;

    }
}
