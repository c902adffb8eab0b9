/*
 * Wraps a CvnPlaybackRequester and routes each of its replies and its end-of-file event through
 * PlaybackReplyManager so callers get them in the chosen context. Most requests go through Send,
 * which registers the caller's callback under a ReplyKind and gives the requester a reply that
 * performs that kind with the result. RequestMove and RequestGetTimeLimits build their own reply
 * because theirs carries more than a result. End-of-file travels from the requester to OnPlayEof,
 * then through DoPerformEvent to RaisePlaybackPlayEof and PlaybackPlayEofEvent. The query and Ask
 * methods go straight to the requester.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

namespace DalvaTo
{
    /// <summary>
    /// Playback of one device's recording (old style): set the database site, the database, the
    /// device and the start time, then activate into a window, get the time limits, play, move
    /// and stop. Replies go through the PlaybackReplyManager, posted to the synchronization
    /// context that was current at construction when postCallbacks is set; PlaybackPlayEofEvent
    /// tells that play stopped at the end of the recording.
    /// </summary>
    public partial class CvnPlayback : IDisposable
    {
        public delegate void GetTimeLimitsReplyCallback(MqsResult result, uint requestID, TimePair limits);
        public delegate void GetTimeLimitsReplyCallback0(MqsResult result, uint requestID, TimePair limits);
        public delegate void MoveReplyCallback0(MqsResult result, EpisodeEndData hEpisodeEndData);

        private readonly PlaybackReplyManager m_replyManager = new PlaybackReplyManager();
        private readonly CvnPlaybackRequester m_performer;
        private readonly MqsDeviceType m_deviceType;

        public CvnPlayback(ICvnRecorder hRecorder, MqsDeviceType deviceType, [MarshalAs(UnmanagedType.U1)] bool postCallbacks)
        {
            m_deviceType = deviceType;
            m_replyManager.InvokingTarget = postCallbacks ? SynchronizationContext.Current : null;
            // Prepared before the requester exists and is subscribed to, so its first end-of-file
            // already has a handler.
            m_replyManager.PrepareEvent(PlaybackReplyManager.EventKind.PlayEofStopped, new NoParamEventHandler(RaisePlaybackPlayEof));
            m_performer = new CvnPlaybackRequester(hRecorder, deviceType);
            m_performer.PlayEofEvent += OnPlayEof;
        }

        /// <summary>
        /// The finalizer also disposes the requester, since Dispose(bool) does so whatever its
        /// flag.
        /// </summary>
        ~CvnPlayback()
        {
            Dispose(false);
        }

        public event NoParamEventHandler PlaybackPlayEofEvent;

        public MqsSiteType AssistantSiteType { get; set; }
        public MqsSiteID AssistantSiteID { get; set; }
        public IPAddress AssistantSiteIP { get; set; }
        public MqsDBInformation DbInformation { get; set; }
        public MqsDeviceAddress DeviceAddress { get; set; }
        /// <summary>
        /// Boxed, so a null or non-DateTime value is allowed; RequestActivate then starts from
        /// default(DateTime).
        /// </summary>
        public ValueType InitTime { get; set; }

        private void OnPlayEof()
        {
            m_replyManager.DoPerformEvent(PlaybackReplyManager.EventKind.PlayEofStopped, null);
        }

        private void RaisePlaybackPlayEof()
        {
            this.PlaybackPlayEofEvent?.Invoke();
        }

        /// <summary>
        /// Registers the callback under its reply kind, sends the request with a reply that
        /// performs it, and cancels the registration when the request is refused.
        /// </summary>
        private bool Send(PlaybackReplyManager.ReplyKind kind, Delegate callback, Func<ReplyCbk<MqsResult>, bool> request)
        {
            // The performed reply's arguments are packed in an object array, here just the result;
            // RequestMove and RequestGetTimeLimits pack more.
            return m_replyManager.SendRequest((int)kind, callback, () => request(result => m_replyManager.DoPerformReply(kind, new object[] { result })));
        }

        public bool RequestActivate(IntPtr targetWinHandle, MqsWinRect targetRectangle, ActionReplyCallback callback)
        {
            // Missing settings refuse the request with false before anything is registered, so no
            // callback is performed for it.
            if (DeviceAddress == null || DbInformation == null || AssistantSiteType == null || AssistantSiteID == null)
                return false;
            // E.g. InitTime left null gives default(DateTime) as the start time.
            DateTime initTime = InitTime is DateTime ? (DateTime)InitTime : default(DateTime);
            return Send(PlaybackReplyManager.ReplyKind.Activate, callback, reply => m_performer.RequestActivate(
                new MqsSiteAddress(AssistantSiteType, AssistantSiteID), AssistantSiteIP, DbInformation, DeviceAddress, initTime, targetWinHandle, targetRectangle, reply));
        }

        public bool RequestDeactivate(ActionReplyCallback callback)
        {
            // The requester's method fits as a method group because its only parameter is the
            // reply.
            return Send(PlaybackReplyManager.ReplyKind.Deactivate, callback, m_performer.RequestDeactivate);
        }

        public bool RequestStartPlay(int nPlayStep, uint nSpeedPercent, [MarshalAs(UnmanagedType.U1)] bool bGetFrameData, [MarshalAs(UnmanagedType.U1)] bool bEpisodesOnly, ActionReplyCallback callback)
        {
            return Send(PlaybackReplyManager.ReplyKind.StartPlayEx, callback, reply => m_performer.RequestStartPlay(nPlayStep, nSpeedPercent, bGetFrameData, bEpisodesOnly, reply));
        }

        public bool RequestStopPlay(ActionReplyCallback callback)
        {
            return Send(PlaybackReplyManager.ReplyKind.StopPlayEx, callback, m_performer.RequestStopPlay);
        }

        public bool RequestMoveToTime(ValueType time, ActionReplyCallback callback)
        {
            // A non-DateTime time is refused with false before registration.
            if (!(time is DateTime))
                return false;
            // Moving to a time is answered under GetDbFrameByTimeEx with the result alone;
            // RequestMove uses GetDbFrameEx.
            return Send(PlaybackReplyManager.ReplyKind.GetDbFrameByTimeEx, callback, reply => m_performer.RequestMoveToTime((DateTime)time, reply));
        }

        public bool RequestMove(MqsMoveType moveType, MoveReplyCallback0 callback)
        {
            const PlaybackReplyManager.ReplyKind kind = PlaybackReplyManager.ReplyKind.GetDbFrameEx;
            // Result and Data become two arguments, matching MoveReplyCallback0's result and
            // episode end data.
            return m_replyManager.SendRequest((int)kind, callback, () => m_performer.RequestMove(moveType, reply => m_replyManager.DoPerformReply(kind, new object[] { reply.Result, reply.Data })));
        }

        public bool RequestGetTimeLimits(uint nRequestID, GetTimeLimitsReplyCallback callback)
        {
            const PlaybackReplyManager.ReplyKind kind = PlaybackReplyManager.ReplyKind.GetActualTimeLimits;
            // Result, Context and Data become GetTimeLimitsReplyCallback's result, request ID and
            // limits, in that order.
            return m_replyManager.SendRequest((int)kind, callback, () => m_performer.RequestGetTimeLimits(nRequestID, reply => m_replyManager.DoPerformReply(kind, new object[] { reply.Result, reply.Context, reply.Data })));
        }

        public bool RequestGetJpegSnapshot(string fileName, ReplyCbk<MqsResult> callback)
        {
            return Send(PlaybackReplyManager.ReplyKind.GetJpegSnapshot, callback, reply => m_performer.RequestGetJpegSnapshot(fileName, reply));
        }

        /// <summary>
        /// These answer synchronously, so nothing here passes through the reply manager or its
        /// context.
        /// </summary>
        public Status GetActivationStatus() { return m_performer.GetActivationStatus(); }
        public IPlaybackData GetPlaybackData() { return m_performer.GetPlaybackData(); }
        public PlaybackPlayParams GetPlaybackPlayParams() { return m_performer.GetPlaybackPlayParams(); }
        public bool AskRefreshVideoOutput() { return m_performer.AskRefreshVideoOutput(); }
        public bool AskClearVideoOutput() { return m_performer.AskClearVideoOutput(); }
        public bool AskResizeVideoOutput(MqsWinRect targetRectangle) { return m_performer.AskResizeVideoOutput(targetRectangle); }

        internal ReplyManager GetReplyManager()
        {
            return m_replyManager;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            m_performer.Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from disposing the requester a second time after an explicit
            // Dispose.
            GC.SuppressFinalize(this);
        }
    }
}
