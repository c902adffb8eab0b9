namespace LorraVel.VirtualMatrix
{
    // Listener of the playback replies of the streams; its port is set once a listener is started, which
    // nothing in this build does.
    public class CqsPlaybackListener
    {
        private CqsStreamsManager m_pStreamsManager;
        private CqsRequestsManager m_pRequestsManager;
        private unsafe s_DebugEntity* m_pDebugEntity;
        private uint m_ListenerPort = 0;

        public unsafe CqsPlaybackListener(CqsStreamsManager pStreamsManager, CqsRequestsManager pRequestsManager, s_DebugEntity* pDebugEntity)
        {
            m_pStreamsManager = pStreamsManager;
            m_pRequestsManager = pRequestsManager;
            m_pDebugEntity = pDebugEntity;
        }

        public uint ListenerPort
        {
            get { return m_ListenerPort; }
        }
    }
}
