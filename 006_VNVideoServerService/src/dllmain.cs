/*
 * Installs and runs a Windows service. The installer class registers it to run as LocalSystem with
 * delayed automatic start. The service class builds a native video server proxy when it is
 * constructed and makes sure an event log source exists. On stop or system shutdown it shuts that
 * proxy down, releases any crash report wrapper and logs the event. Both constructors use a flag
 * so that base disposal runs if initialization throws, and both Dispose overrides free the
 * component container before calling the base.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;

namespace VNVideoServerService
{
    [RunInstaller(true)]
    public partial class ServiceInstaller : System.Configuration.Install.Installer
    {
        private System.ComponentModel.Container components;
        private System.ServiceProcess.ServiceInstaller serviceInstaller1;
        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;

        public ServiceInstaller()
        {
            // Set to true only after InitializeComponent returns, so the finally block disposes
            // the base only when setup threw; the exception still propagates.
            bool initialized = false;
            try
            {
                InitializeComponent();
                initialized = true;
            }
            finally
            {
                if (!initialized)
                {
                    base.Dispose(true);
                }
            }
        }

        private void DisposeComponents()
        {
            // The installer's InitializeComponent never assigns components, so here the null check
            // skips disposal.
            System.ComponentModel.Container container = components;
            if (container != null)
            {
                container.Dispose();
            }
        }

        private void InitializeComponent()
        {
            serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
            serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            serviceInstaller1.DisplayName = "ElleTorVideoServer";
            serviceInstaller1.ServiceName = "ElleTorVideoServer";
            serviceInstaller1.AfterInstall += new System.Configuration.Install.InstallEventHandler(AfterInstallEventHandler);
            serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            serviceInstaller1.DelayedAutoStart = true;
            serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            serviceProcessInstaller1.Password = null;
            serviceProcessInstaller1.Username = null;
            Installers.Add(serviceProcessInstaller1);
            Installers.Add(serviceInstaller1);
        }

        /// <summary>
        /// The try/finally makes the base Dispose run even if disposing the container throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // The finalizer path leaves the managed components alone.
                base.Dispose(false);
            }
        }
    }

    public partial class VNVideoServerServiceWinService : System.ServiceProcess.ServiceBase
    {
        private System.ComponentModel.Container components;
        private string m_EventLogSource;
        private string m_NucleusIP;
        private unsafe VideoServerLoader.VideoServerProxy* m_pVideoServerProxy;
        private unsafe VnCrashReportWrapper* m_pCrashReportWrapper;

        public unsafe VNVideoServerServiceWinService()
        {
            bool initialized = false;
            try
            {
                InitializeComponent();
                m_NucleusIP = null;
                m_pCrashReportWrapper = null;
                // Reserves 16 bytes of native memory, and the proxy is constructed in place. If
                // construction throws, constructed stays false and the memory is deleted. A null
                // allocation leaves the proxy null.
                VideoServerLoader.VideoServerProxy* memory = (VideoServerLoader.VideoServerProxy*)NativeModule.@new(16u);
                bool constructed = false;
                VideoServerLoader.VideoServerProxy* proxy;
                try
                {
                    if (memory != null)
                    {
                        proxy = NativeModule.ConstructVideoServerProxy(memory, false);
                    }
                    else
                    {
                        proxy = null;
                    }
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        NativeModule.delete((void*)memory);
                    }
                }
                m_pVideoServerProxy = proxy;
                m_EventLogSource = "ElleTorVideoserver";
                // Checking first matters because CreateEventSource throws when the source is
                // already registered.
                if (!EventLog.SourceExists(m_EventLogSource))
                {
                    EventLog.CreateEventSource(m_EventLogSource, "Application");
                }
                initialized = true;
            }
            finally
            {
                if (!initialized)
                {
                    base.Dispose(true);
                }
            }
        }

        protected override unsafe void OnStop()
        {
            m_NucleusIP = null;
            // The crash wrapper pointer is cleared after it is destroyed and deleted, so a later
            // stop or shutdown call skips it.
            NativeModule.ShutdownVideoServer(m_pVideoServerProxy, VideoServerLoader.VideoServerProxy.ERunMode.ERunMode_LocalWeb);
            VnCrashReportWrapper* crashReportWrapper = m_pCrashReportWrapper;
            if (crashReportWrapper != null)
            {
                NativeModule.DestroyCrashReportWrapper(crashReportWrapper);
                NativeModule.delete((void*)crashReportWrapper);
                m_pCrashReportWrapper = null;
            }
            EventLog.WriteEntry(m_EventLogSource, "Stopped");
        }

        protected override unsafe void OnShutdown()
        {
            m_NucleusIP = null;
            // This repeats OnStop's teardown and differs only in the log message.
            NativeModule.ShutdownVideoServer(m_pVideoServerProxy, VideoServerLoader.VideoServerProxy.ERunMode.ERunMode_LocalWeb);
            VnCrashReportWrapper* crashReportWrapper = m_pCrashReportWrapper;
            if (crashReportWrapper != null)
            {
                NativeModule.DestroyCrashReportWrapper(crashReportWrapper);
                NativeModule.delete((void*)crashReportWrapper);
                m_pCrashReportWrapper = null;
            }
            EventLog.WriteEntry(m_EventLogSource, "Stopped due to shutdown");
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            CanShutdown = true;
            CanStop = true;
            CanPauseAndContinue = false;
            AutoLog = true;
            ServiceName = "ElleTorVideoServer";
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
