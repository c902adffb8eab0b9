/*
 * Runs the scheduler settings dialog: it checks an entered schedule, finds the selected record in
 * the native schedule list, copies run options between the current record and the option controls,
 * builds and wires the controls, and reacts to control events. m_eDialogState decides whether
 * edits count as changes and whether option controls can be enabled. m_nCurrentRecord holds the
 * list view row chosen in OnSchedulesItemChanged, or -1 for none, and GetCurrentSchedule turns it
 * into a record pointer. UpdateOption and IsValidData both work on the record that
 * m_pCurrentSchedule points to. Dispose runs the native teardown first and then the base class
 * cleanup.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using WinFormEx;
using ApiWinFormsBase;


namespace VirtualMatrixWinFormsLibrary
{
    //#########################################################################
    //## Class: SchedulerSettings
    //#########################################################################
    public partial class SchedulerSettings : CqwSettings
    {
        /// <summary>
        /// Dispose calls this for an explicit dispose; the finalizer path calls lxs directly.
        /// </summary>
        private void DestroyInstance()
        {
            lxs();
        }
        // ------------------------------------------------------------------------
        // This function checks the validity of the data input to the dialog.
        // 
        // Method             - IsValidData
        // Preconditions      - 
        // Postconditions     - 
        // Parameters         - 
        // ------------------------------------------------------------------------
        protected override unsafe bool IsValidData()
        {
            bool        bRetVal = true;
            bool        bTime;
            
            // The checks below run in a fixed order, and the first one that fails shows its
            // message and returns false, so later checks never run for that attempt.
            bTime = (m_ActivityTime.IsActivityTimeDefined() == true ? true : false);

            // With no activity time defined, the schedule is accepted only if the additional-dates
            // list is not empty and IsActivityTimeInFuture reports true.
            if (bTime == false)
            {
                if (m_aAdditionalDates.Count == 0)
                {
                    VelverioMsgBox.Show(StringTable.LoadString("IDS_NO_ACTIVITY_TIME"), StringTable.LoadString("IDS_SCHEDULER_SETTINGS"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
                    return false;
                }

                if (IsActivityTimeInFuture() == false)
                {
                    VelverioMsgBox.Show(StringTable.LoadString("IDS_DATE_SELECTION_PAST"), StringTable.LoadString("IDS_SCHEDULER_SETTINGS"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
                    return false;
                }
            }

            if (m_cboMacro.SelectedIndex == -1)
            {
                VelverioMsgBox.Show(StringTable.LoadString("IDS_SCHED_ENTER_MACRO"), StringTable.LoadString("IDS_SCHEDULER_SETTINGS"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
                return false;
            }

            // bRetVal is still true here, so this branch runs when CheckTimeDuplicate reports a
            // clash. Validation stops only if the message box returns DialogResult.None; otherwise
            // FixTimeDuplicate changes the record and the remaining checks continue.
            if (CheckTimeDuplicate() == bRetVal)
            {
                if (VelverioMsgBox.Show(StringTable.LoadString("IDS_SCHED_SAME_TIME"), StringTable.LoadString("IDS_SCHEDULER_SETTINGS"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this) == DialogResult.None)
                {
                    return false;
                }
                else
                {
                    FixTimeDuplicate();
                }
            }

            // Cycle schedules get an information notice, tested against DialogResult.None in the
            // same way, before the data is accepted.
            if (m_pCurrentSchedule->eType == e_QS_SchedulerType.eSchedulerCycles)
            {
                if (VelverioMsgBox.Show(StringTable.LoadString("IDS_SCHED_CYCLES"), StringTable.LoadString("IDS_SCHEDULER_SETTINGS"), MessageBoxButtons.OK, MessageBoxIcon.Information, this) == DialogResult.None)
                {
                    return false;
                }
            }

            return true;
        }
        // ------------------------------------------------------------------------
        // This function returns the currently selected schedule record.
        // 
        // Method         - GetCurrentSchedule
        // Preconditions  - 
        // Postconditions - 
        // Parameters     - 
        // ------------------------------------------------------------------------
        protected unsafe s_QS_Schedule* GetCurrentSchedule()
        {
            s_QS_ListNode*  pNode;
            int             iItem = 0;

            // -1 means no list row is selected, so the working record that m_pCurrentSchedule
            // points to is returned instead of a list entry.
            if (m_nCurrentRecord == -1)
            {
                return m_pCurrentSchedule;
            }

            pNode = Module1.QSR_ListBegin(m_hSchedulerList);

            // Walks the native list and counts positions until the count reaches m_nCurrentRecord,
            // which is set from the list view row index. For example, with m_nCurrentRecord 2 the
            // third node's item is returned.
            while (pNode != Module1.QSR_ListEnd(m_hSchedulerList))
            {
                if (iItem == m_nCurrentRecord)
                {
                    return (s_QS_Schedule*)Module1.QSR_ListGetItem(pNode);
                }

                pNode = Module1.QSR_ListNext(m_hSchedulerList, pNode);
                iItem++;
            }

            // An index past the end of the list gives null, so callers must check the pointer
            // before using it.
            return null;
        }
        #region Code to Support the Old C++/CLI Method of Library Event Generation (Handling)
        
        private unsafe void OnInternalEventSchedulerStatus(ValueType iResult, ValueType iCurrentState)
        {
            // Both results arrive boxed as ValueType and are unboxed to int; the state is then
            // cast to the scheduler state enum.
            int iOverallResult              = (int)iResult;
            e_QS_SchedulerState iNewState   = (e_QS_SchedulerState)((int)iCurrentState);
            string                          strStatus;


            // Both buttons are enabled again whether the state change worked or failed.
            m_btnAddSchedule.Enabled        = true;
            m_btnSchedulerState.Enabled     = true;

            // Zero means success. Only then is m_eSchedulerState updated and the toggle's check
            // mark and text synced. Any state other than enabled or suspended is shown as
            // disabled.
            if (iOverallResult == 0)
            {
                m_eSchedulerState = iNewState;

                if (iNewState == e_QS_SchedulerState.eSchedEnabled)
                {
                    strStatus                   = StringTable.LoadString("IDS_SCHED_ENABLED");
                    m_btnSchedulerState.Checked = true;
                }
                else if (iNewState == e_QS_SchedulerState.eSchedSuspended)
                {
                    strStatus                   = StringTable.LoadString("IDS_SCHED_SUSPENDED");
                    m_btnSchedulerState.Checked = false;
                }
                else
                {
                    strStatus                   = StringTable.LoadString("IDS_SCHED_DISABLED");
                    m_btnSchedulerState.Checked = false;
                }

                m_btnSchedulerState.Text = strStatus;
            }
            else
            {
                // On failure m_eSchedulerState and the toggle keep their earlier values.
                VelverioMsgBox.Show(StringTable.LoadString("IDS_CHANGE_SCHED_FAILED"), StringTable.LoadString("IDS_SCHEDULER_SETTINGS"), MessageBoxButtons.OK, MessageBoxIcon.Error, this);
            }
        }

        #endregion
        private void OnInternalAfterCalendarLostFocus()
        {
            // OnChangeDate posts this through BeginInvoke, so the calendar takes mouse capture
            // again only after the current date-change message has been handled.
            m_Calendar.Capture = true;
        }
        #region UI Handler Functions
        // ------------------------------------------------------------------------
        // This method transfers the scheduling options between the current
        // schedule record and the option controls. When displaying a record it
        // will enable or disable the controls depending upon the schedule type.
        // 
        // Method         - UpdateOption
        // Preconditions  - 
        // Postconditions - 
        // Parameters     - 
        // ------------------------------------------------------------------------
        private unsafe bool UpdateOption(bool bSetNeeded)
        {
            int iIndex;
            int nSeconds;
            int i;

            // Option controls become editable only while adding or modifying. When a record is
            // just being shown, its values appear but the controls stay disabled.
            bool bUserOpr = (m_eDialogState == DialogState.eAdding || m_eDialogState == DialogState.eModifying);
                
            // false copies the record into the controls; true copies the controls back into the
            // record.
            if (bSetNeeded == false)
            {
                switch (m_pCurrentSchedule->eType)
                {
                    case e_QS_SchedulerType.eSchedulerContinuously:
                        m_rdContinuously.Checked    = true;

                        // Continuous schedules keep no cycle count or interval, so the cycles box
                        // falls back to its minimum (1) and the interval list to its first entry.
                        decimal dMinimumValue = (decimal)m_nudCycles.Minimum;
                        m_nudCycles.Value           = dMinimumValue;
                        m_nudCycles.Enabled         = false;

                        m_cboLaunchEvery.Enabled    = false;
                        m_cboLaunchEvery.SelectedIndex = 0;

                         if (bUserOpr == true)
                         {
                             // If it is a regular run continuous schedule, we are allowing the user to specify the schedule End Time.
                             m_ActivityTime.EnableEndTime(true);
                         }
                          break;
                    case e_QS_SchedulerType.eSchedulerLaunchEvery:
                        m_rdLaunchEvery.Checked     = true;

                        m_nudCycles.Value           = (decimal)m_nudCycles.Minimum;
                        m_nudCycles.Enabled         = false;

                        if (bUserOpr == true)
                        {
                            m_cboLaunchEvery.Enabled    = true;
                        }

                        // Select the correct time option
                        nSeconds                    = m_pCurrentSchedule->nData;

                        // Finds the interval entry whose seconds equal nData. If none matches, the
                        // combo keeps whatever index it had before.
                        for (i = 0; i < LaunchEveryOptions.g_LaunchEveryOptions.Length; i++)
                        {
                            if ((int)LaunchEveryOptions.g_LaunchEveryOptions[i].seconds == nSeconds)
                            {
                                m_cboLaunchEvery.SelectedIndex     = i;
                                break;
                            }
                        }

                        if (bUserOpr == true)
                        {
                            // If it is a regular run continuous schedule, we are allowing the user to specify the schedule End Time.
                            m_ActivityTime.EnableEndTime(true);
                        }
                        
                        break;
                    case e_QS_SchedulerType.eSchedulerCycles:
                        m_rdRunCycles.Checked       = true;

                        if (bUserOpr == true)
                        {
                            m_nudCycles.Enabled = true;
                        }

                        m_cboLaunchEvery.Enabled    = false;
                        m_cboLaunchEvery.SelectedIndex    = 0;

                        // For cycle schedules nData holds the cycle count. It must lie within the
                        // control's 1 to 255 range, because NumericUpDown.Value throws
                        // ArgumentOutOfRangeException outside Minimum..Maximum.
                        decimal dValue              = (decimal)m_pCurrentSchedule->nData;
                        m_nudCycles.Value           = dValue;

                        // If it is a run cycles schedule, we are not allowing the user to specify the schedule End Time because the schedule cycles will determine how long it will take the macro to complete.
                        m_ActivityTime.EnableEndTime(false);

                        break;
                }
            }
            else
            {
                // The checked radio button picks the schedule type; nData then gets 0, the chosen
                // interval in seconds, or the cycle count.
                if (m_rdContinuously.Checked == true)
                {
                    m_pCurrentSchedule->eType   = e_QS_SchedulerType.eSchedulerContinuously;
                    m_pCurrentSchedule->nData   = 0;
                }
                else if (m_rdLaunchEvery.Checked == true)
                {
                    m_pCurrentSchedule->eType   = e_QS_SchedulerType.eSchedulerLaunchEvery;

                    iIndex                      = m_cboLaunchEvery.SelectedIndex;

                    // With no interval selected (index -1), eType changes but nData keeps its
                    // previous value.
                    if (iIndex >= 0 && iIndex < LaunchEveryOptions.g_LaunchEveryOptions.Length)
                    {
                        m_pCurrentSchedule->nData = (int)LaunchEveryOptions.g_LaunchEveryOptions[iIndex].seconds;
                    }
                }
                else if (m_rdRunCycles.Checked == true)
                {
                    m_pCurrentSchedule->eType   = e_QS_SchedulerType.eSchedulerCycles;
                    decimal dMinimumValue       = m_nudCycles.Value;
                    // The decimal cycle count is converted through UInt32 to int; for example 12
                    // becomes 12. The control's 1 to 255 range keeps this conversion in bounds.
                    m_pCurrentSchedule->nData   = (int)decimal.ToUInt32(dMinimumValue);
                }
            }

            // Every path returns true, so callers cannot detect a failed transfer from the result.
            return true;
        }
        #endregion

        /// <summary>
        /// Creates every control, applies layout from the form's resources and attaches the event
        /// handlers. The cycles box allows 1 to 255 and starts at 1, and the calendar allows a
        /// single selected day from 2000 onward.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchedulerSettings));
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

        // ------------------------------------------------------------------------
        // This function will retrieve the information of the currently selected
        // macro. It will get the macro description and whether the macro has a
        // runtime display associated with it. The variables are being displayed here.
        // 
        // Method             - OnMacroNameChanged
        // Preconditions      - 
        // Postconditions     - 
        // Parameters         - sender
        //                      e
        // ------------------------------------------------------------------------
        private unsafe void OnMacroNameChanged(object sender, EventArgs e)
        {
            s_QS_ListNode*              pMacroList;
            int                         iItem;
            string                      strName;
            s_QS_MacroInformation*      pMacroInfo = null;

            // A DropDownList combo holds the macro names as strings; SelectedItem is null when
            // nothing is selected.
            strName         = (string)m_cboMacro.SelectedItem;
            iItem           = 0;

            // Changing the macro counts as a modification only while adding or modifying; the flag
            // passed on is true for an add.
            switch (m_eDialogState)
            {
                case DialogState.eAdding:
                case DialogState.eModifying:
                    base.DataHasBeenModified(m_eDialogState == DialogState.eAdding);
                    break;
            }

            // Searches the native macro list for the selected name. Each szName is read as a
            // null-terminated byte string through new string(sbyte*).
            pMacroList      = Module1.QSR_ListBegin(m_hMacroList);

            if (pMacroList != Module1.QSR_ListEnd(m_hMacroList))
            {
                do
                {
                    pMacroInfo      = (s_QS_MacroInformation*)Module1.QSR_ListGetItem(pMacroList);

                    if (new string((sbyte*)pMacroInfo->szName) == strName)
                    {
                        // On a match, pMacroInfo stays on that entry and iItem holds its position.
                        // Without a match, iItem ends equal to the number of list entries.
                        break;
                    }

                    iItem++;
                    pMacroList      = Module1.QSR_ListNext(m_hMacroList, pMacroList);
                }
                while (pMacroList != Module1.QSR_ListEnd(m_hMacroList));
            }

            // The found position is checked against the combo's item count. When the combo holds
            // the same number of items as the list, a name that was not found fails this test and
            // the description labels keep their old text.
            if (iItem < m_cboMacro.Items.Count)
            {
                m_txtMacroDescr.Text = new string((sbyte*)pMacroInfo->szDescription);
                
                // Any non-zero bAskLaunch is shown as yes.
                if (pMacroInfo->bAskLaunch != 0)
                {
                    m_txtHaveRD.Text = VelverioStringTable.LoadString("IDS_YES");
                }
                else
                {
                    m_txtHaveRD.Text = VelverioStringTable.LoadString("IDS_NO");
                }
            }
        }
        private void OnSchedulesItemChanged(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection selectItems = m_lvSchedulers.SelectedItems;

            // MultiSelect is off, so the count is 0 or 1. One selected row enables edit and delete
            // and loads that record through GetCurrentRecord(true); otherwise the index is reset
            // to -1 and the detail fields are cleared.
            if (selectItems.Count == 1)
            {
                m_btnEditSchedule.Enabled       = true;
                m_btnDeleteSchedule.Enabled     = true;
                    
                m_nCurrentRecord        = selectItems[0].Index;
                GetCurrentRecord(true);
            }
            else
            {
                m_btnEditSchedule.Enabled       = false;
                m_btnDeleteSchedule.Enabled     = false;
                m_nCurrentRecord                = -1;

                ClearScheduleData();
            }
        }
        // ------------------------------------------------------------------------
        // This function is called whenever the value of the Cycles numeric up/down
        // control is changed.
        // 
        // Method             - OnCyclesCountChange
        // Preconditions      - 
        // Postconditions     - 
        // Parameters         - sender
        //                      e
        // ------------------------------------------------------------------------
        private void OnCyclesCountChange(object sender, EventArgs e)
        {
            // As with the other option handlers, a new cycle count marks the data as modified only
            // while adding or modifying.
            switch (m_eDialogState)
            {
                case DialogState.eAdding:
                case DialogState.eModifying:
                    base.DataHasBeenModified(m_eDialogState == DialogState.eAdding);
                    break;
            }
        }
        private void OnSelectedDateChanged(object sender, EventArgs e)
        {
            // Remove is enabled only while a date row is selected.
            m_btnRemoveDate.Enabled = (m_lvDates.SelectedItems.Count == 0 ? false : true);
        }
        private void OnLaunchEveryChange(object sender, EventArgs e)
        {
            switch (m_eDialogState)
            {
                case DialogState.eAdding:
                case DialogState.eModifying:
                    base.DataHasBeenModified(m_eDialogState == DialogState.eAdding);
                    break;
            }
        }
        private void OnChangeDate(Object sender, DateRangeEventArgs e)
        {
            Point o_Point;
            // The mouse position is converted into calendar coordinates, so the capture hand-off
            // is posted only when the date change came from a click over the calendar.
            Point curPoint = Control.MousePosition;

            o_Point = m_Calendar.PointToClient(curPoint);

            if (m_Calendar.HitTest(o_Point).HitArea != MonthCalendar.HitArea.Nowhere)
            {
                BeginInvoke(new PostInternalAfterCalendarLostFocus(OnInternalAfterCalendarLostFocus));
            }
        }
        private void OnActivityTimeChanged(VelverioActivityTime hActivityTime)
        {
            // A change from the activity time control marks the data as modified only in the two
            // editing states.
            switch (m_eDialogState)
            {
                case DialogState.eAdding:
                case DialogState.eModifying:
                    DataHasBeenModified(m_eDialogState == DialogState.eAdding);
                    break;
            }
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose ([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // true means an explicit dispose. Each branch runs the native teardown inside try, and
            // the finally block makes sure the matching base.Dispose still runs if that teardown
            // throws.
            if (A_0)
            {
                try
                {
                    unsafe { DestroyInstance(); }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    unsafe { lxs(); }
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
