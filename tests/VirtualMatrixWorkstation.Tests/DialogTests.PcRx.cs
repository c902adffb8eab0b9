using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using VirtualMatrixWinFormsLibrary;
using VirtualMatrixWinFormsLibrary.Tests;
using Xunit;

namespace VirtualMatrixWorkstation.Tests
{
    // A camera dropped on the PC-RX's window of a monitor of the layout.
    public unsafe partial class DialogTests
    {
        [Fact]
        public void ACameraDroppedOnThePcRxWindowGoesLiveOnTheRectUnderThePointAtTheRequestedQuality()
        {
            CWnd* quality = PressQuality(49009);
            m_Ws.OnUi(() => CWnd.ShowWindow(quality, 0));
            m_Ws.Click((CWnd*)Dlg, Module1.IDC_LAYOUTS);
            CWnd* rects = (CWnd*)Module1.s_pRectsDialog;
            try
            {
                m_Ws.Click(rects, 5537);
                Assert.True(Workstation.Wait(() => Workstation.State(WallLeft).eMode == MQS_MonitorMode.MQS_MONITOR_MODE_2x2), "the VMC's monitor is not in four rects");
                // A display on the monitor (at the requested quality, which the layout shows) splits the PC-RX's window
                // (the receiver's first monitor) into its four rects.
                Workstation.SwitchLive(NorthParking, WallLeft, 7, 1);
                Assert.True(Workstation.Wait(() => PcRxState.Rect(1, 4) != null), "the PC-RX's window is not split");

                // North gate dragged from the site tree onto the PC-RX's window below the main dialog, in its lower right rect.
                PcrxMonitor pcrx = m_Ws.OnUi(() => PcrxOperations.Instance().PcrxMonitors.First());
                Point from = Point.Empty, to = Point.Empty;
                m_Ws.OnUi(() =>
                {
                    Form main = (Form)CWnd.GetControl((CWnd*)Dlg);
                    main.Activate();
                    TreeNode node = Workstation.Find(Dlg->m_liveTVWallWidget, "North gate");
                    from = node.TreeView.PointToScreen(new Point(node.Bounds.Left + 10, node.Bounds.Top + node.Bounds.Height / 2));
                    to = pcrx.PointToScreen(new Point(pcrx.Width * 3 / 4, (pcrx.PointToClient(new Point(0, main.Bottom)).Y + pcrx.Height) / 2));
                });
                Workstation.Drag(from, to);
                Assert.True(Workstation.Wait(() => NorthGate.Equals(Source(WallLeft, 4) ?? WallLeft)), "the VMC's monitor does not show the dropped camera in its fourth rect");
                Assert.Equal(7u, Workstation.Quality(WallLeft, 4));
                Point at = m_Ws.OnUi(() => pcrx.PointToClient(to));
                Assert.True(Workstation.Wait(() => PcRxState.Rect(1, 4).Started), "the PC-RX's rect shows nothing");
                tagRECT shown = PcRxState.Rect(1, 4).Rect;
                Assert.True(at.X >= shown.left && at.X < shown.right && at.Y >= shown.top && at.Y < shown.bottom, "the drop point is outside the PC-RX's rect");
            }
            finally
            {
                m_Ws.Click(rects, 5536);
                Assert.True(Workstation.Wait(() => Workstation.State(WallLeft).eMode == MQS_MonitorMode.SINGLE));
                m_Ws.OnUi(() => CWnd.ShowWindow(rects, 0));
            }
        }
    }
}
