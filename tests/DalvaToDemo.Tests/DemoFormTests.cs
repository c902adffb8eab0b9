/*
 * UI tests that drive the demo form through DemoWindow. DemoWindow pumps the message loop until
 * the status line, the limits label, the device tree, the lists or the video panel show the
 * expected result. Every test opens its own window, most of them already logged in as admin. The
 * tests check the texts the form writes and sample pixels of the panel's background image to tell
 * whether frames are drawn and whether they change.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DalvaToDemo.Tests
{
    public class DemoFormTests
    {
        /// <summary>
        /// The colour expected at the sampled corner pixels of a drawn frame, used as the sign that
        /// a camera's image is shown.
        /// </summary>
        private static readonly Color FrameBackground = Color.DarkSlateGray;

        [Fact]
        public void WindowOpensWithTheSdkInitialized()
        {
            using (var w = new DemoWindow())
            {
                Assert.True(w.Form.Visible);
                Assert.Equal("Privenex Demo", w.Form.Text);
                // The DemoWindow constructor already waited for btnLogin to be enabled, so the
                // initialize status is set by the time it is read here.
                Assert.Equal("Initialize: OK", w.Form.lblStatus.Text);
            }
        }

        [Fact]
        public void LoginShowsAWrongPasswordThenLogsIn()
        {
            using (var w = new DemoWindow())
            {
                w.LogIn("admin", "wrong");
                Assert.Equal("Login failed: InvalidPassword", w.Form.lblStatus.Text);
                // A failed login leaves the device tree empty.
                Assert.Equal(0, w.Form.treeDevices.Nodes.Count);
                w.LogIn("operator", "op1234");
                Assert.Equal("Logged in as operator", w.Form.lblStatus.Text);
            }
        }

        [Fact]
        public void TreeAndSitesAreBrowsed()
        {
            using (var w = DemoWindow.LoggedIn())
            {
                // Assert.Single both checks that there is one root node and returns it.
                TreeNode root = Assert.Single(w.Form.treeDevices.Nodes.Cast<TreeNode>());
                Assert.Equal("Nucleus", root.Text);
                Assert.Equal(new[] { "Site North", "Site South", "Control room PC-RX" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                Assert.Equal(new[] { "North gate", "North parking", "North lobby microphone", "NorthDB", "C:\\", "D:\\" },
                    root.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                // The site combo box fills asynchronously, so the test waits for all three items
                // before reading them.
                DemoWindow.Until(() => w.Form.cmbSites.Items.Count == 3, "no sites");
                Assert.Equal(new object[] { "Site North", "Site South", "Control room PC-RX" }, w.Form.cmbSites.Items.Cast<object>().ToArray());
            }
        }

        [Fact]
        public void TwoCamerasArePickedAndTheSameOneIsRefused()
        {
            using (var w = DemoWindow.LoggedIn())
            {
                Assert.Equal("North gate added", w.AddFromTree("North gate"));
                // Adding the same device twice is refused with a message, and the list keeps a
                // single entry for it.
                Assert.Equal("North gate is already selected", w.AddFromTree("North gate"));
                // A site node is not a device, so adding it is refused.
                Assert.Equal("Select a device in the tree", w.AddFromTree("Site North"));
                Assert.Equal("South entrance added", w.AddFromTree("South entrance"));
                Assert.Equal(new object[] { "North gate; Site North", "South entrance; Site South" }, w.Form.lstSelected.Items.Cast<object>().ToArray());
                // Removing the item at index 0 drops the first selected device and keeps the
                // other.
                w.Form.lstSelected.SelectedIndex = 0;
                w.Form.btnRemove.PerformClick();
                Assert.Equal(new object[] { "South entrance; Site South" }, w.Form.lstSelected.Items.Cast<object>().ToArray());
            }
        }

        [Fact]
        public void ActivateNeedsADatabaseTransmitter()
        {
            using (var w = DemoWindow.LoggedIn())
            {
                w.AddFromTree("North gate");
                // With live transmitters listed, activation is refused, because it needs a
                // database transmitter for each selected device.
                w.ListTransmitters("Site North", false, 3);
                Assert.Equal("North gate; Site North (live, 127.0.0.1)", w.Form.lstTx.Items[0]);
                Assert.Equal("North gate has no database transmitter listed", w.Click(w.Form.btnActivate));

                // Relisting with database set replaces the first entry with the database
                // transmitter, and activation then succeeds.
                w.ListTransmitters("Site North", true, 3);
                Assert.Equal("North gate; Site North (database NorthDB via Site North)", w.Form.lstTx.Items[0]);
                Assert.Equal("Activate: OK", w.Click(w.Form.btnActivate));
                DemoWindow.Until(() => w.Video() != null, "no video shown");
                Assert.Equal("Deactivate: OK", w.Click(w.Form.btnDeactivate));
            }
        }

        [Fact]
        public void TimeLimitsAreShown()
        {
            using (var w = DemoWindow.LoggedIn())
            {
                w.Activate("Site North", 3, false, "North parking");
                // The limits are shown as start and end in yyyy-MM-dd HH:mm:ss form, separated by
                // " - ".
                Assert.Equal("Time limits: 2026-01-10 09:00:00 - 2026-01-10 10:30:00", w.Form.lblLimits.Text);
            }
        }

        [Fact]
        public void PlayShowsFramesMovingInTime()
        {
            using (var w = DemoWindow.LoggedIn())
            {
                w.Activate("Site North", 3, false, "North gate");
                DemoWindow.Until(() => w.Video() != null, "no video shown");
                Bitmap first = w.Video();
                // (5, 5) samples the top-left corner of the frame.
                Assert.Equal(FrameBackground.ToArgb(), first.GetPixel(5, 5).ToArgb());
                // The frame fills the whole panel, however its width and height compare with the frame's.
                Assert.Equal(FrameBackground.ToArgb(), first.GetPixel(first.Width - 5, first.Height - 5).ToArgb());
                // The speed value appears in the status as a percentage: 1000 gives "1000%".
                w.Form.numSpeed.Value = 1000;
                Assert.Equal("Play: OK (Play, 1000%)", w.Click(w.Form.btnPlay));
                // Each poll takes a fresh copy of the panel image and compares it with the first
                // frame until they differ.
                DemoWindow.Until(() => !DemoWindow.SamePicture(first, w.Video()), "the video did not move");
            }
        }

        [Fact]
        public void StopPausesTheVideo()
        {
            using (var w = DemoWindow.LoggedIn())
            {
                w.Activate("Site North", 3, false, "North gate");
                w.Form.numSpeed.Value = 1000;
                w.Click(w.Form.btnPlay);
                Assert.Equal("Stop: OK (Paused, 1000%)", w.Click(w.Form.btnStop));
                // The 200 ms pump lets frames already on their way land before the reference
                // picture is taken. The picture must then stay the same for another 500 ms.
                DemoWindow.Pump(200);
                Bitmap stopped = w.Video();
                DemoWindow.Pump(500);
                Assert.True(DemoWindow.SamePicture(stopped, w.Video()));
            }
        }

        [Fact]
        public void GroupPlaysBothCamerasSideBySide()
        {
            using (var w = DemoWindow.LoggedIn())
            {
                w.Activate("Site North", 3, true, "North gate", "North parking");
                // The group's limits differ from those shown for North parking alone in
                // TimeLimitsAreShown: they span a wider time.
                Assert.Equal("Time limits: 2026-01-10 08:00:00 - 2026-01-10 12:00:00", w.Form.lblLimits.Text);
                DemoWindow.Until(() => w.Video() != null && w.Video().GetPixel(5, 5).ToArgb() == FrameBackground.ToArgb(), "the first camera is not shown");
                // x = 325 lies in the right part of the panel, where the second camera is drawn
                // beside the first.
                DemoWindow.Until(() => w.Video().GetPixel(325, 5).ToArgb() == FrameBackground.ToArgb(), "the second camera is not shown");
                Assert.Equal("Play: OK (Play, 100%)", w.Click(w.Form.btnPlay));
                Assert.Equal("Stop: OK (Paused, 100%)", w.Click(w.Form.btnStop));
                // A single playback takes one device only.
                w.Click(w.Form.btnDeactivate);
                // With the group box cleared and two devices selected, activation reports that
                // only the first device is played, and the status then changes to the activate
                // result.
                w.Form.chkGroup.Checked = false;
                Assert.Equal("Single playback plays one device: North gate", w.Click(w.Form.btnActivate));
                DemoWindow.Until(() => w.Form.lblStatus.Text == "Activate: OK", "the first device was not activated");
            }
        }

        [Fact]
        public void EndOfRecordingReachesTheEofHandler()
        {
            using (var w = DemoWindow.LoggedIn())
            {
                w.Activate("Site South", 2, false, "South entrance");
                // The playback reports the end in a message box first; a timer answers it.
                var closer = new Timer { Interval = 50 };
                closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != w.Form).ToList()) f.Close(); };
                closer.Start();
                try
                {
                    // A very high speed lets playback reach the end of the recording quickly.
                    w.Form.numSpeed.Value = 100000;
                    Assert.Equal("Play: OK (Play, 100000%)", w.Click(w.Form.btnPlay));
                    DemoWindow.Until(() => w.Form.lblStatus.Text == "End of recording: play stopped", "no end of file");
                }
                finally
                {
                    // Disposed in finally, so the timer stops even when an assertion fails.
                    closer.Dispose();
                }
            }
        }
    }
}
