/*
 * UI tests for the site settings dialogs, each built on a recorder created through QsApi. Some
 * tests check a dialog on its own: how it joins the date and the time, when it enables the address
 * fields, and where it places its controls. The others log in first with LoggedIn and wait until
 * the dialog has got and locked its record. They then press OK and check through the VMC's
 * settings manager that the save went through and the lock was given back. Pump and Field from
 * SiteSettingsDialogTests poll while pumping messages and read private fields.
 */
using System;
using System.Linq;
using System.Threading;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using System.Windows.Forms;
using WinFormEx;
using Xunit;

namespace VirtualMatrixWinFormsLibrary.Tests
{
    public unsafe class SettingsDialogTests
    {
        static Control Find(Control parent, string name)
        {
            // Searches all descendants; indexing [0] throws when no control has the name.
            return parent.Controls.Find(name, true)[0];
        }

        [UiFact]
        public void TimeSettingsTakesTheDateFromTheCalendarAndTheTimeFromThePicker()
        {
            using (TimeSettings dialog = new TimeSettings(QsApi.CqRecorder_Create(), false, new VelverioAttributes(), "Time"))
            {
                MonthCalendar calendar = (MonthCalendar)Find(dialog, "m_monthCalendar");
                DateTimePicker picker = (DateTimePicker)Find(dialog, "m_dateTimePicker");
                calendar.SetDate(new DateTime(2026, 3, 5));
                picker.Value = new DateTime(2020, 1, 1, 14, 7, 9, 500);
                // The date comes from the calendar, and the hour, minute and second from the
                // picker. The picker's own date and its 500 ms are not in the result.
                Assert.Equal(new DateTime(2026, 3, 5, 14, 7, 9), dialog.GetDateTime());
            }
        }

        [UiFact]
        public void NetworkSettingsOpensTheAddressFieldsOnlyForAnAddressGivenByHand()
        {
            using (NetWorkSettings dialog = new NetWorkSettings(QsApi.CqRecorder_Create(), false, new VelverioAttributes(), "Network"))
            {
                Control local = Find(dialog, "m_IPControlLocalIP"), mask = Find(dialog, "m_IPControlSubnetMask"), gateway = Find(dialog, "m_IPControlDefaultGateway");
                ((RadioButton)Find(dialog, "m_rbtnObtainIPAdressAuto")).PerformClick();
                // Choosing automatic addressing disables all three address fields, and choosing a
                // given address enables all three again.
                Assert.False(local.Enabled || mask.Enabled || gateway.Enabled);
                ((RadioButton)Find(dialog, "m_rbtnSpecifyIPAddress")).PerformClick();
                Assert.True(local.Enabled && mask.Enabled && gateway.Enabled);
            }
        }

        static CqRecorder* LoggedIn()
        {
            CqRecorder* p = QsApi.CqRecorder_Create();
            var done = new ManualResetEvent(false);
            // Initialize's callback starts the admin login, and the login callback sets the event.
            // The test fails if that hasn't happened within 5 s.
            QsApi.CqRecorder_Initialize(p, "VirtualMatrixWinFormsLibrary.Tests", null, null, r =>
                QsApi.CqLogin_Login(p, "admin", "admin", (l, info) => done.Set()));
            Assert.True(done.WaitOne(5000));
            return p;
        }

        [UiFact]
        public void TextSettingsSavesTheVmcTextSettingsUnderItsLockAndGivesTheLockBack()
        {
            using (TextSettings dialog = new TextSettings(LoggedIn(), false, new VelverioAttributes()))
            {
                MQS_SiteIDBuffer id = new MQS_SiteIDBuffer();
                id.pManagedBuffer = new byte[8];
                id.pManagedBuffer[0] = 100; id.pManagedBuffer[4] = 1;
                dialog.SetSiteRegularParameters((MQS_SiteType)1014, (MQS_SiteSubType)1, id, new MQS_IpAddressBuffer(), "Site North");
                dialog.Show();
                RadioButton playback = (RadioButton)Find(dialog, "m_rbNotDisplayPlayback");
                Button ok = (Button)Find(dialog, "m_btnOk");
                DateTime end = DateTime.Now.AddSeconds(10);
                // Until the record is got (and locked) a change is dropped and OK does nothing; then OK saves and closes.
                while (dialog.Visible && DateTime.Now < end)
                {
                    // The box is turned over on every round, so each OK has a change to save. The
                    // loop ends once the dialog hides after saving, or after 10 s.
                    playback.Checked = !playback.Checked;
                    ok.PerformClick();
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                Assert.False(dialog.Visible);
            }
            CwsTextSettings[] aSettings = null;
            int nKey = 0;
            CqsDBSettingsManager pSettings = CqsVmcManager.Instance().DBSettingsManager;
            // With the dialog closed, the test expects to get the text settings for update, which
            // shows the dialog gave its lock back. The lock is then cancelled for the other tests.
            Assert.Equal(MQS_RESULT.MQS_OK, pSettings.GetTextSettingsForUpdate(ref aSettings, ref nKey));
            Assert.Equal(MQS_RESULT.MQS_OK, pSettings.CancelTextSettingsUpdate(nKey));
        }

        [UiFact]
        public void LayoutSettingsSavesTheLayoutAndTheDisplayFlagsAndCloses()
        {
            bool bShowGrid;
            using (LayoutSettingsForm dialog = new LayoutSettingsForm(LoggedIn(), false, new VelverioAttributes()))
            {
                MQS_SiteIDBuffer id = new MQS_SiteIDBuffer();
                id.pManagedBuffer = new byte[8];
                id.pManagedBuffer[0] = 100; id.pManagedBuffer[4] = 1;
                dialog.SetSiteRegularParameters((MQS_SiteType)1014, (MQS_SiteSubType)1, id, new MQS_IpAddressBuffer(), "Site North");
                dialog.Show();
                CheckBox grid = (CheckBox)Find(dialog, "m_chkGridToggle");
                // bShowGrid is the value the click should save, the opposite of the box's first
                // state.
                bShowGrid = !grid.Checked;
                // Once the layout is got (and locked), a click turns the grid flag over (and marks the layout
                // modified), and OK saves the flags and the layout and closes.
                Assert.True(WaitLocked(dialog, 10));
                grid.Checked = !bShowGrid;
                // CheckBox has no PerformClick, so the protected OnClick is invoked by reflection
                // to raise Click as a user's click would.
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { EventArgs.Empty });
                ((Button)Find(dialog, "btnOk")).PerformClick();
                Assert.True(SiteSettingsDialogTests.Pump(() => !dialog.Visible, 10000));
            }
            // A new control starts with ShowGrid set the other way, so the assert passes only if
            // ReadDisplayFlags loads the saved flag.
            LayoutSettingsControl control = new LayoutSettingsControl();
            control.ShowGrid = !bShowGrid;
            control.ReadDisplayFlags();
            Assert.Equal(bShowGrid, control.ShowGrid);
        }

