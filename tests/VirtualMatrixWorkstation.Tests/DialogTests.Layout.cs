/*
 * Drives the workstation's main dialog (Dlg) and its rects dialog to check three things. Reset
 * layout brings back a saved four-rect monitor with its mode, cameras and camera names. Choosing a
 * playback time for another camera replaces the recording in the playback window. A camera dragged
 * onto a monitor runs at the quality pressed beforehand. Dialog controls are reached only through
 * m_Ws on its UI thread, and every effect is awaited with Workstation.Wait, both in the VMC's
 * monitor state and in the layout's VirtualMatrixMonitor.
 */
using System;
using ApiWinFormsBase;
using LorraVel.ManagedUtil;
using VirtualMatrixWinFormsLibrary;
using Xunit;

namespace VirtualMatrixWorkstation.Tests
{
    // A four-rect monitor's mode, streams and camera names after Reset layout, a playback that replaces the
    // one playing, the quality of a camera dropped on a monitor.
    public unsafe partial class DialogTests
    {
        private static readonly MQS_DeviceAddressBuffer NorthParking = Workstation.Device(100, 1, 2);
        private static readonly MQS_DeviceAddressBuffer WallRight = Workstation.Device(300, 6, 2);

        /// <summary>
        /// This is true only when the rect has a stream whose address equals the camera and whose
        /// name is the given name. It is evaluated on the UI thread.
        /// </summary>
        private bool Shows(VirtualMatrixMonitor monitor, int nRect, MQS_DeviceAddressBuffer camera, string name)
        {
            return m_Ws.OnUi(() => monitor.GetStreamAt((MQS_MonitorRect)nRect) != null && monitor.GetStreamAt((MQS_MonitorRect)nRect).devAddr.Equals(camera) && monitor.GetStreamAt((MQS_MonitorRect)nRect).devName == name);
        }

        [Fact]
        public void AFourRectMonitorGetsItsModeStreamsAndNamesBackOnReset()
        {
            VirtualMatrixMonitor monitor = SelectWallLeft();
            m_Ws.Click((CWnd*)Dlg, Module1.IDC_LAYOUTS);
            CWnd* rects = (CWnd*)Module1.s_pRectsDialog;
            try
            {
                // The wait after this click expects the layout's monitor to show the 2x2 mode.
                m_Ws.Click(rects, 5537);
                Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => monitor.Data.Mode == MQS_MonitorMode.MQS_MONITOR_MODE_2x2)), "the layout does not show four rects");
                Workstation.SwitchLive(NorthGate, WallLeft, 4, 1);
                Workstation.SwitchLive(NorthParking, WallLeft, 4, 4);
                Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => monitor.GetStreamAt((MQS_MonitorRect)4) != null)));
                // The layout is saved while both cameras are on it, before the monitor returns to
                // one rect, so Reset has something to restore.
                m_Ws.Click((CWnd*)Dlg, Module1.IDC_SAVE_LAYOUT);
                m_Ws.Click(rects, 5536);
                Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => monitor.Data.Mode == MQS_MonitorMode.SINGLE)), "the monitor is not back in one rect");

                m_Ws.Click((CWnd*)Dlg, Module1.IDC_RESET_LAYOUT);
                // A null source is replaced by WallLeft, which never equals a camera. Until the
                // camera arrives, the comparison is simply false and the wait goes on.
                Assert.True(Workstation.Wait(() => NorthGate.Equals(Source(WallLeft, 1) ?? WallLeft) && NorthParking.Equals(Source(WallLeft, 4) ?? WallLeft)), "the VMC's monitor does not show the saved cameras");
                Assert.True(Workstation.Wait(() => Shows(monitor, 1, NorthGate, "North gate") && Shows(monitor, 4, NorthParking, "North parking")), "the layout does not show the saved cameras by name");
            }
            finally
            {
                // Returning to one rect and hiding the rects dialog in finally means later tests
                // start from a single-rect WallLeft even when an assertion failed.
                m_Ws.Click(rects, 5536);
                Assert.True(Workstation.Wait(() => Workstation.State(WallLeft).eMode == MQS_MonitorMode.SINGLE));
                m_Ws.OnUi(() => CWnd.ShowWindow(rects, 0));
            }
        }

        [Fact]
        public void APlaybackTimeOfAnotherCameraReplacesThePlayingRecording()
        {
            CqwVideoArea area = m_Ws.OnUi(() => Dlg->m_cqPlaybackVideoArea);
            ChoosePlaybackTime(new DateTime(2026, 1, 10, 9, 0, 0));
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => area.GetVideoWindow(0) is CqwPlaybackVideo && ((CqwPlaybackVideo)area.GetVideoWindow(0)).IsPlaying() && area.GetVideoWindow(0).GetDeviceName() == "North gate")), "North gate's recording does not play");
            // The same video window 0 must now play South entrance, which shows the new recording
            // took the place of the old one.
            ChoosePlaybackTime(new DateTime(2026, 1, 11, 20, 1, 0), SouthEntrance, "South entrance");
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => area.GetVideoWindow(0) is CqwPlaybackVideo && ((CqwPlaybackVideo)area.GetVideoWindow(0)).IsPlaying() && area.GetVideoWindow(0).GetDeviceName() == "South entrance")), "South entrance's recording does not play");
        }

        [Fact]
        public void ACameraDroppedOnAMonitorRunsAtTheRequestedQuality()
        {
            Workstation.SwitchLive(SouthEntrance, WallRight, 1);
            CWnd* quality = PressQuality(49009);
            // The window returned by PressQuality is hidden before the drag.
            m_Ws.OnUi(() => CWnd.ShowWindow(quality, 0));

            m_Ws.DragOntoMonitor("North parking", WallRight);
            // This uses the same null-to-monitor replacement as above, so the wait continues until
            // a source is present.
            Assert.True(Workstation.Wait(() => NorthParking.Equals(Source(WallRight) ?? WallRight)), "the dropped camera is not on the monitor");
            Assert.Equal(7u, Workstation.Quality(WallRight, 0));
        }
    }
}
