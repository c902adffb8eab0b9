/*
 * Settings page where the user picks an application target with three radio buttons, toggles a
 * logo option and sets per-monitor options in a list. Each list row keeps its VmcMonitor in Tag
 * and carries attached controls in a fixed order: target combo at index 0, resolution combo at 1,
 * font-size combo at 2 and aspect-ratio checkbox at 3. HandleRadioSelectionChanged rebuilds every
 * row's target combo so it offers only the targets valid for the chosen mode. Edits report through
 * DataHasBeenModified, and SaveData writes control state back into the monitors and rebuilds
 * m_xDocument.
 */
#region Using statements

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using ApiWinFormsBase;
using IXMEVIA.Vmc;
using WinFormEx;

using VirtualMatrixWinFormsLibrary.Properties;

#endregion

namespace VirtualMatrixWinFormsLibrary
{
    public partial class VmcConfiguration : CqwSettings, IComparer< VmcMonitor >
    {
        #region Inherited Methods

        /// <summary>
        /// Orders monitors by ascending nMonitorID; for IDs 1 and 3 the subtraction gives -2, so
        /// the first sorts earlier.
        /// </summary>
        public virtual int Compare(VmcMonitor a, VmcMonitor b)
        {
            return a.nMonitorID - b.nMonitorID;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Rows whose target combo has no selection are skipped, and when nothing matches the
        /// result is an empty list, not null.
        /// </summary>
        private List< VmcMonitor > FindMonitorsByTarget(MonitorTarget eMonitorTarget)
        {
            List< VmcMonitor > pMatchingMonitors = null;

            pMatchingMonitors = new List< VmcMonitor >();
            foreach (ListViewItemEx pItemEx in m_MonitorsList.Items)
            {
                VmcMonitor pMonitor = (VmcMonitor)pItemEx.Tag;

                // Index 0 is the target combo, the same slot SaveData and
                // HandleRadioSelectionChanged read.
                ComboBox pComboBox = (ComboBox)pItemEx.AttachedControls[0].AssociatedControl;
                if (pComboBox.SelectedItem != null)
                {
                    MonitorTarget eTarget = ((MonitorTargetComboBoxItem)pComboBox.SelectedItem).eMonitorTarget;
                    if (eTarget == eMonitorTarget)
                    {
                        pMatchingMonitors.Add(pMonitor);
                    }
                }
            }

            return pMatchingMonitors;
        }

        /// <summary>
        /// LoadXml replaces any earlier content with an empty root, so each save rebuilds the
        /// document. The application target, the logo flag and then one node per monitor are
        /// appended in that order.
        /// </summary>
        private void SaveData()
        {
            VmcMonitor pMonitor = null;
            XmlNode pTargetNode = null;
            XmlNode pLogoNode = null;
            XmlNode pMonitorNode = null;
            ComboBox pTargetCombo = null;
            ComboBox pResCombo = null;
            ComboBox pFontCombo = null;
            CheckBox pAspectCheck = null;

            // Save Target...
            VmcApplicationTarget pTarget = GetSelectedApplicationTarget();
            m_xDocument.LoadXml("<" + VmcConfigDefs.VMC_CONFIG_TAG + "/>");

            pTargetNode = m_xDocument.CreateElement(VmcConfigDefs.VMC_APPLICATION_TARGET_TAG);
            // Stored as the enum's integer value, not its name.
            pTargetNode.InnerText = ((int)pTarget).ToString();
            m_xDocument.DocumentElement.AppendChild(pTargetNode);

            // Save Logo...
            pLogoNode = m_xDocument.CreateElement(VmcConfigDefs.VMC_SHOW_LOGO_TAG);
            // Boolean.ToString writes "True" or "False".
            pLogoNode.InnerText = m_chkShowLogo.Checked.ToString();
            m_xDocument.DocumentElement.AppendChild(pLogoNode);

            foreach (ListViewItemEx pItemEx in m_MonitorsList.Items)
            {
                pMonitor = (VmcMonitor)pItemEx.Tag;

                pTargetCombo = (ComboBox)pItemEx.AttachedControls[0].AssociatedControl;
                if (pTargetCombo.SelectedItem != null)
                {
                    pMonitor.eMonitorTarget = ((MonitorTargetComboBoxItem)pTargetCombo.SelectedItem).eMonitorTarget;
                }
                else
                {
                    // With nothing selected SelectedIndex is -1, and that number is cast to
                    // MonitorTarget.
                    pMonitor.eMonitorTarget = (MonitorTarget)pTargetCombo.SelectedIndex;
                }

                pResCombo = (ComboBox)pItemEx.AttachedControls[1].AssociatedControl;
                // If no resolution is selected, the monitor keeps its earlier pResolution.
                if (pResCombo.SelectedItem != null)
                {
                    pMonitor.pResolution = (Resolution)pResCombo.SelectedItem;
                }

                pFontCombo = (ComboBox)pItemEx.AttachedControls[2].AssociatedControl;
                // The font size is taken from the item's position, so the combo's item order has
                // to match the MonitorFontSize values.
                pMonitor.eFontSize = (MonitorFontSize)pFontCombo.SelectedIndex;

                pAspectCheck = (CheckBox)pItemEx.AttachedControls[3].AssociatedControl;
                pMonitor.bMaintainAspectRatio = pAspectCheck.Checked;

                // The monitor's fields were changed in place above, so the objects in the item
                // Tags hold the saved values after this runs.
                pMonitorNode = pMonitor.ToXml(m_xDocument);
                m_xDocument.DocumentElement.AppendChild(pMonitorNode);
            }
        }

        /// <summary>
        /// Rebuilds the target choices for the current mode. VMC-only drops the two DISPLAY_
        /// resolution targets, PCRX-only drops VIRTUAL_MATRIX, and VMC+PCRX offers all of them.
        /// DISPLAY_NONE is always added last. For example, with PCRX selected the list is
        /// DISPLAY_1024, DISPLAY_1536, DISPLAY_NONE.
        /// </summary>
        private void FillComboBox(ComboBox comboBox)
        {
            MonitorTargetComboBoxItem pCurrentSelect = null;
            Boolean bIncludeVmcTarget, bIncludeResolutionTargets;

            bIncludeResolutionTargets = true;
            bIncludeVmcTarget = true;

            // Read before Items.Clear, which discards the selection.
            pCurrentSelect = (MonitorTargetComboBoxItem)comboBox.SelectedItem;

            // Switching from VMC Only...
            if (m_radioVMC.Checked == true)
            {
                bIncludeResolutionTargets = false;
            }
            // Switching to just PCRX...
            else if (m_radioPcrx.Checked == true)
            {
                bIncludeVmcTarget = false;
            }

            comboBox.Items.Clear();
            if (bIncludeResolutionTargets == true)
            {
                comboBox.Items.Add(new MonitorTargetComboBoxItem(MonitorTarget.DISPLAY_1024));
                comboBox.Items.Add(new MonitorTargetComboBoxItem(MonitorTarget.DISPLAY_1536));
            }
            if (bIncludeVmcTarget == true)
            {
                comboBox.Items.Add(new MonitorTargetComboBoxItem(MonitorTarget.VIRTUAL_MATRIX));
            }
            comboBox.Items.Add(new MonitorTargetComboBoxItem(MonitorTarget.DISPLAY_NONE));

            // Restores the earlier choice; if it is no longer offered, for example VIRTUAL_MATRIX
            // after switching to PCRX, the selection falls back to DISPLAY_NONE.
            if (pCurrentSelect != null)
            {
                SelectMonitorTargetItem(comboBox, pCurrentSelect.eMonitorTarget);
            }
            else
            {
                SelectMonitorTargetItem(comboBox, MonitorTarget.DISPLAY_NONE);
            }
        }

        /// <summary>
        /// Linear search by target value; on a miss it calls itself with DISPLAY_NONE, relying on
        /// the DISPLAY_NONE item that FillComboBox always adds.
        /// </summary>
        private void SelectMonitorTargetItem(ComboBox comboBox, MonitorTarget target)
        {
            foreach (MonitorTargetComboBoxItem pMonitorTarget in comboBox.Items)
            {
                if (pMonitorTarget.eMonitorTarget == target)
                {
                    comboBox.SelectedItem = pMonitorTarget;
                    return;
                }
            }

            SelectMonitorTargetItem(comboBox, MonitorTarget.DISPLAY_NONE);
        }

        private void HandleRadioSelectionChanged()
        {
            foreach (ListViewItemEx pItemEx in m_MonitorsList.Items)
            {
                // Rows without attached controls have no target combo to refill.
                if (pItemEx.AttachedControls.Count == 0)
                {
                    continue;
                }

                ComboBox pTargetCombo = (ComboBox)pItemEx.AttachedControls[0].AssociatedControl;
                FillComboBox(pTargetCombo);
            }

            // The logo option can be edited only while PCRX is part of the selected target.
            m_chkShowLogo.Enabled = m_radioPcrx.Checked || m_radioVmcPcrx.Checked;
        }

        #endregion

        #region Event handlers

        private void OnComboSelectionChanged(object sender, EventArgs e)
        {
            DataHasBeenModified(false);
        }

        private void OnComboMonitorTargetSelectionChanged(object sender, EventArgs e)
        {
            ComboBox pCombo = null;
            ListViewItemEx pItemEx = null;
            ComboBox pResolutionCombo = null;
            CheckBox pAspectRatioCheck = null;
            Boolean bEnableResAndAspect = false;

            pCombo = (ComboBox)sender;
            // Each target combo's Tag holds its owning list item, which gives access to the
            // sibling controls in the same row.
            pItemEx = (ListViewItemEx)pCombo.Tag;

            MonitorTargetComboBoxItem pTargetItem = (MonitorTargetComboBoxItem)pCombo.SelectedItem;
            
            // Resolution and aspect ratio apply only to VIRTUAL_MATRIX; for any other target both
            // controls are disabled.
            if (pTargetItem.eMonitorTarget == MonitorTarget.VIRTUAL_MATRIX)
            {
                bEnableResAndAspect = true;
            }

            pResolutionCombo = (ComboBox)pItemEx.AttachedControls[1].AssociatedControl;
            pResolutionCombo.Enabled = bEnableResAndAspect;
            pAspectRatioCheck = (CheckBox)pItemEx.AttachedControls[3].AssociatedControl;
            pAspectRatioCheck.Enabled = bEnableResAndAspect;

            DataHasBeenModified(false);
        }

        private void OnAspectRatioCheckedChanged(object sender, EventArgs e)
        {
            DataHasBeenModified(false);
        }

        #endregion
    }
}
