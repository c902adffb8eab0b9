/*
 * Partial WinForms dialog for editing schedules: it checks the edited schedule before saving,
 * copies the run mode between the radio buttons, cycle counter and interval combo box and the
 * native schedule record behind m_pCurrentSchedule, and reacts to control events. Schedules and
 * macros are walked as native lists through Module1's QSR_ListBegin, QSR_ListEnd, QSR_ListNext and
 * QSR_ListGetItem calls, and a list position is matched against the row index chosen in
 * m_lvSchedulers. The macro, cycle, interval and activity-time handlers report edits through
 * DataHasBeenModified only while m_eDialogState is not eIdle. UpdateOption(false) fills the
 * controls from the record and UpdateOption(true) writes them back, so the record pointer must be
 * valid before either call.
 */
using System.Windows.Forms;
using System.Globalization;
using System;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
    public partial class SchedulerSettings : ApiWinFormsBase.CqwSettings
    {
        #region Methods for internal use
        // validate control's data
        protected override unsafe bool IsValidData()
        {
            bool bRes = true;
            // Validation stops at the first failed check, shows one warning and returns false, so
            // later checks do not run.
            bool bActivityTime = m_ActivityTime.IsActivityTimeDefined(); // check if ActivityTime has been defined
            // A schedule with neither an activity time nor any additional dates has nothing to run
            // on.
            if ((!bActivityTime) && (m_aAdditionalDates.Count == 0)) // activity time should be defined if there are no additional dates
            {
                VelverioMsgBox.Show(StringTable.LoadString("IDS_NO_ACTIVITY_TIME"), StringTable.LoadString("IDS_SCHEDULER_SETTINGS"), MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                bRes = false;
            }
            else if (!bActivityTime && !IsActivityTimeInFuture()) // pass this check when there is nearest future addodonal date
            {
                // Reached only when no activity time is defined but additional dates exist, so the
                // future check depends on those dates alone.
                VelverioMsgBox.Show(StringTable.LoadString("IDS_DATE_SELECTION_PAST"), StringTable.LoadString("IDS_SCHEDULER_SETTINGS"), MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                bRes = false;
            }
            else if (m_cboMacro.SelectedIndex == -1)
            {
                // SelectedIndex -1 means no macro is chosen in the drop-down list.
                VelverioMsgBox.Show(StringTable.LoadString("IDS_SCHED_ENTER_MACRO"), StringTable.LoadString("IDS_SCHEDULER_SETTINGS"), MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                bRes = false;
            }
            else // all values are valid
            {
                // A duplicate time only warns: unless the message box returns DialogResult.None,
                // FixTimeDuplicate adjusts the times and validation goes on to the cycles check.
                if (CheckTimeDuplicate() == true)
                {
                    if (VelverioMsgBox.Show(StringTable.LoadString("IDS_SCHED_SAME_TIME"), StringTable.LoadString("IDS_SCHEDULER_SETTINGS"), MessageBoxButtons.OK, MessageBoxIcon.Warning, this) == DialogResult.None)
                    {
                        bRes = false;
                        // Returning here skips the cycles notice below.
                        return bRes;
                    }
                    else
                    {
                        FixTimeDuplicate();
                    }

                }
                // Type 2 is the run-cycles mode that UpdateOption(true) writes; the notice is
                // informational, and validation fails only if the box returns DialogResult.None.
                if (m_pCurrentSchedule->type == 2) // launch cycles, so check whether we will lose data
                {
                    if (VelverioMsgBox.Show(StringTable.LoadString("IDS_SCHED_CYCLES"), StringTable.LoadString("IDS_SCHEDULER_SETTINGS"), MessageBoxButtons.OK, MessageBoxIcon.Information, this) == DialogResult.None)
                    {
                        bRes = false;
                    }
                }
            }

            return bRes;
        }

        // get current schedule
        protected unsafe s_QS_Schedule* GetCurrentSchedule()
        {
            s_QS_ListNode* pNode;
            s_QS_Schedule* pCurrentSched = null;
            int iCnt = 0;

            // A value of -1 means no list row is selected, so the working record
            // m_pCurrentSchedule is returned instead of a list entry.
            if (m_nCurrentRecord == -1)
            {
                pCurrentSched = m_pCurrentSchedule;
            }
            else
            {
                // Counts nodes until the count equals m_nCurrentRecord; for example, record 2
                // yields the item of the third node.
                for (pNode = Module1.QSR_ListBegin(m_hSchedulerList); pNode != Module1.QSR_ListEnd(m_hSchedulerList); pNode = Module1.QSR_ListNext(m_hSchedulerList, pNode), iCnt++)
                {
                    if (iCnt == m_nCurrentRecord)
                    {
                        pCurrentSched = (s_QS_Schedule*)Module1.QSR_ListGetItem(pNode);
                        break;
                    }
                }
                // The break leaves pNode on the match, so landing on the end node means the index
                // was past the list length and null is returned.
                if (pNode == Module1.QSR_ListEnd(m_hSchedulerList)) // we iterated through whole list, no item found
                {
                    pCurrentSched = null;
                }
            }

            return pCurrentSched;
        }
        #endregion

        #region Scheduler state
        //handle response
        private void OnInternalEventSchedulerStatus(ValueType iResult, ValueType iCurrentState)
        {
            string pszBuff = null;
            // Both arguments arrive boxed as ValueType and are unboxed to int before being cast to
            // their enums.
            e_CQ_RESULT iResultValue = (e_CQ_RESULT)(int)iResult;
            e_QS_SchedulerState iSchedulerStateValue = (e_QS_SchedulerState)(int)iCurrentState;
            //enable controls
            m_btnAddSchedule.Enabled = true;
            m_btnSchedulerState.Enabled = true;
            // display scheduler state
            if (iResultValue == e_CQ_RESULT.eCQ_DATA_RETRIEVED)
            {
                // Only a successful retrieval updates the stored state; any other result leaves
                // m_eSchedulerState and the toggle as they were and shows an error.
                m_eSchedulerState = iSchedulerStateValue;
                if (m_eSchedulerState == e_QS_SchedulerState.eQS_ENABLED)
                {
                    pszBuff = StringTable.LoadString("IDS_SCHED_ENABLED");
                    // The toggle is checked only for the enabled state; suspended and any other
                    // state uncheck it.
                    m_btnSchedulerState.Checked = true;
                }
                else if (m_eSchedulerState == e_QS_SchedulerState.eQS_SUSPENDED)
                {
                    pszBuff = StringTable.LoadString("IDS_SCHED_SUSPENDED");
                    m_btnSchedulerState.Checked = false;
                }
                else
                {
                    // Any state other than enabled or suspended is shown as disabled.
                    pszBuff = StringTable.LoadString("IDS_SCHED_DISABLED");
                    m_btnSchedulerState.Checked = false;
                }
                m_btnSchedulerState.Text = pszBuff;
            }
            else
            {
                VelverioMsgBox.Show(StringTable.LoadString("IDS_CHANGE_SCHED_FAILED"), StringTable.LoadString("IDS_SCHEDULER_SETTINGS"), MessageBoxButtons.OK, MessageBoxIcon.Error, this);
            }
        }

        #endregion

        #region Calendar
        private void OnInternalAfterCalendarLostFocus()
        {
            // Runs after OnChangeDate's posted call and gives the calendar mouse capture again.
            m_Calendar.Capture = true;
        }
        #endregion

        #region Controls update
        // update data (bSetNeeded == true: dialog data is stored in the schedule; otherwise the dialog is filled from the schedule)
        private unsafe bool UpdateOption(bool bSetNeeded)
        {
            int iSel;
            int i;
            bool bRes = true;
            bool bLockAllowed = true;

            // While adding or modifying, bLockAllowed is false, so the controls for the chosen
            // mode are enabled; otherwise their enabled state is left for viewing.
            if ((m_eDialogState == DialogState.eAdding) || (m_eDialogState == DialogState.eModifying))
            {
                bLockAllowed = false;
            }
            if (!bSetNeeded)        // get values
            {
                // Type 0 runs continuously, type 1 launches at an interval stored in times as
                // seconds, and type 2 runs a number of cycles stored in times.
                switch (m_pCurrentSchedule->type)
                {
                    case 0:
                        m_rdContinuously.Checked = true;
                        m_nudCycles.Value = m_nudCycles.Minimum;
                        m_nudCycles.Enabled = false;
                        m_cboLaunchEvery.Enabled = false;
                        m_cboLaunchEvery.SelectedIndex = 0;
                        if (!bLockAllowed)
                        {
                            m_ActivityTime.EnableEndTime(true);
                        }
                        break;
                    case 1:
                        m_rdLaunchEvery.Checked = true;
                        m_nudCycles.Value = m_nudCycles.Minimum;
                        m_nudCycles.Enabled = false;
                        if (!bLockAllowed)
                        {
                            m_cboLaunchEvery.Enabled = true;
                        }
                        // Selects the combo index whose option seconds equals times; if no option
                        // matches, the previous selection stays.
                        for (i = 0; i < LaunchEveryOptions.g_LaunchEveryOptions.Length; i++)
                        {
                            if ((int)LaunchEveryOptions.g_LaunchEveryOptions[i].seconds == m_pCurrentSchedule->times)
                            {
                                m_cboLaunchEvery.SelectedIndex = i;
                                break;
                            }
                        }
                        if (!bLockAllowed)
                        {
                            m_ActivityTime.EnableEndTime(true);
                        }
                        break;
                    case 2:
                        m_rdRunCycles.Checked = true;
                        if (!bLockAllowed)
                        {
                            m_nudCycles.Enabled = true;
                        }
                        m_cboLaunchEvery.Enabled = false;
                        m_cboLaunchEvery.SelectedIndex = 0;
                        // The stored count becomes the up-down value, whose range is 1 to 255;
                        // NumericUpDown throws if a value falls outside that range.
                        decimal num = m_pCurrentSchedule->times;
                        m_nudCycles.Value = num;
                        // End time is disabled in cycles mode whatever the dialog state.
                        m_ActivityTime.EnableEndTime(false);
                        break;
                }
            }
            else               // save values
            {
                if (m_rdContinuously.Checked == true)
                {
                    m_pCurrentSchedule->type = 0;
                    m_pCurrentSchedule->times = 0;
                }
                else if (m_rdLaunchEvery.Checked == true)
                {
                    m_pCurrentSchedule->type = 1;
                    iSel = m_cboLaunchEvery.SelectedIndex;
                    // With no valid selection, times keeps whatever value it held before.
                    if ((iSel >= 0) && (iSel < LaunchEveryOptions.g_LaunchEveryOptions.Length))
                    {
                        m_pCurrentSchedule->times = (int)LaunchEveryOptions.g_LaunchEveryOptions[iSel].seconds;
                    }
                }
                else if (m_rdRunCycles.Checked == true)
                {
                    m_pCurrentSchedule->type = 2;
                    decimal num2 = m_nudCycles.Value;
                    // ToUInt32 drops any fraction, and the 1 to 255 range keeps the value well
                    // within int.
                    m_pCurrentSchedule->times = (int)decimal.ToUInt32(num2);
                }
            }

            // bRes is never changed after it is set, so the method returns true.
            return bRes;
        }


        #endregion
        /// <summary>
        /// Creates every control, applies the localized resources and wires each event to its
        /// handler, with layout suspended until all children are added.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = null;

            this.components = new System.ComponentModel.Container();
            resources = new System.ComponentModel.ComponentResourceManager(typeof(VirtualMatrixWinFormsLibrary.SchedulerSettings));
            this.m_lvSchedulers = new WinFormEx.VelverioReportCtrl();
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.m_panel = new System.Windows.Forms.Panel();
            this.m_grpOptions = new System.Windows.Forms.GroupBox();
            this.m_lblCycles = new System.Windows.Forms.Label();
            this.m_nudCycles = new System.Windows.Forms.NumericUpDown();
            this.m_rdRunCycles = new System.Windows.Forms.RadioButton();
            this.m_cboLaunchEvery = new System.Windows.Forms.ComboBox();
            this.m_rdLaunchEvery = new System.Windows.Forms.RadioButton();
            this.m_rdContinuously = new System.Windows.Forms.RadioButton();
            this.m_ActivityTime = new WinFormEx.VelverioActivityTime();
            this.m_grpSpecDays = new System.Windows.Forms.GroupBox();
            this.m_Calendar = new System.Windows.Forms.MonthCalendar();
            this.m_lvDates = new System.Windows.Forms.ListView();
            this.m_btnRemoveDate = new WinFormEx.VelverioShadeButton();
            this.m_btnAddDate = new WinFormEx.VelverioShadeButton();
            this.m_grpMacro = new System.Windows.Forms.GroupBox();
            this.m_lblHaveRD = new System.Windows.Forms.Label();
            this.m_lblMacroDescr = new System.Windows.Forms.Label();
            this.m_txtHaveRD = new System.Windows.Forms.Label();
            this.m_txtMacroDescr = new System.Windows.Forms.Label();
            this.m_lblName = new System.Windows.Forms.Label();
            this.m_cboMacro = new System.Windows.Forms.ComboBox();
            this.m_btnUndo = new WinFormEx.VelverioShadeButton();
            this.m_btnSave = new WinFormEx.VelverioShadeButton();
            this.m_btnSchedulerState = new WinFormEx.VelverioCheckBox();
            this.m_btnAddSchedule = new WinFormEx.VelverioCheckBox();
            this.m_btnEditSchedule = new WinFormEx.VelverioCheckBox();
            this.m_btnDeleteSchedule = new WinFormEx.VelverioShadeButton();
            this.m_btnClose = new WinFormEx.VelverioShadeButton();
            this.m_panel.SuspendLayout();
            this.m_grpOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_nudCycles)).BeginInit();
            this.m_grpSpecDays.SuspendLayout();
            this.m_grpMacro.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lvSchedulers
            // 
            this.m_lvSchedulers.FullRowSelect = true;
            this.m_lvSchedulers.GridLines = true;
            this.m_lvSchedulers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_lvSchedulers.HideSelection = false;
            resources.ApplyResources(this.m_lvSchedulers, "m_lvSchedulers");
            this.m_lvSchedulers.MaxLabelEditLength = 256;
            this.m_lvSchedulers.MultiSelect = false;
            this.m_lvSchedulers.Name = "m_lvSchedulers";
            this.m_lvSchedulers.OwnerDraw = true;
            this.m_lvSchedulers.SmallImageList = this.m_imageList;
            this.m_lvSchedulers.UseCompatibleStateImageBehavior = false;
            this.m_lvSchedulers.View = System.Windows.Forms.View.Details;
            this.m_lvSchedulers.SelectedIndexChanged += new System.EventHandler(this.OnSchedulesItemChanged);
            this.m_lvSchedulers.DoubleClick += new System.EventHandler(this.OnListDoubleClick);
            // 
            // m_imageList
            // 
            this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageList.Images.SetKeyName(0, "SCHEDULE");
            // 
            // m_panel
            // 
            this.m_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panel.Controls.Add(this.m_grpOptions);
            this.m_panel.Controls.Add(this.m_ActivityTime);
            this.m_panel.Controls.Add(this.m_grpSpecDays);
            this.m_panel.Controls.Add(this.m_grpMacro);
            this.m_panel.Controls.Add(this.m_btnUndo);
            this.m_panel.Controls.Add(this.m_btnSave);
            resources.ApplyResources(this.m_panel, "m_panel");
            this.m_panel.Name = "m_panel";
            // 
            // m_grpOptions
            // 
            this.m_grpOptions.Controls.Add(this.m_lblCycles);
            this.m_grpOptions.Controls.Add(this.m_nudCycles);
            this.m_grpOptions.Controls.Add(this.m_rdRunCycles);
            this.m_grpOptions.Controls.Add(this.m_cboLaunchEvery);
            this.m_grpOptions.Controls.Add(this.m_rdLaunchEvery);
            this.m_grpOptions.Controls.Add(this.m_rdContinuously);
            resources.ApplyResources(this.m_grpOptions, "m_grpOptions");
            this.m_grpOptions.Name = "m_grpOptions";
            this.m_grpOptions.TabStop = false;
            // 
            // m_lblCycles
            // 
            resources.ApplyResources(this.m_lblCycles, "m_lblCycles");
            this.m_lblCycles.Name = "m_lblCycles";
            // 
            // m_nudCycles
            // 
            resources.ApplyResources(this.m_nudCycles, "m_nudCycles");
            this.m_nudCycles.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.m_nudCycles.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_nudCycles.Name = "m_nudCycles";
            this.m_nudCycles.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_nudCycles.ValueChanged += new System.EventHandler(this.OnCyclesCountChange);
            // 
            // m_rdRunCycles
            // 
            resources.ApplyResources(this.m_rdRunCycles, "m_rdRunCycles");
            this.m_rdRunCycles.Name = "m_rdRunCycles";
            this.m_rdRunCycles.TabStop = true;
            this.m_rdRunCycles.UseVisualStyleBackColor = true;
            this.m_rdRunCycles.Click += new System.EventHandler(this.OnRadioRunCycles);
            // 
            // m_cboLaunchEvery
            // 
            this.m_cboLaunchEvery.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cboLaunchEvery.FormattingEnabled = true;
            resources.ApplyResources(this.m_cboLaunchEvery, "m_cboLaunchEvery");
            this.m_cboLaunchEvery.Name = "m_cboLaunchEvery";
            this.m_cboLaunchEvery.SelectedIndexChanged += new System.EventHandler(this.OnLaunchEveryChange);
            // 
            // m_rdLaunchEvery
            // 
            resources.ApplyResources(this.m_rdLaunchEvery, "m_rdLaunchEvery");
            this.m_rdLaunchEvery.Name = "m_rdLaunchEvery";
            this.m_rdLaunchEvery.TabStop = true;
            this.m_rdLaunchEvery.UseVisualStyleBackColor = true;
            this.m_rdLaunchEvery.Click += new System.EventHandler(this.OnRadioLaunchEvery);
            // 
            // m_rdContinuously
            // 
            resources.ApplyResources(this.m_rdContinuously, "m_rdContinuously");
            this.m_rdContinuously.Name = "m_rdContinuously";
            this.m_rdContinuously.TabStop = true;
            this.m_rdContinuously.UseVisualStyleBackColor = true;
            this.m_rdContinuously.Click += new System.EventHandler(this.OnRadioContinuously);
            // 
            // m_ActivityTime
            // 
            resources.ApplyResources(this.m_ActivityTime, "m_ActivityTime");
            this.m_ActivityTime.Name = "m_ActivityTime";
            // 
            // m_grpSpecDays
            // 
            this.m_grpSpecDays.Controls.Add(this.m_Calendar);
            this.m_grpSpecDays.Controls.Add(this.m_lvDates);
            this.m_grpSpecDays.Controls.Add(this.m_btnRemoveDate);
            this.m_grpSpecDays.Controls.Add(this.m_btnAddDate);
            resources.ApplyResources(this.m_grpSpecDays, "m_grpSpecDays");
            this.m_grpSpecDays.Name = "m_grpSpecDays";
            this.m_grpSpecDays.TabStop = false;
            // 
            // m_Calendar
            // 
            resources.ApplyResources(this.m_Calendar, "m_Calendar");
            this.m_Calendar.MaxSelectionCount = 1;
            this.m_Calendar.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.m_Calendar.Name = "m_Calendar";
            this.m_Calendar.ShowToday = false;
            this.m_Calendar.TitleBackColor = System.Drawing.SystemColors.Control;
            this.m_Calendar.TitleForeColor = System.Drawing.SystemColors.Desktop;
            this.m_Calendar.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.OnSelectDate);
            this.m_Calendar.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.OnChangeDate);
            // 
            // m_lvDates
            // 
            resources.ApplyResources(this.m_lvDates, "m_lvDates");
            this.m_lvDates.FullRowSelect = true;
            this.m_lvDates.GridLines = true;
            this.m_lvDates.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_lvDates.MultiSelect = false;
            this.m_lvDates.Name = "m_lvDates";
            this.m_lvDates.UseCompatibleStateImageBehavior = false;
            this.m_lvDates.View = System.Windows.Forms.View.Details;
            this.m_lvDates.SelectedIndexChanged += new System.EventHandler(this.OnSelectedDateChanged);
            // 
            // m_btnRemoveDate
            // 
            resources.ApplyResources(this.m_btnRemoveDate, "m_btnRemoveDate");
            this.m_btnRemoveDate.Name = "m_btnRemoveDate";
            this.m_btnRemoveDate.UseVisualStyleBackColor = true;
            this.m_btnRemoveDate.Click += new System.EventHandler(this.OnButtonRemoveDate);
            // 
            // m_btnAddDate
            // 
            resources.ApplyResources(this.m_btnAddDate, "m_btnAddDate");
            this.m_btnAddDate.Name = "m_btnAddDate";
            this.m_btnAddDate.UseVisualStyleBackColor = true;
            this.m_btnAddDate.Click += new System.EventHandler(this.OnButtonAddDate);
            // 
            // m_grpMacro
            // 
            this.m_grpMacro.Controls.Add(this.m_lblHaveRD);
            this.m_grpMacro.Controls.Add(this.m_lblMacroDescr);
            this.m_grpMacro.Controls.Add(this.m_txtHaveRD);
            this.m_grpMacro.Controls.Add(this.m_txtMacroDescr);
            this.m_grpMacro.Controls.Add(this.m_lblName);
            this.m_grpMacro.Controls.Add(this.m_cboMacro);
            resources.ApplyResources(this.m_grpMacro, "m_grpMacro");
            this.m_grpMacro.Name = "m_grpMacro";
            this.m_grpMacro.TabStop = false;
            // 
            // m_lblHaveRD
            // 
            resources.ApplyResources(this.m_lblHaveRD, "m_lblHaveRD");
            this.m_lblHaveRD.Name = "m_lblHaveRD";
            // 
            // m_lblMacroDescr
            // 
            resources.ApplyResources(this.m_lblMacroDescr, "m_lblMacroDescr");
            this.m_lblMacroDescr.Name = "m_lblMacroDescr";
            // 
            // m_txtHaveRD
            // 
            this.m_txtHaveRD.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.m_txtHaveRD, "m_txtHaveRD");
            this.m_txtHaveRD.Name = "m_txtHaveRD";
            // 
            // m_txtMacroDescr
            // 
            this.m_txtMacroDescr.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.m_txtMacroDescr, "m_txtMacroDescr");
            this.m_txtMacroDescr.Name = "m_txtMacroDescr";
            // 
            // m_lblName
            // 
            resources.ApplyResources(this.m_lblName, "m_lblName");
            this.m_lblName.Name = "m_lblName";
            // 
            // m_cboMacro
            // 
            this.m_cboMacro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cboMacro.FormattingEnabled = true;
            resources.ApplyResources(this.m_cboMacro, "m_cboMacro");
            this.m_cboMacro.Name = "m_cboMacro";
            this.m_cboMacro.SelectedIndexChanged += new System.EventHandler(this.OnMacroNameChanged);
            // 
            // m_btnUndo
            // 
            resources.ApplyResources(this.m_btnUndo, "m_btnUndo");
            this.m_btnUndo.Name = "m_btnUndo";
            this.m_btnUndo.UseVisualStyleBackColor = true;
            this.m_btnUndo.Click += new System.EventHandler(this.OnButtonUndo);
            // 
            // m_btnSave
            // 
            resources.ApplyResources(this.m_btnSave, "m_btnSave");
            this.m_btnSave.Name = "m_btnSave";
            this.m_btnSave.UseVisualStyleBackColor = true;
            this.m_btnSave.Click += new System.EventHandler(this.OnButtonSave);
            // 
            // m_btnSchedulerState
            // 
            resources.ApplyResources(this.m_btnSchedulerState, "m_btnSchedulerState");
            this.m_btnSchedulerState.Name = "m_btnSchedulerState";
            this.m_btnSchedulerState.UseVisualStyleBackColor = true;
            this.m_btnSchedulerState.Click += new System.EventHandler(this.OnButtonSchedulerState);
            // 
            // m_btnAddSchedule
            // 
            resources.ApplyResources(this.m_btnAddSchedule, "m_btnAddSchedule");
            this.m_btnAddSchedule.Name = "m_btnAddSchedule";
            this.m_btnAddSchedule.UseVisualStyleBackColor = true;
            this.m_btnAddSchedule.Click += new System.EventHandler(this.OnButtonAddSchedule);
            // 
            // m_btnEditSchedule
            // 
            resources.ApplyResources(this.m_btnEditSchedule, "m_btnEditSchedule");
            this.m_btnEditSchedule.Name = "m_btnEditSchedule";
            this.m_btnEditSchedule.UseVisualStyleBackColor = true;
            this.m_btnEditSchedule.Click += new System.EventHandler(this.OnButtonEditSchedule);
            // 
            // m_btnDeleteSchedule
            // 
            resources.ApplyResources(this.m_btnDeleteSchedule, "m_btnDeleteSchedule");
            this.m_btnDeleteSchedule.Name = "m_btnDeleteSchedule";
            this.m_btnDeleteSchedule.UseVisualStyleBackColor = true;
            this.m_btnDeleteSchedule.Click += new System.EventHandler(this.OnButtonDeleteSchedule);
            // 
            // m_btnClose
            // 
            resources.ApplyResources(this.m_btnClose, "m_btnClose");
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.UseVisualStyleBackColor = true;
            this.m_btnClose.Click += new System.EventHandler(this.OnButtonClose);
            // 
            // SchedulerSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_btnClose);
            this.Controls.Add(this.m_btnDeleteSchedule);
            this.Controls.Add(this.m_btnEditSchedule);
            this.Controls.Add(this.m_btnAddSchedule);
            this.Controls.Add(this.m_btnSchedulerState);
            this.Controls.Add(this.m_panel);
            this.Controls.Add(this.m_lvSchedulers);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SchedulerSettings";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.OnSchedulerSetupLoad);
            this.m_panel.ResumeLayout(false);
            this.m_grpOptions.ResumeLayout(false);
            this.m_grpOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_nudCycles)).EndInit();
            this.m_grpSpecDays.ResumeLayout(false);
            this.m_grpMacro.ResumeLayout(false);
            this.m_grpMacro.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the description and the RD flag of the macro whose name matches the combo text.
        /// </summary>
        private unsafe void OnMacroNameChanged(System.Object sender,System.EventArgs e)
{
    s_QS_MacroInformation* pMacro = default(s_QS_MacroInformation*);
    s_QS_ListNode* pNode;
    int iCnt;
    System.String pszMacroName;
    System.String pszSelectedMacroName = null;
    pszMacroName = null;
    pszSelectedMacroName = ((System.String)this.m_cboMacro.SelectedItem);
    iCnt = 0;
    if (this.m_eDialogState != DialogState.eIdle)
    {
        this.DataHasBeenModified(this.m_eDialogState == DialogState.eAdding);
    }
    // iCnt ends at the matching position, or at the list length if no name matches.
    for (pNode = Module1.QSR_ListBegin(this.m_hMacroList); pNode != Module1.QSR_ListEnd(this.m_hMacroList); pNode = Module1.QSR_ListNext(this.m_hMacroList, pNode))
    {
        pMacro = ((s_QS_MacroInformation*)Module1.QSR_ListGetItem(pNode));
        pszMacroName = new System.String(pMacro->szMacroName);
        if (pszMacroName == pszSelectedMacroName)
        {
            break;
        }
        iCnt++;
    }
    // The labels are filled only when iCnt is below the combo's item count, which tells a match
    // from running off the end; for example, with three macros in both, no match leaves iCnt at 3
    // and the labels unchanged.
    if ((System.Int32)iCnt < this.m_cboMacro.Items.Count)
    {
        this.m_txtMacroDescr.Text = new System.String(pMacro->szMacroDescription);
        // bHaveRD is numeric, and any nonzero value shows the Yes string.
        if (pMacro[0].bHaveRD != 0)
        {
            this.m_txtHaveRD.Text = WinFormEx.VelverioStringTable.LoadString("IDS_YES");
        }
        else
        {
            this.m_txtHaveRD.Text = WinFormEx.VelverioStringTable.LoadString("IDS_NO");
        }
    }
}

