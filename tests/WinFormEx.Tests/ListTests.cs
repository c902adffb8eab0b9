/*
 * Tests for the list controls. The editable list view should commit typed text on Return or Down,
 * ignore disabled keys and bad rows, and survive clicks after its selection was removed. The
 * extended list view should keep embedded controls on their rows when sorted. The item picker
 * should move items between two lists, and the grid should expand and collapse rows and report
 * cell clicks. Keys go in as WM_KEYDOWN messages. Clicks go through Ui's reflected mouse handlers.
 * One check asks the X server which window is on top at a point.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace WinFormEx.Tests
{
    public class ListTests
    {
        const int WM_KEYDOWN = 0x0100;

        static void Key(Control control, Keys key)
        {
            // The virtual key code is passed as wParam, as a real WM_KEYDOWN carries it, and the
            // queue is pumped so the key is handled before the caller asserts.
            Win32Util.SendMessage(control.Handle, WM_KEYDOWN, (IntPtr)(int)key, IntPtr.Zero);
            Ui.Pump();
        }

        /// <summary>
        /// These libX11 calls let the test ask the X display directly which window is visible.
        /// </summary>
        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11.so.6")] static extern bool XTranslateCoordinates(IntPtr display, IntPtr src, IntPtr dest, int x, int y, out int destX, out int destY, out IntPtr child);

        // The X server's topmost window at the control's middle on the screen: the one the user sees there.
        static IntPtr WindowOnTopAt(Control control)
        {
            // The control's centre in screen coordinates, which are the root window's coordinates.
            Point pt = control.PointToScreen(new Point(control.Width / 2, control.Height / 2));
            // A null name opens the default display.
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            IntPtr root = XDefaultRootWindow(display), window = root, child;
            int x, y;
            // The point is translated from the root into the current window on each pass. A
            // non-zero child is the child window containing that point, so the loop goes down to
            // the deepest window there.
            while (XTranslateCoordinates(display, root, window, pt.X, pt.Y, out x, out y, out child) && child != IntPtr.Zero)
                window = child;
            // The display connection is closed before returning; only the window id is kept.
            XCloseDisplay(display);
            return window;
        }

        [Fact]
        public void ListViewEditCommitsTheTypedTextOnReturnAndDown()
        {
            VelverioListViewEdit list = new VelverioListViewEdit(Ui.Attributes());
            list.SetBounds(10, 10, 300, 200);
            list.View = View.Details;
            list.Columns.Add("Camera", 100);
            list.Columns.Add("Name", 150);
            foreach (string s in new[] { "1", "2", "3" })
                list.Items.Add(new ListViewItem(new[] { s, "Camera " + s }));
            // The edit box opens on column 1: below it shows subitem 1's text, "Camera 1".
            list.InitListViewEdit(1, "", (sbyte)'_', 100, 150);
            int[] changed = new int[0];
            // Each OnItemTextChanged appends the reported row index, so the order of commits can
            // be checked.
            list.OnItemTextChanged += i => changed = changed.Concat(new[] { i }).ToArray();
            using (Form form = Ui.Show(list))
            {
                list.EditItem(0);
                MaskedTextBox box = Ui.Find<MaskedTextBox>(list, b => true);
                Assert.True(box.Visible);
                Assert.Equal("Camera 1", box.Text);
                // On screen: not under the list's own item area (Mono's list keeps it above the children added to it).
                Ui.Pump();
                // The edit box must be the topmost X window at its own centre, not hidden behind
                // the list.
                Assert.Equal(box.Handle, WindowOnTopAt(box));

                box.Text = "Gate";
                // Down commits "Gate" to row 0 and moves the selection to row 1, where the next
                // text is typed.
                Key(box, Keys.Down);
                Assert.Equal(1, list.GetSelectedItem().Index);
                box.Text = "Door";
                Key(box, Keys.Return);

                Assert.Equal("Gate", list.Items[0].SubItems[1].Text);
                Assert.Equal("Door", list.Items[1].SubItems[1].Text);
                // One change for row 0 and then one for row 1, in that order. Return also hides
                // the box.
                Assert.Equal(new[] { 0, 1 }, changed);
                Assert.False(box.Visible);
            }
        }

        [Fact]
        public void ListViewEditIgnoresDisabledKeysAndBadRows()
        {
            VelverioListViewEdit list = new VelverioListViewEdit(Ui.Attributes());
            list.SetBounds(10, 10, 300, 200);
            list.View = View.Details;
            list.Columns.Add("Camera", 100);
            list.Columns.Add("Name", 150);
            list.Items.Add(new ListViewItem(new[] { "1", "Camera 1" }));
            list.InitListViewEdit(1, "", (sbyte)'_', 100, 150);
            // With Return disabled, the Return below must neither commit the text nor close the
            // box.
            list.SetDisabledKey(Keys.Return);
            using (Form form = Ui.Show(list))
            {
                // The list has one row, so index 5 is out of range and must leave nothing
                // selected.
                list.SelectItem(5);
                Assert.Null(list.GetSelectedItem());

                list.EditItem(0);
                MaskedTextBox box = Ui.Find<MaskedTextBox>(list, b => true);
                box.Text = "Gate";
                Key(box, Keys.Return);

                Assert.True(box.Visible);
                Assert.Equal("Camera 1", list.Items[0].SubItems[1].Text);
            }
        }

        [Fact]
        public void ListViewEditClickBelowTheRowsAfterTheSelectedRowWasRemoved()
        {
            VelverioListViewEdit list = new VelverioListViewEdit(Ui.Attributes());
            list.SetBounds(10, 10, 300, 200);
            list.View = View.Details;
            list.Columns.Add("Camera", 100);
            foreach (string s in new[] { "1", "2", "3" })
                list.Items.Add(s);
            using (Form form = Ui.Show(list))
            {
                // The selected last row is removed. The click at y 180 then falls below the two
                // remaining rows, and the list must end with no selection.
                list.SelectItem(2);
                list.Items.RemoveAt(2);
                Ui.Click(list, new Point(50, 180));
                Assert.Null(list.GetSelectedItem());
            }
        }

        [Fact]
        public void ListViewExKeepsEmbeddedControlsOnTheirRowsWhenSorted()
        {
            VelverioListViewEx list = new VelverioListViewEx(Ui.Attributes());
            list.SetBounds(10, 10, 300, 200);
            list.View = View.Details;
            list.Columns.Add("Camera", 100);
            list.Columns.Add("Record", 80);
            CheckBox checkB = new CheckBox { Width = 20 };
            CheckBox checkA = new CheckBox { Width = 20 };
            using (Form form = Ui.Show(list))
            {
                // Each checkbox is attached to column 1 of its row. Row B is added first, so
                // before sorting its box sits above A's.
                list.AddItem(new ListViewItemEx(new[] { "B", "" }, new ListViewItemControl(checkB, 1)));
                list.AddItem(new ListViewItemEx(new[] { "A", "" }, new ListViewItemControl(checkA, 1)));
                // A plain row without controls sorts among them.
                list.Items.Add("C");
                Ui.Pump();

                Assert.Same(list, checkB.Parent);
                Assert.True(checkA.Top > checkB.Top);
                // The box must lie in column 1, between the end of column 0 (100, less one pixel)
                // and the end of column 1 (180).
                Assert.InRange(checkB.Left, list.Columns[0].Width - 1, list.Columns[0].Width + list.Columns[1].Width);

                list.Sorting = SortOrder.Ascending;
                list.Sort();
                Ui.Pump();

                Assert.Equal("A", list.Items[0].Text);
                Assert.True(checkA.Top < checkB.Top);
                // After the ascending sort, A is row 0, and its checkbox must follow it into that
                // row's vertical bounds.
                Assert.InRange(checkA.Top, list.Items[0].Bounds.Top, list.Items[0].Bounds.Bottom);

                // Clicking a row's control selects that row.
                Ui.Click(checkB, new Point(5, 5), true);
                Assert.True(list.Items[1].Selected);

                // Removing row A takes its checkbox out of the list. B's box stays a child of the
                // list.
                list.RemoveItem(0);
                Assert.Null(checkA.Parent);
                Assert.Same(list, checkB.Parent);
            }
        }

        [Fact]
        public void ItemSelectionMovesTheSelectedItemsBetweenItsLists()
        {
            ItemSelection picker = new ItemSelection();
            SwitchableItem north = new SwitchableItem("North", 0, false);
            SwitchableItem east = new SwitchableItem("east", 0, false);
            // Gate is created with true and starts in the selected list; North and east start as
            // available.
            SwitchableItem gate = new SwitchableItem("Gate", 0, true);
            picker.AddNewItem(north);
            picker.AddNewItem(east);
            picker.AddNewItem(gate);
            using (Form form = Ui.Show(picker))
            {
                picker.ShowItems();
                ListView available = Ui.Find<ListView>(picker, l => l.Name == "m_ListViewLeft");
                ListView selected = Ui.Find<ListView>(picker, l => l.Name == "m_ListViewRight");
                VelverioShadeButton add = Ui.Find<VelverioShadeButton>(picker, b => b.Name == "m_btnAdd");
                VelverioShadeButton remove = Ui.Find<VelverioShadeButton>(picker, b => b.Name == "m_btnRemove");

                // The available list is in case-insensitive order. By ordinal order "North" would
                // come first, because 'N' is less than 'e'.
                Assert.Equal(new[] { "east", "North" }, available.Items.Cast<ListViewItem>().Select(i => i.Text));

                // Nothing chosen: nothing moves.
                add.PerformClick();
                Assert.Single(selected.Items);

                // Index 1 of the available list is North.
                available.Items[1].Selected = true;
                add.PerformClick();

                // Gate was already selected, and North joins it in sorted order; the item's own
                // IsSelected follows the move.
                Assert.Equal(new[] { "Gate", "North" }, selected.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.True(north.IsSelected());

                selected.Items[0].Selected = true;
                remove.PerformClick();

                // Removing Gate puts it back among the available items, in order after "east".
                Assert.Equal(new[] { "east", "Gate" }, available.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.False(gate.IsSelected());
            }
        }

        [Fact]
        public void GridExpandsAndCollapsesRowsAndReportsCellClicks()
        {
            VelverioGridCtrl grid = new VelverioGridCtrl();
            grid.SetBounds(10, 10, 400, 200);
            grid.ListCollumns.Add("Action", 150);
            grid.ListCollumns.Add("On", 60);
            VelverioGridItem alarms = new VelverioGridItem("Alarms", null);
            alarms.SubItems.Add(new VelverioGridItem.VelverioGridSubItem(alarms, "x"));
            // The second argument makes Door a child of Alarms, so it is listed only while Alarms
            // is expanded.
            VelverioGridItem door = new VelverioGridItem("Door", alarms);
            door.SubItems.Add(new VelverioGridItem.VelverioGridSubItem(door, "y"));
            VelverioGridItem macros = new VelverioGridItem("Macros", null);
            macros.SubItems.Add(new VelverioGridItem.VelverioGridSubItem(macros, "z"));
            VelverioGridItem.VelverioGridSubItem clicked = null;
            grid.SubItemClicked += s => clicked = s;
            using (Form form = Ui.Show(grid))
            {
                grid.AddItem(alarms);
                grid.AddItem(macros);
                // A null item is also added; the row lists asserted below show that it adds no
                // row.
                grid.AddItem(null);
                CValnebexListView list = (CValnebexListView)grid.GetListView();
                list.SetParams(false, grid);
                Ui.Pump();

                // The bounds of Alarms' first cell are taken once. Alarms stays the top row, so
                // the same point hits it again for the second toggle.
                Rectangle first = alarms.SubItems[0].Bounds;
                Ui.Click(list, new Point(first.Left + 5, first.Top + 3), true);
                Assert.Equal(new[] { "Alarms", "Door", "Macros" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.True(alarms.IsExpanded);
                // Door is listed right after its parent, indented 16 pixels for one level.
                Assert.Equal(16, door.IndentCount);

                // Index 1 is Door's "y" subitem; a click in it must raise SubItemClicked with that
                // subitem and its owner row.
                Rectangle cell = door.SubItems[1].Bounds;
                Ui.Click(list, new Point(cell.Left + 5, cell.Top + 3), true);
                Assert.Same(door, clicked.OwnerItem);
                Assert.Equal("y", clicked.Text);

                // A second click on the same cell collapses Alarms and removes Door's row.
                Ui.Click(list, new Point(first.Left + 5, first.Top + 3), true);
                Assert.Equal(new[] { "Alarms", "Macros" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.False(alarms.IsExpanded);
            }
        }
    }
}
