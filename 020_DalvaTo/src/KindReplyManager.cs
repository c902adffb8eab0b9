using System;

namespace DalvaTo
{
    /// <summary>
    /// A reply manager keyed by reply kind alone, for the old-style classes whose replies come
    /// from a performer: a request registers its callback under its kind, the reply performs it
    /// (posted to the InvokingTarget when one is set).
    /// </summary>
    internal class KindReplyManager : ReplyManager
    {
        public bool PrepareReply(int kind, Delegate replyCallback)
        {
            return RegisterNewReply(kind, DefaultContextID, replyCallback);
        }

        public void DoPerformReply(int kind, params object[] replyParams)
        {
            PerformReply(kind, DefaultContextID, replyParams);
        }

        public void PrepareEvent(int kind, Delegate eventCallback)
        {
            RegisterEvent(kind, eventCallback);
        }

        public void DoPerformEvent(int kind, params object[] eventParams)
        {
            PerformEvent(kind, eventParams);
        }
    }
}
