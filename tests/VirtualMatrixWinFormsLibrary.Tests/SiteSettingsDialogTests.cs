/*
 * Opens the settings dialogs, the site group panel and the layout form on one site through their
 * private fields and protected handlers, then checks what each one shows, what it saves and which
 * input it refuses. Most tests open a dialog through Open. Open points the dialog at the site and
 * pumps the message loop until the dialog's request state reads eReady and its record lock flag is
 * set. The test then sets controls, raises Click on a button and pumps until the dialog is
 * disposed. A fresh dialog opened on the same site reads the saved values back. The logged-in
 * recorder these dialogs use is created once, on first read, and kept in a static pointer.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ApiWinFormsBase;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using WinFormEx;
using Xunit;

namespace VirtualMatrixWinFormsLibrary.Tests
{
    /// <summary>
    /// Each 024 settings dialog opened on Site North of a logged-in session of the SDK stand-in: it shows the
    /// site's record, a change saved is shown by a new dialog, and an input it checks is refused.
    /// </summary>
    public unsafe class SiteSettingsDialogTests
    {
        /// <summary>
        /// The native recorder shared by every test that reads Recorder. It stays null until the
        /// first read succeeds.
        /// </summary>
        static CqRecorder* s_pRecorder;

        /// <summary>
        /// Creates the recorder on first read and initializes it. The login as admin starts from
        /// inside the initialization callback, and done is set only by the login's callback. The
        /// pointer is stored only after that callback fires within 5 seconds. If the wait fails,
        /// the assertion throws before the store, so the field stays null and the next read starts
        /// over.
        /// </summary>
        internal static CqRecorder* Recorder
        {
            get
            {
                if (s_pRecorder == null)
                {
                    CqRecorder* p = QsApi.CqRecorder_Create();
                    var done = new ManualResetEvent(false);
                    QsApi.CqRecorder_Initialize(p, "SiteSettingsDialogTests", null, null, r => QsApi.CqLogin_Login(p, "admin", "admin", (l, info) => done.Set()));
                    Assert.True(done.WaitOne(5000));
                    s_pRecorder = p;
                }
                return s_pRecorder;
            }
        }

        /// <summary>
        /// Returns a new attributes object on each call, so a test that changes one (as the header
        /// colour test does) leaves the others untouched. Only the button font name and size are
        /// set.
        /// </summary>
        internal static VelverioAttributes Attributes()
        {
            VelverioAttributes hAttributes = new VelverioAttributes();
            hAttributes.m_pButtonProp.m_strFontName = "DejaVu Sans";
            hAttributes.m_pButtonProp.m_nFontSize = 8;
            return hAttributes;
        }

        /// <summary>
        /// Runs the message loop in 10 ms steps until condition holds, answering true, or until
        /// timeoutMs has passed, answering false. The condition is checked before each step, so one
        /// that already holds returns at once without pumping. Pump(() =&gt; false, n) works as a
        /// plain wait of n ms that keeps processing messages.
        /// </summary>
        internal static bool Pump(Func<bool> condition, int timeoutMs = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Reads an instance field by name, public or not, starting at the object's runtime type
        /// and walking up its base types. The walk is needed because GetField on a derived type
        /// does not return private fields declared in a base class, such as those of CqwSettings.
        /// The first match wins. A name found on no type throws MissingFieldException, and the cast
        /// throws if the value is not a T.
        /// </summary>
        internal static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>
        /// Compares the enum field by its name through ToString, because its value is read back as
        /// a plain object.
        /// </summary>
        internal static bool Ready(CqwSettings dialog)
        {
            return Field<object>(dialog, "m_eCurrentRequest").ToString() == "eReady";
        }

        /// <summary>Shows the dialog on Site North and waits until its list and record have come.</summary>
        internal static T Open<T>(T dialog) where T : CqwSettings
        {
            // Site North's address is an 8-byte buffer with 100 in byte 0 and 1 in byte 4. These
            // match the 100 and 1 that the network test later passes to QsSystem.FindSite for the
            // same site. The manual record test reads 200 in byte 0 for Site South.
            MQS_SiteIDBuffer id = new MQS_SiteIDBuffer();
            id.pManagedBuffer = new byte[8];
            id.pManagedBuffer[0] = 100; id.pManagedBuffer[4] = 1;
            dialog.SetSiteRegularParameters((MQS_SiteType)1014, (MQS_SiteSubType)1, id, new MQS_IpAddressBuffer(), "Site North");
            dialog.Show();
            // Both conditions must hold together within the default 5 seconds, or the test fails
            // here before any control is touched.
            Assert.True(Pump(() => Ready(dialog) && Field<bool>(dialog, "m_bRecordLocked")));
            return dialog;
        }

        /// <summary>Runs the action while closing the message boxes the dialog shows; how many there were.</summary>
        static int DismissMessageBoxes(Form parent, Action action)
        {
            int nBoxes = 0;
            // A WinForms timer ticks on this thread's message loop, so it runs while action, or
            // the pump after it, processes messages. Every 50 ms it closes and counts each visible
            // message box owned by parent.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // ToList copies the matches first, because closing a box changes OwnedForms while
                // the loop runs.
                foreach (Form f in parent.OwnedForms.Where(f => f is VelverioMsgBox && f.Visible).ToList())
                {
                    nBoxes++;
                    f.Close();
                }
            };
            timer.Start();
            action();
            // Keeps pumping for 400 ms after action returns, so a box raised after the click still
            // gets closed and counted. A box shown after the timer stops is not counted.
            Pump(() => false, 400);
            timer.Stop();
            return nBoxes;
        }

        internal static void Click(Control c)
        {
            // Raises the control's Click handlers directly through the protected Control.OnClick,
            // with no mouse input and no check of where the control sits on screen.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        [UiFact]
        public void ManualRecordListsTheSitesRefusesTheNucleusAndSavesTheChosenSite()
        {
            // The combo lists the nucleus, both sites and a PC in this order. Choosing index 0,
            // the nucleus, and pressing OK must raise exactly one message box and leave the dialog
            // open.
            ManualRecord dialog = Open(new ManualRecord(Recorder, false, Attributes(), "Manual record"));
            ComboBox sites = Field<ComboBox>(dialog, "m_comboSiteName");
            Assert.Equal(new[] { "Nucleus", "Site North", "Site South", "Control room PC-RX" }, sites.Items.Cast<object>().Select(o => o.ToString()));
            sites.SelectedIndex = 0;
            Assert.Equal(1, DismissMessageBoxes(dialog, () => Click(Field<Control>(dialog, "m_btnOK"))));
            Assert.True(dialog.Visible);
            // Index 2 is Site South. This time OK saves and the dialog disposes itself.
            sites.SelectedIndex = 2;
            Click(Field<Control>(dialog, "m_btnOK"));
            Assert.True(Pump(() => dialog.IsDisposed));
            // A new dialog reads the saved record back: Site South is selected, and the settings'
            // site id holds 200 in its first byte where Site North's holds 100.
            dialog = Open(new ManualRecord(Recorder, false, Attributes(), "Manual record"));
            Assert.Equal("Site South", Field<ComboBox>(dialog, "m_comboSiteName").SelectedItem.ToString());
            CwsRecordingSiteSettings pSettings = Field<CwsRecordingSiteSettings>(dialog, "m_pSettings");
            Assert.Equal(200, pSettings.siteId.pManagedBuffer[0]);
            Click(Field<Control>(dialog, "m_btnCancel"));
        }

        [UiFact]
        public void TextSettingsShowsTheSavedChoicesAndRefusesAZeroDuration()
        {
            TextSettings dialog = Open(new TextSettings(Recorder, false, Attributes()));
            // With the alarm display chosen and the unlimited box cleared, the picker set to
            // midnight of its own date gives a zero duration, which OK refuses with one box.
            Field<RadioButton>(dialog, "m_rbDisplayAlarm").Checked = true;
            Field<CheckBox>(dialog, "m_chkAlarmUnlimited").Checked = false;
            DateTimePicker alarm = Field<DateTimePicker>(dialog, "m_pickerAlarm");
            alarm.Value = alarm.Value.Date;
            Assert.Equal(1, DismissMessageBoxes(dialog, () => Click(Field<Control>(dialog, "m_btnOk"))));
            Assert.True(dialog.Visible);
            // 45 seconds past midnight is accepted. The reopened dialog shows the same 45 seconds
            // as the picker's time of day, with unlimited still cleared.
            alarm.Value = alarm.Value.Date.AddSeconds(45);
            Click(Field<Control>(dialog, "m_btnOk"));
            Assert.True(Pump(() => dialog.IsDisposed));
            dialog = Open(new TextSettings(Recorder, false, Attributes()));
            Assert.False(Field<CheckBox>(dialog, "m_chkAlarmUnlimited").Checked);
            Assert.Equal(45, Field<DateTimePicker>(dialog, "m_pickerAlarm").Value.TimeOfDay.TotalSeconds);
            Click(Field<Control>(dialog, "m_btnCancel"));
        }

        [UiFact]
        public void TimeSettingsShowsTheSiteTimeZonesAndSavesThePickedOne()
        {
            TimeSettings dialog = Open(new TimeSettings(Recorder, false, Attributes(), "Time"));
            ComboBox zones = Field<ComboBox>(dialog, "m_cboTimeZone");
            // Four zones are listed, and the site's current zone has Dublin in its text. Index 2
            // is then saved, and a fresh dialog shows a zone whose text contains Amsterdam.
            Assert.Equal(4, zones.Items.Count);
            Assert.Contains("Dublin", zones.Text);
            zones.SelectedIndex = 2;
            Click(Field<Control>(dialog, "m_btnOK"));
            Assert.True(Pump(() => dialog.IsDisposed));
            dialog = Open(new TimeSettings(Recorder, false, Attributes(), "Time"));
            Assert.Contains("Amsterdam", Field<ComboBox>(dialog, "m_cboTimeZone").Text);
            dialog.Close();
        }

        [UiFact]
        public void SelmeviaSettingsListsTheLanguageFilesAndSavesThePickedOne()
        {
            SelmeviaSettings dialog = Open(new SelmeviaSettings(Recorder, false, Attributes(), "Language"));
            ListView files = Field<ListView>(dialog, "m_SELMEVIAListView");
            // Three language files are listed, with English.sel current. Selecting the third item
            // and pressing OK makes Hebrew.sel current in a fresh dialog.
            Assert.Equal(3, files.Items.Count);
            Assert.Equal("English.sel", Field<Label>(dialog, "m_txtCurrentSelected").Text);
            files.Items[2].Selected = true;
            Click(Field<Control>(dialog, "m_btnOK"));
            Assert.True(Pump(() => dialog.IsDisposed));
            dialog = Open(new SelmeviaSettings(Recorder, false, Attributes(), "Language"));
            Assert.Equal("Hebrew.sel", Field<Label>(dialog, "m_txtCurrentSelected").Text);
            dialog.Close();
        }

        [UiFact]
        public void NetworkSettingsShowTheSiteAndRefuseAnEmptyDnsNameAndSiteNameIsSaved()
        {
            NetWorkSettings dialog = Open(new NetWorkSettings(Recorder, false, Attributes(), "Network"));
            Assert.Equal("127.0.0.1", Field<VelverioIpControl>(dialog, "m_IPControlNucleusIP").Text);
            Assert.Equal("Ethernet adapter 1", Field<ComboBox>(dialog, "m_CmboCurrentNetworkAdapter").Text);
            Assert.Equal("127.0.0.1", Field<VelverioIpControl>(dialog, "m_IPControlLocalIP").Text);
            RadioButton dns = Field<RadioButton>(dialog, "m_rbtnMasterNucleusDnsName");
            // PerformClick switches to the DNS-name option. With its name cleared, OK refuses with
            // one box and the dialog stays open. A non-empty name is then saved.
            dns.PerformClick();
            Field<TextBox>(dialog, "m_txtboxMasterNucleusDNSName").Text = "";
            Assert.Equal(1, DismissMessageBoxes(dialog, () => Click(Field<Control>(dialog, "m_btnOK"))));
            Assert.True(dialog.Visible);
            Field<TextBox>(dialog, "m_txtboxMasterNucleusDNSName").Text = "nucleus.example";
            Click(Field<Control>(dialog, "m_btnOK"));
            Assert.True(Pump(() => dialog.IsDisposed));

            // SiteName raises one message box even when the save succeeds, and then closes. The
            // site is found again through QsSystem.FindSite and its name is set back, because Open
            // selects the site by the name Site North.
            SiteName name = Open(new SiteName(Recorder, Attributes()));
            TextBox box = Field<TextBox>(name, "m_txtboxSiteName");
            Assert.Equal("Site North", box.Text);
            box.Text = "North yard";
            Assert.Equal(1, DismissMessageBoxes(name, () => Click(Field<Control>(name, "m_btnOK"))));
            Assert.True(Pump(() => name.IsDisposed));
            Assert.Equal("North yard", QsSystem.FindSite(1014, 100, 1).Name);
            QsSystem.FindSite(1014, 100, 1).Name = "Site North";

            // The reopened network dialog keeps the DNS-name choice and the saved name.
            dialog = Open(new NetWorkSettings(Recorder, false, Attributes(), "Network"));
            Assert.True(Field<RadioButton>(dialog, "m_rbtnMasterNucleusDnsName").Checked);
            Assert.Equal("nucleus.example", Field<TextBox>(dialog, "m_txtboxMasterNucleusDNSName").Text);
            dialog.Close();
        }

        [UiFact]
        public void ClusterSettingsListsTheSetsRenamesOneAndRefusesATakenName()
        {
            ClusterSettings dialog = Open(new ClusterSettings(Recorder, false, Attributes(), false));
            VelverioListViewEdit sets = Field<VelverioListViewEdit>(dialog, "m_ListOfSets");
            Assert.Equal(new[] { "Day shift", "Night shift" }, sets.Items.Cast<ListViewItem>().Select(i => i.Text));
            // The non-public label edit handler is invoked directly with the item index and the
            // new text. The item's text is set first, so the handler sees the label already
            // changed.
            MethodInfo edit = typeof(ClusterSettings).GetMethod("OnAfterLabelEdit", BindingFlags.Instance | BindingFlags.NonPublic);
            sets.Items[1].Text = "Day shift";
            // Renaming Night shift to Day shift, a name already taken, raises one box, and the
            // handler puts the old text back.
            Assert.Equal(1, DismissMessageBoxes(dialog, () => edit.Invoke(dialog, new object[] { sets, new LabelEditEventArgs(1, "Day shift") })));
            Assert.Equal("Night shift", sets.Items[1].Text);
            sets.Items[1].Text = "Late shift";
            edit.Invoke(dialog, new object[] { sets, new LabelEditEventArgs(1, "Late shift") });
            // The accepted rename is saved without pressing OK. The test waits until the dialog is
            // ready again and no longer reports modified data, then closes it and reads the new
            // name back.
            Assert.True(Pump(() => Ready(dialog) && !dialog.Modified()));
            dialog.Close();
            dialog = Open(new ClusterSettings(Recorder, false, Attributes(), false));
            Assert.Equal("Late shift", Field<VelverioListViewEdit>(dialog, "m_ListOfSets").Items[1].Text);
            dialog.Close();
        }

        [UiFact]
        public void AuthorizationFormShowsEachGroupsActionsAndSavesAClickedOne()
        {
            AuthorizationForm dialog = Open(new AuthorizationForm(Recorder, false, Attributes(), "Authorization"));
            // The right grid has a blank first column, then one column per group. Each sub item's
            // Tag holds a pointer to a native int, read here as 0 or 1 for that group and action.
            ActionGridCtrl groups = dialog.GetRightActionGridCtrl();
            Assert.Equal(new[] { "Log in", "Log out", "Print" }, dialog.GetLeftActionGridCtrl().Actions.Select(a => a.Text));
            Assert.Equal(new[] { "", "Administrators", "Operators" }, groups.ListCollumns.Cast<ColumnHeader>().Select(c => c.Text));
            // Actions[2] is Print and SubItems[2] is the Operators column. Its flag starts at 0,
            // and after one SubItemClicked and OK, a new dialog reads 1.
            VelverioGridItem.VelverioGridSubItem print = (VelverioGridItem.VelverioGridSubItem)groups.Actions[2].SubItems[2];
            Assert.Equal(0, *(int*)((IntPtr)print.Tag).ToPointer());
            groups.SubItemClicked(print);
            Click(Field<Control>(dialog, "m_btnOk"));
            Assert.True(Pump(() => dialog.IsDisposed));
            dialog = Open(new AuthorizationForm(Recorder, false, Attributes(), "Authorization"));
            print = (VelverioGridItem.VelverioGridSubItem)dialog.GetRightActionGridCtrl().Actions[2].SubItems[2];
            Assert.Equal(1, *(int*)((IntPtr)print.Tag).ToPointer());
            dialog.Close();
        }

        // The groups grid shows its header (the grid's list is not moved over it) with each group's name in the
        // header colour of the attributes the dialog is given.
        [UiFact]
        public void AuthorizationFormShowsTheGroupsNamesInTheGridsHeader()
        {
            VelverioAttributes hAttributes = Attributes();
            hAttributes.m_listHeaderTextColor = Color.Black;
            AuthorizationForm dialog = Open(new AuthorizationForm(Recorder, false, hAttributes, "Authorization"));
            ActionGridCtrl groups = dialog.GetRightActionGridCtrl();
            // The 300 ms pump lets the form paint before the screen is copied.
            ListView list = groups.GetListView();
            Pump(() => false, 300);
            // The header cell of the first group column, in screen coordinates: it starts after
            // column 0, is as wide as column 1, and runs from the list's top to the first item's
            // top.
            Rectangle header = list.RectangleToScreen(new Rectangle(list.Columns[0].Width, 0, list.Columns[1].Width, list.Items[0].Bounds.Top));
            // Clipping to the grid's visible client area keeps the full height only if that band
            // lies inside the grid. For example, with the first item at y 20, a header clipped to
            // 12 rows fails the height check.
            header.Intersect(groups.RectangleToScreen(groups.ClientRectangle));
            Assert.True(header.Height == list.Items[0].Bounds.Top, "the grid hides its header");
            // Counts pixels that exactly match the black header text colour set above, and takes
            // any one as drawn text. CopyFromScreen reads the real screen, so the grid has to be
            // on screen and not covered.
            int nTextPixels = 0;
            using (Bitmap shot = new Bitmap(header.Width, header.Height))
            {
                using (Graphics g = Graphics.FromImage(shot))
                    g.CopyFromScreen(header.Location, Point.Empty, header.Size);
                for (int x = 0; x < shot.Width; x++)
                    for (int y = 0; y < shot.Height; y++)
                        if (shot.GetPixel(x, y).ToArgb() == Color.Black.ToArgb())
                            nTextPixels++;
            }
            Assert.True(nTextPixels > 0, "the header of \"" + list.Columns[1].Text + "\" shows no text");
            dialog.Close();
        }

        [UiFact]
        public void VmcConfigurationShowsTheMonitorsAndSavesAMonitorsTarget()
        {
            VmcConfiguration dialog = Open(new VmcConfiguration(Recorder, false, Attributes()));
            VelverioListViewEx monitors = Field<VelverioListViewEx>(dialog, "m_MonitorsList");
            Assert.Equal(new[] { "1", "2" }, monitors.Items.Cast<ListViewItem>().Select(i => i.Text));
            // Each monitor row carries attached controls, and the first one's associated control
            // is the target combo. It starts at None, and after choosing index 1 and pressing OK,
            // a new dialog shows Maps.
            ComboBox target = (ComboBox)((ListViewItemEx)monitors.Items[1]).AttachedControls[0].AssociatedControl;
            Assert.Equal("None", target.Text);
            target.SelectedIndex = 1;
            Click(Field<Control>(dialog, "m_btnOK"));
            Assert.True(Pump(() => dialog.IsDisposed));
            dialog = Open(new VmcConfiguration(Recorder, false, Attributes()));
            monitors = Field<VelverioListViewEx>(dialog, "m_MonitorsList");
            Assert.Equal("Maps", ((ListViewItemEx)monitors.Items[1]).AttachedControls[0].AssociatedControl.Text);
            Click(Field<Control>(dialog, "m_btnCancel"));
        }

        [UiFact]
        public void ControlSettingsListsTheControlsAddsOneAndRefusesASecondKeypad()
        {
            ControlSettings dialog = Open(new ControlSettings(Recorder, false, Attributes()));
            ListView controls = Field<ListView>(dialog, "m_listControls");
            Assert.Equal("Keypad", controls.Items[0].Text);
            // Sub item 7 of the existing keypad row shows its address.
            Assert.Equal("127.0.0.1", controls.Items[0].SubItems[7].Text);
            // The add check box opens the fields for a new control. Index 0 of the controls combo
            // gives a second keypad, which Save refuses with one box, adding no row.
            Click(Field<Control>(dialog, "m_chkAddControl"));
            Field<ComboBox>(dialog, "m_comboControls").SelectedIndex = 0;
            Assert.Equal(1, DismissMessageBoxes(dialog, () => Click(Field<Control>(dialog, "m_btnSave"))));
            Assert.Single(controls.Items.Cast<ListViewItem>());
            // Index 1 with baud index 3 is saved as a row, and after reopening it is the second
            // row, reading Keytouch, 9600 and COMM1.
            Field<ComboBox>(dialog, "m_comboControls").SelectedIndex = 1;
            Field<ComboBox>(dialog, "m_comboBaudRate").SelectedIndex = 3;
            Click(Field<Control>(dialog, "m_btnSave"));
            Assert.True(Pump(() => controls.Items.Count == 2));
            Click(Field<Control>(dialog, "m_btnClose"));
            dialog = Open(new ControlSettings(Recorder, false, Attributes()));
            ListViewItem keytouch = Field<ListView>(dialog, "m_listControls").Items[1];
            Assert.Equal(new[] { "Keytouch", "9600", "COMM1" }, new[] { keytouch.Text, keytouch.SubItems[1].Text, keytouch.SubItems[2].Text });
            dialog.Close();
        }

        [UiFact]
        public void SchedulerSettingsListsTheSchedulesAddsOneAndRefusesOneWithoutDays()
        {
            SchedulerSettings dialog = Open(new SchedulerSettings(Recorder, false, Attributes()));
            ListView schedules = Field<ListView>(dialog, "m_lvSchedulers");
            Assert.Equal("Gate tour", schedules.Items[0].Text);
            Assert.Equal("Scheduler enabled", Field<Control>(dialog, "m_btnSchedulerState").Text);
            // A new schedule with a macro but no dates is refused with one box. Adding tomorrow's
            // date from the calendar lets Save add a second row, which a fresh dialog lists as
            // Parking sweep.
            Click(Field<Control>(dialog, "m_btnAddSchedule"));
            Field<ComboBox>(dialog, "m_cboMacro").SelectedIndex = 1;
            Assert.Equal(1, DismissMessageBoxes(dialog, () => Click(Field<Control>(dialog, "m_btnSave"))));
            Assert.Single(schedules.Items.Cast<ListViewItem>());
            MonthCalendar calendar = Field<MonthCalendar>(dialog, "m_Calendar");
            calendar.SetDate(DateTime.Today.AddDays(1));
            Click(Field<Control>(dialog, "m_btnAddDate"));
            Click(Field<Control>(dialog, "m_btnSave"));
            Assert.True(Pump(() => schedules.Items.Count == 2));
            dialog.Close();
            dialog = Open(new SchedulerSettings(Recorder, false, Attributes()));
            Assert.Equal("Parking sweep", Field<ListView>(dialog, "m_lvSchedulers").Items[1].Text);
            dialog.Close();
        }

        [UiFact]
        public void SiteGroupRelabelsItsDevicesInTheStylePickedOnItsPanel()
        {
            // This test uses its own CqwRecorder rather than the shared Recorder. It waits for the
            // initialized event only when Initialize answers true, and logs in on the native
            // recorder that the static GetCqRecorder returns.
            CqwRecorder recorder = new CqwRecorder();
            bool bInitialized = false;
            recorder.OnRecorderInitialized += r => bInitialized = true;
            if (recorder.Initialize("SiteGroupTest"))
                Assert.True(Pump(() => bInitialized));
            var done = new ManualResetEvent(false);
            QsApi.CqLogin_Login(CqwRecorder.GetCqRecorder(), "admin", "admin", (l, info) => done.Set());
            Assert.True(done.WaitOne(5000));
            Form form = new Form();
            SiteGroup group = new SiteGroup(CqwRecorder.GetCqRecorder(), Attributes());
            form.Controls.Add(group);
            form.Show();
            // The group is placed on a shown form before its tree is initialized, and the test
            // then waits for its m_bInitialized flag.
            Assert.True(group.InitializeGroupTree());
            Assert.True(Pump(() => Field<bool>(group, "m_bInitialized")));
            TreeView tree = Field<TreeView>(Field<CqwSiteTree>(group, "m_treeSiteGroup"), "Tree");
            // devices takes the first two nodes of the third level (roots, their children, then
            // those children's children) in tree order. It is called again after each click, so it
            // always reads the current labels.
            Func<string[]> devices = () => tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text).Take(2).ToArray();
            Assert.Equal(new[] { "North gate", "South entrance" }, devices());
            object panel = Field<object>(group, "m_pSortAndDisplayControl");
            // Each radio button of the panel relabels the devices: ID alone, name then ID, ID then
            // name, and name alone, joined by " - ". Both devices show the ID 1.1.
            Click(Field<Control>(panel, "m_RadioID"));
            Assert.Equal(new[] { "1.1", "1.1" }, devices());
            Click(Field<Control>(panel, "m_RadioNameID"));
            Assert.Equal(new[] { "North gate - 1.1", "South entrance - 1.1" }, devices());
            Click(Field<Control>(panel, "m_RadioIDName"));
            Assert.Equal(new[] { "1.1 - North gate", "1.1 - South entrance" }, devices());
            Click(Field<Control>(panel, "m_RadioName"));
            Assert.Equal(new[] { "North gate", "South entrance" }, devices());
            form.Close();
        }

        [UiFact]
        public void LayoutCancelGivesTheLayoutLockBack()
        {
            // After Cancel, the manager must grant a new update lock on the monitors settings,
            // answering MQS_OK with a key. The lock is then released, so later tests can take it.
            LayoutSettingsForm dialog = Open(new LayoutSettingsForm(Recorder, false, Attributes()));
            Click(Field<Control>(dialog, "btnCancel"));
            CwsMonitorSettings[] aSettings = null;
            int nKey = 0;
            CqsDBSettingsManager pSettings = CqsVmcManager.Instance().DBSettingsManager;
            // The request is retried while the message loop runs, until it succeeds or 5 seconds
            // pass.
            Assert.True(Pump(() => pSettings.GetMonitorsSettingsForUpdate(ref aSettings, ref nKey) == MQS_RESULT.MQS_OK));
            Assert.Equal(MQS_RESULT.MQS_OK, pSettings.CancelMonitorsSettingsUpdate(nKey));
        }

        [UiFact]
        public void LayoutRestoresASecondaryIdTooLargeToRead()
        {
            CqsDBSettingsManager pSettings = CqsVmcManager.Instance().DBSettingsManager;
            CwsMonitorSettings[] aSettings = null;
            int nKey = 0;
            // Takes the update lock and writes one monitor, Hall, with secondary id 7 at (4, 4)
            // under the lock's key, before the dialog opens and reads the settings.
            Assert.True(Pump(() => pSettings.GetMonitorsSettingsForUpdate(ref aSettings, ref nKey) == MQS_RESULT.MQS_OK));
            CwsMonitorSettings hall = new CwsMonitorSettings { monitorName = "Hall", secondaryId = 7, layoutLocation = new Point(4, 4) };
            Assert.Equal(MQS_RESULT.MQS_OK, pSettings.SetMonitorsSettings(new[] { hall }, nKey));
            LayoutSettingsForm dialog = Open(new LayoutSettingsForm(Recorder, false, Attributes()));
            // A left mouse down at (10, 10) on the settings control picks the monitor placed at
            // (4, 4), which fills the secondary id box with 7.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field<Control>(dialog, "settingsControl"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
            TextBox id = Field<TextBox>(dialog, "txtSecondaryID");
            Assert.Equal("7", id.Text);
            // 9999999999 is larger than an int can hold (2147483647). Raising OnLeave on the box
            // puts the last valid value, 7, back.
            id.Text = "9999999999";
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(id, new object[] { EventArgs.Empty });
            Assert.Equal("7", id.Text);
            Click(Field<Control>(dialog, "btnCancel"));
        }
    }

    static class SettingsExtensions
    {
        /// <summary>
        /// Calls the non-public IsDataModified of CqwSettings through reflection, so it works on
        /// any dialog derived from it.
        /// </summary>
        public static bool Modified(this CqwSettings dialog)
        {
            return (bool)typeof(CqwSettings).GetMethod("IsDataModified", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, null);
        }
    }
}
