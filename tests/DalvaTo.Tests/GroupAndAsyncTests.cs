/*
 * Tests the recorder's playback groups and its asynchronous network wrapper against a logged-in
 * Session. A CvnPlaybackGroup gets two video playbacks, is activated, reads limits, plays until an
 * end-of-file event, stops, then deactivates and removes one playback. A CvnSyncPlaybackGroup
 * moves a video and an audio playback to a shared time. A CvnAsyncNet built under a queuing
 * SynchronizationContext hands its reply back only when the test runs the queued callbacks.
 * Request-style calls become blocking waits through Session.Wait, which fails the test when a
 * request is refused or no reply comes within Session.WaitMs.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using DalvaTo;
using Xunit;

namespace DalvaTo.Tests
{
    public class GroupAndAsyncTests
    {
        /// <summary>
        /// One second before the end time (time2) that the limits check below expects for camera 2,
        /// so playback started here reaches camera 2's end almost at once.
        /// </summary>
        private static readonly DateTime NearParkingEnd = new DateTime(2026, 1, 10, 10, 29, 59);

        [Fact]
        public void SyncedGroupPlaysTwoDevices()
        {
            using (var session = Session.LoggedIn())
            using (var group = new CvnPlaybackGroup(session.Recorder, false))
            {
                // The handler adds under a lock and sets the event, so the test thread can block
                // until the first end-of-file report and then read the ids.
                var eofIds = new List<uint>();
                var eof = new ManualResetEventSlim();
                group.PlaybackPlayEofEvent += id => { lock (eofIds) eofIds.Add(id); eof.Set(); };
                Assert.True(group.AddVideoPlayback(1, IPAddress.Loopback, PlaybackTests.SiteType, PlaybackTests.North, PlaybackTests.NorthDb, PlaybackTests.Camera(1), NearParkingEnd, IntPtr.Zero, null));
                Assert.True(group.AddVideoPlayback(2, IPAddress.Loopback, PlaybackTests.SiteType, PlaybackTests.North, PlaybackTests.NorthDb, PlaybackTests.Camera(2), NearParkingEnd, IntPtr.Zero, null));
                // A second add with an id already in the group returns false, even with identical
                // arguments.
                Assert.False(group.AddVideoPlayback(2, IPAddress.Loopback, PlaybackTests.SiteType, PlaybackTests.North, PlaybackTests.NorthDb, PlaybackTests.Camera(2), NearParkingEnd, IntPtr.Zero, null));

                // none holds whichever callback was passed last. The final deactivate call reuses
                // the one built for the wait before it, whose TaskCompletionSource is already
                // completed, so any later call through it is ignored by TrySetResult.
                ActionReplyCallback none = null;
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => group.RequestActivatePlaybacks(none = r => cb(r))));
                TimePair limits = null;
                // limits is assigned before cb(r), so it is set by the time Wait returns.
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => group.RequestGetPlaybackLimits(2, 43u, (id, r, req, l) => { limits = l; cb(r); })));
                Assert.Equal(new DateTime(2026, 1, 10, 10, 30, 0), limits.time2);

                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => group.RequestStartPlay(1, 1000, false, false, none = r => cb(r))));
                Assert.True(eof.Wait(Session.WaitMs), "no end-of-file event");
                // The parking recording ends first; the gate camera plays on.
                Assert.Equal(new uint[] { 2 }, eofIds.ToArray());
                // One end-of-file report does not stop the group, because device 1 is still
                // playing.
                Assert.True(group.IsPlayingNow());
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => group.RequestStopPlay(none = r => cb(r))));
                Assert.False(group.IsPlayingNow());

                // This request returns an MqsResult instead of a bool, so it is compared with OK
                // to fit Wait's Func<Action<T>, bool>.
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => group.RequestDeactivateGivenPlaybacks(new uint[] { 2 }, none = r => cb(r)) == MqsResult.OK));
                // Deactivating the same, already inactive id again returns CompletedImmediately
                // directly.
                Assert.Equal(MqsResult.CompletedImmediately, group.RequestDeactivateGivenPlaybacks(new uint[] { 2 }, none));
                // Only the deactivated id 2 is dropped, which leaves 1 as the sole id.
                Assert.True(group.RemoveInactivePlaybacks());
                Assert.Equal(new List<uint> { 1 }, group.GetPlaybackIDs());
            }
        }

        [Fact]
        public void SyncGroupMovesTogetherAndRefusesUnrecordedTimes()
        {
            using (var session = Session.LoggedIn())
            using (var group = new CvnSyncPlaybackGroup(session.Recorder))
            {
                Assert.True(group.AddVideoPlayback(1, null, PlaybackTests.SiteType, PlaybackTests.North, PlaybackTests.NorthDb, PlaybackTests.Camera(1), PlaybackTests.Start, IntPtr.Zero, null));
                Assert.True(group.AddAudioPlayback(2, null, PlaybackTests.SiteType, PlaybackTests.North, PlaybackTests.NorthDb,
                    new MqsDeviceAddress(PlaybackTests.SiteType, PlaybackTests.North, MqsDeviceType.Microphone, 1), PlaybackTests.Start));
                Assert.Equal(MqsResult.OK, group.ActivatePlaybacks());
                // Ten minutes in lies inside both recordings, so the move succeeds for the video
                // and the audio playback together.
                Assert.Equal(MqsResult.OK, group.MoveToTime(PlaybackTests.Start.AddMinutes(10)));
                // The microphone recorded only until 9:00, so 10:00 is outside its recording.
                Assert.Equal(MqsResult.NotValid, group.MoveToTime(PlaybackTests.Start.AddHours(2)));
                Assert.Equal(MqsResult.OK, group.DeactivatePlaybacks());
            }
        }

        /// <summary>
        /// Post only records each callback and never runs it, so the test decides when and on which
        /// thread replies are delivered. Send is not overridden.
        /// </summary>
        private sealed class QueueContext : SynchronizationContext
        {
            public readonly List<Action> Posted = new List<Action>();
            /// <summary>
            /// Post may be called from another thread while the test reads or runs the list, so
            /// both sides lock Posted.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { lock (Posted) Posted.Add(() => d(state)); }
        }

        [Fact]
        public void AsyncNetPostsRepliesToTheContext()
        {
            using (var session = Session.LoggedIn())
            {
                var context = new QueueContext();
                SynchronizationContext previous = SynchronizationContext.Current;
                // The queuing context is current only while CvnAsyncNet is constructed and is
                // restored in finally. The test expects replies to reach that context even after
                // it stops being current.
                SynchronizationContext.SetSynchronizationContext(context);
                CvnAsyncNet net;
                try { net = new CvnAsyncNet(session.Recorder, true); }
                finally { SynchronizationContext.SetSynchronizationContext(previous); }
                using (net)
                {
                    var got = new ManualResetEventSlim();
                    DataReply<MqsSite[]> sites = null;
                    Assert.True(net.RequestGetListOfSites(r => { sites = r; got.Set(); }));
                    // Within 300 ms the callback must not have run, because the reply sits queued
                    // in the context.
                    Assert.False(got.Wait(300));
                    // Polls for up to 50 × 20 ms = 1 s until the first callback has been posted.
                    for (int i = 0; i < 50 && context.Posted.Count == 0; i++) Thread.Sleep(20);
                    // Runs the queued callbacks on the test thread, which is where the reply
                    // callback sets sites and the event.
                    lock (context.Posted) context.Posted.ForEach(a => a());
                    Assert.True(got.IsSet);
                    Assert.Equal(3, sites.Data.Length);
                }
            }
        }
    }
}
