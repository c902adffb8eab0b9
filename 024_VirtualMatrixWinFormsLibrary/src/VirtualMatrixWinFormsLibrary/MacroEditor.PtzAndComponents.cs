namespace VirtualMatrixWinFormsLibrary
{
    using System;
    using System.ComponentModel;
    using LorraVel;
    using LorraVel.ManagedUtil;
    using WinFormEx;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    public partial class MacroEditor : global::ApiWinFormsBase.CqwSettings, global::CqxPtz.IPtzInformation
    {
        
        public virtual unsafe void OnReplyGetPtzInformation(e_CQ_RESULT Result, s_QS_MoreInfoGetPtzInformation* pMoreInfoGetPtzInformation)
        {
            object[] objArray;
            uint NumOfPresets = 0;
            uint NumOfAux = 0;
            if ((Result == e_CQ_RESULT.eCQ_SUCCEED))
            {
                if ((pMoreInfoGetPtzInformation != null))
                {
                    // The preset count is read at offset 0 and the auxiliary count at byte 4; both
                    // stay 0 on failure or a null reply.
                    NumOfPresets = (uint)(*((int*)pMoreInfoGetPtzInformation));
                    NumOfAux = (uint)(*((int*)((IntPtr)pMoreInfoGetPtzInformation + 4)));
                }
            }
            // The reply may come on the SDK's thread; the result travels as an int to match
            // GetPtzInformationCallback.
            if (this.InvokeRequired)
            {
                objArray = new object[3];
                objArray[0] = ((int)(Result));
                objArray[1] = NumOfPresets;
                objArray[2] = NumOfAux;
                this.BeginInvoke(this.m_getPtzInformationCallback, objArray);
            }
            else
            {
                this.OnReplyGetPtzInformationCallback(((int)(Result)), NumOfPresets, NumOfAux);
            }
        }
        
        /// <summary>
        /// sets the site version of the macro command
        /// </summary>
        /// <param name="nSiteVersion"></param>
        public void SetSiteVersion(uint nSiteVersion)
        {
            this.m_macroCommand.SetSiteVersion(nSiteVersion);
        }
        
        public override unsafe void ForceCloseDialog()
        {
            // Read into a local because AskNewName sets the field to null once the name dialog
            // returns.
            InputMacroName macroName = this.m_hInputMacroName;
            if ((macroName != null))
            {
                // Closing the name dialog ends its ShowDialog, so AskNewName returns before the
                // base class closes the editor.
                macroName.Close();
            }
            base.ForceCloseDialog();
            
        }
        
        /// <summary>
        /// is checking the validity of the dialog post operations
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override bool IsValidData()
        {
            // A non-null result is the message shown, and false reports the data as not valid.
            string szErr = m_macroCommand.CheckForIncorrectness();
            if (szErr != null)
            {
                VelverioMsgBox.Show(szErr, StringTable.LoadString("IDS_MACRO_EDITOR"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, this);
                return false;
            }
            return true;
        }
        
        private void OnReplyGetPtzInformationCallback(int iRes, uint nPresets, uint nAuxiliaries)
        {
            this.m_macroCommand.OnReplyGetPtzInformation(((LorraVel.ManagedUtil.MQS_RESULT)(iRes)), nPresets, nAuxiliaries);
        }
        
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::VirtualMatrixWinFormsLibrary.MacroEditor));
            this.m_macroListView = new WinFormEx.VelverioReportCtrl(this.m_hAttributes);
            this.m_grpButtons = new System.Windows.Forms.GroupBox();
            this.m_btnDeleteMacro = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_btnEditMacro = new WinFormEx.VelverioCheckBox(this.m_hAttributes);
            this.m_btnAddMacro = new WinFormEx.VelverioCheckBox(this.m_hAttributes);
            this.m_btnCopyMacro = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_btnClose = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_macroCommand = new VirtualMatrixWinFormsLibrary.MacroCommand(this.m_hAttributes);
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
            this.m_macroListView.DoubleClick += new System.EventHandler(this.OnListDoubleClick);
            this.m_macroListView.SelectedIndexChanged += new System.EventHandler(this.OnListSelectionChanged);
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
            System.Drawing.Color color = System.Drawing.SystemColors.ControlText;
            this.m_macroCommand.ForeColor = color;
            this.m_macroCommand.Name = "m_macroCommand";
            // 
            // m_btnCopyMacro
            // 
            resources.ApplyResources(this.m_btnCopyMacro, "m_btnCopyMacro");
            this.m_btnCopyMacro.Name = "m_btnCopyMacro";
            this.m_btnCopyMacro.UseVisualStyleBackColor = true;
            this.m_btnCopyMacro.Click += new System.EventHandler(this.OnCopyMacro);
            // 
            // $this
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
            if ((this.m_macroListView.SelectedItems.Count != 0))
            {
                this.m_btnEditMacro.Enabled = true;
                this.m_btnDeleteMacro.Enabled = true;
                this.m_btnCopyMacro.Enabled = true;
            }
            else
            {
                this.m_btnEditMacro.Enabled = false;
                this.m_btnDeleteMacro.Enabled = false;
                this.m_btnCopyMacro.Enabled = false;
            }
        }
    }
}
