/*
 * Runs CqxPcRxRecorder against two real forms on the test thread. It creates a monitor on a 640 by
 * 480 display window, checks its rect count, hit test and device address, destroys it, then waits
 * for the recorder's callbacks. Client records the result passed to OnInitializeRecorder and the
 * managed thread that runs OnTerminateRecorder. Pump runs the message loop while it waits, and the
 * test expects termination to be reported on this same thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using PcRXWinForms;
using Xunit;

namespace PcRXWinForms.Tests
{
    public unsafe class PcRxRecorderTests
    {
        private sealed class Client : CqxPcRxRecorder.IRecorder
        {
            /// <summary>
            /// Stays null until the initialize callback runs, which is what Pump waits for.
            /// </summary>
            public e_QS_RESULT? Initialized;
            /// <summary>
            /// Stays 0 until the terminate callback, since a managed thread id is never 0.
            /// </summary>
            public int TerminatedOnThread;

            public void OnInitializeRecorder(e_QS_RESULT eResult) { Initialized = eResult; }

            public void OnTerminateRecorder() { TerminatedOnThread = Thread.CurrentThread.ManagedThreadId; }
        }

        private static bool Pump(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition())
            {
                // After 5 seconds Pump returns false, so the assertion fails instead of hanging.
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        [Fact]
        public void Recorder_puts_a_monitor_on_the_host_window_and_terminates_through_CqwRecorder()
        {
            using (Form host = new Form())
            using (Form display = new Form())
            {
                host.Show();
                display.ClientSize = new System.Drawing.Size(640, 480);
                display.Show();
                void* hWnd = display.Handle.ToPointer();
                Client client = new Client();

                CqxPcRxRecorder recorder = new CqxPcRxRecorder(client, false, false, 0);
                Assert.True(recorder.CreateMonitor(hWnd));
                Assert.Equal(1u, recorder.GetNumberOfRects(hWnd));
                // The centre point 320,240 falls in rect 0, the only rect on the window.
                Assert.Equal(0u, recorder.GetRectIDByPoint(hWnd, 320, 240));
                s_QS_DeviceAddress address;
                Assert.True(recorder.GetMonitorAddress(hWnd, &address));
                Assert.Equal(1, address.nDeviceID);
                Assert.Equal(e_QS_DeviceType.QS_DEVICE_MONITOR, address.eDeviceTypeID);

                // After DestroyMonitor, the window has no rects and no monitor address.
                recorder.DestroyMonitor(hWnd);
                Assert.Equal(0u, recorder.GetNumberOfRects(hWnd));
                Assert.False(recorder.GetMonitorAddress(hWnd, &address));

                // The recorder registered as the receiver of the PC-RX site and heard its VMC configuration.
                Assert.True(Pump(() => client.Initialized != null));
                // Pump only waited for the callback; its result must also be success.
                Assert.Equal(e_QS_RESULT.QS_SUCCESS, client.Initialized);

                Assert.True(recorder.Terminate());
                Assert.True(Pump(() => client.TerminatedOnThread != 0));
                // The terminate callback ran on the test thread, through the messages that Pump
                // processed.
                Assert.Equal(Thread.CurrentThread.ManagedThreadId, client.TerminatedOnThread);
                recorder.Dispose();
            }
        }
    }
}
