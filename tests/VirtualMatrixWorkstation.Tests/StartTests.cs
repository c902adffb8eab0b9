using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using VirtualMatrixWinFormsLibrary;
using Xunit;

namespace VirtualMatrixWorkstation.Tests
{
    // Issue 24: the workstation's start, its main dialog and its monitors.
    public unsafe class StartTests
    {
        private readonly Workstation m_Ws = Workstation.Instance;

        private static void XDoTool(string arguments)
        {
            using (Process p = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false }))
                p.WaitForExit();
        }

        private static TreeView Tree(Control tree)
        {
            return (TreeView)tree.Controls.Cast<Control>().First(c => c is TreeView);
        }

        private static TreeNode Find(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Text == text) return node;
                TreeNode found = Find(node.Nodes, text);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void ACameraDraggedFromTheSiteTreeOntoAMonitorIsSwitchedLive()
        {
            CVirtualMatrixWorkstationDlg* dlg = m_Ws.Dlg;
            VirtualMatrixMonitor monitor = null;
            Point from = Point.Empty, to = Point.Empty;
            m_Ws.OnUi(() =>
            {
                Form form = (Form)CWnd.GetControl((CWnd*)dlg);
                form.Activate();
                TreeView tree = Tree(dlg->m_liveTVWallWidget);
                TreeNode node = Find(tree.Nodes, "North parking");
                from = tree.PointToScreen(new Point(node.Bounds.Left + 10, node.Bounds.Top + node.Bounds.Height / 2));
                monitor = dlg->m_cqLiveVideoArea.FindMonitor(Workstation.Device(300, 6, 2));
                to = monitor.PointToScreen(new Point(monitor.Width / 2, monitor.Height / 2));
            });
            XDoTool("mousemove " + from.X + " " + from.Y);
            XDoTool("mousedown 1");
            for (int i = 1; i <= 10; i++)
            {
                XDoTool("mousemove " + (from.X + (to.X - from.X) * i / 10) + " " + (from.Y + (to.Y - from.Y) * i / 10));
                Thread.Sleep(100);
            }
            XDoTool("mouseup 1");

            Assert.True(Workstation.Wait(() => Workstation.State(Workstation.Device(300, 6, 2)).aStreamTypes[0] == MQS_StreamType.LIVEVIDEO), "the VMC's monitor shows no live camera");
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => monitor.GetStreamAt(MQS_MonitorRect.MONITORRECT_ALL) != null && monitor.GetStreamAt(MQS_MonitorRect.MONITORRECT_ALL).devAddr.Equals(Workstation.Device(100, 1, 2)))));
        }
    }
}
