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

        // The client leaves the VMC's list: no more events are queued for it. An unknown client
        // answers MQS_NOTFOUND.
        public MQS_RESULT UnRegisterForEvents(uint nClientContext)
        {
            return CqsVmcManager.Instance().EventHandler.UnRegisterClient(nClientContext) ? MQS_RESULT.MQS_OK : MQS_RESULT.MQS_NOTFOUND;
        }

        // Starts the VMC on its own session with the Nucleus as the given user; the callback hears the
        // result as a CqsResult.
        public MQS_RESULT InitializeVmc(string strUserName, string strPassword, System.Threading.WaitCallback pCallback, object pUserObject)
        {
            return CqsVmcManager.Instance().Initialize(strUserName, strPassword, pCallback, pUserObject);
        }
    }
}
