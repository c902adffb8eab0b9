/*
 * Builds one VelverioAttributes set and hands that object to the form and to every control whose
 * constructor takes it. Fourteen controls are placed at fixed pixel bounds in a 900 by 560 client
 * area, and the list, tree, grid and picker get sample entries. All of them are added in one
 * AddRange call before the message loop runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFormEx;

namespace WinFormExDemo
{
    /// <summary>
    /// Opens one form holding the WinFormEx controls. With "--close-after SECONDS" it closes itself.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Every field is set before the first constructor below receives this object.
            VelverioAttributes attributes = new VelverioAttributes();
            attributes.m_backGroundColor = Color.FromArgb(212, 208, 200);
            attributes.m_textColor = Color.Black;
            attributes.m_scrollBarColor = Color.Silver;
            attributes.m_scrollBarThumbColor = Color.Gainsboro;
            attributes.m_borderColorTopLeftTop = Color.Gray;
            attributes.m_listHeaderTextColor = Color.Black;
            attributes.m_pButtonProp.m_textColorOut = Color.Black;
            attributes.m_pButtonProp.m_textColorIn = Color.Navy;
            attributes.m_pButtonProp.m_strFontName = "Arial";
            attributes.m_pButtonProp.m_nFontSize = 8;

            Form form = new VelverioWinForm(attributes);
            form.Text = "WinFormEx controls";
            form.ClientSize = new Size(900, 560);

            VelverioShadeButton button = new VelverioShadeButton(attributes);
            button.Text = "Message";
            button.SetBounds(10, 10, 90, 25);
            button.Click += delegate { VelverioMsgBox.Show("Hello from WinFormEx", "Demo", MessageBoxButtons.OKCancel, MessageBoxIcon.Information, 5000, form); };

            VelverioCheckBox check = new VelverioCheckBox(attributes);
            check.Text = "Check";
            check.SetBounds(110, 10, 90, 25);

            VelverioRadioButton radio = new VelverioRadioButton(attributes);
            radio.Text = "Radio";
            radio.SetBounds(210, 10, 90, 25);

            // The edit box, search box, IP control, grid, text editor, picker and icon controller
            // are built without the attributes argument.
            VelverioEditBox edit = new VelverioEditBox();
            edit.SetBounds(310, 12, 120, 20);

            VelverioSearchEditBox search = new VelverioSearchEditBox();
            search.SetBounds(440, 12, 120, 20);

            VelverioIpControl ip = new VelverioIpControl();
            ip.SetBounds(570, 10, 130, 22);
            ip.SetIpAddress("127.0.0.1");

            VelverioListView list = new VelverioListView(attributes);
            list.SetBounds(10, 45, 280, 150);
            list.View = View.Details;
            list.Columns.Add("Camera", 140);
            list.Columns.Add("Site", 120);
            // The second column cycles through three sites: i % 3 + 1 gives Site 2 for i = 1, Site
            // 3 for i = 2 and Site 1 for i = 3, so each site gets ten of the thirty rows.
            for (int i = 1; i <= 30; i++)
                list.Items.Add(new ListViewItem(new string[] { "Camera " + i, "Site " + (i % 3 + 1) }));

            VelverioTreeView tree = new VelverioTreeView(attributes);
            tree.SetBounds(300, 45, 180, 150);
            TreeNode site = tree.Nodes.Add("Site 1");
            site.Nodes.Add("Camera 1");
            site.Nodes.Add("Camera 2");
            site.Expand();

            VelverioGridCtrl grid = new VelverioGridCtrl();
            grid.SetBounds(490, 45, 400, 150);
            grid.ListCollumns.Add("Action", 150);
            grid.ListCollumns.Add("On", 60);
            VelverioGridItem row = new VelverioGridItem("Alarm", null);
            row.SubItems.Add(new VelverioGridItem.VelverioGridSubItem(row, "yes"));
            grid.AddItem(row);

            VelverioTextEditor editor = new VelverioTextEditor();
            editor.SetBounds(10, 205, 400, 200);

            VelverioActivityTime activity = new VelverioActivityTime(attributes);
            activity.SetBounds(420, 205, 340, 105);
            activity.Clear(true);

            VelverioInputControl input = new VelverioInputControl(attributes);
            input.SetBounds(420, 320, 340, 40);
            input.FieldName = "Camera";

            ItemSelection picker = new ItemSelection();
            picker.SetBounds(10, 415, 380, 140);
            picker.AddNewItem(new SwitchableItem("Camera 1", 0, false));
            picker.AddNewItem(new SwitchableItem("Camera 2", 0, true));
            picker.ShowItems();

            VelverioVideoIconsController icons = new VelverioVideoIconsController();
            icons.BackColor = Color.DarkSlateGray;
            icons.SetBounds(420, 370, 320, 180);
            icons.SetVideoType(VelverioVideoIconsController.VideoType.Live);
            icons.AddText("Camera 1", new Font("Arial", 10), ContentAlignment.TopRight, Color.White, Color.Black, false);

            // Each control is added only after it is configured; the count the timer prints is
            // form.Controls.Count, which includes these fourteen.
            form.Controls.AddRange(new Control[] { button, check, radio, edit, search, ip, list, tree, grid, editor, activity, input, picker, icons });

            int nSeconds;
            // The option counts only with exactly two arguments in this order and an integer
            // second one; "--close-after five" or a third argument leaves the form open until the
            // user closes it.
            if (args.Length == 2 && args[0] == "--close-after" && int.TryParse(args[1], out nSeconds))
            {
                // This is the Windows Forms timer, so Tick runs on the UI thread once the message
                // loop is running and may close the form directly.
                Timer timer = new Timer();
                // Seconds become milliseconds, 5 giving 5000; a count of 0 or less makes the
                // Interval setter throw ArgumentOutOfRangeException before the form appears, and
                // counts above 2147483 overflow the int product.
                timer.Interval = nSeconds * 1000;
                // Stop comes first so the handler runs once; closing the form given to
                // Application.Run ends the message loop and so Main.
                timer.Tick += delegate { timer.Stop(); Console.WriteLine("shown: " + form.Controls.Count + " controls"); form.Close(); };
                timer.Start();
            }
            Application.Run(form);
        }
    }
}
