/*
 * Lets the user set a date, a time and a time zone with a daylight-saving option. The result is
 * read back through GetDateTime. AddTimeZone fills the time-zone combo one entry at a time; only
 * the entry flagged as current is selected, and it also sets the daylight checkbox and stored
 * index. Two guard flags, m_bTimeChangedByUser and m_bTimeZoneChangedByUser, tell programmatic
 * changes apart from user edits, so that code-driven updates do not stop the analog clock or mark
 * the data modified. Disposal frees the components and an unmanaged block on both the dispose and
 * the finalizer paths.
 */
using System;
using System.Runtime.InteropServices;

using System.Windows.Forms;
using System.Resources;
using LorraVel;

using ApiWinFormsBase;
using LorraVel.ManagedUtil;

namespace VirtualMatrixWinFormsLibrary
{
    public partial class TimeSettings : CqwSettings
    {
        #region DMCG Constructor/Destructor

        // ----------------------------------------------------------
        private void DmcgDestructor()
        // ----------------------------------------------------------
        {
            // The explicit-dispose path reuses the finalizer cleanup, so both paths release the
            // same resources.
            DmcgFinalizer();
        } // END - private void DmcgDestructor()


        // ----------------------------------------------------------
        private unsafe void DmcgFinalizer()
        // ----------------------------------------------------------
        {
            if (components != null)
            {
                components.Dispose();
            }
            // Nulling the pointer after the free makes a second pass through this method skip the
            // free.
            if (m_pMoreInfo != null)
            {
                Module1.DmcgFree(m_pRecorder, 2130u, m_pMoreInfo);
                m_pMoreInfo = null;
            }
        } // END - private unsafe void DmcgFinalizer()


