/*
 * Shows a bookmark settings form whose settings move as one XML string between the form and the
 * native settings interface. OnReplyGetBookmarkSettings parses the reply into m_xDocument, and
 * RequestSetRecord sends that document's InnerXml back through the interface. Before activation, a
 * reply is handed to OnGetRecord. After OnActivateEx succeeds and sets m_bIsActivated, a reply
 * instead posts a refresh that stops the wait box and re-evaluates the buttons. ForceCloseDialog
 * passes a forced close to the first open sub-dialog, or to the base form when none is open.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Runtime.InteropServices;

using LorraVel.ManagedUtil;
using WinFormEx;

namespace ApiWinFormsBase
{
    public partial class CqwBookmarksSettings : CqwSettings
    {
        /// <summary>
        /// Container checked by __Dispose; it is disposed only when it is non-null.
        /// </summary>
        private System.ComponentModel.Container components;

        // Bookmarks handling subgroup
        private VelverioShadeButton m_btnQueries;
        private VelverioShadeButton m_btnOk;
        private VelverioShadeButton m_btnBookmarkDB;
        private VelverioShadeButton m_btnDBMaintenance;
        private VelverioShadeButton m_btnDbSelection;
        private VelverioShadeButton m_btnAlarms;
        private VelverioShadeButton m_btnRelatedDevice;
        private VelverioShadeButton m_btnSnapshots;
        private VelverioShadeButton m_btnGuiAppearance;

        // Groupboxes
        private GroupBox m_grpBookmarksHandling;
        private GroupBox m_grpBookmarksConfiguration;

        // All dialogs
        private CqwAddBookmarkSetup             m_pAddBookmarkSetupDlg;
        /// <summary>
        /// One field per sub-dialog. ForceCloseDialog tests them in declaration order, so this
        /// order decides which open dialog receives a forced close.
        /// </summary>
        private CqwBookmarkQueriesSetup         m_pBookmarkQueriesSetupDlg;
        private CqwBookmarkListFieldsSelection  m_pBookmarkListFieldsSelection;
        private CqwBookmarkDatabaseConfiguration m_pBookmarkDbConfigDlg;

        private CqwBookmarksDbMaintenance       m_pDatabaseMaintenance;
        private CqwBookmarkDatabaseSelection    m_pBookmarkDbSelection;     // Select ONVD unit dialog
        private CqwBookmarksSnapshots           m_pBookmarksSnapshots;
        private CqwBookmarksRelatedDevices      m_pBookmarksRelatedDevices;
        private CqwBookmarkReactionSetup        m_pBookmarkReactionSetup;   // Setting of display behaviour on search
        private CqwBookmarkMacros               m_pBookmarkMacros;

        // Flags
        private bool m_bIsActivated;
        /// <summary>
        /// Flag kept alongside m_bIsActivated; none of the methods here read or set it.
        /// </summary>
        private bool m_bEnableDbConfig;

        /// <summary>
        /// Current settings as XML. Each get reply replaces it, and RequestSetRecord serializes it,
        /// so it must be loaded by a reply before a set request runs.
        /// </summary>
        private XmlDocument m_xDocument;

        
        /// <summary>
        /// Reads a character pointer from the start of the reply structure, parses it as XML, then
        /// routes the result by activation state.
        /// </summary>
        public override unsafe void OnReplyGetBookmarkSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkSettings* pMoreInfo)
        {
            string strBookmarkSettings = "";
            
            m_xDocument = new XmlDocument();

            // Both checks are needed: pMoreInfo may be null, and so may the string pointer stored
            // in its first field. Either case falls through to the empty document.
            if (pMoreInfo != null && *(sbyte**)pMoreInfo != null)
            {
                // The string(sbyte*) constructor reads up to the first zero byte and decodes the
                // bytes with the system's default ANSI code page.
                strBookmarkSettings = new string(*(sbyte**)pMoreInfo);
            }
            else
            {
                // An empty root element keeps LoadXml from failing and leaves a valid document for
                // a later save.
                strBookmarkSettings = "<BookmarkSettings>" +
                                      "</BookmarkSettings>";
            }


            m_xDocument.LoadXml(strBookmarkSettings);

            // m_bIsActivated becomes true only in OnActivateEx. Later replies are refreshes, so
            // they are posted with BeginInvoke to run on the form's thread instead of going
            // through the record path.
            if (m_bIsActivated == true)
            {
                BeginInvoke(new EmptyDelegate(OnPostRefreshBookmarkSettings));
            }
            else
            {
                OnGetRecord(eResult);
            }
        }


        /// <summary>
        /// A set reply goes straight to OnSetRecord whatever the activation state.
        /// </summary>
        public override void OnReplySetBookmarkSettings(e_CQ_RESULT result)
        {
            OnSetRecord(result);
        }


        /// <summary>
        /// Sets forced-closing mode first. The else-if chain then forwards the close to just one
        /// target: the first non-null sub-dialog in declaration order, or the base form when every
        /// field is null.
        /// </summary>
        public override void ForceCloseDialog()
        {
            // All sub-dialogs must be closed recursively
            
            SetForceClosingMode(true);

            if (m_pAddBookmarkSetupDlg != null)
            {
                m_pAddBookmarkSetupDlg.ForceCloseDialog();
            }
            else if (m_pBookmarkQueriesSetupDlg != null)
            {
                m_pBookmarkQueriesSetupDlg.ForceCloseDialog();
            }
            else if (m_pBookmarkListFieldsSelection != null)
            {
                m_pBookmarkListFieldsSelection.ForceCloseDialog();
            }
            else if (m_pBookmarkDbConfigDlg != null)
            {
                m_pBookmarkDbConfigDlg.ForceCloseDialog();
            }
            else if (m_pDatabaseMaintenance != null)
            {
                m_pDatabaseMaintenance.ForceCloseDialog();
            }
            else if (m_pBookmarkDbSelection != null)
            {
                m_pBookmarkDbSelection.ForceCloseDialog();
            }
            else if (m_pBookmarksSnapshots != null)
            {
                m_pBookmarksSnapshots.ForceCloseDialog();
            }
            else if (m_pBookmarksRelatedDevices != null)
            {
                m_pBookmarksRelatedDevices.ForceCloseDialog();
            }
            else if (m_pBookmarkReactionSetup != null)
            {
                m_pBookmarkReactionSetup.ForceCloseDialog();
            }
            else if (m_pBookmarkMacros != null)
            {
                m_pBookmarkMacros.ForceCloseDialog();
            }
            else
            {
                base.ForceCloseDialog();
            }
        }
        

        /// <summary>
        /// There is no list to fetch. The method reports 0 at once and returns success, so
        /// list-driven logic in the base continues without a native call.
        /// </summary>
        protected override e_CQ_RESULT RequestGetList()
        {
            OnGetList(0);
            return e_CQ_RESULT.CQ_SUCCESS;
        }


        /// <summary>
        /// Passes the read-only flag and the settings pointer to Module1.nnp and returns its result
        /// unchanged.
        /// </summary>
        protected override unsafe e_CQ_RESULT RequestGetRecord(bool bReadOnly)
        {
            return Module1.nnp(m_pCqxSettings, bReadOnly);
        }


        protected override unsafe e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
        {   
            string strSiteDescription = m_xDocument.InnerXml;

            // IMPORTANT: Use 'IntPtr.ToPointer()' and NOT 'ToInt32()'!
            // 'ToInt32()' returns a 32 Bit Integer on a 64 Bit OS, 
            // which causes an AccessViolationException when the 
            // structure is transferred to the data interface!
            IntPtr ipSetting = Marshal.StringToHGlobalAnsi(strSiteDescription);
            sbyte* pSetting = (sbyte*)ipSetting.ToPointer();

            // The ANSI copy must stay allocated until this call returns. It is freed only
            // afterwards, which is why the free comes after the call.
            e_CQ_RESULT eResult = Module1.nnq(m_pCqxSettings, pSetting, eSetRequest);

            IntPtr _ipSetting = new IntPtr(pSetting);
            Marshal.FreeHGlobal(_ipSetting);

            return eResult;
        }


        /// <summary>
        /// On failure it tries to deactivate and closes the form only if deactivation also fails.
        /// On success it marks the form activated, drops pending modifications and re-applies
        /// button states.
        /// </summary>
        protected override void OnActivateEx(e_CQ_RESULT result)
        {
            if (result != e_CQ_RESULT.CQ_SUCCESS)
            {
                if (DeactivateEx() != e_CQ_RESULT.CQ_SUCCESS)
                {
                    this.Close();
                }   
            }
            else
            {
                m_bIsActivated = true;
                DropModification();
                SetButtonsState();
            }
        }


        /// <summary>
        /// Any deactivation result, success or not, forces the dialog and its open sub-dialog
        /// closed.
        /// </summary>
        protected override void OnDeactivateEx(e_CQ_RESULT result)
        {
            ForceCloseDialog();
        }


        /// <summary>
        /// Cancel takes the same path as a failed activation: it closes the form directly only when
        /// DeactivateEx does not succeed.
        /// </summary>
        protected override void OnButtonCancel(object sender, System.EventArgs e)
        {
            if (DeactivateEx() != e_CQ_RESULT.CQ_SUCCESS)
            {
                this.Close();
            }
        }

        protected void OnButtonAdd (object sender, System.EventArgs e)
        {
        }


        protected void OnButtonEdit(object sender, System.EventArgs e)
        {
        }


        protected void OnButtonBookmarksList(object sender, System.EventArgs e)
        {
        }


        protected string GetDialogDescription()
        {
            return (m_siteParams.ToString());
        }


        /// <summary>
        /// Opens a modal child owned by this form and hides this form while the child is on screen,
        /// through the Shown and Closed handlers.
        /// </summary>
        DialogResult ShowBookmarkDialog(VelverioWinForm pDialog)
        {
            // catch the events from the child dialog SO THIS DIALOG
            // IS DEACTIVATED WHILE THE DIALOG IS SHOWN 
            pDialog.Shown += new EventHandler(OnDialogShown);
            pDialog.Closed += new EventHandler(OnDialogClosed);

            return pDialog.ShowDialog(this);
        }


        void OnDialogShown(object sender, EventArgs e)
        {
            this.Visible = false;
        }


        void OnDialogClosed(object sender, EventArgs e)
        {
            this.Visible = true;
        }


        /// <summary>
        /// Runs on the form's thread after BeginInvoke, so it can safely change controls.
        /// </summary>
        void OnPostRefreshBookmarkSettings()
        {
            StopWaitBox();
            SetButtonsState();
        }

        /// <summary>
        /// Only the four buttons in the configuration group follow the local-database test; the
        /// handling-group buttons keep whatever state they already have.
        /// </summary>
        void SetButtonsState()
        {
            bool bLocal = IsBookmarksDbLocal();

            // Buttons are disabled if the database is not local at the CameraQA site

            m_btnSnapshots.Enabled      = bLocal;
            m_btnQueries.Enabled        = bLocal;
            m_btnDBMaintenance.Enabled  = bLocal;
            m_btnBookmarkDB.Enabled     = bLocal;
        }


        #region Designed Code
      
        /// <summary>
        /// Builds the controls, applies layout and text from the form's resources by control name,
        /// and wires every button's Click handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CqwBookmarksSettings));
            this.m_btnQueries = new WinFormEx.VelverioShadeButton();
            this.m_btnSnapshots = new WinFormEx.VelverioShadeButton();
            this.m_btnRelatedDevice = new WinFormEx.VelverioShadeButton();
            this.m_btnAlarms = new WinFormEx.VelverioShadeButton();
            this.m_btnDbSelection = new WinFormEx.VelverioShadeButton();
            this.m_btnDBMaintenance = new WinFormEx.VelverioShadeButton();
            this.m_btnBookmarkDB = new WinFormEx.VelverioShadeButton();
            this.m_btnOk = new WinFormEx.VelverioShadeButton();
            this.m_grpBookmarksHandling = new System.Windows.Forms.GroupBox();
            this.m_btnGuiAppearance = new WinFormEx.VelverioShadeButton();
            this.m_grpBookmarksConfiguration = new System.Windows.Forms.GroupBox();
            this.m_grpBookmarksHandling.SuspendLayout();
            this.m_grpBookmarksConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_btnQueries
            // 
            resources.ApplyResources(this.m_btnQueries, "m_btnQueries");
            this.m_btnQueries.Name = "m_btnQueries";
            this.m_btnQueries.UseVisualStyleBackColor = true;
            this.m_btnQueries.Click += new System.EventHandler(this.OnButtonQueries);
            // 
            // m_btnSnapshots
            // 
            resources.ApplyResources(this.m_btnSnapshots, "m_btnSnapshots");
            this.m_btnSnapshots.Name = "m_btnSnapshots";
            this.m_btnSnapshots.UseVisualStyleBackColor = true;
            this.m_btnSnapshots.Click += new System.EventHandler(this.OnButtonSnapshots);
            // 
            // m_btnRelatedDevice
            // 
            resources.ApplyResources(this.m_btnRelatedDevice, "m_btnRelatedDevice");
            this.m_btnRelatedDevice.Name = "m_btnRelatedDevice";
            this.m_btnRelatedDevice.UseVisualStyleBackColor = true;
            this.m_btnRelatedDevice.Click += new System.EventHandler(this.OnButtonRelatedDevices);
            // 
            // m_btnAlarms
            // 
            resources.ApplyResources(this.m_btnAlarms, "m_btnAlarms");
            this.m_btnAlarms.Name = "m_btnAlarms";
            this.m_btnAlarms.UseVisualStyleBackColor = true;
            this.m_btnAlarms.Click += new System.EventHandler(this.OnButtonAlarms);
            // 
            // m_btnDbSelection
            // 
            resources.ApplyResources(this.m_btnDbSelection, "m_btnDbSelection");
            this.m_btnDbSelection.Name = "m_btnDbSelection";
            this.m_btnDbSelection.UseVisualStyleBackColor = true;
            this.m_btnDbSelection.Click += new System.EventHandler(this.OnButtonSelectDb);
            // 
            // m_btnDBMaintenance
            // 
            resources.ApplyResources(this.m_btnDBMaintenance, "m_btnDBMaintenance");
            this.m_btnDBMaintenance.Name = "m_btnDBMaintenance";
            this.m_btnDBMaintenance.UseVisualStyleBackColor = true;
            this.m_btnDBMaintenance.Click += new System.EventHandler(this.OnButtonDbMaintenance);
            // 
            // m_btnBookmarkDB
            // 
            resources.ApplyResources(this.m_btnBookmarkDB, "m_btnBookmarkDB");
            this.m_btnBookmarkDB.Name = "m_btnBookmarkDB";
            this.m_btnBookmarkDB.UseVisualStyleBackColor = true;
            this.m_btnBookmarkDB.Click += new System.EventHandler(this.OnButtonBookmarksDbConfig);
            // 
            // m_btnOk
            // 
            resources.ApplyResources(this.m_btnOk, "m_btnOk");
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.OnButtonOk);
            // 
            // m_grpBookmarksHandling
            // 
            this.m_grpBookmarksHandling.Controls.Add(this.m_btnDbSelection);
            this.m_grpBookmarksHandling.Controls.Add(this.m_btnRelatedDevice);
            this.m_grpBookmarksHandling.Controls.Add(this.m_btnGuiAppearance);
            this.m_grpBookmarksHandling.Controls.Add(this.m_btnAlarms);
            resources.ApplyResources(this.m_grpBookmarksHandling, "m_grpBookmarksHandling");
            this.m_grpBookmarksHandling.Name = "m_grpBookmarksHandling";
            this.m_grpBookmarksHandling.TabStop = false;
            // 
            // m_btnGuiAppearance
            // 
            resources.ApplyResources(this.m_btnGuiAppearance, "m_btnGuiAppearance");
            this.m_btnGuiAppearance.Name = "m_btnGuiAppearance";
            this.m_btnGuiAppearance.UseVisualStyleBackColor = true;
            this.m_btnGuiAppearance.Click += new System.EventHandler(this.OnButtonBookmarksReaction);
            // 
            // m_grpBookmarksConfiguration
            // 
            this.m_grpBookmarksConfiguration.Controls.Add(this.m_btnSnapshots);
            this.m_grpBookmarksConfiguration.Controls.Add(this.m_btnQueries);
            this.m_grpBookmarksConfiguration.Controls.Add(this.m_btnDBMaintenance);
            this.m_grpBookmarksConfiguration.Controls.Add(this.m_btnBookmarkDB);
            resources.ApplyResources(this.m_grpBookmarksConfiguration, "m_grpBookmarksConfiguration");
            this.m_grpBookmarksConfiguration.Name = "m_grpBookmarksConfiguration";
            this.m_grpBookmarksConfiguration.TabStop = false;
            // 
            // CqwBookmarksSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_grpBookmarksConfiguration);
            this.Controls.Add(this.m_grpBookmarksHandling);
            this.Controls.Add(this.m_btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CqwBookmarksSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.m_grpBookmarksHandling.ResumeLayout(false);
            this.m_grpBookmarksConfiguration.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        /// <summary>
        /// With disposing true, __Dispose runs first and base.Dispose(true) still runs in finally
        /// if it throws. The finalizer path skips __Dispose and calls only the base.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.__Dispose();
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


        void __Dispose()
        {
            if (components != null)
            {
                IDisposable d = components as IDisposable;
                if (d != null)
                {
                    d.Dispose();
                }
            }
        }

        #endregion

    }
}
