/*
 * Exercises playback of recorded video from the north site's database. It covers the
 * callback-based CvnPlayback, the synchronous CvnSyncPlayback0 and CvnSyncPlayback, the
 * CvnPlaybackRequester and the bookmark record set. Each test opens a logged-in Session, builds a
 * playback on its recorder, and waits for each result through Session.Wait. The shared fields fix
 * the site type, site id, database and recording window, and RecorderTests reuses them too. The
 * window runs from Start to End, and the tests expect times outside it to be refused.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Xml.Linq;
using DalvaTo;
using Xunit;

namespace DalvaTo.Tests
{
    public class PlaybackTests
    {
        /// <summary>
        /// These values must match the recording the session exposes. GetTimeLimits is expected to
        /// return exactly Start and End.
        /// </summary>
        internal static readonly MqsSiteType SiteType = new MqsSiteType(1014u);
        internal static readonly MqsSiteID North = new MqsSiteID(100, 1);
        internal static readonly MqsDBInformation NorthDb = new MqsDBInformation("D:\\", "NorthDB", "D:\\VNData\\NorthDB", false);
        internal static readonly DateTime Start = new DateTime(2026, 1, 10, 8, 0, 0), End = new DateTime(2026, 1, 10, 12, 0, 0);

        /// <summary>
        /// Builds the address of a camera on the north site; the tests use ids 1 and 2.
        /// </summary>
        internal static MqsDeviceAddress Camera(int id) { return new MqsDeviceAddress(SiteType, North, MqsDeviceType.Camera, id); }

        /// <summary>
        /// Every addressing property is set before returning, since activation locates the
        /// recording from them. initTime is the position activation starts at.
        /// </summary>
        private static CvnPlayback NewPlayback(Session session, DateTime initTime)
        {
            var playback = new CvnPlayback(session.Recorder, MqsDeviceType.Camera, false);
            playback.AssistantSiteType = SiteType;
            playback.AssistantSiteID = North;
            playback.AssistantSiteIP = IPAddress.Loopback;
            playback.DbInformation = NorthDb;
            playback.DeviceAddress = Camera(1);
            playback.InitTime = initTime;
            return playback;
        }

        [Fact]
        public void PlayOneDeviceToTheEnd()
        {
            using (var session = Session.LoggedIn())
            using (CvnPlayback playback = NewPlayback(session, Start.AddHours(1)))
            {
                var eof = new ManualResetEventSlim();
                playback.PlaybackPlayEofEvent += () => eof.Set();
                // Activation with a 320x240 window reports OK through its callback. Afterwards the
                // status is On and the position equals initTime, one hour after Start.
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => playback.RequestActivate(IntPtr.Zero, new MqsWinRect(0, 0, 320, 240), r => cb(r))));
                Assert.Equal(Status.On, playback.GetActivationStatus());
                Assert.Equal(Start.AddHours(1), playback.GetPlaybackData().CurrentDBPosition.time);

                TimePair limits = null;
                // The request id is echoed back in the callback, so a reply can be matched to its
                // request. 47 only has to come back unchanged.
                uint requestId = Session.Wait<uint>(cb => playback.RequestGetTimeLimits(47u, (r, id, l) => { limits = l; cb(id); }));
                Assert.Equal(47u, requestId);
                Assert.Equal(Start, limits.time1);
                Assert.Equal(End, limits.time2);

                // Starting one second before End at 1000 percent speed reaches the end quickly.
                // The end-of-file event then fires, the state becomes PausedLast and the position
                // is End.
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => playback.RequestMoveToTime(End.AddSeconds(-1), r => cb(r))));
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => playback.RequestStartPlay(1, 1000, false, false, r => cb(r))));
                Assert.True(eof.Wait(Session.WaitMs), "no end-of-file event");
                Assert.Equal(MqsPlaybackState.PausedLast, playback.GetPlaybackPlayParams().state);
                Assert.Equal(1000u, playback.GetPlaybackPlayParams().speedPercent);
                Assert.Equal(End, playback.GetPlaybackData().CurrentDBPosition.time);

                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => playback.RequestStopPlay(r => cb(r))));
                // Stopping before deactivating. Deactivation then turns the status back to Off.
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => playback.RequestDeactivate(r => cb(r))));
                Assert.Equal(Status.Off, playback.GetActivationStatus());
            }
        }

        [Fact]
        public void TimesOutsideTheRecordingAreRefused()
        {
            using (var session = Session.LoggedIn())
            {
                using (CvnPlayback playback = NewPlayback(session, End.AddHours(1)))
                    Assert.Equal(MqsResult.NotValid, Session.Wait<MqsResult>(cb => playback.RequestActivate(IntPtr.Zero, null, r => cb(r))));
                using (CvnPlayback playback = NewPlayback(session, Start))
                {
                    Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => playback.RequestActivate(IntPtr.Zero, null, r => cb(r))));
                    // Once active, moving before Start gives NotValid and a speed of 0 gives
                    // ParamError.
                    Assert.Equal(MqsResult.NotValid, Session.Wait<MqsResult>(cb => playback.RequestMoveToTime(Start.AddSeconds(-1), r => cb(r))));
                    Assert.Equal(MqsResult.ParamError, Session.Wait<MqsResult>(cb => playback.RequestStartPlay(1, 0, false, false, r => cb(r))));
                }
                using (CvnPlayback playback = NewPlayback(session, Start))
                {
                    // The south camera has no recording in the north database.
                    playback.DeviceAddress = new MqsDeviceAddress(SiteType, new MqsSiteID(200, 1), MqsDeviceType.Camera, 1);
                    // Changing DeviceAddress after NewPlayback is enough for activation to look up
                    // the other camera.
                    Assert.Equal(MqsResult.NotFound, Session.Wait<MqsResult>(cb => playback.RequestActivate(IntPtr.Zero, null, r => cb(r))));
                }
            }
        }

        [Fact]
        public void JpegSnapshotShowsTheFrame()
        {
            // A unique temp file name keeps runs from clashing. The finally block deletes the file
            // even if an assertion fails.
            string file = Path.Combine(Path.GetTempPath(), "dalvato-snapshot-" + Guid.NewGuid() + ".jpg");
            try
            {
                using (var session = Session.LoggedIn())
                using (var playback = new CvnSyncPlayback0(session.Recorder, MqsDeviceType.Camera))
                {
                    // Activates camera 2 at a time inside the window. The snapshot written to file
                    // must decode as a 320x240 image.
                    Assert.Equal(MqsResult.OK, playback.Activate(SiteType, North, null, NorthDb, Camera(2), new DateTime(2026, 1, 10, 9, 30, 0), IntPtr.Zero, null));
                    Assert.Equal(MqsResult.OK, playback.GetJpegSnapshot(file));
                    // The image is disposed before finally runs, so the file is no longer held
                    // open when it is deleted.
                    using (var image = Image.FromFile(file))
                    {
                        Assert.Equal(320, image.Width);
                        Assert.Equal(240, image.Height);
                    }
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void RequesterPlaybackMovesAndReportsPosition()
        {
            using (var session = Session.LoggedIn())
            using (var playback = new CvnSyncPlayback(session.Recorder, MqsDeviceType.Camera))
            {
                // The descriptor bundles the site address, the database and the device into one
                // argument.
                var device = new DBDeviceDescriptor(new DatabaseDescriptor(new MqsSiteAddress(SiteType, North), NorthDb), Camera(1));
                Assert.Equal(MqsResult.OK, playback.Activate(device, Start, IntPtr.Zero, null, null));
                // The synchronous calls return results directly; GetTimeLimits wraps the pair in
                // Data.
                Assert.Equal(End, playback.GetTimeLimits().Data.time2);
                Assert.Equal(MqsResult.OK, playback.MoveToTime(Start.AddMinutes(30)));
                Assert.Equal(Start.AddMinutes(30), playback.GetPlaybackData().CurrentDBPosition.time);
                // Moving to the last frame reports the episode end, which here equals End.
                DataReply<EpisodeEndData> moved = playback.Move(MqsMoveType.ToLast);
                Assert.Equal(End, moved.Data.episodeEndTime);
                Assert.Equal(MqsResult.OK, playback.Deactivate());
            }
        }
    
        [Fact]
        public void RefusedTimeLimitsPairIsNull()
        {
            using (var session = Session.LoggedIn())
            using (var playback = new CvnPlaybackRequester(session.Recorder, MqsDeviceType.Camera))
            using (var entered = new ManualResetEventSlim())
            using (var gate = new ManualResetEventSlim())
            {
                // The first reply holds the SDK's thread, so request 2 stays pending and a second request 2 is refused.
                Assert.True(playback.RequestGetTimeLimits(1u, r => { entered.Set(); gate.Wait(); }));
                // Waiting on entered ensures the first reply is already holding the thread before
                // request 2 is sent.
                Assert.True(entered.Wait(Session.WaitMs));
                Assert.True(playback.RequestGetTimeLimits(2u, r => { }));
                // GetTimeLimitsPair for the still-pending id 2 is the duplicate request. Its
                // result resolves to null once the gate lets the held reply finish.
                var pair = playback.GetTimeLimitsPair(2u);
                gate.Set();
                Assert.Null(Session.Wait(pair));
            }
        }

        [Fact]
        public void PlayWithFrameDataSendsDrawnFrames()
        {
            using (var session = Session.LoggedIn())
            using (var playback = new CvnPlaybackRequester(session.Recorder, MqsDeviceType.Camera))
            {
                var frames = new List<Tuple<DateTime, byte[]>>();
                // Counts down two frames. The count check keeps Signal from throwing once it has
                // reached zero while more frames keep arriving.
                var two = new CountdownEvent(2);
                playback.PlayFrameEvent += frame =>
                {
                    // Frames arrive through an event that may fire on another thread, so the list
                    // is locked both here and when read.
                    lock (frames) frames.Add(Tuple.Create(frame.Timestamp, DeviceJobsTests.Data(frame)));
                    if (two.CurrentCount > 0) two.Signal();
                };
                var device = new DBDeviceDescriptor(new DatabaseDescriptor(new MqsSiteAddress(SiteType, North), NorthDb), Camera(1));
                Assert.Equal(MqsResult.OK, Session.Wait(playback.Activate(device, Start, IntPtr.Zero, null, null)));
                // Play at 100 percent with the third argument true; the test then expects frames
                // through PlayFrameEvent.
                Assert.Equal(MqsResult.OK, Session.Wait(playback.StartPlay(1, 100, true, false)));
                Assert.True(two.Wait(Session.WaitMs), "no frames");
                Assert.Equal(MqsResult.OK, Session.Wait(playback.StopPlay()));
                lock (frames)
                {
                    // Frames arrive in increasing time, and the first one falls within five
                    // seconds after Start.
                    Assert.True(frames[1].Item1 > frames[0].Item1);
                    Assert.True(frames[0].Item1 > Start && frames[0].Item1 < Start.AddSeconds(5));
                    // JPEG data: start-of-image marker.
                    Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { frames[0].Item2[0], frames[0].Item2[1] });
                }
            }
        }
    
        [Fact]
        public void PlaybackWithAConverterSendsConvertedFramesWhileItPlays()
        {
            using (var session = Session.LoggedIn())
            using (var playback = new CvnPlaybackRequester(session.Recorder, MqsDeviceType.Camera))
            {
                // A BlockingCollection lets the test wait, with a timeout, for frames added from
                // the event.
                var converted = new BlockingCollection<Tuple<DateTime, byte[]>>();
                playback.ConvertedPlayFrameEvent += frame => converted.Add(Tuple.Create(frame.Timestamp, DeviceJobsTests.Data(frame)));
                var device = new DBDeviceDescriptor(new DatabaseDescriptor(new MqsSiteAddress(SiteType, North), NorthDb), Camera(1));
                // The converter turns frames into 160x120 bitmaps. Before play starts no frame may
                // arrive, which is checked with a 300 ms wait.
                Assert.Equal(MqsResult.OK, Session.Wait(playback.Activate(device, Start, IntPtr.Zero, null, new MqsFrameConverter(MqsConverterStyle.ToBitmap, 160, 120))));
                Tuple<DateTime, byte[]> frame;
                Assert.False(converted.TryTake(out frame, 300), "a converted frame before play");

                // At 10000 percent speed three frames follow quickly.
                Assert.Equal(MqsResult.OK, Session.Wait(playback.StartPlay(1, 10000, false, false)));
                var times = new List<DateTime>();
                for (int i = 0; i < 3; i++)
                {
                    Assert.True(converted.TryTake(out frame, Session.WaitMs), "no converted frame");
                    times.Add(frame.Item1);
                    // Each converted frame must decode as a bitmap of the converter's size.
                    using (var bitmap = new Bitmap(new MemoryStream(frame.Item2)))
                        Assert.Equal(new Size(160, 120), bitmap.Size);
                }
                // Timestamps start after Start and strictly increase from frame to frame.
                Assert.True(times[0] > Start && times[1] > times[0] && times[2] > times[1]);
                Assert.Equal(MqsResult.OK, Session.Wait(playback.StopPlay()));
                // Drains frames sent before the stop took effect. After that, none may arrive
                // within 300 ms.
                while (converted.TryTake(out frame)) { }
                Assert.False(converted.TryTake(out frame, 300), "a converted frame after stop");
            }
        }

        [Fact]
        public void BookmarkRecordSetSendsTheBookmarksThatThePlaybackPasses()
        {
            using (var session = Session.LoggedIn())
            using (var bookmarks = new CvnBookmarkRecordSet(session.Recorder, false, Start, Camera(1), SiteType, North, string.Empty, IPAddress.Loopback, NorthDb))
            {
                var records = new BlockingCollection<string>();
                // Each record arrives as an XML string, and the sender must be the record set
                // itself.
                bookmarks.NewRecordEvent += (sender, xml) => { Assert.Same(bookmarks, sender); records.Add(xml); };
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => bookmarks.RequestActivate((sender, r) => cb(r))));
                string xml;
                // Playing forward up to just before the bookmark at 08:15:05 sends nothing; passing it sends it.
                bookmarks.CurrentDirection = CvnBookmarkRecordSet.Direction.BookmarkDirectionForward;
                bookmarks.SetPositionByTime(new DateTime(2026, 1, 10, 8, 15, 4));
                bookmarks.SetPositionByTime(new DateTime(2026, 1, 10, 8, 15, 5, 40));
                Assert.True(records.TryTake(out xml, Session.WaitMs));
                Assert.Equal("Van at the gate", XElement.Parse(xml).Element("Text").Value);
                Assert.Equal("North gate", XElement.Parse(xml).Element("DeviceName").Value);
                // A jump (no direction) sends the bookmark of the second it lands on.
                bookmarks.CurrentDirection = CvnBookmarkRecordSet.Direction.BookmarkDirectionUnknown;
                // With unknown direction the record set treats the position as a jump. A time 500
                // ms into a second sends the bookmark of that second.
                bookmarks.SetPositionByTime(new DateTime(2026, 1, 10, 11, 2, 0, 500));
                Assert.True(records.TryTake(out xml, Session.WaitMs));
                Assert.Equal("Delivery", XElement.Parse(xml).Element("Text").Value);
                // Deactivation reports through the same callback form as activation.
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => bookmarks.RequestDeactivate((sender, r) => cb(r))));
            }
            // The database is not reached through another IP.
            using (var session = Session.LoggedIn())
            using (var bookmarks = new CvnBookmarkRecordSet(session.Recorder, false, Start, Camera(1), SiteType, North, string.Empty, IPAddress.Parse("10.0.0.1"), NorthDb))
                Assert.Equal(MqsResult.NotFound, Session.Wait<MqsResult>(cb => bookmarks.RequestActivate((sender, r) => cb(r))));
        }
    }
}
