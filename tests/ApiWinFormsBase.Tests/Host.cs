/*
 * Sets up what these tests share. Recorder creates one recorder for the whole run, logs in as
 * admin within five seconds and starts the library. The pointer is stored only after a successful
 * login, so a failure throws again on the next access. Pump runs the message loop while the tests
 * wait, and the other helpers build SDK values or raise clicks. The shared static state is why the
 * assembly turns off parallel test runs.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using ApiWinFormsBase;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ApiWinFormsBase.Tests
{
    /// <summary>
    /// What 001's host does before the jobs: a session logged in to the SDK stand-in, the library
    /// started through CqwLoader.GetInstance, and a form whose messages the test pumps.
    /// </summary>
    internal static unsafe class Host
    {
        private static CqRecorder* s_pRecorder;

        public static CqRecorder* Recorder
        {
            get
            {
                if (s_pRecorder == null)
                {
                    CqRecorder* p = QsApi.CqRecorder_Create();
                    var done = new ManualResetEvent(false);
                    e_CQ_RESULT eLogin = e_CQ_RESULT.eCQ_ERROR;
                    // The login starts from the initialize callback, so it runs only once
                    // initialization has finished; the login callback records the result and
                    // releases the wait below.
                    QsApi.CqRecorder_Initialize(p, "ApiWinFormsBase.Tests", null, null, r =>
                        QsApi.CqLogin_Login(p, "admin", "admin", (l, info) => { eLogin = l; done.Set(); }));
                    if (!done.WaitOne(5000) || eLogin != e_CQ_RESULT.isS_OK)
                        throw new InvalidOperationException("login to the SDK stand-in failed: " + eLogin);
                    s_pRecorder = p;
                    CqwLoader.GetInstance(p, null);
                }
                return s_pRecorder;
            }
        }

        public static Form NewForm()
        {
            Form form = new Form();
            form.ClientSize = new System.Drawing.Size(640, 480);
            form.Show();
            return form;
        }

        /// <summary>Pumps the UI until the condition holds; false after the time is up.</summary>
        public static bool Pump(Func<bool> condition, int timeoutMs = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                // DoEvents handles pending messages on this thread, so form handlers and modal
                // dialogs move on between checks.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static void PutTime(s_QS_Time* p, DateTime time)
        {
            // Subtracts the fixed tick offset and splits the 64-bit result into halves: for
            // example 0x100000005 gives u_lo 5 and u_hi 1.
            long nTime = time.Ticks - 504911232000000000L;
            p->u_lo = (uint)nTime;
            p->u_hi = (uint)(nTime >> 32);
        }

        public static s_QS_DeviceAddress Camera(int part1, int id)
        {
            s_QS_DeviceAddress addr = new s_QS_DeviceAddress();
            addr.site.eSiteType = (e_QS_SiteType)1014;
            addr.site.SiteID.part1 = part1;
            addr.site.SiteID.part2 = 1;
            addr.eDeviceType = 1;
            addr.nDeviceID = id;
            return addr;
        }

        /// <summary>A user's click on a control, as WinForms raises it.</summary>
        public static void Click(Control control)
        {
            // OnClick is protected, so it is reached by reflection; this runs the control's Click
            // handlers directly, with no mouse message.
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(control, new object[] { EventArgs.Empty });
        }
    }
}
