using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WinFormEx;
using Xunit;
using static VirtualMatrixWinFormsLibrary.Tests.SiteSettingsDialogTests;

namespace VirtualMatrixWinFormsLibrary.Tests
{
    /// <summary>
    /// The cluster sets changed as a user changes them (the buttons, the edit box and Return) and seen by
    /// the dialog opened again; Return in the text dialog's empty box.
    /// </summary>
    public unsafe class ClusterSetsAndTextBoxTests
    {
        static ClusterSettings OpenSets()
        {
            return Open(new ClusterSettings(Recorder, false, Attributes(), false));
        }

        static VelverioListViewEdit Sets(ClusterSettings dialog)
        {
            return Field<VelverioListViewEdit>(dialog, "m_ListOfSets");
        }

        static ListViewItem Set(ClusterSettings dialog, string name)
        {
            return Sets(dialog).Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == name);
        }

        // The set selected, then the dialog's button; the change is done once the list has come again.
        static void Press(ClusterSettings dialog, string name, string button)
        {
            if (name != null)
                Set(dialog, name).Selected = true;
            Field<Button>(dialog, button).PerformClick();
        }

        // xdotool's mouse or keys under the test's X display, then the messages pumped past a double click's time.
        internal static void Xdotool(string arguments)
        {
            using (Process p = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false }))
                p.WaitForExit();
            Pump(() => false, SystemInformation.DoubleClickTime + 100);
        }

        // The mouse clicks the middle of the rectangle (in the control's client coordinates).
        static void ClickAt(Control c, Rectangle r)
        {
            Point p = c.PointToScreen(new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
            Xdotool($"mousemove {p.X} {p.Y} click 1");
        }

        // The name typed on the keyboard into the list's open box, and Return.
        static void TypeAndReturn(ClusterSettings dialog, string text)
        {
            MaskedTextBox box = Sets(dialog).Controls.OfType<MaskedTextBox>().Single();
            Assert.True(box.Visible && box.Focused);
            Xdotool($"type --delay 20 \"{text}\"");
            Xdotool("key Return");
        }

        static void WaitFor(ClusterSettings dialog, Func<bool> condition)
        {
            Assert.True(Pump(() => condition() && Field<object>(dialog, "m_Status").ToString() == "statusReady" && Ready(dialog)));
        }

        static bool IsWorking(ListViewItem item)
        {
            return item != null && item.Font.Bold;
        }

        [UiFact]
        public void ClusterSetsAddedRenamedMadeWorkingAndDeletedAreSeenByTheDialogOpenedAgain()
        {
            ClusterSettings dialog = OpenSets();
            Press(dialog, null, "m_ButtonAdd");
            TypeAndReturn(dialog, "Weekend");
            WaitFor(dialog, () => Set(dialog, "Weekend") != null);
            // Rename as a user: the row clicked, then the button.
            ClickAt(Sets(dialog), Set(dialog, "Weekend").Bounds);
            Button rename = Field<Button>(dialog, "m_ButtonRename");
            ClickAt(rename, rename.ClientRectangle);
            TypeAndReturn(dialog, "Weekend shift");
            WaitFor(dialog, () => Set(dialog, "Weekend shift") != null);
            Press(dialog, "Weekend shift", "m_ButtonSetWorkingSet");
            WaitFor(dialog, () => IsWorking(Set(dialog, "Weekend shift")));
            dialog.Close();

            dialog = OpenSets();
            Assert.True(IsWorking(Set(dialog, "Weekend shift")));
            Assert.False(IsWorking(Set(dialog, "Day shift")));
            Assert.Null(Set(dialog, "Weekend"));
            Press(dialog, "Day shift", "m_ButtonSetWorkingSet");
            WaitFor(dialog, () => IsWorking(Set(dialog, "Day shift")));
            Press(dialog, "Weekend shift", "m_ButtonDelete");
            WaitFor(dialog, () => Set(dialog, "Weekend shift") == null);
            dialog.Close();

            dialog = OpenSets();
            Assert.Null(Set(dialog, "Weekend shift"));
            Assert.True(IsWorking(Set(dialog, "Day shift")));
            dialog.Close();
        }

        [UiFact]
        public void ReturnInTheEmptyTextBoxPutsNothingInItAndLeavesSendOff()
        {
            TextControl dialog = new TextControl(Attributes(), null, IntPtr.Zero);
            dialog.Show();
            TextBox text = Field<TextBox>(dialog, "m_text");
            Assert.True(Pump(() => dialog.Visible && text.Focused));
            Xdotool("key Return");
            Assert.Equal("", text.Text);
            Assert.False(Field<Control>(dialog, "m_btnSend").Enabled);
            dialog.Close();
        }
    }
}
