/*
 * Checks the free-text dialog (TextControl) and playback of a recording on monitor M through the
 * VMC that VmcSession started. Every form and control is made and touched on the session's UI
 * thread through OnUi. The test thread meanwhile polls with VmcSession.Wait, and each poll that
 * reads a control goes through OnUi as well. Private controls of the dialog are reached by
 * reflection through Field. Effects are checked in the VMC's monitor state through State(), and
 * for playback through the frame times and end-of-file events of a CqwPlayback preview that shares
 * its stream with a PlaybackManager bar.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using WinFormEx;
using Xunit;

namespace VirtualMatrixWinFormsLibrary.Tests
{
    // The text dialog and the VMC playback (bar, commands, preview) on the VmcSession's VMC, monitor M split 1x2.
    public unsafe class VmcTextAndPlaybackTests
    {
        /// <summary>
        /// Reading the shared session here makes sure the UI thread, PC-RX and VMC are running
        /// before a test body starts.
        /// </summary>
        private readonly VmcSession m_Session = VmcSession.Instance;
        private static readonly MQS_DeviceAddressBuffer MonitorM = VmcSession.Device(300, 6, 1);

        private T OnUi<T>(Func<T> work)
        {
            return m_Session.OnUi(work);
        }

        private static CwsMonitorState State()
        {
            CwsMonitorState state = null;
            Assert.Equal(MQS_RESULT.MQS_OK, new CwsVirtualMatrix().GetMonitorState(MonitorM, ref state));
            return state;
        }

        /// <summary>
        /// This writes back only the free-text entry. With bUnlimited true, text stays until it is
        /// cleared; with false and nSeconds 1, the test expects it to vanish after about a second.
        /// </summary>
        private static void SetFreeTextDuration(bool bUnlimited, uint nSeconds)
        {
            CqsDBSettingsManager settings = CqsVmcManager.Instance().DBSettingsManager;
            CwsTextSettings[] aSettings = null;
            int nKey = 0;
            Assert.Equal(MQS_RESULT.MQS_OK, settings.GetTextSettingsForUpdate(ref aSettings, ref nKey));
            CwsTextSettings free = new CwsTextSettings();
            free.eTextType = MQS_TextType.TEXTTYPE_FREE;
            free.bDisplay = true;
            free.bUnlimited = bUnlimited;
            free.nDurationSeconds = nSeconds;
            Assert.Equal(MQS_RESULT.MQS_OK, settings.SetTextSettings(new[] { free }, nKey));
        }

        // A button of the dialog clicked once the dialog can take the click (shown, enabled).
        private void Click(Form dialog, string name)
        {
            // CanSelect is true only once the button and its parents are visible and enabled, so
            // the click waits until the dialog can take it.
            Assert.True(VmcSession.Wait(() => OnUi(() => Field<Button>(dialog, name).CanSelect)));
            OnUi(() => { Field<Button>(dialog, name).PerformClick(); return 0; });
        }

        private static T Field<T>(object o, string name)
        {
            // Only non-public instance fields declared on the object's own type are found. A wrong
            // name, or a field of a base class, gives null here and then a NullReferenceException.
            return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void TextTypedInTheTextDialogIsShownOnTheMonitorRectAndClearedByClearOrAfterItsDuration()
        {
            // The result is not asserted, so NOT_CHANGED from a monitor that is already 1x2 is
            // accepted too.
            VmcSession.Run(r => CqsVmcManager.Instance().ChangeMode(MonitorM, MQS_MonitorMode.MQS_MONITOR_MODE_1x2, MQS_MonitorRect.MONITORRECT_ALL, r));
            SetFreeTextDuration(true, 0);
            VirtualMatrixMonitor.MonitorData data = new VirtualMatrixMonitor.MonitorData();
            data.devAddr = MonitorM;
            data.Mode = MQS_MonitorMode.MQS_MONITOR_MODE_1x2;
            data.monitorName = "Wall left";
            TextControl dialog = null;
            VirtualMatrixMonitor monitor = null;
            OnUi(() =>
            {
                monitor = new VirtualMatrixMonitor(data, VirtualMatrixMonitor.MonitorType.General, VirtualMatrixMonitor.MonitorSize.Regular);
                // Rect 1 is selected, so the dialog's text goes to the rect that the test reads as
                // aTexts[1].
                monitor.SelectedRectangle = MQS_MonitorRect.MONITOR_RECT_1;
                dialog = new TextControl(VmcSession.Attributes(), null, IntPtr.Zero);
                dialog.TextMonitor = monitor;
                dialog.Show();
                return 0;
            });
            // The assignment expression returns the string, which makes the lambda a Func<string>
            // as OnUi needs.
            OnUi(() => Field<TextBox>(dialog, "m_text").Text = "Gate closed");
            Click(dialog, "m_btnSend");
            Assert.True(VmcSession.Wait(() => State().aTexts[1] == "Gate closed"));
            // The next click waits until the dialog is enabled again after the send.
            Assert.True(VmcSession.Wait(() => OnUi(() => dialog.Enabled)));

            Click(dialog, "m_btnClear");
            Assert.True(VmcSession.Wait(() => State().aTexts[1] == null));

            // Switching to a one-second duration lets the expiry below be seen well within Wait's
            // 10 s.
            SetFreeTextDuration(false, 1);
            OnUi(() => Field<TextBox>(dialog, "m_text").Text = "Back soon");
            Click(dialog, "m_btnSend");
            Assert.True(VmcSession.Wait(() => State().aTexts[1] == "Back soon"));
            Assert.True(VmcSession.Wait(() => State().aTexts[1] == null));

            // A macro runs on the monitor, which forbids switching over it: the check refuses the text.
            VirtualMatrixMonitor.MonitorStream macro = new VirtualMatrixMonitor.MonitorStream();
            macro.devAddr = VmcSession.Device(100, 1, 2);
            macro.eStreamType = MQS_StreamType.LIVEVIDEO_BY_MACRO;
            OnUi(() => { monitor.AssignDeviceToSelectedArea(macro, true, MQS_MonitorRect.MONITOR_RECT_1); return 0; });
            Assert.True(VmcSession.Wait(() => OnUi(() => Field<Button>(dialog, "m_btnSend").CanSelect)));
            // The click is posted with BeginInvoke so the test thread is not held while the
            // message box it opens is up. The box is then found by polling and closed.
            m_Session.Ui.BeginInvoke((MethodInvoker)(() => Field<Button>(dialog, "m_btnSend").PerformClick()));
            Assert.True(VmcSession.Wait(() => OnUiOpenBox() != null));
            OnUi(() => { OnUiOpenBox().Close(); return 0; });
            // The refused text never reached the VMC, so rect 1 still has no text.
            Assert.Null(State().aTexts[1]);
            OnUi(() => { dialog.Close(); return 0; });
        }

        private Form OnUiOpenBox()
        {
            // The search runs on the UI thread and returns null while no VelverioMsgBox is open,
            // which is why the caller polls it.
            return (Form)m_Session.Ui.Invoke((Func<Form>)(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is VelverioMsgBox)));
        }

        [Fact]
        public void ARecordingOnAMonitorRectPlaysPausesStepsAndReportsItsEnd()
        {
            // Mode and layout settings are reset because earlier tests may have changed them. The
            // VirtualMatrixLayout built next reads monitor M from these settings.
            VmcSession.Run(r => CqsVmcManager.Instance().ChangeMode(MonitorM, MQS_MonitorMode.MQS_MONITOR_MODE_1x2, MQS_MonitorRect.MONITORRECT_ALL, r));
            VmcSession.SetLayout();
            VirtualMatrixLayout layout = null;
            VirtualMatrixMonitor.MonitorStream stream = null;
            MQS_RESULT? eSwitched = null;
            OnUi(() =>
            {
                layout = new VirtualMatrixLayout(VmcSession.Attributes(), null);
                // Only the result of the PlaybackSwitch operation is kept; completions of other
                // operation types are ignored.
                layout.OperationCompleted += (eType, pInfo) => { if (eType == VirtualMatrixLayout.OperationType.PlaybackSwitch) eSwitched = pInfo.eOperationResult; };
                layout.PlaybackHandleChanged += (p, s) => stream = s;
                return 0;
            });
            VirtualMatrixMonitor monitor = null;
            // The layout fills in its monitors after it is built, so the lookup is repeated, and
            // the monitor found is kept from inside the condition.
            Assert.True(VmcSession.Wait(() => (monitor = OnUi(() => layout.FindMonitor(MonitorM))) != null));

            s_QS_DBInformation dbInfo = new s_QS_DBInformation();
            NativeArena.PutString((byte*)&dbInfo + 260, "NorthDB", 256);
            s_QS_SiteID site = new s_QS_SiteID();
            site.part1 = 100;
            site.part2 = 1;
            s_QS_DeviceAddress camera;
            // The recorded camera is the site-100 camera with id 1, the same device as CameraA in
            // the engine tests.
            VmcSession.Device(100, 1, 1).Extract(&camera);
            VirtualMatrixMonitor.MonitorPlaybackRequest request = new VirtualMatrixMonitor.MonitorPlaybackRequest();
            request.pDbInfo = &dbInfo;
            request.eSiteType = (e_QS_SiteType)1014;
            request.pSiteId = &site;
            request.pDeviceAddress = &camera;
            request.strDeviceName = "North gate";
            s_QS_Time* pStart = (s_QS_Time*)NativeArena.Alloc(sizeof(s_QS_Time));
            QsApi.PutTime(pStart, new DateTime(2026, 1, 10, 11, 59, 50));
            Assert.True(OnUi(() => layout.AssignPlaybackDevice(monitor, request, pStart, false)));
            // Both the switch result and the new stream handle must have arrived before the
            // stream's context is used below.
            Assert.True(VmcSession.Wait(() => eSwitched != null && stream != null));
            Assert.Equal(MQS_RESULT.MQS_OK, eSwitched);
            Assert.Equal(MQS_StreamType.PLAYBACK, State().aStreamTypes[1]);

            DateTime? frameTime = null;
            uint nEnded = 0;
            PlaybackManager bar = null;
            CqwPlayback preview = null;
            OnUi(() =>
            {
                Form host = new Form();
                bar = new PlaybackManager(null, VmcSession.Attributes());
                // The bar and the preview get the same stream context, so the bar's speed and step
                // commands act on the stream the preview shows.
                bar.SetPlaybackHandle(stream.nStreamContext);
                bar.Dock = DockStyle.Bottom;
                preview = new CqwPlayback(null, stream.nStreamContext);
                preview.Dock = DockStyle.Fill;
                preview.OnFrameDetails += (pDetails, p) => frameTime = QsApi.GetTime(&pDetails->time);
                // The handle is recorded before end-of-file is forwarded to the bar. The test then
                // expects the bar's speed values to read empty.
                preview.OnEndOfFile += (nHandle, p) => { nEnded = nHandle; bar.OnEndOfFile(nHandle); };
                host.Controls.Add(preview);
                host.Controls.Add(bar);
                host.Show();
                return 0;
            });
            // The first frame reported must carry exactly the requested start time.
            Assert.True(VmcSession.Wait(() => frameTime == new DateTime(2026, 1, 10, 11, 59, 50)));

            OnUi(() => { bar.SetPlaybackSpeed(1, 200); return 0; });
            // The speed is read back as the two arguments joined by a semicolon: (1, 200) gives
            // "1;200", and (0, 0), the pause, gives an empty string.
            Assert.True(VmcSession.Wait(() => OnUi(() => bar.CurrentPlaybackSpeedValues) == "1;200"));
            Assert.True(VmcSession.Wait(() => frameTime > new DateTime(2026, 1, 10, 11, 59, 50)));
            OnUi(() => { bar.SetPlaybackSpeed(0, 0); return 0; });
            Assert.True(VmcSession.Wait(() => OnUi(() => bar.CurrentPlaybackSpeedValues) == ""));
            // The pause lets the last frame reported before it settle in frameTime, so the step is
            // measured from a stable value.
            Thread.Sleep(200);
            DateTime paused = frameTime.Value;
            OnUi(() => { bar.MoveFrame(e_QS_MoveType.e_QS_MoveNext); return 0; });
            // One step forward from a paused time t must report t plus one second.
            Assert.True(VmcSession.Wait(() => frameTime == paused.AddSeconds(1)));

            OnUi(() => { bar.SetPlaybackSpeed(1, 600); return 0; });
            Assert.True(VmcSession.Wait(() => nEnded == stream.nStreamContext));
            // The recording ends on a frame ten seconds after the requested start time.
            Assert.Equal(new DateTime(2026, 1, 10, 12, 0, 0), frameTime);
            Assert.True(VmcSession.Wait(() => OnUi(() => bar.CurrentPlaybackSpeedValues) == ""));
            OnUi(() => { preview.FindForm().Close(); return 0; });
        }
    }
}
