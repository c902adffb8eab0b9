/*
 * Holds native pointers to lists of monitors and sites, plus debug and callback state, and
 * releases the native monitor lists on disposal. Dispose() calls Dispose(true), which runs
 * FreeResources; that first calls FreeAllMonitors and then passes each of the three non-null list
 * pointers to Module1.nra with 1u. The two FindMonitor overloads pass false as the second argument
 * to longer overloads.
 */
namespace LorraVel.VirtualMatrix
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;

    public sealed partial class CqsMonitorsManager : IDisposable
    {
        private AutoResetEvent m_pLockWaitEvent;
        private bool m_Terminating;
        private unsafe s_DebugEntity* m_pDebugEntity;
        private unsafe CqsSitesList* m_pListOfSites;
        private CqsRequestsManager m_pRequestsManager;
        private unsafe std.qh* m_pListOfMonitors;
        private unsafe std.qh* m_pListOfDeactivatingMonitors;
        private unsafe std.qh* m_pListOfMonitorsForDelete;
        private CqsRemoteCallbacks m_pRemoteCallbacks;
        private unsafe s_QS_MonitorAndRect* m_pLastRectForAlarm;
        private int m_NumOfMonitorsToDeactivate;
        private uint m_ContextCounter;

        private unsafe void FreeResources()
        {
            // Runs while the three list pointers are still set.
            this.FreeAllMonitors();
            // The null check skips a list that was never allocated.
            std.qh* pListOfMonitors = this.m_pListOfMonitors;
            if (pListOfMonitors != null)
            {
                Module1.nra(pListOfMonitors, 1u);
            }
            std.qh* pListOfDeactivatingMonitors = this.m_pListOfDeactivatingMonitors;
            if (pListOfDeactivatingMonitors != null)
            {
                Module1.nra(pListOfDeactivatingMonitors, 1u);
            }
            std.qh* pListOfMonitorsForDelete = this.m_pListOfMonitorsForDelete;
            if (pListOfMonitorsForDelete != null)
            {
                Module1.nra(pListOfMonitorsForDelete, 1u);
            }
        }

        public unsafe CqsSitesList* ListOfSites
        {
            // Write-only; FreeResources does not free this pointer.
            set { this.m_pListOfSites = value; }
        }

        public unsafe CqsMonitor* FindMonitor(s_QS_DeviceAddress* deviceAddress)
        {
            return this.FindMonitor(deviceAddress, false);
        }

        public unsafe CqsMonitor* FindMonitor(uint nMonitorContext)
        {
            return this.FindMonitor(nMonitorContext, false);
        }

        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // With false, nothing is released.
            if (bDisposing)
            {
                this.FreeResources();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Stops the runtime from finalizing this object, since its resources were released by
            // the call above.
            GC.SuppressFinalize(this);
        }
    }
}
