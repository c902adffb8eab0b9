/*
 * Keeps a sorted table of members keyed by playback ID, each with its own CvnPlaybackRequester and
 * the settings it will be activated with. All access to the table takes a lock on it, and group
 * operations work on a copy from All so requests are sent outside the lock. Group requests fan out
 * through SendToAll, which counts member replies and performs one group reply. Per-playback
 * queries go straight to a member's requester. Member end-of-file and frame events are tagged with
 * the member's ID and performed as group events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

namespace DalvaTo
{
    /// <summary>
    /// A group of playbacks played in sync (old style): add video or audio playbacks by ID, then
    /// activate, play, move and stop them together. A group request is answered when every
    /// playback has answered, with the first result that is not OK. Replies and events go through
    /// the group's reply manager, posted to the synchronization context that was current at
    /// construction when postCallbacks is set.
    /// </summary>
    public partial class CvnPlaybackGroup : IDisposable
    {
        public delegate void GetPlaybackLimitsReplyCallback(uint playbackID, MqsResult result, uint requestID, TimePair limits);
        public delegate void GroupPlaybackEventHandler(uint playbackID);

        /// <summary>
        /// Reply kinds keyed in the reply manager, one per group request so their callbacks stay
        /// apart; deactivating given playbacks has its own kind, separate from deactivating the
        /// whole group.
        /// </summary>
        private const int ActivateReply = 1, DeactivateReply = 2, DeactivateGivenReply = 3, StartPlayReply = 4, StopPlayReply = 5,
            MoveReply = 6, MoveToTimeReply = 7, LimitsReply = 8;
        /// <summary>
        /// Event kinds, numbered separately from the reply kinds.
        /// </summary>
        private const int EofEvent = 1, FrameEvent = 2;

        /// <summary>
        /// Only targetWinHandle and targetRectangle change after Add, and they stay unset for audio
        /// members.
        /// </summary>
        private sealed class Member
        {
            public uint id;
            public CvnPlaybackRequester performer;
            public MqsSiteAddress dbSite;
            public IPAddress dbSiteIP;
            public MqsDBInformation dbInfo;
            public MqsDeviceAddress device;
            public DateTime initTime;
            public bool isVideo;
            public IntPtr targetWinHandle;
            public MqsWinRect targetRectangle;
        }

        private readonly ICvnRecorder m_hRecorder;
        private readonly KindReplyManager m_replyManager = new KindReplyManager();
        /// <summary>
        /// Sorted by ID, so All and GetPlaybackIDs list members in ascending ID order and
        /// GetCurrentGroupState reads the lowest ID.
        /// </summary>
        private readonly SortedList<uint, Member> m_members = new SortedList<uint, Member>();

        public CvnPlaybackGroup(ICvnRecorder hRecorder, [MarshalAs(UnmanagedType.U1)] bool postCallbacks)
        {
            m_hRecorder = hRecorder;
            m_replyManager.InvokingTarget = postCallbacks ? SynchronizationContext.Current : null;
            // The handlers read the event when raised, so subscribing after construction still
            // works.
            m_replyManager.PrepareEvent(EofEvent, new GroupPlaybackEventHandler(id => this.PlaybackPlayEofEvent?.Invoke(id)));
            m_replyManager.PrepareEvent(FrameEvent, new GroupPlaybackEventHandler(id => this.PlayFrameDirectEvent?.Invoke(id)));
        }

        ~CvnPlaybackGroup()
        {
            Dispose(false);
        }

        public event GroupPlaybackEventHandler PlaybackPlayEofEvent;
        public event GroupPlaybackEventHandler PlayFrameDirectEvent;

        private bool Add(uint playbackID, IPAddress dbSiteIP, MqsSiteType dbSiteType, MqsSiteID dbSiteID, MqsDBInformation dbInfo, MqsDeviceAddress devAddr, ValueType initTime, bool isVideo)
        {
            lock (m_members)
            {
                // A duplicate ID or a missing device or database info refuses the add before
                // anything is created.
                if (m_members.ContainsKey(playbackID) || devAddr == null || dbInfo == null)
                    return false;
                var member = new Member
                {
                    id = playbackID, dbSite = new MqsSiteAddress(dbSiteType, dbSiteID), dbSiteIP = dbSiteIP, dbInfo = dbInfo,
                    device = devAddr, initTime = initTime is DateTime ? (DateTime)initTime : default(DateTime), isVideo = isVideo,
                };
                // Video members play from a camera, audio members from a microphone.
                member.performer = new CvnPlaybackRequester(m_hRecorder, isVideo ? MqsDeviceType.Camera : MqsDeviceType.Microphone);
                // The handlers capture playbackID so group subscribers learn which member raised
                // the event; the frame itself is not passed on.
                member.performer.PlayEofEvent += () => m_replyManager.DoPerformEvent(EofEvent, playbackID);
                member.performer.PlayFrameEvent += frame => m_replyManager.DoPerformEvent(FrameEvent, playbackID);
                m_members.Add(playbackID, member);
            }
            return true;
        }

        public bool AddVideoPlayback(uint playbackID, IPAddress dbSiteIP, MqsSiteType dbSiteType, MqsSiteID dbSiteID, MqsDBInformation dbInfo, MqsDeviceAddress devAddr, ValueType initTime, IntPtr targetWinHandle, MqsWinRect targetRectangle)
        {
            // When Add refuses, e.g. for a duplicate ID, false returns before any window settings
            // are stored.
            if (!Add(playbackID, dbSiteIP, dbSiteType, dbSiteID, dbInfo, devAddr, initTime, true))
                return false;
            Member m = Get(playbackID);
            m.targetWinHandle = targetWinHandle;
            m.targetRectangle = targetRectangle;
            return true;
        }

        public bool AddAudioPlayback(uint playbackID, IPAddress dbSiteIP, MqsSiteType dbSiteType, MqsSiteID dbSiteID, MqsDBInformation dbInfo, MqsDeviceAddress devAddr, ValueType initTime)
        {
            return Add(playbackID, dbSiteIP, dbSiteType, dbSiteID, dbInfo, devAddr, initTime, false);
        }

        /// <summary>Removes the playbacks that are not active.</summary>
        public bool RemoveInactivePlaybacks()
        {
            lock (m_members)
            {
                // ToList copies the matches first, so removing from m_members does not disturb the
                // enumeration; each removed requester is disposed.
                foreach (Member m in m_members.Values.Where(x => x.performer.GetActivationStatus() == Status.Off).ToList())
                {
                    m.performer.Dispose();
                    m_members.Remove(m.id);
                }
            }
            // True whether or not anything was removed.
            return true;
        }

        public List<uint> GetPlaybackIDs()
        {
            lock (m_members) return m_members.Keys.ToList();
        }

        private Member Get(uint playbackID)
        {
            Member m;
            lock (m_members) return m_members.TryGetValue(playbackID, out m) ? m : null;
        }

        private List<Member> All()
        {
            lock (m_members) return m_members.Values.ToList();
        }

        public IPlaybackData GetPlaybackData(uint playbackID)
        {
            Member m = Get(playbackID);
            return m == null ? null : m.performer.GetPlaybackData();
        }

        public PlaybackPlayParams GetPlaybackPlayParams(uint playbackID)
        {
            Member m = Get(playbackID);
            return m == null ? null : m.performer.GetPlaybackPlayParams();
        }

        public bool IsPlayingNow()
        {
            // True when any member has started playing, not only when all have.
            return All().Any(m => m.performer.IsPlayStarted());
        }

        /// <summary>The state of the first playback of the group (all play in sync).</summary>
        public MqsPlaybackState GetCurrentGroupState()
        {
            List<Member> members = All();
            // An empty group reports EmptyPlayback without reading a member; otherwise the
            // lowest-ID member stands for the group.
            return members.Count == 0 ? MqsPlaybackState.EmptyPlayback : members[0].performer.GetPlaybackPlayParams().state;
        }

        /// <summary>
        /// The call comes before &amp;&amp; all, so every video member is refreshed even after one
        /// fails. The result is true only if all succeeded, and also true with no video members.
        /// </summary>
        public bool AskRefreshVideoOutputs() { return All().Where(m => m.isVideo).Aggregate(true, (all, m) => m.performer.AskRefreshVideoOutput() && all); }
        public bool AskRefreshPlaybackVideoOutput(uint playbackID) { Member m = Get(playbackID); return m != null && m.performer.AskRefreshVideoOutput(); }
        public bool AskClearPlaybackVideoOutput(uint playbackID) { Member m = Get(playbackID); return m != null && m.performer.AskClearVideoOutput(); }

        /// <summary>Moves the playback's video to the new rectangle of its window.</summary>
        public bool AskResizePlaybackVideoOutput(uint playbackID, MqsWinRect targetRectangle)
        {
            Member m = Get(playbackID);
            if (m == null)
                return false;
            // The stored rectangle is updated even when the resize call fails.
            m.targetRectangle = targetRectangle;
            return m.performer.AskResizeVideoOutput(targetRectangle);
        }

        /// <summary>
        /// Sends one request to each given playback; the group's reply, the first result that is
        /// not OK, is performed when all have answered.
        /// </summary>
        private bool SendToAll(int kind, Delegate callback, List<Member> members, Func<Member, ReplyCbk<MqsResult>, bool> request)
        {
            // An empty member list or a failed registration returns false with no requests sent,
            // so the callback is not performed.
            if (members.Count == 0 || !m_replyManager.PrepareReply(kind, callback))
                return false;
            // State shared by the member replies of this one group request; each SendToAll call
            // gets its own counter, result and gate.
            int pending = members.Count;
            MqsResult groupResult = MqsResult.OK;
            object gate = new object();
            ReplyCbk<MqsResult> one = result =>
            {
                bool last;
                lock (gate)
                {
                    // Keeps the first failure; e.g. replies OK, then Error, then OK give Error.
                    if (groupResult == MqsResult.OK)
                        groupResult = result;
                    // Decrement and test under the gate so only the reply that reaches zero
                    // performs the group reply; e.g. with 3 members, pending goes from 3 to 2, 1
                    // and 0, and the third reply performs it.
                    last = --pending == 0;
                }
                // The group reply is performed outside the gate.
                if (last)
                    m_replyManager.DoPerformReply(kind, groupResult);
            };
            foreach (Member m in members)
            {
                // A member that refuses counts as an Error reply at once, so the group reply still
                // comes when every member is accounted for; if all refuse, it is performed during
                // this loop.
                if (!request(m, one))
                    one(MqsResult.Error);
            }
            // True once registration succeeded, even if members refused; refusals show in the
            // group result.
            return true;
        }

        public bool RequestActivatePlaybacks(Delegate callback)
        {
            return SendToAll(ActivateReply, callback, All(), (m, reply) => m.performer.RequestActivate(m.dbSite, m.dbSiteIP, m.dbInfo, m.device, m.initTime, m.targetWinHandle, m.targetRectangle, reply));
        }

        public bool RequestDeactivatePlaybacks(Delegate callback)
        {
            return SendToAll(DeactivateReply, callback, All(), (m, reply) => m.performer.RequestDeactivate(reply));
        }

        /// <summary>
        /// CompletedImmediately (no reply follows) when none of the given playbacks is active; else OK, and the reply follows.
        /// </summary>
        public MqsResult RequestDeactivateGivenPlaybacks(IEnumerable<uint> playbackIDs, Delegate callback)
        {
            // Unknown IDs and inactive members are skipped, so only active members are counted as
            // pending.
            List<Member> members = playbackIDs.Select(Get).Where(m => m != null && m.performer.GetActivationStatus() != Status.Off).ToList();
            if (members.Count == 0)
                return MqsResult.CompletedImmediately;
            return SendToAll(DeactivateGivenReply, callback, members, (m, reply) => m.performer.RequestDeactivate(reply)) ? MqsResult.OK : MqsResult.Error;
        }

        public bool RequestStartPlay(int nPlayStep, uint nSpeedPercent, [MarshalAs(UnmanagedType.U1)] bool bGetFrameData, [MarshalAs(UnmanagedType.U1)] bool bEpisodesOnly, Delegate callback)
        {
            return SendToAll(StartPlayReply, callback, All(), (m, reply) => m.performer.RequestStartPlay(nPlayStep, nSpeedPercent, bGetFrameData, bEpisodesOnly, reply));
        }

        public bool RequestStopPlay(Delegate callback)
        {
            return SendToAll(StopPlayReply, callback, All(), (m, reply) => m.performer.RequestStopPlay(reply));
        }

        public bool RequestMove(MqsMoveType moveType, Delegate callback)
        {
            // The move reply carries data, but only its Result reaches the group count.
            return SendToAll(MoveReply, callback, All(), (m, reply) => m.performer.RequestMove(moveType, r => reply(r.Result)));
        }

        public bool RequestMoveToTime(ValueType time, Delegate callback)
        {
            // A non-DateTime time is refused with false before registration.
            if (!(time is DateTime))
                return false;
            return SendToAll(MoveToTimeReply, callback, All(), (m, reply) => m.performer.RequestMoveToTime((DateTime)time, reply));
        }

        public bool RequestGetPlaybackLimits(uint playbackID, uint nRequestID, GetPlaybackLimitsReplyCallback callback)
        {
            Member m = Get(playbackID);
            if (m == null)
                return false;
            // Not a group request: one member answers, and the reply is performed with that
            // member's ID first, matching GetPlaybackLimitsReplyCallback.
            return m_replyManager.SendRequest((int)LimitsReply, callback, () => m.performer.RequestGetTimeLimits(nRequestID, reply => m_replyManager.DoPerformReply(LimitsReply, playbackID, reply.Result, reply.Context, reply.Data)));
        }

        internal ReplyManager GetReplyManager()
        {
            return m_replyManager;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Requesters are disposed from a copy outside the lock, then the table is cleared; the
            // finalizer takes this path too.
            foreach (Member m in All())
                m.performer.Dispose();
            lock (m_members) m_members.Clear();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
