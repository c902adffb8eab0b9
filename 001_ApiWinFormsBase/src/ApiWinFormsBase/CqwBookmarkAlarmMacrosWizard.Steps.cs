/*
 * Completes the trigger wizard. FillInfo sets defaults and, when the edited node converts to a
 * condition, copies its name, its alarm or macro choice, its And and Or conditions, its operator
 * and up to three activity times into the controls. Back and Next only switch between the
 * condition and activity-time groups. Finish checks the trimmed name, asking the owner through
 * raise_OnQueryTriggerNameExistance whether it is taken. It then reads the controls back into a
 * BookmarkAlarmAndMacroCondition and serializes it into a new m_xConfiguration document. Each
 * radio change marks the wizard modified and refreshes the buttons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using WinFormEx;

namespace ApiWinFormsBase
{
    /// <summary>
    /// The rest of the alarm and macro trigger wizard: the condition page (name, alarm and/or
    /// macro, the And and Or conditions over the database fields), then the activity-time page;
    /// Finish builds the trigger (GetUserSelection) once its name is given and not taken.
    /// </summary>
    public partial class CqwBookmarkAlarmMacrosWizard
    {
        /// <summary>Fills the pages from the fields, the macros and the edited trigger (if any).</summary>
        private unsafe void FillInfo()
        {
            // Both designers get the same field list, so the And and Or conditions choose from the
            // same fields. The defaults set here (And operator, alarm only, activity-time group
            // hidden) stay when there is no edited trigger.
            m_DialogDesignerAndOperator.SetDbFields(m_pListOfFields);
            m_DialogDesignerOrOperator.SetDbFields(m_pListOfFields);
            m_comboOperatorBetweenConditions.SelectedIndex = 0;
            m_RadioTriggerAlarm.Checked = true;
            m_grpActivityTime.Visible = false;

            // When the conversion returns null, the defaults set above are kept and nothing else
            // is filled.
            BookmarkAlarmAndMacroCondition pCondition = CqwBookmarkUtil.ConvertXmlNodeToBookmarkAlarmAndMacroCondition(m_xEditedNode);
            if (pCondition == null)
                return;
            m_txtName.Text = pCondition.sTriggerName;
            bool bMacro = !string.IsNullOrEmpty(pCondition.sMacroName);
            if (bMacro)
            {
                // Only an index above 0 is selected. A match at index 0, or no match (-1), leaves
                // the combo as it is.
                int nIndex = m_comboMacros.FindStringExact(pCondition.sMacroName);
                if (nIndex > 0)
                    m_comboMacros.SelectedIndex = nIndex;
            }
            // The three radios follow from two facts. A macro with the alarm flag gives
            // alarm-and-macro, a macro alone gives macro, and no macro gives alarm only. For
            // example, sMacroName "M" with bMarkAsAlarm false checks m_radioTriggerMacro.
            m_radioTriggerAlarmAndMacro.Checked = bMacro && pCondition.bMarkAsAlarm;
            m_radioTriggerMacro.Checked = bMacro && !pCondition.bMarkAsAlarm;
            m_RadioTriggerAlarm.Checked = !bMacro;
            foreach (BookmarkCondition pAnd in pCondition.pLogicCondition.aLogicAndConditions)
                m_DialogDesignerAndOperator.AddInputControl(CqwBookmarkUtil.BookmarkConditionToInputControl(m_hAttributes, pAnd));
            foreach (BookmarkCondition pOr in pCondition.pLogicCondition.aLogicOrConditions)
                m_DialogDesignerOrOperator.AddInputControl(CqwBookmarkUtil.BookmarkConditionToInputControl(m_hAttributes, pOr));
            // Index 0 stands for the And operator and index 1 for Or, the same mapping
            // OnButtonFinish uses when it reads the combo back.
            m_comboOperatorBetweenConditions.SelectedIndex = pCondition.pLogicCondition.eLogicOperator == e_LogicOperator.eLogicAndOperator ? 0 : 1;
            // All conditions is checked only when both lists are empty. This mirrors Finish, which
            // skips filling the lists while that box is checked.
            m_chkAllConditions.Checked = pCondition.pLogicCondition.aLogicAndConditions.Length == 0 && pCondition.pLogicCondition.aLogicOrConditions.Length == 0;
            VelverioActivityTime[] aControls = { m_FirstActivityTime, m_SecondActivityTime, m_ThirdActivityTime };
            // One stored time is shown per control, at most three. Extra stored times are ignored,
            // and with fewer times the later controls are left untouched.
            for (int i = 0; i < pCondition.aActivationTimes.Length && i < aControls.Length; i++)
            {
                s_QS_ActivationTime qsTime;
                pCondition.aActivationTimes[i].ToQsActivationTime(&qsTime);
                aControls[i].SetData(&qsTime);
            }
        }

        private void CenterDialog()
        {
            // Centers the dialog over the owner's bounds, or over the working area of its screen
            // when there is no owner. For example, an owner at (100,100) sized 800x600 with a
            // 400x300 dialog gives (100+200, 100+150) = (300,250).
            Rectangle rcArea = Owner != null ? Owner.Bounds : Screen.FromControl(this).WorkingArea;
            Location = new Point(rcArea.Left + (rcArea.Width - Width) / 2, rcArea.Top + (rcArea.Height - Height) / 2);
        }

        private void OnCheckTriggerMacro(object sender, EventArgs e)
        {
            SetButtonsState();
            m_bModified = true;
        }

        private void OnCheckTriggerAlarmAndMacro(object sender, EventArgs e)
        {
            SetButtonsState();
            m_bModified = true;
        }

        private void OnCheckTriggerAlarm(object sender, EventArgs e)
        {
            SetButtonsState();
            m_bModified = true;
        }

        private void OnButtonCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnButtonBack(object sender, EventArgs e)
        {
            Switch(m_grpCondition);
            SetButtonsState();
        }

        private void OnButtonNext(object sender, EventArgs e)
        {
            Switch(m_grpActivityTime);
            SetButtonsState();
        }

        /// <summary>An empty or taken name is refused; otherwise the trigger is built and the wizard closes with OK.</summary>
        private unsafe void OnButtonFinish(object sender, EventArgs e)
        {
            // Trimming makes a name made only of spaces count as empty, and the stored name has no
            // outer spaces.
            string sName = m_txtName.Text.Trim();
            string sError = null;
            // The empty check comes first, so the owner is asked about a taken name only when the
            // name is not empty.
            if (sName.Length == 0)
                sError = CqwStringTable.LoadString("IDS_EMPTY_TRIGGER_NAME");
            else if (raise_OnQueryTriggerNameExistance(sName))
                sError = CqwStringTable.LoadString("IDS_TRIGGER_NAME_EXISTS");
            if (sError != null)
            {
                VelverioMsgBox.Show(sError, CqwStringTable.LoadString("IDS_ALARM_MACRO_TRIGGERS"), MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                return;
            }

            BookmarkAlarmAndMacroCondition pCondition = new BookmarkAlarmAndMacroCondition();
            pCondition.sTriggerName = sName;
            // Alarm-only and alarm-and-macro both set the alarm flag. Alarm-only stores no macro
            // name; the other two store the combo's text.
            pCondition.bMarkAsAlarm = m_RadioTriggerAlarm.Checked || m_radioTriggerAlarmAndMacro.Checked;
            pCondition.sMacroName = m_RadioTriggerAlarm.Checked ? null : m_comboMacros.Text;
            // With All conditions checked, the condition lists and the operator keep whatever a
            // new BookmarkAlarmAndMacroCondition starts with.
            if (!m_chkAllConditions.Checked)
            {
                pCondition.pLogicCondition.aLogicAndConditions = ToConditions(m_DialogDesignerAndOperator);
                pCondition.pLogicCondition.aLogicOrConditions = ToConditions(m_DialogDesignerOrOperator);
                pCondition.pLogicCondition.eLogicOperator = m_comboOperatorBetweenConditions.SelectedIndex == 1 ? e_LogicOperator.eLogicOrOperator : e_LogicOperator.eLogicAndOperator;
            }
            List<BookmarkActivationTime> aTimes = new List<BookmarkActivationTime>();
            foreach (VelverioActivityTime pControl in new[] { m_FirstActivityTime, m_SecondActivityTime, m_ThirdActivityTime })
            {
                // Only controls with a defined activity time are kept, so aActivationTimes holds 0
                // to 3 entries in control order.
                if (!pControl.IsActivityTimeDefined())
                    continue;
                s_QS_ActivationTime qsTime;
                pControl.GetData(&qsTime);
                BookmarkActivationTime pTime = new BookmarkActivationTime();
                pTime.FromQsActivationTime(&qsTime);
                aTimes.Add(pTime);
            }
            pCondition.aActivationTimes = aTimes.ToArray();

            // Each Finish builds a new document whose root element is the converted trigger node.
            m_xConfiguration = new XmlDocument();
            m_xConfiguration.AppendChild(CqwBookmarkUtil.ConvertBookmarkAlarmAndMacroConditionToXmlNode(m_xConfiguration, pCondition));
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Converts each input control of a designer into a BookmarkCondition, keeping the
        /// designer's order; an empty designer gives an empty array.
        /// </summary>
        private static BookmarkCondition[] ToConditions(CqwBookmarkDialogDesigner pDesigner)
        {
            List<BookmarkCondition> aConditions = new List<BookmarkCondition>();
            foreach (VelverioInputControl pInput in pDesigner.GetInputControls())
                aConditions.Add(CqwBookmarkUtil.InputControlToBookmarkCondition(pInput));
            return aConditions.ToArray();
        }
    }
}
