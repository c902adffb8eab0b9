/*
 * Exercises the device requesters over a logged-in session's recorder: database listings, live
 * video and audio, drawing into a caller's window, frame converters, PTZ commands, status events,
 * device groups, archiving, reports, settings and the audit log. Each test opens its session and
 * requesters in using blocks, so they are disposed even when an assertion fails. Asynchronous
 * requests are awaited through Session.Wait, and the callback-style requests hand their result to
 * cb. Temporary files and folders go under the temp path with a GUID in their names and are
 * deleted in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DalvaTo;
using Xunit;

namespace DalvaTo.Tests
{
    public class DeviceJobsTests
    {
        /// <summary>
        /// Two cameras and a microphone on the north site, shared by the tests below.
        /// </summary>
        private static readonly MqsDeviceAddress NorthGate = PlaybackTests.Camera(1);
        private static readonly MqsDeviceAddress NorthParking = PlaybackTests.Camera(2);
        private static readonly MqsDeviceAddress NorthMicrophone = new MqsDeviceAddress(PlaybackTests.SiteType, PlaybackTests.North, MqsDeviceType.Microphone, 1);

        [Fact]
        public void DatabaseListsTransmittersAndDevices()
        {
            using (var session = Session.LoggedIn())
            using (var db = new CvnDatabaseRequester(session.Recorder))
            {
                var north = new MqsSiteAddress(PlaybackTests.SiteType, PlaybackTests.North);
                // Binds the north site to its recorded database; listings only work after this
                // activation.
                Assert.Equal(MqsResult.OK, Session.Wait(db.Activate(new DatabaseDescriptor(north, PlaybackTests.NorthDb))));
                Assert.Equal(Status.On, db.GetActivationStatus());
                // Assert.Single also fails unless there is exactly one transmitter.
                SiteIdentity tx = Assert.Single(Session.Wait(db.GetListOfDbTxs()).Data);
                Assert.Equal("Site North", tx.name);
                // The context value 9 comes back in the reply's Context, so a caller can match
                // replies to requests.
                ContextDataReply<DeviceIdentity[], uint> devices = Session.Wait(db.GetListOfDbDevices(new MqsSiteAddress(tx.siteType, tx.siteID), 9));
                Assert.Equal(9u, devices.Context);
                // The device order is part of the check: the microphone comes third, and its
                // address is compared in full.
                Assert.Equal(new[] { "North gate", "North parking", "North lobby microphone" }, devices.Data.Select(d => d.name).ToArray());
                Assert.Equal(NorthMicrophone, devices.Data[2].deviceAddress);
                // The database recorded nothing of the south site.
                Assert.Equal(MqsResult.NotFound, Session.Wait(db.GetListOfDbDevices(new MqsSiteAddress(PlaybackTests.SiteType, new MqsSiteID(200, 1)), 10)).Result);
                // A deactivation with nothing left pending still answers OK.
                Assert.Equal(MqsResult.OK, Session.Wait(db.Deactivate()));
            }
        }

        [Fact]
        public void UnknownDatabaseIsNotFound()
        {
            using (var session = Session.LoggedIn())
            using (var db = new CvnDatabaseRequester(session.Recorder))
            {
                // Points at a database that does not exist, so the activation fails.
                var info = new MqsDBInformation("D:\\", "NoSuchDB", "D:\\VNData\\NoSuchDB", false);
                Assert.Equal(MqsResult.NotFound, Session.Wait(db.Activate(new DatabaseDescriptor(new MqsSiteAddress(PlaybackTests.SiteType, PlaybackTests.North), info))));
                // Because no database is active, listing transmitters answers NotReady rather than
                // an empty list.
                Assert.Equal(MqsResult.NotReady, Session.Wait(db.GetListOfDbTxs()).Result);
            }
        }

        [Fact]
        public void LiveVideoAndAudioActivateAndDeactivate()
        {
            using (var session = Session.LoggedIn())
            using (var video = new CvnLiveVideoRequester(session.Recorder))
            using (var audio = new CvnLiveAudioRequester(session.Recorder, true))
            {
                // A zero window handle asks for the stream without any drawing into a window.
                Assert.Equal(MqsResult.OK, Session.Wait(video.Activate(NorthGate, IntPtr.Zero, null, null, null, null)));
                Assert.Equal(Status.On, video.GetActivationStatus());
                // A GUID in the name keeps repeated runs from colliding on the same file.
                string file = Path.Combine(Path.GetTempPath(), "dalvato-live-" + Guid.NewGuid() + ".jpg");
                try
                {
                    Assert.Equal(MqsResult.OK, Session.Wait(video.GetJpegSnapshot(file)));
                    Assert.True(new FileInfo(file).Length > 0);
                }
                finally
                {
                    File.Delete(file);
                }
                Assert.Equal(MqsResult.OK, Session.Wait(video.Deactivate()));
                Assert.Equal(Status.Off, video.GetActivationStatus());

                // Audio is activated on the microphone's address; the camera's address is refused
                // below.
                Assert.Equal(MqsResult.OK, Session.Wait(audio.Activate(NorthMicrophone)));
                Assert.Equal(Status.On, audio.GetActivationStatus());
                Assert.Equal(MqsResult.OK, Session.Wait(audio.Deactivate()));
                // A camera gives no live audio.
                Assert.Equal(MqsResult.NotFound, Session.Wait(audio.Activate(NorthGate)));
            }
        }

        // The caller's window, as it paints itself with the video drawn over it.
        private static Bitmap Picture(Control window)
        {
            // The bitmap matches the window's size, so pixel coordinates match the window's client
            // coordinates.
            var picture = new Bitmap(window.Width, window.Height);
            window.DrawToBitmap(picture, new Rectangle(Point.Empty, window.Size));
            return picture;
        }

        private static int Count(Bitmap picture, Rectangle part, Func<Color, bool> which)
        {
            // Counts the pixels inside part that satisfy which; Right and Bottom are exclusive, as
            // in the loop bounds.
            int n = 0;
            for (int y = part.Top; y < part.Bottom; y++)
                for (int x = part.Left; x < part.Right; x++)
                    if (which(picture.GetPixel(x, y))) n++;
            return n;
        }

        [Fact]
        public void LiveVideoIsShownInTheCallersWindowResizedZoomedAndCleared()
        {
            // The camera's picture is exact MidnightBlue; near-white pixels count as the overlaid
            // text, because the white panel is covered wherever video is drawn.
            Func<Color, bool> camera = c => c.ToArgb() == Color.MidnightBlue.ToArgb(), text = c => c.R > 200 && c.G > 200 && c.B > 200;
            // The top-left and bottom-right quarters, each 200 x 150 = 30000 pixels; more than
            // 20000 camera pixels means most of a quarter is covered.
            Rectangle left = new Rectangle(0, 0, 200, 150), right = new Rectangle(200, 150, 200, 150);
            using (var session = Session.LoggedIn())
            using (var video = new CvnLiveVideoRequester(session.Recorder))
            using (var form = new Form { ClientSize = new Size(400, 300) })
            {
                var window = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
                form.Controls.Add(window);
                form.Show();
                // MqsWinRect takes two corners: (0,0)-(200,150) is the left quarter.
                Assert.Equal(MqsResult.OK, Session.Wait(video.Activate(NorthGate, window.Handle, new MqsWinRect(0, 0, 200, 150), null, null, null)));
                Assert.True(Count(Picture(window), left, camera) > 20000);
                Assert.Equal(0, Count(Picture(window), right, camera));

                // (200,150)-(400,300) matches the right Rectangle at (200,150) with a size of 200
                // x 150.
                Assert.True(video.AskResizeVideoOutput(new MqsWinRect(200, 150, 400, 300)));
                // DoEvents lets the window repaint before the capture.
                Application.DoEvents();
                Bitmap resized = Picture(window);
                Assert.Equal(0, Count(resized, left, camera));
                Assert.True(Count(resized, right, camera) > 20000 && Count(resized, right, text) > 0);
                // Four times around the top left corner: the frame's corner, above the camera's name.
                Assert.True(video.AskZoomDigitally(200, 150, 400));
                Assert.Equal(0, Count(Picture(window), right, text));
                // A factor of 50 is refused, and the call answers false.
                Assert.False(video.AskZoomDigitally(200, 150, 50));
                Assert.True(video.AskClearVideoOutput());
                // After clearing, all 30000 pixels of the right quarter are black.
                Assert.Equal(200 * 150, Count(Picture(window), right, c => c.ToArgb() == Color.Black.ToArgb()));

                Assert.Equal(MqsResult.OK, Session.Wait(video.Deactivate()));
                // With the stream deactivated there is nothing to refresh.
                Assert.False(video.AskRefreshVideoOutput());
                Application.DoEvents();
                Assert.Equal(0, Count(Picture(window), right, camera));
            }
        }

        // A frame's data, copied while its event runs (the SDK frees it afterwards).
        internal static byte[] Data(IValnebexFrame frame)
        {
            byte[] data = null;
            // FillFrameBuffer fills data by ref; the array belongs to the caller after the event.
            ValnebexFrameTools.FillFrameBuffer(frame, ref data);
            return data;
        }

        [Fact]
        public void LiveVideoWithAConverterSendsCameraAndConvertedFrames()
        {
            using (var session = Session.LoggedIn())
            using (var video = new CvnLiveVideoRequester(session.Recorder))
            using (var unconverted = new CvnLiveVideoRequester(session.Recorder))
            {
                // The camera frames are added under a lock, because the events arrive off the test
                // thread.
                var frames = new List<byte[]>();
                // The BlockingCollection lets the loop below wait for each converted frame with a
                // timeout.
                var converted = new System.Collections.Concurrent.BlockingCollection<byte[]>();
                int unconvertedFrames = 0, unconvertedConverted = 0;
                video.NewLiveFrameEvent += frame => { lock (frames) frames.Add(Data(frame)); };
                video.NewConvertedLiveFrameEvent += frame => converted.Add(Data(frame));
                // Interlocked counters for the second requester, which has no converter.
                unconverted.NewLiveFrameEvent += frame => System.Threading.Interlocked.Increment(ref unconvertedFrames);
                unconverted.NewConvertedLiveFrameEvent += frame => System.Threading.Interlocked.Increment(ref unconvertedConverted);
                // The converter asks for 160 x 120 bitmaps alongside the camera's own frames.
                Assert.Equal(MqsResult.OK, Session.Wait(video.Activate(NorthGate, IntPtr.Zero, null, null, null, new MqsFrameConverter(MqsConverterStyle.ToBitmap, 160, 120))));
                Assert.Equal(MqsResult.OK, Session.Wait(unconverted.Activate(NorthParking, IntPtr.Zero, null, null, null, null)));

                // Bitmaps of the converter's size, showing the camera's picture, until the picture changes (its clock).
                byte[] first = null, data;
                do
                {
                    // A missing frame fails the assertion instead of leaving the loop waiting.
                    Assert.True(converted.TryTake(out data, Session.WaitMs), "no converted frame");
                    using (var bitmap = new Bitmap(new MemoryStream(data)))
                    {
                        Assert.Equal(new Size(160, 120), bitmap.Size);
                        Assert.Equal(Color.MidnightBlue.ToArgb(), bitmap.GetPixel(2, 2).ToArgb());
                    }
                    // Keeps the first frame; the loop ends at the first frame that differs from
                    // it, which shows that new pictures keep arriving.
                    first = first ?? data;
                } while (data.SequenceEqual(first));
                // Deactivates before reading frames, so the count checked next comes from the live
                // run.
                Assert.Equal(MqsResult.OK, Session.Wait(video.Deactivate()));
                lock (frames)
                {
                    // The camera's own frames: JPEG pictures of 320x240.
                    Assert.True(frames.Count >= 2);
                    using (var bitmap = new Bitmap(new MemoryStream(frames[0])))
                        Assert.Equal(new Size(320, 240), bitmap.Size);
                }
                // Without a converter, the second requester receives camera frames but no
                // converted ones.
                Assert.True(unconvertedFrames > 0);
                Assert.Equal(0, unconvertedConverted);
                // None after the deactivation.
                while (converted.TryTake(out data)) { }
                // After draining what was queued, waiting 600 more confirms that no frame follows
                // the deactivation.
                Assert.False(converted.TryTake(out data, 600));
            }
        }

        [Fact]
        public void OldStyleLiveVideoActivatesSynchronously()
        {
            using (var session = Session.LoggedIn())
            using (var video = new CvnLiveVideoEx(session.Recorder))
            {
                // The older class takes its device through a property before the synchronous
                // activation.
                video.DeviceAddress = NorthParking;
                Assert.Equal(MqsResult.OK, video.ActivateSync(IntPtr.Zero, null));
                Assert.Equal(MqsResult.OK, video.DeactivateSync());
                // A second deactivation finds nothing active and answers NotValid.
                Assert.Equal(MqsResult.NotValid, video.DeactivateSync());
            }
        }

        [Fact]
        public void PtzCommandsGoToPtzCamerasOnly()
        {
            using (var session = Session.LoggedIn())
            using (var ptz = new CvnPtzRequester(session.Recorder, NorthGate))
            using (var fixedCamera = new CvnPtzRequester(session.Recorder, NorthParking))
            {
                // NorthGate is the PTZ camera; NorthParking activates fine but refuses PTZ
                // commands as Unsupported.
                Assert.Equal(MqsResult.OK, Session.Wait(ptz.Activate()));
                Assert.Equal(MqsResult.OK, Session.Wait(ptz.PerformPtzCommand(MqsPtzCommand.PanLeft, 10, 0)));
                DataReply<PtzInfo> info = Session.Wait(ptz.GetPtzInformation());
                // The PTZ camera reports 8 presets.
                Assert.Equal(8u, info.Data.NumOfPresets);
                Assert.Equal(MqsResult.OK, Session.Wait(fixedCamera.Activate()));
                Assert.Equal(MqsResult.Unsupported, Session.Wait(fixedCamera.PerformPtzCommand(MqsPtzCommand.PanLeft, 10, 0)));
            }
        }

        [Fact]
        public void GettingStatusReportsSites()
        {
            using (var session = Session.LoggedIn())
            using (var status = new CvnGettingStatusRequester(session.Recorder))
            {
                var sites = new List<string>();
                // Waits for exactly three site events; each call to the handler signals once.
                var all = new System.Threading.CountdownEvent(3);
                // The list is locked because the events come from another thread.
                status.SiteStatusEvent += (what, site) => { lock (sites) sites.Add(what + " " + site.info.siteName); all.Signal(); };
                Assert.Equal(MqsResult.OK, Session.Wait(status.SetGettingStatus(MqsStatusEventFlags.Site | MqsStatusEventFlags.Device)));
                Assert.True(all.Wait(Session.WaitMs));
                // The events arrive in this order: both sites, then the control room receiver.
                Assert.Equal(new[] { "Online Site North", "Online Site South", "Online Control room PC-RX" }, sites);
            }
        }

        [Fact]
        public void DeviceGroupIsFoundByName()
        {
            using (var session = Session.LoggedIn())
            using (var groups = new CvnDeviceGroupsRequester(session.Recorder))
            {
                Assert.Equal(MqsResult.OK, groups.ActivateSync());
                // A name with no group answers NotFound; a found group becomes the current one for
                // the index calls.
                Assert.Equal(MqsResult.NotFound, groups.GetDeviceGroupByNameSync("Nowhere"));
                Assert.Equal(MqsResult.OK, groups.GetDeviceGroupByNameSync("Entrances"));
                Assert.Equal(2u, groups.GetDeviceNumberInGroup());
                // Indexes start at 0, so 1 is the second device of the two.
                Assert.Equal("South entrance", groups.GetDeviceInGroupByIndex(1).name);
                // An index past the end gives null rather than throwing.
                Assert.Null(groups.GetDeviceInGroupByIndex(2));
            }
        }

        [Fact]
        public void ArchivingExportsTheRecordedPartOfARange()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dalvato-archive-" + Guid.NewGuid());
            try
            {
                using (var session = Session.LoggedIn())
                using (var archiver = new CvnArchiver(session.Recorder, false))
                {
                    var north = new MqsSiteAddress(PlaybackTests.SiteType, PlaybackTests.North);
                    // Session.Wait<T> passes cb into the request, and the request's callback hands
                    // its result to it.
                    Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => archiver.RequestActivate(new DatabaseDescriptor(north, PlaybackTests.NorthDb), r => cb(r))));
                    // Three seconds of the range lie inside the parking camera's recording (9:00 to 10:30).
                    DateTime from = new DateTime(2026, 1, 10, 10, 29, 57), to = from.AddSeconds(6);
                    ulong size = Session.Wait<ulong>(cb => archiver.RequestGetEstimatedSize(NorthParking, from, to, (r, s) => cb(s)));
                    // Only three recorded seconds at 16 * 1024 each: 3 * 16384 = 49152.
                    Assert.Equal(3u * 16 * 1024, size);
                    var progress = new List<uint>();
                    // One progress event for each recorded second: 100 * 1 / 3 = 33, 100 * 2 / 3 =
                    // 66, then 100.
                    archiver.ArchivingProgressEvent += (p, r) => progress.Add(p.percentForArchive);
                    var end = new System.Threading.ManualResetEventSlim();
                    MqsResult endResult = MqsResult.Error;
                    // The first callback answers the start request and the second fires when
                    // archiving ends; the event lets the test wait for the end.
                    Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => archiver.RequestStartArchiving(NorthParking, from, to, folder, r => cb(r), r => { endResult = r; end.Set(); })));
                    Assert.True(end.Wait(Session.WaitMs));
                    Assert.Equal(MqsResult.OK, endResult);
                    Assert.Equal(new uint[] { 33, 66, 100 }, progress);
                    // One JPEG is written for each archived second.
                    Assert.Equal(3, Directory.GetFiles(folder, "*.jpg").Length);
                    // Nothing is recorded an hour later, so starting there answers NotFound.
                    Assert.Equal(MqsResult.NotFound, Session.Wait<MqsResult>(cb => archiver.RequestStartArchiving(NorthParking, to.AddHours(1), to.AddHours(2), folder, r => cb(r), r => { })));
                }
            }
            finally
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }
    
        [Fact]
        public void ReportGivesAlarmsRecordingAndTxStatus()
        {
            using (var session = Session.LoggedIn())
            using (var report = new CvnReport(session.Recorder, false))
            {
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => report.RequestActivate(CvnReport.ActivateOption.ConnectToSite, PlaybackTests.SiteType, PlaybackTests.North, r => cb(r))));
                List<MqsAlarm> alarms = null;
                DateTime day = new DateTime(2026, 1, 10);
                // The callback's first list holds the alarms; the other two arguments are not
                // used.
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => report.RequestGetAlarmList(day, day.AddDays(1), (r, a, b, e) => { alarms = a.ToList(); cb(r); })));
                Assert.Equal(new[] { "North gate", "North parking" }, alarms.Select(a => a.deviceName).ToArray());
                Assert.Equal(MqsAlarmType.ActivityDetection, alarms[0].alarmType);
                // 8.25 hours after midnight is 8:15.
                Assert.Equal(day.AddHours(8.25), alarms[0].localTime);
                // A range whose end comes before its start is rejected with ParamError.
                Assert.Equal(MqsResult.ParamError, Session.Wait<MqsResult>(cb => report.RequestGetAlarmList(day.AddDays(1), day, (r, a, b, e) => cb(r))));

                uint capacity = 0;
                List<MqsRecordingDevice> recorded = null;
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => report.RequestGetRecordingStatus((r, c, d) => { capacity = c; recorded = d.ToList(); cb(r); })));
                Assert.Equal(3, recorded.Count);
                Assert.Equal("admin", recorded[0].userName);
                // 1,020,000 MB free on the site's drives at 16 KB a second, shared by three devices.
                Assert.Equal((uint)(1020000UL * 1024 * 1024 / (16 * 1024) / 3), capacity);

                string bookmarks = null;
                // The callback gets the bookmark count, an end-of-list flag and the bookmarks as
                // XML.
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => report.RequestGetListOfBookmarks(day.AddHours(9), day.AddHours(12), (r, n, eof, xml) => { bookmarks = n + " " + eof + " " + xml; cb(r); })));
                Assert.Equal("1 True <Bookmarks><Bookmark time=\"2026-01-10T11:02:00\" text=\"Delivery\" /></Bookmarks>", bookmarks);

                MqsDeviceMap map = null;
                // The transmitter status map covers the three north devices.
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => report.RequestGetTxStatus((r, m) => { map = m; cb(r); })));
                Assert.Equal(3, map.devices.Length);
            }
        }
    
        [Fact]
        public void SettingsAreReadAndSet()
        {
            using (var session = Session.LoggedIn())
            using (var settings = new CvnSettings(session.Recorder, MqsStatusEventFlags.None, false))
            {
                string original = null;
                // Keeps the current settings, which contain "Operator", so the finally block can
                // put them back.
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => settings.RequestGetBookmarkSettings((r, xml) => { original = xml; cb(r); })));
                Assert.Contains("Operator", original);
                try
                {
                    string changed = "<BookmarkSettings><Field name=\"Camera\" /></BookmarkSettings>";
                    Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => settings.RequestSetBookmarkSettings(changed, r => cb(r))));
                    Assert.Equal(changed, Session.Wait<string>(cb => settings.RequestGetBookmarkSettings((r, xml) => cb(xml))));
                    // Text that is not XML is rejected and leaves the stored settings alone.
                    Assert.Equal(MqsResult.ParamError, Session.Wait<MqsResult>(cb => settings.RequestSetBookmarkSettings("not xml", r => cb(r))));
                }
                finally
                {
                    // Restores the original settings even after a failure, so the "Operator" check
                    // holds on the next run.
                    Session.Wait<MqsResult>(cb => settings.RequestSetBookmarkSettings(original, r => cb(r)));
                }
                // A camera has masking settings made of rectangles; the microphone has none.
                Assert.Contains("<Rect", Session.Wait<string>(cb => settings.RequestGetCameraMaskingSettings(NorthGate, (r, xml) => cb(xml))));
                Assert.Equal(MqsResult.NotFound, Session.Wait<MqsResult>(cb => settings.RequestGetCameraMaskingSettings(NorthMicrophone, (r, xml) => cb(r))));
            }
        }
    
        [Fact]
        public void SettingsAreActivatedOnTheirSite()
        {
            using (var session = Session.LoggedIn())
            using (var settings = new CvnSettings(session.Recorder, MqsStatusEventFlags.Recording, false))
            {
                // A site ID the recorder does not know makes the activation fail with NotFound.
                settings.SetSiteKeyData(PlaybackTests.SiteType, new MqsSiteID(999, 1), System.Net.IPAddress.Loopback);
                Assert.Equal(MqsResult.NotFound, Session.Wait<MqsResult>(cb => settings.RequestActivate(r => cb(r))));
                settings.SetSiteKeyData(PlaybackTests.SiteType, PlaybackTests.North, System.Net.IPAddress.Loopback);
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => settings.RequestActivate(r => cb(r))));
                Assert.Equal(Status.On, settings.GetActivationStatus());
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => settings.RequestDeactivate(r => cb(r))));
                // Only checks that the status is no longer On.
                Assert.NotEqual(Status.On, settings.GetActivationStatus());
            }
        }

        [Fact]
        public void NucleusAuditLogRecordsLogins()
        {
            // Starts one second early so the window surely takes in both logins below.
            DateTime from = DateTime.Now.AddSeconds(-1);
            // A separate recorder tries a login with a wrong user; its results are ignored because
            // only the audit record matters.
            using (var refused = new CvnRecorder(false))
            {
                Session.Wait<MqsResult>(cb => refused.RequestInitialize(r => cb(r)));
                Session.Wait<MqsResult>(cb => refused.RequestLogin("intruder", "x", (r, i) => cb(r)));
            }
            using (var session = Session.LoggedIn("operator", "op1234"))
            using (var report = new CvnReport(session.Recorder, false))
            {
                // The report connects to the site addressed by these numbers, where the audit log
                // is read.
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => report.RequestActivate(CvnReport.ActivateOption.ConnectToSite, new MqsSiteType(1000u), new MqsSiteID(1, 0), r => cb(r))));
                List<MqsLogRecord> records = null;
                Assert.Equal(MqsResult.OK, Session.Wait<MqsResult>(cb => report.RequestGetLogRecords(from, DateTime.Now.AddSeconds(1), (r, l) => { records = l.ToList(); cb(r); })));
                // Keeps only audit records and casts their data to read the message.
                string[] messages = records.Where(l => l.logType == MqsLogType.Audit).Select(l => ((MqsAuditLogData)l.logData).message).ToArray();
                Assert.Contains("Login refused for user intruder", messages);
                // StartsWith, because the login message goes on past the user name.
                Assert.Contains(messages, m => m.StartsWith("User operator logged in"));
            }
        }
    }
}
