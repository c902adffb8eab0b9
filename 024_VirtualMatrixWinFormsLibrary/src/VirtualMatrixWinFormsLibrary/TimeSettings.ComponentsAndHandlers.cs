/*
 * Drives a date, time and time zone dialog in which the time picker and the analog clock mirror
 * each other. User edits set m_bChangeTime and stop the clock at the picked time. Updates coming
 * from the clock clear m_bTimeChangedByUser, so they are not taken as user edits.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Runtime.ExceptionServices;
using ApiWinFormsBase;
using VirtualMatrixControl;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	public partial class TimeSettings: CqwSettings
	{
		private void DisposeManagedResources()
		{
			ReleaseResources();
		}
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing) {
				try {
					DisposeManagedResources();
				} finally {
					base.Dispose(disposing);
				}
			} else {
				try {
					ReleaseResources();
				} finally {
					base.Dispose(disposing);
				}
			}
		}
		unsafe private void ReleaseResources()
		{
			// Frees the native record and nulls the field, so a second call from either Dispose
			// path does nothing.
			s_QS_MoreInfoGetTimeSettings* pMoreInfo = m_pMoreInfo;
			if (components != null) {
				components.Dispose();
			}
			if (pMoreInfo != null) {
				Module1.FreeRecorderData(m_pRecorder, 2130u, pMoreInfo);
				m_pMoreInfo = null;
			}
		}
		public DateTime GetDateTime()
		{
			DateTime dateTime = default(DateTime);
			DateTime value = m_dateTimePicker.Value;
			DateTime value2 = m_dateTimePicker.Value;
			DateTime value3 = m_dateTimePicker.Value;
			DateTime selectionStart = m_monthCalendar.SelectionStart;
			DateTime selectionStart2 = m_monthCalendar.SelectionStart;
			DateTime selectionStart3 = m_monthCalendar.SelectionStart;
			// Date parts come from the calendar's selection start and time parts from the picker;
			// the sub-second part is dropped.
			dateTime = new DateTime(selectionStart3.Year, selectionStart2.Month, selectionStart.Day, value3.Hour, value2.Minute, value.Second);
			return dateTime;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe private bool AddTimeZone(sbyte* szTimeZoneName, [MarshalAs(UnmanagedType.U1)] bool bDisableDaylightSavings, int iTimeZoneID, [MarshalAs(UnmanagedType.U1)] bool bCurrent, int bSetDaylightSavings)
		{
			TimeZone timeZone = new TimeZone(new string(szTimeZoneName), bDisableDaylightSavings, iTimeZoneID);
			int num = m_cboTimeZone.Items.Add(timeZone);
			// This applies only to the current zone. A zone with daylight saving disabled hides
			// the check box and forces the flag false whatever bSetDaylightSavings says; otherwise
			// any nonzero value counts as on.
			if (bCurrent) {
				bool flag;
				m_cboTimeZone.SelectedIndex = num;
				if (bDisableDaylightSavings) {
					m_chkUseDayLight.Visible = false;
					flag = false;
				} else {
					m_chkUseDayLight.Visible = true;
					flag = bSetDaylightSavings != 0;
				}
				m_bUseDaylightSavings = flag;
				m_iTimeZoneIndex = num;
				if (flag) {
					// Changing Checked raises OnCheckedChangeDayLight, which sets
					// m_bChangedDaylightFlag and rewrites m_bUseDaylightSavings with this same
					// value.
					m_chkUseDayLight.Checked = true;
				} else {
					m_chkUseDayLight.Checked = false;
				}
			}
			return true;
		}
		private void AnalogClockTimeChanged(DateTime time)
		{
			// Without clearing the flag, OnDateTimePickerTimeChanged would stop the clock and mark
			// the time changed; the flag is set true afterwards regardless of its earlier value.
			m_bTimeChangedByUser = false;
			m_dateTimePicker.Value = time;
			m_bTimeChangedByUser = true;
		}
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(TimeSettings));
			this.m_grpDate = new System.Windows.Forms.GroupBox();
			this.m_monthCalendar = new System.Windows.Forms.MonthCalendar();
			this.m_dateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.m_pictureMap = new System.Windows.Forms.PictureBox();
			this.m_chkUseDayLight = new System.Windows.Forms.CheckBox();
			this.m_cboTimeZone = new System.Windows.Forms.ComboBox();
			this.m_btnOK = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
			this.m_btnCancel = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
			this.m_grpTime = new System.Windows.Forms.GroupBox();
			this.m_analogClock = new WinFormEx.VelverioAnalogClock();
			this.m_grpTimeZone = new System.Windows.Forms.GroupBox();
			this.m_grpDate.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.m_pictureMap).BeginInit();
			this.m_grpTime.SuspendLayout();
			this.m_grpTimeZone.SuspendLayout();
			base.SuspendLayout();
			this.m_grpDate.Controls.Add(this.m_monthCalendar);
			resources.ApplyResources(this.m_grpDate, "m_grpDate");
			this.m_grpDate.Name = "m_grpDate";
			this.m_grpDate.TabStop = false;
			resources.ApplyResources(this.m_monthCalendar, "m_monthCalendar");
			this.m_monthCalendar.Name = "m_monthCalendar";
			this.m_monthCalendar.DateChanged += new DateRangeEventHandler(this.OnDateChanged);
			resources.ApplyResources(this.m_dateTimePicker, "m_dateTimePicker");
			this.m_dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.m_dateTimePicker.Name = "m_dateTimePicker";
			this.m_dateTimePicker.ShowUpDown = true;
			this.m_dateTimePicker.ValueChanged += new System.EventHandler(this.OnDateTimePickerTimeChanged);
			this.m_dateTimePicker.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDateTimePickerKeyDown);
			resources.ApplyResources(this.m_pictureMap, "m_pictureMap");
			this.m_pictureMap.Name = "m_pictureMap";
			this.m_pictureMap.TabStop = false;
			resources.ApplyResources(this.m_chkUseDayLight, "m_chkUseDayLight");
			this.m_chkUseDayLight.Name = "m_chkUseDayLight";
			this.m_chkUseDayLight.UseVisualStyleBackColor = true;
			this.m_chkUseDayLight.CheckedChanged += new System.EventHandler(this.OnCheckedChangeDayLight);
			this.m_cboTimeZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cboTimeZone.FormattingEnabled = true;
			resources.ApplyResources(this.m_cboTimeZone, "m_cboTimeZone");
			this.m_cboTimeZone.Name = "m_cboTimeZone";
			this.m_cboTimeZone.SelectedIndexChanged += new System.EventHandler(this.OnSelectedChangeComboTimeZone);
			resources.ApplyResources(this.m_btnOK, "m_btnOK");
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.UseVisualStyleBackColor = true;
			this.m_btnOK.Click += new System.EventHandler(this.OnBtnOk);
			resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
			this.m_grpTime.Controls.Add(this.m_dateTimePicker);
			this.m_grpTime.Controls.Add(this.m_analogClock);
			resources.ApplyResources(this.m_grpTime, "m_grpTime");
			this.m_grpTime.Name = "m_grpTime";
			this.m_grpTime.TabStop = false;
			System.Drawing.Color backColor = System.Drawing.Color.White;
			this.m_analogClock.BackColor = backColor;
			this.m_analogClock.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.m_analogClock, "m_analogClock");
			this.m_analogClock.Name = "m_analogClock";
			this.m_grpTimeZone.Controls.Add(this.m_chkUseDayLight);
			this.m_grpTimeZone.Controls.Add(this.m_pictureMap);
			this.m_grpTimeZone.Controls.Add(this.m_cboTimeZone);
			resources.ApplyResources(this.m_grpTimeZone, "m_grpTimeZone");
			this.m_grpTimeZone.Name = "m_grpTimeZone";
			this.m_grpTimeZone.TabStop = false;
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ControlBox = false;
			base.Controls.Add(this.m_grpTime);
			base.Controls.Add(this.m_btnCancel);
			base.Controls.Add(this.m_btnOK);
			base.Controls.Add(this.m_grpTimeZone);
			base.Controls.Add(this.m_grpDate);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.Name = "TimeSettings";
			base.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.TimeSettings_Load);
			this.m_grpDate.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.m_pictureMap).EndInit();
			this.m_grpTime.ResumeLayout(false);
			this.m_grpTimeZone.ResumeLayout(false);
			this.m_grpTimeZone.PerformLayout();
			base.ResumeLayout(false);
		}
		private void OnDateTimePickerKeyDown(object sender, KeyEventArgs e)
		{
			// Any key counts as a change, and the clock is synced to the picker value as it stands
			// before the key is applied.
			m_bChangeTime = true;
			m_analogClock.Stop();
			DateTime value = m_dateTimePicker.Value;
			m_analogClock.SetTime(value);
		}
		private void OnDateChanged(object sender, DateRangeEventArgs e)
		{
			m_bChangeTime = true;
		}
		private void OnDateTimePickerTimeChanged(object sender, EventArgs e)
		{
			if (m_bTimeChangedByUser) {
				m_bChangeTime = true;
				m_analogClock.Stop();
				DateTime value = m_dateTimePicker.Value;
				m_analogClock.SetTime(value);
			}
		}
		private void OnCheckedChangeDayLight(object sender, EventArgs e)
		{
			// Only user changes mark the form modified, but the daylight choice is recorded either
			// way.
			if (m_bTimeZoneChangedByUser) {
				DataHasBeenModified(false);
			}
			m_bChangedDaylightFlag = true;
			m_bUseDaylightSavings = m_chkUseDayLight.Checked;
		}
	}
}
