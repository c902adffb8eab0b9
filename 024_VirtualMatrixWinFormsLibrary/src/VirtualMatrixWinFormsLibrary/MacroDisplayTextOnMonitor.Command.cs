/*
 * Holds the monitor, checks and reading and writing of the text command's data for its editor, a
 * partial class whose controls and other members live in its other parts. A monitor picked in
 * m_siteTreeMonitors is read through MacroDisplayOnMonitor.ReadTreeMonitor into m_monitorSite and
 * m_monitorDevice, and its native address is kept so FillModesCombo can offer that monitor's
 * modes. The rect range logic and the site and device copying are also shared with
 * MacroDisplayOnMonitor.
 */
using System;
using ApiWinFormsBase;
using LorraVel.ManagedUtil;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The text command's data: the monitor picked in the site tree (or the related monitors), its
    /// mode and rect, the text, where it stands, and for how long (seconds; 0 is unlimited).
    /// </summary>
    public partial class MacroDisplayTextOnMonitor
    {
        /// <summary>
        /// Readonly instances that picks and SetCommandData copy into, and GetCommandData copies
        /// out of.
        /// </summary>
        private readonly MacroSite m_monitorSite = new MacroSite();
        private readonly MacroDevice m_monitorDevice = new MacroDevice();
        private bool m_bHasMonitor;

        /// <summary>
        /// OnModeChanged is hooked up here, at Load.
        /// </summary>
        private unsafe void OnControlLoad(object sender, EventArgs e)
        {
            m_siteTreeMonitors.OnSiteTreeItemSelected += new CqwSiteTree.SiteTreeItemSelectedEventHandler(OnTreeItemSelected);
            m_siteTreeMonitors.OnSiteTreeTerminated += new CqwSiteTree.SiteTreeTerminatedEventHandler(OnTreeMonitorsTerminated);
            m_comboMode.SelectedIndexChanged += new EventHandler(OnModeChanged);
            if (m_comboMode.Items.Count == 0)
                FillModesCombo(m_pTmpMonitorAddr);
            if (m_pRecorder != null)
                m_siteTreeMonitors.Initialize(m_pRecorder, false, "Monitors");
        }

        private unsafe void OnTreeItemSelected(CqwSiteTree pSiteTree, TreeItemSelectedParams* pParams)
        {
            // Any item that is not a monitor is ignored.
            if (!MacroDisplayOnMonitor.ReadTreeMonitor(pParams->pItem, m_monitorSite, m_monitorDevice))
                return;
            m_bHasMonitor = true;
            // The native address buffer is allocated on the first pick and reused by later picks,
            // each of which overwrites it.
            if (m_pTmpMonitorAddr == null)
                m_pTmpMonitorAddr = (s_QS_DeviceAddress*)NativeArena.Alloc(sizeof(s_QS_DeviceAddress));
            *m_pTmpMonitorAddr = pParams->pItem->m_deviceAddress;
            FillModesCombo(m_pTmpMonitorAddr);
        }

        private void OnModeChanged(object sender, EventArgs e)
        {
            MacroMonitorMode item = m_comboMode.SelectedItem as MacroMonitorMode;
            if (item != null)
                MacroDisplayOnMonitor.SetRectRange(m_Rect, item.eMode);
        }

        /// <summary>
        /// Returns the first message in this order: monitor, text, duration; null when the command
        /// is complete. Text is required only when the text box is shown.
        /// </summary>
        public string CheckForIncorrectness()
        {
            if (!m_chkRelatedMonitors.Checked && !m_bHasMonitor)
                return StringTable.LoadString("IDS_MACRO_NO_MONITOR");
            if (m_txtControl.Visible && m_txtControl.Text.Trim().Length == 0)
                return StringTable.LoadString("IDS_MACRO_NO_TEXT");
            if (!m_chkUnlimited.Checked && m_dtcTime.Value.TimeOfDay == TimeSpan.Zero)
                return StringTable.LoadString("IDS_NO_DURATION");
            return null;
        }

        /// <summary>The command as edited; with the related monitors its monitor is left empty (ID 0).</summary>
        public MacroCmdDisplayTextOnMonitor GetCommandData()
        {
            MacroCmdDisplayTextOnMonitor cmd = new MacroCmdDisplayTextOnMonitor(m_eCmdType);
            // 0 means unlimited; otherwise the picker's time in seconds, so 00:00:45 gives 45.
            cmd.nDuration = m_chkUnlimited.Checked ? 0u : (uint)m_dtcTime.Value.TimeOfDay.TotalSeconds;
            // With the related monitors checked, the monitor and rect keep their defaults, and a
            // device ID of 0 marks the command as using related monitors.
            if (!m_chkRelatedMonitors.Checked)
            {
                MacroDisplayOnMonitor.CopySite(m_monitorSite, cmd.monitorSite);
                MacroDisplayOnMonitor.CopyDevice(m_monitorDevice, cmd.monitorDevice);
                cmd.eRect = GetSelectedMonitorRect();
            }
            cmd.strText = m_txtControl.Visible ? m_txtControl.Text : "";
            // 0 for top, 1 for middle, and 2 for bottom, or whenever neither of the first two is
            // checked.
            cmd.nPositionY = m_rdTop.Checked ? 0u : m_rdMiddle.Checked ? 1u : 2u;
            return cmd;
        }

        public void SetCommandData(MacroCmdDisplayTextOnMonitor cmd)
        {
            // Unlike MacroDisplayOnMonitor, this does not consult whether unlimited is enabled.
            m_chkUnlimited.Checked = cmd.nDuration == 0;
            if (cmd.nDuration != 0)
                m_dtcTime.Value = new DateTime(2000, 1, 1).AddSeconds(cmd.nDuration);
            m_txtControl.Text = cmd.strText;
            m_rdTop.Checked = cmd.nPositionY == 0;
            m_rdMiddle.Checked = cmd.nPositionY == 1;
            m_rdBottom.Checked = cmd.nPositionY == 2;
            m_bHasMonitor = cmd.monitorDevice.devAddr.deviceID != 0;
            m_chkRelatedMonitors.Checked = !m_bHasMonitor;
            if (m_bHasMonitor)
            {
                MacroDisplayOnMonitor.CopySite(cmd.monitorSite, m_monitorSite);
                MacroDisplayOnMonitor.CopyDevice(cmd.monitorDevice, m_monitorDevice);
                SetSelectedMode(Module1.QSR_GetModeIndex(cmd.eRect));
                // The rect range is set for the stored mode before the rect itself, so the value
                // falls inside the range.
                MacroDisplayOnMonitor.SetRectRange(m_Rect, Module1.QSR_GetModeIndex(cmd.eRect));
                SetSelectedMonitorRect(cmd.eRect);
            }
        }
    }
}
