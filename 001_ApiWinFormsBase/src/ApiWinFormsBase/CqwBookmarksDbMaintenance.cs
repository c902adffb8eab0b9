/*
 * Runs the bookmark database maintenance dialog. Once the base dialog reports activation, it
 * checks that the database can be reached, and then either warns and closes or starts a wait box.
 * Replies to backup, restore, configuration and accessibility requests arrive through the OnReply
 * overrides, which queue matching OnPost handlers onto the form's thread with BeginInvoke. Those
 * handlers stop the wait box and report failures, or deactivate the dialog and fall back to Close
 * when deactivation fails. ForceCloseDialog tears down whichever child window is set, the
 * clear-database dialog or the folder browser, before closing the dialog itself.
 */
using System;
using System.Windows.Forms;
using System.Xml.XPath;
using WinFormEx;

namespace ApiWinFormsBase
{
    /// <summary>
    /// The dialog to handle the Bookmarks database maintenance(clear, backup and restore).
    /// </summary>
    public partial class CqwBookmarksDbMaintenance : CqwBookmarkSettingsDialog
    {
        private System.ComponentModel.Container components = null;
        private VelverioShadeButton m_btnClose;
        private VelverioShadeButton m_btnClear;
        private VelverioShadeButton m_btnBackup;
        private VelverioShadeButton m_btnRestore;
        private System.Windows.Forms.GroupBox m_grpButtons;
        private string m_strDlgDescription;
        /// <summary>
        /// Child clear-database dialog; when it is not null, ForceCloseDialog hands the forced
        /// close to it.
        /// </summary>
        private CqwClearBookmarkDatabase m_pClearBookmarksDb;
        /// <summary>
        /// Folder picker wrapper; ForceCloseDialog closes it when it is not null and no clear
        /// dialog is set.
        /// </summary>
        private FolderBrowserDialogWrapper m_pFolderDialog;

        /// <summary>
        /// A Form that owns a FolderBrowserDialog and forwards three of its properties, so
        /// ForceCloseDialog can call Close on it like any other form.
        /// </summary>
        private class FolderBrowserDialogWrapper : Form
        {
            private FolderBrowserDialog m_Dialog;
            public FolderBrowserDialogWrapper()
            {
                m_Dialog = new FolderBrowserDialog();
            }

            public DialogResult ShowDialog(IWin32Window owner )
            {
                // Creates the wrapper's own handle before first use. The window actually shown is
                // the inner folder dialog, parented to owner, not this form.
                if (IsHandleCreated == false)
                {
                    CreateControl();
                }
                return m_Dialog.ShowDialog (owner);
            }

            public bool ShowNewFolderButton
            {
                get { return m_Dialog.ShowNewFolderButton; }
                set { m_Dialog.ShowNewFolderButton = value; }
            }

            public string Description
            {
                get { return m_Dialog.Description; }
                set { m_Dialog.Description = value; }
            }

            public string SelectedPath
            {
                get { return m_Dialog.SelectedPath; }
                set { m_Dialog.SelectedPath = value; }
            }
        }//end private class FolderBrowserDialogWrapper

        protected override unsafe void OnActivateBookmarkSettingsDialog(e_CQ_RESULT eResult)
        {
            // Failed activation: a normal deactivation is tried first, and Close is called
            // directly only if that also fails.
            if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
            {
                if (DeactivateEx() != e_CQ_RESULT.eCQ_SUCCEED )
                {
                    Close ();
                }
            }
            else //activation is OK
            {
                // A nonzero return from isDbAccessible is treated as the database not being
                // reachable.
                if( m_pCqxBookmarkDatabase->isDbAccessible() != 0 )
                {
                    VelverioMsgBox.Show ( CqwStringTable.LoadString( "IDS_DB_NOT_ACCESSIBLE" ),
                                     CqwStringTable.LoadString( "IDS_BOOKMARKS_DB_MAINTENANCE" ) ,
                                    MessageBoxButtons.OK ,
                                    MessageBoxIcon.Warning,
                                     this);
                    // Returns at once so no wait box is started for a dialog that is closing.
                    CloseDialog ();
                    return;
                }
                // StopWaitBox is called by the backup and restore reply handlers further down.
                StartWaitBox (VelverioWaitBox.Kind.WB_SETDATA);
            }//end starting activation checking
        }

        protected override void OnDeactivateBookmarkSettingsDialog(e_CQ_RESULT eResult)
        {
            Close();
        }
        public override void OnReplyBackupBookmarksDB(e_CQ_RESULT eResult)
        {
            // Each reply is queued with BeginInvoke, which returns at once and runs the handler on
            // the thread that owns the form's handle.
            this.BeginInvoke(new ResultDelegate(this.OnPostBackupBookmarksDb), eResult);

        }
        public override void OnReplyRestoreBookmarksDB(e_CQ_RESULT eResult)
        {
            this.BeginInvoke(new ResultDelegate(this.OnPostRestoreBookmarksDb), eResult);
        }

