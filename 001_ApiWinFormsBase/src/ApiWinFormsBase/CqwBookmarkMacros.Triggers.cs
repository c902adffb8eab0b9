/*
 * Manages the trigger list of the alarm and macro triggers dialog. Add opens one wizard at a time,
 * has it check names through OnValidateTriggerName, and on OK adds the returned node to both the
 * list and the settings document. Duplicate copies the selected trigger's XML under a name no
 * trigger holds. Every change ends with ModifyCurrentRecord(true). OnModifyCurrentRecord passes
 * the reply to the base only while IsKeepLocked is false.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using WinFormEx;

namespace ApiWinFormsBase
{
    /// <summary>
    /// The rest of the alarm and macro triggers dialog: Add (through the wizard), Edit, Duplicate,
    /// Delete and Delete all; each change is saved into the bookmark settings at once and the
    /// dialog stays open (ModifyCurrentRecord(true)); OK closes it.
    /// </summary>
    public partial class CqwBookmarkMacros
    {
        protected override void OnModifyCurrentRecord(e_CQ_RESULT eResult)
        {
            if (!IsKeepLocked())
                base.OnModifyCurrentRecord(eResult);
        }

        private unsafe void OnCheckAdd(object sender, EventArgs e)
        {
            // While a wizard is already open, a second Add does nothing.
            if (m_pWizardManager != null)
                return;
            SetAddMode();
            m_pWizardManager = new CqwBookmarkAlarmMacrosWizard(m_hAttributes, m_siteParams.ToString(), "",
                m_pListOfDbFields, m_pMoreInfoGetListOfMacros, m_pRecorder);
            m_pWizardManager.OnQueryTriggerNameExistance += new CqwBookmarkAlarmMacrosWizard.QueryTriggerNameExistanceHandler(OnValidateTriggerName);
            if (m_pWizardManager.ShowDialog(this) == DialogResult.OK)
            {
                XmlNode xUserSelectionNode = m_pWizardManager.GetUserSelection();
                AddItemToList(xUserSelectionNode);
                AddItemToSettingsDoc(xUserSelectionNode);
                DataHasBeenModified(true);
                ModifyCurrentRecord(true);
            }
            // The wizard is disposed whether or not OK was chosen. IsForceClosingMode is checked
            // only after the wizard is gone, so a force close never happens with the wizard still
            // open.
            m_pWizardManager.Dispose();
            m_pWizardManager = null;
            SetReadyMode();
            if (IsForceClosingMode())
                base.ForceCloseDialog();
        }

        private void OnCheckEdit(object sender, EventArgs e)
        {
            if (m_listDefinitions.SelectedItems.Count > 0)
                EditItem(m_listDefinitions.SelectedItems[0]);
            else
                SetReadyMode();
        }

        /// <summary>A copy of the selected trigger under a free name ("Copy of ...").</summary>
        private void OnButtonDuplicate(object sender, EventArgs e)
        {
            if (m_listDefinitions.SelectedItems.Count == 0)
                return;
            XmlDocument xCopy = new XmlDocument();
            // The copy is parsed from the item's Tag string, so the selected trigger itself is not
            // changed.
            xCopy.LoadXml((string)m_listDefinitions.SelectedItems[0].Tag);
            XmlNode xName = xCopy.DocumentElement.SelectSingleNode("TriggerName");
            // A trigger without a TriggerName element gets an empty one, so its copy is named
            // "Copy of " followed by nothing.
            if (xName == null)
                xName = xCopy.DocumentElement.AppendChild(xCopy.CreateElement("TriggerName"));
            string sName = "Copy of " + xName.InnerText;
            m_eCurrentMode = DialogMode.eAdd;
            // For example, if "Copy of A" is taken, the loop tries "Copy (2) of A", then "Copy (3)
            // of A", until OnValidateTriggerName returns false.
            for (int i = 2; OnValidateTriggerName(sName); i++)
                sName = string.Format("Copy ({0}) of {1}", i, xName.InnerText);
            xName.InnerText = sName;
            AddItemToList(xCopy.DocumentElement);
            AddItemToSettingsDoc(xCopy.DocumentElement);
            DataHasBeenModified(true);
            ModifyCurrentRecord(true);
            SetReadyMode();
        }

        private void OnButtonDelete(object sender, EventArgs e)
        {
            if (m_listDefinitions.SelectedItems.Count == 0)
                return;
            m_listDefinitions.Items.Remove(m_listDefinitions.SelectedItems[0]);
            // Delete and Delete all change only the list view; SaveChanges then calls SaveData,
            // refreshes the info box and saves the record.
            SaveChanges();
        }

        private void OnButtonDeleteAll(object sender, EventArgs e)
        {
            if (VelverioMsgBox.Show(CqwStringTable.LoadString("IDS_DELETE_ALL_TRIGGERS"), CqwStringTable.LoadString("IDS_ALARM_MACRO_TRIGGERS"),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) != DialogResult.Yes)
                return;
            m_listDefinitions.Items.Clear();
            SaveChanges();
        }

        private void SaveChanges()
        {
            SaveData();
            UpdateInfoBox();
            DataHasBeenModified(false);
            ModifyCurrentRecord(true);
            SetReadyMode();
        }
    }
}