        // ----------------------------------------------------------
        protected override void Dispose(bool disposing)
        // ----------------------------------------------------------
        {
            // Both branches call base.Dispose in a finally block, so the base form is always
            // disposed even when the local cleanup throws.
            if (disposing)
            {
                try
                {
                    DmcgDestructor();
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
                    DmcgFinalizer();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        } // END - protected override void Dispose(bool disposing)
        # endregion // DMCG Constructor/Destructor

        # region public API available for user
        // -------------------------------------------------------------
        public DateTime GetDateTime()
        // -------------------------------------------------------------
        {
            // The date comes from the calendar's SelectionStart and the time from the picker.
            // Milliseconds are dropped: a picker time of 14:05:30.750 yields 14:05:30.000 on the
            // selected day.
            DateTime tmresult = new DateTime(
                            m_monthCalendar.SelectionStart.Year,
                            m_monthCalendar.SelectionStart.Month,
                            m_monthCalendar.SelectionStart.Day,
                            m_dateTimePicker.Value.Hour,
                            m_dateTimePicker.Value.Minute,
                            m_dateTimePicker.Value.Second);
               
            return tmresult;
        }

        // -------------------------------------------------------------
        private unsafe bool AddTimeZone(
                sbyte *szTimeZoneName,
                [MarshalAs(UnmanagedType.U1)] bool bDisableDaylightSavings,
                int iTimeZoneID,
                [MarshalAs(UnmanagedType.U1)] bool bCurrent,
                int bSetDaylightSavings)
         // -------------------------------------------------------------
        {
            string strTimeZoneName = null;
            TimeZone item = null;
            int nIndex;

            // Converts the native null-terminated string into a managed string for the combo
            // entry.
            strTimeZoneName = new string(szTimeZoneName);

            item = new TimeZone(
                strTimeZoneName,
                bDisableDaylightSavings,
                iTimeZoneID);

            // Add returns the position of the new entry, which is kept as the index for the
            // current zone.
            nIndex = m_cboTimeZone.Items.Add(item);

            // Only the entry flagged as current changes the selection and the daylight state;
            // other entries are just appended.
            if (bCurrent)
            {
                m_cboTimeZone.SelectedIndex = nIndex;

                // Disable/Enable daylight savings check box according to "bDisableDaylightSavings"
                if (bDisableDaylightSavings)
                    m_chkUseDayLight.Visible = false;
                else
                    m_chkUseDayLight.Visible = true;

                // Daylight savings can't be used when it is disabled for this time zone
                if (bDisableDaylightSavings)
                    bSetDaylightSavings = 0;
                // For example, with bDisableDaylightSavings true and bSetDaylightSavings 1, the
                // value has already been forced to 0 above, so m_bUseDaylightSavings becomes false
                // and the checkbox ends up hidden and unchecked.
                m_bUseDaylightSavings = (bSetDaylightSavings != 0) ? true : false;
                m_iTimeZoneIndex = nIndex;

                // Setting Checked to a new value raises CheckedChanged. OnCheckedChangeDayLight
                // then sets m_bChangedDaylightFlag, and it calls DataHasBeenModified only if
                // m_bTimeZoneChangedByUser is true.
                if (m_bUseDaylightSavings)
                    m_chkUseDayLight.Checked = true;
                else
                    m_chkUseDayLight.Checked = false;
            }

            // Every call reports success.
            return true;
        }

        # endregion

        # region methods

        // ---------------------------------------------------------
        private void AnalogClockTimeChanged(DateTime time)
        // ---------------------------------------------------------
        {
            // ValueChanged fires during this assignment. Clearing the flag first makes
            // OnDateTimePickerTimeChanged ignore the change instead of stopping the clock and
            // feeding the time back into it.
            m_bTimeChangedByUser = false;
            m_dateTimePicker.Value = time;
            m_bTimeChangedByUser = true;
        } // END - private void AnalogClockTimeChanged(DateTime time)

        # endregion

        # region event handlers
        // ---------------------------------------------------------
        private void OnDateTimePickerKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        // ---------------------------------------------------------
        {
            // KeyDown arrives before the key changes the picker, so the clock is synced to the
            // value as it stands. ValueChanged then resyncs after the edit.
            m_bChangeTime = true;
            m_analogClock.Stop();

            DateTime dtNow = m_dateTimePicker.Value;
            m_analogClock.SetTime(dtNow);
        } // END - private void OnDateTimePickerKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)


        // ---------------------------------------------------------
        private void OnDateChanged(object sender, System.Windows.Forms.DateRangeEventArgs e)
        // ---------------------------------------------------------
        {
            // A date change only records that the time must be applied; the clock keeps running.
            m_bChangeTime = true;
        } // END - private void OnDateChanged(object sender, System.Windows.Forms.DateRangeEventArgs e)


        // ---------------------------------------------------------
        private void OnDateTimePickerTimeChanged(object sender, System.EventArgs e)
        // ---------------------------------------------------------
        {
            // This branch handles only user edits. Programmatic updates from
            // AnalogClockTimeChanged arrive with the flag cleared and are ignored.
            if (m_bTimeChangedByUser == true)
            {
                m_bChangeTime = true;
                m_analogClock.Stop();

                DateTime dtNow = m_dateTimePicker.Value;
                m_analogClock.SetTime(dtNow);
            }
        } // END - private void OnDateTimePickerTimeChanged(object sender, System.EventArgs e)


        // ---------------------------------------------------------
        private void OnCheckedChangeDayLight(object sender, System.EventArgs e)
        // ---------------------------------------------------------
        {
            // The data is marked modified only for user changes, but the daylight flag and value
            // below are recorded for every change, including those made by AddTimeZone.
            if (m_bTimeZoneChangedByUser == true)
            {
                DataHasBeenModified(false);
            }
            m_bChangedDaylightFlag = true;
            m_bUseDaylightSavings = m_chkUseDayLight.Checked;

        } // END - OnCheckedChangeDayLight(object sender, System.EventArgs e)
        # endregion

    }
}
