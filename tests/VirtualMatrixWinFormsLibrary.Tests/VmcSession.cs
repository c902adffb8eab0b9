using System;
using System.Threading;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using Xunit;

namespace VirtualMatrixWinFormsLibrary.Tests
{
    // The workstation as it starts on the stand-ins: a UI thread, the PC-RX of the receiver site on it
    // (PcrxOperations), a layout whose monitor M is the receiver's first monitor (split 1x2), and the VMC
    // initialized as admin. One per test run: the VMC is the process's. The UI tests ([UiFact]) run on its UI thread.
    public sealed unsafe class VmcSession
    {
        private static readonly object s_lock = new object();
        private static VmcSession s_instance;
        private static Thread s_uiThread;

        // Made on first use outside a type initializer: the UI thread calls into this class while it starts.
        public static VmcSession Instance
        {
            get
            {
                lock (s_lock)
                    return s_instance ?? (s_instance = new VmcSession());
            }
        }
        public readonly Form Ui;

        private VmcSession()
        {
            Form ui = null;
            using (ManualResetEvent ready = new ManualResetEvent(false))
            {
                Thread thread = s_uiThread = new Thread(() =>
                {
                    Application.ThreadException += (s, e) => Console.Error.WriteLine("UI thread: " + e.Exception);
                    ui = new Form();
                    IntPtr hWnd = ui.Handle;
                    ready.Set();
                    // A test failing inside a modal dialog leaves the dialog's loop context behind, and closing that
                    // dialog later ends Application.Run: the thread pumps again, so the other tests' invokes are served.
                    while (true)
                        Application.Run();
                });
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.WaitOne();
            }
            Ui = ui;
            // The waits pump the UI thread's messages: no other thread pumps.
            OnUi(Start);
        }

        private int Start()
        {
            SetLayout();

            MQS_RESULT? ePcrx = null;
            PcrxOperations.Instance().OnRecorderInitalized += (eResult, p) => ePcrx = eResult == e_QS_RESULT.QS_SUCCESS ? MQS_RESULT.MQS_OK : MQS_RESULT.MQS_ERROR;
            PcrxOperations.Instance().InitializeRecorder();
            Assert.True(Wait(() => ePcrx != null));
            Assert.Equal(MQS_RESULT.MQS_OK, ePcrx);

            MQS_RESULT? eVmc = null;
            VmcOperations ops = new VmcOperations();
            ops.InitializeCompleted += (eResult, p) => eVmc = eResult;
            Assert.Equal(MQS_RESULT.MQS_OK, ops.RequestInitialize("admin", "admin"));
            Assert.True(Wait(() => eVmc != null));
            Assert.Equal(MQS_RESULT.MQS_OK, eVmc);
            return 0;
        }

        public T OnUi<T>(Func<T> work)
        {
            return (T)Ui.Invoke(work);
        }

        // The workstation's attributes (its buttons' font).
        public static WinFormEx.VelverioAttributes Attributes()
        {
            WinFormEx.VelverioAttributes attributes = new WinFormEx.VelverioAttributes();
            attributes.m_pButtonProp.m_strFontName = "Arial";
            attributes.m_pButtonProp.m_nFontSize = 8;
            return attributes;
        }

        // The layout settings: monitor M, the receiver's first monitor, split 1x2, with local access.
        public static void SetLayout()
        {
            CqsDBSettingsManager settings = CqsVmcManager.Instance().DBSettingsManager;
            CwsMonitorSettings[] aSettings = null;
            int nKey = 0;
            Assert.Equal(MQS_RESULT.MQS_OK, settings.GetMonitorsSettingsForUpdate(ref aSettings, ref nKey));
            CwsMonitorSettings monitor = new CwsMonitorSettings();
            monitor.rxName = "Control room PC-RX";
            monitor.monitorName = "Wall left";
            monitor.devAddr = Device(300, 6, 1);
            monitor.Mode = MQS_MonitorMode.MQS_MONITOR_MODE_1x2;
            monitor.bLocalAccess = true;
            Assert.Equal(MQS_RESULT.MQS_OK, settings.SetMonitorsSettings(new[] { monitor }, nKey));
        }

        // A device of a site of SdkSystem.xml (site part1 100 north, 200 south, 300 the receivers).
        public static MQS_DeviceAddressBuffer Device(int nSite, int nType, int nId)
        {
            s_QS_DeviceAddress addr = new s_QS_DeviceAddress();
            addr.site.eSiteType = nSite == 300 ? e_QS_SiteType.QS_MONITOR : (e_QS_SiteType)1014;
            addr.site.SiteID.part1 = nSite;
            addr.site.SiteID.part2 = 1;
            addr.eDeviceType = nType;
            addr.nDeviceID = nId;
            MQS_DeviceAddressBuffer buffer = new MQS_DeviceAddressBuffer();
            buffer.Fill(&addr);
            return buffer;
        }

        public static MQS_MonitorAndRectBuffer MonitorAndRect(MQS_DeviceAddressBuffer monitor, uint nRect)
        {
            s_QS_MonitorAndRect monitorAndRect = new s_QS_MonitorAndRect();
            monitor.Extract(&monitorAndRect.monitor);
            monitorAndRect.nRectIndex = nRect;
            MQS_MonitorAndRectBuffer buffer = new MQS_MonitorAndRectBuffer();
            buffer.Fill(&monitorAndRect);
            return buffer;
        }

        // Waits 10 s at most for the condition; on the UI thread it pumps the messages meanwhile (no other thread may:
        // Mono's X11 driver has one X connection, and two threads reading it take each other's events).
        public static bool Wait(Func<bool> condition)
        {
            // What the condition last said is the answer (asked again, a state seen may have moved on).
            DateTime end = DateTime.Now.AddSeconds(10);
            bool bMet;
            while (!(bMet = condition()) && DateTime.Now < end)
            {
                if (Thread.CurrentThread == s_uiThread)
                    Application.DoEvents();
                Thread.Sleep(10);
            }
            return bMet;
        }

        // A VMC command: its answer when it was refused, else its reply.
        public static MQS_RESULT Run(Func<CqsRequest, MQS_RESULT> command)
        {
            CqsResult pReply = null;
            CqsRequest pRequest = new CqsRequest();
            pRequest.pUserCallback = o => pReply = (CqsResult)o;
            MQS_RESULT eResult = command(pRequest);
            if (eResult != MQS_RESULT.MQS_OK)
                return eResult;
            Assert.True(Wait(() => pReply != null));
            return pReply.eReturnValue;
        }
    }
}
