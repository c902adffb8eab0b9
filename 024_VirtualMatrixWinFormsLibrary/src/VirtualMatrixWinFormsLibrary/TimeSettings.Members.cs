using System;
using System.ComponentModel;
using System.Windows.Forms;
using LorraVel;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields, constructor and remaining handlers of the time, time-zone and daylight-saving dialog, and its
	/// CqwSettings requests: the record is the site's time settings (its clock, time zones and daylight saving).
	/// </summary>
	public partial class TimeSettings
	{
		/// <summary>A time zone of the combo box, as the SDK names it.</summary>
		private class TimeZone
		{
			public readonly string Name;
			public readonly bool DisableDaylightSavings;
			public readonly int TimeZoneID;

			public TimeZone(string strName, bool bDisableDaylightSavings, int iTimeZoneID)
			{
				Name = strName;
				DisableDaylightSavings = bDisableDaylightSavings;
				TimeZoneID = iTimeZoneID;
			}

			public override string ToString()
			{
				return Name;
			}
		}

		private IContainer components = null;
		private unsafe s_QS_MoreInfoGetTimeSettings* m_pMoreInfo;
		private GroupBox m_grpDate;
		private MonthCalendar m_monthCalendar;
		private DateTimePicker m_dateTimePicker;
		private PictureBox m_pictureMap;
		private CheckBox m_chkUseDayLight;
		private ComboBox m_cboTimeZone;
		private VelverioShadeButton m_btnOK;
		private VelverioShadeButton m_btnCancel;
		private GroupBox m_grpTime;
		private VelverioAnalogClock m_analogClock;
		private GroupBox m_grpTimeZone;
		private bool m_bTimeChangedByUser = true;
		private bool m_bTimeZoneChangedByUser;
		private bool m_bChangeTime;
		private bool m_bChangedDaylightFlag;
		private bool m_bUseDaylightSavings;
		private int m_iTimeZoneIndex = -1;

		public unsafe TimeSettings(CqRecorder* pRecorder, bool bReadOnly, VelverioAttributes hAttributes, string strTitle)
			: base(pRecorder, true, bReadOnly, hAttributes, strTitle)
		{
			InitializeComponent();
		}

		private void TimeSettings_Load(object sender, EventArgs e)
		{
			ActivateEx();
		}

		/// <summary>A zone the user picks marks the record modified; daylight saving shows only where the zone has it.</summary>
		private void OnSelectedChangeComboTimeZone(object sender, EventArgs e)
		{
			TimeZone item = m_cboTimeZone.SelectedItem as TimeZone;
			if (item == null)
				return;
			m_chkUseDayLight.Visible = !item.DisableDaylightSavings;
			if (m_bTimeZoneChangedByUser)
			{
				m_iTimeZoneIndex = m_cboTimeZone.SelectedIndex;
				DataHasBeenModified(false);
			}
		}

		private void OnBtnOk(object sender, EventArgs e)
		{
			if (m_bChangeTime)
				DataHasBeenModified(false);
			ModifyCurrentRecord(false);
		}

		protected override void OnButtonCancel(object sender, EventArgs e)
		{
			Close();
		}

		protected override void OnModifyCurrentRecord()
		{
			Close();
		}

		/// <summary>The time zones come with the record: the list is there at once.</summary>
		protected override e_CQ_RESULT RequestGetList()
		{
			OnGetList(e_CQ_RESULT.eCQ_SUCCEED);
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		protected override unsafe e_CQ_RESULT RequestGetRecord(bool bReadOnly)
		{
			return QsApi.Settings_GetTimeSettings(m_pCqxSettings, OnReplyGetTimeSettings) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		/// <summary>Sets the picked zone and daylight saving, and the date and time when the user changed them.</summary>
		protected override unsafe e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			TimeZone zone = m_cboTimeZone.SelectedItem as TimeZone;
			if (zone == null)
				return e_CQ_RESULT.eCQ_PARAMERROR;
			long nTime = m_bChangeTime ? GetDateTime().Ticks : 0;
			bool bDaylight = !zone.DisableDaylightSavings && m_chkUseDayLight.Checked;
			return QsApi.Settings_SetTimeSettings(m_pCqxSettings, nTime, zone.TimeZoneID, bDaylight, OnReplySetTimeSettings) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		public override unsafe void OnReplyGetTimeSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetTimeSettings* pMoreInfo)
		{
			BeginInvoke(new MethodInvoker(() =>
			{
				if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
					ShowTimeSettings(pMoreInfo);
				OnGetRecord(eResult);
			}));
		}

		public override void OnReplySetTimeSettings(e_CQ_RESULT eResult)
		{
			OnSetRecord(eResult);
		}

		/// <summary>The site's date and time (the clock runs from it), its time zones with the current one, and daylight saving.</summary>
		private unsafe void ShowTimeSettings(s_QS_MoreInfoGetTimeSettings* pMoreInfo)
		{
			if (m_pMoreInfo != null)
				Module1.DmcgFree(m_pRecorder, 2130u, m_pMoreInfo);
			m_pMoreInfo = pMoreInfo;
			DateTime localTime = new DateTime(pMoreInfo->nLocalTime);
			m_bTimeZoneChangedByUser = false;
			m_cboTimeZone.Items.Clear();
			for (uint i = 0; i < pMoreInfo->nTimeZones; i++)
			{
				s_QS_TimeZone* pZone = pMoreInfo->pTimeZones + i;
				AddTimeZone(pZone->szName, pZone->bDisableDaylightSavings != 0, pZone->nTimeZoneID, pZone->nTimeZoneID == pMoreInfo->nCurrentTimeZoneID, pMoreInfo->bDaylightSavings);
			}
			m_monthCalendar.SetDate(localTime.Date);
			AnalogClockTimeChanged(localTime);
			m_analogClock.SetTime(localTime);
			m_bChangeTime = false;
			m_bTimeZoneChangedByUser = true;
		}
	}
}