        public override void OnReplySetBookmarkDatabaseConfiguration(e_CQ_RESULT eResult)
        {
            this.BeginInvoke(new ResultDelegate(this.OnPostSetDbConfig), eResult);
        }
        public override unsafe void OnReplyIsBookmarkDbAccessible(e_CQ_RESULT eResult, s_QS_MoreInfoIsBookmarkDBAccessible* pMoreInfo)
        {
            int iMoreInfo = 0;
            if (pMoreInfo != null) 
            {
                // Only the first int of the more-info struct is read, and 0 is used when none is
                // given. The value itself, not the pointer, travels in the IntPtr, so the queued
                // handler never dereferences pMoreInfo.
                iMoreInfo = (int)(*((int*)pMoreInfo));
            }
            this.BeginInvoke(new ResultDelegateWithPtr (this.OnPostIsBookmarkDbAccessible), eResult, new IntPtr(iMoreInfo));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Components are disposed inside try so that base.Dispose(true) in finally still
                // runs if that disposal throws.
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
        private void InitializeComponent()
        {

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CqwBookmarksDbMaintenance));

            this.m_btnClose = new WinFormEx.VelverioShadeButton();
            this.m_grpButtons = new System.Windows.Forms.GroupBox();
            this.m_btnRestore = new WinFormEx.VelverioShadeButton();
            this.m_btnBackup = new WinFormEx.VelverioShadeButton();
            this.m_btnClear = new WinFormEx.VelverioShadeButton();
            this.m_grpButtons.SuspendLayout();
            this.SuspendLayout();  
 
            // m_btnClose         
            resources.ApplyResources(this.m_btnClose, "m_btnClose");
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.UseVisualStyleBackColor = true;
            this.m_btnClose.Click += new System.EventHandler(this.OnButtonClose);             
 
            // m_grpButtons
            this.m_grpButtons.Controls.Add(this.m_btnRestore);
            this.m_grpButtons.Controls.Add(this.m_btnBackup);
            this.m_grpButtons.Controls.Add(this.m_btnClear);
            resources.ApplyResources(this.m_grpButtons, "m_grpButtons");
            this.m_grpButtons.Name = "m_grpButtons";            
            this.m_grpButtons.TabStop = false;
 
            
            // m_btnRestore
            resources.ApplyResources( this.m_btnRestore, "m_btnRestore");
            this.m_btnRestore.Name = "m_btnRestore";
            this.m_btnRestore.UseVisualStyleBackColor = true;
            this.m_btnRestore.Click += new System.EventHandler(this.OnButtonRestoreDb);
            
            // m_btnBackup
            resources.ApplyResources( this.m_btnBackup, "m_btnBackup");
            this.m_btnBackup.Name = "m_btnBackup";
            this.m_btnBackup.UseVisualStyleBackColor = true;
            this.m_btnBackup.Click += new System.EventHandler(this.OnButtonBackupDb);
            
            // m_btnClear
            resources.ApplyResources( this.m_btnClear, "m_btnClear");
            this.m_btnClear.Name = "m_btnClear";
            this.m_btnClear.UseVisualStyleBackColor = true;
            this.m_btnClear.Click += new System.EventHandler(this.OnButtonClearDb);
            
            // CqwBookmarkDbMaintenance
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add( this.m_grpButtons );
            this.Controls.Add( this.m_btnClose );            
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "CqwBookmarksDbMaintenance";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;

            this.m_grpButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
 
        #region Protected Declarations

        protected void OnPostSetDbConfig(e_CQ_RESULT eResult)
        {
            // The configuration result is not inspected; the dialog deactivates, and closes
            // directly only if deactivation fails.
            if (DeactivateEx() != e_CQ_RESULT.eCQ_SUCCEED )
            {
                Close ();
            }
        }

        private void OnPostBackupBookmarksDb(e_CQ_RESULT eResult)
        {
            // The wait box is stopped whatever the result; only a failure adds an error box owned
            // by this dialog.
            StopWaitBox();
            if( eResult != e_CQ_RESULT.eCQ_SUCCEED )
            {
                VelverioMsgBox.Show ( CqwStringTable.LoadString( "IDS_FAILED_BACKUP_BOOKMARKS_DB" ) ,
                            CqwStringTable.LoadString( "IDS_BOOKMARKS_DB_MAINTENANCE" ) ,
                            MessageBoxButtons.OK ,
                            MessageBoxIcon.Error,
                            this);
            }
        }

        private void OnPostRestoreBookmarksDb(e_CQ_RESULT eResult)
        {
            // Same pattern as backup: stop waiting first, then report only a failure.
            StopWaitBox();
    
            if( eResult != e_CQ_RESULT.eCQ_SUCCEED )
            {
            
                VelverioMsgBox.Show ( CqwStringTable.LoadString( "IDS_FAILED_RESTORE_BOOKMARKS_DB" ) ,
                            CqwStringTable.LoadString( "IDS_BOOKMARKS_DB_MAINTENANCE" ) ,
                            MessageBoxButtons.OK ,
                            MessageBoxIcon.Error,
                            this);
            }
        }

        public override void ForceCloseDialog()
        {
            // Force-closing mode is set and message boxes owned by this dialog are destroyed
            // first. Exactly one branch then runs: a set clear dialog gets its own forced close,
            // otherwise the folder picker is closed, otherwise this dialog closes.
            SetForceClosingMode (true);
            VelverioMsgBox.DestroyMsgBox(this);
            if( m_pClearBookmarksDb != null )
            {
                m_pClearBookmarksDb.ForceCloseDialog();
            }
            else if( m_pFolderDialog != null )
            {
                m_pFolderDialog.Close();
            }
            else
            {
                CloseDialog ();
            }

        }
        #endregion
    }

}