        // The dialogs' resources place every control: each visible one lies inside its form or group,
        // apart from the others there, and each button, check box and group shows its text.
        [UiFact]
        public void SettingsDialogsLayTheirControlsApartInsideTheirParentsWithTheirTexts()
        {
            CqRecorder* p = LoggedIn();
            VelverioAttributes attributes = new VelverioAttributes();
            // Nine dialogs share one logged-in recorder and one attributes object.
            Form[] dialogs = { new TimeSettings(p, false, attributes, "Time"), new NetWorkSettings(p, false, attributes, "Network"),
                new TextSettings(p, false, attributes), new Registration(p, false, attributes), new ClusterSettings(p, false, attributes, false),
                new SiteName(p, attributes), new LayoutLocalMonitors(p, false, attributes), new LayoutSettingsForm(p, false, attributes),
                new MacroEditor(p, false, attributes) };
            foreach (Form dialog in dialogs)
                using (dialog)
                {
                    // Each dialog is shown so its layout is live, checked, then closed with Cancel
                    // before the using block disposes it.
                    dialog.Show();
                    AssertLaidOut(dialog);
                    CloseWithCancel(dialog);
                }
        }

        // Closes the dialog as its user does, once the record it gets for update has come (or not within
        // 2 s), so that a lock it took (the VMC's layout or text settings) is given back for the other tests.
        static void CloseWithCancel(Form dialog)
        {
            WaitLocked(dialog, 2);
            // Dialogs name their cancel button either btnCancel or m_btnCancel. With neither, the
            // dialog is only pumped for up to 2 s.
            Control cancel = dialog.Controls.Find("btnCancel", true).Concat(dialog.Controls.Find("m_btnCancel", true)).FirstOrDefault();
            if (cancel != null)
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(cancel, new object[] { EventArgs.Empty });
            SiteSettingsDialogTests.Pump(() => !dialog.Visible, 2000);
        }

        // Waits (pumping) until the dialog has got its record locked, at most the given seconds.
        static bool WaitLocked(Form dialog, int nSeconds)
        {
            // Reads the private m_bRecordLocked flag on each pump. Returns false if the time runs
            // out first.
            return SiteSettingsDialogTests.Pump(() => SiteSettingsDialogTests.Field<bool>(dialog, "m_bRecordLocked"), nSeconds * 1000);
        }

        static void AssertLaidOut(Control parent)
        {
            Control[] controls = parent.Controls.Cast<Control>().Where(c => c.Visible).ToArray();
            foreach (Control c in controls)
            {
                // Contains requires the child to lie wholly inside the client rectangle. For
                // example, in a client area 100 wide, a control at x 10 passes only if it is at
                // most 90 wide.
                Assert.True(parent.ClientRectangle.Contains(c.Bounds), c.Name + " " + c.Bounds + " lies outside " + parent.Name);
                Assert.False((c is ButtonBase || c is GroupBox) && string.IsNullOrEmpty(c.Text), c.Name + " has no text");
                // Every pair of visible siblings is compared, each from both sides.
                Assert.DoesNotContain(controls, other => other != c && other.Bounds.IntersectsWith(c.Bounds));
                // Groups and panels are entered so that their own children are checked against
                // them.
                if (c is GroupBox || c is Panel)
                    AssertLaidOut(c);
            }
        }
    }
}
