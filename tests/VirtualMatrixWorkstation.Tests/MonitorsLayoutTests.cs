using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using VirtualMatrixWinFormsLibrary;
using VirtualMatrixWinFormsLibrary.Tests;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestCollectionOrderer("VirtualMatrixWorkstation.Tests.FreshStartFirst", "VirtualMatrixWorkstation.Tests")]

namespace VirtualMatrixWorkstation.Tests
{
    /// <summary>The monitors layout test runs first: it needs the workstation as a fresh start leaves it.</summary>
    public sealed class FreshStartFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName.Contains(typeof(MonitorsLayoutTests).Name) ? 0 : 1);
        }
    }

    // Issue 40: from a fresh start the user puts the receiver's monitors on the TV wall through the hub's Monitors
    // layout dialog, with the mouse only, and switches a camera onto each.
    public unsafe class MonitorsLayoutTests
    {
        private readonly Workstation m_Ws = Workstation.Fresh;

        private Point Center(Control c)
        {
            return m_Ws.OnUi(() => new Point(c.Width / 2, c.Height / 2));
        }

        private static T Named<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        // A site tree's node dragged onto a point of a control.
        private void DragNode(Control tree, string text, Control target, Point at)
        {
            Point from = Point.Empty, to = Point.Empty;
            m_Ws.OnUi(() =>
            {
                TreeNode node = Workstation.Find(tree, text);
                from = node.TreeView.PointToScreen(new Point(node.Bounds.Left + 10, node.Bounds.Top + node.Bounds.Height / 2));
                to = target.PointToScreen(at);
            });
            Workstation.Drag(from, to);
        }

        [Fact]
        public void TwoMonitorsDraggedOntoTheLayoutInTheHubReachTheTvWallAndTakeACameraEach()
        {
            CVirtualMatrixWorkstationDlg* dlg = m_Ws.Dlg;
            VirtualMatrixLayout wall = m_Ws.OnUi(() => dlg->m_cqLiveVideoArea);
            Assert.Equal(0, m_Ws.OnUi(() => wall.GetMonitorsCount()));

            Control settingsTab = m_Ws.OnUi(() => CWnd.GetControl(CWnd.GetDlgItem((CWnd*)dlg, (int)Module1.IDC_TAB_SETTINGS)));
            m_Ws.ClickAt(settingsTab, Center(settingsTab));
            Assert.True(Workstation.Wait(() => Module1.s_pHub != null && m_Ws.OnUi(() => CWnd.GetControl((CWnd*)Module1.s_pHub).Visible)), "the settings page did not show the hub");
            Control layoutButton = m_Ws.OnUi(() => CWnd.GetControl(CWnd.GetDlgItem((CWnd*)Module1.s_pHub, 48028)));
            m_Ws.ClickAt(layoutButton, Center(layoutButton));
            LayoutSettingsForm dialog = null;
            Assert.True(Workstation.Wait(() => (dialog = m_Ws.OnUi(() => Application.OpenForms.OfType<LayoutSettingsForm>().FirstOrDefault(f => f.Visible))) != null), "the monitors layout did not open");
            Control tree = m_Ws.OnUi(() => Named<Control>(dialog, "siteTree"));
            Control layout = m_Ws.OnUi(() => Named<Control>(dialog, "settingsControl"));
            Control localAccess = m_Ws.OnUi(() => Named<Control>(dialog, "chkLocalAccess"));
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => Workstation.Find(tree, "Wall right") != null)), "the PC-RX sites show no monitors");

            // Each monitor dropped on the layout is selected there, and gets local access.
            string[] names = { "Wall left", "Wall right" };
            for (int i = 0; i < names.Length; i++)
            {
                Point at = new Point(40 + 150 * i, 40);
                DragNode(tree, names[i], layout, at);
                Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => layout.Controls.Count == i + 1)), names[i] + " did not land on the layout");
                Control monitor = m_Ws.OnUi(() => layout.Controls.OfType<VirtualMatrixMonitor>().Single(m => m.Data.monitorName == names[i]));
                Assert.True(m_Ws.OnUi(() => monitor.Bounds.Contains(at)), names[i] + " is not where it was dropped");
                Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => localAccess.Enabled)));
                m_Ws.ClickAt(localAccess, new Point(8, localAccess.Height / 2));
                Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => ((VirtualMatrixMonitor)monitor).Data.bLocalAccess)), names[i] + " has no local access");
            }
            Control ok = m_Ws.OnUi(() => Named<Control>(dialog, "btnOk"));
            m_Ws.ClickAt(ok, Center(ok));
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => dialog.IsDisposed || !dialog.Visible)), "the monitors layout did not close");

            // The running TV wall shows both, and a camera dragged onto each is switched live.
            Control wallTab = m_Ws.OnUi(() => CWnd.GetControl(CWnd.GetDlgItem((CWnd*)dlg, (int)Module1.IDC_TAB_TVWALL)));
            m_Ws.ClickAt(wallTab, Center(wallTab));
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => wall.GetMonitorsCount()) == 2), "the TV wall does not show the new monitors");
            string[] cameras = { "North gate", "North parking" };
            for (int i = 0; i < 2; i++)
            {
                MQS_DeviceAddressBuffer monitorAddress = Workstation.Device(300, 6, i + 1), camera = Workstation.Device(100, 1, i + 1);
                VirtualMatrixMonitor monitor = m_Ws.OnUi(() => wall.FindMonitor(monitorAddress));
                DragNode(m_Ws.OnUi(() => dlg->m_liveTVWallWidget), cameras[i], monitor, Center(monitor));
                Assert.True(Workstation.Wait(() => Workstation.State(monitorAddress).aStreamTypes[0] == MQS_StreamType.LIVEVIDEO), "the VMC's " + names[i] + " shows no live camera");
                Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => monitor.GetStreamAt(MQS_MonitorRect.MONITORRECT_ALL) != null && monitor.GetStreamAt(MQS_MonitorRect.MONITORRECT_ALL).devAddr.Equals(camera))), names[i] + " on the TV wall does not show " + cameras[i]);
            }
            // The PC-RX here has one screen: it shows the receiver's first monitor.
            Assert.True(Workstation.Wait(() => PcRxState.Rect(1, 0) != null && PcRxState.Rect(1, 0).Started), "the PC-RX's rectangle shows nothing");
        }
    }
}
