/*
 * Runs the video server as a Windows service. The installer starts the service right after
 * installing it, Main hands a new service object to ServiceBase.Run, and OnStart passes the first
 * start argument, or null, as the nucleus IP to the native video server before logging "Started".
 * DisposeComponents releases the component container when one exists.
 */
using System.Diagnostics;
using System.ServiceProcess;

namespace VNVideoServerService
{
    public partial class ServiceInstaller
    {
        // Starts the service once it is installed.
        private void AfterInstallEventHandler(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            using (ServiceController controller = new ServiceController(serviceInstaller1.ServiceName))
            {
                // Start only asks the service control manager to start the service and does not
                // wait for it to run.
                controller.Start();
            }
        }
    }

    public partial class VNVideoServerServiceWinService
    {
        static void Main()
        {
            ServiceBase.Run(new VNVideoServerServiceWinService());
        }

        // Start parameter: the nucleus IP the video server connects to.
        protected override unsafe void OnStart(string[] args)
        {
            m_NucleusIP = args != null && args.Length > 0 ? args[0] : null;
            NativeModule.StartVideoServer(m_pVideoServerProxy, VideoServerLoader.VideoServerProxy.ERunMode.ERunMode_LocalWeb, m_NucleusIP);
            EventLog.WriteEntry(m_EventLogSource, "Started");
        }

        private void DisposeComponents()
        {
            System.ComponentModel.Container container = components;
            if (container != null)
            {
                container.Dispose();
            }
        }
    }
}
