using System;

namespace DalvaTo
{
    /// This class encapsulates all the Playback replies and events into one internal class.
    internal class PlaybackReplyManager : ReplyManager
    {
        /// An enumeration of all the Playback Event kinds
        public enum EventKind
        {
            /// <summary>
            /// Event kinds are keyed separately from reply kinds in ReplyManager.
            /// </summary>
            PlayEofStopped = 1
        }

        /// An enumeration of all the Playback Reply kinds
        public enum ReplyKind
        {
            Activate = 1,
            Deactivate = 2,
            GetActualTimeLimits = 3,
            GetDbFrameEx = 4,
            GetDbFrameByPositionEx = 5,
            GetDbFrameByTimeEx = 6,
            StartPlayEx = 7,
            StopPlayEx = 8,
            GetJpegSnapshot = 9,
        }

        /// Prepare an event callback.  Only one per kind, last one prepared is the only fully functional one.
        public void PrepareEvent(EventKind kind, Delegate eventCallback)
        {
            RegisterEvent((int)kind, eventCallback);
        }

        /// <summary>
        /// Prepare the class for a new expected callback of a given type.  Can only have one entry per kind of reply.
        /// </summary>
        public bool PrepareReply(ReplyKind kind, Delegate replyCallback)
        {
            // All playback replies use the default context, so only one reply of each kind can be
            // pending.
            return RegisterNewReply((int)kind, (uint)DefaultContextID, replyCallback);
        }

        /// Cancel an expected reply because the request failed
        public void CancelReply(ReplyKind kind)
        {
            UnregisterReply((int)kind, (uint)DefaultContextID);
        }

        /// <summary>
        /// We provide a public method to execute replies so that callers can execute them directly.
        /// </summary>
        public void DoPerformReply(ReplyKind kind, object[] replyParams)
        {
            // The caller supplies the parameters, so their number and order must match the
            // delegate registered for this kind.
            PerformReply((int)kind, ReplyManager.DefaultContextID, replyParams);
        }

        /// <summary>
        /// Lets callers raise a playback event directly; the parameters must match the delegate
        /// registered for the kind.
        /// </summary>
        public void DoPerformEvent(EventKind kind, object[] eventParams)
        {
            PerformEvent((int)kind, eventParams);
        }
    }
}
