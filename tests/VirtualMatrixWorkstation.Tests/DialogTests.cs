/*
 * Drives the running workstation's main dialog through its secondary dialogs and checks each
 * change twice: in the VMC's state for the monitor and in the on-screen layout. All tests here
 * share one Workstation instance, fixed device addresses for the left wall monitor and two
 * cameras, and helpers that select that monitor, read the device shown in a monitor rect, reach
 * non-public fields by reflection and wait for a form to open. The setup helpers PressQuality and
 * ChoosePlaybackTime first put a camera live on the wall monitor and select it, because the
 * dialogs act on the layout's selection. Checks are wrapped in Workstation.Wait, and control reads
 * and writes run through m_Ws.OnUi.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ApiWinFormsBase;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using VirtualMatrixWinFormsLibrary;
using Xunit;

namespace VirtualMatrixWorkstation.Tests
{
    // The main dialog's own dialogs, the settings hub, the playback time, the layout's save and reset.
    public unsafe partial class DialogTests
    {
        /// <summary>
        /// Every test in this class works on this same running program, so the tests close or hide
        /// the dialogs they open, and the layouts test switches the monitor back to one rect.
        /// </summary>
        private readonly Workstation m_Ws = Workstation.Instance;
        /// <summary>
        /// Addresses built by Workstation.Device: one for the left wall monitor and one for each of
        /// the two cameras used as sources. Tests compare what a monitor shows against these with
        /// Equals.
        /// </summary>
        private static readonly MQS_DeviceAddressBuffer WallLeft = Workstation.Device(300, 6, 1);
        private static readonly MQS_DeviceAddressBuffer NorthGate = Workstation.Device(100, 1, 1);
        private static readonly MQS_DeviceAddressBuffer SouthEntrance = Workstation.Device(200, 1, 1);

        /// <summary>
        /// A pointer to the native main dialog, read from the shared instance on every access.
        /// </summary>
        private CVirtualMatrixWorkstationDlg* Dlg { get { return m_Ws.Dlg; } }

        // The left wall monitor selected with a click on it (the layout's selection, which the dialogs act on).
        private VirtualMatrixMonitor SelectWallLeft()
        {
            CVirtualMatrixWorkstationDlg* dlg = Dlg;
            // The TV wall tab comes first, so the live video area that holds the wall monitors is
            // the one shown.
            m_Ws.Click((CWnd*)dlg, Module1.IDC_TAB_TVWALL);
            VirtualMatrixMonitor monitor = m_Ws.OnUi(() => dlg->m_cqLiveVideoArea.FindMonitor(WallLeft));
            // The layout shows the VMC's mode of the monitor (its update comes after the VMC's change).
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => monitor.Data.Mode) == Workstation.State(WallLeft).eMode));
            // Clicks the monitor's centre, computed on the UI thread from its current size; a 320
            // x 240 monitor is clicked at (160, 120).
            m_Ws.ClickAt(monitor, m_Ws.OnUi(() => new Point(monitor.Width / 2, monitor.Height / 2)));
            // Returns only once the layout reports this monitor as its selection, so a caller can
            // open a dialog straight away.
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => dlg->m_cqLiveVideoArea.SelectedMonitor == monitor)));
            return monitor;
        }

        /// <summary>
        /// Returns the address of the device shown in rect nRect (rect 0 by default), or null when
        /// the VMC's state holds no display for that rect. The display record is extracted into a
        /// stack struct, and the device address is copied from a fixed byte offset inside it into a
        /// new buffer.
        /// </summary>
        private static MQS_DeviceAddressBuffer Source(MQS_DeviceAddressBuffer monitor, int nRect = 0)
        {
            CwsMonitorState state = Workstation.State(monitor);
            if (state.aMonitorDisplays[nRect] == null) return null;
            s_QS_DisplayOnMonitor display;
            state.aMonitorDisplays[nRect].Extract(&display);
            MQS_DeviceAddressBuffer source = new MQS_DeviceAddressBuffer();
            source.Fill((s_QS_DeviceAddress*)((byte*)&display + 284));
            return source;
        }

        /// <summary>
        /// Looks for the field by name on the runtime type first and then on each base type in
        /// turn, public or not, and casts its value to T. The walk is needed because GetField with
        /// NonPublic does not return private fields that a base type declares. Throws
        /// MissingFieldException with the name when no type in the chain has the field.
        /// </summary>
        private static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>
        /// Raises Click by invoking the protected Control.OnClick through reflection, with no mouse
        /// input. The callers here run it inside m_Ws.OnUi.
        /// </summary>
        private static void ClickControl(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Returns the first visible open form of type T. The assignment inside the wait keeps the
        /// form found on the last poll, and the failure message names the type.
        /// </summary>
        private T OpenForm<T>() where T : Form
        {
            T form = null;
            Assert.True(Workstation.Wait(() => (form = m_Ws.OnUi(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible))) != null), typeof(T).Name + " did not open");
            return form;
        }

        [Fact]
        public void TheLayoutsDialogChangesTheSelectedMonitorsRects()
        {
            VirtualMatrixMonitor monitor = SelectWallLeft();
            m_Ws.Click((CWnd*)Dlg, Module1.IDC_LAYOUTS);
            CWnd* rects = (CWnd*)Module1.s_pRectsDialog;
            m_Ws.Click(rects, 5537);
            // The VMC's mode is checked first; the layout's mode is then awaited separately,
            // because it follows the VMC's change.
            Assert.True(Workstation.Wait(() => Workstation.State(WallLeft).eMode == MQS_MonitorMode.MQS_MONITOR_MODE_2x2), "the VMC's monitor is not in four rects");
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => monitor.Data.Mode == MQS_MonitorMode.MQS_MONITOR_MODE_2x2)), "the layout does not show four rects");
            // Switches back to one rect and hides the dialog, leaving the monitor as the other
            // tests expect it.
            m_Ws.Click(rects, 5536);
            Assert.True(Workstation.Wait(() => Workstation.State(WallLeft).eMode == MQS_MonitorMode.SINGLE), "the VMC's monitor is not back in one rect");
            m_Ws.OnUi(() => CWnd.ShowWindow(rects, 0));
        }

        // North gate live on the left wall monitor, selected, and in Quality… a quality's button pressed; the dialog.
        private CWnd* PressQuality(uint nButton)
        {
            // The fourth argument of SwitchLive is the starting quality. The quality test expects
            // a different value (3) after the button press, so the change is observable.
            Workstation.SwitchLive(NorthGate, WallLeft, 5);
            VirtualMatrixMonitor monitor = SelectWallLeft();
            // Waits until the layout's monitor shows a stream over its whole area, so the quality
            // dialog has a live stream to act on.
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => monitor.GetStreamAt(MQS_MonitorRect.MONITORRECT_ALL) != null)));
            m_Ws.Click((CWnd*)Dlg, Module1.IDC_QUALITY);
            // The quality dialog is reached through a member of the main dialog and returned to
            // the caller, which hides it when done.
            CWnd* quality = (CWnd*)Dlg->m_nShuttlerQuality;
            m_Ws.Click(quality, nButton);
            return quality;
        }

        [Fact]
        public void TheQualityDialogChangesTheSelectedLiveStreamsQuality()
        {
            CWnd* quality = PressQuality(49011);
            // The failure message reads the VMC's quality again, so it reports the value that was
            // kept.
            Assert.True(Workstation.Wait(() => Workstation.Quality(WallLeft, 0) == 3), "the VMC's stream keeps quality " + Workstation.Quality(WallLeft, 0));
            m_Ws.OnUi(() => CWnd.ShowWindow(quality, 0));
        }

        // A live camera (North gate unless named) on the left wall monitor, its rect right-clicked, the menu's edge
        // playback, and in the time selection that comes up for that camera a date and a time, then Play.
        private CWnd* ChoosePlaybackTime(DateTime time, MQS_DeviceAddressBuffer camera = null, string name = "North gate")
        {
            // name must be the text of the given camera, because it is compared with the time
            // selection's device label.
            camera = camera ?? NorthGate;
            Workstation.SwitchLive(camera, WallLeft, 4);
            VirtualMatrixMonitor monitor = SelectWallLeft();
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => monitor.GetStreamAt(MQS_MonitorRect.MONITORRECT_ALL) != null && monitor.GetStreamAt(MQS_MonitorRect.MONITORRECT_ALL).devAddr.Equals(camera))));
            Point at = m_Ws.OnUi(() => monitor.PointToScreen(new Point(monitor.Width / 2, monitor.Height / 2)));
            // A real right-click through xdotool at the monitor's centre in screen coordinates, so
            // the monitor's own context menu opens as it would for a user.
            Workstation.XDoTool("mousemove " + at.X + " " + at.Y + " click 3");
            ContextMenuStrip menu = null;
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => (menu = monitor.ContextMenuStrip) != null && menu.Visible)), "the rect's menu did not open");
            // The edge playback item is found by its Tag, not by its text or position.
            ToolStripItem edge = m_Ws.OnUi(() => menu.Items.Cast<ToolStripItem>().FirstOrDefault(i => "EDGE".Equals(i.Tag)));
            Assert.NotNull(edge);
            m_Ws.ClickAt(menu, m_Ws.OnUi(() => new Point(edge.Bounds.Left + edge.Bounds.Width / 2, edge.Bounds.Top + edge.Bounds.Height / 2)));
            // The time selection is read from a static pointer that stays null until the dialog
            // exists, so the null test comes before the visibility test.
            Assert.True(Workstation.Wait(() => Module1.s_pTimeSelection != null && m_Ws.OnUi(() => CWnd.GetControl((CWnd*)Module1.s_pTimeSelection).Visible)), "the playback time selection did not come");
            CWnd* dialog = (CWnd*)Module1.s_pTimeSelection;
            Assert.Equal(name, m_Ws.OnUi(() => CWnd.GetControl(CWnd.GetDlgItem(dialog, (int)Module1.IDC_PT_DEVICE)).Text));
            // The date picker gets only the day; the time picker gets the full value. Both are set
            // before Play is clicked.
            m_Ws.OnUi(() =>
            {
                ((DateTimePicker)CWnd.GetControl(CWnd.GetDlgItem(dialog, (int)Module1.IDC_PT_DATE))).Value = time.Date;
                ((DateTimePicker)CWnd.GetControl(CWnd.GetDlgItem(dialog, (int)Module1.IDC_PT_TIME))).Value = time;
            });
            m_Ws.Click(dialog, Module1.IDC_PT_PLAY);
            // The dialog is returned so that a caller can check it is still open and then hide it.
            return dialog;
        }

        [Fact]
        public void APlaybackTimeInsideARecordingPlaysItInThePlaybackVideoArea()
        {
            // The area is read before the time is chosen. The wait then needs its first window to
            // be a playing playback video of North gate.
            CqwVideoArea area = m_Ws.OnUi(() => Dlg->m_cqPlaybackVideoArea);
            ChoosePlaybackTime(new DateTime(2026, 1, 10, 9, 0, 0));
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => area.GetVideoWindow(0) is CqwPlaybackVideo && ((CqwPlaybackVideo)area.GetVideoWindow(0)).IsPlaying() && area.GetVideoWindow(0).GetDeviceName() == "North gate")), "the recording does not play");
        }

        [Fact]
        public void APlaybackTimeOutsideTheRecordingsIsRefused()
        {
            // The refusal box is searched among all open forms by its message text, since its form
            // type is not used here.
            CWnd* dialog = ChoosePlaybackTime(new DateTime(2026, 1, 12, 9, 0, 0));
            Form box = null;
            Assert.True(Workstation.Wait(() => (box = m_Ws.OnUi(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Controls.Cast<Control>().Any(c => c.Text == "The chosen time is outside the recordings of this camera.")))) != null), "no refusal was shown");
            // OK is pressed by raising its Click directly. The time dialog must still be visible
            // afterwards, and the test then hides it.
            m_Ws.OnUi(() => ClickControl(box.Controls.Cast<Control>().First(c => c is ButtonBase && c.Text == "OK")));
            Assert.True(m_Ws.OnUi(() => CWnd.GetControl(dialog).Visible), "the time dialog closed");
            m_Ws.OnUi(() => CWnd.ShowWindow(dialog, 0));
        }

        [Fact]
        public void TheSettingsHubOpensTheTextSettingsAndTheSavedSettingIsReadBack()
        {
            m_Ws.Click((CWnd*)Dlg, Module1.IDC_TAB_SETTINGS);
            CWnd* hub = (CWnd*)Module1.s_pHub;
            Assert.True(hub != null && m_Ws.OnUi(() => CWnd.GetControl(hub).Visible), "the settings page did not show the hub");
            m_Ws.Click(hub, 48027);
            TextSettings dialog = OpenForm<TextSettings>();
            // Before any control is changed, waits until the form's private request state reads
            // eReady and its record-lock flag is set.
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => Field<object>(dialog, "m_eCurrentRequest").ToString() == "eReady" && Field<bool>(dialog, "m_bRecordLocked"))));
            m_Ws.OnUi(() =>
            {
                // Unchecks the unlimited alarm option and sets the alarm picker to its current
                // date at 00:00:37, then presses OK.
                Field<CheckBox>(dialog, "m_chkAlarmUnlimited").Checked = false;
                DateTimePicker alarm = Field<DateTimePicker>(dialog, "m_pickerAlarm");
                alarm.Value = alarm.Value.Date.AddSeconds(37);
                ClickControl(Field<Control>(dialog, "m_btnOk"));
            });
            // The form is disposed on close, so a new instance is opened to read the saved value
            // back.
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => dialog.IsDisposed)), "the text settings did not close");

            m_Ws.Click(hub, 48027);
            dialog = OpenForm<TextSettings>();
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => Field<object>(dialog, "m_eCurrentRequest").ToString() == "eReady")));
            // TotalSeconds is 37 only if the value saved above came back from storage.
            Assert.Equal(37, m_Ws.OnUi(() => Field<DateTimePicker>(dialog, "m_pickerAlarm").Value.TimeOfDay.TotalSeconds));
            m_Ws.OnUi(() => ClickControl(Field<Control>(dialog, "m_btnCancel")));
            // Closes the hub and returns to the TV wall tab, where the other tests start.
            m_Ws.Click(hub, Module1.IDC_HUB_CLOSE);
            m_Ws.Click((CWnd*)Dlg, Module1.IDC_TAB_TVWALL);
        }

        [Fact]
        public void TheSavedLayoutComesBackOnReset()
        {
            CVirtualMatrixWorkstationDlg* dlg = Dlg;
            m_Ws.Click((CWnd*)dlg, Module1.IDC_TAB_TVWALL);
            Workstation.SwitchLive(NorthGate, WallLeft, 4);
            VirtualMatrixMonitor monitor = m_Ws.OnUi(() => dlg->m_cqLiveVideoArea.FindMonitor(WallLeft));
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => monitor.GetStreamAt(MQS_MonitorRect.MONITORRECT_ALL) != null && monitor.GetStreamAt(MQS_MonitorRect.MONITORRECT_ALL).devAddr.Equals(NorthGate))));
            // Saves the layout while North gate is live, then puts South entrance over it. Reset
            // must bring North gate back into rect 0.
            m_Ws.Click((CWnd*)dlg, Module1.IDC_SAVE_LAYOUT);
            Workstation.SwitchLive(SouthEntrance, WallLeft, 4);
            Assert.True(Workstation.Wait(() => SouthEntrance.Equals(Source(WallLeft))));
            m_Ws.Click((CWnd*)dlg, Module1.IDC_RESET_LAYOUT);
            Assert.True(Workstation.Wait(() => NorthGate.Equals(Source(WallLeft))), "the saved camera is not back on the monitor");
        }
    }
}
