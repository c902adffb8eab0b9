using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using Xunit;

namespace VirtualMatrixWinFormsLibrary.Tests
{
    public class LayoutSettingsTests
    {
        // Pumps the UI until the reply comes, 10 s at most.
        private static e_CQ_RESULT? WaitForReply(Func<e_CQ_RESULT?> reply)
        {
            // Returns null if no reply has come within 10 s, so the caller's Assert.Equal against
            // CQ_SUCCESS fails instead of hanging. DoEvents runs the queued UI messages between
            // checks.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (reply() == null && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return reply();
        }

        // The workstation's address comes in bytes 12-15 of the buffer the host hands in.
        private static unsafe LayoutSettingsControl OpenRemote(Form form)
        {
            LayoutSettingsControl control = new LayoutSettingsControl();
            form.Controls.Add(control);
            // Only bytes 12 and 15 are set, so bytes 12-15 read 127, 0, 0, 1. The fixed block pins
            // the array only for the length of the call.
            byte[] address = new byte[16];
            address[12] = 127; address[15] = 1;
            fixed (byte* p = address)
            {
                control.InitializeRemoteSettings(p);
            }
            return control;
        }

        // The VMC's own side of the layout, as another editor would lock and write it.
        private static CwsMonitorSettings[] ReadAndRelease(CqsRemoteDBSettingsManager vmc)
        {
            CwsMonitorSettings[] settings = null;
            int key = 0;
            Assert.Equal(MQS_RESULT.MQS_OK, vmc.GetMonitorsLayoutSettingsForUpdate(ref settings, ref key));
            Assert.Equal(MQS_RESULT.MQS_OK, vmc.CancelMonitorsLayoutLock(key));
            return settings;
        }

        [UiFact]
        public void TheLayoutIsReadAndSavedThroughTheRemoteSettingsServer()
        {
            Assert.NotNull(CqsVmcManager.Instance());
            CqsRemoteDBSettingsManager vmc = new CqsRemoteDBSettingsManager();
            CwsMonitorSettings hall = new CwsMonitorSettings();
            hall.monitorName = "Hall";
            hall.secondaryId = 7;
            hall.layoutLocation = new Point(40, 30);
            CwsMonitorSettings[] stored = null;
            int key = 0;
            // Writes one monitor, "Hall" with secondary id 7 at (40, 30), under the key got with
            // the read for update.
            Assert.Equal(MQS_RESULT.MQS_OK, vmc.GetMonitorsLayoutSettingsForUpdate(ref stored, ref key));
            Assert.Equal(MQS_RESULT.MQS_OK, vmc.SetMonitorsLayoutSettings(new CwsMonitorSettings[] { hall }, key));

            using (Form form = new Form())
            {
                form.Show();
                e_CQ_RESULT? got = null, set = null;
                LayoutSettingsControl editor = OpenRemote(form);
                editor.OnReplyGetMonitorSettings += r => got = r;
                editor.OnReplySetMonitorSettings += r => set = r;
                editor.LoadLayout();
                Assert.Equal(e_CQ_RESULT.CQ_SUCCESS, WaitForReply(() => got));
                // Id 7 is found and id 8 is not, which shows that the editor loaded the layout
                // written above.
                Assert.True(editor.DoesSecondaryIdExistsInMonitor(7, null));
                Assert.False(editor.DoesSecondaryIdExistsInMonitor(8, null));

                editor.SaveLayout(false);
                Assert.Equal(e_CQ_RESULT.CQ_SUCCESS, WaitForReply(() => set));
                form.Controls.Remove(editor);
                editor.Dispose();
            }

            // After the editor's save, the stored layout still holds exactly that one monitor,
            // with its name and location.
            stored = ReadAndRelease(vmc);
            Assert.Single(stored);
            Assert.Equal("Hall", stored[0].monitorName);
            Assert.Equal(new Point(40, 30), stored[0].layoutLocation);
        }
    }
}
