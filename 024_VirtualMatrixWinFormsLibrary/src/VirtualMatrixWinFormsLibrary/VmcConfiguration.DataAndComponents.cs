/*
 * Backs a monitor configuration form by moving settings between an XML document and a list view
 * with one row per monitor. LoadData reads the application target, the operating system version,
 * the monitors and the logo flag from m_xDocument, then builds each row with four attached
 * editors: target, resolution, font size and aspect ratio. SaveData reads those editors back into
 * each row's VmcMonitor and rebuilds the document from scratch. The radio buttons decide which
 * monitor targets FillComboBox offers, so LoadData sets the radios before it builds any row, and
 * HandleRadioSelectionChanged refills every target combo when they change. Each editor's Tag holds
 * its row, and each row's Tag holds its VmcMonitor, so handlers can reach sibling editors and the
 * monitor data.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

using ApiWinFormsBase;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
    public partial class VmcConfiguration : CqwSettings, IComparer<VmcMonitor>
    {
        /// <summary>
        /// Used by Array.Sort in LoadData to order monitors by ascending nMonitorID; for a=2 and
        /// b=0 the result is 2, so b sorts first.
        /// </summary>
        public virtual int Compare(VmcMonitor a, VmcMonitor b)
        {
            return a.nMonitorID - b.nMonitorID;
        }

        #region Private Methods

        /// <summary>
        /// Falls back to ePcrx when neither of the other two radios is checked.
        /// </summary>
        private VmcApplicationTarget GetSelectedApplicationTarget()
        {
            if (m_radioVMC.Checked)
                return VmcApplicationTarget.eVMC;
            else if (m_radioVmcPcrx.Checked)
                return VmcApplicationTarget.eVmcAndPcrx;
            else
                return VmcApplicationTarget.ePcrx;
        }

        /// <summary>
        /// Collects the monitors whose row currently selects eMonitorTarget in its target combo, in
        /// list order, and returns an empty list if none match. Rows with no selected target are
        /// skipped.
        /// </summary>
        private List<VmcMonitor> FindMonitorsByTarget(MonitorTarget eMonitorTarget)
        {
            List<VmcMonitor> aMonitors = new List<VmcMonitor>();

            foreach (ListViewItemEx wxItem in m_MonitorsList.Items)
            {
                VmcMonitor wxVmcMonitor = (VmcMonitor) wxItem.Tag;
                // Attached control 0 is the target combo, because LoadData adds it first.
                ComboBox wxComboBoxTarget = (ComboBox)wxItem.AttachedControls[0].AssociatedControl;

                if (wxComboBoxTarget.SelectedItem != null)
                {
                    MonitorTargetComboBoxItem wxSelectedItem = (MonitorTargetComboBoxItem)wxComboBoxTarget.SelectedItem;

                    if (wxSelectedItem.eMonitorTarget == eMonitorTarget)
                    {
                        aMonitors.Add(wxVmcMonitor);
                    }
                }
            }

            return aMonitors;
        }

        /// <summary>
        /// The caller's flag is set to true when a stored value had to be replaced during loading,
        /// so the form can treat the data as changed.
        /// </summary>
        private unsafe void LoadData(bool* bDataChanged)
        {
            System.Xml.XmlNode wxConfigData = m_xDocument.DocumentElement;

            VmcApplicationTarget eVMCTarget = VmcApplicationTarget.eVMC;

            // A missing target node leaves the default eVMC.
            XmlNode wxVMCTargetNode = wxConfigData.SelectSingleNode(VmcConfigDefs.VMC_APPLICATION_TARGET_TAG);

            if (wxVMCTargetNode != null)
            {
                eVMCTarget = (VmcApplicationTarget) Convert.ToUInt32(wxVMCTargetNode.InnerText);
            }

            Version wxOSVersion;
            // A stored version takes precedence; without one, the version of the running system is
            // used.
            XmlNode wxOSVersionNode = wxConfigData.SelectSingleNode(VmcConfigDefs.VMC_OPERATING_SYSTEM_TAG);

            if (wxOSVersionNode != null)
            {
                wxOSVersion = new Version(wxOSVersionNode.InnerText);
            }
            else
            {
                wxOSVersion = System.Environment.OSVersion.Version;
            }

            // Versions above 6.0 allow all three targets; for example, 6.1 passes and 6.0 does
            // not. Older versions force the VMC radio and disable the other two.
            if (wxOSVersion.Major > 6 || (wxOSVersion.Major == 6 && wxOSVersion.Minor > 0))
            {
                switch (eVMCTarget)
                {
                case VmcApplicationTarget.eVMC:
                    m_radioVMC.Checked = true;
                    break;
                case VmcApplicationTarget.ePcrx:
                    m_radioPcrx.Checked = true;
                    break;
                case VmcApplicationTarget.eVmcAndPcrx:
                    m_radioVmcPcrx.Checked = true;
                    break;
                default:
                    break;
                }
            }
            else
            {
                m_radioVMC.Checked = true;
                m_radioVmcPcrx.Enabled = false;
                m_radioPcrx.Enabled = false;
            }

            // Monitors are sorted by ID before rows are built, so the list, and the order SaveData
            // writes them back in, follows monitor ID rather than document order.
            XmlNodeList wxMonitors = wxConfigData.SelectNodes(VmcConfigDefs.VMC_MONITOR_TAG);
            int monitorCount = wxMonitors.Count;
            VmcMonitor[] aSortedMonitors = new VmcMonitor[monitorCount];

            for(int i = 0; i < monitorCount; ++i)
            {
                aSortedMonitors[i] = new VmcMonitor();

                aSortedMonitors[i].FromXml(wxMonitors[i]);
            }

            Array.Sort(aSortedMonitors, this);

            for(int i = 0; i < monitorCount; ++i)
            {
                VmcMonitor wxVmcMonitor = aSortedMonitors[i];

                List<ListViewItemControl> wxMonitorControls = new List<ListViewItemControl>();
                ComboBox wxComboBoxTarget = new ComboBox();
                wxComboBoxTarget.DropDownStyle = ComboBoxStyle.DropDownList;
                wxComboBoxTarget.Width = m_colMonitorTarget.Width;
                // FillComboBox reads the radios checked above to decide which targets to offer.
                // The combo is empty at this point, so it first selects eNone and the next line
                // picks the stored target, or eNone if the current mode does not offer it.
                FillComboBox(wxComboBoxTarget);
                SelectMonitorTargetItem(wxComboBoxTarget, wxVmcMonitor.eMonitorTarget);
                // The handler is attached only after the initial selection is made, so building
                // the row does not report a modification.
                wxComboBoxTarget.SelectedIndexChanged += new EventHandler(OnComboMonitorTargetSelectionChanged);
                wxMonitorControls.Add(new ListViewItemControl(wxComboBoxTarget, m_colMonitorTarget.Index));

                ComboBox wxComboBoxResolution = new ComboBox();
                wxComboBoxResolution.DropDownStyle = ComboBoxStyle.DropDownList;
                wxComboBoxResolution.Width = m_colResolution.Width;
                wxComboBoxResolution.SelectedIndexChanged += new EventHandler(OnComboSelectionChanged);

                foreach(Resolution wxResolution in wxVmcMonitor.aAvailableResolutions)
                {
                    // Only resolutions reaching 1024 wide or 768 high are offered; for example,
                    // 800x600 is dropped and 1280x720 is kept. If the monitor's current resolution
                    // is filtered out, nothing is selected and SaveData leaves pResolution
                    // unchanged.
                    if (wxResolution.nWidth >= 1024 || wxResolution.nHeight >= 768)
                    {
                        wxComboBoxResolution.Items.Add(wxResolution);
    
                        Resolution wxSolution = wxVmcMonitor.pResolution;

                        if (wxResolution.nWidth == wxSolution.nWidth && wxResolution.nHeight == wxSolution.nHeight)
                        {
                            wxComboBoxResolution.SelectedItem = wxResolution;
                        }
                    }
                }

                wxMonitorControls.Add(new ListViewItemControl(wxComboBoxResolution, m_colResolution.Index));

                ComboBox wxComboBoxFontSize = new ComboBox();
                // The item order must match the numeric values of MonitorFontSize, because the
                // enum value is used directly as the index here and SaveData casts SelectedIndex
                // back to the enum.
                wxComboBoxFontSize.Items.Add(StringTable.LoadString("IDS_VERY_SMALL"));
                wxComboBoxFontSize.Items.Add(StringTable.LoadString("IDS_SMALL"));
                wxComboBoxFontSize.Items.Add(StringTable.LoadString("IDS_MEDIUM"));
                wxComboBoxFontSize.Items.Add(StringTable.LoadString("IDS_LARGE"));
                wxComboBoxFontSize.Items.Add(StringTable.LoadString("IDS_VERY_LARGE"));

                wxComboBoxFontSize.DropDownStyle = ComboBoxStyle.DropDownList;
                wxComboBoxFontSize.Width = m_colFontSize.Width;
                // Font size and aspect ratio apply only to monitors targeting ePcrx;
                // OnComboMonitorTargetSelectionChanged keeps this rule when the target changes.
                wxComboBoxFontSize.Enabled = wxVmcMonitor.eMonitorTarget == MonitorTarget.ePcrx;
                int index = (int) wxVmcMonitor.eFontSize;

                // An out-of-range stored size, such as 7 with five entries, falls back to the
                // first entry and flags the data as changed.
                if (index < wxComboBoxFontSize.Items.Count)
                {
                    wxComboBoxFontSize.SelectedIndex = index;
                }
                else
                {
                    wxComboBoxFontSize.SelectedIndex = 0;
                    *bDataChanged = true;
                }

                wxComboBoxFontSize.SelectedIndexChanged += new EventHandler(OnComboSelectionChanged);
                wxMonitorControls.Add(new ListViewItemControl(wxComboBoxFontSize, m_colFontSize.Index));

                CheckBox wxMaintainAspect = new CheckBox();
                wxMaintainAspect.Text = StringTable.LoadString("IDS_MAINTAIN_ASPECT_RATIO");
                wxMaintainAspect.Checked = wxVmcMonitor.bMaintainAspectRatio;
                wxMaintainAspect.Width = m_colAspectRatio.Width;
                wxMaintainAspect.Enabled = wxVmcMonitor.eMonitorTarget == MonitorTarget.ePcrx;
                wxMaintainAspect.CheckedChanged += new EventHandler(OnAspectRatioCheckedChanged);
                wxMonitorControls.Add(new ListViewItemControl(wxMaintainAspect, m_colAspectRatio.Index, ContentAlignment.MiddleCenter));

                string strMonitorID;
                if (wxVmcMonitor.bIsValid)
                {
                    // IDs are shown one-based, so monitor 0 appears as "1", or as "1
                    // (Disconnected)" when bIsValid is false.
                    strMonitorID = string.Format("{0}", wxVmcMonitor.nMonitorID + 1);
                }
                else
                {
                    strMonitorID = string.Format("{0} (Disconnected)", wxVmcMonitor.nMonitorID + 1);
                }

                ListViewItemEx wxMonitorItem = new ListViewItemEx(strMonitorID, wxMonitorControls);

                wxMonitorItem.Tag = wxVmcMonitor;

                // Every editor points back to its row so the shared event handlers can find the
                // sibling editors through AttachedControls.
                wxComboBoxTarget.Tag = wxMonitorItem;
                wxComboBoxResolution.Tag = wxMonitorItem;
                wxComboBoxFontSize.Tag = wxMonitorItem;
                wxMaintainAspect.Tag = wxMonitorItem;

                m_MonitorsList.AddItem(wxMonitorItem);
            }

            XmlNode wxShowLogoNode = wxConfigData.SelectSingleNode(VmcConfigDefs.VMC_SHOW_LOGO_TAG);

            // A missing logo node defaults to showing the logo.
            if (wxShowLogoNode == null)
            {
                m_chkShowLogo.Checked = true;
            }
            else
            {
                m_chkShowLogo.Checked = Convert.ToBoolean(wxShowLogoNode.InnerText);
            }

            // The logo option is enabled only when a Pcrx target is selected, matching
            // HandleRadioSelectionChanged.
            m_chkShowLogo.Enabled = m_radioVmcPcrx.Checked || m_radioPcrx.Checked;
        }

        private void SaveData()
        {
            VmcApplicationTarget eTarget = GetSelectedApplicationTarget();

            // Replaces the whole document with an empty root element, so every setting below must
            // be appended again, including each monitor.
            m_xDocument.LoadXml("<" + VmcConfigDefs.VMC_CONFIG_TAG + "/>");

            XmlNode wxAppTarget = m_xDocument.CreateElement(VmcConfigDefs.VMC_APPLICATION_TARGET_TAG);
            wxAppTarget.InnerText = ((int) eTarget).ToString();
            m_xDocument.DocumentElement.AppendChild(wxAppTarget);

            XmlNode wxXmlNode = m_xDocument.CreateElement(VmcConfigDefs.VMC_SHOW_LOGO_TAG);
            wxXmlNode.InnerText = m_chkShowLogo.Checked.ToString();
            m_xDocument.DocumentElement.AppendChild(wxXmlNode);

            foreach (ListViewItemEx wxItem in m_MonitorsList.Items)
            {
                VmcMonitor wxVmcMonitor = (VmcMonitor)wxItem.Tag;
                ComboBox wxComboBoxTarget = (ComboBox)wxItem.AttachedControls[0].AssociatedControl;

                if (wxComboBoxTarget.SelectedItem != null)
                {
                    MonitorTargetComboBoxItem wxSelectedItem = (MonitorTargetComboBoxItem)wxComboBoxTarget.SelectedItem;

                    wxVmcMonitor.eMonitorTarget = wxSelectedItem.eMonitorTarget;
                }
                else
                {
                    // When no target is selected, SelectedIndex is cast to MonitorTarget instead
                    // of reading an item.
                    wxVmcMonitor.eMonitorTarget = (MonitorTarget)wxComboBoxTarget.SelectedIndex;
                }

                ComboBox wxComboBoxResolution = (ComboBox)wxItem.AttachedControls[1].AssociatedControl;

                if (wxComboBoxResolution.SelectedItem != null)
                {
                   // When no resolution is selected, the monitor keeps the resolution it was
                   // loaded with.
                   wxVmcMonitor.pResolution = (Resolution) wxComboBoxResolution.SelectedItem;
                }

                ComboBox wxComboFontSize = (ComboBox)wxItem.AttachedControls[2].AssociatedControl;
                // Depends on the combo's item order matching the MonitorFontSize values, as set up
                // in LoadData.
                wxVmcMonitor.eFontSize = (MonitorFontSize)wxComboFontSize.SelectedIndex;

                CheckBox wxCheckMaintain = (CheckBox)wxItem.AttachedControls[3].AssociatedControl;
                wxVmcMonitor.bMaintainAspectRatio = wxCheckMaintain.Checked;

                // Each monitor is serialized by VmcMonitor itself and appended in list order.
                XmlNode wxMonitor = wxVmcMonitor.ToXml(m_xDocument);
                m_xDocument.DocumentElement.AppendChild(wxMonitor);
            }
        }

        /// <summary>
        /// Rebuilds the target choices from the radios and keeps the previous selection when it is
        /// still offered, otherwise it selects eNone. The VMC mode offers eVMC, eMap and eNone; the
        /// Pcrx mode offers ePcrx and eNone; the combined mode offers all four.
        /// </summary>
        private void FillComboBox(ComboBox comboBox)
        {
            bool bAddSetting = true;
            bool bAddVmc = true;

            // The current selection is captured before Items.Clear discards it.
            MonitorTargetComboBoxItem wxCurrent = (MonitorTargetComboBoxItem)comboBox.SelectedItem;

            if (m_radioVMC.Checked)
            {
                bAddVmc = false;
            }
            else if (m_radioPcrx.Checked)
            {
                bAddSetting = false;
            }

            comboBox.Items.Clear();

            if (bAddSetting)
            {
                comboBox.Items.Add(new MonitorTargetComboBoxItem(MonitorTarget.eVMC));
                comboBox.Items.Add(new MonitorTargetComboBoxItem(MonitorTarget.eMap));
            }

            if (bAddVmc)
            {
                comboBox.Items.Add(new MonitorTargetComboBoxItem(MonitorTarget.ePcrx));
            }

            comboBox.Items.Add(new MonitorTargetComboBoxItem(MonitorTarget.eNone));

            if (wxCurrent != null)
            {
                SelectMonitorTargetItem(comboBox, wxCurrent.eMonitorTarget);
            }
            else
            {
                SelectMonitorTargetItem(comboBox, MonitorTarget.eNone);
            }
        }

        /// <summary>
        /// Selects the first item whose target matches and falls back to eNone when none does.
        /// FillComboBox always adds eNone, so on combos it has filled the fallback call finds that
        /// item and the recursion ends after one level.
        /// </summary>
        private void SelectMonitorTargetItem(ComboBox comboBox, MonitorTarget target)
        {
            foreach (MonitorTargetComboBoxItem item in comboBox.Items)
            {
                if (item.eMonitorTarget == target)
                {
                    comboBox.SelectedItem = item;

                    return;
                }
            }

            SelectMonitorTargetItem(comboBox, MonitorTarget.eNone);
        }

        private void HandleRadioSelectionChanged()
        {
           //Refills combo boxes
            foreach (ListViewItemEx item in m_MonitorsList.Items)
            {
                // Rows without attached editors are skipped; for other rows, control 0 is the
                // target combo.
                if (item.AttachedControls.Count > 0)
                {
                    ComboBox comboBox = (ComboBox)item.AttachedControls[0].AssociatedControl;

                    FillComboBox(comboBox);
                }
            }

            if (m_radioPcrx.Checked || m_radioVmcPcrx.Checked)
            {
                m_chkShowLogo.Enabled = true;
            }
            else
            {
                m_chkShowLogo.Enabled = false;
            }
        }

        #endregion

        #region Private Event Handlers

        private void OnComboSelectionChanged(object sender, EventArgs e)
        {
            DataHasBeenModified(false);
        }

        private void OnComboMonitorTargetSelectionChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            ListViewItemEx parentItem = (ListViewItemEx)comboBox.Tag;
            MonitorTargetComboBoxItem selectedItem = (MonitorTargetComboBoxItem)comboBox.SelectedItem;

            // Enables font size (control 2) and aspect ratio (control 3) only for ePcrx, using the
            // order in which LoadData attached the editors.
            bool bEnable = (selectedItem.eMonitorTarget == MonitorTarget.ePcrx);

            ((ComboBox)parentItem.AttachedControls[2].AssociatedControl).Enabled = bEnable;
            ((CheckBox)parentItem.AttachedControls[3].AssociatedControl).Enabled = bEnable;
            DataHasBeenModified(false);
        }

        private void OnAspectRatioCheckedChanged(object sender, EventArgs e)
        {
            DataHasBeenModified(false);
        }

        #endregion

        #region Component Designer

        /// <summary>
        /// Builds the form's controls. Text, size and position come from the form's resources
        /// through ApplyResources. The radio, checkbox and button Click events and the form's Load
        /// event are wired to handlers defined elsewhere in the class. Layout is suspended while
        /// the controls are added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VmcConfiguration));
            m_grpApplicationTarget = new GroupBox();
            m_radioPcrx = new RadioButton();
            m_radioVmcPcrx = new RadioButton();
            m_radioVMC = new RadioButton();
            m_grpGeneral = new GroupBox();
            m_chkShowLogo = new CheckBox();
            m_grpMonitors = new GroupBox();
            m_MonitorsList = new VelverioListViewEx();
            m_colMonitorID = new ColumnHeader();
            m_colMonitorTarget = new ColumnHeader();
            m_colResolution = new ColumnHeader();
            m_colFontSize = new ColumnHeader();
            m_colAspectRatio = new ColumnHeader();
            m_ImageList = new ImageList(components);
            m_btnOK = new VelverioShadeButton();
            m_btnCancel = new VelverioShadeButton();
            m_btnIdentify = new VelverioShadeButton();
            m_grpApplicationTarget.SuspendLayout();
            m_grpGeneral.SuspendLayout();
            m_grpMonitors.SuspendLayout();
            SuspendLayout();
            //
            // m_grpApplicationTarget
            //
            m_grpApplicationTarget.Controls.Add(m_radioPcrx);
            m_grpApplicationTarget.Controls.Add(m_radioVmcPcrx);
            m_grpApplicationTarget.Controls.Add(m_radioVMC);
            resources.ApplyResources(m_grpApplicationTarget, "m_grpApplicationTarget");
            m_grpApplicationTarget.Name = "m_grpApplicationTarget";
            m_grpApplicationTarget.TabStop = false;
            //
            // m_radioPcrx
            //
            resources.ApplyResources(m_radioPcrx, "m_radioPcrx");
            m_radioPcrx.Name = "m_radioPcrx";
            m_radioPcrx.TabStop = true;
            m_radioPcrx.UseVisualStyleBackColor = true;
            m_radioPcrx.Click += new EventHandler(OnRadioPcrx);
            //
            // m_radioVmcPcrx
            //
            resources.ApplyResources(m_radioVmcPcrx, "m_radioVmcPcrx");
            m_radioVmcPcrx.Name = "m_radioVmcPcrx";
            m_radioVmcPcrx.TabStop = true;
            m_radioVmcPcrx.UseVisualStyleBackColor = true;
            m_radioVmcPcrx.Click += new EventHandler(OnRadioVmcPcrx);
            //
            // m_radioVMC
            //
            resources.ApplyResources(m_radioVMC, "m_radioVMC");
            m_radioVMC.Name = "m_radioVMC";
            m_radioVMC.TabStop = true;
            m_radioVMC.UseVisualStyleBackColor = true;
            m_radioVMC.Click += new EventHandler(OnRadioVmc);
            //
            // m_grpGeneral
            //
            m_grpGeneral.Controls.Add(m_btnIdentify);
            m_grpGeneral.Controls.Add(m_chkShowLogo);
            m_grpGeneral.Controls.Add(m_grpMonitors);
            m_grpGeneral.Controls.Add(m_grpApplicationTarget);
            resources.ApplyResources(m_grpGeneral, "m_grpGeneral");
            m_grpGeneral.Name = "m_grpGeneral";
            m_grpGeneral.TabStop = false;
            //
            // m_chkShowLogo
            //
            resources.ApplyResources(m_chkShowLogo, "m_chkShowLogo");
            m_chkShowLogo.Name = "m_chkShowLogo";
            m_chkShowLogo.UseVisualStyleBackColor = true;
            m_chkShowLogo.Click += new EventHandler(OnCheckShowLogo);
            //
            // m_grpMonitors
            //
            m_grpMonitors.Controls.Add(m_MonitorsList);
            resources.ApplyResources(m_grpMonitors, "m_grpMonitors");
            m_grpMonitors.Name = "m_grpMonitors";
            m_grpMonitors.TabStop = false;
            //
            // m_MonitorsList
            //
            m_MonitorsList.Columns.AddRange(new ColumnHeader[] {
                m_colMonitorID,
                m_colMonitorTarget,
                m_colResolution,
                m_colFontSize,
                m_colAspectRatio});
            resources.ApplyResources(m_MonitorsList, "m_MonitorsList");
            m_MonitorsList.FullRowSelect = true;
            m_MonitorsList.GridLines = true;
            m_MonitorsList.HideSelection = false;
            m_MonitorsList.MaxLabelEditLength = 256;
            m_MonitorsList.Name = "m_MonitorsList";
            m_MonitorsList.OwnerDraw = true;
            m_MonitorsList.SmallImageList = m_ImageList;
            m_MonitorsList.UseCompatibleStateImageBehavior = false;
            m_MonitorsList.View = View.Details;
            //
            // columns
            //
            resources.ApplyResources(m_colMonitorID, "m_colMonitorID");
            resources.ApplyResources(m_colMonitorTarget, "m_colMonitorTarget");
            resources.ApplyResources(m_colResolution, "m_colResolution");
            resources.ApplyResources(m_colFontSize, "m_colFontSize");
            resources.ApplyResources(m_colAspectRatio, "m_colAspectRatio");
            //
            // m_ImageList
            //
            m_ImageList.ImageStream = (ImageListStreamer)resources.GetObject("m_ImageList.ImageStream");
            m_ImageList.TransparentColor = Color.Transparent;
            m_ImageList.Images.SetKeyName(0, "Monitor");
            //
            // m_btnOK
            //
            resources.ApplyResources(m_btnOK, "m_btnOK");
            m_btnOK.Name = "m_btnOK";
            m_btnOK.UseVisualStyleBackColor = true;
            m_btnOK.Click += new EventHandler(OnButtonOk);
            //
            // m_btnCancel
            //
            resources.ApplyResources(m_btnCancel, "m_btnCancel");
            m_btnCancel.Name = "m_btnCancel";
            m_btnCancel.UseVisualStyleBackColor = true;
            m_btnCancel.Click += new EventHandler(OnButtonCancel);
            //
            // m_btnIdentify
            //
            resources.ApplyResources(m_btnIdentify, "m_btnIdentify");
            m_btnIdentify.Name = "m_btnIdentify";
            m_btnIdentify.UseVisualStyleBackColor = true;
            m_btnIdentify.Click += new EventHandler(OnButtonIdentify);
            //
            // VmcConfiguration
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            ControlBox = false;
            Controls.Add(m_btnCancel);
            Controls.Add(m_btnOK);
            Controls.Add(m_grpGeneral);
            FormBorderStyle = FormBorderStyle.None;
            Name = "VmcConfiguration";
            ShowIcon = false;
            ShowInTaskbar = false;
            Load += new EventHandler(VmcConfiguration_Load);
            m_grpApplicationTarget.ResumeLayout(false);
            m_grpApplicationTarget.PerformLayout();
            m_grpGeneral.ResumeLayout(false);
            m_grpGeneral.PerformLayout();
            m_grpMonitors.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Disposes the designer container, which owns m_ImageList, before the base class disposes
        /// the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Wraps a MonitorTarget for the target combo; the combo displays each item through
        /// ToString, and the code reads eMonitorTarget back from the selected item.
        /// </summary>
        private class MonitorTargetComboBoxItem
        {
            public MonitorTarget eMonitorTarget;

            public MonitorTargetComboBoxItem(MonitorTarget target)
            {
                eMonitorTarget = target;
            }

            /// <summary>
            /// Maps each target to its localized label and returns an empty string for any value
            /// not listed.
            /// </summary>
            public override string ToString()
            {
                switch (eMonitorTarget)
                {
                case MonitorTarget.eNone:
                    return StringTable.LoadString("IDS_NONE");
                case MonitorTarget.eVMC:
                    return StringTable.LoadString("IDS_VIRTUAL_MATRIX");
                case MonitorTarget.eMap:
                    return StringTable.LoadString("IDS_MAPS");
                case MonitorTarget.ePcrx:
                    return StringTable.LoadString("IDS_PCRX");
                default:
                    return "";
                }
            }
        }

        #endregion
    }
}
