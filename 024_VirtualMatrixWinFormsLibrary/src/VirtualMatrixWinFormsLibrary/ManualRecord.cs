/*
 * Shows a dialog for choosing a recording site from a combo box and releases the unmanaged and
 * remoting resources the dialog holds. Remote settings calls run asynchronously through three
 * delegates. Each completion callback packs its MQS_RESULT into a CqsDBRecordingSiteSettings and
 * uses BeginInvoke to move onto the form's UI thread before a reply handler runs. Disposal first
 * unregisters the TCP channel, then disposes every ManualRecordSite in the combo, then frees the
 * block held in m_pMoreInfo, and it runs at most once. Changing the selection marks the data as
 * modified and can clear the nucleus error flag.
 */
using System;
using System.Windows.Forms;
using System.Web;
using System.Web.Services;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;

using LorraVel;
using LorraVel.VirtualMatrix;

using LorraVel.ManagedUtil;
using ApiWinFormsBase;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// Class for managing manual record dialog
    /// </summary>

    // ---------------------------------------------------------
    public partial class ManualRecord : CqwSettings
    // ---------------------------------------------------------
    {

        private partial class ManualRecordSite : IDisposable
        {
            public e_QS_SiteType GetSiteTypeAddress() { return m_SiteType; }

            # region API for retrieve information from SiteID contained in this class
            // ---------------------------------------------------------
            public unsafe s_QS_SiteID *GetSiteIDAddress() { return m_pSiteID; }
            // ---------------------------------------------------------
            # endregion

            // -------------------------------------------------------------
            public override string ToString()
            // -------------------------------------------------------------
            {
                // The combo box displays items through ToString, so this name is the text shown
                // for each site in m_comboSiteName.
                return m_strSiteName;
            }

            // -------------------------------------------------------------
            private void DmcgDestructor()
            // -------------------------------------------------------------
            {
                DmcgFinalizer();
            }

            // -------------------------------------------------------------
            protected virtual void Dispose( bool bToBeDisposed)
            // -------------------------------------------------------------
            {
                // Both branches end in DmcgFinalizer; the disposing branch simply reaches it
                // through DmcgDestructor.
                if (bToBeDisposed == true)
                {
                    DmcgDestructor();
                }
                else
                {
                    DmcgFinalizer();
                }
            }

            // -------------------------------------------------------------
            public void Dispose()
            // -------------------------------------------------------------
            {
                Dispose(true);

                // Suppressing finalization after the cleanup keeps the GC from running the
                // finalizer on a site that has already been released.
                System.GC.SuppressFinalize(this);
            }



        } // END - class ManualRecordSite

        /// <summary>
        /// Guards DmcgDispose so that it releases the channel, the sites and the unmanaged block
        /// only once.
        /// </summary>
        private bool m_bDmcgDisposed = false;

        // -------------------------------------------------------------
        private unsafe void DmcgDispose()
        // -------------------------------------------------------------
        {
            if (m_bDmcgDisposed)
                return;
            // The flag is set before any release work, so a repeated call returns early even if a
            // later step throws. The TCP channel is unregistered only when IsLocal() is false and
            // a channel exists.
            m_bDmcgDisposed = true;

            // Release selected combo items
            if (!IsLocal())
            if (m_pTcpChannel != null)
                ChannelServices.UnregisterChannel(m_pTcpChannel);

            // Every combo entry is cast to ManualRecordSite; any other item type would throw here,
            // and null entries are skipped.
            for (int i = 0; i < m_comboSiteName.Items.Count; i++)
            {
                ManualRecordSite site = (ManualRecordSite)m_comboSiteName.Items[i];
                if (site != null)
                    site.Dispose();
            }
            // The block is freed together with the recorder pointer. Both pointers are then
            // nulled, so nothing is left pointing at the freed block.
            if (m_pMoreInfo != null)
                Module1.DmcgFree(m_pRecorder, 225u, m_pMoreInfo);
            m_pMoreInfo = null;
            m_pRecorder = null;
        } // END - private unsafe void DmcgDispose()

        // -------------------------------------------------------------
        protected override void Dispose(bool disposing)
        // -------------------------------------------------------------
        {
            // On the disposing path the base class is disposed in a finally block, so it runs even
            // if DmcgDispose throws. The finalizer path skips DmcgDispose, which touches managed
            // objects such as the combo items.
            if (disposing)
            {
                try
                {
                    DmcgDispose();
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
        } // END - protected override void Dispose(bool disposing)

        #region remote callback
        // ----------------------------------------------------------
        private void OnRemoteGetSettingsCallback(IAsyncResult result)
        // ----------------------------------------------------------
        {
            CwsRecordingSiteSettings pSettings = null;
            CqsDBRecordingSiteSettings pcqResult = null;
            object[] args = {null};

            // This runs on the asynchronous-call completion thread. EndInvoke returns the settings
            // and writes the lock key straight into m_nLockKey, which is then copied into the
            // result.
            MQS_RESULT eResult = m_delegateGet.EndInvoke(ref pSettings, ref m_nLockKey, result);
            pcqResult = new CqsDBRecordingSiteSettings();
            pcqResult.eReturnValue = eResult;
            pcqResult.nKey = m_nLockKey;
            pcqResult.pSettings = pSettings;
            args[0] = pcqResult;

            // BeginInvoke moves the reply onto the UI thread. The one-element args array supplies
            // the single state argument of the WaitCallback.
            BeginInvoke(new WaitCallback(OnReplyGetRecordingSiteSettings), args);

        } // END - private void OnRemoteGetSettingsCallback(IAsyncResult result)

        // ----------------------------------------------------------
        private void OnRemoteCancelSettingsCallback(IAsyncResult result)
        // ----------------------------------------------------------
        {
            CqsDBRecordingSiteSettings pcqResult = null;
            object[] args = { null };

            // Only the return value is filled here; nKey and pSettings keep their defaults.
            MQS_RESULT eResult = m_delegateCancel.EndInvoke(result);
            pcqResult = new CqsDBRecordingSiteSettings();
            pcqResult.eReturnValue = eResult;
            args[0] = pcqResult;

            // Cancel and set share the same reply handler, because both deliver only an
            // MQS_RESULT.
            BeginInvoke(new WaitCallback(OnReplySetRecordingSiteSettings), args);

        } // END - private void OnRemoteCancelSettingsCallback(IAsyncResult result)

        // ----------------------------------------------------------
        private void OnRemoteSetSettingsCallback(IAsyncResult result)
        // ----------------------------------------------------------
        {
            CqsDBRecordingSiteSettings pcqResult = null;
            object[] args = { null };

            MQS_RESULT eResult = m_delegateSet.EndInvoke(result);
            pcqResult = new CqsDBRecordingSiteSettings();
            pcqResult.eReturnValue = eResult;
            args[0] = pcqResult;

            BeginInvoke(new WaitCallback(OnReplySetRecordingSiteSettings), args);

        } // END - private void OnRemoteSetSettingsCallback(IAsyncResult result)
         # endregion
         // -------------------------------------------------------------
         private void OnSelectedChangeSite(object sender, System.EventArgs e)
         // -------------------------------------------------------------
        {
            // Any change of the selection marks the dialog's data as modified.
            DataHasBeenModified(false);

            // The error flag is cleared once the selection leaves the nucleus entry. For example,
            // with the nucleus at index 2, picking index 0 clears the flag. Going back to index 2
            // does not set the flag again here.
            if (m_bErrorNucleusIsSelectedAndThereAreOtherSitesToChoose == true)
            {
                if (m_nIndexOfNucleusInTheCombo != m_comboSiteName.SelectedIndex)
                {
                    m_bErrorNucleusIsSelectedAndThereAreOtherSitesToChoose = false;
                }
            }

        } // END - private void OnSelectedChangeSite(object sender, System.EventArgs e)
        
    } // END - public partial class ManualRecord : ApiWinFormsBase.CqwSettings
} // END - namespace VirtualMatrixWinFormsLibrary
