/*
 * Tests for the custom scroll bars that the report control and the tree view place in their form.
 * A visible form child taller than it is wide is taken as the vertical bar. Holding a button on
 * the bar calls its mouse handlers by reflection and pumps messages for a while, so repeated
 * scrolling can happen. A thumb drag works the same way, and the thumb rectangle is read from a
 * private field.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WinFormEx.Tests
{
    public class ScrollBarTests
    {
        static VelverioScrollBar VerticalBar(Form form)
        {
            // The bar is looked for among the form's own children, not inside the scrolled
            // control, and only while visible.
            return form.Controls.OfType<VelverioScrollBar>().FirstOrDefault(b => b.Visible && b.Height > b.Width);
        }

        /// <summary>
        /// Holds the left button on a point of the bar for a while, as a user holding an arrow.
        /// </summary>
        static void Hold(VelverioScrollBar bar, Point pt, int nMilliseconds)
        {
            bar.Refresh();
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0);
            // The non-public OnMouseDown is called by reflection on the bar. Virtual dispatch runs
            // the bar's own override.
            typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(bar, new object[] { args });
            // The cursor is also moved to that point in screen coordinates.
            Cursor.Position = bar.PointToScreen(pt);
            Stopwatch watch = Stopwatch.StartNew();
            // Messages are pumped for the whole hold, sleeping 10 ms between passes, so repeated
            // scrolling can run before the button is released.
            while (watch.ElapsedMilliseconds < nMilliseconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(bar, new object[] { args });
            Ui.Pump();
        }

        static Rectangle ThumbOf(VelverioScrollBar bar)
        {
            // Refresh forces a paint first, so the private thumb rectangle matches the current
            // scroll position.
            bar.Refresh();
            return (Rectangle)typeof(VelverioScrollBar).GetField("m_rectThumb", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(bar);
        }

        static void Drag(VelverioScrollBar bar, Point from, Point to)
        {
            foreach (string strName in new[] { "OnMouseDown", "OnMouseMove", "OnMouseUp" })
            {
                // Only the press uses from; the move and the release both use to, so the thumb
                // ends at the target point.
                Point pt = strName == "OnMouseDown" ? from : to;
                typeof(VelverioScrollBar).GetMethod(strName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(bar, new object[] { new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0) });
                Ui.Pump();
            }
        }

        [Fact]
        public void ReportCtrlGetsACustomBarThatScrollsItsRows()
        {
            VelverioReportCtrl report = new VelverioReportCtrl(Ui.Attributes());
            report.SetBounds(10, 10, 300, 150);
            report.Columns.Add("Event", 120);
            report.Columns.Add("Camera", 150);
            // 60 rows in a 150-pixel-high report overflow it, so a vertical bar is expected.
            for (int i = 0; i < 60; i++)
                report.Items.Add(new ListViewItem(new[] { "Event " + i, "Camera with a very long name " + i }));
            using (Form form = Ui.Show(report))
            {
                report.Items.Add("Event 60");
                Ui.Pump();
                VelverioScrollBar bar = VerticalBar(form);

                Assert.NotNull(bar);
                // The bar's right edge must lie within 3 pixels of the report's right edge.
                Assert.InRange(bar.Right, report.Right - 3, report.Right);
                Assert.Equal(0, report.TopItem.Index);

                // The button is held 3 pixels above the bar's bottom for 400 ms, which must scroll
                // the top row down from 0.
                Hold(bar, new Point(bar.Width / 2, bar.Height - 3), 400);

                int nTop = report.TopItem.Index;
                Assert.True(nTop > 0);

                // Dragging the thumb half way down scrolls the rows with it.
                Rectangle thumb = ThumbOf(bar);
                // The drag starts 2 pixels inside the thumb's top and moves down a third of the
                // bar's height. The top row must then move beyond where holding left it.
                Drag(bar, new Point(bar.Width / 2, thumb.Top + 2), new Point(bar.Width / 2, thumb.Top + 2 + bar.Height / 3));
                Assert.True(report.TopItem.Index > nTop);
            }
        }

        [Fact]
        public void TreeViewBarAppearsOnlyWhenTheNodesOverflow()
        {
            VelverioTreeView tree = new VelverioTreeView(Ui.Attributes());
            tree.SetBounds(10, 10, 200, 150);
            tree.Nodes.Add("Site 1");
            using (Form form = Ui.Show(tree))
            {
                // With a single node the tree does not overflow, so no bar is shown.
                Assert.Null(VerticalBar(form));

                TreeNode site = tree.Nodes.Add("Site 2");
                for (int i = 0; i < 40; i++)
                    site.Nodes.Add("Camera " + i);
                site.Expand();
                // The user moves through the tree with the keyboard.
                tree.Focus();
                // The Down key goes to the tree as a WM_KEYDOWN, the same message as a real key
                // press. The bar must then appear while Site 1 stays the top node.
                Win32Util.SendMessage(tree.Handle, 0x0100, (IntPtr)(int)Keys.Down, IntPtr.Zero);
                Ui.Pump();
                VelverioScrollBar bar = VerticalBar(form);

                Assert.NotNull(bar);
                Assert.Equal("Site 1", tree.TopNode.Text);

                // The button is held 30 pixels above the bar's bottom for 200 ms, which must
                // scroll the tree so that Site 1 is no longer at the top.
                Hold(bar, new Point(bar.Width / 2, bar.Height - 30), 200);

                Assert.NotEqual("Site 1", tree.TopNode.Text);
            }
        }
    }
}
