/*
 * Exercises the main dialog of the running workstation through real mouse input and reads the
 * results from the WinForms controls the dialog hosts. Hosted treats a block constant as a byte
 * offset into the native dialog and returns the managed control behind the CWnd found there.
 * Selected reads the name of a site tree's selected item. Drag moves the mouse through xdotool in
 * small timed steps so that a tree item drag is recognised. Most tests click the TV wall tab
 * first; the Restart test instead starts a second workstation process, watches it restart itself
 * and then closes it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ApiWinFormsBase;
using VirtualMatrixWinFormsLibrary;
using Xunit;

namespace VirtualMatrixWorkstation.Tests
{
    // The main dialog's site group, Find/Next/Previous, the hub on other tabs, the drops on the local
    // display and live cameras, full screen, alarm details, Restart.
    public unsafe class MainDialogTests
    {
        /// <summary>
        /// The same running workstation that the other test classes use.
        /// </summary>
        private readonly Workstation m_Ws = Workstation.Instance;

        private CVirtualMatrixWorkstationDlg* Dlg { get { return m_Ws.Dlg; } }

        /// <summary>
        /// Adds block to the dialog's address as a byte offset and asks CWinFormsControl for the
        /// control hosted in the CWnd found there. The block constants of
        /// CVirtualMatrixWorkstationDlg supply the offsets.
        /// </summary>
        private Control Hosted(int block) { CVirtualMatrixWorkstationDlg* dlg = Dlg; return m_Ws.OnUi(() => CWinFormsControl.GetControl((CWnd*)((byte*)dlg + block))); }

        // The name of the item that a site tree has selected.
        private string Selected(CqwSiteTree tree)
        {
            // Returns null when nothing is selected. Otherwise it builds the string from the
            // item's m_name character pointer, which is read up to its terminating null.
            return m_Ws.OnUi(() => { CxTreeItem* p = tree.GetSelectedItem(); return p == null ? null : new string(p->m_name); });
        }

        // A drag with the mouse from one screen point to another, as a user drags a camera.
        private static void Drag(Point from, Point to)
        {
            Workstation.XDoTool("mousemove " + from.X + " " + from.Y);
            Workstation.XDoTool("mousedown 1");
            // A few pixels along the item first: the tree starts the drag of the item under the pointer then.
            Workstation.XDoTool("mousemove " + (from.X + 8) + " " + from.Y);
            // After the first nudge the drag pauses, then moves to the target in ten equal steps
            // 100 ms apart, using integer division. For a drag from (100, 200) to (600, 400), step
            // 3 lands at (250, 260).
            Thread.Sleep(100);
            for (int i = 1; i <= 10; i++)
            {
                Workstation.XDoTool("mousemove " + (from.X + (to.X - from.X) * i / 10) + " " + (from.Y + (to.Y - from.Y) * i / 10));
                Thread.Sleep(100);
            }
            // The button is released over the target, which counts as the drop.
            Workstation.XDoTool("mouseup 1");
        }

        [Fact]
        public void TheSiteGroupShowsItsTreeInsideItsFrame()
        {
            m_Ws.Click((CWnd*)Dlg, Module1.IDC_TAB_TVWALL);
            // The single CqwSiteTree inside the site group must fill with the test sites, and
            // every child of the group must end within the group's width and height.
            Control group = Hosted(CVirtualMatrixWorkstationDlg.SiteGroupBlock);
            CqwSiteTree tree = m_Ws.OnUi(() => group.Controls.OfType<CqwSiteTree>().Single());
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => Workstation.Find(tree, "South entrance") != null)), "the site group's tree is empty");
            Assert.True(m_Ws.OnUi(() => Workstation.Find(tree, "Entrances") != null), "the site group's tree holds no group Entrances");
            Assert.True(m_Ws.OnUi(() => group.Controls.Cast<Control>().All(c => c.Bottom <= group.Height && c.Right <= group.Width)), "the site group's children overflow it");
        }

        [Fact]
        public void FindNextAndPreviousStepThroughTheSiteTreesMatches()
        {
            CVirtualMatrixWorkstationDlg* dlg = Dlg;
            m_Ws.Click((CWnd*)dlg, Module1.IDC_TAB_TVWALL);
            CqwSiteTree tree = m_Ws.OnUi(() => dlg->m_liveTVWallWidget);
            // Sets the search text directly on the dialog item before Find is clicked.
            m_Ws.OnUi(() => CWnd.GetControl(CWnd.GetDlgItem((CWnd*)dlg, 48210)).Text = "south");
            m_Ws.Click((CWnd*)dlg, Module1.IDC_SEARCH_FIND);
            // The lower-case text must select Site South on Find, South entrance on Next and Site
            // South again on Previous. Each failure message calls Selected again to show the
            // current item.
            Assert.True(Workstation.Wait(() => Selected(tree) == "Site South"), "Find selected " + Selected(tree));
            m_Ws.Click((CWnd*)dlg, Module1.IDC_SEARCH_NEXT);
            Assert.True(Workstation.Wait(() => Selected(tree) == "South entrance"), "Next selected " + Selected(tree));
            m_Ws.Click((CWnd*)dlg, Module1.IDC_SEARCH_PREV);
            Assert.True(Workstation.Wait(() => Selected(tree) == "Site South"), "Previous selected " + Selected(tree));
            // Find starts over: the first match again after a step on.
            m_Ws.Click((CWnd*)dlg, Module1.IDC_SEARCH_NEXT);
            m_Ws.Click((CWnd*)dlg, Module1.IDC_SEARCH_FIND);
            Assert.True(Workstation.Wait(() => Selected(tree) == "Site South"), "Find did not start over: " + Selected(tree));
        }

        [Fact]
        public void LeavingTheSettingsTabHidesTheHub()
        {
            CVirtualMatrixWorkstationDlg* dlg = Dlg;
            m_Ws.Click((CWnd*)dlg, Module1.IDC_TAB_SETTINGS);
            // The hub is a separate native dialog: it must be visible on the settings tab and
            // hidden once the TV wall tab is chosen.
            Assert.True(m_Ws.OnUi(() => CWnd.GetControl((CWnd*)Module1.s_pHub).Visible), "the settings tab did not show the hub");
            m_Ws.Click((CWnd*)dlg, Module1.IDC_TAB_TVWALL);
            Assert.False(m_Ws.OnUi(() => CWnd.GetControl((CWnd*)Module1.s_pHub).Visible), "the hub stays over the TV wall");
        }

        [Theory]
        [InlineData(Module1.IDC_TAB_LOCALDISPLAY, CVirtualMatrixWorkstationDlg.LongAreaBlock, "North gate")]
        [InlineData(Module1.IDC_TAB_LIVEDISPCAMS, CVirtualMatrixWorkstationDlg.LiveDispCamsAreaBlock, "South entrance")]
        public void ACameraDroppedOnAPagesVideoAreaGoesLive(uint nTab, int nAreaBlock, string camera)
        {
            CVirtualMatrixWorkstationDlg* dlg = Dlg;
            m_Ws.Click((CWnd*)dlg, nTab);
            CqwVideoArea area = (CqwVideoArea)Hosted(nAreaBlock);
            Point from = Point.Empty, to = Point.Empty;
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => Workstation.Find(dlg->m_localDisplayWidget, camera) != null)), "the local site tree did not come");
            m_Ws.OnUi(() =>
            {
                ((Form)CWnd.GetControl((CWnd*)dlg)).Activate();
                Workstation.Find(dlg->m_localDisplayWidget, camera).EnsureVisible();
            });
            // After this pause the node's bounds are read in a second UI call, so they reflect the
            // scrolled position.
            Thread.Sleep(300);
            m_Ws.OnUi(() =>
            {
                TreeNode node = Workstation.Find(dlg->m_localDisplayWidget, camera);
                // The drag starts 10 pixels inside the node's left edge, at its vertical middle,
                // and ends at the centre of the video area.
                from = node.TreeView.PointToScreen(new Point(node.Bounds.Left + 10, node.Bounds.Top + node.Bounds.Height / 2));
                to = area.PointToScreen(new Point(area.Width / 2, area.Height / 2));
            });
            Drag(from, to);
            // Passes once the area's first video window is a live video that reports itself
            // active. The test then returns to the TV wall tab.
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => area.GetVideoWindow(0) is CqwLiveVideo && ((CqwLiveVideo)area.GetVideoWindow(0)).IsActive())), "the dropped camera is not live");
            m_Ws.Click((CWnd*)dlg, Module1.IDC_TAB_TVWALL);
        }

        [Fact]
        public void FullScreenShowsThePagesVideoAreaAndGivesItBack()
        {
            CVirtualMatrixWorkstationDlg* dlg = Dlg;
            m_Ws.Click((CWnd*)dlg, Module1.IDC_TAB_TVWALL);
            Control layout = Hosted(CVirtualMatrixWorkstationDlg.LayoutBlock);
            Form main = m_Ws.OnUi(() => (Form)CWnd.GetControl((CWnd*)dlg));
            // The layout's bounds inside the main dialog are kept so that the return from full
            // screen can be compared with them.
            Rectangle place = m_Ws.OnUi(() => layout.Bounds);
            Control button = m_Ws.OnUi(() => CWnd.GetControl(CWnd.GetDlgItem((CWnd*)dlg, 49507)));
            // Clicks the full-screen toggle 20, 10 pixels inside its top-left corner.
            m_Ws.ClickAt(button, new Point(20, 10));
            // In full screen the layout must be reparented to a different visible form. That form
            // must cover exactly the screen of the main form, and the layout must fill its client
            // area.
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => layout.Parent is Form && layout.Parent != main && layout.Parent.Visible)), "the layout is not in the full-screen dialog");
            Form full = m_Ws.OnUi(() => (Form)layout.Parent);
            Assert.Equal(m_Ws.OnUi(() => Screen.FromControl(main).Bounds), m_Ws.OnUi(() => full.Bounds));
            Assert.Equal(m_Ws.OnUi(() => full.ClientSize), m_Ws.OnUi(() => layout.Size));
            // The toggle with the same id in the full-screen dialog turns full screen off.
            m_Ws.ClickAt(m_Ws.OnUi(() => CWnd.GetControl(CWnd.GetDlgItem((CWnd*)Module1.s_pFullScreen, 49507))), new Point(20, 10));
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => layout.Parent == main && !full.Visible)), "the layout did not come back");
            // The layout must come back to the main form at its old bounds, with the toggle
            // unchecked; Checked is compared as 0 or 1.
            Assert.Equal(place, m_Ws.OnUi(() => layout.Bounds));
            Assert.Equal(0, m_Ws.OnUi(() => ((CheckBox)button).Checked ? 1 : 0));
        }

        [Fact]
        public void AlarmDetailsListsTheAlarmsOfTheSessionsSites()
        {
            CVirtualMatrixWorkstationDlg* dlg = Dlg;
            m_Ws.Click((CWnd*)dlg, Module1.IDC_TAB_TVWALL);
            Control layout = Hosted(CVirtualMatrixWorkstationDlg.LayoutBlock);
            // The monitors panel's menu, on the panel away from its monitors and inside the layout.
            Point p = m_Ws.OnUi(() =>
            {
                // Scans the panel that holds the wall monitors on a 10-pixel grid starting at (5,
                // 5). It looks for a point with no child monitor whose offset 60 right and 30 down
                // still lies inside the layout's screen rectangle; that margin covers the later
                // click at 40 right and 12 down. Returns Point.Empty when no point fits.
                Control panel = dlg->m_cqLiveVideoArea.FindMonitor(Workstation.Device(300, 6, 1)).Parent;
                Rectangle shown = layout.RectangleToScreen(layout.ClientRectangle);
                for (int y = 5; y < panel.Height; y += 10)
                    for (int x = 5; x < panel.Width; x += 10)
                        if (panel.GetChildAtPoint(new Point(x, y)) == null && shown.Contains(panel.PointToScreen(new Point(x + 60, y + 30))))
                            return panel.PointToScreen(new Point(x, y));
                return Point.Empty;
            });
            // Right-clicks to open the panel's menu, pauses for it to show, then left-clicks at
            // the offset where the test expects the alarm details entry.
            Workstation.XDoTool("mousemove " + p.X + " " + p.Y + " click 3");
            Thread.Sleep(500);
            Workstation.XDoTool("mousemove " + (p.X + 40) + " " + (p.Y + 12) + " click 1");
            Form details = null;
            Assert.True(Workstation.Wait(() => (details = m_Ws.OnUi(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Alarm details" && f.Visible))) != null), "no alarm details");
            ListView list = m_Ws.OnUi(() => details.Controls.OfType<ListView>().Single());
            // Waits for the list to hold exactly three alarms, and the failure message reports the
            // current count.
            Assert.True(Workstation.Wait(() => m_Ws.OnUi(() => list.Items.Count) == 3), "alarms listed: " + m_Ws.OnUi(() => list.Items.Count));
            // Each row joins its sub-item texts with " | ", and the rows are sorted, so the check
            // does not depend on the list's own order.
            string[] rows = m_Ws.OnUi(() => list.Items.Cast<ListViewItem>().Select(i => string.Join(" | ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).OrderBy(s => s).ToArray());
            Assert.Equal(new[] { "2026-01-10 08:15:00 | Site North | North gate | Activity detection", "2026-01-10 09:45:00 | Site North | North parking | External alarm", "2026-01-11 07:00:00 | Site North | North gate | Sensor alarm" }, rows);
            m_Ws.OnUi(() => details.Close());
        }

        [Fact]
        public void RestartStartsTheWorkstationAgainWithTheSameCommandLine()
        {
            // A temporary log file is passed to the started program, and its contents are added to
            // the failure message of the restart wait.
            string log = Path.GetTempFileName();
            // Lists the ids of visible windows whose title is exactly Virtual Matrix Workstation,
            // as lines of xdotool output, with empty lines dropped.
            Func<string[]> windows = () => Workstation.XDoTool("search --onlyvisible --name \"^Virtual Matrix Workstation$\"").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // Windows that exist before the start belong to the workstation already under test, so
            // new ones are told apart from these.
            string[] mine = windows();
            string first = null, second = null;
            // The restarted program writes to the output it inherits from the first: it is read until the end.
            System.Text.StringBuilder output = new System.Text.StringBuilder();
            using (Process p = Workstation.Start("/user:admin /password:admin", log))
            {
                // The handlers append under a lock because output and error lines are delivered
                // asynchronously, possibly from different threads at once.
                p.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                p.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();
                // The first window id not present before the start is the new program's main
                // dialog.
                Assert.True(Workstation.Wait(() => (first = windows().FirstOrDefault(w => !mine.Contains(w))) != null, 60), "no window came");
                Thread.Sleep(2000);
                // The Restart button (904, 8, 90 x 28 in the dialog's template).
                Workstation.XDoTool("mousemove --window " + first + " 949 22 click 1");
                // After Restart the started process itself must exit within 30 seconds.
                Assert.True(p.WaitForExit(30000), "the program is still running");
                // The program that Restart started logs in as the same user and opens its main dialog, once the first
                // one's is gone (the X server may hand the new program the ended one's window IDs).
                bool bFirstGone = false;
                // bFirstGone is only ever set, never cleared. Once the first window id has
                // vanished from one poll, any new id counts as the restarted dialog, even if it
                // reuses that same id.
                Assert.True(Workstation.Wait(() =>
                {
                    string[] now = windows();
                    bFirstGone |= !now.Contains(first);
                    return bFirstGone && (second = now.FirstOrDefault(w => !mine.Contains(w))) != null;
                }, 60), "the workstation did not start again: " + output + File.ReadAllText(log));
            }
            Thread.Sleep(2000);
            // Clicks the restarted window at a fixed point, after which that window must disappear
            // within the wait.
            Workstation.XDoTool("mousemove --window " + second + " 1047 22 click 1");
            Assert.True(Workstation.Wait(() => !windows().Contains(second), 30), "the restarted workstation did not exit");
            File.Delete(log);
        }
    }
}
