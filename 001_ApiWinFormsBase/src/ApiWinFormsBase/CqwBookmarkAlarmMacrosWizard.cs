/*
 * Runs a two-page wizard form for defining a trigger. The first page holds the trigger type
 * radios, the macro list, the AND and OR condition designers and an all-conditions checkbox; the
 * second holds three activity-time editors. Only one page group is visible at a time, tracked by
 * m_pCurrentWizardControl. Switch moves the next page onto the same spot, and MatchDialog resizes
 * the form and lines the four buttons up beneath it. The designer, checkbox, macro-combo and
 * activity-time handlers all call SetButtonsState, which recomputes Back, Next and Finish for the
 * current page, and they also set m_bModified.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using WinFormEx;

namespace ApiWinFormsBase
{
    public partial class CqwBookmarkAlarmMacrosWizard : VelverioWinForm
    {
        /// <summary>
        /// Opens the wizard over an existing XML node. If setup throws, the finally block disposes
        /// the base form before the exception propagates.
        /// </summary>
        public unsafe CqwBookmarkAlarmMacrosWizard(VelverioAttributes hAttributes, String strDescription, XmlNode xEditNode, List<BookmarkDbField> pListOfFields,
                                                   s_QS_MoreInfoGetListOfMacros* pMoreInfoListOfMacros, CqRecorder* pRecorder) : base(hAttributes)
        {
            m_xEditedNode = xEditNode;
            m_pListOfFields = pListOfFields;
            m_pMoreInfoListOfMacros = pMoreInfoListOfMacros;
            m_strDescription = strDescription;
            m_pRecorder = pRecorder;
            // Kept null until the end of InitializeWizardDialog, so SetButtonsState calls fired by
            // setup (such as selecting the first macro) match neither page and change nothing.
            m_pCurrentWizardControl = null;

            bool bInit = false;

            try
            {
                InitializeComponent();
                InitializeWizardDialog();
				// Cleared after setup because setup raises change handlers that set it.
				m_bModified = false;

                bInit = true;
			}
            finally
            {
                if (!bInit)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Opens the wizard for a new trigger with no edited node, seeding the name box with a
        /// starting value.
        /// </summary>
        public unsafe CqwBookmarkAlarmMacrosWizard(VelverioAttributes hAttributes, String strDescription, String sInitialNameValue, List<BookmarkDbField> pListOfFields,
                                                   s_QS_MoreInfoGetListOfMacros* pMoreInfoListOfMacros, CqRecorder* pRecorder) : base(hAttributes)
        {
            m_xEditedNode = null;
            m_pListOfFields = pListOfFields;
            m_pMoreInfoListOfMacros = pMoreInfoListOfMacros;
            m_strDescription = strDescription;
            m_pRecorder = pRecorder;
            m_pCurrentWizardControl = null;            

            bool bInit = false;

            try
            {
                InitializeComponent();
                InitializeWizardDialog();
                // Assigned after setup, so TextChanged marks the form modified; the next line
                // clears that again.
                m_txtName.Text = sInitialNameValue;
				m_bModified = false;

                bInit = true;
			}
            finally
            {
                if (!bInit)
                {
                    base.Dispose(true);
                }
            }

        }
        // destructor
        protected override void Dispose(Boolean disposing)
        {
            // Releases the designer components, then the base form in a finally block so base
            // disposal still runs if component disposal throws; the finalizer path only calls the
            // base.
            if (disposing)
            {
                try
                {
                    DisposeComponents();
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

        public XmlNode GetUserSelection()
        {
            // Null until m_xConfiguration has been assigned.
            return (m_xConfiguration != null) ? m_xConfiguration.DocumentElement : null;
        }        

        public override void ForceCloseDialog()
        {
            // Destroys any message box tied to this form first, then closes with Cancel as the
            // dialog result.
            VelverioMsgBox.DestroyMsgBox(this);
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// With no subscribers the name is reported as not existing (false); with several
        /// subscribers the delegate returns the last one's result.
        /// </summary>
        protected Boolean raise_OnQueryTriggerNameExistance(String value0)
        {
            var handler = OnQueryTriggerNameExistance;
            if (handler != null)
            {
                return handler(value0);
            }
            return false;
        }

        public delegate Boolean QueryTriggerNameExistanceHandler(String sTriggerName);
        public event QueryTriggerNameExistanceHandler OnQueryTriggerNameExistance;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Clears the flag once the form is shown, so only edits made afterwards count.
            m_bModified = false;
        }

        private void DisposeComponents()
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        private void InitializeWizardDialog()
        {
            SetDialogHeader(CqwStringTable.LoadString("IDS_ALARM_MACRO_TRIGGERS"), m_strDescription);

            // macro selection
            FillMacrosCombo();
            // SetButtonsState treats index 0 as no macro chosen and keeps Next disabled while it
            // stays selected.
            m_comboMacros.SelectedIndex = 0;

            // dialog designers
            m_DialogDesignerAndOperator.OnDataModified += new CqwBookmarkDialogDesigner.DataModifiedEventHandler(OnDesignerDataModified);
            m_DialogDesignerOrOperator.OnDataModified += new CqwBookmarkDialogDesigner.DataModifiedEventHandler(OnDesignerDataModified);
            m_DialogDesignerAndOperator.OperatorBetweenInputControls = "And";
            m_DialogDesignerOrOperator.OperatorBetweenInputControls = "Or";
            
            // activity time
            VelverioActivityTime.ActivityTimeChanged pDelegate = new VelverioActivityTime.ActivityTimeChanged(OnActivityTimeChanged);
            m_FirstActivityTime.SetDelegateForActivityTimeChanged(pDelegate);
            m_SecondActivityTime.SetDelegateForActivityTimeChanged(pDelegate);
            m_ThirdActivityTime.SetDelegateForActivityTimeChanged(pDelegate);
            
            FillInfo();

            // init wizard
            m_pCurrentWizardControl = m_grpCondition;
            // Both gaps are measured from the designer layout before MatchDialog first resizes
            // anything. For example, a form 400 high with Back's bottom at 370 gives a bottom gap
            // of 30, and MatchDialog reuses these gaps for every page.
            m_nGapButtonsToBottom = this.Height - m_btnBack.Bottom;
            m_nGapButtonsToControl = m_btnBack.Top - m_pCurrentWizardControl.Bottom;
                        
            MatchDialog();
            SetButtonsState();
        }

        private void SetButtonsState()
        {
            // On the condition page, Back and Finish are disabled and only Next can open. For
            // example, with the macro radio set, macro index 2, all-conditions unchecked, and 0
            // AND inputs plus 1 OR input, Next is enabled. If no radio is checked, or no page is
            // current yet, the buttons keep their state.
            List<VelverioInputControl> pInputsAnd = null, pInputsOr = null;

            if (m_pCurrentWizardControl == m_grpCondition)
            {
                m_btnBack.Enabled = false;

                pInputsAnd = m_DialogDesignerAndOperator.GetInputControls();
                pInputsOr = m_DialogDesignerOrOperator.GetInputControls();

                if (m_radioTriggerMacro.Checked || m_radioTriggerAlarmAndMacro.Checked)
                {
                    m_comboMacros.Enabled = true;
                    if (0 == m_comboMacros.SelectedIndex)
                    {
                        m_btnNext.Enabled = false;
                    }
                    else
                    {
                        if (m_chkAllConditions.Checked)
                        {
                            m_btnNext.Enabled = true;
                        }
                        else
                        {
                            m_btnNext.Enabled = ((pInputsAnd.Count > 0) || (pInputsOr.Count > 0));
                        }
                    }
                    m_btnFinish.Enabled = false;
                }
                else if (m_RadioTriggerAlarm.Checked)
                {
                    // Alarm-only triggers ignore the macro choice, so the combo is disabled and
                    // its index is not checked.
                    m_comboMacros.Enabled = false;

                    if (m_chkAllConditions.Checked)
                    {
                        m_btnNext.Enabled = true;
                    }
                    else
                    {
                        m_btnNext.Enabled = ((pInputsAnd.Count > 0) || (pInputsOr.Count > 0));
                    }
                    m_btnFinish.Enabled = false;
                }
            }
            else if (m_pCurrentWizardControl == m_grpActivityTime)
            {
                m_btnBack.Enabled = true;
                m_btnNext.Enabled = false;
                // Finish becomes available only on the activity page, once at least one time
                // editor reports a defined time.
                m_btnFinish.Enabled = IsActivityTimeDefined();
            }            
        }

        private Boolean IsActivityTimeDefined()
        {
            // Checks the editors in order and stops at the first defined one.
            if (m_FirstActivityTime.IsActivityTimeDefined())
            {
                return true;
            }
            else if (m_SecondActivityTime.IsActivityTimeDefined())
            {
                return true;
            }
            else if (m_ThirdActivityTime.IsActivityTimeDefined())
            {
                return true;
            }
            return false;
        }

        private void Switch(Control pNewControl)
        {
            // The new page takes the old page's top-left corner; this must happen before
            // m_pCurrentWizardControl is replaced, since the position is read from it.
            pNewControl.Left = m_pCurrentWizardControl.Left;
            pNewControl.Top = m_pCurrentWizardControl.Top;

            m_pCurrentWizardControl.Visible = false;
            pNewControl.Visible = true;
            m_pCurrentWizardControl = pNewControl;

            MatchDialog();
            CenterDialog();
        }

        private void MatchDialog()
        {
            // The page's Left is saved before the form width changes and restored afterwards, so
            // the page keeps its position even if the resize moved it.
            int dwValue = m_pCurrentWizardControl.Left;

            this.Width = m_pCurrentWizardControl.Right + 5;

            m_pCurrentWizardControl.Left = dwValue;

            // Buttons are placed around half of the page's right edge. For example, with Left 10,
            // Width 400 and buttons 75 wide: the point is 205, Next.Left is 128, Back.Left is 48,
            // Finish.Left is 208 and Cancel.Left is 288.
            dwValue = (m_pCurrentWizardControl.Left + m_pCurrentWizardControl.Width) / 2;

            m_btnNext.Left = dwValue - 2 - m_btnNext.Width;
            m_btnBack.Left = m_btnNext.Left - 5 - m_btnBack.Width;
            m_btnFinish.Left = m_btnNext.Right + 5;
            m_btnCancel.Left = m_btnFinish.Right + 5;

            int nPosY = m_pCurrentWizardControl.Top;

            // Form height is page top plus page height plus the control gap, button height and
            // bottom gap. For example, 10 + 300 + 8 + 23 + 30 gives 371.
            this.Height = nPosY + m_pCurrentWizardControl.Height + m_nGapButtonsToControl
                           + m_btnBack.Height + m_nGapButtonsToBottom;

            m_pCurrentWizardControl.Top = nPosY;

            // All four buttons share one row, a fixed gap below the current page.
            m_btnBack.Top = m_pCurrentWizardControl.Bottom + m_nGapButtonsToControl;
            m_btnNext.Top = m_pCurrentWizardControl.Bottom + m_nGapButtonsToControl;
            m_btnFinish.Top = m_pCurrentWizardControl.Bottom + m_nGapButtonsToControl;
            m_btnCancel.Top = m_pCurrentWizardControl.Bottom + m_nGapButtonsToControl;
        }

        private void OnDesignerDataModified()
        {
            SetButtonsState();
            m_bModified = true;
        }

        private void OnDescriptionTextChanged(object sender, EventArgs e)
        {
            // Marks the form modified without touching button state, since the name does not
            // affect enabling.
            m_bModified = true;
        }

        private void OnCheckAllConditions(Object sender, EventArgs e)
        {
            // When checked, the designers and the operator combo are locked, and SetButtonsState
            // then enables Next whatever the designers contain.
            m_DialogDesignerAndOperator.Enabled = !m_chkAllConditions.Checked;
            m_DialogDesignerOrOperator.Enabled = !m_chkAllConditions.Checked;
            m_comboOperatorBetweenConditions.Enabled = !m_chkAllConditions.Checked;            
            SetButtonsState();
            m_bModified = true;
        }

        private void OnMacrosComboSelectionChanged(object sender, EventArgs e)
        {
            SetButtonsState();
            m_bModified = true;
        }

        private void OnActivityTimeChanged(VelverioActivityTime sender)
        {
            SetButtonsState();
            m_bModified = true;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CqwBookmarkAlarmMacrosWizard));
            this.m_grpCondition = new System.Windows.Forms.GroupBox();
            this.m_grpTriggerName = new System.Windows.Forms.GroupBox();
            this.m_txtName = new System.Windows.Forms.TextBox();
            this.m_grpOneOfConditions = new System.Windows.Forms.GroupBox();
            this.m_DialogDesignerOrOperator = new ApiWinFormsBase.CqwBookmarkDialogDesigner();
            this.m_grpMacro = new System.Windows.Forms.GroupBox();
            this.m_comboMacros = new System.Windows.Forms.ComboBox();
            this.m_comboOperatorBetweenConditions = new System.Windows.Forms.ComboBox();
            this.m_grpAlarm = new System.Windows.Forms.GroupBox();
            this.m_radioTriggerMacro = new System.Windows.Forms.RadioButton();
            this.m_radioTriggerAlarmAndMacro = new System.Windows.Forms.RadioButton();
            this.m_RadioTriggerAlarm = new System.Windows.Forms.RadioButton();
            this.m_grpAllConditions = new System.Windows.Forms.GroupBox();
            this.m_DialogDesignerAndOperator = new ApiWinFormsBase.CqwBookmarkDialogDesigner();
            this.m_chkAllConditions = new System.Windows.Forms.CheckBox();
            this.m_grpActivityTime = new System.Windows.Forms.GroupBox();
            this.m_ThirdActivityTime = new WinFormEx.VelverioActivityTime();
            this.m_SecondActivityTime = new WinFormEx.VelverioActivityTime();
            this.m_FirstActivityTime = new WinFormEx.VelverioActivityTime();
            this.m_btnCancel = new WinFormEx.VelverioShadeButton();
            this.m_btnBack = new WinFormEx.VelverioShadeButton();
            this.m_btnNext = new WinFormEx.VelverioShadeButton();
            this.m_btnFinish = new WinFormEx.VelverioShadeButton();
            this.m_grpCondition.SuspendLayout();
            this.m_grpTriggerName.SuspendLayout();
            this.m_grpOneOfConditions.SuspendLayout();
            this.m_grpMacro.SuspendLayout();
            this.m_grpAlarm.SuspendLayout();
            this.m_grpAllConditions.SuspendLayout();
            this.m_grpActivityTime.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpCondition
            // 
            this.m_grpCondition.Controls.Add(this.m_grpTriggerName);
            this.m_grpCondition.Controls.Add(this.m_grpOneOfConditions);
            this.m_grpCondition.Controls.Add(this.m_grpMacro);
            this.m_grpCondition.Controls.Add(this.m_comboOperatorBetweenConditions);
            this.m_grpCondition.Controls.Add(this.m_grpAlarm);
            this.m_grpCondition.Controls.Add(this.m_grpAllConditions);
            this.m_grpCondition.Controls.Add(this.m_chkAllConditions);
            resources.ApplyResources(this.m_grpCondition, "m_grpCondition");
            this.m_grpCondition.Name = "m_grpCondition";
            this.m_grpCondition.TabStop = false;
            // 
            // m_grpTriggerName
            // 
            this.m_grpTriggerName.Controls.Add(this.m_txtName);
            resources.ApplyResources(this.m_grpTriggerName, "m_grpTriggerName");
            this.m_grpTriggerName.Name = "m_grpTriggerName";
            this.m_grpTriggerName.TabStop = false;
            // 
            // m_txtName
            // 
            resources.ApplyResources(this.m_txtName, "m_txtName");
            this.m_txtName.Name = "m_txtName";
            this.m_txtName.TextChanged += new System.EventHandler(this.OnDescriptionTextChanged);
            // 
            // m_grpOneOfConditions
            // 
            this.m_grpOneOfConditions.Controls.Add(this.m_DialogDesignerOrOperator);
            resources.ApplyResources(this.m_grpOneOfConditions, "m_grpOneOfConditions");
            this.m_grpOneOfConditions.Name = "m_grpOneOfConditions";
            this.m_grpOneOfConditions.TabStop = false;
            // 
            // m_DialogDesignerOrOperator
            // 
            this.m_DialogDesignerOrOperator.AllowControlsSelection = false;
            this.m_DialogDesignerOrOperator.EnableInputOperator = true;
            this.m_DialogDesignerOrOperator.EnableInputText = true;
            resources.ApplyResources(this.m_DialogDesignerOrOperator, "m_DialogDesignerOrOperator");
            this.m_DialogDesignerOrOperator.Name = "m_DialogDesignerOrOperator";
            this.m_DialogDesignerOrOperator.ShowInputOperator = true;
            // 
            // m_grpMacro
            // 
            this.m_grpMacro.Controls.Add(this.m_comboMacros);
            resources.ApplyResources(this.m_grpMacro, "m_grpMacro");
            this.m_grpMacro.Name = "m_grpMacro";
            this.m_grpMacro.TabStop = false;
            // 
            // m_comboMacros
            // 
            this.m_comboMacros.DisplayMember = "(none)";
            this.m_comboMacros.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboMacros.FormattingEnabled = true;
            resources.ApplyResources(this.m_comboMacros, "m_comboMacros");
            this.m_comboMacros.Items.AddRange(new object[] {
            resources.GetString("m_comboMacros.Items")});
            this.m_comboMacros.Name = "m_comboMacros";
            this.m_comboMacros.SelectedIndexChanged += new System.EventHandler(this.OnMacrosComboSelectionChanged);
            // 
            // m_comboOperatorBetweenConditions
            // 
            this.m_comboOperatorBetweenConditions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboOperatorBetweenConditions.FormattingEnabled = true;
            this.m_comboOperatorBetweenConditions.Items.AddRange(new object[] {
            resources.GetString("m_comboOperatorBetweenConditions.Items"),
            resources.GetString("m_comboOperatorBetweenConditions.Items1")});
            resources.ApplyResources(this.m_comboOperatorBetweenConditions, "m_comboOperatorBetweenConditions");
            this.m_comboOperatorBetweenConditions.Name = "m_comboOperatorBetweenConditions";
            // 
            // m_grpAlarm
            // 
            this.m_grpAlarm.Controls.Add(this.m_radioTriggerMacro);
            this.m_grpAlarm.Controls.Add(this.m_radioTriggerAlarmAndMacro);
            this.m_grpAlarm.Controls.Add(this.m_RadioTriggerAlarm);
            resources.ApplyResources(this.m_grpAlarm, "m_grpAlarm");
            this.m_grpAlarm.Name = "m_grpAlarm";
            this.m_grpAlarm.TabStop = false;
            // 
            // m_radioTriggerMacro
            // 
            resources.ApplyResources(this.m_radioTriggerMacro, "m_radioTriggerMacro");
            this.m_radioTriggerMacro.Checked = true;
            this.m_radioTriggerMacro.Name = "m_radioTriggerMacro";
            this.m_radioTriggerMacro.TabStop = true;
            this.m_radioTriggerMacro.UseVisualStyleBackColor = true;
            this.m_radioTriggerMacro.Click += new System.EventHandler(this.OnCheckTriggerMacro);
            // 
            // m_radioTriggerAlarmAndMacro
            // 
            resources.ApplyResources(this.m_radioTriggerAlarmAndMacro, "m_radioTriggerAlarmAndMacro");
            this.m_radioTriggerAlarmAndMacro.Name = "m_radioTriggerAlarmAndMacro";
            this.m_radioTriggerAlarmAndMacro.UseVisualStyleBackColor = true;
            this.m_radioTriggerAlarmAndMacro.Click += new System.EventHandler(this.OnCheckTriggerAlarmAndMacro);
            // 
            // m_RadioTriggerAlarm
            // 
            resources.ApplyResources(this.m_RadioTriggerAlarm, "m_RadioTriggerAlarm");
            this.m_RadioTriggerAlarm.Name = "m_RadioTriggerAlarm";
            this.m_RadioTriggerAlarm.UseVisualStyleBackColor = true;
            this.m_RadioTriggerAlarm.Click += new System.EventHandler(this.OnCheckTriggerAlarm);
            // 
            // m_grpAllConditions
            // 
            this.m_grpAllConditions.Controls.Add(this.m_DialogDesignerAndOperator);
            resources.ApplyResources(this.m_grpAllConditions, "m_grpAllConditions");
            this.m_grpAllConditions.Name = "m_grpAllConditions";
            this.m_grpAllConditions.TabStop = false;
            // 
            // m_DialogDesignerAndOperator
            // 
            this.m_DialogDesignerAndOperator.AllowControlsSelection = false;
            this.m_DialogDesignerAndOperator.EnableInputOperator = true;
            this.m_DialogDesignerAndOperator.EnableInputText = true;
            resources.ApplyResources(this.m_DialogDesignerAndOperator, "m_DialogDesignerAndOperator");
            this.m_DialogDesignerAndOperator.Name = "m_DialogDesignerAndOperator";
            this.m_DialogDesignerAndOperator.ShowInputOperator = true;
            // 
            // m_chkAllConditions
            // 
            resources.ApplyResources(this.m_chkAllConditions, "m_chkAllConditions");
            this.m_chkAllConditions.Name = "m_chkAllConditions";
            this.m_chkAllConditions.UseVisualStyleBackColor = true;
            this.m_chkAllConditions.CheckedChanged += new System.EventHandler(this.OnCheckAllConditions);
            // 
            // m_grpActivityTime
            // 
            this.m_grpActivityTime.Controls.Add(this.m_ThirdActivityTime);
            this.m_grpActivityTime.Controls.Add(this.m_SecondActivityTime);
            this.m_grpActivityTime.Controls.Add(this.m_FirstActivityTime);
            resources.ApplyResources(this.m_grpActivityTime, "m_grpActivityTime");
            this.m_grpActivityTime.Name = "m_grpActivityTime";
            this.m_grpActivityTime.TabStop = false;
            // 
            // m_ThirdActivityTime
            // 
            resources.ApplyResources(this.m_ThirdActivityTime, "m_ThirdActivityTime");
            this.m_ThirdActivityTime.Name = "m_ThirdActivityTime";
            // 
            // m_SecondActivityTime
            // 
            resources.ApplyResources(this.m_SecondActivityTime, "m_SecondActivityTime");
            this.m_SecondActivityTime.Name = "m_SecondActivityTime";
            // 
            // m_FirstActivityTime
            // 
            resources.ApplyResources(this.m_FirstActivityTime, "m_FirstActivityTime");
            this.m_FirstActivityTime.Name = "m_FirstActivityTime";
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
            // 
            // m_btnBack
            // 
            resources.ApplyResources(this.m_btnBack, "m_btnBack");
            this.m_btnBack.Name = "m_btnBack";
            this.m_btnBack.UseVisualStyleBackColor = true;
            this.m_btnBack.Click += new System.EventHandler(this.OnButtonBack);
            // 
            // m_btnNext
            // 
            resources.ApplyResources(this.m_btnNext, "m_btnNext");
            this.m_btnNext.Name = "m_btnNext";
            this.m_btnNext.UseVisualStyleBackColor = true;
            this.m_btnNext.Click += new System.EventHandler(this.OnButtonNext);
            // 
            // m_btnFinish
            // 
            resources.ApplyResources(this.m_btnFinish, "m_btnFinish");
            this.m_btnFinish.Name = "m_btnFinish";
            this.m_btnFinish.UseVisualStyleBackColor = true;
            this.m_btnFinish.Click += new System.EventHandler(this.OnButtonFinish);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_grpActivityTime);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnBack);
            this.Controls.Add(this.m_btnNext);
            this.Controls.Add(this.m_btnFinish);
            this.Controls.Add(this.m_grpCondition);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "CqwBookmarkAlarmMacrosWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.m_grpCondition.ResumeLayout(false);
            this.m_grpCondition.PerformLayout();
            this.m_grpTriggerName.ResumeLayout(false);
            this.m_grpTriggerName.PerformLayout();
            this.m_grpOneOfConditions.ResumeLayout(false);
            this.m_grpMacro.ResumeLayout(false);
            this.m_grpAlarm.ResumeLayout(false);
            this.m_grpAlarm.PerformLayout();
            this.m_grpAllConditions.ResumeLayout(false);
            this.m_grpActivityTime.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private Container components;
        private GroupBox m_grpCondition;
        private GroupBox m_grpMacro;
        private ComboBox m_comboMacros;
        private GroupBox m_grpTriggerName;
        private TextBox m_txtName;
        private GroupBox m_grpAlarm;
        private CheckBox m_chkAllConditions;
        private GroupBox m_grpAllConditions;
        private GroupBox m_grpOneOfConditions;
        private CqwBookmarkDialogDesigner m_DialogDesignerAndOperator;
        private CqwBookmarkDialogDesigner m_DialogDesignerOrOperator;
        private ComboBox m_comboOperatorBetweenConditions;
        private VelverioShadeButton m_btnCancel;
        private VelverioShadeButton m_btnBack;
        private VelverioShadeButton m_btnNext;
        private VelverioShadeButton m_btnFinish;
        private GroupBox m_grpActivityTime;
        private VelverioActivityTime m_FirstActivityTime;
        private VelverioActivityTime m_SecondActivityTime;
        private VelverioActivityTime m_ThirdActivityTime;
        private RadioButton m_RadioTriggerAlarm;
        private RadioButton m_radioTriggerAlarmAndMacro;
        private RadioButton m_radioTriggerMacro;
        /// <summary>
        /// Its root element is what GetUserSelection returns.
        /// </summary>
        private XmlDocument m_xConfiguration;
        private XmlNode m_xEditedNode;
        private List<BookmarkDbField> m_pListOfFields;
        private unsafe s_QS_MoreInfoGetListOfMacros* m_pMoreInfoListOfMacros;
        private String m_strDescription;
        private unsafe CqRecorder* m_pRecorder;
        /// <summary>
        /// The visible page group; Switch and MatchDialog position everything relative to it, and
        /// SetButtonsState chooses rules by comparing it with the two groups.
        /// </summary>
        private Control m_pCurrentWizardControl;
        /// <summary>
        /// Vertical gap between the page bottom and the button row, measured once in
        /// InitializeWizardDialog.
        /// </summary>
        private int m_nGapButtonsToControl;
        /// <summary>
        /// Gap between the button row and the form's bottom edge, measured once in
        /// InitializeWizardDialog.
        /// </summary>
        private int m_nGapButtonsToBottom;
        /// <summary>
        /// Set by the change handlers; cleared after construction and when the form is shown.
        /// </summary>
        private bool m_bModified;
    }
}
