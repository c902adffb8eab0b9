using System;

namespace DalvaTo
{
    /// <summary>
    /// The old-style site's listener: the SDK's connect and disconnect replies go to the callbacks
    /// that CvnSite registered.
    /// </summary>
    internal class SiteListener : ReplyManager
    {
        public enum ReplyKind
        {
            Connect = 1,
            Disconnect = 2,
        }

        public void OnConnectToSiteReply(e_CQ_RESULT result)
        {
            PerformReply((int)ReplyKind.Connect, DefaultContextID, new object[] { ResultBuilder.ToManaged(result) });
        }

        public void OnDisconnectFromSiteReply(e_CQ_RESULT result)
        {
            PerformReply((int)ReplyKind.Disconnect, DefaultContextID, new object[] { ResultBuilder.ToManaged(result) });
        }
    }
}
