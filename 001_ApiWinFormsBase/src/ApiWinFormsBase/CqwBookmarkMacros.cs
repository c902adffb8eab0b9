/*
 * Shows the alarm and macro triggers stored in the bookmark settings XML as rows of a list view,
 * and lets the user edit them through a modal wizard. On activation it loads the database fields,
 * then builds one row per AlarmAndMacroCondition element. Each row's Tag holds that element's
 * outer XML string; this is the link between the row and the settings document. The mode enum
 * decides which buttons are enabled and how the wizard's trigger-name check treats the item being
 * edited. Native macro-list blocks from OnReplyGetListOfMacros stay owned here until they are
 * replaced or freed during disposal.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using WinFormEx;

namespace ApiWinFormsBase
{
    public partial class CqwBookmarkMacros : CqwBookmarkSettingsDialog
    {
        /// <summary>
        /// Ready is the idle state. Add and Edit disable the delete and duplicate buttons and
        /// change how OnValidateTriggerName counts duplicate names.
        /// </summary>
        private enum DialogMode
        {
            eReady,
            eAdd,
            eEdit
        }

        /// <summary>
        /// Filled on activation from the database configuration and passed to each wizard; an empty
        /// list stops activation.
        /// </summary>
        private List<BookmarkDbField> m_pListOfDbFields = null;
        /// <summary>
        /// Native block owned by this dialog. It is freed when a newer reply replaces it or in
        /// ReleaseNativeResources, and it is handed to the wizard as the macro choices.
        /// </summary>
        private unsafe s_QS_MoreInfoGetListOfMacros* m_pMoreInfoGetListOfMacros = null;
        /// <summary>
        /// Non-null only while EditItem is showing the wizard. ForceCloseDialog uses it to close
        /// the wizard instead of the dialog, and EditItem uses it to refuse a second wizard.
        /// </summary>
        private CqwBookmarkAlarmMacrosWizard m_pWizardManager = null;
        private DialogMode m_eCurrentMode = CqwBookmarkMacros.DialogMode.eReady;
        /// <summary>
        /// The row under edit, which OnValidateTriggerName skips in edit mode so the row's own name
        /// is not counted as a duplicate.
        /// </summary>
        private ListViewItem m_pEditedItem = null;

        /// <summary>
        /// The dialog title passed to the base class comes from the same string resource as the
        /// warning box caption.
        /// </summary>
        public unsafe CqwBookmarkMacros(CqRecorder* pRecorder, VelverioAttributes hAttributes)
            : base(pRecorder, hAttributes, CqwStringTable.LoadString("IDS_ALARM_MACRO_TRIGGERS"))
        {
            // If InitializeComponent throws, bOk stays false, so the finally block disposes the
            // half-built form before the exception propagates.
            bool bOk = false;
            try
            {
                InitializeComponent();
                m_bGetBookmarkDbConfig = true;
                bOk = true;
            }
            finally
            {
                if (bOk == false)
                {
                    base.Dispose(true);
                }
            }
        } // constructor


        /// <summary>
        /// On a failed result the dialog tries DeactivateEx and closes itself directly only when
        /// that also fails. OnDeactivateBookmarkSettingsDialog closes the dialog in any case.
        /// </summary>
        protected override unsafe void OnActivateBookmarkSettingsDialog(e_CQ_RESULT eResult)
        {
            if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
            {
                if (DeactivateEx() != e_CQ_RESULT.eCQ_SUCCEED)
                {
                    this.Close();
                }
                return;
            }

            // Without fields the wizard has nothing to build conditions from, so an empty list
            // warns the user and deactivates exactly as a failed result does.
            m_pListOfDbFields = CqwBookmarkUtil.ReadDbFieldsFromMoreInfo(m_pMoreInfoGetBookmarkDatabaseConfiguration);
            CqwBookmarkUtil.EmitUnQueryFields(m_pListOfDbFields);

            if (m_pListOfDbFields.Count == 0)
            {
                VelverioMsgBox.Show(CqwStringTable.LoadString("IDS_NO_DB_FIELDS_FOR_TRIGGERS"),
                    CqwStringTable.LoadString("IDS_ALARM_MACRO_TRIGGERS"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                if (DeactivateEx() != e_CQ_RESULT.eCQ_SUCCEED)
                {
                    this.Close();
                }
                return;
            }

            // Row order follows the element order in the settings document, and SaveData later
            // writes the elements back in row order.
            foreach (System.Xml.XmlNode xItemNode in this.m_xDocument.DocumentElement.SelectNodes("AlarmAndMacroCondition"))
            {
                AddItemToList(xItemNode);
            }

            // Ready mode is set after the rows exist so that the Delete All button reflects the
            // loaded count. DropModification runs last so that loading is not counted as a user
            // change.
            SetReadyMode();
            DropModification();

        } // OnActivateBookmarkSettingsDialog




        protected override void OnDeactivateBookmarkSettingsDialog(e_CQ_RESULT eResult)
        {
            Close();
        }

        protected unsafe override e_CQ_RESULT RequestGetList()
        {
            return InteropHeader.RequestSettingsList(this.m_pCqxSettings, (uint)CqxServerSettings.eCQX_BOOKMARK_MACROS);
        }

        /// <summary>The alarm macros (the wizard's choices) have come: the dialog keeps them, and the record follows.</summary>
        public override unsafe void OnReplyGetListOfMacros(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfMacros* pMoreInfo)
        {
            if (eResult == e_CQ_RESULT.eCQ_SUCCEED && pMoreInfo != null)
            {
                if (m_pMoreInfoGetListOfMacros != null)
                {
                    InteropHeader.FreeMoreInfo(m_pRecorder, (uint)QS_INFO_TYPE.QS_MORE_INFO_GET_ALARM_MACRO_LIST, m_pMoreInfoGetListOfMacros);
                }
                m_pMoreInfoGetListOfMacros = pMoreInfo;
            }
            OnGetList(eResult);
        }

        /// <summary>
        /// Reached only from Dispose(true). Frees the held macro-list block and the designer
        /// container.
        /// </summary>
        private unsafe void ReleaseNativeResources()
        {
            if (m_pMoreInfoGetListOfMacros != null)
            {
                InteropHeader.FreeMoreInfo(m_pRecorder, (uint)QS_INFO_TYPE.QS_MORE_INFO_GET_ALARM_MACRO_LIST, m_pMoreInfoGetListOfMacros);
            }
            if ((this.components != null))
            {
                ((System.IDisposable)(this.components)).Dispose();
            }
        }



        /// <summary>
        /// Add mode keeps only the Add checkbox active and checked, and disables Edit, Duplicate,
        /// Delete and Delete All.
        /// </summary>
        private void SetAddMode()
        {
            m_eCurrentMode = CqwBookmarkMacros.DialogMode.eAdd;

            m_chkAdd.Enabled = true;
            m_chkAdd.Checked = true;
            m_chkEdit.Checked = false;
            m_chkEdit.Enabled = false;
            m_btnDuplicate.Enabled = false;
            m_btnDelete.Enabled = false;
            m_btnDeleteAll.Enabled = false;

        } // SetAddMode

        private void SetEditMode()
        {
            m_eCurrentMode = CqwBookmarkMacros.DialogMode.eEdit;

            m_chkAdd.Enabled = false;
            m_chkAdd.Checked = false;
            m_chkEdit.Checked = true;
            m_chkEdit.Enabled = true;
            m_btnDuplicate.Enabled = false;
            m_btnDelete.Enabled = false;
            m_btnDeleteAll.Enabled = false;
        } // SetEditMode

        /// <summary>
        /// Edit, Duplicate and Delete need a selected row, and Delete All needs at least one row.
        /// OnListSelectionChanged repeats these rules while the dialog is in ready mode.
        /// </summary>
        private void SetReadyMode()
        {
            m_eCurrentMode = CqwBookmarkMacros.DialogMode.eReady;

            m_chkAdd.Enabled = true;
            m_chkAdd.Checked = false;
            m_chkEdit.Enabled = m_listDefinitions.SelectedItems.Count > 0;
            m_chkEdit.Checked = false;
            m_btnDuplicate.Enabled = m_listDefinitions.SelectedItems.Count > 0;
            m_btnDelete.Enabled = m_listDefinitions.SelectedItems.Count > 0;
            m_btnDeleteAll.Enabled = m_listDefinitions.Items.Count > 0;

        } // SetReadyMode


        /// <summary>
        /// Returns the wizard's result, or Cancel when a wizard is already open. In both cases the
        /// dialog goes through edit mode and then back to ready mode.
        /// </summary>
        private unsafe DialogResult EditItem(ListViewItem pItem)
        {
            SetEditMode();

            System.Xml.XmlDocument xWizardBookmarkDoc = null;
            System.Xml.XmlNode xUserSelectionNode = null;

            DialogResult eRes = DialogResult.Cancel;

            if (m_pWizardManager == null)
            {
                string sOuterXml = (string)pItem.Tag;
                xWizardBookmarkDoc = new System.Xml.XmlDocument();
                xWizardBookmarkDoc.LoadXml(sOuterXml);

                m_pWizardManager = new CqwBookmarkAlarmMacrosWizard(m_hAttributes, m_siteParams.ToString(), xWizardBookmarkDoc.DocumentElement,
                    m_pListOfDbFields, m_pMoreInfoGetListOfMacros, m_pRecorder);

                m_pWizardManager.OnQueryTriggerNameExistance += new CqwBookmarkAlarmMacrosWizard.QueryTriggerNameExistanceHandler(OnValidateTriggerName);
                m_pEditedItem = pItem;

                eRes = m_pWizardManager.ShowDialog(this);
                if (eRes == DialogResult.OK)
                {
                    // replace
                    xUserSelectionNode = m_pWizardManager.GetUserSelection();
                    // The settings node is found by matching the tag's old outer XML. The node
                    // keeps its element name and attributes and takes only the wizard's inner XML,
                    // and then the tag is updated so that the next lookup matches.
                    System.Xml.XmlNode xItemFromSettingsDoc = FindItemFromSettingsDoc(sOuterXml);
                    xItemFromSettingsDoc.InnerXml = xUserSelectionNode.InnerXml;
                    pItem.Tag = xUserSelectionNode.OuterXml;
                    SetItemStrings(pItem, xUserSelectionNode);
                    UpdateInfoBox();

                    DataHasBeenModified(false);
                    ModifyCurrentRecord(true);
                }

                m_pWizardManager.Dispose();
                m_pWizardManager = null;
                m_pEditedItem = null;
            }

            SetReadyMode();
            // ForceCloseDialog sets this mode while the wizard is open. The dialog itself is
            // closed only here, once the wizard has returned and been disposed.
            if (IsForceClosingMode())
            {
                base.ForceCloseDialog();
            }

            return eRes;
        } // EditItem

        /// <summary>
        /// Rebuilds the settings document from the list. Every existing condition element is
        /// removed, and then one element per row is appended in row order, named after the tag's
        /// root and holding its inner XML only.
        /// </summary>
        private void SaveData()
        {
            System.Xml.XmlDocument xWizardBookmarkDoc;

            System.Xml.XmlNodeList xALMacroConditionNodes = this.m_xDocument.DocumentElement.SelectNodes("AlarmAndMacroCondition");

            // Removal walks from the end so that the indices still to be visited do not shift as
            // children are removed.
            for (int i = xALMacroConditionNodes.Count - 1; i >= 0; i--)
            {
                m_xDocument.DocumentElement.RemoveChild(xALMacroConditionNodes[i]);
            }

            foreach (ListViewItem pItem in m_listDefinitions.Items)
            {
                string sOuterXml = (string)pItem.Tag;
                xWizardBookmarkDoc = new System.Xml.XmlDocument();
                xWizardBookmarkDoc.LoadXml(sOuterXml);
                System.Xml.XmlNode xNode = this.m_xDocument.CreateElement(xWizardBookmarkDoc.DocumentElement.Name);
                xNode.InnerXml = xWizardBookmarkDoc.DocumentElement.InnerXml;
                m_xDocument.DocumentElement.AppendChild(xNode);
            }
        } // SaveData

        /// <summary>
        /// Hiding the info box stretches the list down to the box's bottom edge. Showing it again
        /// stops the list 5 pixels above the box's top, so with the box top at 300 and the list top
        /// at 20, the list height becomes 275.
        /// </summary>
        private void OnButtonShowDetails(object sender, EventArgs e)
        {
            if (m_listBoxInfo.Visible == true)
            {
                m_listBoxInfo.Visible = false;
                m_listDefinitions.Height = m_listBoxInfo.Bottom - m_listDefinitions.Top;
            }
            else
            {
                m_listBoxInfo.Visible = true;
                m_listDefinitions.Height = (m_listBoxInfo.Top - 5) - m_listDefinitions.Top;
            }
        }


        private void OnListSelectionChanged(object sender, EventArgs e)
        {
            // Outside ready mode the buttons stay as the add or edit mode set them; only the info
            // box is refreshed.
            if (m_eCurrentMode == DialogMode.eReady)
            {
                m_chkEdit.Enabled = m_listDefinitions.SelectedItems.Count > 0;
                m_btnDuplicate.Enabled = m_listDefinitions.SelectedItems.Count > 0;
                m_btnDelete.Enabled = m_listDefinitions.SelectedItems.Count > 0;
                m_btnDeleteAll.Enabled = m_listDefinitions.Items.Count > 0;
            }

            UpdateInfoBox();
        }

        private void OnListMouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo pInfo = null;
            Point pPoint = e.Location;
            pInfo = this.m_listDefinitions.HitTest(pPoint);
            // A double-click on empty space hits no item and does nothing.
            if (pInfo.Item != null)
            {
                EditItem(pInfo.Item);
            }
        } // OnListMouseDoubleClick

        private void AddItemToList(System.Xml.XmlNode xItemNode)
        {
            ListViewItem pItem = null;
            string[] aStrings = null;

            // One empty string per column creates the sub-items in advance, so SetItemStrings can
            // write each column by its header index.
            aStrings = new string[m_listDefinitions.Columns.Count];
            pItem = new ListViewItem(aStrings);
            pItem.Tag = xItemNode.OuterXml;
            SetItemStrings(pItem, xItemNode);
            UpdateInfoBox();
            m_listDefinitions.Items.Add(pItem);
        } // AddItemToList

        private void AddItemToSettingsDoc(System.Xml.XmlNode xItemNode)
        {
            System.Xml.XmlNode xNode = null;

            // Only the element name and inner XML are copied, so attributes on the source element
            // are not carried into the settings document.
            xNode = m_xDocument.CreateElement(xItemNode.Name);
            xNode.InnerXml = xItemNode.InnerXml;
            m_xDocument.DocumentElement.AppendChild(xNode);
        } // AddItemToSettingsDoc

        private System.Xml.XmlNode FindItemFromSettingsDoc(string sOuterXml)
        {
            foreach (System.Xml.XmlNode xItemNode in this.m_xDocument.DocumentElement.ChildNodes)
            {
                if (xItemNode.OuterXml == sOuterXml)
                {
                    return xItemNode;
                }
            }
            return null;
        } // FindItemFromSettingsDoc

        private void SetItemStrings(ListViewItem pItem, System.Xml.XmlNode xItemNode)
        {
            BookmarkAlarmAndMacroCondition pCondition = null;
            pCondition = CqwBookmarkUtil.ConvertXmlNodeToBookmarkAlarmAndMacroCondition(xItemNode);

            string sCondition = null;
            string sMacroName = null;
            string sAlarm = null;
            string sActivityTime = null;
            string sTempActivityTime = null;

            // When the XML cannot be converted, the row keeps whatever text it already had. A new
            // row keeps its empty cells.
            if (pCondition == null)
            {
                return;
            }

            sCondition = GetConditionString(pCondition);
            if (pCondition.sMacroName != null)
            {
                sMacroName = pCondition.sMacroName;
            }
            else
            {
                sMacroName = "";
            }
            if (pCondition.bMarkAsAlarm)
            {
                sAlarm = "Yes";
            }
            else
            {
                sAlarm = "No";
            }
            sActivityTime = "";
            bool bIsFirst = true;
            // Empty activation times are skipped and the rest are joined with "; ", so times that
            // print as "A", "" and "B" give "A; B".
            for (int i = 0; i < pCondition.aActivationTimes.Length; i++)
            {
                sTempActivityTime = pCondition.aActivationTimes[i].ToString();
                if (string.IsNullOrEmpty(sTempActivityTime))
                {
                    continue;  // This activation time is empty.
                }
                if (bIsFirst == false)
                {
                    sActivityTime += "; ";
                }
                sActivityTime += sTempActivityTime;
                bIsFirst = false;
            }
            // Cells are addressed by each column header's Index, so the column order set in the
            // designer does not matter here.
            pItem.SubItems[m_ColTriggerName.Index].Text = pCondition.sTriggerName;
            pItem.SubItems[m_colCondition.Index].Text = sCondition;
            pItem.SubItems[m_ColMacroName.Index].Text = sMacroName;
            pItem.SubItems[m_ColIsAlarm.Index].Text = sAlarm;
            pItem.SubItems[m_ColActivityTime.Index].Text = sActivityTime;

        } // SetItemStrings

        /// <summary>
        /// Each side that renders empty becomes "None". With only one side present, that side is
        /// shown alone. With both present, the result is wrapped as "(and-part) Or (or-part)",
        /// using "And" or "Or" according to the condition's operator.
        /// </summary>
        private String GetConditionString(BookmarkAlarmAndMacroCondition pCondition)
        {
            String sANDCond = null;
            String sORCond = null;
            String sOper = null;
            String sResult = null;
            sANDCond = CqwBookmarkUtil.ConditionsToString(pCondition.pLogicCondition.aLogicAndConditions,
                e_LogicOperator.eLogicAndOperator);
            if (string.IsNullOrEmpty(sANDCond))
            {
                sANDCond = "None";
            }
            sORCond = CqwBookmarkUtil.ConditionsToString(pCondition.pLogicCondition.aLogicOrConditions,
                e_LogicOperator.eLogicOrOperator);
            if (string.IsNullOrEmpty(sORCond))
            {
                sORCond = "None";
            }
            if (pCondition.pLogicCondition.eLogicOperator == e_LogicOperator.eLogicAndOperator)
            {
                sOper = "And";
            }
            else
            {
                sOper = "Or";
            }
            if ((sANDCond == "None") && (sORCond == "None"))
            {
                sResult = "None";
            }
            else if ((sANDCond == "None") && (sORCond != "None"))
            {
                sResult = sORCond;
            }
            else if ((sORCond == "None") && (sANDCond != "None"))
            {
                sResult = sANDCond;
            }
            else
            {
                sResult = String.Format("({0}) {1} ({2})", sANDCond, sOper, sORCond);
            }

            return sResult;

        } // GetConditionString

        private void UpdateInfoBox()
        {
            System.Xml.XmlDocument xTempDocument = null;
            ListViewItem pItem = null;
            xTempDocument = new System.Xml.XmlDocument();
            string sTempXml;
            // The box is cleared first, so no selection, a missing tag or unconvertible XML leaves
            // it empty.
            this.m_listBoxInfo.Items.Clear();
            bool bIsFirst = true;

            if (this.m_listDefinitions.SelectedItems.Count == 0)
            {
                return;
            }
            // The designer sets MultiSelect to false, so the first selected item is the only one.
            pItem = this.m_listDefinitions.SelectedItems[0];
            if (pItem.Tag == null)
            {
                return;
            }
            sTempXml = (string)pItem.Tag;
            xTempDocument.LoadXml(sTempXml);
            BookmarkAlarmAndMacroCondition pCondition = null;
            pCondition = CqwBookmarkUtil.ConvertXmlNodeToBookmarkAlarmAndMacroCondition(xTempDocument.DocumentElement);

            if(pCondition == null) return;
                m_listBoxInfo.Items.Add("Trigger name: " + pCondition.sTriggerName);
                string sCondition = GetConditionString(pCondition);
                m_listBoxInfo.Items.Add("Condition: " + sCondition);
                if (pCondition.sMacroName != null)
                {
                    m_listBoxInfo.Items.Add("Operate macro: " + pCondition.sMacroName);
                }
                if (pCondition.bMarkAsAlarm == true)
                {
                    m_listBoxInfo.Items.Add("Trigger alarm: Yes");
                }
                else
                {
                    m_listBoxInfo.Items.Add("Trigger alarm: No");
                }
                // The "Operate at: " prefix is added only at the first non-empty time, so the line
                // is omitted entirely when every time is empty.
                string sActivityTime = "";
                for (int i = 0; i < pCondition.aActivationTimes.Length; i++)
                {
                    string sTempActivityTime = pCondition.aActivationTimes[i].ToString();
                    if (string.IsNullOrEmpty(sTempActivityTime))
                    {
                        continue;  // This activation time is empty.
                    }
                    if (bIsFirst == true)
                    {
                        sActivityTime = "Operate at: ";
                    }
                    else
                    {
                        sActivityTime += "; ";
                    }
                    sActivityTime += sTempActivityTime;
                    bIsFirst = false;
                }
                if (!string.IsNullOrEmpty(sActivityTime))
                {
                    m_listBoxInfo.Items.Add(sActivityTime);
                }
        } // UpdateInfoBox

        /// <summary>
        /// Returns true when the name counts as already taken. In add mode, any existing item with
        /// the name counts. In edit mode, the item being edited is skipped, so any other item
        /// with the name counts. An empty list always gives false.
        /// </summary>
        private bool OnValidateTriggerName(string sTriggerName)
        {
            System.Xml.XmlDocument xTempDocument = null;
            BookmarkAlarmAndMacroCondition pCondition = null;
            string sTempXml;
            int iNumTrName = 0;
            ListViewItem pItem = null;
            foreach (ListViewItem p in m_listDefinitions.Items)
            {
                // Only the edited row is skipped. In add or ready mode every row is compared.
                if ((m_eCurrentMode == DialogMode.eEdit) && (p == m_pEditedItem))
                {
                    continue;
                }
                pItem = (ListViewItem)p;
                sTempXml = (string)pItem.Tag;
                xTempDocument = new System.Xml.XmlDocument();
                xTempDocument.LoadXml(sTempXml);
                pCondition = CqwBookmarkUtil.ConvertXmlNodeToBookmarkAlarmAndMacroCondition(xTempDocument.DocumentElement);

                if ((pCondition != null) && (sTriggerName == pCondition.sTriggerName))
                {
                    iNumTrName++;
                }
            }
            if(iNumTrName == 0)
            {
                return false;
            }
            else if (m_eCurrentMode == DialogMode.eAdd)
            {
                return true;
            }
            else
            {
                // When matches are found but the dialog is in ready mode, neither branch applies
                // and the result is false.
                if ((iNumTrName > 0) && (m_eCurrentMode == DialogMode.eEdit))
                {
                    return true;
                }
                return false;
            }
        }

    } // class CqwBookmarkMacros
}
