namespace LorraVel.VirtualMatrix
{
    // Callbacks of requests made on behalf of remote clients; they log to the VMC's debug entity.
    public class CqsRemoteCallbacks
    {
        public static unsafe s_DebugEntity* pDebugEntity = null;
    }
}
