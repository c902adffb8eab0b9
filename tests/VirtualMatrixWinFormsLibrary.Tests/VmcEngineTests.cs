/*
 * Checks the VMC engine, CqsVmcManager.Instance(), by sending it commands through VmcSession.Run,
 * which hands each command a CqsRequest and waits for the reply callback unless the command is
 * refused at once. Results are then read from three places: the monitor state from
 * CwsVirtualMatrix.GetMonitorState, events polled for a client registered through CwsCommon, and
 * the PC-RX's rect outputs from PcRxState. The engine and its state live for the whole process and
 * are shared by all tests, so most tests first put monitor M back into the 1x2 mode with SetMode.
 * Recording, which needs recording site settings in the database, and FPS are checked the same
 * way.
 */
using System;
using System.Reflection;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using PcRXWinForms;
using Xunit;

namespace VirtualMatrixWinFormsLibrary.Tests
{
    // 023's engine on the stand-ins: the commands reach the receiver, the VMC's monitor state, the
    // registered clients and the PC-RX (014) that shows the receiver's monitor.
    public unsafe class VmcEngineTests
    {
        /// <summary>
        /// Reading VmcSession.Instance when each test instance is built makes sure the session has
        /// started before any test body runs.
        /// </summary>
        private readonly VmcSession m_Session = VmcSession.Instance;
        /// <summary>
        /// This is the same address that VmcSession.SetLayout gives the configured monitor, so
        /// commands on it find a known monitor.
        /// </summary>
        private static readonly MQS_DeviceAddressBuffer MonitorM = VmcSession.Device(300, 6, 1);
        private static readonly MQS_DeviceAddressBuffer CameraA = VmcSession.Device(100, 1, 1);
        private static CqsVmcManager Vmc { get { return CqsVmcManager.Instance(); } }

        /// <summary>
        /// Both OK and NOT_CHANGED are accepted because an earlier test may already have left the
        /// monitor in eMode. Either way, the monitor ends up in that mode.
        /// </summary>
        private static void SetMode(MQS_MonitorMode eMode)
        {
            MQS_RESULT eResult = VmcSession.Run(r => Vmc.ChangeMode(MonitorM, eMode, MQS_MonitorRect.MONITORRECT_ALL, r));
            Assert.True(eResult == MQS_RESULT.MQS_OK || eResult == MQS_RESULT.MQS_RESULT_MONITOR_SETTINGS_WERE_NOT_CHANGED);
        }

        /// <summary>
        /// A new CwsVirtualMatrix is made on each call. The assertion makes a failed read fail the
        /// test at this point.
        /// </summary>
        private static CwsMonitorState State()
        {
            CwsMonitorState state = null;
            Assert.Equal(MQS_RESULT.MQS_OK, new CwsVirtualMatrix().GetMonitorState(MonitorM, ref state));
            return state;
        }

        // The PC-RX's rectangle of the receiver's monitor 1, and what its display output shows.
        private static ICqdDisplayOutputForRect.Output PcRxRect(uint nRect)
        {
            // This may return null until the PC-RX has built the rect, so callers test for null
            // before reading Started or Text.
            return PcRxState.Rect(1u, nRect);
        }

        [Fact]
        public void CameraSwitchedLiveOntoAMonitorRectIsInItsStateTheClientsEventsAndThePcRx()
        {
            SetMode(MQS_MonitorMode.MQS_MONITOR_MODE_1x2);
            CwsCommon common = new CwsCommon();
            // Registering before the switch queues the switch's MonitorStateChanged event for this
            // client. A returned id of 0 fails the test.
            uint nClient = common.RegisterForEvents();
            Assert.NotEqual(0u, nClient);

            // Rect indexes start at 1, so this is the first of the two rects of the 1x2 mode.
            Assert.Equal(MQS_RESULT.MQS_OK, VmcSession.Run(r => Vmc.SwitchLive(CameraA, VmcSession.MonitorAndRect(MonitorM, 1), 80, 0, r)));

            CwsMonitorState state = State();
            // aStreamTypes, aMonitorDisplays and aTexts are indexed by the same rect number that
            // was passed to MonitorAndRect.
            Assert.Equal(MQS_StreamType.LIVEVIDEO, state.aStreamTypes[1]);
            s_QS_DisplayOnMonitor display;
            state.aMonitorDisplays[1].Extract(&display);
            // The address read out of the display must be CameraA's: device id 1 and site part1
            // 100, as built by Device(100, 1, 1).
            Assert.Equal(1, ((s_QS_DeviceAddress*)((byte*)&display + 284))->nDeviceID);
            Assert.Equal(100, ((s_QS_DeviceAddress*)((byte*)&display + 284))->site.SiteID.part1);
            Assert.Null(state.aMonitorDisplays[2]);

            // Events of other types that are queued ahead of the wanted one are skipped. A null
            // result means the queue is empty, and the assertion below then fails.
            VmcEvent pEvent = Vmc.PollEvent(nClient);
            while (pEvent != null && pEvent.eType != VmcEvent.Type.MonitorStateChanged)
                pEvent = Vmc.PollEvent(nClient);
            Assert.NotNull(pEvent);
            Assert.True(pEvent.pMonitorAddress.Equals(MonitorM));
            Assert.Equal(MQS_StreamType.LIVEVIDEO, pEvent.pMonitorState.aStreamTypes[1]);

            // The PC-RX follows the VMC asynchronously, so Wait polls for up to 10 s. The rect is
            // tested for null before Started is read.
            Assert.True(VmcSession.Wait(() => PcRxRect(1) != null && PcRxRect(1).Started));
            // The first PC-RX monitor must have two rects, which matches the 1x2 mode.
            Assert.Equal(2u, PcrxOperations.Instance().GetNumberOfRects(System.Linq.Enumerable.First(PcrxOperations.Instance().PcrxMonitors)));
            Assert.Equal(MQS_RESULT.MQS_OK, common.UnRegisterForEvents(nClient));
        }

