using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The VMC's common service: the engine's life cycle and its clients' events, through 023's
    /// CqsVmcManager.
    /// </summary>
    public class CwsCommon
    {
        public void DestroyVmcManager()
        {
            CqsVmcManager.DestroyInstance();
        }

        // The client's context for polling its events.
        public uint RegisterForEvents()
        {
            return CqsVmcManager.Instance().RegisterClient();
        }

        // The VMC keeps no list to leave: a client that stops polling hears no more events.
        public MQS_RESULT UnRegisterForEvents(uint nClientContext)
        {
            return MQS_RESULT.MQS_OK;
        }
    }
}
