/*
 * Drives the bookmark dialogs through their private controls. Each test opens a dialog and reaches
 * its controls by field name, then clicks buttons and checks what ends up in the dialog's lists or
 * in the saved XML. Modal child dialogs are handled by WithModal. It polls the open forms on a
 * timer while the click that opens the child runs, so the handler acts from inside the child's
 * modal loop. The database selection test sets Accessible and the saved settings XML back to how
 * it found them in finally blocks, so later tests start from the same state.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ApiWinFormsBase;
using Xunit;

namespace ApiWinFormsBase.Tests
{
    /// <summary>The bookmark hub and the dialogs it opens (database configuration, selection, macros).</summary>
    public unsafe partial class BookmarkTests
    {
        /// <summary>Runs the action while a timer hands each new modal form of type T to the handler (once).</summary>
        static void WithModal<T>(Action<T> handler, Action action, Func<T, bool> which = null) where T : Form
        {
            // Set only from inside the tick handler and read once the action returns. Ticks are
            // raised through the message loop on this thread, so the flag needs no locking.
            bool bHandled = false;
            // A WinForms timer keeps ticking while a modal dialog runs its own message loop inside
            // action. The handler therefore gets the form while ShowDialog is still blocking; 100
            // ms is the polling period.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Takes the first visible form of type T that passes the optional filter. Forms
                // that are not yet shown, or are already hidden, are skipped.
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && (which == null || which(x)));
                if (f != null && !bHandled)
                {
                    // The flag is set before the handler runs. A handler that pumps messages and
                    // lets another tick fire therefore cannot be entered a second time for the
                    // same or a later form.
                    bHandled = true;
                    handler(f);
                }
            };
            timer.Start();
            // Stopping in finally means a failing action cannot leave a live timer that would hand
            // forms from a later test to this handler.
            try { action(); }
            finally { timer.Stop(); }
            // Fails when no matching visible form appeared while action ran, for example when the
            // clicked button opened a different dialog.
            Assert.True(bHandled);
        }

        [Fact]
        public void Database_configuration_adds_a_field_and_writes_it_on_ok()
        {
            var dialog = new CqwBookmarkDatabaseConfiguration(Host.Recorder, Attributes());
            Open(dialog);
            // The field list fills after Open, so the test pumps until it has rows. The count is
            // then recorded so the added field can be checked as one more row.
            Assert.True(Host.Pump(() => Field<ListView>(dialog, "m_DbFieldsList").Items.Count > 0));
            int nFields = Field<ListView>(dialog, "m_DbFieldsList").Items.Count;
            WithModal<CqwNewBookmarkFieldInput>(f =>
            {
                // The input dialog loads the current fields document after it appears. Filling the
                // name before that could race the dialog's own setup.
                Assert.True(Host.Pump(() => Field<XmlDocument>(f, "m_xCurrentFieldsDocument") != null));
                Field<ComboBox>(f, "m_comboFieldName").Text = "Plate";
                Field<CheckBox>(f, "m_chkSearchable").Checked = true;
                Host.Click(Field<Control>(f, "m_btnOk"));
            }, () => Host.Click(Field<Control>(dialog, "m_btnAdd")));
            // Confirming the input dialog adds exactly one row to the parent's list.
            Assert.Equal(nFields + 1, Field<ListView>(dialog, "m_DbFieldsList").Items.Count);
            WithModal<CqwBookmarkListFieldsSelection>(f =>
            {
                // Opening the list design dialog must show the Text field as a column under its
                // display name. Cancelling leaves the configuration unchanged.
                Assert.Contains(CqwBookmarkUtil.GetFieldDisplayName("Text"), Field<ListView>(f, "m_ListViewFields").Columns.Cast<ColumnHeader>().Select(c => c.Text));
                Host.Click(Field<Control>(f, "m_btnCancel"));
            }, () => Host.Click(Field<Control>(dialog, "m_btnDesignList")));
            Host.Click(Field<Control>(dialog, "m_btnOk"));
            // OK closes and disposes the dialog; the test pumps until IsDisposed turns true.
            Assert.True(Host.Pump(() => dialog.IsDisposed));
            // The configuration read back from that site's bookmark database must now contain the
            // new field name, showing that OK wrote it.
            string sConfig = QsBookmarkDatabase.Of(QsSystem.FindSite(1014, 100, 1)).ConfigurationXml;
            Assert.Contains("Plate", sConfig);
        }

        [Fact]
        public void List_columns_moved_then_cancelled_are_saved_when_the_user_answers_yes()
        {
            XmlDocument xSettings = new XmlDocument();
            // Settings start as a bare root element, so the only BookmarkList written comes from
            // this dialog. The field list has Text before Plate.
            xSettings.LoadXml("<BookmarksDatabaseConfiguration/>");
            var listFields = new System.Collections.Generic.List<BookmarkDbField> {
                new BookmarkDbField { sFieldName = "Text", bShowInList = true },
                new BookmarkDbField { sFieldName = "Plate", bShowInList = true } };
            var dialog = new CqwBookmarkListFieldsSelection(Host.Recorder, Attributes(), "Site North", xSettings, listFields);
            DialogResult eResult = DialogResult.None;
            // The dialog is shown modally below, so the handler receives this same instance once
            // it is visible.
            WithModal<CqwBookmarkListFieldsSelection>(f =>
            {
                ListView list = Field<ListView>(f, "m_ListViewFields");
                // OnColumnClick is protected, so reflection raises a click on column 0 as a user
                // would. Together with the right button this moves Text after Plate, as the final
                // assertion shows.
                typeof(ListView).GetMethod("OnColumnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(list, new object[] { new ColumnClickEventArgs(0) });
                Host.Click(Field<Control>(f, "m_btnRight"));
                // Cancel after a change opens a message box. Its left button answers yes, so the
                // dialog keeps the moved columns and returns OK instead of discarding them.
                WithModal<WinFormEx.VelverioMsgBox>(box => Host.Click(Field<Control>(box, "m_btnLeft")),
                    () => Host.Click(Field<Control>(f, "m_btnCancel")));
            }, () => eResult = dialog.ShowDialog());
            Assert.Equal(DialogResult.OK, eResult);
            // The written columns follow the moved order: Plate first, then Text.
            Assert.Equal(new[] { "Plate", "Text" }, xSettings.DocumentElement.SelectNodes("BookmarkList/BookmarkListColumn")
                .Cast<XmlElement>().Select(x => x.GetAttribute("FieldName")));
        }
    

        [Fact]
        public void Bookmark_settings_hub_opens_a_setting_that_is_saved_and_read_back()
        {
            var hub = new CqwBookmarksSettings(Host.Recorder, Attributes());
            var id = new LorraVel.ManagedUtil.MQS_SiteIDBuffer();
            // The id buffer carries 100 and 1 at byte offsets 0 and 4, the same two values
            // FindSite takes in the first test, and is passed along with the site name.
            id.pManagedBuffer = new byte[8];
            id.pManagedBuffer[0] = 100; id.pManagedBuffer[4] = 1;
            hub.SetSiteRegularParameters((LorraVel.ManagedUtil.MQS_SiteType)1014, (LorraVel.ManagedUtil.MQS_SiteSubType)1, id, new LorraVel.ManagedUtil.MQS_IpAddressBuffer(), "Site North");
            hub.Show();
            Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, hub.ActivateEx());
            // The activated flag may be set after ActivateEx returns, so the test pumps until it
            // is true. Only then is the snapshots button expected to be enabled.
            Assert.True(Host.Pump(() => Field<bool>(hub, "m_bIsActivated")));
            Assert.True(Field<Control>(hub, "m_btnSnapshots").Enabled);
            WithModal<CqwBookmarksRelatedDevices>(f =>
            {
                // The child dialog activates on its own after it opens. The checkbox is changed
                // only once its status reads eActivated.
                Assert.True(Host.Pump(() => Field<object>(f, "m_eStatus").ToString() == "eActivated"));
                Field<CheckBox>(f, "m_chkAddRelatedDevices").Checked = true;
                Host.Click(Field<Control>(f, "m_btnOk"));
            }, () => Host.Click(Field<Control>(hub, "m_btnRelatedDevice")));
            // The choice shows up in the hub's document as an element with the text True. The hub
            // stays visible because only the child closed.
            Assert.True(Host.Pump(() => Field<XmlDocument>(hub, "m_xDocument").OuterXml.Contains("<AddRelatedDevices>True</AddRelatedDevices>")));
            Assert.True(hub.Visible);
            Host.Click(Field<Control>(hub, "m_btnOk"));
            Assert.True(Host.Pump(() => hub.IsDisposed));
        }

        [Fact]
        public void Alarm_trigger_is_added_through_the_wizard_and_a_taken_name_is_refused()
        {
            var dialog = new CqwBookmarkMacros(Host.Recorder, Attributes());
            Open(dialog);
            // add opens the wizard through the Add checkbox, names the trigger, ticks all
            // conditions and clicks Finish, expecting nBoxes message boxes. A refused Finish
            // leaves DialogResult at None, so Cancel is clicked to close the wizard.
            Action<string, int> add = (sName, nBoxes) => WithModal<CqwBookmarkAlarmMacrosWizard>(w =>
            {
                Field<TextBox>(w, "m_txtName").Text = sName;
                Field<CheckBox>(w, "m_chkAllConditions").Checked = true;
                Assert.Equal(nBoxes, DismissMessageBoxes(w, () => Host.Click(Field<Control>(w, "m_btnFinish"))));
                if (w.DialogResult == DialogResult.None)
                    Host.Click(Field<Control>(w, "m_btnCancel"));
            }, () => Host.Click(Field<Control>(dialog, "m_chkAdd")));
            add("Gate alarm", 0);
            // The first add succeeds and the trigger is written to the shared settings XML.
            Assert.True(Host.Pump(() => QsSystem.BookmarkSettingsXml.Contains("<TriggerName>Gate alarm</TriggerName>")));
            // Adding the same name again raises one message box and adds no row, so the list still
            // holds one definition.
            add("Gate alarm", 1);
            Assert.Equal(1, Field<ListView>(dialog, "m_listDefinitions").Items.Count);
            // Renaming another trigger to the taken name is refused too.
            add("Yard alarm", 0);
            // Selects the second row so that Edit opens the wizard for it.
            Field<ListView>(dialog, "m_listDefinitions").Items[1].Selected = true;
            WithModal<CqwBookmarkAlarmMacrosWizard>(w =>
            {
                Field<TextBox>(w, "m_txtName").Text = "Gate alarm";
                // Renaming to the taken name is refused with one message box. Cancel then closes
                // the wizard without changes.
                Assert.Equal(1, DismissMessageBoxes(w, () => Host.Click(Field<Control>(w, "m_btnFinish"))));
                Host.Click(Field<Control>(w, "m_btnCancel"));
            }, () => Host.Click(Field<Control>(dialog, "m_chkEdit")));
            // The refusals leave the macros dialog open; OK then closes and disposes it.
            Assert.False(dialog.IsDisposed);
            Host.Click(Field<Control>(dialog, "m_btnOk"));
            Assert.True(Host.Pump(() => dialog.IsDisposed));
        }
    

        /// <summary>
        /// Depth-first search from pItem for the first item whose name equals sName. A node is
        /// checked before its children, and null is returned when nothing in the subtree matches.
        /// The recursion goes as deep as the tree.
        /// </summary>
        static CxTreeItem* FindItem(CxTreeItem* pItem, string sName)
        {
            if (new string(pItem->m_name) == sName)
                return pItem;
            for (int i = 0; i < pItem->m_numChildren; i++)
            {
                CxTreeItem* pFound = FindItem(pItem->m_pChildren[i], sName);
                if (pFound != null)
                    return pFound;
            }
            return null;
        }

        [Fact]
        public void Database_selection_saves_a_reachable_site_and_refuses_an_unreachable_one()
        {
            // The database of the site chosen in the tree is kept so the test can toggle its
            // Accessible flag.
            QsBookmarkDatabase pSouth = QsBookmarkDatabase.Of(QsSystem.FindSite(1014, 200, 1));
            var dialog = new CqwBookmarkDatabaseSelection(Host.Recorder, Attributes());
            CqwSiteTree tree = Field<CqwSiteTree>(dialog, "m_SiteTree");
            bool bTreeLoaded = false;
            // The tree loads asynchronously. The handler is attached before Open so the event
            // cannot be missed, and the test pumps until it fires so FindItem sees the whole tree.
            tree.OnSiteTreeInitialized += (t, r) => bTreeLoaded = true;
            Open(dialog);
            Assert.True(Host.Pump(() => bTreeLoaded));
            Host.Click(Field<RadioButton>(dialog, "m_radioDefineDB"));
            // The radio is both clicked and set to Checked, so define-database mode is on
            // whichever way the dialog reacts.
            Field<RadioButton>(dialog, "m_radioDefineDB").Checked = true;
            tree.Select(FindItem(tree.GetTreeRootItem(), "Site South"));
            Assert.True(Host.Pump(() => tree.GetSelectedItem() != null));
            try
            {
                pSouth.Accessible = false;
                // With the database unreachable, OK must raise exactly one message box. The pump
                // waits for that box to appear as an owned form before the count is taken.
                Assert.Equal(1, DismissMessageBoxes(dialog, () =>
                {
                    Host.Click(Field<Control>(dialog, "m_btnOk"));
                    Host.Pump(() => dialog.OwnedForms.Any(f => f is WinFormEx.VelverioMsgBox && f.Visible));
                }));
                // A refused selection keeps the dialog open.
                Assert.False(dialog.IsDisposed);
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave the site unreachable
                // for other tests.
                pSouth.Accessible = true;
            }
            Host.Click(Field<Control>(dialog, "m_btnOk"));
            Assert.True(Host.Pump(() => dialog.IsDisposed));
            XmlDocument x = new XmlDocument();
            x.LoadXml(QsSystem.BookmarkSettingsXml);
            try
            {
                // Part1 of the saved database equals the site value 200 passed to FindSite above.
                Assert.Equal("200", x.DocumentElement.SelectSingleNode("BookmarkDatabase/Part1").InnerText);
            }
            finally
            {
                // Removes the saved BookmarkDatabase element, so other tests start without a
                // chosen database even if the check fails.
                x.DocumentElement.RemoveChild(x.DocumentElement.SelectSingleNode("BookmarkDatabase"));
                QsSystem.BookmarkSettingsXml = x.OuterXml;
            }
        }
    }
}
