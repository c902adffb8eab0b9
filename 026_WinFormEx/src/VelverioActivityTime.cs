/*
 * A user control for editing a weekly activation window, made of seven day check boxes that map to
 * bit flags and two time-only pickers for the start and end times. SetData fills the controls from
 * an unmanaged s_QS_ActivationTime. It reads wWeek as a day mask and reads two time blocks, one at
 * the start of the struct and one at wMonth. GetData zeroes the struct and writes the same layout
 * back. A label shows whether the end falls on the next day or the same day. Registered callbacks
 * run after a picker value changes or a day box is clicked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using WinFormEx;

namespace WinFormEx
{
	public partial class VelverioActivityTime : VelverioUserControl
	{
		/// <summary>
		/// Invoked with this control as the argument from OnTimeChanged and OnCheckClicked.
		/// </summary>
		public delegate void ActivityTimeChanged ( VelverioActivityTime hActivityTime ) ;

		/// <summary>
		/// Day bits stored in wWeek, from Sunday in bit 0 to Saturday in bit 6; for example, Monday
		/// plus Friday is 0x02 | 0x20 = 0x22.
		/// </summary>
		private const int QS_AT_WEEK_Sun = 0x01;
		private const int QS_AT_WEEK_Mon = 0x02;
		private const int QS_AT_WEEK_Tue = 0x04;
		private const int QS_AT_WEEK_Wed = 0x08;
		private const int QS_AT_WEEK_Thu = 0x10;
		private const int QS_AT_WEEK_Fri = 0x20;
		private const int QS_AT_WEEK_Sat = 0x40;

		private GroupBox	 m_grpAT;
		private Label m_lblFrom;
		private DateTimePicker m_dtcFrom;
		private Label m_lblTo;
		private Label m_txtDay;
		private DateTimePicker m_dtcTo;
		private CheckBox m_chkSat;
		private CheckBox m_chkFri;
		private CheckBox m_chkThu;
		private CheckBox m_chkWed;
		private CheckBox m_chkTue;
		private CheckBox m_chkMon;
		private CheckBox m_chkSun;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Multicast chain, null until the first registration.
		/// </summary>
		private ActivityTimeChanged m_pCallbackActivityTimeChanged = null;

		public VelverioActivityTime(VelverioAttributes hAttributes)
			: base(hAttributes)
		{
			try
			{
				InitializeComponent();
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		public VelverioActivityTime()
		{
			try
			{
				InitializeComponent();
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// Appends to the existing chain rather than replacing it, so registering the same delegate
		/// twice makes it run twice.
		/// </summary>
		public void SetDelegateForActivityTimeChanged(ActivityTimeChanged callback)
		{
			m_pCallbackActivityTimeChanged = (ActivityTimeChanged)
				Delegate.Combine(m_pCallbackActivityTimeChanged, callback);
		}

		/// <summary>
		/// Both pickers get the current clock time; SpecifyKind only relabels the kind and does not
		/// convert the value. Start then equals end, which is why the next-day text is shown.
		/// </summary>
		public void  Clear([MarshalAs( UnmanagedType.U1 )] bool bCheck)
		{
			DateTime time = DateTime.Now;
			time = DateTime.SpecifyKind(time, DateTimeKind.Utc);

			m_dtcFrom.Value = time;
			m_dtcTo.Value = time;

			m_chkSun.Checked = bCheck;
			m_chkMon.Checked = bCheck;
			m_chkTue.Checked = bCheck;
			m_chkWed.Checked = bCheck;
			m_chkThu.Checked = bCheck;
			m_chkFri.Checked = bCheck;
			m_chkSat.Checked = bCheck;

			m_txtDay.Text = VelverioStringTable.LoadString("IDS_NEXT_DAY");
		}


		/// <summary>
		/// A null pointer returns and leaves the controls as they are. Start &gt;= end counts as
		/// next day, so 22:00 to 06:00 and 08:00 to 08:00 both show next day, while 08:00 to 17:00
		/// shows same day.
		/// </summary>
		unsafe public void SetData(s_QS_ActivationTime* pActivationTime)
		{
			DateTime date1 = new DateTime();
			DateTime date2 = new DateTime();

			if(null == pActivationTime)
			{
				return;
			}

			if(0 != (pActivationTime->wWeek & QS_AT_WEEK_Sun))
			{
				m_chkSun.Checked = true;
			}
			else
			{
				m_chkSun.Checked = false;
			}

			if(0 != (pActivationTime->wWeek & QS_AT_WEEK_Mon))
			{
				m_chkMon.Checked = true;
			}
			else
			{
				m_chkMon.Checked = false;
			}
			
			if(0 != (pActivationTime->wWeek & QS_AT_WEEK_Tue))
			{
				m_chkTue.Checked = true;
			}
			else
			{
				m_chkTue.Checked = false;
			}
			
			if(0 != (pActivationTime->wWeek & QS_AT_WEEK_Wed))
			{
				m_chkWed.Checked = true;
			}
			else
			{
				m_chkWed.Checked = false;
			}
						
			if(0 != (pActivationTime->wWeek & QS_AT_WEEK_Thu))
			{
				m_chkThu.Checked = true;
			}
			else
			{
				m_chkThu.Checked = false;
			}
						
			if(0 != (pActivationTime->wWeek & QS_AT_WEEK_Fri))
			{
				m_chkFri.Checked = true;
			}
			else
			{
				m_chkFri.Checked = false;
			}
						
			if(0 != (pActivationTime->wWeek & QS_AT_WEEK_Sat))
			{
				m_chkSat.Checked = true;
			}
			else
			{
				m_chkSat.Checked = false;
			}

			// Assigning a picker value can raise ValueChanged and run OnTimeChanged, including the
			// callbacks; the label set below is the final text.
			date1 = ConvertFromQS_Time((s_QS_Time*)pActivationTime);
			m_dtcFrom.Value = date1;

			// The end time is a second s_QS_Time block that starts at the wMonth field.
			date2 = ConvertFromQS_Time((s_QS_Time*)(&pActivationTime->wMonth));
			m_dtcTo.Value = date2;

			if(m_dtcFrom.Value >= m_dtcTo.Value)
			{
				m_txtDay.Text = VelverioStringTable.LoadString("IDS_NEXT_DAY");
			}
			else
			{
				m_txtDay.Text = VelverioStringTable.LoadString("IDS_SAME_DAY");
			}
		}

		/// <summary>
		/// Zeroing the whole struct first means only checked days set bits and no earlier field
		/// values survive; a null pointer is ignored.
		/// </summary>
		unsafe public void GetData(s_QS_ActivationTime* pActivationTime)
		{
			if(null == pActivationTime)
			{
				return;
			}

			*pActivationTime = new s_QS_ActivationTime();

			if(true == m_chkSun.Checked)
			{
				pActivationTime->wWeek |= QS_AT_WEEK_Sun;
			}

			if(true == m_chkMon.Checked)
			{
				pActivationTime->wWeek |= QS_AT_WEEK_Mon;
			}

			if(true == m_chkTue.Checked)
			{
				pActivationTime->wWeek |= QS_AT_WEEK_Tue;
			}

			if(true == m_chkWed.Checked)
			{
				pActivationTime->wWeek |= QS_AT_WEEK_Wed;
			}

			if(true == m_chkThu.Checked)
			{
				pActivationTime->wWeek |= QS_AT_WEEK_Thu;
			}

			if(true == m_chkFri.Checked)
			{
				pActivationTime->wWeek |= QS_AT_WEEK_Fri;
			}

			if(true == m_chkSat.Checked)
			{
				pActivationTime->wWeek |= QS_AT_WEEK_Sat;
			}

			ConvertToQS_Time(m_dtcFrom.Value, (s_QS_Time*)pActivationTime);
			ConvertToQS_Time(m_dtcTo.Value, (s_QS_Time*)(&pActivationTime->wMonth));
		}

		/// <summary>
		/// Enabled uses &lt;=, so equal times show next day, as SetData does. When disabled, the
		/// end value is assigned while the picker is still enabled, so OnTimeChanged sets a label
		/// that is then blanked.
		/// </summary>
		public void EnableEndTime([MarshalAs( UnmanagedType.U1 )] bool bEnable)
		{
			if(true == bEnable)
			{
				m_dtcTo.Enabled = true;
				DateTime date = m_dtcFrom.Value;

				if(m_dtcTo.Value <= date)
				{
					m_txtDay.Text = VelverioStringTable.LoadString("IDS_NEXT_DAY");
				}
				else
				{
					m_txtDay.Text = VelverioStringTable.LoadString("IDS_SAME_DAY");
				}
			}
			else
			{
				DateTime time = m_dtcFrom.Value;

				m_dtcTo.Value = time;
				m_dtcTo.Enabled = false;
				m_txtDay.Text = "";
			}
		}

		/// <summary>
		/// True when at least one day is checked; the times are not considered.
		/// </summary>
		[return: MarshalAs( UnmanagedType.U1 )]
		public bool IsActivityTimeDefined()
		{
			bool result;

			if(m_chkSun.Checked)
			{
				result = true;
			}
			else if(m_chkMon.Checked)
			{
				result = true;
			}
			else if(m_chkTue.Checked)
			{
				result = true;
			}
			else if(m_chkWed.Checked)
			{
				result = true;
			}
			else if(m_chkThu.Checked)
			{
				result = true;
			}
			else if(m_chkFri.Checked)
			{
				result = true;
			}
			else if(m_chkSat.Checked)
			{
				result = true;
			}
			else
			{
				result = false;
			}

			return result;
		}
										
		[ HandleProcessCorruptedStateExceptions ]
		protected override void Dispose([MarshalAs( UnmanagedType.U1 )] bool disposing)
		{
			if(disposing)
			{
				try
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				finally
				{
					// Make sure to call the base class' Dispose-method:
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Layout and text come from resources; both pickers share OnTimeChanged and all seven day
		/// boxes share OnCheckClicked.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager res = null;
		
			res = new ComponentResourceManager(typeof(VelverioActivityTime));
			m_grpAT = new GroupBox();
			m_lblFrom = new Label();
			m_dtcFrom = new DateTimePicker();
			m_lblTo = new Label();
			m_txtDay = new Label();
			m_dtcTo = new DateTimePicker();
			m_chkSat = new CheckBox();
			m_chkFri = new CheckBox();
			m_chkThu = new CheckBox();
			m_chkWed = new CheckBox();
			m_chkTue = new CheckBox();
			m_chkMon = new CheckBox();
			m_chkSun = new CheckBox();
			this.m_grpAT.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_grpAT
			// 
			this.m_grpAT.Controls.Add(this.m_lblFrom);
			this.m_grpAT.Controls.Add(this.m_dtcFrom);
			this.m_grpAT.Controls.Add(this.m_lblTo);
			this.m_grpAT.Controls.Add(this.m_txtDay);
			this.m_grpAT.Controls.Add(this.m_dtcTo);
			this.m_grpAT.Controls.Add(this.m_chkSat);
			this.m_grpAT.Controls.Add(this.m_chkFri);
			this.m_grpAT.Controls.Add(this.m_chkThu);
			this.m_grpAT.Controls.Add(this.m_chkWed);
			this.m_grpAT.Controls.Add(this.m_chkTue);
			this.m_grpAT.Controls.Add(this.m_chkMon);
			this.m_grpAT.Controls.Add(this.m_chkSun);
			res.ApplyResources(this.m_grpAT, "m_grpAT");
			this.m_grpAT.Name = "m_grpAT";
			this.m_grpAT.TabStop = false;
			// 
			// m_lblFrom
			// 
			res.ApplyResources(this.m_lblFrom, "m_lblFrom");
			this.m_lblFrom.Name = "m_lblFrom";
			// 
			// m_dtcFrom
			// 
			res.ApplyResources(this.m_dtcFrom, "m_dtcFrom");
			this.m_dtcFrom.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.m_dtcFrom.Name = "m_dtcFrom";
			this.m_dtcFrom.ShowUpDown = true;
			this.m_dtcFrom.ValueChanged += new System.EventHandler(this.OnTimeChanged);
			// 
			// m_lblTo
			// 
			res.ApplyResources(this.m_lblTo, "m_lblTo");
			this.m_lblTo.Name = "m_lblTo";
			// 
			// m_txtDay
			// 
			res.ApplyResources(this.m_txtDay, "m_txtDay");
			this.m_txtDay.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_txtDay.ForeColor = System.Drawing.Color.Blue;
			this.m_txtDay.Name = "m_txtDay";
			// 
			// m_dtcTo
			// 
			res.ApplyResources(this.m_dtcTo, "m_dtcTo");
			this.m_dtcTo.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.m_dtcTo.Name = "m_dtcTo";
			this.m_dtcTo.ShowUpDown = true;
			this.m_dtcTo.ValueChanged += new System.EventHandler(this.OnTimeChanged);
			// 
			// m_chkSat
			// 
			res.ApplyResources(this.m_chkSat, "m_chkSat");
			this.m_chkSat.Name = "m_chkSat";
			this.m_chkSat.UseVisualStyleBackColor = true;
			this.m_chkSat.Click += new System.EventHandler(this.OnCheckClicked);
			// 
			// m_chkFri
			// 
			res.ApplyResources(this.m_chkFri, "m_chkFri");
			this.m_chkFri.Name = "m_chkFri";
			this.m_chkFri.UseVisualStyleBackColor = true;
			this.m_chkFri.Click += new System.EventHandler(this.OnCheckClicked);
			// 
			// m_chkThu
			// 
			res.ApplyResources(this.m_chkThu, "m_chkThu");
			this.m_chkThu.Name = "m_chkThu";
			this.m_chkThu.UseVisualStyleBackColor = true;
			this.m_chkThu.Click += new System.EventHandler(this.OnCheckClicked);
			// 
			// m_chkWed
			// 
			res.ApplyResources(this.m_chkWed, "m_chkWed");
			this.m_chkWed.Name = "m_chkWed";
			this.m_chkWed.UseVisualStyleBackColor = true;
			this.m_chkWed.Click += new System.EventHandler(this.OnCheckClicked);
			// 
			// m_chkTue
			// 
			res.ApplyResources(this.m_chkTue, "m_chkTue");
			this.m_chkTue.Name = "m_chkTue";
			this.m_chkTue.UseVisualStyleBackColor = true;
			this.m_chkTue.Click += new System.EventHandler(this.OnCheckClicked);
			// 
			// m_chkMon
			// 
			res.ApplyResources(this.m_chkMon, "m_chkMon");
			this.m_chkMon.Name = "m_chkMon";
			this.m_chkMon.UseVisualStyleBackColor = true;
			this.m_chkMon.Click += new System.EventHandler(this.OnCheckClicked);
			// 
			// m_chkSun
			// 
			res.ApplyResources(this.m_chkSun, "m_chkSun");
			this.m_chkSun.Name = "m_chkSun";
			this.m_chkSun.UseVisualStyleBackColor = true;
			this.m_chkSun.Click += new System.EventHandler(this.OnCheckClicked);
			// 
			// VelverioActivityTime
			// 
			res.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_grpAT);
			this.Name = "VelverioActivityTime";
			this.Load += new System.EventHandler(this.OnControlLoad);
			this.m_grpAT.ResumeLayout(false);
			this.m_grpAT.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The base class colouring walks into the group box and can overwrite this label's
		/// ForeColor with the text colour, so blue is reapplied here.
		/// </summary>
		private void OnControlLoad(Object sender, EventArgs e)
		{
			m_txtDay.ForeColor = System.Drawing.Color.Blue;
		}

		private void OnTimeChanged(Object sender, EventArgs e)
		{

			if(true == m_dtcTo.Enabled)
			{
				DateTime time = m_dtcFrom.Value;

				if(m_dtcTo.Value <= time)
				{
					m_txtDay.Text = VelverioStringTable.LoadString("IDS_NEXT_DAY");
				}
				else
				{
					m_txtDay.Text = VelverioStringTable.LoadString("IDS_SAME_DAY");
				}
			}
			else
			{
				// While the end picker is disabled, only a change to the start picker copies its
				// value into the end picker. The change that copy raises in turn only clears the
				// label.
				if(sender == m_dtcFrom)
				{
					DateTime time = m_dtcFrom.Value;
					m_dtcTo.Value = time;
				}

				m_txtDay.Text = "";
			}

			if(null != m_pCallbackActivityTimeChanged)
			{
				m_pCallbackActivityTimeChanged(this);
			}
		}

		/// <summary>
		/// Click fires for user clicks but not for Checked assignments, so SetData and Clear do not
		/// trigger callbacks through the day boxes.
		/// </summary>
		private void OnCheckClicked(Object sender, EventArgs e)
		{
			if(null != m_pCallbackActivityTimeChanged)
			{
				m_pCallbackActivityTimeChanged(this);
			}
		}
	}
}
