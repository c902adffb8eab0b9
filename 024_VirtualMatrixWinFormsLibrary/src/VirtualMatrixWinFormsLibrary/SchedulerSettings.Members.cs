/*
 * Drives the scheduler dialog over native memory. One allocated s_QS_Schedule is the working copy
 * that every handler edits. The schedule and macro handles point into the last list reply, which
 * m_pMoreInfoSchedules holds until the next reply or lxs frees it. The dialog moves between eReady
 * for browsing and eAdding or eModifying for editing, and SetDialogState works out which controls
 * are usable from that state, the selected record and read-only mode. The list, record and status
 * replies are posted to the UI thread with BeginInvoke before they touch any control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using LorraVel;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields, constructor, handlers, checks and requests of the macro scheduler dialog: the list is the site's
	/// schedules and the macros they can run; the record is the scheduler's state. A schedule is added, edited or
	/// deleted in m_pCurrentSchedule and saved by Save (the dialog stays open), then the list is got again; the
	/// state button enables or suspends the scheduler.
	/// </summary>
	public partial class SchedulerSettings
	{
		/// <summary>
		/// eReady is browsing the list; eAdding and eModifying unlock the details panel, and
		/// MarkModified records changes only in those two states.
		/// </summary>
		private enum DialogState { eReady, eAdding, eModifying }

		/// <summary>The launch intervals a launch-every schedule can take.</summary>
		private class LaunchEveryOptions
		{
			public string text;
			public uint seconds;

			/// <summary>
			/// Each entry pairs the combo text with its interval in seconds. The combo items are
			/// added in this order, so a combo index is an index here, and OnRadioLaunchEvery takes
			/// entry 0 (60 seconds) as the default.
			/// </summary>
			public static readonly LaunchEveryOptions[] g_LaunchEveryOptions =
			{
				new LaunchEveryOptions { text = "1 min", seconds = 60 },
				new LaunchEveryOptions { text = "5 min", seconds = 300 },
				new LaunchEveryOptions { text = "15 min", seconds = 900 },
				new LaunchEveryOptions { text = "30 min", seconds = 1800 },
				new LaunchEveryOptions { text = "1 h", seconds = 3600 },
				new LaunchEveryOptions { text = "6 h", seconds = 21600 },
				new LaunchEveryOptions { text = "12 h", seconds = 43200 },
			};
		}

		private delegate void PostInternalAfterCalendarLostFocus();
		/// <summary>
		/// Signature used to post a status to OnInternalEventSchedulerStatus; callers box both
		/// values as int because the call goes through BeginInvoke's object array.
		/// </summary>
		private delegate void PostInternalEventSchedulerStatus(ValueType iResult, ValueType iCurrentState);

		private IContainer components;
		private DialogState m_eDialogState;
		private e_QS_SchedulerState m_eSchedulerState;
		/// <summary>
		/// Allocated once in the constructor and freed in lxs. Every edit, copy, save and delete
		/// goes through this one struct, so nothing may read it after lxs sets it to null.
		/// </summary>
		private unsafe s_QS_Schedule* m_pCurrentSchedule;
		/// <summary>
		/// Index of the selected schedule row, or -1 when none is selected; edit, delete and undo
		/// all check for -1.
		/// </summary>
		private int m_nCurrentRecord = -1;
		/// <summary>
		/// Owns the last list reply; m_hSchedulerList and m_hMacroList point into it.
		/// </summary>
		private unsafe s_QS_MoreInfoGetListOfSchedules* m_pMoreInfoSchedules;
		private unsafe s_QS_List* m_hSchedulerList;
		private unsafe s_QS_List* m_hMacroList;
		/// <summary>
		/// Dates of the schedule being edited, kept by date part only, without duplicates and at
		/// most 16 (AddDate keeps these rules). Its order matches m_lvDates row for row, which
		/// OnButtonRemoveDate relies on.
		/// </summary>
		private List<DateTime> m_aAdditionalDates = new List<DateTime>();
		/// <summary>
		/// Set by delete so that the next RequestSetRecord sends a deletion instead of the request
		/// it is given; RequestSetRecord clears it.
		/// </summary>
		private bool m_bDeleting;

		private VelverioReportCtrl m_lvSchedulers;
		private ImageList m_imageList;
		private Panel m_panel;
		private GroupBox m_grpOptions;
		private Label m_lblCycles;
		private NumericUpDown m_nudCycles;
		private RadioButton m_rdRunCycles;
		private ComboBox m_cboLaunchEvery;
		private RadioButton m_rdLaunchEvery;
		private RadioButton m_rdContinuously;
		private VelverioActivityTime m_ActivityTime;
		private GroupBox m_grpSpecDays;
		private MonthCalendar m_Calendar;
		private ListView m_lvDates;
		private VelverioShadeButton m_btnRemoveDate;
		private VelverioShadeButton m_btnAddDate;
		private GroupBox m_grpMacro;
		private Label m_lblHaveRD;
		private Label m_lblMacroDescr;
		private Label m_txtHaveRD;
		private Label m_txtMacroDescr;
		private Label m_lblName;
		private ComboBox m_cboMacro;
		private VelverioShadeButton m_btnUndo;
		private VelverioShadeButton m_btnSave;
		private VelverioCheckBox m_btnSchedulerState;
		private VelverioCheckBox m_btnAddSchedule;
		private VelverioCheckBox m_btnEditSchedule;
		private VelverioShadeButton m_btnDeleteSchedule;
		private VelverioShadeButton m_btnClose;

		public unsafe SchedulerSettings(CqRecorder* pRecorder, bool bReadOnly, VelverioAttributes hAttributes)
			: base(pRecorder, true, bReadOnly, hAttributes, StringTable.LoadString("IDS_SCHEDULER_SETTINGS"))
		{
			InitializeComponent();
			// Native memory for the working schedule, passed by pointer to Settings_SetSchedule.
			m_pCurrentSchedule = (s_QS_Schedule*)NativeArena.Alloc(sizeof(s_QS_Schedule));
		}

		/// <summary>Sets up the lists' columns and the intervals, shows an empty schedule and opens the settings.</summary>
		private void OnSchedulerSetupLoad(object sender, EventArgs e)
		{
			m_lvSchedulers.Columns.Add(StringTable.LoadString("IDS_SCHED_MACRO"), 140);
			m_lvSchedulers.Columns.Add(StringTable.LoadString("IDS_SCHED_TYPE"), 110);
			m_lvSchedulers.Columns.Add(StringTable.LoadString("IDS_SCHED_TIME"), 110);
			m_lvDates.Columns.Add("", m_lvDates.ClientSize.Width - 4);
			foreach (LaunchEveryOptions option in LaunchEveryOptions.g_LaunchEveryOptions)
				m_cboLaunchEvery.Items.Add(option.text);
			m_ActivityTime.SetDelegateForActivityTimeChanged(OnActivityTimeChanged);
			// ClearScheduleData runs before SetDialogState, so the dialog opens on an empty
			// schedule with the details panel disabled.
			ClearScheduleData();
			SetDialogState(DialogState.eReady);
			ActivateEx();
		}

		/// <summary>Frees the lists and the working schedule.</summary>
		private unsafe void lxs()
		{
			// The list reply is returned to the recorder's allocator before the working schedule
			// is freed.
			Module1.DmcgFree(m_pRecorder, 0, m_pMoreInfoSchedules);
			m_pMoreInfoSchedules = null;
			NativeArena.Free(m_pCurrentSchedule);
			m_pCurrentSchedule = null;
			if (components != null)
				components.Dispose();
		}

		/// <summary>Only adding or editing opens the schedule's details; the list and its buttons work only when ready.</summary>
		private void SetDialogState(DialogState eState)
		{
			m_eDialogState = eState;
			bool bReady = eState == DialogState.eReady;
			m_panel.Enabled = !bReady;
			m_lvSchedulers.Enabled = bReady;
			m_btnAddSchedule.Checked = eState == DialogState.eAdding;
			m_btnEditSchedule.Checked = eState == DialogState.eModifying;
			m_btnAddSchedule.Enabled = bReady && !IsReadOnly();
			// Edit and delete need a selected record and a writable dialog. While adding or
			// editing they are off, so the user must save or undo first.
			m_btnEditSchedule.Enabled = bReady && m_nCurrentRecord != -1 && !IsReadOnly();
			m_btnDeleteSchedule.Enabled = bReady && m_nCurrentRecord != -1 && !IsReadOnly();
			// Removing a date works only while editing and only with a date row selected.
			m_btnRemoveDate.Enabled = !bReady && m_lvDates.SelectedItems.Count > 0;
		}

		/// <summary>An empty continuous schedule, shown.</summary>
		private unsafe void ClearScheduleData()
		{
			*m_pCurrentSchedule = default(s_QS_Schedule);
			// An index of -1 clears the macro pick, so a new schedule has no macro until one is
			// chosen.
			m_cboMacro.SelectedIndex = -1;
			m_txtMacroDescr.Text = "";
			m_txtHaveRD.Text = "";
			m_ActivityTime.Clear(false);
			m_aAdditionalDates.Clear();
			m_lvDates.Items.Clear();
			UpdateOption(false);
		}

		/// <summary>Copies the selected schedule into the working one and, when asked, shows it.</summary>
		private unsafe void GetCurrentRecord(bool bDisplay)
		{
			s_QS_Schedule* pSchedule = GetCurrentSchedule();
			// If nothing is selected, or the selected item is the working schedule itself, the
			// working copy is left as it is.
			if (pSchedule == null || pSchedule == m_pCurrentSchedule)
				return;
			*m_pCurrentSchedule = *pSchedule;
			if (!bDisplay)
				return;
			// The combo holds plain strings, so the macro is matched by value against the names
			// ShowSchedules added.
			m_cboMacro.SelectedItem = new string(m_pCurrentSchedule->szMacroName);
			UpdateOption(false);
			m_ActivityTime.SetData(&m_pCurrentSchedule->activationTime);
			m_aAdditionalDates.Clear();
			m_lvDates.Items.Clear();
			// Dates go through AddDate, so the rebuilt list keeps the same dedup rule and 16-date
			// cap.
			for (int i = 0; i < m_pCurrentSchedule->nDates; i++)
				AddDate(new DateTime(m_pCurrentSchedule->aDates[i]));
		}

		private void AddDate(DateTime date)
		{
			// Only the date part counts. Adding 5 March at 09:00 when 5 March is already listed
			// does nothing, and neither does a 17th date.
			if (m_aAdditionalDates.Contains(date.Date) || m_aAdditionalDates.Count >= 16)
				return;
			m_aAdditionalDates.Add(date.Date);
			m_lvDates.Items.Add(date.ToShortDateString());
		}

		/// <summary>The extra dates (when the schedule has no weekday) must all be today or later.</summary>
		private bool IsActivityTimeInFuture()
		{
			// TrueForAll is true on an empty list, so a schedule with no extra dates passes.
			return m_aAdditionalDates.TrueForAll(d => d >= DateTime.Today);
		}

		/// <summary>Another schedule starts at the same time on one of the same weekdays or dates.</summary>
		private unsafe bool CheckTimeDuplicate()
		{
			// The first eight bytes of activationTime are read as one long and compared whole, so
			// two starts clash only when those bytes match exactly.
			long nStart = *(long*)&m_pCurrentSchedule->activationTime;
			for (s_QS_ListNode* pNode = Module1.QSR_ListBegin(m_hSchedulerList); pNode != Module1.QSR_ListEnd(m_hSchedulerList); pNode = Module1.QSR_ListNext(m_hSchedulerList, pNode))
			{
				s_QS_Schedule* pOther = (s_QS_Schedule*)Module1.QSR_ListGetItem(pNode);
				// While editing, the schedule's own stored copy in the list is skipped by its ID
				// so it cannot clash with itself; when adding, every listed schedule is checked.
				if (m_eDialogState == DialogState.eModifying && pOther->nScheduleID == m_pCurrentSchedule->nScheduleID)
					continue;
				if (*(long*)&pOther->activationTime != nStart)
					continue;
				// wWeek is compared as a bit set: any weekday bit that both schedules share is a
				// clash.
				if ((pOther->activationTime.wWeek & m_pCurrentSchedule->activationTime.wWeek) != 0)
					return true;
				for (int i = 0; i < pOther->nDates; i++)
				{
					// Without a shared weekday, a clash needs a shared date. The other schedule's
					// stored ticks are cut to the date part and looked up in this schedule's
					// dates.
					if (m_aAdditionalDates.Contains(new DateTime(pOther->aDates[i]).Date))
						return true;
				}
			}
			return false;
		}

		/// <summary>Moves the schedule a minute later until no other starts with it, and shows the times.</summary>
		private unsafe void FixTimeDuplicate()
		{
			// Each pass moves both the start and the end one minute later, wrapping within a day.
			// For example, a start of 23:59 is 86,340 s; adding 60 s gives 86,400 s, which mod a
			// day is 00:00. The loop repeats until CheckTimeDuplicate finds no clash.
			while (CheckTimeDuplicate())
			{
				*(long*)&m_pCurrentSchedule->activationTime = (*(long*)&m_pCurrentSchedule->activationTime + TimeSpan.TicksPerMinute) % TimeSpan.TicksPerDay;
				*(long*)&m_pCurrentSchedule->activationTime.wMonth = (*(long*)&m_pCurrentSchedule->activationTime.wMonth + TimeSpan.TicksPerMinute) % TimeSpan.TicksPerDay;
			}
			// The shifted times are shown, so the activity-time control matches what will be
			// saved.
			m_ActivityTime.SetData(&m_pCurrentSchedule->activationTime);
		}

		/// <summary>The working schedule takes what the details show: macro, how it runs, activity time and dates.</summary>
		private unsafe void ReadScheduleData()
		{
			// With no macro chosen, an empty name is written into the 64-character field.
			NativeArena.PutString(m_pCurrentSchedule->szMacroName, (string)m_cboMacro.SelectedItem ?? "", 64);
			UpdateOption(true);
			// The ID is set aside and put back after GetData, so filling the activation time
			// cannot change which schedule is saved.
			uint nScheduleID = m_pCurrentSchedule->nScheduleID;
			m_ActivityTime.GetData(&m_pCurrentSchedule->activationTime);
			m_pCurrentSchedule->nScheduleID = nScheduleID;
			// Count and ticks are copied in list order; AddDate's cap of 16 bounds how many aDates
			// slots are written.
			m_pCurrentSchedule->nDates = (uint)m_aAdditionalDates.Count;
			for (int i = 0; i < m_aAdditionalDates.Count; i++)
				m_pCurrentSchedule->aDates[i] = m_aAdditionalDates[i].Ticks;
		}

		private void MarkModified()
		{
			// Changes count only while adding or editing; in eReady, handlers fired while the
			// controls are filled do not mark the record modified.
			if (m_eDialogState != DialogState.eReady)
				DataHasBeenModified(m_eDialogState == DialogState.eAdding);
		}

		private unsafe void OnRadioContinuously(object sender, EventArgs e)
		{
			m_pCurrentSchedule->eType = e_QS_SchedulerType.eSchedulerContinuously;
			UpdateOption(false);
			MarkModified();
		}

		private unsafe void OnRadioLaunchEvery(object sender, EventArgs e)
		{
			m_pCurrentSchedule->eType = e_QS_SchedulerType.eSchedulerLaunchEvery;
			// Switching to launch-every resets the interval to the first option, 60 seconds.
			m_pCurrentSchedule->nData = (int)LaunchEveryOptions.g_LaunchEveryOptions[0].seconds;
			UpdateOption(false);
			MarkModified();
		}

		private unsafe void OnRadioRunCycles(object sender, EventArgs e)
		{
			m_pCurrentSchedule->eType = e_QS_SchedulerType.eSchedulerCycles;
			// Run-cycles starts at the up-down control's minimum cycle count.
			m_pCurrentSchedule->nData = (int)m_nudCycles.Minimum;
			UpdateOption(false);
			MarkModified();
		}

		private void OnSelectDate(object sender, DateRangeEventArgs e)
		{
			// Picking a calendar date enables Add only while a schedule is being added or edited.
			m_btnAddDate.Enabled = m_eDialogState != DialogState.eReady;
		}

		private void OnButtonAddDate(object sender, EventArgs e)
		{
			// Only the selection's first day is added, so a range picked on the calendar adds a
			// single date.
			AddDate(m_Calendar.SelectionStart);
			MarkModified();
		}

		private void OnButtonRemoveDate(object sender, EventArgs e)
		{
			if (m_lvDates.SelectedIndices.Count == 0)
				return;
			// The first selected row is removed from both m_aAdditionalDates and the list view at
			// the same index, which keeps the two aligned.
			int nIndex = m_lvDates.SelectedIndices[0];
			m_aAdditionalDates.RemoveAt(nIndex);
			m_lvDates.Items.RemoveAt(nIndex);
			MarkModified();
		}

		private void OnButtonAddSchedule(object sender, EventArgs e)
		{
			// The row is deselected and the index set to -1, so the new schedule starts from an
			// empty record rather than the selected one.
			if (m_lvSchedulers.SelectedItems.Count > 0)
				m_lvSchedulers.SelectedItems[0].Selected = false;
			m_nCurrentRecord = -1;
			ClearScheduleData();
			SetDialogState(DialogState.eAdding);
		}

		private void OnButtonEditSchedule(object sender, EventArgs e)
		{
			if (m_nCurrentRecord == -1)
				return;
			SetDialogState(DialogState.eModifying);
			UpdateOption(false);
		}

		private void OnListDoubleClick(object sender, EventArgs e)
		{
			// A double click edits only in a writable dialog; OnButtonEditSchedule still needs a
			// selected record.
			if (!IsReadOnly())
				OnButtonEditSchedule(sender, e);
		}

		/// <summary>Deletes the selected schedule once the user agrees.</summary>
		private void OnButtonDeleteSchedule(object sender, EventArgs e)
		{
			// With nothing selected, or any answer other than Yes, the schedule is left as it is.
			if (m_nCurrentRecord == -1 || VelverioMsgBox.Show(StringTable.LoadString("IDS_DELETE_SCHEDULE"), StringTable.LoadString("IDS_SCHEDULER_SETTINGS"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) != DialogResult.Yes)
				return;
			// The selected schedule is copied into the working one without being shown, because
			// the deletion sends the working schedule.
			GetCurrentRecord(false);
			// m_bDeleting makes RequestSetRecord send a deletion, whatever request the base
			// passes.
			m_bDeleting = true;
			DataHasBeenModified(false);
			ModifyCurrentRecord(true);
		}

		/// <summary>Saves the schedule being added or edited (IsValidData checks it first).</summary>
		private void OnButtonSave(object sender, EventArgs e)
		{
			// In eReady no schedule is being edited, so Save does nothing.
			if (m_eDialogState == DialogState.eReady)
				return;
			// The controls are copied into the working schedule before the save request reads it.
			ReadScheduleData();
			ModifyCurrentRecord(true);
		}

		/// <summary>Drops the change and shows the selected schedule again.</summary>
		private void OnButtonUndo(object sender, EventArgs e)
		{
			DropModification();
			SetDialogState(DialogState.eReady);
			// After undo, a schedule that was being added leaves an empty form; an edited one is
			// reloaded from the list's stored copy.
			if (m_nCurrentRecord == -1)
				ClearScheduleData();
			else
				GetCurrentRecord(true);
		}

		/// <summary>Enables a scheduler that is not, suspends an enabled one; the scheduler's status event tells the state it took.</summary>
		private unsafe void OnButtonSchedulerState(object sender, EventArgs e)
		{
			// Any state other than enabled is asked to become enabled; only an enabled scheduler
			// is suspended.
			e_QS_SchedulerState eNewState = m_eSchedulerState == e_QS_SchedulerState.eSchedEnabled ? e_QS_SchedulerState.eSchedSuspended : e_QS_SchedulerState.eSchedEnabled;
			// The check box is set from the current state, not the requested one. It and Add are
			// disabled while the request runs.
			m_btnSchedulerState.Checked = m_eSchedulerState == e_QS_SchedulerState.eSchedEnabled;
			m_btnAddSchedule.Enabled = false;
			m_btnSchedulerState.Enabled = false;
			// If the request cannot be sent, the same path runs as for a failed reply.
			if (!QsApi.Settings_SetSchedulerState(m_pCqxSettings, eNewState, OnReplySetSchedulerState, OnEventSchedulerStatus))
				OnReplySetSchedulerState(e_CQ_RESULT.eCQ_NOT_VALID);
		}

		private void OnButtonClose(object sender, EventArgs e)
		{
			Close();
		}

		public override void OnReplySetSchedulerState(e_CQ_RESULT eResult)
		{
			// On failure, the state the dialog already has is posted back, so the display returns
			// to it. Success waits for the status event.
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
				BeginInvoke(new PostInternalEventSchedulerStatus(OnInternalEventSchedulerStatus), (int)eResult, (int)m_eSchedulerState);
		}

		public override unsafe void OnEventSchedulerStatus(e_CQ_RESULT eResult, s_QS_MoreInfoSchedulerStatus* pMoreInfo)
		{
			// pMoreInfo is read here on the callback's thread; only the result and state, as ints,
			// are posted to the UI thread.
			BeginInvoke(new PostInternalEventSchedulerStatus(OnInternalEventSchedulerStatus), (int)eResult, (int)pMoreInfo->eState);
		}

		/// <summary>The schedules and the macros they can run.</summary>
		protected override unsafe e_CQ_RESULT RequestGetList()
		{
			// A false return from the API means the request was not sent, and it is reported as
			// eCQ_NOT_VALID.
			return QsApi.Settings_GetListOfSchedules(m_pCqxSettings, OnReplyGetListOfSchedules) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		public override unsafe void OnReplyGetListOfSchedules(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfSchedules* pMoreInfo)
		{
			BeginInvoke(new MethodInvoker(() =>
			{
				// The list is shown only on success, but OnGetList is told of every result.
				if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
					ShowSchedules(pMoreInfo);
				OnGetList(eResult);
			}));
		}

		private unsafe void ShowSchedules(s_QS_MoreInfoGetListOfSchedules* pMoreInfo)
		{
			// The previous reply is freed before the new one is kept, so only one list reply is
			// held at a time.
			Module1.DmcgFree(m_pRecorder, 0, m_pMoreInfoSchedules);
			m_pMoreInfoSchedules = pMoreInfo;
			m_hSchedulerList = pMoreInfo->pSchedules;
			m_hMacroList = pMoreInfo->pMacros;
			m_cboMacro.Items.Clear();
			// Macro names fill the combo in list order; GetCurrentRecord matches a schedule's
			// macro against these strings.
			for (s_QS_ListNode* pNode = Module1.QSR_ListBegin(m_hMacroList); pNode != Module1.QSR_ListEnd(m_hMacroList); pNode = Module1.QSR_ListNext(m_hMacroList, pNode))
				m_cboMacro.Items.Add(new string(((s_QS_MacroInformation*)Module1.QSR_ListGetItem(pNode))->szName));
			m_lvSchedulers.Items.Clear();
			for (s_QS_ListNode* pNode = Module1.QSR_ListBegin(m_hSchedulerList); pNode != Module1.QSR_ListEnd(m_hSchedulerList); pNode = Module1.QSR_ListNext(m_hSchedulerList, pNode))
			{
				s_QS_Schedule* pSchedule = (s_QS_Schedule*)Module1.QSR_ListGetItem(pNode);
				// The type column varies by schedule type. Launch-every shows its interval as a
				// TimeSpan, so 300 seconds shows as 00:05:00. Cycles shows the count first. Any
				// other type reads as continuous.
				string strType = pSchedule->eType == e_QS_SchedulerType.eSchedulerLaunchEvery ? StringTable.LoadString("IDS_SCHED_LAUNCH_EVERY") + " " + TimeSpan.FromSeconds(pSchedule->nData)
					: pSchedule->eType == e_QS_SchedulerType.eSchedulerCycles ? pSchedule->nData + " " + StringTable.LoadString("IDS_SCHED_CYCLES_COUNT")
					: StringTable.LoadString("IDS_SCHED_CONTINUOUSLY");
				// Start and end are ticks cut to a time of day. The end is the long at wMonth, the
				// same one FixTimeDuplicate shifts.
				TimeSpan from = new TimeSpan(*(long*)&pSchedule->activationTime % TimeSpan.TicksPerDay);
				TimeSpan to = new TimeSpan(*(long*)&pSchedule->activationTime.wMonth % TimeSpan.TicksPerDay);
				m_lvSchedulers.Items.Add(new ListViewItem(new[] { new string(pSchedule->szMacroName), strType, from.ToString(@"hh\:mm") + " - " + to.ToString(@"hh\:mm") }, 0));
			}
			// The rebuilt list has no selection, so the record index and the details are reset to
			// match it.
			m_nCurrentRecord = -1;
			ClearScheduleData();
			SetDialogState(DialogState.eReady);
		}

		/// <summary>The record is the scheduler's state.</summary>
		protected override unsafe e_CQ_RESULT RequestGetRecord(bool bReadOnly)
		{
			return QsApi.Settings_GetSchedulerState(m_pCqxSettings, OnReplyGetSchedulerState) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		public override unsafe void OnReplyGetSchedulerState(e_CQ_RESULT eResult, s_QS_MoreInfoGetSchedulerState* pMoreInfo)
		{
			// A missing reply keeps the current state. The state is copied out before the reply is
			// freed, and only that copy is used on the UI thread.
			e_QS_SchedulerState eState = pMoreInfo == null ? m_eSchedulerState : pMoreInfo->eState;
			Module1.DmcgFree(m_pRecorder, 0, pMoreInfo);
			BeginInvoke(new MethodInvoker(() =>
			{
				if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
					OnInternalEventSchedulerStatus(0, (int)eState);
				OnGetRecord(eResult);
			}));
		}

		/// <summary>Adds, changes or deletes the working schedule.</summary>
		protected override unsafe e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			// Deletion overrides the passed request. The flag is cleared before sending, so a
			// later save is a normal add or change.
			if (m_bDeleting)
				eSetRequest = e_QS_SetRequest.CQ_QS_SetRequest_DeletionOfCurrentRecord;
			m_bDeleting = false;
			return QsApi.Settings_SetSchedule(m_pCqxSettings, m_pCurrentSchedule, eSetRequest, OnReplySetSchedule) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		public override void OnReplySetSchedule(e_CQ_RESULT eResult)
		{
			OnSetRecord(eResult);
		}

		/// <summary>Saved: back to the list, got again.</summary>
		protected override void OnModifyCurrentRecord()
		{
			SetDialogState(DialogState.eReady);
			GetList();
		}
	}
}
