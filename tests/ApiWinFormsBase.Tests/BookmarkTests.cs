using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ApiWinFormsBase;
using Xunit;

namespace ApiWinFormsBase.Tests
{
    /// <summary>The bookmark ("events") jobs of 001, run against the SDK stand-in's bookmark database.</summary>
    public unsafe partial class BookmarkTests
    {
        static s_QS_SiteID Site(int part1)
        {
            s_QS_SiteID id = new s_QS_SiteID();
            id.part1 = part1;
            id.part2 = 1;
            return id;
        }

        /// <summary>Runs a query on Site North's bookmark database as the search does, and returns the bookmarks' texts.</summary>
        static string[] Search(string sXPathQuery, out e_CQ_RESULT eReply)
        {
            // The listener collects the replies; Activate is followed by a pump until its reply
            // arrives, because GetBookmarks is only sent after activation. GetBookmarks itself
            // must return eCQ_SUCCEED even for a bad query, since the query's own result comes
            // later in the reply and is handed back through eReply.
            var listener = new ListListener();
            CqxBookmarkDatabase* p = Module1.CqxBookmarkDatabase_Create(Host.Recorder, listener);
            Module1.CqxBookmarkDatabase_Activate(p, (e_QS_SiteType)1014, 100, 1);
            Assert.True(Host.Pump(() => listener.Activated));
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, Module1.CqxBookmarkDatabase_GetBookmarks(p, sXPathQuery));
            Assert.True(Host.Pump(() => listener.Replied));
            Module1.lrl(p);
            eReply = listener.Result;
            return listener.Texts;
        }

        /// <summary>
        /// Passes null as the recorder to its base and overrides only the two replies that Search
        /// waits for.
        /// </summary>
        class ListListener : CqwBookmarkDatabaseChecked
        {
            public bool Activated, Replied;
            public e_CQ_RESULT Result;
            public string[] Texts = new string[0];
            public ListListener() : base(null) { }
            public override void OnReplyActivateBookmarkDatabase(e_CQ_RESULT eResult) { Activated = true; }
            public override void OnReplyGetBookmarkList(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfBookmarks* pMoreInfo)
            {
                Result = eResult;
                // Texts keeps its empty array when no more-info block comes, so a reply without
                // bookmarks gives an empty result instead of null.
                if (pMoreInfo != null)
                {
                    XmlDocument x = new XmlDocument();
                    x.LoadXml(new string(pMoreInfo->pszXml));
                    Texts = x.DocumentElement.SelectNodes("Bookmark/Text").Cast<XmlNode>().Select(n => n.InnerText).ToArray();
                }
                // Set last, after Result and Texts, so a pump on Replied only ends once both are
                // filled in.
                Replied = true;
            }
        }

