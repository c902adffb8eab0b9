namespace LorraVel.VirtualMatrix
{
    using System.Threading;
    using LorraVel.ManagedUtil;

    // The monitors lists are native lists that the recorder's monitor connections fill; that native half
    // is not in this build, so the lists stay empty and no monitor or rectangle is found.
    public sealed partial class CqsMonitorsManager
    {
        public unsafe CqsMonitorsManager(CqsRequestsManager pRequestsManager, s_DebugEntity* pDebugEntity)
        {
            m_pRequestsManager = pRequestsManager;
            m_pDebugEntity = pDebugEntity;
            m_pLockWaitEvent = new AutoResetEvent(true);
            m_pRemoteCallbacks = new CqsRemoteCallbacks();
        }

        public unsafe CqsMonitor* FindMonitor(s_QS_DeviceAddress* deviceAddress, bool bDeactivating)
        {
            return null;
        }

        public unsafe CqsMonitor* FindMonitor(uint nMonitorContext, bool bDeactivating)
        {
            return null;
        }

        public unsafe CqsRect* FindRect(uint nRectContext)
        {
            return null;
        }

        private void FreeAllMonitors()
        {
            m_NumOfMonitorsToDeactivate = 0;
        }

        public unsafe void UpdateNewMonitorsConnectionsActions(s_QS_List* pListOfSites)
        {
        }

        public void OnReplyMonitorTerminated(uint nMonitorContext, MQS_RESULT result)
        {
            if (m_NumOfMonitorsToDeactivate > 0)
            {
                m_NumOfMonitorsToDeactivate--;
            }
            m_pRequestsManager.ReleaseRequest(nMonitorContext, result);
        }
    }
}
