using System.Threading;

namespace LorraVel.VirtualMatrix
{
    // A request in progress: its context, when it was sent, and whom to call back with which object.
    public class CqsRequest
    {
        public uint nContext;
        public ulong nStartTime;
        public object pUserObject;
        public WaitCallback pUserCallback;
    }
}
