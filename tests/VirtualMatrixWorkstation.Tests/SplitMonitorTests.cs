using System.Drawing;
using System.Reflection;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using VirtualMatrixWinFormsLibrary;
using Xunit;

namespace VirtualMatrixWorkstation.Tests
{
    // On a monitor split in nine, the part clicked is the one the main dialog's Stop stops.
    public unsafe class SplitMonitorTests
    {
        private readonly Workstation m_Ws = Workstation.Instance;
        /// <summary>
        /// One static address, so every step and the cleanup in finally act on the same wall
        /// monitor.
        /// </summary>
        private static readonly MQS_DeviceAddressBuffer WallRight = Workstation.Device(300, 6, 2);

        // The monitor's split set with the Layouts dialog's button, once the monitor is selected with a click.
        private void SetSplit(VirtualMatrixMonitor monitor, uint nButton)
        {
            // The dialog pointer is read once here; every click in this helper goes through it.
            CVirtualMatrixWorkstationDlg* dlg = m_Ws.Dlg;
            // The monitor's size is read on the UI thread. Clicking its centre selects the whole
            // monitor, not a part.
            m_Ws.ClickAt(monitor, m_Ws.OnUi(() => new Point(monitor.Width / 2, monitor.Height / 2)));
            // Layouts acts on the selected monitor, so the button must not be pressed before the
            // selection has reached the live video area.
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => dlg->m_cqLiveVideoArea.SelectedMonitor == monitor)));
            m_Ws.Click((CWnd*)dlg, Module1.IDC_LAYOUTS);
            m_Ws.Click((CWnd*)Module1.s_pRectsDialog, nButton);
            // The Layouts dialog is hidden, not destroyed: the next SetSplit clicks the same
            // Module1.s_pRectsDialog.
            m_Ws.OnUi(() => CWnd.ShowWindow((CWnd*)Module1.s_pRectsDialog, 0));
        }

        [Fact]
        public void StopStopsTheClickedPartOfASplitMonitor()
        {
            CVirtualMatrixWorkstationDlg* dlg = m_Ws.Dlg;
            // The TV wall tab is opened first so that FindMonitor can look up the wall monitor in
            // the live video area.
            m_Ws.Click((CWnd*)dlg, Module1.IDC_TAB_TVWALL);
            VirtualMatrixMonitor monitor = m_Ws.OnUi(() => dlg->m_cqLiveVideoArea.FindMonitor(WallRight));
            SetSplit(monitor, 5538);
            try
            {
                // Both sides must agree: the server's mode is no longer SINGLE, and the UI monitor
                // shows that same mode. Only then are streams switched into the parts.
                Assert.True(Workstation.Wait(() => Workstation.State(WallRight).eMode != MQS_MonitorMode.SINGLE && m_Ws.OnUi(() => monitor.Data.Mode) == Workstation.State(WallRight).eMode), "the monitor is not split");
                // Part 1 gets a camera only as a control; it must still be live after Stop.
                Workstation.SwitchLive(Workstation.Device(100, 1, 1), WallRight, 4, 1);
                Workstation.SwitchLive(Workstation.Device(200, 1, 1), WallRight, 4, 5);
                // Both streams must be shown on the UI before the click, or the click could select
                // an empty part.
                Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => monitor.GetStreamAt(MQS_MonitorRect.MONITOR_RECT_1) != null && monitor.GetStreamAt((MQS_MonitorRect)5) != null)));

                // GetTotalRect is not public and is reached by reflection. If it is renamed,
                // GetMethod returns null and this fails at run time, not at compile time.
                RectangleF middle = m_Ws.OnUi(() => (RectangleF)typeof(VirtualMatrixMonitor).GetMethod("GetTotalRect", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(monitor, new object[] { (MQS_MonitorRect)5 }));
                // The click goes to the centre of part 5, in the monitor's own coordinates.
                m_Ws.ClickAt(monitor, new Point((int)(middle.X + middle.Width / 2), (int)(middle.Y + middle.Height / 2)));
                Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => monitor.SelectedRectangle) == (MQS_MonitorRect)5), "the clicked part is not the selected one");
                m_Ws.Click((CWnd*)dlg, Module1.IDC_STOP);

                Assert.True(Workstation.Wait(() => Workstation.State(WallRight).aStreamTypes[5] != MQS_StreamType.LIVEVIDEO), "the middle part still shows its camera");
                Assert.Equal(MQS_StreamType.LIVEVIDEO, Workstation.State(WallRight).aStreamTypes[1]);
            }
            finally
            {
                // Cleanup runs even when an assert fails, so later tests find no live streams and
                // an unsplit monitor.
                m_Ws.Click((CWnd*)dlg, Module1.IDC_STOP_ALL);
                // This button returns the monitor to a single view, as the wait below requires.
                SetSplit(monitor, 5536);
                Assert.True(Workstation.Wait(() => Workstation.State(WallRight).eMode == MQS_MonitorMode.SINGLE));
            }
        }
    }
}
