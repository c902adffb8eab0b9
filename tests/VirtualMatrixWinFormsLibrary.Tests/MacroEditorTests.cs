/*
 * Drives the macro editor on Site North as a user would. Clicks and message pumping go through
 * SiteSettingsDialogTests' helpers and its shared recorder. Message boxes and the macro name
 * dialog are answered by WinForms timers that tick while the action runs. Results are read back
 * from the editor's macro list and command tree, found by control name. The first test builds a
 * macro with a pause, a display and a display-text command, saves it, reads it back in a second
 * editor and deletes it. The second checks the display command's refusals, and the third copies a
 * display command to native memory and back through internal methods found by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ApiWinFormsBase;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using WinFormEx;
using Xunit;

namespace VirtualMatrixWinFormsLibrary.Tests
{
    /// <summary>The macro editor on Site North of the SDK stand-in, as a user drives it.</summary>
    public unsafe class MacroEditorTests
    {
        /// <summary>
        /// These forward to SiteSettingsDialogTests, so every test here uses its recorder and its
        /// message pump.
        /// </summary>
        static CqRecorder* Recorder() { return SiteSettingsDialogTests.Recorder; }
        static bool Pump(Func<bool> condition, int nTimeoutMs = 5000) { return SiteSettingsDialogTests.Pump(condition, nTimeoutMs); }
        static void Click(Control control) { SiteSettingsDialogTests.Click(control); }

        static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants and takes the first match. A missing name throws
            // IndexOutOfRangeException rather than giving null.
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>A mouse click on the node, as the tree view takes it.</summary>
        static void ClickNode(TreeView tree, string text)
        {
            // Nodes flattens every level, so a nested node can be clicked by its text.
            TreeNode node = Nodes(tree.Nodes).First(n => n.Text == text);
            // The point is 5 pixels into the node's bounds and halfway down them, so the tree's
            // hit test lands on that node.
            var args = new MouseEventArgs(MouseButtons.Left, 1, node.Bounds.X + 5, node.Bounds.Y + node.Bounds.Height / 2, 0);
            // OnMouseDown and OnMouseUp are protected on Control, so they are invoked by
            // reflection, down before up, as one left click.
            foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tree, new object[] { args });
            Application.DoEvents();
        }

        /// <summary>Runs the action; each message box shown meanwhile gets the answer, and its text is kept.</summary>
        static List<string> Messages(Action action, DialogResult eAnswer = DialogResult.OK)
        {
            var messages = new List<string>();
            // A WinForms timer ticks on the UI thread. It ticks while a modal message box's own
            // loop is pumping, so it can answer a box that the action is blocked on.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Only visible boxes are answered, and each one's text is recorded before its
                // DialogResult is set.
                foreach (VelverioMsgBox box in Application.OpenForms.OfType<VelverioMsgBox>().Where(f => f.Visible).ToList())
                {
                    messages.Add(box.Message);
                    box.DialogResult = eAnswer;
                }
            };
            timer.Start();
            // After the action returns, messages are pumped for a further 300 ms, so boxes shown
            // by work queued during the action are answered too.
            try { action(); Pump(() => false, 300); }
            finally { timer.Stop(); }
            return messages;
        }

        /// <summary>Runs the action while the name dialog it opens is handled (once).</summary>
        static void WithNameDialog(Action<InputMacroName> handler, Action action)
        {
            // bHandled keeps the handler to one run, even while the dialog stays visible across
            // ticks, as it does after a refused name.
            bool bHandled = false;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                InputMacroName dialog = Application.OpenForms.OfType<InputMacroName>().FirstOrDefault(f => f.Visible);
                if (dialog != null && !bHandled)
                {
                    bHandled = true;
                    handler(dialog);
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); }
            // Fails the test if no visible name dialog was seen while the action ran.
            Assert.True(bHandled);
        }

        static MacroEditor OpenEditor()
        {
            var editor = new MacroEditor(Recorder(), false, SiteSettingsDialogTests.Attributes());
            MQS_SiteIDBuffer id = new MQS_SiteIDBuffer();
            id.pManagedBuffer = new byte[8];
            // Only bytes 0 and 4 of the eight-byte ID buffer are set; the other bytes stay zero.
            id.pManagedBuffer[0] = 100; id.pManagedBuffer[4] = 1;
            editor.SetSiteRegularParameters((MQS_SiteType)1014, (MQS_SiteSubType)1, id, new MQS_IpAddressBuffer(), "Site North");
            editor.SetSiteVersion(0x08000001);
            editor.Show();
            // The wait ends once at least two macros are listed; the first test expects Gate tour
            // and Parking sweep among them.
            Assert.True(Pump(() => Find<ListView>(editor, "m_macroListView").Items.Count >= 2));
            return editor;
        }

        static List<string> MacroNames(MacroEditor editor)
        {
            return Find<ListView>(editor, "m_macroListView").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
        }

        /// <summary>The command tree as it reads: each command, then its devices or text.</summary>
        static string Commands(MacroEditor editor)
        {
            // Each top-level node gives one line, and each child follows on its own line indented
            // by two spaces, for example "Pause (Duration 00:00:05)\nDisplay on monitor (Duration
            // 00:00:30)\n  North gate ...".
            return string.Join("\n", Find<TreeView>(editor, "m_commandView").Nodes.Cast<TreeNode>()
                .Select(n => n.Text + string.Concat(n.Nodes.Cast<TreeNode>().Select(c => "\n  " + c.Text))));
        }

        static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            // Pre-order: each node comes before its descendants.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        /// <summary>
        /// Depth-first search of the native site tree by name, parent before children. Gives the
        /// first match, or null when no item has that name.
        /// </summary>
        static CxTreeItem* FindItem(CxTreeItem* pItem, string name)
        {
            if (new string(pItem->m_name) == name)
                return pItem;
            for (int i = 0; i < pItem->m_numChildren; i++)
            {
                CxTreeItem* pFound = FindItem(pItem->m_pChildren[i], name);
                if (pFound != null)
                    return pFound;
            }
            return null;
        }

        /// <summary>Picks a camera or monitor in an editor's site tree, as a click on it does.</summary>
        static void Pick(Control editor, string treeName, string item)
        {
            CqwSiteTree tree = Find<CqwSiteTree>(editor, treeName);
            TreeView view = Find<TreeView>(tree, "Tree");
            // Waits until the item shows in the view, by node key or by text, before the native
            // tree is searched for it.
            Assert.True(Pump(() => view.Nodes.Find(item, true).Length > 0 || Nodes(view.Nodes).Any(n => n.Text == item)));
            // Selection goes through the site tree's native item, not through the TreeView node.
            tree.Select(FindItem(tree.GetTreeRootItem(), item));
            // Pumps for 200 ms so the editor takes in the pick before the next step.
            Pump(() => false, 200);
        }

        static void Display(MacroCommand command, string camera, string monitor, string mode, int nRect, int nSeconds)
        {
            MacroDisplayOnMonitor display = Find<MacroDisplayOnMonitor>(command, "m_macroDisplayOnMonitor");
            Pick(display, "m_siteTree", camera);
            Pick(display, "m_siteTree", monitor);
            ComboBox modes = Find<ComboBox>(display, "m_comboMode");
            // The mode is chosen by its displayed text. An unknown text gives index -1, which
            // clears the selection.
            modes.SelectedIndex = modes.Items.Cast<object>().Select(o => o.ToString()).ToList().IndexOf(mode);
            Find<NumericUpDown>(display, "m_Rect").Value = nRect;
            // Only the time of day counts: 30 seconds gives 00:00:30, the duration shown in the
            // command tree.
            Find<DateTimePicker>(display, "m_dtcTime").Value = new DateTime(2000, 1, 1).AddSeconds(nSeconds);
        }

        /// <summary>What Apply says of a monitor: nothing when it stands in the VMC's monitors layout (as the other tests left it).</summary>
        static string[] LayoutWarning(int nMonitor)
        {
            CwsMonitorSettings[] monitors = null;
            // Reads the monitor settings from the VMC manager's database settings. The test fails
            // unless the call returns MQS_OK.
            Assert.Equal(MQS_RESULT.MQS_OK, CqsVmcManager.Instance().DBSettingsManager.GetMonitorsSettings(ref monitors));
            // A monitor counts as in the layout when its address buffer has at least 20 bytes, the
            // int at offset 4 is 300, and the int at offset 16 is the monitor's number.
            bool bInLayout = monitors.Any(m => m.devAddr != null && m.devAddr.pManagedBuffer != null && m.devAddr.pManagedBuffer.Length >= 20
                && BitConverter.ToInt32(m.devAddr.pManagedBuffer, 4) == 300 && BitConverter.ToInt32(m.devAddr.pManagedBuffer, 16) == nMonitor);
            // An empty array means Apply is expected to show no message box.
            return bInLayout ? new string[0] : new[] { "The monitor is not in the VMC's monitors layout." };
        }

        [UiFact]
        public void NewMacroIsNamedBuiltSavedAndReadBackByANewEditor()
        {
            MacroEditor editor = OpenEditor();
            Assert.Contains("Gate tour", MacroNames(editor));
            Assert.Contains("Parking sweep", MacroNames(editor));
            MacroCommand command = Find<MacroCommand>(editor, "m_macroCommand");

            // A name the site has is refused; a new one opens the macro for adding.
            WithNameDialog(dialog =>
            {
                Find<TextBox>(dialog, "m_edName").Text = "Gate tour";
                // The duplicate name brings exactly one message box, and the name dialog stays
                // open for another try.
                Assert.Equal(new[] { "The site has a macro named Gate tour already." }, Messages(() => Click(Find<Button>(dialog, "m_btnOk"))));
                Assert.True(dialog.Visible);
                Find<TextBox>(dialog, "m_edName").Text = "Lobby check";
                Click(Find<Button>(dialog, "m_btnOk"));
            }, () => Click(Find<CheckBox>(editor, "m_btnAddMacro")));
            // The name accepted in the dialog is shown in the command panel's name box.
            Assert.Equal("Lobby check", Find<TextBox>(command, "m_edMacroName").Text);

            // A zero pause is refused, 5 s taken.
            MacroPause pause = Find<MacroPause>(command, "m_macroPause");
            Click(Find<CheckBox>(command, "m_btnPause"));
            // A zero duration is refused with one message, and the pause editor stays visible.
            Assert.Equal(new[] { "Enter a pause duration." }, Messages(() => Click(Find<Button>(pause, "m_btnApply"))));
            Assert.True(pause.Visible);
            Find<DateTimePicker>(pause, "m_dtcTime").Value = new DateTime(2000, 1, 1, 0, 0, 5);
            Click(Find<Button>(pause, "m_btnApply"));

            // A monitor out of the VMC's layout is said but taken.
            Click(Find<CheckBox>(command, "m_btnDisplay"));
            Display(command, "North gate", "Wall left", "2 x 2", 3, 30);
            // The expected messages come from LayoutWarning, so the test holds whether or not
            // monitor 1 is in the layout.
            Assert.Equal(LayoutWarning(1), Messages(() => Click(Find<Button>(Find<MacroDisplayOnMonitor>(command, "m_macroDisplayOnMonitor"), "m_btnApply"))));

            MacroDisplayTextOnMonitor text = Find<MacroDisplayTextOnMonitor>(command, "m_macroDisplayTextOnMonitor");
            Click(Find<CheckBox>(command, "m_btnDisplayText"));
            Pick(text, "m_siteTreeMonitors", "Wall right");
            Find<TextBox>(text, "m_txtControl").Text = "Lobby checked";
            Find<DateTimePicker>(text, "m_dtcTime").Value = new DateTime(2000, 1, 1, 0, 0, 10);
            // (The message box does not show a text again while its box of the same text is still owned.)
            Assert.Empty(Messages(() => Click(Find<Button>(text, "m_btnApply"))).Except(LayoutWarning(2)));

            string expected = "Pause (Duration 00:00:05)\n"
                + "Display on monitor (Duration 00:00:30)\n  North gate (Site North) on Wall left (Control room PC-RX), 2 x 2 rect 3\n"
                + "Display text on monitor (Duration 00:00:10)\n  \"Lobby checked\" on Wall right (Control room PC-RX), Single rect 0";
            // Commands are listed in the order they were applied, each display with its device
            // line beneath it.
            Assert.Equal(expected, Commands(editor));
            // Saving shows no message box; the new macro then appears in the editor's list.
            Assert.Empty(Messages(() => Click(Find<Button>(command, "m_btnSave"))));
            Assert.True(Pump(() => MacroNames(editor).Contains("Lobby check")));

            // A second editor reads the macro from the site, not from the first editor's memory.
            MacroEditor reader = OpenEditor();
            ListView list = Find<ListView>(reader, "m_macroListView");
            list.Items.Cast<ListViewItem>().First(i => i.Text == "Lobby check").Selected = true;
            Click(Find<CheckBox>(reader, "m_btnEditMacro"));
            // The commands load after Edit is pressed, so the test waits for all three nodes.
            Assert.True(Pump(() => Find<TreeView>(reader, "m_commandView").Nodes.Count == 3));
            Assert.Equal(expected, Commands(reader));
            // The user-name label shows the account that the shared session logged in with.
            Assert.Equal("admin", Find<Label>(reader, "m_txtUserName").Text);

            // Cancel, then Delete (answered Yes) removes it from the site.
            Click(Find<Button>(Find<GroupBox>(reader, "m_grpCommon"), "m_btnCancel"));
            list.Items.Cast<ListViewItem>().First(i => i.Text == "Lobby check").Selected = true;
            // The delete confirmation is answered Yes; the macro then leaves the list.
            Messages(() => Click(Find<Button>(reader, "m_btnDeleteMacro")), DialogResult.Yes);
            Assert.True(Pump(() => !MacroNames(reader).Contains("Lobby check")));

            // Both editors are closed with their Close button, and the test waits for each to be
            // disposed.
            foreach (MacroEditor dialog in new[] { editor, reader })
            {
                Click(Find<Button>(dialog, "m_btnClose"));
                Assert.True(Pump(() => dialog.IsDisposed));
            }
        }

        [UiFact]
        public void DisplayTakesEachCameraOnceAndEachRectOnceAndItsMonitorFollowsTheNewMode()
        {
            MacroEditor editor = OpenEditor();
            MacroCommand command = Find<MacroCommand>(editor, "m_macroCommand");
            WithNameDialog(dialog =>
            {
                Find<TextBox>(dialog, "m_edName").Text = "Two cameras";
                Click(Find<Button>(dialog, "m_btnOk"));
            }, () => Click(Find<CheckBox>(editor, "m_btnAddMacro")));
            MacroDisplayOnMonitor display = Find<MacroDisplayOnMonitor>(command, "m_macroDisplayOnMonitor");
            Button apply = Find<Button>(display, "m_btnApply");
            Click(Find<CheckBox>(command, "m_btnDisplay"));
            // North gate is placed in rect 1 of a 2 x 2 split on Wall left.
            Display(command, "North gate", "Wall left", "2 x 2", 1, 20);
            Messages(() => Click(apply));

            TreeView commands = Find<TreeView>(command, "m_commandView");
            // With the existing display command selected, Add Device adds the next device to that
            // command instead of starting a new one.
            ClickNode(commands, "Display on monitor (Duration 00:00:20)");
            Click(Find<CheckBox>(command, "m_btnAddDevice"));
            Display(command, "North gate", "Wall left", "2 x 2", 2, 20);
            // The same camera is refused in the same display, even in another rect.
            Assert.Equal(new[] { "The camera North gate (Site North) is in this display already." }, Messages(() => Click(apply)));
            Display(command, "North parking", "Wall left", "2 x 2", 1, 20);
            // Another camera in a rect that is already used is refused, and the editor stays open.
            Assert.Equal(new[] { "That rect of the monitor shows North gate already." }, Messages(() => Click(apply)));
            Assert.True(display.Visible);
            // Switching to 4 x 4 with rect 6 is accepted. The expected tree shows North gate
            // keeping rect 1 under the new mode.
            Display(command, "North parking", "Wall left", "4 x 4", 6, 20);
            Messages(() => Click(apply));
            Assert.False(display.Visible);
            Assert.Equal("Display on monitor (Duration 00:00:20)\n"
                + "  North gate (Site North) on Wall left (Control room PC-RX), 4 x 4 rect 1\n"
                + "  North parking (Site North) on Wall left (Control room PC-RX), 4 x 4 rect 6", Commands(editor));

            // The macro is never saved: Cancel, then Close, then a wait for disposal.
            Click(Find<Button>(Find<GroupBox>(command, "m_grpCommon"), "m_btnCancel"));
            Click(Find<Button>(editor, "m_btnClose"));
            Assert.True(Pump(() => editor.IsDisposed));
        }

        /// <summary>
        /// These delegate shapes match the internal static methods, so Delegate.CreateDelegate can
        /// bind them by name.
        /// </summary>
        delegate bool DisplayToNative(DisplayOnMonitor display, s_QS_DisplayOnMonitor* pNative);
        delegate DisplayOnMonitor DisplayFromNative(s_QS_DisplayOnMonitor* pNative);

        [Fact]
        public void DisplayCopiedToTheNativeCommandAndBackKeepsItsAssistantSiteType()
        {
            // Module1 is not reachable by name in code, so it is looked up in the editor's
            // assembly.
            Type module1 = typeof(MacroEditor).Assembly.GetType("Module1");
            var toNative = (DisplayToNative)Delegate.CreateDelegate(typeof(DisplayToNative), module1, "VirtualMatrixSiteProcessTransmitDataToNative_CopyFromManaged");
            var fromNative = (DisplayFromNative)Delegate.CreateDelegate(typeof(DisplayFromNative), module1, "CreateDisplayOnMonitor");
            DisplayOnMonitor display = new DisplayOnMonitor();
            display.Assistant.eSiteType = e_QS_SiteType.QS_MONITOR;
            // The native struct is placed in memory from NativeArena, with its size given in
            // bytes.
            s_QS_DisplayOnMonitor* pNative = (s_QS_DisplayOnMonitor*)NativeArena.Alloc(1460);
            Assert.True(toNative(display, pNative));
            // The round trip must keep the assistant's site type as QS_MONITOR.
            Assert.Equal(e_QS_SiteType.QS_MONITOR, fromNative(pNative).Assistant.eSiteType);
        }
    }
}
