/*
 * Edits one display or record-and-display command of a macro for MacroCommand. The set-up calls
 * give the recorder, site version, recording sites, callbacks and command kind. SetCommandData or
 * ClearCommandData fills the controls, and CheckForIncorrectness and GetCommandData read them
 * back. Site tree picks reach OnTreeItemSelected and are written into m_display, along with the
 * m_bHasCamera and m_bHasMonitor flags that the check reads. A PTZ camera's preset and auxiliary
 * counts are asked for through m_ptzInfoRequester and arrive in OnReplyGetPtzInformation. The
 * static helpers are also called by the text command's editor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ApiWinFormsBase;
using LorraVel.ManagedUtil;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The editor of a display (or record and display) command inside MacroCommand: a camera and a
    /// monitor picked in the site tree (or the related monitors), the monitor's mode and rect, a
    /// preset and an auxiliary of a PTZ camera, and for how long (seconds; 0 is unlimited).
    /// </summary>
    public class MacroDisplayOnMonitor : VelverioUserControl
    {
        public delegate void CallbackTerminate();
        public delegate void CallbackCheckRelatedMonitorChanged(bool bChecked);
        /// <summary>
        /// Called with the picked camera's native address when that camera is PTZ; the counts come
        /// back later through OnReplyGetPtzInformation.
        /// </summary>
        public unsafe delegate bool PtzInfoRequester(s_QS_DeviceAddress* pDevAddr);

        /// <summary>
        /// Combined with +=, so every callback given to SetDelegateForTerminate runs when the site
        /// tree ends.
        /// </summary>
        private CallbackTerminate m_callbackTerminate;
        private CallbackCheckRelatedMonitorChanged m_callbackCheckRelatedMonitorChanged;
        /// <summary>
        /// Only one requester is kept; SetDelegateForPtzInfo replaces it rather than adding to it.
        /// </summary>
        private PtzInfoRequester m_ptzInfoRequester;
        /// <summary>
        /// The site tree is initialized with this in OnControlLoad, so SetRecorder has to come
        /// before the control is first shown or the tree stays empty.
        /// </summary>
        private unsafe CqRecorder* m_pRecorder;
        /// <summary>
        /// Compared in FillModesCombo to decide which grid modes are offered, so it must be set
        /// before ClearCommandData or the first Load.
        /// </summary>
        private uint m_nSiteVersion;
        /// <summary>
        /// Stays -1 until SetCommandType runs, and GetCommandData builds the command with whatever
        /// kind is stored here.
        /// </summary>
        private e_QS_MacroCmdType m_eCmdType = (e_QS_MacroCmdType)(-1);
        private List<MacroSite> m_recordingSites = new List<MacroSite>();
        /// <summary>
        /// The single device being edited; tree picks write into its sub-objects in place, and
        /// GetCommandData copies from it into a fresh instance.
        /// </summary>
        private DisplayOnMonitor m_display = new DisplayOnMonitor();
        /// <summary>
        /// Read by CheckForIncorrectness; a camera or monitor only counts once it is picked in the
        /// tree or loaded by SetCommandData.
        /// </summary>
        private bool m_bHasCamera, m_bHasMonitor;

        private System.ComponentModel.Container components = null;
        private GroupBox m_grpDialog;
        private CqwSiteTree m_siteTree;
        private Label m_lblCamera, m_lblMonitor, m_lblMode, m_lblRect, m_lblPreset, m_lblAuxiliary, m_lblDuration;
        private TextBox m_txtCamera, m_txtMonitor;
        private VelverioCheckBox m_chkRelatedMonitors, m_chkUnlimited;
        private ComboBox m_comboMode, m_cboPreset, m_cboAuxiliary;
        private NumericUpDown m_Rect;
        private DateTimePicker m_dtcTime;
        private VelverioShadeButton m_btnApply, m_btnCancel;

        public MacroDisplayOnMonitor(VelverioAttributes hAttributes) : base(hAttributes)
        {
            // If InitializeComponent throws, bOK stays false and the finally block disposes the
            // base before the exception goes on to the caller.
            bool bOK = false;
            try
            {
                InitializeComponent();
                bOK = true;
            }
            finally
            {
                if (!bOK)
                    base.Dispose(true);
            }
        }

        #region What MacroCommand calls
        public void SetDelegateForCancel(EventHandler callback) { m_btnCancel.Click += callback; }
        public void SetDelegateForApply(EventHandler callback) { m_btnApply.Click += callback; }
        public void SetDelegateForTerminate(CallbackTerminate callback) { m_callbackTerminate += callback; }
        public void SetDelegateForCheckRelatedMonitorChanged(CallbackCheckRelatedMonitorChanged callback) { m_callbackCheckRelatedMonitorChanged += callback; }
        public void SetDelegateForPtzInfo(PtzInfoRequester callback) { m_ptzInfoRequester = callback; }
        public unsafe void SetRecorder(CqRecorder* pRecorder) { m_pRecorder = pRecorder; }
        public void SetSiteVersion(uint nVersion) { m_nSiteVersion = nVersion; }

        /// <summary>The sites that record (their addresses give a picked camera's or monitor's site its IP).</summary>
        public void SetRecordingSitesList(List<MacroSite> recordingSites)
        {
            m_recordingSites = recordingSites ?? new List<MacroSite>();
        }

        /// <summary>
        /// Returns the editor to an empty command: no devices, no PTZ choices, a zero duration and
        /// the mode list rebuilt for the current site version.
        /// </summary>
        public void ClearCommandData()
        {
            m_display = new DisplayOnMonitor();
            m_bHasCamera = m_bHasMonitor = false;
            m_txtCamera.Text = m_txtMonitor.Text = "";
            m_chkRelatedMonitors.Checked = false;
            m_chkUnlimited.Checked = false;
            // Midnight of this date, which is also the picker's MinDate, stands for a duration of
            // zero.
            m_dtcTime.Value = new DateTime(2000, 1, 1);
            FillPtzCombo(m_cboPreset, 0);
            FillPtzCombo(m_cboAuxiliary, 0);
            FillModesCombo();
        }

        /// <summary>The command's kind; an unlimited duration only for the macro's last command.</summary>
        public void SetCommandType(e_QS_MacroCmdType eCmdType, bool bLastCommand)
        {
            // Sets the group's caption from the kind. Only the macro's last command may keep the
            // unlimited box checked, so for any other command it is cleared and disabled.
            m_eCmdType = eCmdType;
            m_grpDialog.Text = Module1.GetCmdSubTypeString(eCmdType);
            if (!bLastCommand)
                m_chkUnlimited.Checked = false;
            m_chkUnlimited.Enabled = bLastCommand;
        }

        /// <summary>The command's shared settings and, when given, one of its devices to edit.</summary>
        public void SetCommandData(MacroCmdRecordDisplayOnMonitor cmd, DisplayOnMonitor display)
        {
            // Reads m_chkUnlimited.Enabled, which SetCommandType sets. A stored duration of 0
            // therefore shows as unlimited only when this is the last command, and otherwise
            // leaves the picker unchanged.
            m_chkUnlimited.Checked = cmd.nDuration == 0 && m_chkUnlimited.Enabled;
            if (cmd.nDuration != 0)
                m_dtcTime.Value = new DateTime(2000, 1, 1).AddSeconds(cmd.nDuration);
            // With no device, only the shared duration is loaded and the camera, monitor and flags
            // keep their earlier values.
            if (display == null)
                return;
            m_display = display;
            m_bHasCamera = true;
            m_txtCamera.Text = DeviceText(display.sourceDevice, display.Tx);
            // A monitor device ID of 0 is how a command that uses the related monitors stores its
            // empty monitor.
            m_bHasMonitor = display.monitorDevice.devAddr.deviceID != 0;
            m_chkRelatedMonitors.Checked = !m_bHasMonitor;
            if (m_bHasMonitor)
            {
                m_txtMonitor.Text = DeviceText(display.monitorDevice, display.monitorSite);
                // Selecting the mode fires OnModeChanged, which sets the rect range before the
                // rect value below is assigned.
                SelectMode(Module1.QSR_GetModeIndex(display.eRect));
                m_Rect.Value = (int)Module1.QSR_GetRectPN(display.eRect);
            }
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool Terminate()
        {
            // Returns the tree's answer to TerminateStarted. After a true result, OnTreeTerminated
            // later runs the terminate callbacks.
            return m_siteTree.TerminateStarted();
        }

        /// <summary>The PTZ camera's presets and auxiliaries become the choices of the two lists.</summary>
        public void OnReplyGetPtzInformation(MQS_RESULT iRes, uint nPresets, uint nAuxiliaries)
        {
            // A failed reply leaves both lists with only their "none" entry, disabled.
            bool bOk = iRes == MQS_RESULT.MQS_OK;
            FillPtzCombo(m_cboPreset, bOk ? nPresets : 0);
            FillPtzCombo(m_cboAuxiliary, bOk ? nAuxiliaries : 0);
        }

        /// <summary>
        /// Returns the message for the first missing piece (camera, then monitor, then duration),
        /// or null when the command can be saved.
        /// </summary>
        public string CheckForIncorrectness()
        {
            if (!m_bHasCamera)
                return StringTable.LoadString("IDS_MACRO_NO_CAMERA");
            // With the related monitors checked, no monitor is needed.
            if (!m_chkRelatedMonitors.Checked && !m_bHasMonitor)
                return StringTable.LoadString("IDS_MACRO_NO_MONITOR");
            if (!m_chkUnlimited.Checked && m_dtcTime.Value.TimeOfDay == TimeSpan.Zero)
                return StringTable.LoadString("IDS_NO_DURATION");
            return null;
        }

        /// <summary>The command with its one device; with the related monitors its monitor is left empty (ID 0).</summary>
        public MacroCmdRecordDisplayOnMonitor GetCommandData()
        {
            MacroCmdRecordDisplayOnMonitor cmd = new MacroCmdRecordDisplayOnMonitor(m_eCmdType);
            // 0 means unlimited. Otherwise the picker's time of day is counted in seconds, so
            // 00:02:00 gives 120.
            cmd.nDuration = m_chkUnlimited.Checked ? 0u : (uint)m_dtcTime.Value.TimeOfDay.TotalSeconds;
            DisplayOnMonitor display = new DisplayOnMonitor();
            CopySite(m_display.Tx, display.Tx);
            CopyDevice(m_display.sourceDevice, display.sourceDevice);
            // Mode, rect and monitor are written only for a picked monitor. Otherwise the new
            // display keeps its default monitor, whose ID 0 SetCommandData reads as "related
            // monitors".
            if (!m_chkRelatedMonitors.Checked)
            {
                CopySite(m_display.monitorSite, display.monitorSite);
                CopyDevice(m_display.monitorDevice, display.monitorDevice);
                MacroMonitorMode mode = (MacroMonitorMode)m_comboMode.SelectedItem;
                display.eRect = Module1.MonitorRect_MonitorMode_Bitwise(mode.eMode, (e_QS_MonitorRect)(int)m_Rect.Value);
            }
            // Index 0 is the "none" entry that FillPtzCombo always adds first, so the index equals
            // the preset number: picking the third entry gives preset 2.
            if (m_cboPreset.SelectedIndex > 0)
            {
                display.preset = new Preset { nPreset = m_cboPreset.SelectedIndex, strPresetName = m_cboPreset.Text };
                // The preset and auxiliary are tied to the source camera's address.
                CopyAddress(display.sourceDevice.devAddr, display.preset.devAddr);
            }
            if (m_cboAuxiliary.SelectedIndex > 0)
            {
                display.auxiliary = new Auxiliary { nAuxiliary = m_cboAuxiliary.SelectedIndex, strAuxiliaryName = m_cboAuxiliary.Text };
                CopyAddress(display.sourceDevice.devAddr, display.auxiliary.devAddr);
            }
            cmd.deviceList = new ArrayList { display };
            return cmd;
        }
        #endregion

        #region Helpers the text command's editor shares
        /// <summary>Reads a device of the site tree (of the given type) and its site; false for any other item.</summary>
        internal static unsafe bool ReadTreeDevice(CxTreeItem* pItem, int nDeviceType, MacroSite site, MacroDevice device)
        {
            // Returns false without touching site or device for a null item, a non-device item
            // such as a site node, or a device of another type.
            if (pItem == null || pItem->m_eType != CxTreeItem.ItemType.eDEVICE || pItem->m_deviceAddress.eDeviceType != nDeviceType)
                return false;
            Module1.CopyDeviceAddressFromNative(device.devAddr, &pItem->m_deviceAddress);
            device.strDevName = new string(pItem->m_name);
            // The site's type and ID come from the device's own address. Its name comes from the
            // parent tree item, or is empty when the item has no parent. The site's IP is not set
            // here.
            site.eSiteType = device.devAddr.eSiteType;
            site.siteID.Part1 = device.devAddr.siteID.Part1;
            site.siteID.Part2 = device.devAddr.siteID.Part2;
            site.strSiteName = pItem->m_pParent == null ? "" : new string(pItem->m_pParent->m_name);
            return true;
        }

        internal static unsafe bool ReadTreeMonitor(CxTreeItem* pItem, MacroSite site, MacroDevice device)
        {
            // The text command's editor calls this for its monitor picks.
            return ReadTreeDevice(pItem, (int)e_QS_DeviceType.QS_DEVICE_MONITOR, site, device);
        }

        /// <summary>
        /// Copies field by field into the existing target, so objects already held by the target
        /// stay the same instances.
        /// </summary>
        internal static void CopySite(MacroSite source, MacroSite target)
        {
            target.eSiteType = source.eSiteType;
            target.siteID.Part1 = source.siteID.Part1;
            target.siteID.Part2 = source.siteID.Part2;
            target.ip = source.ip;
            target.strSiteName = source.strSiteName;
        }

        internal static void CopyDevice(MacroDevice source, MacroDevice target)
        {
            CopyAddress(source.devAddr, target.devAddr);
            target.strDevName = source.strDevName;
        }

        /// <summary>
        /// Copies every address field, including the device type.
        /// </summary>
        private static void CopyAddress(DeviceAddress source, DeviceAddress target)
        {
            target.siteID.Part1 = source.siteID.Part1;
            target.siteID.Part2 = source.siteID.Part2;
            target.eSiteType = source.eSiteType;
            target.eDeviceType = source.eDeviceType;
            target.deviceID = source.deviceID;
        }

        /// <summary>The rects of a mode: 1 to its tiles for a grid, 0 (the whole monitor) for a single mode.</summary>
        internal static void SetRectRange(NumericUpDown rect, MQS_MonitorMode eMode)
        {
            // Minimum is lowered to 0 first, and raised to 1 only after Maximum is set, so neither
            // assignment is blocked by the old range. If the count is 4, the range is 1 to 4; if
            // it is 1, the range is 0 to 0, and NumericUpDown pulls its value into the new range.
            int nRects = (int)LorraVel.VirtualMatrix.CqsVmcManager.GetNumberOfRects(eMode);
            rect.Minimum = 0;
            rect.Maximum = nRects > 1 ? nRects : 0;
            rect.Minimum = nRects > 1 ? 1 : 0;
        }
        #endregion

        private static string DeviceText(MacroDevice device, MacroSite site)
        {
            return device.strDevName + " (" + site.strSiteName + ")";
        }

        /// <summary>
        /// Fills the list with "none" followed by 1 to nItems, selects "none", and disables the
        /// list when the count is 0. For example, 3 gives none, 1, 2, 3.
        /// </summary>
        private static void FillPtzCombo(ComboBox combo, uint nItems)
        {
            combo.Items.Clear();
            combo.Items.Add(StringTable.LoadString("IDS_MACRO_NONE"));
            for (uint i = 1; i <= nItems; i++)
                combo.Items.Add(i.ToString());
            combo.SelectedIndex = 0;
            combo.Enabled = nItems > 0;
        }

        /// <summary>Single and full; grids on sites of version 6 and later (1x2 and 2x1 after version 8).</summary>
        private void FillModesCombo()
        {
            // The version is compared in its packed form against the same packed form of 6 and 8.
            // Single and 1xFULL are always offered and stay first, so index 0 selects single.
            m_comboMode.Items.Clear();
            List<MQS_MonitorMode> modes = new List<MQS_MonitorMode> { MQS_MonitorMode.SINGLE, MQS_MonitorMode.MQS_MONITOR_MODE_1xFULL };
            if (m_nSiteVersion >= 0x06000000u)
            {
                // This comparison is strict (greater than), while the one for version 6 is
                // greater-or-equal.
                if (m_nSiteVersion > 0x08000000u)
                    modes.AddRange(new[] { MQS_MonitorMode.MQS_MONITOR_MODE_1x2, MQS_MonitorMode.MQS_MONITOR_MODE_2x1 });
                modes.AddRange(new[] { MQS_MonitorMode.MQS_MONITOR_MODE_2x2, MQS_MonitorMode.MQS_MONITOR_MODE_4x4, MQS_MonitorMode.MQS_MONITOR_MODE_5x5,
                    MQS_MonitorMode.MQS_MONITOR_MODE_6x6, MQS_MonitorMode.MQS_MONITOR_MODE_8x8 });
            }
            foreach (MQS_MonitorMode eMode in modes)
                m_comboMode.Items.Add(new MacroMonitorMode { eMode = eMode });
            // Selecting index 0 fires OnModeChanged, so the rect range follows the single mode.
            m_comboMode.SelectedIndex = 0;
        }

        /// <summary>
        /// Leaves the selection unchanged when the mode is not offered for this site version.
        /// </summary>
        private void SelectMode(MQS_MonitorMode eMode)
        {
            for (int i = 0; i < m_comboMode.Items.Count; i++)
                if (((MacroMonitorMode)m_comboMode.Items[i]).eMode == eMode)
                    m_comboMode.SelectedIndex = i;
        }

        /// <summary>The tree of the system loads when the editor is first shown.</summary>
        private unsafe void OnControlLoad(object sender, EventArgs e)
        {
            // The tree's events are subscribed here rather than in InitializeComponent.
            m_siteTree.OnSiteTreeItemSelected += new CqwSiteTree.SiteTreeItemSelectedEventHandler(OnTreeItemSelected);
            m_siteTree.OnSiteTreeTerminated += new CqwSiteTree.SiteTreeTerminatedEventHandler(OnTreeTerminated);
            // The list is filled here only if ClearCommandData has not already filled it.
            if (m_comboMode.Items.Count == 0)
                FillModesCombo();
            if (m_pRecorder != null)
                m_siteTree.Initialize(m_pRecorder, false, "Devices");
        }

        /// <summary>A camera picked becomes the source (a PTZ camera's presets are asked for); a monitor, the monitor.</summary>
        private unsafe void OnTreeItemSelected(CqwSiteTree pSiteTree, TreeItemSelectedParams* pParams)
        {
            CxTreeItem* pItem = pParams->pItem;
            // A camera is tried first. A monitor is taken only when the related monitors are not
            // checked, and a pick of any other item changes nothing.
            if (ReadTreeDevice(pItem, (int)MQS_DeviceType.CAMERA, m_display.Tx, m_display.sourceDevice))
            {
                m_bHasCamera = true;
                // The site IP is looked up among the recording sites and becomes null when the
                // site is not among them.
                m_display.Tx.ip = SiteIp(m_display.Tx);
                m_txtCamera.Text = DeviceText(m_display.sourceDevice, m_display.Tx);
                // The lists are reset to "none" before a PTZ request, so a camera without PTZ, or
                // a slow reply, never leaves the previous camera's choices showing.
                FillPtzCombo(m_cboPreset, 0);
                FillPtzCombo(m_cboAuxiliary, 0);
                if (pItem->m_isPtz != 0 && m_ptzInfoRequester != null)
                    m_ptzInfoRequester(&pItem->m_deviceAddress);
            }
            else if (!m_chkRelatedMonitors.Checked && ReadTreeMonitor(pItem, m_display.monitorSite, m_display.monitorDevice))
            {
                m_bHasMonitor = true;
                m_display.monitorSite.ip = SiteIp(m_display.monitorSite);
                m_txtMonitor.Text = DeviceText(m_display.monitorDevice, m_display.monitorSite);
            }
        }

        private byte[] SiteIp(MacroSite site)
        {
            // Matches on both ID parts and the site type; the first match wins.
            MacroSite known = m_recordingSites.Find(s => s.siteID.Part1 == site.siteID.Part1 && s.siteID.Part2 == site.siteID.Part2 && s.eSiteType == site.eSiteType);
            return known == null ? null : known.ip;
        }

        private void OnTreeTerminated(CqwSiteTree pSiteTree, MQS_RESULT eResult)
        {
            // Runs after a Terminate that returned true, once the tree has actually ended.
            if (m_callbackTerminate != null)
                m_callbackTerminate();
        }

        private void OnCheckedRelatedMonitors(object sender, EventArgs e)
        {
            // The monitor's mode and rect only apply to a monitor picked in the tree.
            m_comboMode.Enabled = m_Rect.Enabled = !m_chkRelatedMonitors.Checked;
            if (m_chkRelatedMonitors.Checked)
            {
                // Only the flag and text are cleared. m_display keeps the old monitor, but
                // GetCommandData skips it while the box is checked.
                m_bHasMonitor = false;
                m_txtMonitor.Text = "";
            }
            // The new state is also passed on to the subscribed callbacks.
            if (m_callbackCheckRelatedMonitorChanged != null)
                m_callbackCheckRelatedMonitorChanged(m_chkRelatedMonitors.Checked);
        }

        private void OnCheckedUnlimited(object sender, EventArgs e)
        {
            // Resetting the picker to midnight makes the stored duration 0 when the box is later
            // unchecked, so the duration check fails until a time is entered.
            if (m_chkUnlimited.Checked)
                m_dtcTime.Value = new DateTime(2000, 1, 1);
            m_dtcTime.Enabled = !m_chkUnlimited.Checked;
        }

        private void OnModeChanged(object sender, EventArgs e)
        {
            // SelectedItem can be null while the list is being cleared and refilled.
            MacroMonitorMode item = m_comboMode.SelectedItem as MacroMonitorMode;
            if (item != null)
                SetRectRange(m_Rect, item.eMode);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when there is one, then lets the base release the
            // rest.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MacroDisplayOnMonitor));
            m_grpDialog = new GroupBox();
            m_siteTree = new CqwSiteTree();
            m_lblCamera = new Label();
            m_txtCamera = new TextBox();
            m_lblMonitor = new Label();
            m_txtMonitor = new TextBox();
            m_chkRelatedMonitors = new VelverioCheckBox(m_hAttributes);
            m_lblMode = new Label();
            m_comboMode = new ComboBox();
            m_lblRect = new Label();
            m_Rect = new NumericUpDown();
            m_lblPreset = new Label();
            m_cboPreset = new ComboBox();
            m_lblAuxiliary = new Label();
            m_cboAuxiliary = new ComboBox();
            m_lblDuration = new Label();
            m_dtcTime = new DateTimePicker();
            m_chkUnlimited = new VelverioCheckBox(m_hAttributes);
            m_btnApply = new VelverioShadeButton(m_hAttributes);
            m_btnCancel = new VelverioShadeButton(m_hAttributes);
            m_grpDialog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_Rect).BeginInit();
            SuspendLayout();
            resources.ApplyResources(m_grpDialog, "m_grpDialog");
            m_grpDialog.Name = "m_grpDialog";
            m_grpDialog.TabStop = false;
            m_grpDialog.Controls.AddRange(new Control[] { m_siteTree, m_lblCamera, m_txtCamera, m_lblMonitor, m_txtMonitor, m_chkRelatedMonitors,
                m_lblMode, m_comboMode, m_lblRect, m_Rect, m_lblPreset, m_cboPreset, m_lblAuxiliary, m_cboAuxiliary, m_lblDuration, m_dtcTime,
                m_chkUnlimited, m_btnApply, m_btnCancel });
            resources.ApplyResources(m_siteTree, "m_siteTree");
            m_siteTree.Name = "m_siteTree";
            m_siteTree.BorderStyle = BorderStyle.FixedSingle;
            Label[] labels = { m_lblCamera, m_lblMonitor, m_lblMode, m_lblRect, m_lblPreset, m_lblAuxiliary, m_lblDuration };
            string[] labelNames = { "m_lblCamera", "m_lblMonitor", "m_lblMode", "m_lblRect", "m_lblPreset", "m_lblAuxiliary", "m_lblDuration" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Name = labelNames[i];
                resources.ApplyResources(labels[i], labelNames[i]);
            }
            resources.ApplyResources(m_txtCamera, "m_txtCamera");
            m_txtCamera.Name = "m_txtCamera";
            m_txtCamera.ReadOnly = true;
            resources.ApplyResources(m_txtMonitor, "m_txtMonitor");
            m_txtMonitor.Name = "m_txtMonitor";
            m_txtMonitor.ReadOnly = true;
            resources.ApplyResources(m_chkRelatedMonitors, "m_chkRelatedMonitors");
            m_chkRelatedMonitors.Name = "m_chkRelatedMonitors";
            m_chkRelatedMonitors.CheckedChanged += new EventHandler(OnCheckedRelatedMonitors);
            foreach (ComboBox combo in new[] { m_comboMode, m_cboPreset, m_cboAuxiliary })
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(m_comboMode, "m_comboMode");
            m_comboMode.Name = "m_comboMode";
            m_comboMode.SelectedIndexChanged += new EventHandler(OnModeChanged);
            resources.ApplyResources(m_Rect, "m_Rect");
            m_Rect.Name = "m_Rect";
            resources.ApplyResources(m_cboPreset, "m_cboPreset");
            m_cboPreset.Name = "m_cboPreset";
            resources.ApplyResources(m_cboAuxiliary, "m_cboAuxiliary");
            m_cboAuxiliary.Name = "m_cboAuxiliary";
            resources.ApplyResources(m_dtcTime, "m_dtcTime");
            m_dtcTime.Format = DateTimePickerFormat.Custom;
            m_dtcTime.MinDate = new DateTime(2000, 1, 1, 0, 0, 0, 0);
            m_dtcTime.Name = "m_dtcTime";
            m_dtcTime.ShowUpDown = true;
            resources.ApplyResources(m_chkUnlimited, "m_chkUnlimited");
            m_chkUnlimited.Name = "m_chkUnlimited";
            m_chkUnlimited.CheckedChanged += new EventHandler(OnCheckedUnlimited);
            resources.ApplyResources(m_btnApply, "m_btnApply");
            m_btnApply.Name = "m_btnApply";
            resources.ApplyResources(m_btnCancel, "m_btnCancel");
            m_btnCancel.Name = "m_btnCancel";
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_grpDialog);
            Name = "MacroDisplayOnMonitor";
            Load += new EventHandler(OnControlLoad);
            ((System.ComponentModel.ISupportInitialize)m_Rect).EndInit();
            m_grpDialog.ResumeLayout(false);
            m_grpDialog.PerformLayout();
            ResumeLayout(false);
        }
    }
}
