/*
 * Wraps a shown demo form so that tests can work through its controls. Tests block by looping on
 * Application.DoEvents, so the form's handlers and the replies they wait for run on the test
 * thread. Most actions clear the status label, click a control, and wait until the label holds
 * text again, which they then return. Activate chains the steps: it adds each camera from the
 * tree, lists the database transmitters, clicks activate, and waits for time limits to appear.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalvaToDemo.Tests
{
    /// <summary>
    /// The demo window, shown and driven through its own controls as a user would, with the
    /// message loop pumped while waiting for the SDK stand-in's replies.
    /// </summary>
    internal sealed class DemoWindow : IDisposable
    {
        /// <summary>
        /// Upper bound, in milliseconds, that Until waits before failing.
        /// </summary>
        public const int WaitMs = 5000;
        public readonly PrivenexDemoForm Form = new PrivenexDemoForm();

        public DemoWindow()
        {
            Form.Show();
            // The login button becoming enabled is the sign that initialization has finished.
            Until(() => Form.btnLogin.Enabled, "the SDK was not initialized");
        }

        public static DemoWindow LoggedIn()
        {
            var w = new DemoWindow();
            w.LogIn("admin", "admin");
            Assert.Equal("Logged in as admin", w.Form.lblStatus.Text);
            return w;
        }

        public void LogIn(string user, string password)
        {
            Form.txtUser.Text = user;
            Form.txtPassword.Text = password;
            // Cleared so Until notices the new reply, even when it reads the same as the text
            // shown before.
            Form.lblStatus.Text = "";
            Form.btnLogin.PerformClick();
            Until(() => Form.lblStatus.Text != "", "no login reply");
        }

        /// <summary>Pumps the message loop until the condition holds.</summary>
        public static void Until(Func<bool> condition, string failure)
        {
            // The condition is checked before the deadline, so a condition that holds on the first
            // call never fails, however late it is.
            DateTime end = DateTime.Now.AddMilliseconds(WaitMs);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, failure);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Unlike Until, pumps for a fixed time whatever the form shows, so frames keep arriving
        /// while a test waits.
        /// </summary>
        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Clicks the button and waits until the status line changes.</summary>
        public string Click(Button button)
        {
            // Clearing the label first is what lets the wait below tell a new reply from the old
            // text.
            Form.lblStatus.Text = "";
            button.PerformClick();
            Until(() => Form.lblStatus.Text != "", "no reply to " + button.Text);
            return Form.lblStatus.Text;
        }

        public string AddFromTree(string deviceName)
        {
            // Searches the whole tree in pre-order and selects the first node with that text.
            // First throws if no node matches.
            Form.treeDevices.SelectedNode = Form.treeDevices.Nodes.Cast<TreeNode>().SelectMany(Flatten).First(n => n.Text == deviceName);
            return Click(Form.btnAdd);
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> Flatten(TreeNode node)
        {
            // Yields the node before its children, so a parent is found before any child with the
            // same text.
            return new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(Flatten));
        }

        public void ListTransmitters(string site, bool database, int count)
        {
            Until(() => Form.cmbSites.Items.Contains(site), "the sites were not listed");
            Form.cmbSites.SelectedItem = site;
            // Both radio buttons are set explicitly, so the choice does not depend on the form's
            // earlier state.
            Form.rbDatabase.Checked = database;
            Form.rbLive.Checked = !database;
            Form.btnListTx.PerformClick();
            // Waits for the exact count, so an older, shorter list does not pass.
            Until(() => Form.lstTx.Items.Count == count, "the transmitters were not listed");
        }

        /// <summary>Selects the cameras, lists their database transmitters and activates.</summary>
        public void Activate(string site, int transmitters, bool group, params string[] cameras)
        {
            foreach (string camera in cameras)
                AddFromTree(camera);
            ListTransmitters(site, true, transmitters);
            Form.chkGroup.Checked = group;
            // Cleared so the final wait only passes once the limits for this activation have been
            // written.
            Form.lblLimits.Text = "";
            Assert.Equal("Activate: OK", Click(Form.btnActivate));
            Until(() => Form.lblLimits.Text != "", "no time limits");
        }

        /// <summary>A copy of what the video panel shows now.</summary>
        public Bitmap Video()
        {
            var image = Form.pnlVideo.BackgroundImage as Bitmap;
            // Returns a clone, so the caller keeps a separate bitmap when the panel's image is
            // later replaced or changed.
            return image == null ? null : (Bitmap)image.Clone();
        }

        public static bool SamePicture(Bitmap a, Bitmap b)
        {
            // Compares every second row and column, a quarter of the pixels. b must be at least as
            // large as a, or GetPixel throws.
            for (int y = 0; y < a.Height; y += 2)
                for (int x = 0; x < a.Width; x += 2)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                        return false;
            return true;
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            // Pumps once more so messages left over from closing the form are handled before the
            // next test.
            Application.DoEvents();
        }
    }
}
