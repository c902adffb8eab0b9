using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using VirtualMatrixWinFormsLibrary;
using VirtualMatrixWinFormsLibrary.Tests;
using WinFormEx;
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

    // From a fresh start the user opens the hub's Monitors layout dialog and drags the receiver's monitors onto its
    // layout with the mouse; the licence's monitor cap (no licence here: none permitted) refuses them. The layout,
    // saved through the VMC's settings face as the dialog saves it, reaches the running TV wall without a restart.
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
        public void AMonitorDraggedOntoTheLayoutMeetsTheLicenceAndASavedLayoutReachesTheRunningTvWall()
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
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => Workstation.Find(tree, "Wall right") != null)), "the PC-RX sites show no monitors");

            // The drop reaches the layout, whose licence check refuses it: nothing lands.
            DragNode(tree, "Wall left", layout, new Point(40, 40));
            Form box = null;
            Assert.True(Workstation.Wait(() => (box = m_Ws.OnUi(() => Application.OpenForms.OfType<VelverioMsgBox>().FirstOrDefault(f => f.Visible))) != null), "the drop was not refused");
            Assert.Contains("Number of Permitted monitors is 0", m_Ws.OnUi(() => AllText(box)));
            m_Ws.OnUi(() => box.Close());
            Assert.Equal(0, m_Ws.OnUi(() => layout.Controls.OfType<VirtualMatrixMonitor>().Count()));
            Control cancel = m_Ws.OnUi(() => Named<Control>(dialog, "btnCancel"));
            m_Ws.ClickAt(cancel, Center(cancel));
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => dialog.IsDisposed || !dialog.Visible)), "the monitors layout did not close");

            // Instance saves Wall left and Wall right through the VMC's settings face and waits for the TV wall to
            // show both; a camera dragged onto each is switched live.
            Workstation ws = Workstation.Instance;
            Control wallTab = m_Ws.OnUi(() => CWnd.GetControl(CWnd.GetDlgItem((CWnd*)dlg, (int)Module1.IDC_TAB_TVWALL)));
            m_Ws.ClickAt(wallTab, Center(wallTab));
            string[] cameras = { "North gate", "North parking" };
            for (int i = 0; i < 2; i++)
            {
                MQS_DeviceAddressBuffer monitorAddress = Workstation.Device(300, 6, i + 1), camera = Workstation.Device(100, 1, i + 1);
                VirtualMatrixMonitor monitor = m_Ws.OnUi(() => wall.FindMonitor(monitorAddress));
                DragNode(m_Ws.OnUi(() => dlg->m_liveTVWallWidget), cameras[i], monitor, Center(monitor));
                Assert.True(Workstation.Wait(() => Workstation.State(monitorAddress).aStreamTypes[0] == MQS_StreamType.LIVEVIDEO), "the VMC's monitor " + (i + 1) + " shows no live camera");
                Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => monitor.GetStreamAt(MQS_MonitorRect.MONITORRECT_ALL) != null && monitor.GetStreamAt(MQS_MonitorRect.MONITORRECT_ALL).devAddr.Equals(camera))), "the TV wall's monitor " + (i + 1) + " does not show " + cameras[i]);
            }
            // The PC-RX here has one screen: it shows the receiver's first monitor.
            Assert.True(Workstation.Wait(() => PcRxState.Rect(1, 0) != null && PcRxState.Rect(1, 0).Started), "the PC-RX's rectangle shows nothing");
        }

        private static string AllText(Control c)
        {
            return c.Text + " " + string.Join(" ", c.Controls.Cast<Control>().Select(AllText));
        }
    }
}