/// <summary>
/// Selecting a row stores its index in m_nCurrentRecord and loads that record; clearing the
/// selection resets it to -1, which GetCurrentSchedule treats as the working record.
/// </summary>
private void OnSchedulesItemChanged(System.Object sender,System.EventArgs e)
{

    System.Windows.Forms.ListView.SelectedListViewItemCollection selectedItemCollection = null;
    selectedItemCollection = this.m_lvSchedulers.SelectedItems;
    if (selectedItemCollection.Count != 0)
    {
        this.m_btnEditSchedule.Enabled = true;
        this.m_btnDeleteSchedule.Enabled = true;
        this.m_nCurrentRecord = selectedItemCollection[0].Index;
        this.GetCurrentRecord(true);
    }

    else
    {
        this.m_btnEditSchedule.Enabled = false;
        this.m_btnDeleteSchedule.Enabled = false;
        this.m_nCurrentRecord = -1;
        //clear all schedule data
        this.ClearScheduleData();
    }
}

/// <summary>
/// The flag passed to DataHasBeenModified tells whether the edit belongs to a schedule being added.
/// </summary>
private void OnCyclesCountChange(System.Object sender,System.EventArgs e)
{

    if (this.m_eDialogState != DialogState.eIdle)
    {
        this.DataHasBeenModified(this.m_eDialogState == DialogState.eAdding);
    }
}