        [Fact]
        public void UnknownCameraOrMonitorAndARectOutsideTheModeAreRefused()
        {
            SetMode(MQS_MonitorMode.MQS_MONITOR_MODE_1x2);
            // The site and type are known, but device id 9 is not, so the camera is not found.
            Assert.Equal(MQS_RESULT.MQS_NOTFOUND, VmcSession.Run(r => Vmc.SwitchLive(VmcSession.Device(100, 1, 9), VmcSession.MonitorAndRect(MonitorM, 2), 80, 0, r)));
            Assert.Equal(MQS_RESULT.MQS_NOTFOUND, VmcSession.Run(r => Vmc.SwitchLive(CameraA, VmcSession.MonitorAndRect(VmcSession.Device(300, 6, 2), 1), 80, 0, r)));
            // Rect 3 is outside the 1..2 range of 1x2. This gives a parameter error, not a
            // not-found result.
            Assert.Equal(MQS_RESULT.MQS_PARAMERROR, VmcSession.Run(r => Vmc.SwitchLive(CameraA, VmcSession.MonitorAndRect(MonitorM, 3), 80, 0, r)));
            Assert.Equal(MQS_RESULT.MQS_NOTFOUND, VmcSession.Run(r => Vmc.ChangeMode(VmcSession.Device(300, 6, 2), MQS_MonitorMode.MQS_MONITOR_MODE_2x2, MQS_MonitorRect.MONITORRECT_ALL, r)));
        }

        [Fact]
        public void ModeChangeToQuadEmptiesTheMonitorIntoFourRectsAndARepeatChangesNothing()
        {
            SetMode(MQS_MonitorMode.MQS_MONITOR_MODE_1x2);
            // A camera on rect 2 gives the mode change below something to empty.
            Assert.Equal(MQS_RESULT.MQS_OK, VmcSession.Run(r => Vmc.SwitchLive(CameraA, VmcSession.MonitorAndRect(MonitorM, 2), 80, 0, r)));

            Assert.Equal(MQS_RESULT.MQS_OK, VmcSession.Run(r => Vmc.ChangeMode(MonitorM, MQS_MonitorMode.MQS_MONITOR_MODE_2x2, MQS_MonitorRect.MONITORRECT_ALL, r)));
            // Repeating the same mode change reports NOT_CHANGED and leaves the monitor as it is.
            // This test leaves M in 2x2; later tests' SetMode calls bring it back to 1x2.
            Assert.Equal(MQS_RESULT.MQS_RESULT_MONITOR_SETTINGS_WERE_NOT_CHANGED, VmcSession.Run(r => Vmc.ChangeMode(MonitorM, MQS_MonitorMode.MQS_MONITOR_MODE_2x2, MQS_MonitorRect.MONITORRECT_ALL, r)));
            CwsMonitorState state = State();
            Assert.Equal(MQS_MonitorMode.MQS_MONITOR_MODE_2x2, state.eMode);
            Assert.All(state.aMonitorDisplays, d => Assert.Null(d));

            Assert.Equal(MQS_RESULT.MQS_OK, VmcSession.Run(r => Vmc.SwitchLive(CameraA, VmcSession.MonitorAndRect(MonitorM, 4), 80, 0, r)));
            // GetNumberOfRects maps the mode to its rect count: 2x2 gives 4, so rect 4 is the last
            // valid one and rect 5 is refused below.
            Assert.Equal(4u, CqsVmcManager.GetNumberOfRects(State().eMode));
            Assert.True(VmcSession.Wait(() => PcRxRect(4) != null && PcRxRect(4).Started));
            Assert.Equal(MQS_RESULT.MQS_PARAMERROR, VmcSession.Run(r => Vmc.SwitchLive(CameraA, VmcSession.MonitorAndRect(MonitorM, 5), 80, 0, r)));
        }

