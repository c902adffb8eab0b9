/*
 * Exercises the library's message boxes, dialog form, wait box and tooltip through the Ui helper.
 * Each test builds a panel or form, often with colours from Ui.Attributes, and shows it. It then
 * either calls a blocking Show while a Ui.WhenOpen timer acts on the box from inside its modal
 * loop, or makes a non-blocking call and runs Ui.Pump. WhenOpen must be armed before the blocking
 * Show, because Show does not return until the box closes. The tests then check the returned
 * DialogResult values, visibility, the enabled state and Application.OpenForms.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WinFormEx.Tests
{
    public class DialogTests
    {
        [Fact]
        public void MsgBoxReturnsTheClickedButtonAndOpensOneBoxPerText()
        {
            VelverioUserControl host = new VelverioUserControl(Ui.Attributes());
            using (Form form = Ui.Show(host))
            {
                DialogResult repeat = DialogResult.None;
                string[] captions = null;
                // The timer ticks inside the modal loop of the Show below. The callback records
                // the visible captions, tries a second Show with the same text, then clicks No,
                // which ends the outer Show.
                Ui.WhenOpen<VelverioMsgBox>(box =>
                {
                    // Only visible buttons are kept, in Yes, No, Cancel order, so a hidden Cancel
                    // button on a YesNo box is not counted.
                    captions = new[] { "Yes", "No", "Cancel" }.Where(t => Ui.Find<VelverioShadeButton>(box, b => b.Text == t && b.Visible) != null).ToArray();
                    // The same text again while the box is open opens nothing.
                    repeat = VelverioMsgBox.Show("Delete camera?", "Cameras", MessageBoxButtons.YesNo, MessageBoxIcon.Question, host);
                    Ui.Find<VelverioShadeButton>(box, b => b.Text == "No").PerformClick();
                });

                DialogResult result = VelverioMsgBox.Show("Delete camera?", "Cameras", MessageBoxButtons.YesNo, MessageBoxIcon.Question, host);

                Assert.Equal(DialogResult.No, result);
                // The duplicate call came back at once with Cancel instead of blocking, which is
                // how the test sees that no second box opened.
                Assert.Equal(DialogResult.Cancel, repeat);
                Assert.Equal(new[] { "Yes", "No" }, captions);
                // A count of zero after the box closed shows the host keeps no entry for it.
                Assert.Equal(0u, host.GetNumberOfItems());
            }
        }

        [Fact]
        public void MsgBoxCountdownClosesTheBoxWithNoAnswer()
        {
            VelverioUserControl host = new VelverioUserControl(Ui.Attributes());
            using (Form form = Ui.Show(host))
            {
                Stopwatch watch = Stopwatch.StartNew();
                // The box closes itself with no button chosen, which a modal form reports as Cancel.
                DialogResult result = VelverioMsgBox.Show("Connection lost", "Site", MessageBoxButtons.OK, MessageBoxIcon.Warning, 1500, host);

                Assert.Equal(DialogResult.Cancel, result);
                // The countdown was 1500 ms; the range allows slack for timer granularity and a
                // slow machine.
                Assert.InRange(watch.ElapsedMilliseconds, 1000, 4500);
            }
        }

        [Fact]
        public void ModelessBoxesStayListedUntilAllAreDestroyed()
        {
            VelverioUserControl host = new VelverioUserControl(Ui.Attributes());
            using (Form form = Ui.Show(host))
            {
                // ShowModeless returns OK without waiting for a click, and Pump lets the box
                // appear before FindMessageBox looks it up by caption and text.
                Assert.Equal(DialogResult.OK, VelverioMsgBox.ShowModeless("Recording stopped", "Camera 1", MessageBoxButtons.OK, MessageBoxIcon.Information, 0, host));
                Ui.Pump();
                VelverioMsgBox box = host.FindMessageBox("Camera 1", "Recording stopped");

                Assert.NotNull(box);
                Assert.True(box.Visible);
                // The same text under another caption is not found, so the lookup must match both
                // strings.
                Assert.Null(host.FindMessageBox("Camera 2", "Recording stopped"));
                VelverioMsgBox.ShowModeless("Recording stopped", "Camera 2", MessageBoxButtons.OK, MessageBoxIcon.Information, 0, host);
                Ui.Pump();
                VelverioMsgBox second = host.FindMessageBox("Camera 2", "Recording stopped");

                // One DestroyMsgBox call on the host closes both modeless boxes and empties its
                // list, as the asserts below check.
                VelverioMsgBox.DestroyMsgBox(host);
                Ui.Pump();

                Assert.Equal(0u, host.GetNumberOfItems());
                Assert.False(box.Visible);
                Assert.False(second.Visible);
            }
        }

        [Fact]
        public void DestroyMsgBoxClosesTheBoxesOverAForm()
        {
            VelverioWinForm owner = new VelverioWinForm(Ui.Attributes());
            owner.Show();
            Ui.Pump();
            // DestroyMsgBox runs from inside the modal loop of the Show below, so that Show must
            // return without any button being clicked.
            Ui.WhenOpen<VelverioMsgBox>(box => VelverioMsgBox.DestroyMsgBox(owner));
            Stopwatch watch = Stopwatch.StartNew();

            DialogResult result = VelverioMsgBox.Show("Save changes?", "Settings", MessageBoxButtons.YesNo, MessageBoxIcon.Question, owner);

            // Finishing within 3000 ms shows Show ended through DestroyMsgBox, not through
            // WhenOpen closing the box after about 5 s.
            Assert.InRange(watch.ElapsedMilliseconds, 0, 3000);
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Empty(Application.OpenForms.OfType<VelverioMsgBox>());
            // The owner is not in a using block, so it is closed here.
            owner.Close();
        }

        [Fact]
        public void MsgBoxOverAPlainFormShowsItsButtons()
        {
            // With null attributes, the host must still produce a working box.
            VelverioUserControl host = new VelverioUserControl(null);
            using (Form owner = Ui.Show(host))
            {
                // Neither an ordinary form nor a control on it has attributes to give the box.
                Ui.WhenOpen<VelverioMsgBox>(box => Ui.Find<VelverioShadeButton>(box, b => b.Text == "OK" && b.Visible)?.PerformClick());
                // If the button were missing, the null-conditional click would do nothing.
                // WhenOpen would then close the box itself and the expected result would not
                // match.
                Assert.Equal(DialogResult.OK, VelverioMsgBox.Show("Export finished", "Export", MessageBoxButtons.OKCancel, MessageBoxIcon.Information, owner));
                Ui.WhenOpen<VelverioMsgBox>(box => Ui.Find<VelverioShadeButton>(box, b => b.Text == "Yes" && b.Visible)?.PerformClick());
                Assert.Equal(DialogResult.Yes, VelverioMsgBox.Show("Delete camera?", "Cameras", MessageBoxButtons.YesNo, MessageBoxIcon.Question, host));
            }
        }

        [Fact]
        public void ForceCloseDialogClosesWithoutAsking()
        {
            VelverioWinForm dialog = new VelverioWinForm(Ui.Attributes());
            dialog.SetDialogHeader("Time settings", "Site 1");
            dialog.Show();
            Ui.Pump();

            // The caption is the header and subtitle joined by " - ".
            Assert.Equal("Time settings - Site 1", dialog.Text);
            Assert.False(dialog.IsForceClosingMode());

            // A single call sets the force-closing flag, a Cancel result and hides the form once
            // messages are pumped.
            dialog.ForceCloseDialog();
            Ui.Pump();

            Assert.True(dialog.IsForceClosingMode());
            Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
            Assert.False(dialog.Visible);
        }

        [Fact]
        public void WaitBoxDisablesItsPanelUntilStopped()
        {
            VelverioUserControl host = new VelverioUserControl(Ui.Attributes());
            using (Form form = Ui.Show(host))
            {
                // True means a box was opened; Pump lets it show so that Single finds exactly one.
                Assert.True(host.StartWaitBox(VelverioWaitBox.Kind.WB_GETDATA));
                Ui.Pump();
                VelverioWaitBox box = Application.OpenForms.OfType<VelverioWaitBox>().Single();

                Assert.False(host.Enabled);
                // The match-all predicate returns the first Label in depth-first order.
                Assert.Equal("Loading data, please wait...", Ui.Find<Label>(box, l => true).Text);
                // Only one wait box at a time.
                Assert.False(host.StartWaitBox(VelverioWaitBox.Kind.WB_SIMPLE));

                host.StopWaitBox();
                Ui.Pump();

                Assert.True(host.Enabled);
                Assert.Empty(Application.OpenForms.OfType<VelverioWaitBox>());
            }
        }

        [Fact]
        public void WaitBoxIsNotOpenedOverAHiddenPanel()
        {
            VelverioUserControl host = new VelverioUserControl(Ui.Attributes());
            using (Form form = Ui.Show(host))
            {
                // The panel is hidden after its form was shown, so StartWaitBox should refuse and
                // open nothing.
                host.Visible = false;

                Assert.False(host.StartWaitBox(VelverioWaitBox.Kind.WB_GETDATA));
                Assert.Empty(Application.OpenForms.OfType<VelverioWaitBox>());
            }
        }

        [Fact]
        public void ToolTipFadesInAndClosesItselfAfterTheDelay()
        {
            using (Form form = Ui.Show())
            {
                VelverioToolTipDialog tip = new VelverioToolTipDialog("Camera 1", "Motion detected");
                tip.HideDelay = 300;
                tip.ShowBalloon(new Point(300, 300), form);

                Stopwatch watch = Stopwatch.StartNew();
                double maxOpacity = 0;
                // No modal loop runs here, so the loop pumps messages itself and samples opacity
                // every 10 ms. It stops when the tip hides or is disposed, or after 8 s.
                while (!tip.IsDisposed && tip.Visible && watch.ElapsedMilliseconds < 8000)
                {
                    maxOpacity = Math.Max(maxOpacity, tip.Opacity);
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }

                Assert.True(tip.IsDisposed || !tip.Visible);
                Assert.True(maxOpacity > 0.5);
                // The balloon's bottom edge sits on the anchor's Y: a height of 80 puts its top at
                // 220, and 220 + 80 = 300.
                Assert.Equal(new Point(300, 300).Y, tip.DesktopLocation.Y + tip.Height);
            }
        }
    }
}