        [Fact]
        public void Database_reachability_check_reports_reachable_and_unknown_sites()
        {
            // The check call is accepted for both sites; only the reply tells them apart, with
            // eCQ_SUCCEED for site 100 and eCQ_NOT_FOUND for site 999.
            var check = new CqwBookmarkDatabaseChecked(Host.Recorder);
            e_CQ_RESULT? eReply = null;
            check.OnReplyCheckBookmarkDatabase += r => eReply = r;
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, check.CheckBookmarkDatabase((e_QS_SiteType)1014, Site(100)));
            Assert.True(Host.Pump(() => eReply != null));
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, eReply);

            // Reset so that the pump waits for the second reply and is not ended at once by the
            // first one's value.
            eReply = null;
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, check.CheckBookmarkDatabase((e_QS_SiteType)1014, Site(999)));
            Assert.True(Host.Pump(() => eReply != null));
            Assert.Equal(e_CQ_RESULT.eCQ_NOT_FOUND, eReply);
        }

        [Fact]
        public void Search_by_time_and_device_query_finds_the_bookmarks_in_range()
        {
            s_QS_Time from, to;
            // PutTime fills the structs from a DateTime; the one-hour range from 08:00 to 09:00 on
            // the gate camera holds only the van bookmark, at 08:15.
            Host.PutTime(&from, new DateTime(2026, 1, 10, 8, 0, 0));
            Host.PutTime(&to, new DateTime(2026, 1, 10, 9, 0, 0));
            s_QS_DeviceAddress gate = Host.Camera(100, 1);
            string sQuery = CqwBookmarkUtil.GenerateXPathQuery(&from, &to, &gate);
            e_CQ_RESULT eReply;
            Assert.Equal(new[] { "Van at the gate" }, Search(sQuery, out eReply));
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, eReply);

            // A malformed XPath is still accepted by GetBookmarks, which Search asserts, and is
            // refused only in the reply with eCQ_PARAMERROR.
            Search("Bookmark[", out eReply);
            Assert.Equal(e_CQ_RESULT.eCQ_PARAMERROR, eReply);
        }

        [Fact]
        public void Trigger_condition_query_selects_by_field_values()
        {
            // The condition goes through ToXml and FromXml before ToXPathQuery, so the query also
            // tests that the operator and value survive the XML form; "contains Deliv" matches
            // only the Delivery bookmark.
            var condition = new BookmarkLogicCondition();
            var text = new BookmarkCondition { sFieldName = "Text", eOperator = e_BookmarkOperator.contains, sValue = "Deliv" };
            condition.aLogicOrConditions = new[] { text };
            var copy = new BookmarkLogicCondition();
            copy.FromXml(condition.ToXml());
            e_CQ_RESULT eReply;
            Assert.Equal(new[] { "Delivery" }, Search(copy.ToXPathQuery(), out eReply));
        }

        [Fact]
        public void Condition_shown_in_an_input_control_keeps_its_comparison_and_range()
        {
            // 09:00 lies between the van (08:15) and the delivery (11:02).
            string sNine = ((long)(new DateTime(2026, 1, 10, 9, 0, 0) - new DateTime(1970, 1, 1)).TotalSeconds).ToString();
            // ShortLocalTime holds seconds since 1970, as sNine does; higherThan must show as
            // eBiggerThan in the input control, and the control is set to numeric input before it
            // is turned back into a condition string.
            var later = new BookmarkCondition { sFieldName = "ShortLocalTime", eOperator = e_BookmarkOperator.higherThan, sValue = sNine };
            var input = CqwBookmarkUtil.BookmarkConditionToInputControl(Attributes(), later);
            input.AllowedInput = WinFormEx.VelverioInputControl.InputType.eNumeric;
            Assert.Equal(WinFormEx.VelverioInputControl.OperatorType.eBiggerThan, input.Operator);
            e_CQ_RESULT eReply;
            // The control gives only the predicate, so it is wrapped in "Bookmark[...]" to make a
            // whole query; times after 09:00 match the delivery and not the van.
            string[] aFound = Search("Bookmark[" + CqwBookmarkUtil.InputControlToBookmarkCondition(input) + "]", out eReply);
            Assert.Contains("Delivery", aFound);
            Assert.DoesNotContain("Van at the gate", aFound);

            // A between condition reads as first value < display name < second value, with the
            // field's display name "Short Local Time"; the range 0 to 09:00 keeps the van and
            // drops the delivery.
            var range = new BookmarkCondition { sFieldName = "ShortLocalTime", eOperator = e_BookmarkOperator.between, sValue = "0", sSecondValue = sNine };
            Assert.Equal("0 < 'Short Local Time' < " + sNine, CqwBookmarkUtil.ConditionToString(range));
            input = CqwBookmarkUtil.BookmarkConditionToInputControl(Attributes(), range);
            input.AllowedInput = WinFormEx.VelverioInputControl.InputType.eNumeric;
            aFound = Search("Bookmark[" + CqwBookmarkUtil.InputControlToBookmarkCondition(input) + "]", out eReply);
            Assert.Contains("Van at the gate", aFound);
            Assert.DoesNotContain("Delivery", aFound);
        }

        [Fact]
        public void Parsing_an_item_without_a_bookmark_gives_no_bookmark()
        {
            XmlDocument xItem = new XmlDocument();
            // An item element with no Bookmark child must parse to null rather than to an empty
            // bookmark.
            xItem.LoadXml("<Item ID=\"3\" />");
            Assert.Null(CqwBookmarkUtil.ParseBookmark(xItem.DocumentElement));
        }

        [Fact]
        public void Quick_playback_menu_raises_the_chosen_item_and_needs_device_and_time()
        {
            // The bookmark carries both a device address and a time, so live view and the
            // quick-playback submenu are enabled; items are found by their Tag, and the submenu is
            // the item that has drop-down items.
            string sBookmark = "<Bookmark><QS_DeviceAddress>1014.100.1.1.1</QS_DeviceAddress><ShortLocalTime>1768032905</ShortLocalTime></Bookmark>";
            var menu = new BookmarkMenuStrip(sBookmark, true, true);
            BookmarkMenuStrip.MenuItemType? eClicked = null;
            menu.OnBookmarkMenuItemClicked += (m, t) => eClicked = t;
            ToolStripMenuItem live = menu.Items.OfType<ToolStripMenuItem>().First(i => (string)i.Tag == "START_LIVE_TAG");
            ToolStripMenuItem quick = menu.Items.OfType<ToolStripMenuItem>().First(i => i.DropDownItems.Count > 0);
            Assert.True(live.Enabled);
            Assert.True(quick.Enabled);
            quick.DropDownItems.OfType<ToolStripMenuItem>().First(i => (string)i.Tag == "PLAYBACK_10_SECS").PerformClick();
            Assert.Equal(BookmarkMenuStrip.MenuItemType.eStartQuickPlayback_10_Seconds, eClicked);

            // Without a QS_DeviceAddress element the live item is disabled.
            var noDevice = new BookmarkMenuStrip("<Bookmark><ShortLocalTime>1768032905</ShortLocalTime></Bookmark>", false, false);
            Assert.False(noDevice.Items.OfType<ToolStripMenuItem>().First(i => (string)i.Tag == "START_LIVE_TAG").Enabled);
        }

        /// <summary>The skin that the host hands to its dialogs: the buttons' font.</summary>
        static WinFormEx.VelverioAttributes Attributes()
        {
            // Builds a new skin on each call, so no dialog shares one with another.
            var hAttributes = new WinFormEx.VelverioAttributes();
            hAttributes.m_pButtonProp.m_strFontName = "DejaVu Sans";
            hAttributes.m_pButtonProp.m_nFontSize = 8;
            return hAttributes;
        }

        /// <summary>
        /// Walks from the runtime type up through each base type, since GetField on a derived type
        /// does not return the private fields of its bases; a name found nowhere throws
        /// MissingFieldException, so a renamed field fails the test instead of returning null.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>Opens a bookmark settings dialog on Site North as its host does and waits until it is active.</summary>
        static void Open(CqwSettings dialog)
        {
            // Bytes 0 and 4 of the 8-byte buffer carry 100 and 1, the same values that Site(100)
            // puts into part1 and part2.
            var id = new LorraVel.ManagedUtil.MQS_SiteIDBuffer();
            id.pManagedBuffer = new byte[8];
            id.pManagedBuffer[0] = 100; id.pManagedBuffer[4] = 1;
            dialog.SetSiteRegularParameters((LorraVel.ManagedUtil.MQS_SiteType)1014, (LorraVel.ManagedUtil.MQS_SiteSubType)1, id, new LorraVel.ManagedUtil.MQS_IpAddressBuffer(), "Site North");
            dialog.Show();
            // The status is compared by its ToString name, and the pump ends once the dialog has
            // become active on the site.
            Assert.True(Host.Pump(() => Field<object>(dialog, "m_eStatus").ToString() == "eActivated"));
        }

        [Fact]
        public void Database_maintenance_clears_backs_up_and_restores()
        {
            // A "N" Guid is 32 hex digits with no hyphens, so each run gets a folder of its own.
            string sFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "p006-bookmarks-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(sFolder);
            var dialog = new CqwBookmarksDbMaintenance(Host.Recorder, Attributes());
            Open(dialog);
            e_CQ_RESULT eReply;
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, dialog.BackupDatabase(sFolder));
            // The backup is written later, so the pump waits for Bookmarks.xml before the database
            // is cleared.
            Assert.True(Host.Pump(() => System.IO.File.Exists(System.IO.Path.Combine(sFolder, "Bookmarks.xml"))));
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, dialog.ClearDatabase());
            // Search runs again on each pump pass, so the condition follows the database until the
            // clear, then the restore, has taken effect; the restore brings back both bookmarks
            // that the other tests search for.
            Assert.True(Host.Pump(() => Search("Bookmark", out eReply).Length == 0));
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, dialog.RestoreDatabase(sFolder));
            Assert.True(Host.Pump(() => Search("Bookmark", out eReply).Length == 2));
            Host.Click(Field<Control>(dialog, "m_btnClose"));
            Assert.True(Host.Pump(() => dialog.IsDisposed));
            // Reached only when every assert above passed; on a failure the temporary folder
            // stays.
            System.IO.Directory.Delete(sFolder, true);
        }

        [Fact]
        public void Snapshot_settings_are_saved_into_the_bookmark_settings_on_ok()
        {
            var dialog = new CqwBookmarksSnapshots(Host.Recorder, Attributes());
            Open(dialog);
            Field<CheckBox>(dialog, "m_chkAddSnapshot").Checked = true;
            // Only the time part counts: 0:02:10 is 2 × 60 + 10 = 130 seconds, the value expected
            // in PlaybackSnapshotTime.
            Field<DateTimePicker>(dialog, "m_pickerTimeBefore").Value = new DateTime(2000, 1, 1, 0, 2, 10);
            Host.Click(Field<Control>(dialog, "m_btnOk"));
            Assert.True(Host.Pump(() => dialog.IsDisposed));
            XmlDocument x = new XmlDocument();
            x.LoadXml(QsSystem.BookmarkSettingsXml);
            Assert.Equal("True", x.DocumentElement.SelectSingleNode("Snapshots/AddSnapshotToBookmark").InnerText);
            Assert.Equal("130", x.DocumentElement.SelectSingleNode("Snapshots/PlaybackSnapshotTime").InnerText);
        }

        /// <summary>Closes the message boxes that the dialog shows while the action runs, and returns how many there were.</summary>
        static int DismissMessageBoxes(Form parent, Action action)
        {
            // The WinForms timer ticks on the UI thread while the action and the pump run, so it
            // can close boxes that a modal call is waiting on; ToList copies the owned forms first
            // because closing one changes OwnedForms.
            int nBoxes = 0;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in parent.OwnedForms.Where(f => f is WinFormEx.VelverioMsgBox && f.Visible).ToList())
                {
                    nBoxes++;
                    f.Close();
                }
            };
            timer.Start();
            action();
            // A condition that is never true makes the pump run for its whole limit of 300, so
            // late boxes are counted too.
            Host.Pump(() => false, 300);
            timer.Stop();
            return nBoxes;
        }

        static void AddQuery(CqwBookmarkQueriesSetup dialog, string sName)
        {
            // Clicking m_chkAdd starts a new query; the name and one input control, the Text field
            // with the value "gate", make up its content.
            Host.Click(Field<Control>(dialog, "m_chkAdd"));
            Field<TextBox>(dialog, "m_txtQueryName").Text = sName;
            var input = new WinFormEx.VelverioInputControl(Attributes());
            input.FieldName = "Text";
            input.FieldValue = "gate";
            Field<CqwBookmarkDialogDesigner>(dialog, "m_DialogDesigner").AddInputControl(input);
        }

        [Fact]
        public void Saved_query_is_added_and_a_duplicate_name_is_refused()
        {
            var dialog = new CqwBookmarkQueriesSetup(Host.Recorder, Attributes());
            Open(dialog);
            AddQuery(dialog, "Gate events");
            // A new name saves with no message box; the saved settings then hold the query name as
            // an attribute, and the dialog closes itself.
            Assert.Equal(0, DismissMessageBoxes(dialog, () => Host.Click(Field<Control>(dialog, "m_btnSave"))));
            Assert.True(Host.Pump(() => QsSystem.BookmarkSettingsXml.Contains("QueryDialogName=\"Gate events\"")));
            Assert.True(Host.Pump(() => dialog.IsDisposed));

            dialog = new CqwBookmarkQueriesSetup(Host.Recorder, Attributes());
            Open(dialog);
            // The reopened dialog loads the saved query; saving another one with the same name
            // shows one box and leaves the list at one item, and the dialog stays open, so it is
            // closed by force.
            Assert.Single(Field<ListView>(dialog, "m_QueriesList").Items.Cast<ListViewItem>());
            AddQuery(dialog, "Gate events");
            Assert.Equal(1, DismissMessageBoxes(dialog, () => Host.Click(Field<Control>(dialog, "m_btnSave"))));
            Assert.Single(Field<ListView>(dialog, "m_QueriesList").Items.Cast<ListViewItem>());
            dialog.ForceCloseDialog();
        }

        [Fact]
        public void New_database_field_is_kept_and_an_empty_name_is_refused()
        {
            // The fields already in the database are passed in, with Text among them.
            var existing = new System.Collections.Generic.List<BookmarkDbField> { new BookmarkDbField { sFieldName = "Text" } };
            var dialog = new CqwNewBookmarkFieldInput(Host.Recorder, Attributes(), existing, null);
            dialog.Show();
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, dialog.Activate((e_QS_SiteType)1014, Site(100)));
            // Waits until the current fields document is loaded; the second pump has a limit of
            // 2000 and its result is not asserted, so the name list may still be empty when it is
            // checked for "id".
            Assert.True(Host.Pump(() => Field<XmlDocument>(dialog, "m_xCurrentFieldsDocument") != null));
            ComboBox name = Field<ComboBox>(dialog, "m_comboFieldName");
            Host.Pump(() => name.Items.Count > 0, 2000);
            Assert.DoesNotContain("id", name.Items.Cast<object>().Select(o => o.ToString()));
            // An empty name shows one box, keeps the dialog open and leaves DbField null.
            name.Text = "";
            Assert.Equal(1, DismissMessageBoxes(dialog, () => Host.Click(Field<Control>(dialog, "m_btnOk"))));
            Assert.False(dialog.IsDisposed);
            Assert.Null(dialog.DbField);

            // The space is taken out of the entered name, giving "CameraAngle", and the numeric
            // radio button gives the Numeric field type.
            name.Text = "Camera Angle";
            Field<RadioButton>(dialog, "m_radioNumeric").Checked = true;
            Assert.Equal(0, DismissMessageBoxes(dialog, () => Host.Click(Field<Control>(dialog, "m_btnOk"))));
            Assert.True(Host.Pump(() => dialog.IsDisposed));
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal("CameraAngle", dialog.DbField.sFieldName);
            Assert.Equal(BookmarkDbFieldType.Numeric, dialog.DbField.eFieldType);
        }

        [Fact]
        public void Events_report_is_mailed_through_the_alarm_distribution_mail_server_and_saved_to_a_file()
        {
            // Binding to port 0 lets the system choose a free port; the listener is stopped right
            // after so that the mail server can bind to that port.
            var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int nPort = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string sOutDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "p006-mail-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(sOutDir);
            // The server script sits beside the test assembly; /usr/bin/python3 is used when it
            // exists, and otherwise python3 is looked up on the path.
            string sScript = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(typeof(BookmarkTests).Assembly.CodeBase).LocalPath), "smtp_server.py");
            var server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(System.IO.File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3",
                string.Format("\"{0}\" --port {1} --outdir \"{2}\"", sScript, nPort, sOutDir)) { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                // The server writes "ready" as its first line once it listens; NATIVESDK_SMTP_PORT
                // then sends the dialog's mail to it.
                Assert.Equal("ready", server.StandardOutput.ReadLine());
                Environment.SetEnvironmentVariable("NATIVESDK_SMTP_PORT", nPort.ToString());
                string sBookmarks = "<Bookmarks><Bookmark><DeviceName>North gate</DeviceName><SiteName>Site North</SiteName><Text>Van at the gate</Text></Bookmark></Bookmarks>";
                var report = new CqwSaveEventsReport(Host.Recorder, Attributes(), sBookmarks, new System.Collections.Generic.List<BookmarkDbField>());
                var id = new LorraVel.ManagedUtil.MQS_SiteIDBuffer();
                id.pManagedBuffer = new byte[8];
                id.pManagedBuffer[0] = 100; id.pManagedBuffer[4] = 1;
                report.SetSiteRegularParameters((LorraVel.ManagedUtil.MQS_SiteType)1014, (LorraVel.ManagedUtil.MQS_SiteSubType)1, id, new LorraVel.ManagedUtil.MQS_IpAddressBuffer(), "Site North");
                report.Show();
                // Reflection returns a pointer field boxed as System.Reflection.Pointer, so Unbox
                // gives the raw pointer, which is non-null once the alarm distribution settings
                // have arrived.
                Assert.True(Host.Pump(() => System.Reflection.Pointer.Unbox(Field<object>(report, "m_pMoreInfoGetAlarmDistribution")) != null));
                Field<WinFormEx.VelverioTextEditor>(report, "m_TextEditor").AddText("Van at the gate, North gate");
                Field<TextBox>(report, "m_txtTo").Text = "guard@site.example";
                Field<TextBox>(report, "m_txtSubject").Text = "Events";
                // The send runs inside DismissMessageBoxes, so any box shown while mailing is
                // closed; the server writes each mail as a numbered .eml file, and the first is
                // 1.eml.
                DismissMessageBoxes(report, () =>
                {
                    Host.Click(Field<Control>(report, "m_btnSendMail"));
                    Assert.True(Host.Pump(() => System.IO.File.Exists(System.IO.Path.Combine(sOutDir, "1.eml")), 10000));
                });
                string sMail = System.IO.File.ReadAllText(System.IO.Path.Combine(sOutDir, "1.eml"));
                Assert.StartsWith("guard@site.example", sMail);
                Assert.Contains("Subject: Events", sMail);
                Assert.Contains("Van at the gate, North gate", sMail);

                // Save the report to a file through its editor's Save As.
                string sFile = System.IO.Path.Combine(sOutDir, "report.rtf");
                // Opens the editor's Save As dialog found by its title; the combo box without a
                // "*." pattern in its text is filled with the file name before Save is clicked.
                WithModal<Form>(f =>
                {
                    f.Controls.OfType<ComboBox>().First(c => !c.Text.Contains("*.")).Text = sFile;
                    f.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                }, () => Field<WinFormEx.VelverioShadeButton>(Field<WinFormEx.VelverioTextEditor>(report, "m_TextEditor"), "m_btnSave").PerformClick(), f => f.Text == "Save As");
                Assert.Contains("Van at the gate, North gate", System.IO.File.ReadAllText(sFile));
                report.ForceCloseDialog();
            }
            finally
            {
                // Runs whether or not an assert failed: clears the port variable for later tests,
                // stops the server if still running and removes its folder.
                Environment.SetEnvironmentVariable("NATIVESDK_SMTP_PORT", null);
                if (!server.HasExited) server.Kill();
                server.Dispose();
                System.IO.Directory.Delete(sOutDir, true);
            }
        }

        [Fact]
        public void Edited_bookmark_field_is_written_back_to_the_database()
        {
            // Wraps the bookmark into an item with ID "1", the van bookmark in the database.
            string sItem = CqwBookmarkUtil.CreateBookmarkItem("1", "<Bookmark><id>1</id><DeviceName>North gate</DeviceName><Text>Van at the gate</Text></Bookmark>");
            var dialog = new CqwEditBookmark(Host.Recorder, Attributes(), sItem);
            dialog.Show();
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, dialog.Activate((e_QS_SiteType)1014, Site(100)));
            WinFormEx.VelverioUserControl panel = Field<WinFormEx.VelverioUserControl>(dialog, "m_ControlsPanel");
            Assert.True(Host.Pump(() => panel.Controls.OfType<WinFormEx.VelverioInputControl>().Any()));
            // The new Operator value is written back only after OK, so the search runs inside the
            // pump until exactly the van bookmark carries it.
            panel.Controls.OfType<WinFormEx.VelverioInputControl>().First(c => c.FieldName == "Operator").FieldValue = "Ann";
            DismissMessageBoxes(dialog, () =>
            {
                Host.Click(Field<Control>(dialog, "m_btnOk"));
                e_CQ_RESULT eReply;
                Assert.True(Host.Pump(() => Search("Bookmark[Operator='Ann']", out eReply).SequenceEqual(new[] { "Van at the gate" })));
            });
        }

        [Fact]
        public void Edited_bookmark_field_keeps_an_ampersand_as_text()
        {
            // The Reason value contains "&", which must be stored as text, so that a query with
            // the same literal string finds the Delivery bookmark.
            string sItem = CqwBookmarkUtil.CreateBookmarkItem("2", "<Bookmark><id>2</id><Text>Delivery</Text><Reason>Parcel</Reason></Bookmark>");
            var dialog = new CqwEditBookmark(Host.Recorder, Attributes(), sItem);
            dialog.Show();
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, dialog.Activate((e_QS_SiteType)1014, Site(100)));
            WinFormEx.VelverioUserControl panel = Field<WinFormEx.VelverioUserControl>(dialog, "m_ControlsPanel");
            Assert.True(Host.Pump(() => panel.Controls.OfType<WinFormEx.VelverioInputControl>().Any()));
            panel.Controls.OfType<WinFormEx.VelverioInputControl>().First(c => c.FieldName == "Reason").FieldValue = "Parcel & mail";
            DismissMessageBoxes(dialog, () => Host.Click(Field<Control>(dialog, "m_btnOk")));
            e_CQ_RESULT eReply;
            Assert.True(Host.Pump(() => Search("Bookmark[Reason='Parcel & mail']", out eReply).SequenceEqual(new[] { "Delivery" })));
        }

        [Fact]
        public void Search_control_turns_the_time_range_into_a_query_that_finds_the_bookmarks()
        {
            // The search control is hosted on a new form; Activate returns at once and the
            // Activated event brings the result later.
            Form form = Host.NewForm();
            var search = new CqwSearchBookmark(Host.Recorder, Attributes());
            form.Controls.Add(search);
            e_CQ_RESULT? eActivated = null;
            search.Activated += (r, p) => eActivated = r;
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, search.Activate((e_QS_SiteType)1014, Site(100)));
            Assert.True(Host.Pump(() => eActivated != null));
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, eActivated);
            // Each radio button enables its bound; date and time come from separate pickers, and
            // 08:00 to 09:00 holds only the van bookmark.
            Field<RadioButton>(search, "m_RadioStartTime").Checked = true;
            Field<DateTimePicker>(search, "m_PickerStartDate").Value = new DateTime(2026, 1, 10);
            Field<DateTimePicker>(search, "m_PickerStartTime").Value = new DateTime(2026, 1, 10, 8, 0, 0);
            Field<RadioButton>(search, "m_RadioEndTime").Checked = true;
            Field<DateTimePicker>(search, "m_PickerEndDate").Value = new DateTime(2026, 1, 10);
            Field<DateTimePicker>(search, "m_PickerEndTime").Value = new DateTime(2026, 1, 10, 9, 0, 0);
            bool bNewQuery = false;
            search.OnNewQuery += (o, p) => bNewQuery = true;
            Host.Click(Field<Control>(search, "m_btnSearch"));
            // OnNewQuery is raised within the click itself, so no pump is needed before the check.
            Assert.True(bNewQuery);
            e_CQ_RESULT eReply;
            Assert.Equal(new[] { "Van at the gate" }, Search(search.Query, out eReply));

            // Deactivation is awaited before the form is disposed.
            e_CQ_RESULT? eDeactivated = null;
            search.Deactivated += (r, p) => eDeactivated = r;
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, search.Deactivate());
            Assert.True(Host.Pump(() => eDeactivated != null));
            form.Dispose();
        }

        [Fact]
        public void Report_generator_builds_the_report_query_from_its_time_range()
        {
            // With only a start time of 10:00 set, the report query matches the delivery at 11:02
            // and not the van at 08:15.
            Form form = Host.NewForm();
            var report = new CqwBookmarkReportGenerator(Host.Recorder, Attributes());
            form.Controls.Add(report);
            e_CQ_RESULT? eActivated = null;
            report.OnActivate += (r, p) => eActivated = r;
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, report.Activate((e_QS_SiteType)1014, Site(100)));
            Assert.True(Host.Pump(() => eActivated != null));
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, eActivated);
            Field<RadioButton>(report, "m_RadioStartTime").Checked = true;
            Field<DateTimePicker>(report, "m_PickerStartDate").Value = new DateTime(2026, 1, 10);
            Field<DateTimePicker>(report, "m_PickerStartTime").Value = new DateTime(2026, 1, 10, 10, 0, 0);
            bool bNewQuery = false;
            report.OnNewQuery += (o, p) => bNewQuery = true;
            Host.Click(Field<Control>(report, "m_btnGenerate"));
            Assert.True(bNewQuery);
            e_CQ_RESULT eReply;
            Assert.Equal(new[] { "Delivery" }, Search(report.Query, out eReply));
            form.Dispose();
        }

        [Fact]
        public void Tooltip_shows_the_snapshots_of_the_queried_bookmarks_and_closes_when_there_are_none()
        {
            var bmp = new System.Drawing.Bitmap(32, 24);
            var stream = new System.IO.MemoryStream();
            bmp.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            QsBookmarkDatabase.Of(QsSystem.FindSite(1014, 100, 1)).Modify("2",
                "<Bookmark><BookmarkSnapshot><Image>" + Convert.ToBase64String(stream.ToArray()) + "</Image></BookmarkSnapshot></Bookmark>");

            // A query matching the delivery shows one snapshot control; a query matching nothing
            // makes the tooltip dispose of itself.
            var tooltip = new CqwBookmarkToolTipGenerator(Host.Recorder, Attributes(), (e_QS_SiteType)1014, Site(100), "Bookmark[Text='Delivery']");
            tooltip.Show();
            Panel snapshots = Field<Panel>(tooltip, "m_pSnapshotsPanel");
            Assert.True(Host.Pump(() => snapshots.Controls.Count == 1));
            tooltip.Close();

            var empty = new CqwBookmarkToolTipGenerator(Host.Recorder, Attributes(), (e_QS_SiteType)1014, Site(100), "Bookmark[Text='nothing']");
            empty.Show();
            Assert.True(Host.Pump(() => empty.IsDisposed));
        }

        [Fact]
        public void Events_popup_shows_a_bookmark_takes_the_entered_field_and_keeps_its_place()
        {
            // Both fields are shown in the popup; Operator is entered by hand, so it gets the
            // popup's only TextBox.
            var fields = new System.Collections.Generic.List<BookmarkDbField>
            {
                new BookmarkDbField { sFieldName = "Text", bShowInPopup = true },
                new BookmarkDbField { sFieldName = "Operator", bShowInPopup = true, bManuallyEntered = true },
            };
            var popup = new CqwEventsPopupDialog(Host.Recorder, Attributes(), "<BookmarkSettings/>", fields, true);
            string sModifiedId = null, sModifiedXml = null, sShownText = null;
            popup.OnBookmarkModified += (id, xml) => { sModifiedId = id; sModifiedXml = xml; };
            // EditBookmark does not return until the popup closes, so the timer, started before
            // it, reads the shown label, enters the operator value and clicks OK; it stops itself
            // first so it runs only once.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (o, e) =>
            {
                timer.Stop();
                var popupControl = Field<Control>(popup, "m_PopupControl");
                sShownText = popupControl.Controls.OfType<Label>().Select(l => l.Text).FirstOrDefault(t => t == "Van at the gate");
                popupControl.Controls.OfType<TextBox>().Single().Text = "Ann";
                Host.Click(Field<Control>(popup, "m_btnOK"));
            };
            timer.Start();
            popup.EditBookmark("1", "<Bookmark><Text>Van at the gate</Text></Bookmark>", null);
            Assert.Equal("Van at the gate", sShownText);
            Assert.Equal("1", sModifiedId);
            Assert.Contains("<Operator>Ann</Operator>", sModifiedXml);
            // The popup keeps its size under the current user's registry key, and the stored Width
            // must equal the popup's width.
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\ApiWinFormsBase\EventsPopupDialog"))
                Assert.Equal(popup.Size.Width, (int)key.GetValue("Width"));
        }

        [Fact]
        public void Reaction_setup_saves_the_popup_notification_that_the_client_reads_back()
        {
            var dialog = new CqwBookmarkReactionSetup(Host.Recorder, Attributes());
            Open(dialog);
            // Choosing the popup reaction and the second display time, then OK, writes them into
            // BookmarkSettingsXml, which ReadNotificationTypeFromSettings reads back through the
            // two pointers as eDisplayFadingDialog and 10000.
            Host.Click(Field<RadioButton>(dialog, "m_radioDisplayPopup"));
            Field<ComboBox>(dialog, "m_comboDisplayTime").SelectedIndex = 1;
            Host.Click(Field<Control>(dialog, "m_btnOk"));
            Assert.True(Host.Pump(() => dialog.IsDisposed));
            BookmarkReaction eReaction;
            uint nTime;
            CqwBookmarkUtil.ReadNotificationTypeFromSettings(QsSystem.BookmarkSettingsXml, &eReaction, &nTime);
            Assert.Equal(BookmarkReaction.eDisplayFadingDialog, eReaction);
            Assert.Equal(10000u, nTime);
        }
    }
}