        [Fact]
        public void TextOnARectIsShownAndClearedByClearOrAfterItsDuration()
        {
            SetMode(MQS_MonitorMode.MQS_MONITOR_MODE_1x2);
            MQS_MonitorAndRectBuffer rect1 = VmcSession.MonitorAndRect(MonitorM, 1);
            // Clearing free text when none is shown on the rect answers NOTFOUND.
            Assert.Equal(MQS_RESULT.MQS_NOTFOUND, VmcSession.Run(r => Vmc.ClearTextOffMonitor(rect1, MQS_TextType.TEXTTYPE_FREE, r)));
            // With a duration of 0, the text here stays until it is cleared.
            Assert.Equal(MQS_RESULT.MQS_OK, VmcSession.Run(r => Vmc.DisplayFreeText(rect1, "Gate closed", 0, r)));
            Assert.Equal("Gate closed", State().aTexts[1]);
            Assert.True(VmcSession.Wait(() => PcRxRect(1) != null && PcRxRect(1).Text == "Gate closed"));
            Assert.Equal(MQS_RESULT.MQS_OK, VmcSession.Run(r => Vmc.ClearTextOffMonitor(rect1, MQS_TextType.TEXTTYPE_FREE, r)));
            Assert.Null(State().aTexts[1]);

            // A duration of 1 makes the text expire after about a second. Both the VMC state and
            // the PC-RX text must then become null within Wait's 10 s.
            Assert.Equal(MQS_RESULT.MQS_OK, VmcSession.Run(r => Vmc.DisplayFreeText(rect1, "Back soon", 1, r)));
            Assert.Equal("Back soon", State().aTexts[1]);
            Assert.True(VmcSession.Wait(() => PcRxRect(1).Text == "Back soon"));
            Assert.True(VmcSession.Wait(() => State().aTexts[1] == null));
            Assert.True(VmcSession.Wait(() => PcRxRect(1).Text == null));
        }

        [Fact]
        public void RecordingStartsAndStopsOnTheRecordingSitesDatabase()
        {
            CqsDBSettingsManager settings = Vmc.DBSettingsManager;
            CwsRecordingSiteSettings site = null;
            int nKey = 0;
            // Each write is preceded by its own GetRecordingSiteSettingsForUpdate, which supplies
            // the key that the write is passed. Writing empty settings first makes StartRecording
            // answer NOTFOUND.
            Assert.Equal(MQS_RESULT.MQS_OK, settings.GetRecordingSiteSettingsForUpdate(ref site, ref nKey));
            site = new CwsRecordingSiteSettings();
            Assert.Equal(MQS_RESULT.MQS_OK, settings.SetRecordingSiteSettings(site, nKey));
            Assert.Equal(MQS_RESULT.MQS_NOTFOUND, VmcSession.Run(r => Vmc.StartRecording(r)));

            Assert.Equal(MQS_RESULT.MQS_OK, settings.GetRecordingSiteSettingsForUpdate(ref site, ref nKey));
            site = new CwsRecordingSiteSettings();
            site.siteName = "Site North";
            // This is the same site type value that VmcSession.Device gives sites other than 300.
            site.siteType = (MQS_SiteType)1014;
            s_QS_SiteID id = new s_QS_SiteID();
            id.part1 = 100;
            id.part2 = 1;
            site.siteId = new MQS_SiteIDBuffer();
            site.siteId.Fill(&id);
            Assert.Equal(MQS_RESULT.MQS_OK, settings.SetRecordingSiteSettings(site, nKey));

            Assert.Equal(MQS_RESULT.MQS_OK, VmcSession.Run(r => Vmc.StartRecording(r)));
            Assert.Equal(CqsStreamsManager.Status.Started, Vmc.StreamsManager.RecordingStatus);
            Assert.Equal(MQS_RESULT.MQS_OK, VmcSession.Run(r => Vmc.StopRecording(r)));
            Assert.Equal(CqsStreamsManager.Status.Stopped, Vmc.StreamsManager.RecordingStatus);
            // A second stop, made after recording has already stopped, is refused with NOTVALID.
            Assert.Equal(MQS_RESULT.MQS_NOTVALID, VmcSession.Run(r => Vmc.StopRecording(r)));
        }

        [Fact]
        public void FpsStartAndStopReachTheVmcSession()
        {
            // The state object is read once, and its Fps is checked after each call. The
            // assertions depend on it reflecting changes made after it was fetched.
            RecorderState session = QsApi.CqRecorder_GetState(Vmc.Recorder->pRecorder);
            Vmc.StartFPS();
            Assert.True(session.Fps);
            Vmc.StopFPS();
            Assert.False(session.Fps);
        }

        [Fact]
        public void AnUnregisteredClientHasNoMoreEventsQueued()
        {
            SetMode(MQS_MonitorMode.MQS_MONITOR_MODE_1x2);
            CwsCommon common = new CwsCommon();
            uint nClient = common.RegisterForEvents();
            // Unregistering before the switch means the switch's event must not be queued for this
            // id. A second unregister of the same id answers NOTFOUND.
            Assert.Equal(MQS_RESULT.MQS_OK, common.UnRegisterForEvents(nClient));
            Assert.Equal(MQS_RESULT.MQS_OK, VmcSession.Run(r => Vmc.SwitchLive(CameraA, VmcSession.MonitorAndRect(MonitorM, 2), 80, 0, r)));
            Assert.Null(Vmc.PollEvent(nClient));
            Assert.Equal(MQS_RESULT.MQS_NOTFOUND, common.UnRegisterForEvents(nClient));
        }
    }
}
