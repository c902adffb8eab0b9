/*
 * Builds the bookmark settings hub and handles its buttons. Each button creates one settings
 * dialog, stores it in its own field and passes it to OpenSettingsDialog. OpenSettingsDialog gives
 * the dialog the hub's site parameters and shows it, then clears every dialog field and asks for
 * the settings record again, starting the wait box when that request succeeds. IsBookmarksDbLocal
 * compares the database site named in the settings with the hub's own site, and OK deactivates the
 * hub, closing it directly only when deactivation fails.
 */
using System;
using System.Xml;
using WinFormEx;

namespace ApiWinFormsBase
{
    /// <summary>
    /// The rest of the bookmark settings hub: each button opens its settings dialog on the hub's
    /// site (the hub hides while it is shown); when it closes, the hub reads the bookmark settings
    /// again, since the dialog may have saved them. OK closes the hub.
    /// </summary>
    public partial class CqwBookmarksSettings
    {
        public unsafe CqwBookmarksSettings(CqRecorder* pRecorder, VelverioAttributes hAttributes) :
            base(pRecorder, true, false, hAttributes, CqwStringTable.LoadString("IDS_EVENTS_SETTINGS"))
        {
            // If building the controls throws, the partly built form is disposed before the
            // exception is rethrown.
            try
            {
                InitializeComponent();
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>True when the bookmark settings name no other database than the site's own.</summary>
        private unsafe bool IsBookmarksDbLocal()
        {
            e_QS_SiteType eSiteType;
            s_QS_SiteID siteID, ownID;
            // With no settings loaded yet, or when no database site can be read from them, the
            // database counts as local.
            if (m_xDocument == null || !CqwBookmarkUtil.ReadBookmarkDbFromSettings(m_xDocument.OuterXml, &eSiteType, &siteID, null, null))
                return true;
            // The hub's site ID is copied as raw bytes into ownID so that its two parts can be
            // compared field by field with the ID read from the settings.
            m_siteParams.siteID.Extract((IntPtr)(&ownID), sizeof(s_QS_SiteID));
            return (int)eSiteType == (int)m_siteParams.eSiteType && siteID.part1 == ownID.part1 && siteID.part2 == ownID.part2;
        }

        /// <summary>Shows a settings dialog over the hub's site, then reads the settings again.</summary>
        private void OpenSettingsDialog(CqwSettings pDialog)
        {
            pDialog.SetSiteRegularParameters(m_siteParams.eSiteType, m_siteParams.eSubType, m_siteParams.siteID, m_siteParams.siteIP, m_siteParams.siteName);
            try
            {
                ShowBookmarkDialog(pDialog);
            }
            finally
            {
                // All dialog fields are cleared, not only the one just shown, and this happens in
                // a finally block so that an exception from the dialog still leaves none of them
                // pointing at it.
                m_pBookmarkQueriesSetupDlg = null;
                m_pBookmarkDbConfigDlg = null;
                m_pDatabaseMaintenance = null;
                m_pBookmarkDbSelection = null;
                m_pBookmarksSnapshots = null;
                m_pBookmarksRelatedDevices = null;
                m_pBookmarkReactionSetup = null;
                m_pBookmarkMacros = null;
            }
            // The dialog may have saved new settings, so they are read again; the IsDisposed check
            // skips this when the hub has been disposed meanwhile.
            if (!IsDisposed && RequestGetRecord(true) == e_CQ_RESULT.eCQ_SUCCEED)
                StartWaitBox();
        }

        private unsafe void OnButtonQueries(object sender, EventArgs e)
        {
            OpenSettingsDialog(m_pBookmarkQueriesSetupDlg = new CqwBookmarkQueriesSetup(m_pRecorder, m_hAttributes));
        }

        private unsafe void OnButtonSnapshots(object sender, EventArgs e)
        {
            OpenSettingsDialog(m_pBookmarksSnapshots = new CqwBookmarksSnapshots(m_pRecorder, m_hAttributes));
        }

        private unsafe void OnButtonRelatedDevices(object sender, EventArgs e)
        {
            OpenSettingsDialog(m_pBookmarksRelatedDevices = new CqwBookmarksRelatedDevices(m_pRecorder, m_hAttributes));
        }

        private unsafe void OnButtonAlarms(object sender, EventArgs e)
        {
            OpenSettingsDialog(m_pBookmarkMacros = new CqwBookmarkMacros(m_pRecorder, m_hAttributes));
        }

        private unsafe void OnButtonSelectDb(object sender, EventArgs e)
        {
            OpenSettingsDialog(m_pBookmarkDbSelection = new CqwBookmarkDatabaseSelection(m_pRecorder, m_hAttributes));
        }

        private unsafe void OnButtonDbMaintenance(object sender, EventArgs e)
        {
            OpenSettingsDialog(m_pDatabaseMaintenance = new CqwBookmarksDbMaintenance(m_pRecorder, m_hAttributes));
        }

        private unsafe void OnButtonBookmarksDbConfig(object sender, EventArgs e)
        {
            OpenSettingsDialog(m_pBookmarkDbConfigDlg = new CqwBookmarkDatabaseConfiguration(m_pRecorder, m_hAttributes));
        }

        private unsafe void OnButtonBookmarksReaction(object sender, EventArgs e)
        {
            OpenSettingsDialog(m_pBookmarkReactionSetup = new CqwBookmarkReactionSetup(m_pRecorder, m_hAttributes));
        }

        private void OnButtonOk(object sender, EventArgs e)
        {
            // On success the hub is not closed here; only a failed deactivation request closes it
            // at once.
            if (DeactivateEx() != e_CQ_RESULT.eCQ_SUCCEED)
            {
                Close();
            }
        }
    }
}
