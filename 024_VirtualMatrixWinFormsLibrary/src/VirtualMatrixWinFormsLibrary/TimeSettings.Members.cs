using System;
using System.ComponentModel;
using System.Windows.Forms;
using LorraVel;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields, constructor and remaining handlers of the time, time-zone and daylight-saving dialog, and its
	/// CqwSettings requests. The SDK stand-in serves no time settings, so the requests answer unsupported.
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

		protected override e_CQ_RESULT RequestGetList()
		{
			return e_CQ_RESULT.eCQ_UNSUPPORTED;
		}

		protected override e_CQ_RESULT RequestGetRecord(bool bReadOnly)
		{
			return e_CQ_RESULT.eCQ_UNSUPPORTED;
		}

		protected override e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			return e_CQ_RESULT.eCQ_UNSUPPORTED;
		}
	}
}