/// <summary>
/// Remove is enabled only while a date row is selected.
/// </summary>
private void OnSelectedDateChanged(System.Object sender,System.EventArgs e)
{
    System.Byte bEnabled;
    System.Windows.Forms.ListView.SelectedListViewItemCollection selectedItemCollection = null;
    selectedItemCollection = this.m_lvDates.SelectedItems;
    if (selectedItemCollection.Count != 0)
    {
        bEnabled = 1;
    }

    else
    {
        bEnabled = 0;
    }

    this.m_btnRemoveDate.Enabled = System.Convert.ToBoolean(bEnabled);
}

private void OnLaunchEveryChange(System.Object sender,System.EventArgs e)
{

    if (this.m_eDialogState != DialogState.eIdle)
    {
        this.DataHasBeenModified(this.m_eDialogState == DialogState.eAdding);
    }
}

/// <summary>
/// Hit-tests the mouse position against the calendar so that capture is restored only when the
/// change came from a point inside it.
/// </summary>
private void OnChangeDate(System.Object sender,System.Windows.Forms.DateRangeEventArgs e)
{
    System.Drawing.Point point;
    System.Windows.Forms.MonthCalendar.HitTestInfo hitTest = null;
    point = System.Windows.Forms.Control.MousePosition;
    point = this.m_Calendar.PointToClient(point);
    hitTest = this.m_Calendar.HitTest(point);
    if (hitTest.HitArea != System.Windows.Forms.MonthCalendar.HitArea.Nowhere)
    {
        // BeginInvoke defers the capture call until this handler has returned.
        this.BeginInvoke(new SchedulerSettings.PostInternalAfterCalendarLostFocus(this.OnInternalAfterCalendarLostFocus));
    }
}

private void OnActivityTimeChanged(WinFormEx.VelverioActivityTime hActivityTime)
{

    if (this.m_eDialogState != DialogState.eIdle)
    {
        this.DataHasBeenModified(System.Convert.ToBoolean(this.m_eDialogState == DialogState.eAdding));
    }
}

private void InternalDispose()
{
    this.InternalUnmanagedDispose();
}

/// <summary>
/// Both the disposing and the finalizer paths release unmanaged resources, and each finally block
/// makes base.Dispose run even if that release throws.
/// </summary>
[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
protected override void Dispose(System.Boolean bDispose)
{
    if (bDispose)
    {
        try
        {
            this.InternalDispose();
        }
        finally
        {
            base.Dispose(bDispose);
        }
    }
    else
    {
        try
        {
            this.InternalUnmanagedDispose();
        }
        finally
        {
            base.Dispose(bDispose);
        }
    }
}
    }
}
